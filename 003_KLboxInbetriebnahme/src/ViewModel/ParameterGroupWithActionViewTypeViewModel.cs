namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The entries of a group with enter and leave actions.
    /// </summary>
    public class ParameterGroupWithActionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
