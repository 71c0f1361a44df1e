/*
 * Exercises the device tree: left and right clicks on nodes, renaming the device node, and a
 * device added from a worker thread. Clicks call the tree's protected OnNodeMouseClick through the
 * harness, so the editor's handlers run without real mouse input. Results are read from the
 * editor's private fields, such as SelectedGroup and the toolbar button.
 */
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Interface;
using Xunit;

namespace Parametereditor.Tests
{
    public class TreeTests
    {
        static void ClickNode(EditorHarness h, TreeNode n, MouseButtons button)
        {
            // Raise calls the protected method by name, with one click at position 0,0.
            EditorHarness.Raise(h.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(n, button, 1, 0, 0));
        }

        [Fact]
        public void ClicksShowSelectedDeviceAndRightClickOpensGroupMenuForClickedGroup()
        {
            using (EditorHarness h = new EditorHarness())
            {
                ToolStripItem selected = h.Field<ToolStripItem>("toolStripButtonSelectedDevice");
                ClickNode(h, h.Tree.Nodes[0], MouseButtons.Left);
                // The toolbar button shows the device name and its parameter count.
                Assert.Equal("Demo controller (13 Parameters)", selected.Text);

                TreeNode fan = h.FindNode(h.Tree.Nodes, "Fan");
                // SelectedNode is set before the click, as a real left click would select it
                // first.
                h.Tree.SelectedNode = fan;
                ClickNode(h, fan, MouseButtons.Left);
                Assert.Equal("Fan", h.Field<Group>("SelectedGroup").Name);

                // a right click does not move the selection
                ClickNode(h, h.FindNode(h.Tree.Nodes, "Diagnostics"), MouseButtons.Right);
                ContextMenuStrip menu = h.Field<ContextMenuStrip>("contextMenuStripGroup");
                Assert.True(menu.Visible);
                // The tree selection stays, but SelectedGroup follows the right-clicked node, so
                // the group menu acts on Diagnostics.
                Assert.Equal("Diagnostics", h.Field<Group>("SelectedGroup").Name);
                menu.Close();
            }
        }

        [Fact]
        public void RenamingDeviceNodeSetsUserNameAndCancellingKeepsIt()
        {
            using (EditorHarness h = new EditorHarness())
            {
                h.Tree.Nodes[0].BeginEdit();
                // During label editing the tree hosts a single TextBox, and setting its Text
                // stands in for typing.
                EditorHarness.All(h.Tree).OfType<TextBox>().Single().Text = "Hall 2";
                h.Tree.Nodes[0].EndEdit(false);
                // After editing, the node shows the device name followed by the user name in
                // parentheses. The text changes through the message loop, hence the pump.
                Assert.True(EditorHarness.Pump(() => h.Tree.Nodes[0].Text == "DemoController (Hall 2)", 2000));
                Assert.Equal("Hall 2", h.Device.UserName);

                // Esc in the label editor ends the edit without a label
                h.Tree.Nodes[0].BeginEdit();
                TextBox box = EditorHarness.All(h.Tree).OfType<TextBox>().Single();
                box.Text = "Hall 3";
                EditorHarness.Raise(box, "OnKeyDown", new KeyEventArgs(Keys.Escape));
                // A condition that is never true just runs the message loop for 200 ms, so any
                // late handler has run before the asserts.
                EditorHarness.Pump(() => false, 200);
                Assert.Equal("Hall 2", h.Device.UserName);
                Assert.Equal("DemoController (Hall 2)", h.Tree.Nodes[0].Text);
            }
        }

        [Fact]
        public void DeviceFoundOnTheInterfaceThreadIsShownInTheTree()
        {
            using (EditorHarness h = new EditorHarness())
            {
                // as .NET checks it under a debugger: controls are touched on their own thread only
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    System.Exception error = null;
                    // An exception on the worker thread would not fail the test, so it is kept in
                    // error and checked afterwards.
                    System.Threading.Thread t = new System.Threading.Thread(() => { try { FileActions.SecondDevice(h); } catch (System.Exception ex) { error = ex; } });
                    t.Start();
                    // Both the ended thread and the new node are needed. With the check on, the
                    // tree update only succeeds if the editor makes it on the UI thread.
                    Assert.True(EditorHarness.Pump(() => !t.IsAlive && h.FindNode(h.Tree.Nodes, "Second controller") != null));
                    Assert.Null(error);
                }
                finally
                {
                    // The flag is static, so it is reset to keep it from reaching other tests.
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
        }
    }
}
