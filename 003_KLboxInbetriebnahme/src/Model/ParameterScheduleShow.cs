/*
 * Shows the schedule of one chosen day as a plot; nothing is written.
 */
using System;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterScheduleShow : ParameterScheduleEdit
    {
    }
}
