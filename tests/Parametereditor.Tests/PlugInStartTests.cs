/*
 * Checks what the plug-in shows from start to close: the tree and event log right after start, a
 * group list that follows device values, and the close path. The harness hosts the editor form,
 * and the tests read its private controls by name. They pump the message loop until updates that
 * arrive later have appeared.
 */
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Parametereditor.Forms;
using Xunit;

namespace Parametereditor.Tests
{
    public class PlugInStartTests
    {
        [Fact]
        public void InitializeShowsDeviceWithNestedGroupsAndStartMessage()
        {
            using (EditorHarness h = new EditorHarness())
            {
                TreeNode device = h.Tree.Nodes[0];
                Assert.Equal("Demo controller", device.Text);
                // Limits sits two levels deep, Control > Fan > Limits, and its node carries a
                // tooltip.
                TreeNode limits = h.FindNode(device.Nodes, "Limits");
                Assert.Equal("Fan", limits.Parent.Text);
                Assert.Equal("Control", limits.Parent.Parent.Text);
                Assert.Equal("Limits of the fan", limits.ToolTipText);

                ListView events = (ListView)h.Editor.Controls.Find("ListViewEvents", true)[0];
                Assert.Contains(events.Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == "Parametereditor started");
            }
        }

        [Fact]
        public void OpenGroupListShowsDeviceValueAfterRefresh()
        {
            using (EditorHarness h = new EditorHarness())
            {
                h.DoubleClickNode(h.FindNode(h.Tree.Nodes, "Fan"));
                // A double click on a group opens exactly one list window, which the editor keeps
                // in its private ListViews field.
                DockParaListView list = h.Field<System.Collections.Generic.List<DockParaListView>>("ListViews").Single();
                // The tab text joins the group name with the device name in quotes.
                Assert.Equal("Fan on \"DemoController\"", list.TabText);
                Assert.Contains(list.ListViewParameter.Items.Cast<ListViewItem>(), i => i.SubItems[2].Text == "1500 rpm");

                Parameter fanSpeed = h.Device.Parameters[121];
                // The write goes straight to the device, not through the list. The list only shows
                // 1750 rpm after a refresh, so the test pumps for up to 2500 ms.
                Assert.True(fanSpeed.WriteToDevice("1750", 0));
                Assert.True(EditorHarness.Pump(() => list.ListViewParameter.Items.Cast<ListViewItem>().Any(i => i.SubItems[2].Text == "1750 rpm"), 2500));
            }
        }

        [Fact]
        public void ClosingTheWindowRaisesPlugInClosed()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // The close completes through the message loop. The harness sets Closed once the
                // plug-in reports it, and by then the form must be disposed.
                h.PlugIn.CloseRequest();
                Assert.True(EditorHarness.Pump(() => h.Closed, 2000));
                Assert.True(h.Editor.IsDisposed);
            }
        }
    }
}
