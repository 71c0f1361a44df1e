namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The groups below a home group.
    /// </summary>
    public class ParameterGroupViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
