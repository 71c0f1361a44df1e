/*
 * Reads device parameter values for callers and registers each requested parameter in a private
 * list the first time it is asked for. Every read method takes the same path: check that the
 * device knows the ID, reuse the registered Parameter or add it and read it once from the device,
 * then return its cached data as raw text, strings or typed elements. ParameterCrawlerDoWork
 * rereads every registered parameter, so later reads are at most one refresh pass old. An ID the
 * device does not know gives null or default(T) rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Generic
{
    /// <summary>
    /// Defines an Object which allows the user to access parameter values an parameter settings. The object crawls throught
    /// the parameter passed by its Add-Methods
    /// </summary>
    public class ParameterCrawler
    {
        #region private members

        /// <summary>
        /// Device whose Parameters collection supplies every parameter the crawler holds.
        /// </summary>
        private Device _device;
        //List to store the parameters to crawl
        private List<Parameter> CrawlerParaList; 

        #endregion

        /// <summary>
        /// Returns raw value of a parameter
        /// </summary>
        /// <param name="ParaID"></param>
        /// <param name="SubID"></param>
        /// <param name="UseSubstitutionalText"></param>
        /// <returns>Parameter raw value</returns>
        public string RawValue(ushort ParaID, ushort SubID, bool UseSubstitutionalText)
        {
            // Stays null when the device has no such ID, which makes the method return null
            // instead of throwing.
            Parameter para = null;
            if (_device.ParameterExists(ParaID))
            {
                // A parameter that is already registered is served from its cached memory without
                // a device read; the refresh pass keeps that memory current.
                if (CrawlerParaList.Contains(_device.Parameters[ParaID]))
                {
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                }
                else
                {
                    // First request for this ID: registering it puts it into later refresh passes,
                    // and reading it at once keeps the first answer from being empty.
                    CrawlerParaList.Add(_device.Parameters[ParaID]);
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                    if (para != null)
                    {
                        para.ReadFromDevice();
                    }
                }
            }

            if (para != null)
            {
                return para.RawValue(SubID, UseSubstitutionalText);
            }

            return null;
        }

        /// <summary>
        /// Reads interfaced parameter value form device memory to parameter memory
        /// If parameter is not interfaced, interfaces it first
        /// </summary>
        /// <param name="ParaID"></param>
        /// <returns>Parameter values</returns>
        public string[] ReadFromDevice(ushort ParaID)
        {
            // Same lookup-or-register steps as RawValue; only the form of the returned data
            // differs.
            Parameter para = null;
            if (_device.ParameterExists(ParaID))
            {
                if (CrawlerParaList.Contains(_device.Parameters[ParaID]))
                {
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                }
                else
                {
                    CrawlerParaList.Add(_device.Parameters[ParaID]);
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                    if (para != null)
                    {
                        para.ReadFromDevice();
                    }
                }
            }

            if (para != null)
            {
                // The whole Values array, one string per sub-index.
                return para.Values;
            }

            return null;
        }

        /// <summary>
        /// Reads interfaced parameter value form device memory to parameter memory
        /// If parameter is not interfaced, interfaces it first
        /// </summary>
        /// <param name="ParaID"></param>
        /// <param name="SubID"></param>
        /// <returns>Parameter value</returns>
        public string ReadFromDevice(ushort ParaID, ushort SubID)
        {
            Parameter para = null;
            if (_device.ParameterExists(ParaID))
            {
                if (CrawlerParaList.Contains(_device.Parameters[ParaID]))
                {
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                }
                else
                {
                    CrawlerParaList.Add(_device.Parameters[ParaID]);
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                    if(para!= null)
                    {
                        para.ReadFromDevice();
                    }
                }
            }

            if (para != null)
            {
                return para.Value(SubID);
            }

            return null;
            
        }

        /// <summary>
        /// Reads interfaced parameter value form device memory to parameter memory
        /// If parameter is not interfaced, interfaces it first
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ParaID"></param>
        /// <param name="SubID"></param>
        /// <returns></returns>
        public T ReadFromDevice<T>(ushort ParaID, ushort SubID) 
        {
            Parameter para = null;
            if (_device.ParameterExists(ParaID))
            {
                if (CrawlerParaList.Contains(_device.Parameters[ParaID]))
                {
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                }
                else
                {
                    CrawlerParaList.Add(_device.Parameters[ParaID]);
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                    if (para != null)
                    {
                        para.ReadFromDevice();
                    }
                }
            }

            if (para != null)
            {
                // Data is cast to object[] and the element at SubID is unboxed to T, so T must be
                // exactly the stored type. Asking for ushort where a uint is stored, or a SubID
                // past the end, throws to the caller, and the visibility checks catch that
                // themselves.
                return (T) ((object[]) para.Data)[SubID];
            }

            // For numeric T this is 0, e.g. ReadFromDevice<ushort>(id, 0) on an unknown ID gives
            // 0, which callers cannot tell apart from a device value of zero.
            return default(T);
            
        }

        public T[] ReadFromDevice<T>(ushort ParaID) 
        {
            Parameter para = null;
            if (_device.ParameterExists(ParaID))
            {
                if (CrawlerParaList.Contains(_device.Parameters[ParaID]))
                {
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                }
                else
                {
                    CrawlerParaList.Add(_device.Parameters[ParaID]);
                    para = CrawlerParaList.Find(x => x.ParameterID == ParaID);
                    if (para != null)
                    {
                        para.ReadFromDevice();
                    }
                }
            }

            if (para != null)
            {
                // SubIDCount sets the length, e.g. four sub-indices give a T[4] filled from
                // Data[0] to Data[3] under the same exact-type unboxing rule.
                T[] temp = new T[para.SubIDCount];
                for (int i = 0; i < para.SubIDCount; i++)
                {
                    temp[i] = (T) ((object[]) para.Data)[i];
                }
                    
                return temp;
            }

            return null;
            
        }

        /// <summary>
        /// One refresh pass over every registered parameter, in registration order.
        /// </summary>
        public void ParameterCrawlerDoWork()
        {
            //Crawls throught the parameter list
            //If a parameter memory does not reflect the device memory, update parameter memory
            if(CrawlerParaList !=null)
            {
                // A failed read skips only that parameter, which keeps its older value until the
                // next call. A change to the list while it is enumerated still ends this pass
                // early and is swallowed.
                try
                {
                    foreach (Parameter p in CrawlerParaList)
                    {
                        try
                        {
                            p.ReadFromDevice();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                catch (Exception)
                {                    
                }                
            }
            
           
        }

        /// <summary>
        /// Defines an Object which allows the user to access parameter values an parameter settings. The object crawls throught
        /// the parameter passed by its Add-Methods
        /// </summary>
        /// <param name="dev"></param>
        public ParameterCrawler(Device dev)
        {
            _device = dev;
            // The list starts empty, so nothing is refreshed until a read method has registered a
            // parameter.
            CrawlerParaList = new List<Parameter>();
            
        }
    }
}
