namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A value stepped up and down within its limits.
    /// </summary>
    public class ParameterEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
