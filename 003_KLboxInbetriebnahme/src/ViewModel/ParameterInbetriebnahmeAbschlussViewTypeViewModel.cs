namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The pages that complete the commissioning.
    /// </summary>
    public class ParameterInbetriebnahmeAbschlussViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
