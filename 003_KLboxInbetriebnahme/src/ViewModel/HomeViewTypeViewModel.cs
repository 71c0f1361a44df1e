namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The home screen: the left and the right home groups.
    /// </summary>
    public class HomeViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
