/*
 * The sender of Model.OnFactoryDatasetUploadProgressChange: the current step of the upload and a
 * progress range that counts the records sent.
 */
namespace KLboxInbetriebnahme.Generic
{
    public class FactorySettingsUpdateProgress
    {
        public class ProgressRange
        {
            public int Minimum;
            public int Maximum;
            public int Value;
        }

        public ProgressRange Progress;
        public FactorySettingsUpdateState State;

        public FactorySettingsUpdateProgress()
        {
            Progress = new ProgressRange();
            State = FactorySettingsUpdateState.IDLE;
        }
    }
}
