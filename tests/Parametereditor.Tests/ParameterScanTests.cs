/*
 * Tests the device scan in the Extended menu. The scan adds parameters the editor did not already
 * hold to group 999, "Unknown Parameters", as STR parameters. Each test builds a fresh
 * EditorHarness and queues answers for the two dialogs the menu item opens. It then clicks the
 * item and reads back the group-999 parameters ordered by ID. A repeated OK scan must add nothing
 * twice.
 */
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Interface;
using Xunit;

namespace Parametereditor.Tests
{
    public class ParameterScanTests
    {
        // Extended > Scan Device for Parameters: scans the preselected device and closes with the button
        static void Scan(EditorHarness h, string close)
        {
            // OnDialogs queues the handlers in order: the first dialog gets Scan pressed and the
            // next is closed with the given button. They must be queued before PerformClick
            // because the dialogs open modally inside it.
            EditorHarness.OnDialogs(EditorHarness.Click("Scan"), EditorHarness.Click(close));
            h.Field<ToolStripMenuItem>("scanDeviceForParametersToolStripMenuItem").PerformClick();
        }

        static Parameter[] Unknown(EditorHarness h)
        {
            // Sorting by ID makes the comparisons independent of the dictionary's order.
            return h.Device.Parameters.Values.Where(p => p.GroupID == 999).OrderBy(p => p.ParameterID).ToArray();
        }

        [Fact]
        public void ScanAddsUnknownMnemonicsOnceAsStrParameters()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // Cancel must leave the device without additions.
                Scan(h, "Cancel");
                Assert.Empty(Unknown(h));

                Scan(h, "OK");
                Parameter[] added = Unknown(h);
                // IDs are handed out one after another from 60000, in the order the names appear.
                Assert.Equal(new ushort[] { 60000, 60001, 60002 }, added.Select(p => p.ParameterID));
                Assert.Equal(new[] { "Parameter fw_build_date", "Parameter hw_revision", "Parameter boot_counter" }, added.Select(p => p.Name));
                Assert.All(added, p => Assert.Equal(Parameter.DataTypes.STR, p.DataType));
                Group g = h.Device.Groups.Single(x => x.GroupID == 999);
                Assert.Equal("Unknown Parameters", g.Name);
                Assert.Equal(added, g.Parameters.Values.OrderBy(p => p.ParameterID));
                // The new group's node hangs directly under the device node.
                Assert.Same(h.Tree.Nodes[0], h.FindNode(h.Tree.Nodes, "Unknown Parameters").Parent);

                Scan(h, "OK");
                // 16 is the 13 parameters the device starts with plus the 3 added, so the second
                // OK scan added none and made no second group.
                Assert.Equal(16, h.Device.Parameters.Count);
                Assert.Single(h.Device.Groups, x => x.GroupID == 999);
            }
        }

        [Fact]
        public void ScanTakesTheNextFreeIdsFrom60000()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // With 60000 occupied, the scan skips to the next free IDs, so the three additions
                // land on 60001 to 60003.
                h.Device.Parameters.Add(60000, new Parameter(h.Device, 1, 60000, "Taken", string.Empty, string.Empty, 1, Parameter.DataTypes.U8, 255, "taken"));
                Scan(h, "OK");
                Assert.Equal(new ushort[] { 60001, 60002, 60003 }, Unknown(h).Select(p => p.ParameterID));
            }
        }
    }
}
