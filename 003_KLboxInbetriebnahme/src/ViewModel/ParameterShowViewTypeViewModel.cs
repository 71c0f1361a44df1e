namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A value that is only shown.
    /// </summary>
    public class ParameterShowViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
