namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The plot of the schedule of a day.
    /// </summary>
    public class ParameterZpShowViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
