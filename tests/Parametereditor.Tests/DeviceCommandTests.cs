/*
 * Tests the three device command buttons of the editor toolbar: save settings to non-volatile
 * memory, restore factory settings, and reset the device, each driven by answering its dialogs
 * through EditorHarness.OnDialogs. The dialog texts and log lines show the outcome. The last test
 * adds a device that lacks the needed registers and an offline device, then expects each command
 * to refuse with a message naming the reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Interface;
using Xunit;

namespace Parametereditor.Tests
{
    public class DeviceCommandTests
    {
        static ToolStripButton Button(EditorHarness h, string name)
        {
            // The toolbar buttons are private fields of the editor form, read by reflection.
            return h.Field<ToolStripButton>(name);
        }

        // Picks the device by its name in the DeviceSelector and confirms
        static Func<Form, bool> Pick(string device)
        {
            return f =>
            {
                // The first list box in the dialog lists the devices, and the match is by Name,
                // not by the shown text.
                ListBox l = EditorHarness.All(f).OfType<ListBox>().First();
                l.SelectedItem = l.Items.Cast<Device>().First(d => d.Name == device);
                // The act reports success only once the OK button is found, so OnDialogs retries
                // it on a later tick until then.
                return EditorHarness.Click("OK")(f);
            };
        }

        [Fact]
        public void SaveSettingsNonVolatileWritesCommandAndWaitsForZero()
        {
            using (EditorHarness h = new EditorHarness())
            {
                List<string> seen = EditorHarness.OnDialogs(EditorHarness.Click("OK"));
                Button(h, "toolStripButton_MemCmd").PerformClick();
                // The confirmation dialog is answered with OK, and its text together with the log
                // show that the command ran.
                Assert.Contains(seen, s => s.Contains("Settings saved"));
                Assert.Contains("Settings successfully saved", ListActions.Log(h));
            }
        }

        [Fact]
        public void RestoreFactorySettingsAsksThenBringsBackTheDefaults()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // Moves parameter 121 off its default so that a restore is visible.
                Assert.True(h.Device.Parameters[121].WriteToDevice("2000", 0));

                List<string> seen = EditorHarness.OnDialogs(EditorHarness.Click("Cancel"));
                Button(h, "toolStripButton_ResetFlash").PerformClick();
                Assert.Contains(seen, s => s.Contains("Are you sure?"));
                // Cancelling the question leaves 121 at 2000, so nothing is restored.
                Assert.Equal((ushort)2000, h.Device.Parameters[121].ReadFromDevice<ushort>());

                // Two acts are queued: OK on the question and then OK on the final message.
                seen = EditorHarness.OnDialogs(EditorHarness.Click("OK"), EditorHarness.Click("OK"));
                Button(h, "toolStripButton_ResetFlash").PerformClick();
                Assert.Contains(seen, s => s.Contains("All settings have been restored."));
                // After the restore, parameters 121 and 101 hold 1200 and 0.
                Assert.Equal((ushort)1200, h.Device.Parameters[121].ReadFromDevice<ushort>());
                Assert.Equal((short)0, h.Device.Parameters[101].ReadFromDevice<short>());
            }
        }

        [Fact]
        public void ResetDeviceWritesRestartAndWaitsForZero()
        {
            using (EditorHarness h = new EditorHarness())
            {
                List<string> seen = EditorHarness.OnDialogs(EditorHarness.Click("OK"));
                Button(h, "toolStripButton_ResetDevice").PerformClick();
                // The reset can take a while, so the test pumps for up to 15 s until the final
                // dialog has been seen.
                Assert.True(EditorHarness.Pump(() => seen.Any(s => s.Contains("Device resetted")), 15000));
                Assert.Contains("Resetting device...", ListActions.Log(h));
            }
        }

        [Fact]
        public void CommandsSayWhenTheSelectedDeviceCannotDoThem()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // a second device without the registers P4 and P28, found by the host
                File.WriteAllText(Path.Combine(h.DeviceDir, "SensorBox.xml"),
                    "<Device Name=\"SensorBox\" Description=\"Sensor box\" UserName=\"-\" FileNameSuggestion=\"SensorBox\" Interface=\"USB\" UsbVendorId=\"0x1252\">" +
                    "<Groups><Group GroupID=\"1\" Name=\"Sensors\" ParentGroupID=\"0\" Details=\"\" Parameters=\"300\" /></Groups><Parameters>" +
                    "<Parameter ParameterID=\"300\" GroupID=\"1\" Name=\"Humidity\" Description=\"\" Details=\"\" Unit=\"%\" DataType=\"U8\" AccessModes=\"85\" SubIDCount=\"1\"><Sub ID=\"0\" Mnemonik=\"humidity\" Value=\"45\" /></Parameter>" +
                    "</Parameters></Device>");
                // A second scan picks up the new device file in the device directory, and its
                // description appears as a tree node.
                h.ParaInterface.UsbLookForDevices(-1, -1);
                Assert.NotNull(h.FindNode(h.Tree.Nodes, "Sensor box"));

                // a device that is offline
                Device offline = new Device();
                // The offline device only has a name and was never initialized.
                offline.Name = "Offline";
                h.ParaInterface.Devices.Add(offline);

                foreach (string device in new[] { "SensorBox", "Offline" })
                {
                    // The message names why the command is not possible, so its wording differs
                    // between the offline device and the one that lacks the registers.
                    string expected = device == "Offline" ? "on offline" : "by the selected";
                    foreach (string button in new[] { "toolStripButton_MemCmd", "toolStripButton_ResetFlash", "toolStripButton_ResetDevice" })
                    {
                        // Two dialogs are expected per click: the device selection, answered by
                        // Pick, and then the refusal, answered with OK.
                        List<string> seen = EditorHarness.OnDialogs(Pick(device), EditorHarness.Click("OK"));
                        Button(h, button).PerformClick();
                        // seen[1] is the refusal text, read once two dialogs have been recorded.
                        Assert.True(EditorHarness.Pump(() => seen.Count == 2, 5000), button + " on " + device);
                        Assert.Contains("This feature is not supported", seen[1]);
                        Assert.Contains(expected, seen[1], StringComparison.OrdinalIgnoreCase);
                    }
                }
            }
        }
    }
}
