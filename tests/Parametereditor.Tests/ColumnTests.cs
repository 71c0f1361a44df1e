/*
 * Checks that the data-type and description column toggles and the load-all-on-startup choice of
 * the editor apply to every open list, including custom views, and that they are saved and read
 * back by a new editor instance. The settings are persisted, so each test puts them back to true
 * in a finally block for the tests that follow.
 */
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using Xunit;

namespace Parametereditor.Tests
{
    public class ColumnTests
    {
        static ApplicationSettingsBase Settings
        {
            get
            {
                // The settings class belongs to the editor assembly, so it is reached through
                // reflection on that assembly and its static Default instance.
                System.Type t = typeof(ParameterListView).Assembly.GetType("TALTEDEX.Parametereditor.Properties.Settings");
                return (ApplicationSettingsBase)t.GetProperty("Default").GetValue(null, null);
            }
        }

        static string[] Columns(ParameterListView v)
        {
            // Column names rather than header texts are compared, so both the column set and its
            // order are checked.
            return v.Columns.Cast<ColumnHeader>().Select(c => c.Name).ToArray();
        }

        [Fact]
        public void ColumnAndStartupChoicesApplyAndHoldOnNextStart()
        {
            try
            {
                using (EditorHarness h = new EditorHarness())
                {
                    ParameterListView fan = ListActions.Open(h, "Fan");
                    ParameterListView device = ListActions.Open(h, "Device");
                    Assert.Contains("Data type", Columns(fan));

                    // Clicking the two view items switches both columns off, so only four columns
                    // remain.
                    h.Field<ToolStripMenuItem>("view_dataTypeToolStripMenuItem").PerformClick();
                    h.Field<ToolStripMenuItem>("view_descriptionToolStripMenuItem").PerformClick();
                    Assert.Equal(new[] { "ParaID", "Name", "Value", "Comment" }, Columns(fan));
                    // A second list opened before the click gets the same columns, so the change
                    // reaches lists that are already open.
                    Assert.Equal(Columns(fan), Columns(device));
                    // The rows are rebuilt too, with one cell per remaining column.
                    Assert.Equal(4, fan.Items[0].SubItems.Count);

                    // This click switches off the load-all-parameters choice that the finally
                    // block restores.
                    h.Field<ToolStripMenuItem>("loadAllParametersOnStartupToolStripMenuItem").PerformClick();
                }

                // the next start reads what was saved
                Settings.Reload();
                using (EditorHarness h = new EditorHarness())
                {
                    Assert.False(h.Field<ToolStripMenuItem>("view_dataTypeToolStripMenuItem").Checked);
                    Assert.False(h.Field<ToolStripMenuItem>("loadAllParametersOnStartupToolStripMenuItem").Checked);
                    // With the startup choice off, the new instance does not read all parameters
                    // of the device when it starts.
                    Assert.DoesNotContain("All Parameters of DemoController updated", ListActions.Log(h));
                    ParameterListView fan = ListActions.Open(h, "Fan");
                    Assert.Equal(new[] { "ParaID", "Name", "Value", "Comment" }, Columns(fan));

                    h.Field<ToolStripMenuItem>("view_dataTypeToolStripMenuItem").PerformClick();
                    Assert.Contains("Data type", Columns(fan));
                }
            }
            finally
            {
                // Restores the defaults even when an assertion fails, and Save writes them back
                // for later tests and runs.
                Settings["ViewDataType"] = true;
                Settings["ViewDescription"] = true;
                Settings["LoadAllParameterOnStartup"] = true;
                Settings.Save();
            }
        }

        [Fact]
        public void ColumnChoicesRebuildTheRowsOfCustomViews()
        {
            try
            {
                using (EditorHarness h = new EditorHarness())
                {
                    ParameterListView fan = ListActions.Open(h, "Fan");
                    FileActions.Item(h, "customViewToolStripMenuItem").PerformClick();
                    // The only custom view is taken from the editor's private list, and parameter
                    // 121 from the Fan list is dropped into it.
                    ParameterListView custom = h.Field<System.Collections.Generic.List<TALTEDEX.Parametereditor.Forms.DockParaListView>>("CustomViews").Single().ListViewParameter;
                    EditorHarness.Raise(custom, "OnDragDrop", new DragEventArgs(new DataObject(ListActions.Rows(fan, 121)[0]), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));

                    h.Field<ToolStripMenuItem>("view_descriptionToolStripMenuItem").PerformClick();
                    Assert.Equal(Columns(fan), Columns(custom));
                    // Data type is found by column index because the position of the cell depends
                    // on which columns are shown; the dropped row still carries U16 after the
                    // rebuild.
                    Assert.Equal("U16", custom.Items[0].SubItems[Columns(custom).ToList().IndexOf("Data type")].Text);
                }
            }
            finally
            {
                Settings["ViewDescription"] = true;
                Settings.Save();
            }
        }
    }
}
