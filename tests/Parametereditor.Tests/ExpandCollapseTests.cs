/*
 * Drives group lists of the editor through ListActions and checks how rows expand and collapse. A
 * parameter with several sub IDs folds into one header row and unfolds into one row per sub ID,
 * either by a double click on the ID cell or by the Right and Left keys. A commented bit field
 * unfolds into one row per bit, and those rows follow the value on the device.
 */
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using Xunit;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    public class ExpandCollapseTests
    {
        [Fact]
        public void DoubleClickOnIdAndArrowKeysExpandAndCollapseSubIds()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Temperatures");
                // Collapsed, the header shows the ID followed by the number of sub IDs, here 4.
                Assert.Equal("0102 (4)", ListActions.Rows(v, 102).Single().Text);

                ListActions.ClickCell(v, 102, Info.SubItemInfo.ParaID, MouseButtons.Left, 2);
                Assert.Equal(new[] { "0102 [0]", "0102 [1]", "0102 [2]", "0102 [3]" }, ListActions.Rows(v, 102).Select(i => i.Text));
                Assert.Equal(new[] { "8.5 °C", "19.75 °C", "22.25 °C", "11 °C" }, ListActions.Rows(v, 102).Select(i => ListActions.Cell(i, Info.SubItemInfo.Value)));

                ListActions.ClickCell(v, 102, Info.SubItemInfo.ParaID, MouseButtons.Left, 2);
                Assert.Single(ListActions.Rows(v, 102));

                ListActions.Select(v, 102);
                // Right expands the selected header row; Left pressed on sub row 2 collapses the
                // whole parameter again.
                ListActions.Key(v, Keys.Right);
                Assert.Equal(4, ListActions.Rows(v, 102).Count);
                ListActions.Select(v, 102, 2);
                ListActions.Key(v, Keys.Left);
                Assert.Single(ListActions.Rows(v, 102));
            }
        }

        [Fact]
        public void CommentedBitsExpandIntoBitRowsOfTheRawValue()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Diagnostics");
                ListActions.ClickCell(v, 200, Info.SubItemInfo.ParaID, MouseButtons.Left, 2);

                // the header row and one row per bit of the 16 bit field; the value is 5
                var rows = ListActions.Rows(v, 200);
                Assert.Equal(17, rows.Count);
                Assert.Equal("0200", rows[0].Text);
                Assert.Equal("5", ListActions.Cell(rows[0], Info.SubItemInfo.Value));
                Assert.Equal("Status word", ListActions.Cell(rows[0], Info.SubItemInfo.UserComment));
                Assert.Equal("0200 [Bit00]", rows[1].Text);
                Assert.Equal("Fan running", ListActions.Cell(rows[1], Info.SubItemInfo.UserComment));
                // The bit rows run from Bit00 upward, so the value 5, binary 101, gives a 1 at
                // Bit00 and Bit02.
                Assert.Equal("1010000000000000", string.Concat(rows.Skip(1).Select(i => ListActions.Cell(i, Info.SubItemInfo.Value))));

                Assert.True(h.Device.Parameters[200].WriteToDevice("18", 0));
                // 18 is binary 10010, which sets Bit01 and Bit04. The rows refresh from the device
                // in the background, so the check pumps for up to 2.5 s until the new pattern
                // appears.
                Assert.True(EditorHarness.Pump(() => string.Concat(ListActions.Rows(v, 200).Skip(1).Select(i => ListActions.Cell(i, Info.SubItemInfo.Value))) == "0100100000000000", 2500));

                ListActions.ClickCell(v, 200, Info.SubItemInfo.ParaID, MouseButtons.Left, 2);
                Assert.Single(ListActions.Rows(v, 200));
            }
        }
    }
}
