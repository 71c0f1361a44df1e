namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// An IP address.
    /// </summary>
    public class ParameterIpAdrEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
