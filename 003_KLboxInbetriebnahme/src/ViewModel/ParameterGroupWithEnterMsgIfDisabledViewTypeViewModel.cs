namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The entries of a group that shows a message while it is disabled.
    /// </summary>
    public class ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
