namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The time of the device clock.
    /// </summary>
    public class ParameterTimeEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
