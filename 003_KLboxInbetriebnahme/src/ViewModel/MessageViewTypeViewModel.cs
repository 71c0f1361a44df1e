namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A message of Parameter (its ActualMessage); OK continues.
    /// </summary>
    public class MessageViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
