/*
 * The sensor types a box reports in parameter 251, one per sensor input. ParameterVirtualGroup
 * turns them into the short labels of the sensor configuration.
 */
namespace KLboxInbetriebnahme.Model
{
    public enum SensorTyp_e
    {
        SENSOR_TYP_CO2,
        SENSOR_TYP_RF,
        SENSOR_TYP_VOC,
        SENSOR_TYP_DIGITAL
    }
}
