namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The days whose schedule is edited.
    /// </summary>
    public class ParameterZpDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
