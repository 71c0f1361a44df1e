/*
 * A stepped number whose limits are those the device gives for the parameter. ReadFromDevice
 * takes the minimum and maximum of the device parameter at ParaId together with the value; until
 * then, or when the device gives no limit, the configured MinValue and MaxValue apply.
 */
using System;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    [Serializable]
    public class ParameterFloatWithMinMaxDependency : ParameterFloat
    {
        private float? _deviceMinValue;
        private float? _deviceMaxValue;

        public override float MinValue
        {
            get { return _deviceMinValue ?? base.MinValue; }
            set { base.MinValue = value; }
        }

        public override float MaxValue
        {
            get { return _deviceMaxValue ?? base.MaxValue; }
            set { base.MaxValue = value; }
        }

        /// <summary>
        /// RawValue is set on the calling thread, as ReadOnlyParameterDatumUhrzeit does; a value
        /// the device does not give (null) leaves it unchanged.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            if (dev == null || !dev.ParameterExists(ParaId))
                return;

            Parameter para = dev.Parameters[ParaId];
            if (para.MinValue != null)
                _deviceMinValue = Convert.ToSingle(para.MinValue);
            if (para.MaxValue != null)
                _deviceMaxValue = Convert.ToSingle(para.MaxValue);

            string val = crawler.RawValue(ParaId, SubId, false);
            if (val != null)
                this.RawValue = val;
        }
    }
}
