/*
 * Result of looking up the factory dataset for a serial number.
 */
namespace KLboxInbetriebnahme.Generic
{
    public enum KwlDatasetError_e
    {
        ERROR_NONE,
        ERROR_SERIAL,                   // serial too short, too long or with a wrong checksum
        ERROR_DATASET_NOT_FOUND         // no record for the part number of the serial
    }
}
