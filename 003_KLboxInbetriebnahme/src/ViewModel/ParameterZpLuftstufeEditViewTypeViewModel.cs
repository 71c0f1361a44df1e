namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The ventilation step of a schedule segment.
    /// </summary>
    public class ParameterZpLuftstufeEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
