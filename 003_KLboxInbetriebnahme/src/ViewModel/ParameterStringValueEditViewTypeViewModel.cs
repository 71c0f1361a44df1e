namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A number typed in as text.
    /// </summary>
    public class ParameterStringValueEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
