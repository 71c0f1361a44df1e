/*
 * Tests the editor's custom views and desktops through its menu items and protected event methods:
 * a custom view takes rows dragged from lists of its own device and keeps them updated, the tab
 * menu renames and closes the active view, and a desktop of open lists is saved for the selected
 * device and loaded only when no list is open. Views are reached through the editor's private
 * CustomViews and ListViews lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using TALTEDEX.Parametereditor.Forms;
using Xunit;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    public class CustomViewTests
    {
        /// <summary>
        /// The new view is taken as the last entry of CustomViews.
        /// </summary>
        static DockParaListView NewCustomView(EditorHarness h)
        {
            FileActions.Item(h, "customViewToolStripMenuItem").PerformClick();
            return h.Field<List<DockParaListView>>("CustomViews").Last();
        }

        static DragDropEffects Enter(ParameterListView v, ListViewItem row)
        {
            // The event is created with no effect chosen, so the returned Effect is whatever the
            // view's drag-enter handler decides.
            DragEventArgs e = new DragEventArgs(new DataObject(row), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
            EditorHarness.Raise(v, "OnDragEnter", e);
            return e.Effect;
        }

        [Fact]
        public void CustomViewTakesDroppedParametersOfItsDeviceAndRefreshesThem()
        {
            using (EditorHarness h = new EditorHarness())
            {
                DockParaListView view = NewCustomView(h);
                Assert.Equal("Custom View 1 on \"DemoController\"", view.TabText);
                Assert.Empty(view.ListViewParameter.Items);
                Assert.True(view.ListViewParameter.AllowDrop);

                ListViewItem row = ListActions.Rows(ListActions.Open(h, "Fan"), 121)[0];
                // A row of the view's own device is accepted as a copy.
                Assert.Equal(DragDropEffects.Copy, Enter(view.ListViewParameter, row));
                // The drop is raised directly with the row as data, in place of a real mouse drag.
                EditorHarness.Raise(view.ListViewParameter, "OnDragDrop", new DragEventArgs(new DataObject(row), 0, 0, 0, DragDropEffects.All, DragDropEffects.Copy));
                ListViewItem shown = ListActions.Rows(view.ListViewParameter, 121).Single();
                Assert.Equal("1500 rpm", ListActions.Cell(shown, Info.SubItemInfo.Value));

                Assert.True(h.Device.Parameters[121].WriteToDevice("1900", 0));
                // The value changes only on the box, so the view must refresh on its own; the test
                // pumps messages for up to 4 s until the cell shows it.
                Assert.True(EditorHarness.Pump(() => ListActions.Cell(shown, Info.SubItemInfo.Value) == "1900 rpm", 4000));

                // a row of another device is refused
                FileActions.SecondDevice(h);
                ParameterListView other = FileActions.Open(h, h.FindNode(h.FindNode(h.Tree.Nodes, "Second controller").Nodes, "Fan"));
                // Parameter 121 of the second device has the same id but is still refused, so the
                // check goes by device and not only by parameter id.
                Assert.Equal(DragDropEffects.None, Enter(view.ListViewParameter, ListActions.Rows(other, 121)[0]));
            }
        }

        [Fact]
        public void TabMenuRenamesAndClosesTheShownView()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ListActions.Open(h, "Fan");
                DockParaListView first = NewCustomView(h);
                DockParaListView second = NewCustomView(h);
                // Each new custom view gets the next number in its title.
                Assert.Equal("Custom View 2 on \"DemoController\"", second.TabText);

                // The dialog handler only takes the rename dialog, types the new name into its
                // single text box and confirms.
                EditorHarness.OnDialogs(f =>
                {
                    if (!(f is RenameTab)) return false;
                    EditorHarness.All(f).OfType<TextBox>().Single().Text = "Fans";
                    return EditorHarness.Click("OK")(f);
                });
                FileActions.Item(h, "toolStripMenuItemRenameTab").PerformClick();
                // The rename applies to the most recently created view, which is the one shown.
                Assert.Equal("Fans", second.TabText);

                // Activate makes the first view the shown one, so the close item closes it and not
                // the second.
                first.Activate();
                FileActions.Item(h, "closeToolStripMenuItem").PerformClick();
                EditorHarness.Pump(() => first.IsDisposed, 2000);
                Assert.Equal(new[] { second }, h.Field<List<DockParaListView>>("CustomViews"));
                // Closing a custom view leaves the Fan list open.
                Assert.Single(h.Field<List<DockParaListView>>("ListViews"));
            }
        }

        [Fact]
        public void DesktopIsSavedAndRestoredForTheSelectedDeviceWhenNoListIsOpen()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ListActions.Open(h, "Fan");
                ListActions.Open(h, "Temperatures");
                FileActions.Item(h, "desktop2ToolStripMenuItem").PerformClick();
                // The desktop file is written into the device directory that the harness created.
                Assert.True(File.Exists(Path.Combine(h.DeviceDir, "Desktop2.xml")));

                // A copy of the list is iterated because closing views removes them from
                // ListViews.
                foreach (DockParaListView v in h.Field<List<DockParaListView>>("ListViews").ToList()) v.Close();
                EditorHarness.Pump(() => h.Field<List<DockParaListView>>("ListViews").Count == 0, 2000);

                // no device selected yet
                FileActions.Item(h, "desktop2ToolStripMenuItem1").PerformClick();
                Assert.Empty(h.Field<List<DockParaListView>>("ListViews"));

                // A left click on the first tree node selects its device, which loading needs.
                FileActions.ClickNode(h, h.Tree.Nodes[0], MouseButtons.Left);
                FileActions.Item(h, "desktop2ToolStripMenuItem1").PerformClick();
                Assert.Contains("Desktop 2 loaded", ListActions.Log(h));
                // Both lists come back; they are sorted by group name because the load order is
                // not checked.
                Assert.Equal(new[] { "Fan", "Temperatures" }, h.Field<List<DockParaListView>>("ListViews").Select(v => v.Group.Name).OrderBy(n => n));

                // not over open lists
                FileActions.Item(h, "desktop2ToolStripMenuItem1").PerformClick();
                Assert.Contains("failed to load Desktop 2", ListActions.Log(h));
                Assert.Equal(2, h.Field<List<DockParaListView>>("ListViews").Count);
            }
        }
    }
}
