namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The entries of a group.
    /// </summary>
    public class ParameterViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
