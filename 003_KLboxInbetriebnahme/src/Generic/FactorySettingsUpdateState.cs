/*
 * The steps of Model.UploadFactorySettings, reported through FactorySettingsUpdateProgress.
 */
namespace KLboxInbetriebnahme.Generic
{
    public enum FactorySettingsUpdateState
    {
        IDLE = 0,                       // started, the device is being checked
        UPLOADING_DATA,
        SAVING_SETTINGS,
        RESTORING_DEFAULT,
        RESTARTING_DEVICE
    }
}
