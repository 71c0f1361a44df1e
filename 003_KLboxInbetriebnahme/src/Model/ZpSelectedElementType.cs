/*
 * The element of a schedule day that the single value editor changes: start time, end time or
 * ventilation step of one of the four segments.
 */
namespace KLboxInbetriebnahme.Model
{
    public enum ZpSelectedElementType
    {
        StartZeitSeg1,
        StartZeitSeg2,
        StartZeitSeg3,
        StartZeitSeg4,
        EndZeitSeg1,
        EndZeitSeg2,
        EndZeitSeg3,
        EndZeitSeg4,
        LuftstufeSeg1,
        LuftstufeSeg2,
        LuftstufeSeg3,
        LuftstufeSeg4
    }
}
