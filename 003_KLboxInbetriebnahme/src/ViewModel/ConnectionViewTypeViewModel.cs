namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The connection screen, shown until a device is connected.
    /// </summary>
    public class ConnectionViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
