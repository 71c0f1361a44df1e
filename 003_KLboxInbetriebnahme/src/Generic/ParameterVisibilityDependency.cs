/*
 * Decides whether a settings element is visible by storing a State computed from one of two
 * sources. The first is an Operation that compares one device parameter with a configured value;
 * the second is a named Identifier mapped to a device check or to an access-level flag.
 * CheckDependency must run before GetDependencyInfo, which only returns the last stored State.
 * Every device check reads through the shared ParameterCrawler, so each parameter it touches is
 * registered there and kept current by the crawler's refresh passes. Read failures of any kind
 * count as false, while an Identifier the switch does not list counts as true.
 */
using System;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Generic
{
    /// <summary>
    /// The Serializable attribute lets instances go through .NET's serialization; the nested
    /// Operation carries no such attribute.
    /// </summary>
    [Serializable]
    public class ParameterVisibilityDependency
    {
        

        public int DeviceParameterAccessType
        {
            get;
            set;
        }

        /// <summary>
        /// Takes precedence over Identifier: when it is set, Identifier is never looked at.
        /// </summary>
        public Operation ParameterOperation
        {
            get;
            set;
        }

        public string Identifier
        {
            get;
            set;
        }

        /// <summary>
        /// Result of the last CheckDependency call; it keeps its previous value when both
        /// ParameterOperation and Identifier are null.
        /// </summary>
        public bool State
        {
            get;
            set;
        }

        

        /// <summary>
        /// Overwrites State from the first available source. dev is used only by the Operation
        /// path, and the two mode flags are used only by the access-level identifiers.
        /// </summary>
        public void CheckDependency(ParameterCrawler crawler, Device dev, bool IsServiceMode, bool IsOemMode)
        {
            if (ParameterOperation != null)
                State = ParameterOperation.ExecuteOperation(dev,crawler);
            else if(Identifier != null)
            {
                switch (Identifier)
                {
                    // TestIdent behaves the same as TestFalse and always hides the element.
                    case "TestIdent":
                            State = false;
                        break;
                    case "TestFalse":
                            State = false;
                        break;
                    case "TestTrue":
                            State = true;
                        break;

                    #region Device depeding state dependencies

                    //Sensoranzeige

                    case "IstHinweiseAktiv":
                        // Each device case delegates to a helper that reads through the crawler.
                        // Any exception inside a helper becomes false, so an unreadable device
                        // value hides the element.
                        State = IstHinweiseAktiv(crawler);
                        break;

                    case "IstFehlerAktiv":
                        State = IstFehlerAktiv(crawler);
                        break;

                    case "AussenFilterVorhanden":
                        State = IstAussenFilterVorhanden(crawler);
                        break;

                    case "RaumFilterVorhanden":
                        State = IstRaumFilterVorhanden(crawler);
                        break;

                    case "FilterVerschmutzt":
                        State = IstFilterVerschmutzt(crawler);
                        break;

                    case "SoleEwt":
                        State = IstSoleEwtVorhanden(crawler);
                        break;

                    case "LuftEwt":
                        State = IstLuftEwtVorhanden(crawler);
                        break;

                    case "Nachheizung":
                        State = IstNachheizungVorhanden(crawler);
                        break;

                    case "SolltemperaturVorgabe":
                        // Visible when either source applies, e.g. no reheater (value 0) but a
                        // potential-free setpoint poti still gives true. Short-circuit evaluation
                        // skips the second read when the first is true.
                        State = IstNachheizungVorhanden(crawler) || IstPotFreiNachheizung(crawler);
                        break;


                    case "Duckkonstanz":
                        State = IstDruckkonstanzVorhanden(crawler);
                        break;

                    case "FilterUeberwachung":
                        State = IstFilterUeberwachungVorhanden(crawler);
                        break;

                    case "Zonenlueftung":
                        State = IstZonenLueftungVorhanden(crawler);
                        break;

                    case "Knx":
                        State = IstKnxVorhanden(crawler);
                        break;

                    case "EnOcean":
                        State = IstEnOceanVorhanden(crawler);
                        break;

                    case "KomfortBde":
                        State = IstKomfortBdeVorhanden(crawler);
                        break;

                    case "EnOceanDev1":
                        // EnOceanDev1 to EnOceanDev8 map to sub-indices 0 to 7 of the same device
                        // parameter, so the digit in the name is one more than the sub-index.
                        State = IstEnOceanDeviceVorhanden(crawler,0);
                        break;

                    case "EnOceanDev2":
                        State = IstEnOceanDeviceVorhanden(crawler,1);
                        break;

                    case "EnOceanDev3":
                        State = IstEnOceanDeviceVorhanden(crawler,2);
                        break;

                    case "EnOceanDev4":
                        State = IstEnOceanDeviceVorhanden(crawler,3);
                        break;

                    case "EnOceanDev5":
                        State = IstEnOceanDeviceVorhanden(crawler,4);
                        break;

                    case "EnOceanDev6":
                        State = IstEnOceanDeviceVorhanden(crawler,5);
                        break;

                    case "EnOceanDev7":
                        State = IstEnOceanDeviceVorhanden(crawler,6);
                        break;

                    case "EnOceanDev8":
                        State = IstEnOceanDeviceVorhanden(crawler,7);
                        break;

                    case "Sensor1":
                        // Sensor1 to Sensor4 map to sub-indices 0 to 3 in the same way.
                        State = IstSensorVorhanden(crawler,0);
                        break;

                    case "Sensor2":
                        State = IstSensorVorhanden(crawler,1);
                        break;

                    case "Sensor3":
                        State = IstSensorVorhanden(crawler,2);
                        break;

                    case "Sensor4":
                        State = IstSensorVorhanden(crawler,3);
                        break;

                    case "SensorOnNbe":
                        State = IstSensorOnNbe(crawler);
                        break;

                    case "NotTypeWS170":
                        // Because IstTypeWS170 also returns false on a read failure, a failed read
                        // makes this case true and shows the element.
                        State = !IstTypeWS170(crawler);
                        break;

                    #endregion


                    #region Access level dependent State Dependencies

                    case "ServiceMode":
                        // Access-level cases use only the flags passed in and read nothing from
                        // the device.
                        State = IsServiceMode;
                        break;

                    case "NotServiceMode":
                        State = !IsServiceMode;
                        break;

                    case "OemMode":
                        State = IsOemMode;
                        break;

                    case "NotOemMode":
                        State = !IsOemMode;
                        break;

                    case "ServiceModeOrEnOceanEnabled":
                        // When IsServiceMode is true the device check is skipped by short-circuit
                        // evaluation, so its parameter is not registered in the crawler on this
                        // call.
                        State = IsServiceMode || IstEnOceanVorhanden(crawler);
                        break;

                    case "ServiceModeOrZonenEnabled":
                        State = IsServiceMode || IstZonenLueftungVorhanden(crawler);
                        break;

                    #endregion

                    default:
                        // Any Identifier not listed, including a misspelled one, makes the element
                        // visible.
                        State = true;
                        break;

                }
                
            }
        }

        /// <summary>
        /// Two dependencies are equal when their Identifiers match; ParameterOperation and State
        /// are ignored. For example, two instances with a null Identifier but different operations
        /// compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ParameterVisibilityDependency pvd = obj as ParameterVisibilityDependency;
            if (pvd != null)
            {
                Boolean isEqual = true;
                isEqual &= ObjectCompare(this.Identifier, pvd.Identifier);
                return isEqual;
            }
            else
                return false;
        }


        /// <summary>
        /// Null-aware equality: two nulls are equal, one null is unequal, otherwise the first
        /// object's Equals decides.
        /// </summary>
        protected Boolean ObjectCompare(Object first, Object second)
        {
            if (first == null)
            {
                if (second == null)
                    return true;
                else
                    return false;
            }
            else
            {
                if (second == null)
                    return false;
                else
                {
                    if (first.Equals(second))
                        return true;
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the stored State without re-evaluating anything.
        /// </summary>
        public bool GetDependencyInfo()
        {
            return State;
        }


        #region State Dependency Functions

        private bool IstHinweiseAktiv(ParameterCrawler crawler)
        {
            if (crawler != null)
            {
                try
                {
                    // The value is unboxed as uint, so the stored type must be exactly uint or the
                    // catch returns false.
                    UInt32 hinweisBits = crawler.ReadFromDevice<uint>(521, 0);
                    // The five masks together clear bits 0 to 4, so those flags never count as an
                    // active hint: a raw value of 0x1F gives false, while 0x20 gives true.
                    hinweisBits &= 0xFFFFFFFE; //Luft-EWT im Schutz aktiv
                    hinweisBits &= 0xFFFFFFFD; //Luft-EWT im Schutz aktiv
                    hinweisBits &= 0xFFFFFFFB; //Sole-EWT im Weinterschutz
                    hinweisBits &= 0xFFFFFFF7; //Sole-EWT im Kuehlbetrieb
                    hinweisBits &= 0xFFFFFFEF; //Sole-EWT im Kuehlbetrieb

                    if (hinweisBits != 0)
                        return true;
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            return false;
            
        }

        private bool IstFehlerAktiv(ParameterCrawler crawler)
        {
            if (crawler != null)
            {
                try
                {
                    // Any non-zero byte at sub-index 0 counts as an active error.
                    byte uc_statinaktive_fehler = crawler.ReadFromDevice<byte>(300, 0);
                    if (uc_statinaktive_fehler != 0)
                        return true;
                    return false;
                }
                catch
                {
                    return false;
                }
            }
            return false;
        }

        private bool IstFilterVerschmutzt(ParameterCrawler crawler)
        {
            // No null check on crawler here; a null crawler throws inside the try and yields
            // false.
            try
            {
                // All five reads happen before any test, so one mistyped or missing value makes
                // the whole check false, even when an earlier condition alone would already be
                // true.
                ushort filter1time = crawler.ReadFromDevice<ushort>(239, 0);  //filter_usage_periodXaaayy
                ushort filter2time = crawler.ReadFromDevice<ushort>(232, 0);  //filterZUG_periodXaaayy
                byte Statusfilterpflicht = crawler.ReadFromDevice<byte>(243, 0);  //Filterpflicht_may
                byte filterfehler = crawler.ReadFromDevice<byte>(244, 0);  //Fehler_maintday
                byte filterfehlerzug = crawler.ReadFromDevice<byte>(242, 0);  //Fehler_maintayx

                // A set status alone is enough.
                if (Statusfilterpflicht > 0)
                    return true;

                // Each filter-specific error counts only when that filter's period is non-zero,
                // e.g. period 0 with error 1 is ignored, but period 90 with error 1 gives true.
                if (filter1time != 0 && filterfehler != 0)
                    return true;

                if (filter2time != 0 && filterfehlerzug != 0)
                    return true;

                return false;
            }
            catch
            {
                return false;
            }
            
        }

        private bool IstSoleEwtVorhanden(ParameterCrawler crawler)
        {
            try
            {
                // The option-detection helpers from here on share one pattern: read sub-index 0
                // with a fixed type, treat non-zero as installed, and treat any exception, such as
                // a type mismatch, as not installed.
                byte SoleEWTType = crawler.ReadFromDevice<byte>(458, 0);  //ground_water_temp_meas_types May
                if (SoleEWTType != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstLuftEwtVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort LuftEWTType = crawler.ReadFromDevice<ushort>(470, 0);  //ufb_temp_meas_types 
                if (LuftEWTType != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstNachheizungVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort NachheizungType = crawler.ReadFromDevice<ushort>(950, 0);  //CH_H_TYPE_PARA_921h
                if (NachheizungType != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }



        private bool IstDruckkonstanzVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort ConstantPressureMode = crawler.ReadFromDevice<ushort>(485, 0);  //constant_pressuremode_mayx
                if (ConstantPressureMode != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstFilterUeberwachungVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort FilterControlMode = crawler.ReadFromDevice<ushort>(465, 0);  //filter_control_mode_mayx
                if (FilterControlMode != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstAussenFilterVorhanden(ParameterCrawler crawler)
        {
            try
            {
                // Reads the same parameter as the first period in IstFilterVerschmutzt, so both
                // checks share one crawler entry.
                ushort FilterOAControlMode = crawler.ReadFromDevice<ushort>(239, 0);  //filter_usage_periodXaaayy
                if (FilterOAControlMode != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstRaumFilterVorhanden(ParameterCrawler crawler)
        {
            try
            {
                // Reads the same parameter as the second period in IstFilterVerschmutzt.
                ushort FilterZUControlMode = crawler.ReadFromDevice<ushort>(232, 0);  //filterZUG_periodXaaayy
                if (FilterZUControlMode != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }


        private bool IstZonenLueftungVorhanden(ParameterCrawler crawler)
        {
            try
            {
                byte ControlMode = crawler.ReadFromDevice<byte>(961, 0);  //CONTROL_MODE_PARA_065h Y 
                if (ControlMode != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
            
        }

        private bool IstKnxVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort ModeKNX = crawler.ReadFromDevice<ushort>(750, 0);  //mode_knx_aaayw
                if (ModeKNX != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstEnOceanVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort EnOceanEnable = crawler.ReadFromDevice<ushort>(980, 0);  //EnOceanEnable_PARA_9A0h122HexMay
                if (EnOceanEnable != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstKomfortBdeVorhanden(ParameterCrawler crawler)
        {
            try
            {
                ushort KomfortBDE_Mode = crawler.ReadFromDevice<ushort>(830, 0);  //mode_bde_operating_mode_bde_aaayw
                if (KomfortBDE_Mode != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstEnOceanDeviceVorhanden(ParameterCrawler crawler,ushort SubId)
        {
            try
            {
                // The slot number picks the sub-index; a slot beyond the parameter's sub-index
                // count throws and gives false.
                uint EnOceanDeviceValue = crawler.ReadFromDevice<uint>(987, SubId);
                if (EnOceanDeviceValue != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstSensorVorhanden(ParameterCrawler crawler, ushort SubId)
        {
            try
            {
                ushort SensorBDEValue = crawler.ReadFromDevice<ushort>(250, SubId);  //sensor_values_satbde_sensor_mode_nmay
                if (SensorBDEValue != 0)
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstSensorOnNbe(ParameterCrawler crawler)
        {
            try
            {
                ushort ExternalInput2Mode = crawler.ReadFromDevice<ushort>(1015, 0);  //EXT_INPUT_2_MODE_038h921Hex
                // Only the exact value 0x02 counts; any other non-zero mode gives false.
                if (ExternalInput2Mode == 0x02) //NBE
                    return true;
                return false;
            }
            catch
            {
                return false;
            }
        }

        private bool IstTypeWS170(ParameterCrawler crawler)
        {
            try
            {
                ushort HardwareMetaEntry3TypeHardware = crawler.ReadFromDevice<ushort>(93, 0);  //hardware_meta_entry_3_type_hardware_may

                // Any non-zero value at sub-index 0 counts as WS170, and a failed read counts as
                // not WS170.
                if (HardwareMetaEntry3TypeHardware == 0)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }


        private bool IstPotFreiNachheizung(ParameterCrawler crawler)
        {
            // The WS170 check runs first and forces false, so PotiType is not even read for that
            // hardware.
            if (IstTypeWS170(crawler))
                return false;
            try
            {
                ushort PotiType = crawler.ReadFromDevice<ushort>(524, 0);  //SETPOINT_POTI_CL_MAY

                // Only the exact value 4 gives true.
                if (PotiType != 4)
                    return false;
                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion
        

        /// <summary>
        /// Comparison rule for one parameter sub-index, configured through its four properties.
        /// Value is text and is parsed as a float for the numeric instructions.
        /// </summary>
        public class Operation
        {
            public UInt16 ParaId
            {
                get;
                set;
            }

            public UInt16 ParaSubId
            {
                get;
                set;
            }

            public String OperationInstruction
            {
                get;
                set;
            }

            public String Value
            {
                get;
                set;
            }

            public bool ExecuteOperation(Device dev, ParameterCrawler crawler)
            {
                // dev is only tested for null here; all reads go through the crawler. A null dev,
                // a null crawler or any exception ends in false.
                if (dev != null)
                {
                    try
                    {
                        switch (OperationInstruction)
                        {
                            case "IsNotZero":
                                // String comparison, so a raw text of "0.0" counts as not zero,
                                // while a null raw value (unknown ID) counts as neither zero nor
                                // not zero.
                                string rval = crawler.RawValue(ParaId,ParaSubId, false);
                                if (rval != null)
                                    if (rval != "0")
                                        return true;
                                break;
                            case "IsZero":
                                string rval0 = crawler.RawValue(ParaId, ParaSubId, false);
                                if (rval0 != null)
                                    if (rval0 == "0")
                                        return true;
                                break;
                            case "HasValue":
                                string appoValueOne = crawler.RawValue(ParaId, ParaSubId, false);
                                float tempOne, tempTwo;
                                // TryParse uses the current culture's number format and leaves 0
                                // on failure. For example, a null raw value compared with Value
                                // "0" matches.
                                float.TryParse(appoValueOne, out tempOne);
                                float.TryParse(Value, out tempTwo);
                                if (tempTwo == tempOne)
                                    return true;
                                break;
                            case "IsGreaterThen":
                                string appoValueTwo = crawler.RawValue(ParaId, ParaSubId, false);
                                float tempThree, tempFour;
                                float.TryParse(appoValueTwo, out tempThree);
                                float.TryParse(Value, out tempFour);
                                // True when the device value exceeds Value, e.g. raw "25" and
                                // Value "20" give 20 < 25, so true; equal values give false.
                                if (tempFour < tempThree)  //value greater then Value
                                    return true;
                                break;
                            case "IsLowerThen":
                                string appoValueThree = crawler.RawValue(ParaId, ParaSubId, false);
                                float tempFive, tempSix;
                                float.TryParse(appoValueThree, out tempFive);
                                float.TryParse(Value, out tempSix);
                                // True when the device value is below Value, e.g. raw "15" and
                                // Value "20" give true.
                                if (tempSix > tempFive)  //value lower then Value
                                    return true;
                                break;
                            default:
                                // An unknown OperationInstruction falls through to false.
                                break;
                        }
                    }
                    catch (Exception)
                    {
                    }   

                }

                return false;

            }
        }

    }

    
    }
