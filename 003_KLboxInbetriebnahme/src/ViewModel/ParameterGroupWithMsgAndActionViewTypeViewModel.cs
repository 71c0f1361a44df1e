namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The entries of a group with enter and leave messages.
    /// </summary>
    public class ParameterGroupWithMsgAndActionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
