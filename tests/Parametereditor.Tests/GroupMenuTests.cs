/*
 * Works the right-click menu of group nodes in the device tree. It loads a saved file into a
 * group, copies a group's values to a second device and adds a group through the AddGroup dialog.
 * Each test then checks the device values, the tree or the event log.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TALTEDEX.Interface;
using TALTEDEX.Interface.Forms;
using TALTEDEX.Parametereditor.Forms;
using Xunit;

namespace Parametereditor.Tests
{
    public class GroupMenuTests
    {
        // ID and name of the AddGroup dialog
        static TextBox[] Boxes(Form f)
        {
            // Sorting by Top makes index 0 the upper box, whatever the order of the controls.
            return EditorHarness.All(f).OfType<TextBox>().OrderBy(t => t.Top).ToArray();
        }

        [Fact]
        public void LoadFromFileWritesTheGroupsValuesAndSkipsOtherDataTypes()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // The device's own Save produces the file, which the test then edits.
                string file = Path.Combine(h.DeviceDir, "group.xml.saved");
                FileActions.ClickWithFile(h, "ToolStripButton_Save", file);
                XDocument d = XDocument.Load(file);
                XElement[] p = d.Root.Element("Parameters").Elements().ToArray();
                // Fan speed gets a new value, Operating mode gets a wrong data type, and P100,
                // which belongs to another group, gets a new value.
                p.Single(e => (string)e.Attribute("ParameterID") == "121").Element("Sub").SetAttributeValue("Value", "2222");
                p.Single(e => (string)e.Attribute("ParameterID") == "120").SetAttributeValue("DataType", "U16");
                p.Single(e => (string)e.Attribute("ParameterID") == "100").Element("Sub").SetAttributeValue("Value", "30");
                d.Save(file);

                FileActions.ClickNode(h, h.FindNode(h.Tree.Nodes, "Fan"), MouseButtons.Right);
                // The right click on Fan made it the target group of Load from file.
                FileActions.ClickWithFile(h, "loadFromFileToolStripMenuItem", file);

                // The mismatching parameter is logged and skipped, so only 121 counts as written,
                // and 120 keeps its value of 2.
                Assert.Contains("Data type mismatch [120]Operating mode", ListActions.Log(h));
                Assert.Contains("1 Parameters written", ListActions.Log(h));
                Assert.Equal(2222, h.Device.Parameters[121].ReadFromDevice<ushort>());
                Assert.Equal(2, h.Device.Parameters[120].ReadFromDevice<byte>());
                // P100 is of another group
                Assert.Equal(22f, h.Device.Parameters[100].ReadFromDevice<float>());
            }
        }

        [Fact]
        public void WriteToDeviceCopiesTheGroupsValuesToTheOtherDevice()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // The second device is a copy of the demo controller, so both start with the same
                // values; 121 is then raised to 1750 on the first device only.
                FileActions.SecondDevice(h);
                Device second = h.ParaInterface.Devices[1];
                Assert.True(h.Device.Parameters[121].WriteToDevice("1750", 0));
                h.Device.Parameters[121].ReadFromDevice();

                FileActions.ClickNode(h, h.FindNode(h.Tree.Nodes, "Fan"), MouseButtons.Right);
                ToolStripMenuItem writeTo = h.Field<ToolStripMenuItem>("writeToDeviceToolStripMenuItem");
                // The submenu holds only the second controller, not the device the group belongs
                // to.
                Assert.Equal(new[] { "Second controller" }, writeTo.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                writeTo.DropDownItems[0].PerformClick();

                Assert.Contains("2 Parameters written", ListActions.Log(h));
                // 121 arrives on the second device with 1750, while 100, which lies outside Fan,
                // keeps 22.
                Assert.Equal(1750, second.Parameters[121].ReadFromDevice<ushort>());
                Assert.Equal(22f, second.Parameters[100].ReadFromDevice<float>());
            }
        }

        [Fact]
        public void AddGroupPutsTheNewGroupUnderTheDeviceAndRefusesAnIdInUse()
        {
            using (EditorHarness h = new EditorHarness())
            {
                FileActions.ClickNode(h, h.FindNode(h.Tree.Nodes, "Diagnostics"), MouseButtons.Right);
                // Later answers each AddGroup only after the dialog has shown, so the InfoBox
                // opened by its OK can be answered by the next entry, and a second AddGroup
                // follows the refusal.
                System.Collections.Generic.List<string> seen = EditorHarness.OnDialogs(
                    FileActions.Later<AddGroup>(f =>
                    {
                        // ID 3 is already in use, which the InfoBox reports.
                        Boxes(f)[0].Text = "3";
                        Boxes(f)[1].Text = "Heating";
                        FileActions.Press(f, "OK");
                    }),
                    FileActions.Answer<InfoBox>("OK"),
                    FileActions.Later<AddGroup>(f =>
                    {
                        Boxes(f)[0].Text = "7";
                        // The combo box picks the parent group; Control has GroupID 2, as the last
                        // assertion checks.
                        EditorHarness.All(f).OfType<ComboBox>().Single().SelectedItem = "Control";
                        FileActions.Press(f, "OK");
                    }));
                FileActions.Item(h, "addGroupToolStripMenuItem").PerformClick();

                Assert.Contains("exists already", seen[1]);
                // The new node sits under Control. The group keeps the name typed in the first
                // attempt together with the ID 7 from the second.
                Assert.Equal("Control", h.FindNode(h.Tree.Nodes, "Heating").Parent.Text);
                Group g = h.Device.Groups.Single(x => x.Name == "Heating");
                Assert.Equal(7, g.GroupID);
                Assert.Equal(2, g.ParentGroupID);
            }
        }
    }
}
