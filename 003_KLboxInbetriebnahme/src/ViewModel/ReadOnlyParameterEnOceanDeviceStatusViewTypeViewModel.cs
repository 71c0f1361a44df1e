namespace KLboxInbetriebnahme.ViewModel
{
    /// <summary>
    /// The status of a paired wireless sensor.
    /// </summary>
    public class ReadOnlyParameterEnOceanDeviceStatusViewTypeViewModel : ViewTypeViewModelBase
    {
    }
}
