/*
 * Covers the editor's device file commands: saving a device to XML and opening it as an offline
 * device, exporting values as text, copying a file to the device, removing offline devices,
 * building a new device from dropped list rows, and printing. Save writes a file through the
 * toolbar, and Change edits it with LINQ to XML before it is fed back in. With two devices
 * present, a DeviceSelector is answered to pick one; with none selected, a message box is answered
 * instead.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TALTEDEX.Interface;
using TALTEDEX.Parametereditor;
using TALTEDEX.Parametereditor.Forms;
using Xunit;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    public class ParameterFileTests
    {
        // Saves the device with the toolbar's Save into the folder "saved"; returns the file
        static string Save(EditorHarness h, string name)
        {
            string file = Path.Combine(h.DeviceDir, "saved", name);
            // The folder is created first so that the file can be written into it.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            FileActions.ClickWithFile(h, "ToolStripButton_Save", file);
            Assert.True(File.Exists(file));
            return file;
        }

        // Sets the attribute of the parameter (or of its sub 0) in a saved file; null removes it
        static void Change(XDocument d, ushort id, string attribute, string value)
        {
            // Single needs exactly one Parameter element with that ID.
            XElement p = d.Root.Element("Parameters").Elements().Single(e => (string)e.Attribute("ParameterID") == id.ToString());
            (attribute == "Value" ? p.Element("Sub") : p).SetAttributeValue(attribute, value);
        }

        [Fact]
        public void SaveWritesReadValuesAndOpenShowsThemAsOfflineDevice()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // The written value has to reach the file, since the opened list later shows 1750
                // rpm.
                Assert.True(h.Device.Parameters[121].WriteToDevice("1750", 0));
                string file = Path.Combine(h.DeviceDir, "saved", "demo.xml");
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                string[] suggested = new string[1];
                EditorHarness.OnDialogs(FileActions.FileName(file, suggested));
                FileActions.Item(h, "saveToolStripMenuItem").PerformClick();
                // The save dialog offers the device's file name.
                Assert.Equal("DemoController.xml", suggested[0]);

                FileActions.ClickWithFile(h, "ToolStripButton_Open", file);
                // Opening the file adds it as a second tree node whose text ends in " (1)".
                TreeNode offline = h.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Demo controller (1)");
                // The group tree is rebuilt from the file, with Limits under Fan.
                Assert.Equal("Fan", h.FindNode(offline.Nodes, "Limits").Parent.Text);
                ParameterListView fan = FileActions.Open(h, h.FindNode(offline.Nodes, "Fan"));
                Assert.Equal("1750 rpm", ListActions.Cell(ListActions.Rows(fan, 121)[0], Info.SubItemInfo.Value));
            }
        }

        [Fact]
        public void WithoutDeviceSaveAndPrintSayNoDeviceSelected()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // nothing selected in the tree
                List<string> seen = EditorHarness.OnDialogs(EditorHarness.Click("OK"));
                // Print with nothing selected in the tree shows the message box.
                FileActions.Item(h, "printToolStripMenuItem").PerformClick();

                // With the only device dropped, Save has no device to use either.
                h.ParaInterface.DropDevice(h.ParaInterface.Devices[0]);
                List<string> seenSave = EditorHarness.OnDialogs(EditorHarness.Click("OK"));
                FileActions.Item(h, "ToolStripButton_Save").PerformClick();

                Assert.Contains("No device has been selected", Assert.Single(seen));
                Assert.Contains("No device has been selected", Assert.Single(seenSave));
            }
        }

        [Fact]
        public void WithTwoDevicesSaveAndCustomViewTakeTheChosenDevice()
        {
            using (EditorHarness h = new EditorHarness())
            {
                FileActions.SecondDevice(h);
                string file = Path.Combine(h.DeviceDir, "second.xml.saved");
                string[] suggested = new string[1];
                // With two devices, Save first asks through DeviceSelector, and the save dialog
                // then suggests the chosen device's file name.
                EditorHarness.OnDialogs(FileActions.Pick("SecondController"), FileActions.FileName(file, suggested));
                FileActions.Item(h, "ToolStripButton_Save").PerformClick();
                Assert.Equal("SecondController.xml", suggested[0]);
                // Reading the file back shows its name, which proves the chosen device was
                // written.
                Assert.Equal("SecondController", Device.ReadFromFile(file).Name);

                EditorHarness.OnDialogs(FileActions.Pick("SecondController"));
                FileActions.Item(h, "customViewToolStripMenuItem").PerformClick();
                DockParaListView view = h.Field<List<DockParaListView>>("CustomViews").Single();
                Assert.Equal("SecondController", view.Device.Name);
                // The tab text counts the custom views and quotes the device name.
                Assert.Equal("Custom View 1 on \"SecondController\"", view.TabText);
            }
        }

        [Fact]
        public void ExportWritesReadableValues()
        {
            using (EditorHarness h = new EditorHarness())
            {
                string file = Path.Combine(h.DeviceDir, "export.txt");
                FileActions.ClickWithFile(h, "exportToolStripMenuItem", file);
                string text = File.ReadAllText(file);
                // The export has one tab-separated line per sub value: ID, sub ID, name, and value
                // with its unit.
                Assert.Contains("121\t0\tFan speed\t1500 rpm", text);
                Assert.Contains("102\t3\tSensor temperatures\t11 °C", text);
            }
        }

        [Fact]
        public void CopyFileToDeviceWritesOnlyWritableValuesThatAreSet()
        {
            using (EditorHarness h = new EditorHarness())
            {
                string file = Save(h, "copy.xml");
                XDocument d = XDocument.Load(file);
                Change(d, 121, "Value", "2000");
                Change(d, 201, "Value", "7");
                Change(d, 11, "Value", "9999");   // read only (AccessModes 85)
                Change(d, 100, "Value", null);    // no value
                d.Save(file);

                FileActions.ClickWithFile(h, "ToolStripButton_CopyFileToDevice", file);
                // The read-only P11 and P100, which has no Value, are not written; the log counts
                // the other parameters of the file.
                Assert.Contains("10 Parameters written", ListActions.Log(h));
                Assert.Equal(2000, h.Device.Parameters[121].ReadFromDevice<ushort>());
                Assert.Equal(7, h.Device.Parameters[201].ReadFromDevice<ushort>());
                Assert.Equal(1234u, h.Device.Parameters[11].ReadFromDevice<uint>());
                Assert.Equal(22f, h.Device.Parameters[100].ReadFromDevice<float>());
            }
        }

        [Fact]
        public void RemoveClosesListsOfOfflineDevicesAndDropsThem()
        {
            using (EditorHarness h = new EditorHarness())
            {
                string file = Save(h, "offline.xml");
                FileActions.ClickWithFile(h, "openToolStripMenuItem", file);
                // The offline device is the second tree node; its Fan list is opened alongside the
                // online Device list.
                FileActions.Open(h, h.FindNode(h.Tree.Nodes[1].Nodes, "Fan"));
                ListActions.Open(h, "Device");

                FileActions.Item(h, "ToolStripButton_Remove").PerformClick();
                // Remove closes only the offline device's list, keeps the online device and its
                // node, and empties OfflineDevices.
                Assert.Equal("Device", h.Field<List<DockParaListView>>("ListViews").Single().Group.Name);
                Assert.Equal(new[] { "Demo controller" }, h.Tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Empty(h.Field<List<Device>>("OfflineDevices"));
            }
        }

        [Fact]
        public void NewDeviceTakesDroppedParametersWithTheirGroupsAndParents()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView fan = ListActions.Open(h, "Fan");
                ParameterListView limits = ListActions.Open(h, "Limits");
                // This creates an empty offline device shown as "New Device" in the tree.
                FileActions.Item(h, "toolStripMenuItemNewDevice").PerformClick();
                Device blank = h.Field<List<Device>>("OfflineDevices").Single();

                FileActions.DropOn(h, ListActions.Rows(fan, 121)[0], h.FindNode(h.Tree.Nodes, "New Device"));
                FileActions.DropOn(h, ListActions.Rows(limits, 123)[0], h.FindNode(h.Tree.Nodes, "New Device"));
                // Each drop adds the parameter together with its value.
                Assert.Equal(new ushort[] { 121, 123 }, blank.Parameters.Keys.OrderBy(k => k));
                Assert.Equal("1500", blank.Parameters[121].Values[0]);
                // The groups of the dropped parameters come along with their parents, giving 2, 4
                // and 5, with Limits two levels below Control.
                Assert.Equal(new ushort[] { 2, 4, 5 }, blank.Groups.Select(g => g.GroupID).OrderBy(k => k));
                Assert.Equal("Limits", h.FindNode(h.FindNode(h.Tree.Nodes, "New Device").Nodes, "Control").Nodes[0].Nodes[0].Text);

                // an online device takes no drop
                FileActions.DropOn(h, ListActions.Rows(fan, 121)[0], h.Tree.Nodes[0]);
                // A drop on the online device's node changes neither that device's 6 groups nor
                // the new device.
                Assert.Equal(6, h.Device.Groups.Count);
                Assert.Equal(2, blank.Parameters.Count);
            }
        }

        [Fact]
        public void GroupMenuWriteToFileSavesANewDevice()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView fan = ListActions.Open(h, "Fan");
                FileActions.Item(h, "toolStripMenuItemNewDevice").PerformClick();
                FileActions.DropOn(h, ListActions.Rows(fan, 121)[0], h.FindNode(h.Tree.Nodes, "New Device"));

                FileActions.ClickNode(h, h.FindNode(h.FindNode(h.Tree.Nodes, "New Device").Nodes, "Fan"), MouseButtons.Right);
                string file = Path.Combine(h.DeviceDir, "saved-new.xml.saved");
                string[] suggested = new string[1];
                EditorHarness.OnDialogs(FileActions.FileName(file, suggested));
                FileActions.Item(h, "writeToFileToolStripMenuItem").PerformClick();

                // The save dialog suggests the new device's name without its blank.
                Assert.Equal("NewDevice.xml", suggested[0]);
                Device saved = Device.ReadFromFile(file);
                Assert.Equal("1500", saved.Parameters[121].Values[0]);
                // Only Fan and its parent Control, IDs 4 and 2, are saved, because only 121 was
                // dropped.
                Assert.Equal(new ushort[] { 2, 4 }, saved.Groups.Select(g => g.GroupID).OrderBy(k => k));
            }
        }

        [Fact]
        public void PrintAsksForThePrinterOfTheSelectedDevice()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // Selecting Fan in the tree makes its device the one to print, so no device
                // selector appears.
                FileActions.ClickNode(h, h.FindNode(h.Tree.Nodes, "Fan"), MouseButtons.Left);
                List<string> seen = EditorHarness.OnDialogs(EditorHarness.Click("OK"));
                FileActions.Item(h, "ToolStripButton_Print").PerformClick();

                // The only dialog shown is the printer dialog, answered with OK.
                Assert.StartsWith("Print", Assert.Single(seen));
                // no printer here: the page is never asked for and the log says why
                if (PrinterSettings.InstalledPrinters.Count == 0)
                    Assert.Contains(ListActions.Log(h), l => l.StartsWith("Failed to print"));
            }
        }
    }
}
