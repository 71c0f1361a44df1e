namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The day whose schedule is shown.
    /// </summary>
    public class ParameterZpSingleDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
