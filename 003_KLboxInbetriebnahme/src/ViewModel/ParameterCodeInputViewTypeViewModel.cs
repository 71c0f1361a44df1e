namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The access code.
    /// </summary>
    public class ParameterCodeInputViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
