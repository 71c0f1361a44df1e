namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The choice of one of the states.
    /// </summary>
    public class ParameterMultiStateEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
