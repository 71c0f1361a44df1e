namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The days the schedule is copied to.
    /// </summary>
    public class ParameterZpCopyDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
