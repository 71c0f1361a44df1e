namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The date of the device clock.
    /// </summary>
    public class ParameterDateEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
