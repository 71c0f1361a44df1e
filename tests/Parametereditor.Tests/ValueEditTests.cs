/*
 * Tests in-place editing of values in a group list. It covers opening the editor by keyboard or
 * double click, writing a value, refusing bad input, dismissing the editor, and the editor type
 * chosen per parameter. A write is checked on the device with ReadFromDevice and in the event log
 * through ListActions.Log. Where the displayed value matters, the refreshed list cell is checked
 * too.
 */
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using Xunit;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    public class ValueEditTests
    {
        [Fact]
        public void EnterOnRowOpensEditorAndEnterWritesReadsBackAndLogs()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Fan");
                ListActions.Select(v, 121);
                ListActions.Key(v, Keys.Return);
                // The editor starts with the displayed text, unit included.
                TextBox t = (TextBox)ListActions.Editor(v);
                Assert.Equal("1500 rpm", t.Text);

                t.Text = "1750";
                // Only the number is typed, without the unit.
                ListActions.Key(t, Keys.Return);
                Assert.Equal((ushort)1750, h.Device.Parameters[121].ReadFromDevice<ushort>());
                // The log line has the form [ID][subindex]name: changed to value.
                Assert.Contains("[121][0]Fan speed: changed to 1750", ListActions.Log(h));
                // After a write the editor goes away, and the cell shows the new value only after
                // a refresh.
                Assert.True(EditorHarness.Pump(() => ListActions.Editor(v) == null, 2000));
                Assert.True(EditorHarness.Pump(() => ListActions.Cell(ListActions.Rows(v, 121)[0], Info.SubItemInfo.Value) == "1750 rpm", 2500));
            }
        }

        [Fact]
        public void InvalidValueShowsBalloonAndDeviceKeepsValue()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Fan");
                ListActions.ClickCell(v, 121, Info.SubItemInfo.Value, MouseButtons.Left, 2);
                ToolTip balloon = h.Field<ToolTip>("ToolTipError");

                // letters in a number, a number past the maximum of 3000
                foreach (string wrong in new[] { "fast", "3500" })
                {
                    // The title is cleared on each pass so the assert sees a balloon raised by
                    // this input, not the previous one.
                    balloon.ToolTipTitle = string.Empty;
                    TextBox t = (TextBox)ListActions.Editor(v);
                    t.Text = wrong;
                    ListActions.Key(t, Keys.Return);
                    // The balloon is titled with the parameter name.
                    Assert.Equal("Fan speed", balloon.ToolTipTitle);
                    // The same editor stays open for another try.
                    Assert.Same(t, ListActions.Editor(v));
                    Assert.Equal((ushort)1500, h.Device.Parameters[121].ReadFromDevice<ushort>());
                }
                // Neither refused input wrote a change to the log.
                Assert.DoesNotContain(ListActions.Log(h), l => l.Contains("changed to"));
            }
        }

        [Fact]
        public void EscapeOrLeavingRemovesEditorAndFocusMovesOn()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Fan");
                ListActions.Select(v, 121);
                ListActions.Key(v, Keys.Return);
                // Escape closes the editor without writing.
                ListActions.Key(ListActions.Editor(v), Keys.Escape);
                Assert.True(EditorHarness.Pump(() => ListActions.Editor(v) == null, 2000));

                // a click on the tree takes the focus from the editor
                ListActions.Key(v, Keys.Return);
                ListActions.Editor(v).Text = "2000";
                // Moving the focus away drops the typed 2000, so the device keeps 1500.
                h.Tree.Focus();
                Assert.True(EditorHarness.Pump(() => ListActions.Editor(v) == null, 2000));
                Assert.True(h.Tree.Focused);
                Assert.Equal((ushort)1500, h.Device.Parameters[121].ReadFromDevice<ushort>());
            }
        }

        [Fact]
        public void SubstitutionTextsGiveComboBoxAndWriteProtectedGivesNoEditor()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView v = ListActions.Open(h, "Fan");
                // Parameter 120 has substitution texts, so its editor is a ComboBox showing the
                // current value's text, Auto.
                ListActions.ClickCell(v, 120, Info.SubItemInfo.Value, MouseButtons.Left, 2);
                ComboBox c = (ComboBox)ListActions.Editor(v);
                Assert.Equal(new[] { "Off", "On", "Auto" }, c.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal("Auto", c.Text);

                // Selecting index 1, On, writes device value 1, not the text.
                c.SelectedIndex = 1;
                ListActions.Key(c, Keys.Return);
                Assert.Equal((byte)1, h.Device.Parameters[120].ReadFromDevice<byte>());
                Assert.Contains("[120][0]Operating mode: changed to 1", ListActions.Log(h));

                ParameterListView d = ListActions.Open(h, "Device");
                // Parameter 10 is write-protected: neither the double click nor Enter leaves an
                // editor open.
                ListActions.ClickCell(d, 10, Info.SubItemInfo.Value, MouseButtons.Left, 2);
                ListActions.Key(d, Keys.Return);
                Assert.Null(ListActions.Editor(d));
            }
        }
    }
}
