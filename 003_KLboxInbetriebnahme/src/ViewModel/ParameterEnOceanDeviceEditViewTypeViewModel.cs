namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// A paired wireless sensor: rename or delete it.
    /// </summary>
    public class ParameterEnOceanDeviceEditViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
