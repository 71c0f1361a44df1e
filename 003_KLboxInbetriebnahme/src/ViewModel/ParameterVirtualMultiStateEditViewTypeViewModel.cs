namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The choice of one of the states of a virtual entry.
    /// </summary>
    public class ParameterVirtualMultiStateEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
