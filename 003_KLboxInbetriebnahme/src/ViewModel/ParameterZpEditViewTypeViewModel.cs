namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The segments of the schedule of a day.
    /// </summary>
    public class ParameterZpEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
