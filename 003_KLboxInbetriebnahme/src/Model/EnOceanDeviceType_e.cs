/*
 * The measurement kinds of a paired wireless sensor, one per nibble of its type byte. The numbers
 * follow the label tables of ReadOnlyParameterEnOceanDeviceStatus: 1 push button, 2 temperature,
 * 3 humidity, 4 CO2, 5 VOC; 0 and 6 give no label in the type summary.
 */
namespace KLboxInbetriebnahme.Model
{
    public enum EnOceanDeviceType_e
    {
        ENOCEAN_DEVICE_UNKNOWN0 = 0,
        ENOCEAN_DEVICE_TASTER = 1,
        ENOCEAN_DEVICE_TEMPERATUR = 2,
        ENOCEAN_DEVICE_RF = 3,
        ENOCEAN_DEVICE_CO2 = 4,
        ENOCEAN_DEVICE_VOC = 5,
        ENOCEAN_DEVICE_UNKNOWN6 = 6
    }
}
