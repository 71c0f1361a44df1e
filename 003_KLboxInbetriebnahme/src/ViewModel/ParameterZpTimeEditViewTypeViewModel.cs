namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A start or end time of a schedule segment.
    /// </summary>
    public class ParameterZpTimeEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
