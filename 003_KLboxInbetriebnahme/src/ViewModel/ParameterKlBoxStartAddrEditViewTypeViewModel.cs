namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The start address of the automatic search.
    /// </summary>
    public class ParameterKlBoxStartAddrEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
