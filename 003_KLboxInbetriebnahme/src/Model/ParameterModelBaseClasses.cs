/*
 * Defines the node types of the parameter tree: an abstract base with IDs, dependency lists,
 * visibility and enable flags and a RawValue, plus groups, virtual groups, read-only, editable,
 * binary and multi-state values. A device read fetches values through the crawler and assigns
 * RawValue on the UI dispatcher. The RawValue setter notifies both RawValue and Value, and each
 * subclass's Value getter turns the raw string into display text. Editable values step within
 * MinValue and MaxValue and are sent back by WriteToDevice. Group variants add messages and
 * actions chosen by a ViewState that is never serialized.
 */
using System.Collections.Generic;
using System;
using System.Windows;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;
using TALTEDEX.Interface;
using KLboxInbetriebnahme.Generic;

namespace KLboxInbetriebnahme.Model
{
    // XmlSerializer can only read or write a derived type through a ParameterBase reference if
    // that type is listed here. Every new subclass used in the configuration XML therefore needs
    // its own XmlInclude line.
    [Serializable]
    [XmlInclude(typeof(ParameterHomeLeftGroup))]
    [XmlInclude(typeof(ParameterHomeRightGroup))]
    [XmlInclude(typeof(ParameterGroup))]
    [XmlInclude(typeof(ParameterVirtualGroup))]
    [XmlInclude(typeof(ParameterGroupWithEnterMsgIfDisabled))]
    [XmlInclude(typeof(ParameterGroupWithMsgAndAction))]
    [XmlInclude(typeof(ParameterGroupWithAction))]
    [XmlInclude(typeof(ParameterGroupWithActionAndMsgOnFail))]
    [XmlInclude(typeof(ParameterVirtualGroupWithAction))]
    [XmlInclude(typeof(ParameterGroupParameterEditor))]
    [XmlInclude(typeof(EditableParameterBase))]
    [XmlInclude(typeof(ReadOnlyParameterBase))]
    [XmlInclude(typeof(ParameterBinary))]
    [XmlInclude(typeof(ParameterMultiState))]
    [XmlInclude(typeof(ParameterMultiStateWithEnterMsg))]
    [XmlInclude(typeof(ParameterMultiStateWithConfirmation))]
    [XmlInclude(typeof(ParameterVirtualMultiState))]
    [XmlInclude(typeof(ParameterVirtualMultiStateBetriebsart))]
    [XmlInclude(typeof(ParameterVirtualMultiStateWithConfirmation))]
    [XmlInclude(typeof(ParameterVirtualFloat))]
    [XmlInclude(typeof(ParameterDataset))]
    [XmlInclude(typeof(ParameterSchalttest))]
    [XmlInclude(typeof(ParameterCodeInput))]
    [XmlInclude(typeof(ParameterKlBoxAutoSuche))]
    [XmlInclude(typeof(ParameterEnOceanDeviceEdit))]
    [XmlInclude(typeof(ParameterTime))]
    [XmlInclude(typeof(ParameterDate))]
    [XmlInclude(typeof(ParameterIpAdr))]
    [XmlInclude(typeof(ParameterFloat))]
    [XmlInclude(typeof(ParameterFloatWithMinMaxDependency))]
    [XmlInclude(typeof(ParameterScheduleEdit))]
    [XmlInclude(typeof(ParameterScheduleShow))]
    [XmlInclude(typeof(ParameterScheduleCopy))]
    [XmlInclude(typeof(ParameterInbetriebnahmeAbschluss))]
    [XmlInclude(typeof(ParameterSingleError))]
    [XmlInclude(typeof(RootParameter))]
    [XmlInclude(typeof(ReadOnlyParameterFloat))]
    [XmlInclude(typeof(ReadOnlyParameterMultiState))]
    [XmlInclude(typeof(ReadOnlyParameterIpSubnet))]
    [XmlInclude(typeof(ReadOnlyParameterString))]
    [XmlInclude(typeof(ReadOnlyParameterVersion))]
    [XmlInclude(typeof(ReadOnlyParameterVirtual))]
    [XmlInclude(typeof(ReadOnlyParameterHinweis))]
    [XmlInclude(typeof(ReadOnlyParameterError))]
    [XmlInclude(typeof(ReadOnlyParameterDatumUhrzeit))]
    [XmlInclude(typeof(ReadOnlyParameterEnOceanDeviceStatus))]
    [XmlInclude(typeof(ParameterString))]
    public abstract class ParameterBase : INotifyPropertyChanged
    {
        /// <summary>
        /// These dependency lists come from the configuration. Nothing in these classes evaluates
        /// them; they are only stored and exposed through the properties below.
        /// </summary>
        protected List<ParameterVisibilityDependency> _visibilityDependency;
        protected List<ParameterVisibilityDependency> _enabledDependency;
        protected List<ParameterVisibilityDependency> _enabledStyleDependency;
        // bool members to which UI elements will be bound to, here IsElementVisible:
        protected bool isElementVisible;
        protected bool isElementEnabled;
        protected bool isElementEnabledStyle;

        protected void OnPropertyChanged(string propertyName)
        {
            // Raise the PropertyChanged event, passing the name of the property whose value has changed.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        public List<ParameterVisibilityDependency> VisibilityDependency
        {
            get { return _visibilityDependency; }
            set { _visibilityDependency = value; }
        }
        public List<ParameterVisibilityDependency> EnabledDependency
        {
            get { return _enabledDependency; }
            set { _enabledDependency = value; }
        }
        public List<ParameterVisibilityDependency> EnabledStyleDependency
        {
            get { return _enabledStyleDependency; }
            set { _enabledStyleDependency = value; }
        }

        public bool IsElementVisible
        {
            get { return isElementVisible; }
            set
            {
                // Only a real change raises a notification, so setting the same flag again causes
                // no extra UI refresh.
                if (isElementVisible != value)
                {
                    isElementVisible = value;
                    OnPropertyChanged("IsElementVisible");
                }
            }
        }
        public bool IsElementEnabled
        {
            get { return isElementEnabled; }
            set
            {
                if (isElementEnabled != value)
                {
                    isElementEnabled = value;
                    OnPropertyChanged("IsElementEnabled");
                }
            }
        }
        public bool IsElementEnabledStyle
        {
            get { return isElementEnabledStyle; }
            set
            {
                if (isElementEnabledStyle != value)
                {
                    isElementEnabledStyle = value;
                    OnPropertyChanged("IsElementEnabledStyle");
                }
            }
        }


        public bool ExcludedFromProtocoll { get; set; }
        public int DeviceParameterAccessType { get; set; }

        public string InfoText { get; set; }
        public string Unit { get; set; }

        /// <summary>
        /// ParaId and SubId address the value on the device. When SubIdCount is above zero, reads
        /// fetch sub-indices 0 to SubIdCount-1 instead of SubId.
        /// </summary>
        public UInt16 ParaId { get; set; }
        public UInt16 SubId { get; set; }
        public UInt16 SubIdCount { get; set; }
        public UInt16 GroupId { get; set; }
        public UInt16 BaseGroupId { get; set; }
        public UInt16 SortIndex { get; set; }
        public bool IsVirtualGroup { get; set; }

        public abstract string Name { get; set; }

        public abstract string Value { get; }  // get the display value of editable parameters

        private string _rawValue;
        // RawValue holds the value in the PC, is synchronized with the VALUE inside the DEVICE
        public string RawValue
        {
            get
            {
                return _rawValue;
            }
            // The setter also announces Value, because every subclass's Value getter derives its
            // display text from RawValue. Without this second notification, bound display text
            // would stay stale.
            set
            {
                _rawValue = value;
                OnPropertyChanged("RawValue");
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// The base does nothing, so a node that does not override this keeps its RawValue
        /// unchanged during a device read.
        /// </summary>
        public virtual void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
        }

        /// <summary>
        /// Writes the current RawValue as-is through the device's parameter entry at ParaId,
        /// addressed by SubId.
        /// </summary>
        public virtual void WriteToDevice(Device dev)
        {
            dev.Parameters[ParaId].WriteToDevice(RawValue, SubId);
        }

        public virtual object GetProperty(string Property)
        {
            return null;
        }

        /// <summary>
        /// MemberwiseClone copies field values only. The copy shares the dependency lists and other
        /// reference members with the original, and the PropertyChanged delegate is copied too, so
        /// the original's subscribers are also notified by the copy.
        /// </summary>
        public ParameterBase ShallowCopy()
        {
            return (ParameterBase)this.MemberwiseClone();
        }

    }

    [Serializable]
    public class RootParameter : ParameterBase
    {
        public override string Value
        {
            get { throw new NotImplementedException(); }
        }

        public override string Name { get; set; }
    }

    // abstract base class to encapsulate all common read-only properties
    [Serializable]
    public abstract class ReadOnlyParameterBase : ParameterBase
    {
        public string IconPath { get; set; }
        /// <summary>
        /// Builds the raw string from the crawler. With SubIdCount 3 it reads sub-indices 0, 1 and
        /// 2 and joins them as "a|b|c"; with SubIdCount 0 it reads the single SubId.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string val = "";
            if (this.SubIdCount > 0)
            {
                for (UInt16 i = 0; i < this.SubIdCount; ++i)
                {
                    if (i != 0)
                        val += "|";
                    val += crawler.RawValue(this.ParaId, i, false);
                }
            }
            else
                val = crawler.RawValue(this.ParaId, this.SubId, false);

            // The assignment runs on the UI dispatcher because RawValue raises PropertyChanged for
            // bound controls, and Invoke waits until it has run. Any exception, including one
            // thrown by a handler, is swallowed so the read continues. Without a running
            // Application, RawValue is left untouched.
            try
            {
                if (Application.Current != null)
                    Application.Current.Dispatcher.Invoke<string>(() => this.RawValue = val);
            }
            catch
            { }
        }


    }

    // abstract base class to encapsulate all common writable properties
    [Serializable]
    public abstract class EditableParameterBase : ParameterBase
    {
        public string IconPath { get; set; }
        public string EditText { get; set; }
        /// <summary>
        /// These bounds are used by the step methods and the Can checks; they are virtual so
        /// subclasses can supply their own.
        /// </summary>
        public virtual float MinValue { get; set; }
        public virtual float MaxValue { get; set; }
        public float Increment { get; set; }

        /// <summary>
        /// Starting at "0" keeps RawValue parseable as a number, so stepping and the Can checks
        /// work before the first device read.
        /// </summary>
        public EditableParameterBase()
        {
            this.RawValue = "0";
        }

        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            string val = "";
            if (this.SubIdCount > 0)
            {
                for (UInt16 i = 0; i < this.SubIdCount; ++i)
                {
                    if (i != 0)
                        val += "|";
                    val += crawler.RawValue(this.ParaId, i, false);
                }
            }
            else
                val = crawler.RawValue(this.ParaId, this.SubId, false);
            // This is the same dispatcher hand-off as in the read-only base, but with no
            // try/catch, so an exception from Invoke reaches the caller.
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke<string>(() => this.RawValue = val);
        }

        /// <summary>
        /// Parses RawValue, adds the step and clamps the result into MinValue..MaxValue. For
        /// example, RawValue "2.5" with Increment 1 and MaxValue 3 gives 3.5, which is clamped so
        /// RawValue becomes "3". If RawValue does not parse as a float, nothing changes. Parsing
        /// and formatting both use the current culture.
        /// </summary>
        private void change_value(float incr)
        {
            float val = 0.0F;
            if (float.TryParse(this.RawValue, out val))
            {
                val += incr;
                if (val > this.MaxValue) val = this.MaxValue;
                if (val < this.MinValue) val = this.MinValue;
                this.RawValue = val.ToString();
            }
        }

        public void ValueIncrement()
        {
            change_value(this.Increment);
        }
        public void ValueDecrement()
        {
            change_value(-this.Increment);
        }

        /// <summary>
        /// Returns true only when RawValue parses and lies strictly below MaxValue. A value already
        /// at the bound, or text that does not parse, blocks stepping up.
        /// </summary>
        public bool CanIncrement()
        {
            float val = 0.0F;
            if (float.TryParse(this.RawValue, out val))
            {
                if (val < this.MaxValue) return true;
            }
            return false;
        }
        public bool CanDecrement()
        {
            float val = 0.0F;
            if (float.TryParse(this.RawValue, out val))
            {
                if (val > this.MinValue) return true;
            }
            return false;
        }

    }

    /// <summary>
    /// A plain navigation group whose displayed value is its own Name.
    /// </summary>
    [Serializable]
    public class ParameterGroup : ParameterBase
    {
        public string IconPath { get; set; }
        public override string Name { get; set; }

        public override string Value
        {
            get { return this.Name; }
        }
    }

    /// <summary>
    /// A group whose shown value is computed from device values. ReadFromDevice picks a formatter
    /// by Identifier and stores the resulting text in RawValue, which Value returns unchanged.
    /// </summary>
    [Serializable]
    public class ParameterVirtualGroup : ParameterBase
    {
        /// <summary>
        /// FallbackValue and Identifier are public fields, so XmlSerializer reads and writes them
        /// just like the properties.
        /// </summary>
        public string FallbackValue;
        public string Identifier;
        public string IconPath { get; set; }
        public override string Name { get; set; }

        public string VirtualName { get; set; }


        public override string Value
        {
            get {
                return this.RawValue; 
            }
        }


        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            // CreateValueString
            string val = CreateValueString(Identifier, crawler);
            if (Application.Current != null)
            {
                try
                { 
                    Application.Current.Dispatcher.Invoke<string>(() => this.RawValue = val);
                }
                catch
                { }
            }
        }


        /// <summary>
        /// Chooses by Identifier. CfgSensor1 to CfgSensor4 map to sensor index 0 to 3.
        /// EnOceanAnlern turns a device value of exactly "0" into "aus" and anything else into
        /// "ein". AnzahlBoxen passes the raw value through, and EnOceanGeraet gives an empty
        /// string. Any other Identifier, including null, yields FallbackValue.
        /// </summary>
        private string CreateValueString(string Ident, ParameterCrawler crawler)
        {
            switch (Ident)
            {
                case "CfgSensor1":
                    return CreateTypeValueStringSensor(crawler, 0);

                case "CfgSensor2":
                    return CreateTypeValueStringSensor(crawler, 1);

                case "CfgSensor3":
                    return CreateTypeValueStringSensor(crawler, 2);

                case "CfgSensor4":
                    return CreateTypeValueStringSensor(crawler, 3);

                case "EnOceanAnlern":
                    if (crawler.RawValue(ParaId, SubId, false) == "0")
                        return "aus";
                    else
                        return "ein";

                case "EnOceanGeraet":
                    return "";

                case "AnzahlBoxen":
                    return crawler.RawValue(ParaId, SubId, false);

                default:
                    return FallbackValue;
            }

        }

        /// <summary>
        /// Reads parameters 250 and 251 at the index given by the SubId argument, which hides the
        /// group's own SubId property. If parameter 250 parses to a value above 0, parameter 251 is
        /// cast to SensorTyp_e and the four known types give short labels. An unparsable 250 counts
        /// as 0. An inactive sensor, or a type outside the four cases, returns "-".
        /// </summary>
        private string CreateTypeValueStringSensor(ParameterCrawler crawler, UInt16 SubId)
        {
            string rawAktiv = crawler.RawValue(250, SubId, false);
            string rawSensorTyp = crawler.RawValue(251, SubId, false);
            UInt16 val = 0;
            UInt16.TryParse(rawAktiv, out val);
            if (val > 0)
            {
                UInt16 typVal = 0;
                UInt16.TryParse(rawSensorTyp, out typVal);
                // es wurde ein gültiger Sensortyp geladen
                switch ((SensorTyp_e)typVal)
                {
                    case SensorTyp_e.SENSOR_TYP_CO2:
                        return "CO2";
                    case SensorTyp_e.SENSOR_TYP_RF:
                        return "rF";
                    case SensorTyp_e.SENSOR_TYP_VOC:
                        return "VOC";
                    case SensorTyp_e.SENSOR_TYP_DIGITAL:
                        return "Digital";
                }
            }
            // Fall Sensor nicht aktviert ist
            return "-";
        }

    }

    [Serializable]
    public class ParameterGroupWithEnterMsgIfDisabled : ParameterGroup
    {
        // normal icon Path --> see base class
        public string IconDisabledPath { get; set; }                // icon path when group is disabled
        public string MessageOnEnter { get; set; }

        /// <summary>
        /// XmlSerializer only writes public properties that have both get and set, and the empty
        /// setter meets that need. A value read back from XML is discarded, so the getter always
        /// mirrors MessageOnEnter.
        /// </summary>
        public string ActualMessage
        { 
            get { return MessageOnEnter; }
            set { }  // muss da sein wg. Serialisierung
        }
    }

    [Serializable]
    public class ParameterGroupWithMsgAndAction : ParameterGroup
    {       // normal icon Path --> see base class

        /// <summary>
        /// ViewState is not serialized, so every loaded or new group starts in the enum's first
        /// member, ViewState_MessageOnEnter.
        /// </summary>
        [XmlIgnore]
        public ViewState_e ViewState;

        public enum ViewState_e { ViewState_MessageOnEnter, ViewState_GroupEntered, ViewState_MessageOnLeaveBack, ViewState_MessageOnLeaveHome };


        public string IconDisabledPath { get; set; }                // icon path when group is disabled
        public string MessageOnEnter { get; set; }                  // message displayed on first time entering the the group
        public string MessageOnLeave { get; set; }                  // message displayed on first time leaving the the group
        
        /// <summary>
        /// Returns the message for the current ViewState: the enter message in the enter state, the
        /// leave message for both leave states, and an empty string once the group is entered.
        /// </summary>
        public string ActualMessage
        { 
            get 
            {
                switch (ViewState)
                {
                    case ViewState_e.ViewState_MessageOnEnter:
                        return this.MessageOnEnter; 
                    case ViewState_e.ViewState_MessageOnLeaveBack:
                    case ViewState_e.ViewState_MessageOnLeaveHome:
                        return this.MessageOnLeave; 

                    default:
                        return ""; 
                }
            }
            set { }  // muss da sein wg. Serialisierung
        }
        /// <summary>
        /// Holds a single action each for entering and leaving, unlike ParameterGroupWithAction,
        /// which holds lists.
        /// </summary>
        public ParameterAction ActionOnEnter { get; set; }
        public ParameterAction ActionOnLeave { get; set; }
    }
    
    [Serializable]
    public class ParameterGroupWithAction : ParameterGroup
    {
        /// <summary>
        /// ViewState is not serialized, so it always starts as ViewState_OnEnter, the enum's first
        /// member.
        /// </summary>
        [XmlIgnore]
        public ViewState_e ViewState;


        public enum ViewState_e { ViewState_OnEnter, ViewState_GroupEntered, ViewState_OnLeaveBack, ViewState_OnLeaveHome };

        // normal icon Path --> see base class
        public string IconDisabledPath { get; set; }                // icon path when group is disabled
        public List<ParameterAction> ActionOnEnter { get; set; }
        public List<ParameterAction> ActionOnLeave { get; set; }
    }

    [Serializable]
    public class ParameterGroupWithActionAndMsgOnFail : ParameterGroupWithAction
    {       
        /// <summary>
        /// ActualMessage always reflects MsgOnFail, whatever the ViewState.
        /// </summary>
        public string MsgOnFail { get; set; }

        public string ActualMessage
        {
            get { return MsgOnFail; }
            set { }  // muss da sein wg. Serialisierung
        }
    }

    [Serializable]
    public class ParameterVirtualGroupWithAction : ParameterVirtualGroup
    {
        /// <summary>
        /// Uses the same state handling and action lists as ParameterGroupWithAction, but on a
        /// virtual group, so the shown value is computed as in ParameterVirtualGroup.
        /// </summary>
        [XmlIgnore]
        public ViewState_e ViewState;


        public enum ViewState_e { ViewState_OnEnter, ViewState_GroupEntered, ViewState_OnLeaveBack, ViewState_OnLeaveHome };

        // normal icon Path --> see base class
        public string IconDisabledPath { get; set; }                // icon path when group is disabled
        public List<ParameterAction> ActionOnEnter { get; set; }
        public List<ParameterAction> ActionOnLeave { get; set; }
    }

    [Serializable]
    public class ParameterGroupParameterEditor : ParameterGroup
    {
        /// <summary>
        /// Declares its own IconPath, which hides ParameterGroup.IconPath. Code typed as
        /// ParameterGroup reads the base property, not this one.
        /// </summary>
        public string IconPath { get; set; }

        public override string Value
        {
            get { return this.Name; }
        }
    }

    [Serializable]
    public class ParameterHomeLeftGroup : ParameterBase
    {
        public string IconPath { get; set; }
        public bool IsVisible { get { return true; } set { } }
        public override string Name { get; set; }

        public override string Value
        {
            get { throw new NotImplementedException(); }
        }
    }
    [Serializable]
    public class ParameterHomeRightGroup : ParameterBase
    {
        public string IconPath { get; set; }
        public override string Name { get; set; }

        public override string Value
        {
            get { throw new NotImplementedException(); }
        }
    }

    [Serializable]
    public class ParameterBinary : EditableParameterBase
    {
        public string OnState { get; set; }
        public string OffState { get; set; }
        public override string Name { get; set; }

        /// <summary>
        /// RawValue is parsed as a float. Any value above 0, such as "1" or "0.5", shows OnState;
        /// 0, negative values and unparsable text show OffState.
        /// </summary>
        public override string Value
        {
            get
            {
                float rv = 0.0F;
                float.TryParse(this.RawValue, out rv);
                if (rv > 0)
                    return this.OnState;
                else
                    return this.OffState;
            }
        }

        /// <summary>
        /// A range of 0 to 1 with step 1 makes increment and decrement toggle between "0" and "1".
        /// The Can checks block a second step in the same direction.
        /// </summary>
        public ParameterBinary()
            : base()
        {
            this.MinValue = 0;
            this.MaxValue = 1;
            this.Increment = 1;
        }
    }


    [Serializable]
    public class ParameterMultiState : EditableParameterBase
    {
        public List<ParameterValueState> ParameterStates { get; set; }  // mapping from device raw value to display value

        /// <summary>
        /// Matches by exact string, so RawValue "01" finds no state keyed "1". The result is null
        /// when nothing matches.
        /// </summary>
        public ParameterValueState ActualState()
        {
            return ParameterStates.FirstOrDefault(x => x.Key == this.RawValue);
        }

        public override string Name { get; set; }

        /// <summary>
        /// Compares as integers, so RawValue "01" finds key "1". Unparsable RawValue or keys count
        /// as 0, the first matching state wins, and "-" is shown when none matches.
        /// </summary>
        public override string Value
        {
            get
            {
                int intVal = 0;
                int.TryParse(this.RawValue, out intVal);
                foreach(ParameterValueState s in ParameterStates) 
                {
                    int intStateVal = 0;
                    int.TryParse(s.Key, out intStateVal);
                    if (intVal == intStateVal)
                        return s.Value;
                }
                return "-";
            }
        }

    }
        
    [Serializable]
    public class ParameterMultiStateWithEnterMsg : ParameterMultiState
    {
        public string MessageOnEnter { get; set; }
        public string ActualMessage
        {
            get { return MessageOnEnter; }
            set { }  // muss da sein wg. Serialisierung
        }

        /// <summary>
        /// When set, the enter message is shown only while the device value at this check's ParaId
        /// and SubId equals its Value.
        /// </summary>
        public ParameterCheck MessageDependency { get; set; }

        /// <summary>
        /// This property is private, so it is not serialized. It holds the outcome of the last
        /// ReadFromDevice and stays false until the first read.
        /// </summary>
        private bool ShouldShowMessage
        {
            get;
            set;
        }

        public bool ShowMessage()
        {
            return ShouldShowMessage;
        }

        /// <summary>
        /// The message is hidden only when a MessageDependency exists, a device is given, and the
        /// crawler value at the dependency's address differs from its Value. A missing dependency,
        /// a missing device or any exception leaves the message shown. Unparsable ParaId or SubId
        /// text becomes 0. The base read then updates RawValue.
        /// </summary>
        public override void ReadFromDevice(Device dev, ParameterCrawler crawler)
        {
            if (MessageDependency != null)
            {
                if (dev != null)
                {
                    try
                    {
                        UInt16 intParaId = 0;
                        UInt16.TryParse(MessageDependency.ParaId, out intParaId);
                        UInt16 intSubId = 0;
                        UInt16.TryParse(MessageDependency.SubId, out intSubId);
                        string value = crawler.RawValue(intParaId, intSubId, false);
                        if (value == MessageDependency.Value)
                            ShouldShowMessage = true;
                        else
                            ShouldShowMessage = false;
                    }
                    catch
                    {
                        // Exception handling
                        ShouldShowMessage = true;
                    }
                }
                else
                    ShouldShowMessage = true;
            }
            else
                ShouldShowMessage = true;

            base.ReadFromDevice(dev, crawler);
        }
    }

    [Serializable]
    public class ParameterMultiStateWithConfirmation : ParameterMultiState
    {
        /// <summary>
        /// ActualMessage mirrors ConfirmMessage; its empty setter exists only so XmlSerializer
        /// includes the property.
        /// </summary>
        public string ConfirmMessage { get; set; }
        public string ActualMessage
        {
            get { return ConfirmMessage; }
            set { }  // muss da sein wg. Serialisierung
        }
    }
}
