namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The name of a wireless sensor.
    /// </summary>
    public class ParameterEnOceanNameEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
