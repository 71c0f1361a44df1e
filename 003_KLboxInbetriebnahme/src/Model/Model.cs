/*
 * Keeps a device-backed parameter list current for a commissioning UI. Initialize binds the main
 * device and starts a one-shot 100 ms timer. On each tick the timer reads every parameter from the
 * main device or from an optional second device, recomputes each parameter's visibility, enabled
 * and enabled-style flags, and rearms itself until the device is lost. WriteParameterToDevice
 * sends edits and captures the service/OEM mode that later dependency checks receive, and
 * UploadFactorySettings pushes a dataset into device tables, runs a command sequence and drops
 * every device. Static loaders build a Model from an encrypted zip of XML, from a folder of XML
 * files, or from folders of PDF documents, and the small time-program types describe day segments
 * in 15-minute slots.
 */
using TALTEDEX.Interface;
using TALTEDEX.Parametereditor;
using KLboxInbetriebnahme.Generic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Serialization;
using Timer = System.Timers.Timer;

namespace KLboxInbetriebnahme.Model
{
    /// <summary>
    /// Serialized with XmlSerializer: the XmlIgnore members are runtime connection state, so only
    /// the two lists and the IsService/IsOem fields reach the XML.
    /// </summary>
    public class Model
    {
        /// <summary>
        /// Main connection; Initialize hooks its DeviceLost event, and UploadFactorySettings walks
        /// and drops its Devices list.
        /// </summary>
        [XmlIgnore]
        public TALTEDEXParaInterface ParaInterface;
        [XmlIgnore]
        public TALTEDEXParaInterface SerialParaInterface;
        [XmlIgnore]
        public String SerialInterfacePortString;
        /// <summary>
        /// Null means no connection; the timer handler treats null as a lost connection, and both
        /// the DeviceLost handler and the end of UploadFactorySettings set it to null.
        /// </summary>
        [XmlIgnore]
        private Device Device;
        /// <summary>
        /// Optional second device used for parameters whose DeviceParameterAccessType is 1; while
        /// it is null the timer skips reading those parameters.
        /// </summary>
        [XmlIgnore]
        private Device HespDevice;
        /// <summary>
        /// One-shot timer that the handler restarts only after a full pass, so two refresh passes
        /// can never overlap.
        /// </summary>
        [XmlIgnore]
        private Timer UpdateProcessDataTimer;
        [XmlIgnore]
        public PlugInParametereditor ParaEdit = new PlugInParametereditor();
        /// <summary>
        /// Created per device in Initialize; its ParameterCrawlerDoWork runs at the start of every
        /// tick, and the same instance is handed to ReadFromDevice and CheckDependency.
        /// </summary>
        [XmlIgnore]
        private ParameterCrawler ParaCrawler;
        [XmlIgnore]
        private ParameterCrawler HespParaCrawler;

        /// <summary>
        /// Raised with the FactorySettingsUpdateProgress object as sender; it is invoked without a
        /// null check, so a handler must be attached before UploadFactorySettings is called.
        /// </summary>
        [XmlIgnore]
        public EventHandler OnFactoryDatasetUploadProgressChange;

        /// <summary>
        /// Raised from the System.Timers thread-pool thread when the tick finds Device null, so UI
        /// handlers have to marshal to their own thread; like the upload event it is invoked
        /// without a null check.
        /// </summary>
        [XmlIgnore]
        public EventHandler OnDeviceConnectionLost;

        /// <summary>
        /// Every parameter and group the timer refreshes, the protocol generator receives, and the
        /// loaders fill.
        /// </summary>
        public BindingList<ParameterBase> CompleteParameterList { get; set; }
        /// <summary>
        /// Filled only by ReadFromFile with the distinct dependency objects of all parameters; the
        /// timer does not use it.
        /// </summary>
        public BindingList<ParameterVisibilityDependency> VisibilityDependencyList { get; set; }

        /// <summary>
        /// Set from a ParameterCodeInput write and passed to every CheckDependency call on later
        /// ticks.
        /// </summary>
        public bool IsService;
        public bool IsOem;

        /// <summary>
        /// The parameterless constructor is the one XmlSerializer uses; the model starts with empty
        /// lists and both modes off.
        /// </summary>
        public Model()
        {
            CompleteParameterList = new BindingList<ParameterBase>();
            VisibilityDependencyList = new BindingList<ParameterVisibilityDependency>();
            IsOem = false;
            IsService = false;
        }
        /// <summary>
        /// The crawler is created after DeviceInitialize; the running timer picks it up on its next
        /// tick because it tests HespParaCrawler for null.
        /// </summary>
        public void InitializeHespDevice(TALTEDEXParaInterface Interface, Device dev)
        {
            SerialParaInterface = Interface;
            HespDevice = dev;

            HespDevice.DeviceInitialize(true, false);
            HespParaCrawler = new ParameterCrawler(dev);
        }
        /// <summary>
        /// After this, type-1 parameters stop being read and the timer no longer runs the second
        /// crawler.
        /// </summary>
        public void DeInitializeHespDevice()
        {
            SerialParaInterface = null;
            HespParaCrawler = null;
            HespDevice = null;
        }
        /// <summary>
        /// Must run before any refresh happens; the first tick comes 100 ms after this call, and
        /// the loop continues until the device is lost.
        /// </summary>
        public void Initialize(TALTEDEXParaInterface Interface, Device dev)
        {
            ParaInterface = Interface;
            Device = dev;
            ParaCrawler = new ParameterCrawler(dev);
            // The subscription is made before the timer starts, so a loss during the first tick
            // still ends the loop.
            ParaInterface.DeviceLost += ParaInterface_DeviceLost;

            UpdateProcessDataTimer = new Timer(100);
            UpdateProcessDataTimer.Elapsed += UpdateProcessDataTimer_Elapsed;
            UpdateProcessDataTimer.AutoReset = false;
            UpdateProcessDataTimer.Start();
        }

        

        // A lost device ends the timer loop, which reports it through OnDeviceConnectionLost
        private void ParaInterface_DeviceLost(object sender, EventArgs e)
        {
            // Only the loss of the main device clears Device; losing the second device does not
            // stop the loop. The cast assumes the interface always passes a DeviceEventArg.
            if (((DeviceEventArg)e).Device == Device)
                Device = null;
        }

        /// <summary>
        /// Each pass runs the crawlers, reads each parameter, then ANDs each of its three
        /// dependency lists into IsElementVisible, IsElementEnabled and IsElementEnabledStyle. A
        /// failure on one element or one dependency is swallowed, so the rest of the pass
        /// continues.
        /// </summary>
        private void UpdateProcessDataTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (Device != null)
            {
                try
                {
                    // The crawlers run before any parameter read, so reads and dependency checks
                    // in this pass see the crawler's latest work.
                    ParaCrawler.ParameterCrawlerDoWork();
                    if (HespParaCrawler != null)
                        HespParaCrawler.ParameterCrawlerDoWork();
                    foreach (var elem in CompleteParameterList)
                    {
                        try
                        {
                            // Access type 1 reads from the second device and 0 from the main
                            // device; a parameter with any other value is not read.
                            if (elem.DeviceParameterAccessType == 1)
                            {
                                if (HespDevice != null)
                                    elem.ReadFromDevice(HespDevice, HespParaCrawler);
                            }
                            else if (elem.DeviceParameterAccessType == 0)
                                elem.ReadFromDevice(Device, ParaCrawler);
                        }
                        catch (Exception) { }

                        object isOkButtonVisible = elem.GetProperty("IsOkButtonVisible");
                        if (isOkButtonVisible != null)
                        {
                        }

                        // An empty dependency list leaves the flag true; with dependency results
                        // true then false the flag ends false.
                        bool elementVisible = true;
                        foreach (var dependency in elem.VisibilityDependency)
                        {
                            try
                            {
                                if (dependency.DeviceParameterAccessType == 1)
                                    dependency.CheckDependency(HespParaCrawler, HespDevice, IsService, IsOem);
                                else if (dependency.DeviceParameterAccessType == 0)
                                    dependency.CheckDependency(ParaCrawler, Device, IsService, IsOem);
                            }
                            catch (Exception) { }
                            // This call sits outside the try, so a dependency whose check threw
                            // still contributes whatever GetDependencyInfo returns.
                            elementVisible &= dependency.GetDependencyInfo();
                        }
                        elem.IsElementVisible = elementVisible;

                        bool elementEnabled = true;
                        foreach (var dependency in elem.EnabledDependency)
                        {
                            try
                            {
                                if (dependency.DeviceParameterAccessType == 1)
                                    dependency.CheckDependency(HespParaCrawler, HespDevice, IsService, IsOem);
                                else if (dependency.DeviceParameterAccessType == 0)
                                    dependency.CheckDependency(ParaCrawler, Device, IsService, IsOem);
                            }
                            catch (Exception) { }
                            elementEnabled &= dependency.GetDependencyInfo();
                        }
                        elem.IsElementEnabled = elementEnabled;


                        // Unlike the two loops above, GetDependencyInfo is inside the try here; a
                        // dependency whose check throws adds nothing and cannot turn the style
                        // flag false.
                        bool elementEnabledStyle = true;
                        foreach (var dependency in elem.EnabledStyleDependency)
                        {
                            try
                            {
                                if (dependency.DeviceParameterAccessType == 1)
                                    dependency.CheckDependency(HespParaCrawler, HespDevice, IsService, IsOem);
                                else if (dependency.DeviceParameterAccessType == 0)
                                    dependency.CheckDependency(ParaCrawler, Device, IsService, IsOem);

                                elementEnabledStyle &= dependency.GetDependencyInfo();
                            }
                            catch (Exception) { }
                        }
                        elem.IsElementEnabledStyle = elementEnabledStyle;
                    }
                }
                catch (Exception) { }
            }
            else
            {
                // The handler stops and returns without restarting, which ends the polling loop; a
                // new Initialize call is needed to resume it.
                OnDeviceConnectionLost(this, EventArgs.Empty);
                UpdateProcessDataTimer.Stop();
                return;
            }
            // Rearming only after the pass makes the period 100 ms plus the pass duration.
            UpdateProcessDataTimer.Start();
        }

        /// <summary>
        /// Nothing is written while Device is null, even for second-device parameters. The
        /// exact-type test means subclasses of ParameterCodeInput do not update the modes. Any
        /// access type other than 1 goes to the main device, whereas the read path handles only 0.
        /// </summary>
        public void WriteParameterToDevice(EditableParameterBase para)
        {
            if (Device != null)
            {
                if (para.GetType() == typeof(ParameterCodeInput))
                {
                    IsService = ((ParameterCodeInput)para).IsServiceModeEnabled;
                    IsOem = ((ParameterCodeInput)para).IsOemModeEnabled;
                }
                if (para.DeviceParameterAccessType == 1)
                    para.WriteToDevice(HespDevice);
                else
                    para.WriteToDevice(Device);
            }
        }
        /// <summary>
        /// Does nothing unless a device is connected and para is exactly
        /// ParameterInbetriebnahmeAbschluss; cancelling the folder dialog returns without output.
        /// FolderBrowserDialog needs an STA thread, so this must be called from the UI thread.
        /// </summary>
        public void CreateInstallationDokument(EditableParameterBase para)
        {
            if (Device != null)
            {
                if (para != null && para.GetType() == typeof(ParameterInbetriebnahmeAbschluss))
                {
                    ParameterInbetriebnahmeAbschluss inbetriebnahmeParameter = para as ParameterInbetriebnahmeAbschluss;
                    FolderBrowserDialog FolderDialog = new FolderBrowserDialog();

                    FolderDialog.Description = "Speicherpfad auswählen";
                    var result = FolderDialog.ShowDialog();
                    if (result != System.Windows.Forms.DialogResult.OK)
                        return;

                    ProtocollGenerator gen = new ProtocollGenerator(Device, FolderDialog.SelectedPath, inbetriebnahmeParameter);

                    // The generator receives every parameter and group in list order.
                    foreach (ParameterBase elem in CompleteParameterList)
                        gen.AddParameterListElement(elem);

                    gen.CreateProtocollPdfAndDataset();
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread throughout and needs Device to be set, because the lookups
        /// dereference it directly. Returns false if any of the seven parameters is missing or the
        /// dataset exceeds the device capacity, and returns true once all devices have been
        /// dropped. The waits add 150 ms per entry plus up to 111 s of polling; for example, 40
        /// entries cost 6 s of sleeps before the command phase.
        /// </summary>
        public bool UploadFactorySettings(KwlDataset.ExportDataStructure Data, string Serial)
        {
            FactorySettingsUpdateProgress progress = new FactorySettingsUpdateProgress();
            bool valid = true;
            // Write index into the three device tables; it advances once per dataset entry.
            ushort counter = 0;

            Parameter startParameterTransfer;
            // Every lookup runs even after one fails, and valid stays true only if all seven are
            // found.
            valid &= Device.Parameters.TryGetValue(2003, out startParameterTransfer);
            Parameter currentDatasetCount;
            valid &= Device.Parameters.TryGetValue(2004, out currentDatasetCount);
            Parameter parameterIdTable;
            valid &= Device.Parameters.TryGetValue(2000, out parameterIdTable);
            Parameter parameterSubIdTable;
            valid &= Device.Parameters.TryGetValue(2001, out parameterSubIdTable);
            Parameter parameterDataTable;
            valid &= Device.Parameters.TryGetValue(2002, out parameterDataTable);
            Parameter sendMessageParameter;
            valid &= Device.Parameters.TryGetValue(4, out sendMessageParameter);
            Parameter serialParameter;
            valid &= Device.Parameters.TryGetValue(94, out serialParameter);

            // The first progress report goes out in the initial state, before validation.
            OnFactoryDatasetUploadProgressChange(progress, EventArgs.Empty);
            if (valid)
            {
                // The device's table capacity is read as a byte; a dataset larger than that makes
                // the method return false without writing anything.
                byte count = currentDatasetCount.ReadFromDevice<byte>();
                if (count >= Data.ParameterData.Count)
                {
                    progress.Progress.Maximum = Data.ParameterData.Count;
                    progress.State = FactorySettingsUpdateState.UPLOADING_DATA;
                    OnFactoryDatasetUploadProgressChange(progress, EventArgs.Empty);

                    // After the transfer flag is set, all three tables are zero-filled to the full
                    // capacity so unused slots hold zero; with capacity 50 and 40 entries, slots
                    // 40 to 49 stay 0.
                    startParameterTransfer.WriteToDevice<byte>(1);
                    parameterIdTable.WriteToDevice<ushort>(new ushort[count]);
                    parameterSubIdTable.WriteToDevice<ushort>(new ushort[count]);
                    parameterDataTable.WriteToDevice<uint>(new uint[count]);

                    foreach (KwlDataset.ExportParameterData elem in Data.ParameterData)
                    {
                        // Each entry goes into the same index of the id, sub-id and value tables,
                        // so the three tables stay aligned.
                        parameterIdTable.WriteToDevice<ushort>(elem.ParameterId, counter);
                        parameterSubIdTable.WriteToDevice<ushort>(elem.ParameterSubId, counter);
                        parameterDataTable.WriteToDevice<uint>(elem.Werkseinstellungen, counter);
                        counter++;
                        progress.Progress.Value++;
                        OnFactoryDatasetUploadProgressChange(progress, EventArgs.Empty);
                        // A 150 ms pause follows each entry, after its progress report.
                        System.Threading.Thread.Sleep(150);
                    }
                    // The transfer flag is cleared only after all entries are written, and the
                    // serial string is written after that.
                    startParameterTransfer.WriteToDevice<byte>(0);
                    serialParameter.WriteToDevice<string>(Serial);
                    int timeout = 10;

                    progress.State = FactorySettingsUpdateState.SAVING_SETTINGS;
                    OnFactoryDatasetUploadProgressChange(progress, EventArgs.Empty);
                    // A command value is written to the message parameter, and the parameter is
                    // then polled until it reads "0".
                    sendMessageParameter.WriteToDevice<UInt32>(12345);
                    // The exit test runs with timeout at 10, 9 and so on down to 0, which gives up
                    // to 11 polls of 2 s (22 s). The method continues even if "0" never appears.
                    do
                    {
                        sendMessageParameter.ReadFromDevice();
                        System.Threading.Thread.Sleep(2000);
                    } while (!(sendMessageParameter.RawValue(0) == "0" || timeout-- <= 0));


                    progress.State = FactorySettingsUpdateState.RESTORING_DEFAULT;
                    OnFactoryDatasetUploadProgressChange(progress, EventArgs.Empty);
                    // Two command values are written 1 s apart, and then the same polling loop
                    // runs with a fresh 10-count.
                    sendMessageParameter.WriteToDevice<UInt32>(21930);
                    System.Threading.Thread.Sleep(1000);
                    sendMessageParameter.WriteToDevice<UInt32>(43605);
                    timeout = 10;
                    do
                    {
                        sendMessageParameter.ReadFromDevice();
                        System.Threading.Thread.Sleep(2000);
                    } while (!(sendMessageParameter.RawValue(0) == "0" || timeout-- <= 0));

                    // Each further command resets the timeout and runs its own polling loop.
                    sendMessageParameter.WriteToDevice<UInt32>(1);
                    timeout = 10;
                    do
                    {
                        sendMessageParameter.ReadFromDevice();
                        System.Threading.Thread.Sleep(2000);
                    } while (!(sendMessageParameter.RawValue(0) == "0" || timeout-- <= 0));

                    sendMessageParameter.WriteToDevice<UInt32>(2);
                    timeout = 10;
                    do
                    {
                        sendMessageParameter.ReadFromDevice();
                        // This last loop sleeps 4 s per poll, so it can wait up to 44 s.
                        System.Threading.Thread.Sleep(4000);
                    } while (!(sendMessageParameter.RawValue(0) == "0" || timeout-- <= 0));
                }
                else
                    return false; //Too many Datasets
            }
            else
                return false; //Invalid Parameter

            progress.State = FactorySettingsUpdateState.RESTARTING_DEVICE;
            OnFactoryDatasetUploadProgressChange(progress, EventArgs.Empty);

            // For each remaining device, parameter 28 is written and the device is dropped. The
            // loop relies on DropDevice removing the entry, and it ends early if a drop throws.
            while (ParaInterface.Devices.Count > 0)
            {
                ParaInterface.Devices[0].Parameters[28].WriteToDevice<uint>(0x141249D4);

                try
                {
                    ParaInterface.DropDevice(ParaInterface.Devices[0]);
                }
                catch (Exception)
                {
                    break;
                }
            }
            // Device may already be null if DeviceLost fired during the drops. Clearing it makes
            // the next timer tick raise OnDeviceConnectionLost and stop the loop.
            if (Device != null)
                Device.Disconnect();
            Device = null;
            return true;
        }

        /// <summary>
        /// Writes "1" to sub-index 0 of parameter 4, the same parameter UploadFactorySettings uses
        /// for its commands; this does nothing when no device is connected.
        /// </summary>
        public void StoreParameterToFlash()
        {
            if (Device != null)
            {
                Device.WriteToDevice(4, 0, "1");
            }
        }

        /// <summary>
        /// Same as StoreParameterToFlash but writes "2".
        /// </summary>
        public void StoreParameterToNVRam()
        {
            if (Device != null)
            {
                Device.WriteToDevice(4, 0, "2");
            }
        }

        /// <summary>
        /// Overwrites the file with plain XML in the system default encoding. The output is not
        /// encrypted or zipped, so ReadFromDir can read it and ReadFromFile cannot.
        /// </summary>
        public void WriteToFile(string path)
        {
            using (TextWriter writer = new StreamWriter(path, false, Encoding.Default))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Model));
                serializer.Serialize(writer, this);
                writer.Close();
            }
        }

        /// <summary>
        /// Decrypts the file with AES, opens the plaintext as a zip, and deserializes each entry as
        /// a Model, appending its parameters in entry order. Any exception returns what was merged
        /// up to that point, so a bad file yields an empty or partial model rather than an error.
        /// </summary>
        public static Model ReadFromFile(string path)
        {
            Model outPut = new Model();
            FileStream fs = null;
            try
            {
                fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                AesCryptoServiceProvider cryptoProvider = new AesCryptoServiceProvider();
                cryptoProvider.BlockSize = 128;
                cryptoProvider.KeySize = 256;
                // The ASCII key must be 32 bytes to match KeySize 256, and the IV must be 16 bytes
                // to match BlockSize 128.
                cryptoProvider.Key = ASCIIEncoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");
                cryptoProvider.IV = ASCIIEncoding.ASCII.GetBytes("IV_PLACEHOLDER00");

                CryptoStream cryptoStream = new CryptoStream(fs, cryptoProvider.CreateDecryptor(), CryptoStreamMode.Read);
                ZipArchive archive = new ZipArchive(cryptoStream, ZipArchiveMode.Read);
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // entry.Length is the uncompressed size, and the whole entry is buffered in
                    // memory before the XML is decoded as UTF-7.
                    var reader = new BinaryReader(entry.Open(), Encoding.UTF7);
                    MemoryStream str = new MemoryStream(reader.ReadBytes((int)entry.Length));
                    var streamReader = new StreamReader(str, Encoding.UTF7);
                    XmlSerializer serializer = new XmlSerializer(typeof(Model));
                    Model FileCPL = (Model)serializer.Deserialize(streamReader);
                    streamReader.Close();
                    // Each dependency is added only if Contains does not already find it under the
                    // type's equality, so a dependency shared by several parameters or lists is
                    // listed once.
                    foreach (var elem in FileCPL.CompleteParameterList)
                    {
                        outPut.CompleteParameterList.Add(elem);
                        foreach (var vis in elem.VisibilityDependency)
                        {
                            if (!outPut.VisibilityDependencyList.Contains(vis))
                                outPut.VisibilityDependencyList.Add(vis);
                        }
                        foreach (var vis in elem.EnabledDependency)
                        {
                            if (!outPut.VisibilityDependencyList.Contains(vis))
                                outPut.VisibilityDependencyList.Add(vis);
                        }
                        foreach (var vis in elem.EnabledStyleDependency)
                        {
                            if (!outPut.VisibilityDependencyList.Contains(vis))
                                outPut.VisibilityDependencyList.Add(vis);
                        }
                    }
                }
            }
            catch
            {
                return outPut;
            }
            finally
            {
                // The file is closed on failure too.
                if (fs != null)
                    fs.Close();
            }
            return outPut;
        }

        /// <summary>
        /// The path is taken relative to the process's current directory and joined with a
        /// backslash. Only top-level *.xml files are read; a file that fails to load is skipped,
        /// and unlike ReadFromFile the dependency list is not filled.
        /// </summary>
        public static Model ReadFromDir(string path)
        {
            Model outPut = new Model();
            string BasePath = Environment.CurrentDirectory;
            List<String> FileList = new List<string>();
            BasePath += "\\" + path;
            try
            {
                // A missing or unreadable folder leaves the list empty, so the result is an empty
                // model.
                FileList.AddRange(Directory.GetFiles(BasePath, "*.xml"));
            }
            catch (Exception) { }
            foreach (var entry in FileList)
            {
                try
                {
                    using (FileStream fs = new FileStream(entry, FileMode.Open, FileAccess.Read))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(Model));
                        Model FileCPL = (Model)serializer.Deserialize(fs);
                        fs.Close();
                        foreach (var elem in FileCPL.CompleteParameterList)
                        {
                            outPut.CompleteParameterList.Add(elem);
                        }
                    }
                }
                catch (Exception) { }
            }
            return outPut;
        }

        /// <summary>
        /// Mutates and returns the model passed in. Each non-hidden subfolder that has any files
        /// becomes a group, and its non-hidden PDFs become parameters. GetDirectories is outside
        /// the try and throws if path is missing, while a failure inside the try stops processing
        /// and keeps the folders already added.
        /// </summary>
        public static Model AddDokumentationParameter(Model oldModel, string path)
        {
            Model outPut = oldModel;
            List<String> FileList = new List<string>();

            FileList.AddRange(Directory.GetDirectories(path));
            if (FileList.Count != 0)
            {
                try
                {
                    // Group ids start at 10001 and increase only for folders that have files; with
                    // folders A (2 PDFs), B (empty) and C (1 PDF), A gets 10001 and C gets 10002.
                    // A folder holding only non-PDF files still gets a group, but with no
                    // parameters.
                    ushort groupId = 10000;
                    foreach (string entry in FileList)
                    {
                        DirectoryInfo dir = new DirectoryInfo(entry);
                        if(dir.Attributes.HasFlag(FileAttributes.Hidden))
                            continue;
                        List<String> GroupFileList = new List<string>();
                        GroupFileList.AddRange(Directory.GetFiles(entry));
                        if (GroupFileList.Count != 0)
                        {
                            groupId++;
                            ParameterGroup newGroup = new ParameterGroup();
                            newGroup.GroupId = groupId;
                            newGroup.BaseGroupId = 10000;
                            newGroup.Name = dir.Name;
                            newGroup.RawValue = "";
                            newGroup.IconPath = "../Bilder/anleitung.png";


                            ParameterVisibilityDependency newDepend = new ParameterVisibilityDependency();
                            // A single dependency instance is shared by the group and every
                            // parameter in the folder, in all three lists.
                            newDepend.Identifier = "TestTrue";

                            newGroup.EnabledDependency = new List<ParameterVisibilityDependency>();
                            newGroup.EnabledStyleDependency = new List<ParameterVisibilityDependency>();
                            newGroup.VisibilityDependency = new List<ParameterVisibilityDependency>();

                            newGroup.EnabledDependency.Add(newDepend);
                            newGroup.EnabledStyleDependency.Add(newDepend);
                            newGroup.VisibilityDependency.Add(newDepend);
                            for (int i = 0; i < GroupFileList.Count; i++)
                            {
                                FileInfo file = new FileInfo(GroupFileList[i]);
                                if(file.Attributes.HasFlag(FileAttributes.Hidden))
                                    continue;
                                if (!file.Extension.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                                    continue;
                                ParameterVirtualMultiState newPara = new ParameterVirtualMultiState();
                                newPara.GroupId = groupId;
                                // Replace removes every occurrence of the extension text, so
                                // "a.pdf.pdf" becomes "a"; the comparison is case-sensitive
                                // against the file's own extension.
                                newPara.Name = file.Name.Replace(file.Extension, "");
                                newPara.RawValue = "";
                                newPara.Identifier = "Anleitung";
                                newPara.FallbackValue = newPara.Name;
                                newPara.EditText = newPara.Name + " anzeigen";
                                newPara.IconPath = "../Bilder/anleitung.png";
                                newPara.ExcludedFromProtocoll = true;

                                newPara.EnabledDependency = new List<ParameterVisibilityDependency>();
                                newPara.EnabledStyleDependency = new List<ParameterVisibilityDependency>();
                                newPara.VisibilityDependency = new List<ParameterVisibilityDependency>();

                                newPara.EnabledDependency.Add(newDepend);
                                newPara.EnabledStyleDependency.Add(newDepend);
                                newPara.VisibilityDependency.Add(newDepend);

                                newPara.ParameterStates = new List<ParameterValueState>();
                                ParameterValueState stateJa = new ParameterValueState();
                                ParameterValueState stateNein = new ParameterValueState();
                                // The "ja" state's key is the PDF's full path, and the "nein"
                                // state's key is the empty string.
                                stateJa.Key = GroupFileList[i];
                                stateNein.Key = "";
                                stateNein.Value = "nein";
                                stateJa.Value = "ja";
                                newPara.ParameterStates.Add(stateJa);
                                newPara.ParameterStates.Add(stateNein);

                                outPut.CompleteParameterList.Add(newPara);
                            }
                            // The group is added after its parameters, so each folder's documents
                            // come before its group in the list.
                            outPut.CompleteParameterList.Add(newGroup);
                        }
                    }
                }
                catch (Exception) { }
            }
            return outPut;
        }
    }

    /// <summary>
    /// One time-program segment: start and end are counted in 15-minute slots, plus an air level.
    /// Each setter also raises a change notice for the matching display string, so bindings to the
    /// text refresh.
    /// </summary>
    [Serializable()]
    public class ZeitProgrammSegment : INotifyPropertyChanged
    {
        protected byte _startZeit;
        protected byte _endZeit;
        protected byte _luftstufe;
        public byte StartZeit
        {
            get { return _startZeit; }
            set
            {
                _startZeit = value;
                InvokePropertyChanged("StartZeit");
                InvokePropertyChanged("StartZeitString");
            }
        }
        public String StartZeitString
        {
            get
            {
                // Slot 34 gives 510 minutes, shown as "08:30". Slot 96 gives 1440, which is
                // clamped to 1439 and shown as "23:59". Larger slots are not clamped, so 100 gives
                // "25:00".
                uint time = StartZeit * 15u;
                if (time == 1440)
                    time = 1439;
                return (String.Format("{0:00}:{1:00}", time / 60, time % 60));
            }
        }
        public byte EndZeit
        {
            get { return _endZeit; }
            set
            {
                _endZeit = value;
                InvokePropertyChanged("EndZeit");
                InvokePropertyChanged("EndZeitString");
            }
        }
        public String EndZeitString
        {
            get
            {
                uint time = EndZeit * 15u;
                if (time == 1440)
                    time = 1439;
                return (String.Format("{0:00}:{1:00}", time / 60, time % 60));
            }
        }
        public byte Luftstufe
        {
            get { return _luftstufe; }
            set
            {
                _luftstufe = value;
                InvokePropertyChanged("Luftstufe");
                InvokePropertyChanged("LuftstufeString");
            }
        }
        public String LuftstufeString
        {
            get
            {
                // Levels 0 to 7 have names, and any other value gives an empty string.
                switch (Luftstufe)
                {
                    case 0:
                        return "Aus";
                    case 1:
                        return "Feuchteschutz";
                    case 2:
                        return "Reduziert";
                    case 3:
                        return "Nenn";
                    case 4:
                        return "Intensiv";
                    case 5:
                        return "Zone 1";
                    case 6:
                        return "Zone 2";
                    case 7:
                        return "Zone Sensor";
                    default:
                        return "";
                }
            }
        }

        /// <summary>
        /// MemberwiseClone also copies the PropertyChanged delegate, so the copy notifies the same
        /// subscribers as the original.
        /// </summary>
        public ZeitProgrammSegment ShallowCopy()
        {
            return (ZeitProgrammSegment)this.MemberwiseClone();
        }

        private void InvokePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Interface
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
    /// <summary>
    /// Seven day entries, all created in the constructor, so none is null.
    /// </summary>
    public class ZeitprogrammJahreszeit
    {
        public ZeitprogrammTag[] Tag;
        public ZeitprogrammJahreszeit()
        {
            Tag = new ZeitprogrammTag[7];
            for (int i = 0; i < Tag.Length; i++)
                Tag[i] = new ZeitprogrammTag();
        }
    }
    /// <summary>
    /// Two season entries, each created with its seven days already filled.
    /// </summary>
    public class Zeitprogramm
    {
        public ZeitprogrammJahreszeit[] Jahreszeit;
        public Zeitprogramm()
        {
            Jahreszeit = new ZeitprogrammJahreszeit[2];
            for (int i = 0; i < Jahreszeit.Length; i++)
                Jahreszeit[i] = new ZeitprogrammJahreszeit();
        }
    }
}
