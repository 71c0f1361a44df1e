namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The day whose schedule is copied.
    /// </summary>
    public class ParameterZpCopySingleDaySelectionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
