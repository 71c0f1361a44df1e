namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A text typed in.
    /// </summary>
    public class ParameterStringEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
