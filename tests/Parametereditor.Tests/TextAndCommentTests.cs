/*
 * Covers the device menu dialogs for substitution texts and per-parameter user comments, and the
 * imports of both. Tests click the device node first and answer the modal dialog through a handler
 * queued with OnDialogs. They then click the menu item and check the open parameter lists, the
 * device model and the XML files written in the device folder. Grid finds the dialog's single
 * DataGridView, and Cell reads one subitem from the first row showing a parameter ID.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Interface.Forms;
using TALTEDEX.Parametereditor;
using TALTEDEX.Parametereditor.Forms;
using Xunit;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    public class TextAndCommentTests
    {
        static DataGridView Grid(Form f)
        {
            // Single throws if the dialog holds no grid or several, so a layout change fails here.
            return EditorHarness.All(f).OfType<DataGridView>().Single();
        }

        static string Cell(ParameterListView v, ushort id, Info.SubItemInfo type)
        {
            // A parameter can appear in several rows, and only the first is read.
            return ListActions.Cell(ListActions.Rows(v, id)[0], type);
        }

        [Fact]
        public void EditedSubstitutionTextsAreSavedAndShownInValuesAndEditBox()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView fan = ListActions.Open(h, "Fan");
                // The device node is clicked first so the device menu items have a device to act
                // on.
                FileActions.ClickNode(h, h.Tree.Nodes[0], MouseButtons.Left);
                EditorHarness.OnDialogs(f =>
                {
                    // Returning false passes over other dialogs, so this handler acts only on the
                    // text editor.
                    if (!(f is EditSubstitutionalTexts)) return false;
                    // Column 0 holds the parameter ID, column 1 the device value and column 2 the
                    // text. Value 2 of parameter 120 is renamed to Automatic, and the added row
                    // maps 1500 of parameter 121 to Normal.
                    Grid(f).Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == "2").Cells[2].Value = "Automatic";
                    Grid(f).Rows.Add("121", "1500", "Normal");
                    return EditorHarness.Click("OK")(f);
                });
                FileActions.Item(h, "editSubstitutionalTextsToolStripMenuItem").PerformClick();

                // Parameter 120 currently holds value 2, so its row now reads Automatic. Parameter
                // 121 holds 1500, so its row reads Normal instead of 1500 rpm.
                Assert.True(EditorHarness.Pump(() => Cell(fan, 120, Info.SubItemInfo.Value) == "Automatic" && Cell(fan, 121, Info.SubItemInfo.Value) == "Normal", 4000));
                Assert.Contains("Text=\"Automatic\"", File.ReadAllText(Path.Combine(h.DeviceDir, "DemoController.SubstitutionalTexts.xml")));

                // A double left click on a value cell opens the in-place editor. With texts
                // defined it is a ComboBox listing them in order.
                ListActions.ClickCell(fan, 120, Info.SubItemInfo.Value, MouseButtons.Left, 2);
                ComboBox box = (ComboBox)ListActions.Editor(fan);
                Assert.Equal(new[] { "Off", "On", "Automatic" }, box.Items.Cast<object>().Select(o => o.ToString()));
            }
        }

        [Fact]
        public void TextDialogRefusesAnInvalidIdAndCancelKeepsTheTexts()
        {
            using (EditorHarness h = new EditorHarness())
            {
                FileActions.ClickNode(h, h.Tree.Nodes[0], MouseButtons.Left);
                // The handlers answer three dialogs in turn: the edited text dialog is confirmed,
                // the error InfoBox is confirmed, then the text dialog that opens again is
                // cancelled. seen collects a string per dialog, and seen[1] belongs to the
                // InfoBox.
                System.Collections.Generic.List<string> seen = EditorHarness.OnDialogs(
                    FileActions.Later<EditSubstitutionalTexts>(f =>
                    {
                        Grid(f).Rows[0].Cells[2].Value = "Stopped";
                        // "fan" is not a numeric ID. After the three existing rows it is row 4,
                        // the row the message names.
                        Grid(f).Rows.Add("fan", "1", "x");
                        FileActions.Press(f, "OK");
                    }),
                    FileActions.Answer<InfoBox>("OK"),
                    FileActions.Answer<EditSubstitutionalTexts>("Cancel"));
                FileActions.Item(h, "editSubstitutionalTextsToolStripMenuItem").PerformClick();

                Assert.Contains("Invalid parameter ID in row 4", seen[1]);
                // Cancel after the error also drops the valid edit of row 0, so the device keeps
                // Off, On, Auto.
                Assert.Equal(new[] { "Off", "On", "Auto" }, h.Device.SubstitutionalTexts.Texte.Select(t => t.Text));
            }
        }

        [Fact]
        public void EditedUserCommentsAreSavedAndShownInOpenLists()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ParameterListView fan = ListActions.Open(h, "Fan");
                FileActions.ClickNode(h, h.Tree.Nodes[0], MouseButtons.Left);
                EditorHarness.OnDialogs(f =>
                {
                    if (!(f is EditDeviceParameterComment)) return false;
                    // The columns are parameter ID, subindex and comment, the same fields the XML
                    // stores as ParameterID, SubID and Comment.
                    Grid(f).Rows.Add("121", "0", "Supply fan");
                    return EditorHarness.Click("OK")(f);
                });
                FileActions.Item(h, "editDeviceParameterUserCommentsToolStripMenuItem").PerformClick();

                // The comment is checked without pumping: it is already in the open list when the
                // menu click returns.
                Assert.Equal("Supply fan", Cell(fan, 121, Info.SubItemInfo.UserComment));
                Assert.Contains("Comment=\"Supply fan\"", File.ReadAllText(Path.Combine(h.DeviceDir, "DemoController.ParameterUserComments.xml")));
            }
        }

        [Fact]
        public void ImportsTakeSeveralFilesOfTheirKind()
        {
            using (EditorHarness h = new EditorHarness())
            {
                string texts = Path.Combine(h.DeviceDir, "import-texts.xml");
                string comments = Path.Combine(h.DeviceDir, "import-comments.xml");
                File.WriteAllText(texts, "<SubstitutionalTexts Device=\"DemoController\"><Text ParameterID=\"201\" DeviceText=\"3\" Text=\"Few\" /></SubstitutionalTexts>");
                File.WriteAllText(comments, "<ParameterUserComments Device=\"DemoController\"><Comment ParameterID=\"123\" SubID=\"0\" Comment=\"Upper limit\" /></ParameterUserComments>");
                // Both paths go in as one string of quoted paths, so each import gets both files.
                string both = "\"" + texts + "\" \"" + comments + "\"";

                // each import takes the file of its kind and leaves the other
                FileActions.ClickWithFile(h, "importSubstitutionalTextFileToolStripMenuItem", both);
                FileActions.ClickWithFile(h, "importParameterUserCommentsToolStripMenuItem", both);

                // The imported text maps value 3 of parameter 201 to Few, which the Diagnostics
                // list shows.
                Assert.Equal("Few", Cell(ListActions.Open(h, "Diagnostics"), 201, Info.SubItemInfo.Value));
                Assert.Equal("Upper limit", Cell(ListActions.Open(h, "Limits"), 123, Info.SubItemInfo.UserComment));
                // The imported text is added to the three existing ones, giving 4.
                Assert.Equal(4, h.Device.SubstitutionalTexts.Texte.Count);
            }
        }
    }
}
