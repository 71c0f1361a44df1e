/*
 * Tests the parameter context menu's Set value submenu and which entries are disabled. PickLimit
 * right-clicks the Fan speed value cell, clicks one submenu entry by index and closes the menu.
 * The entries are in the order min, max, default, so index 1 writes 3000, 0 writes 0 and 2 writes
 * 1200.
 */
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using Xunit;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    public class ValueMenuTests
    {
        static ToolStripMenuItem SetValue(EditorHarness h)
        {
            return h.Field<ToolStripMenuItem>("setValueToolStripMenuItem");
        }

        static void PickLimit(EditorHarness h, ParameterListView v, int entry)
        {
            ListActions.ClickCell(v, 121, Info.SubItemInfo.Value, MouseButtons.Right, 1);
            SetValue(h).DropDownItems[entry].PerformClick();
            // The menu is closed so the next right click starts from a closed menu.
            h.Field<ContextMenuStrip>("contextMenuStripPara").Close();
        }

        [Fact]
        public void SetValueEntriesShowAndWriteTheLimits()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Fan");
                ListActions.ClickCell(v, 121, Info.SubItemInfo.Value, MouseButtons.Right, 1);
                Assert.True(SetValue(h).Enabled);
                // The entry texts carry the limits of parameter 121 without its unit.
                Assert.Equal(new[] { "Min value (0)", "Max value (3000)", "Default value (1200)" }, SetValue(h).DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
                h.Field<ContextMenuStrip>("contextMenuStripPara").Close();

                PickLimit(h, v, 1);
                Assert.Equal((ushort)3000, h.Device.Parameters[121].ReadFromDevice<ushort>());
                // Only the first pick waits for the list. The later picks check the device alone.
                Assert.True(EditorHarness.Pump(() => ListActions.Cell(ListActions.Rows(v, 121)[0], Info.SubItemInfo.Value) == "3000 rpm", 2500));
                PickLimit(h, v, 0);
                Assert.Equal((ushort)0, h.Device.Parameters[121].ReadFromDevice<ushort>());
                PickLimit(h, v, 2);
                Assert.Equal((ushort)1200, h.Device.Parameters[121].ReadFromDevice<ushort>());

                ParameterListView d = ListActions.Open(h, "Device");
                ListActions.ClickCell(d, 10, Info.SubItemInfo.Value, MouseButtons.Right, 1);
                // The write-protected parameter 10 gets the Set value submenu disabled.
                Assert.False(SetValue(h).Enabled);
                h.Field<ContextMenuStrip>("contextMenuStripPara").Close();

                // text values are not graphed
                ListActions.ClickCell(d, 94, Info.SubItemInfo.Value, MouseButtons.Right, 1);
                Assert.False(h.Field<ToolStripMenuItem>("ScopeStripMenuItem").Enabled);
                h.Field<ContextMenuStrip>("contextMenuStripPara").Close();
            }
        }
    }
}
