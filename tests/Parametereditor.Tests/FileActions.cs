using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TALTEDEX.Parametereditor;
using TALTEDEX.Parametereditor.Forms;

namespace Parametereditor.Tests
{
    // Files, devices, tree clicks and drops as the editor's user makes them
    static class FileActions
    {
        public static ToolStripItem Item(EditorHarness h, string field)
        {
            return h.Field<ToolStripItem>(field);
        }

        // Clicks the entry and answers its file dialog with the path
        public static void ClickWithFile(EditorHarness h, string field, string path)
        {
            EditorHarness.OnDialogs(EditorHarness.FileName(path));
            Item(h, field).PerformClick();
        }

        // A second simulated device (a copy of the demo controller under another name), found by the host
        public static void SecondDevice(EditorHarness h)
        {
            XDocument d = XDocument.Load(Path.Combine(h.DeviceDir, "DemoController.xml"));
            d.Root.SetAttributeValue("Name", "SecondController");
            d.Root.SetAttributeValue("Description", "Second controller");
            d.Root.SetAttributeValue("FileNameSuggestion", "SecondController");
            d.Save(Path.Combine(h.DeviceDir, "SecondController.xml"));
            h.ParaInterface.UsbLookForDevices(-1, -1);
        }

        public static void ClickNode(EditorHarness h, TreeNode n, MouseButtons button)
        {
            if (button == MouseButtons.Left) h.Tree.SelectedNode = n;
            EditorHarness.Raise(h.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(n, button, 1, 0, 0));
        }

        // Opens the group's list by a double click on its node
        public static ParameterListView Open(EditorHarness h, TreeNode group)
        {
            h.DoubleClickNode(group);
            return h.Field<System.Collections.Generic.List<DockParaListView>>("ListViews").Last().ListViewParameter;
        }

        // Drops the list row where the mouse is over the node
        public static void DropOn(EditorHarness h, ListViewItem row, TreeNode node)
        {
            Rectangle b = node.Bounds;
            Cursor.Position = h.Tree.PointToScreen(new Point(b.X + b.Width / 2, b.Y + b.Height / 2));
            EditorHarness.Pump(() => h.Tree.HitTest(h.Tree.PointToClient(Control.MousePosition)).Node == node, 1000);
            DataObject data = new DataObject(row);
            EditorHarness.Raise(h.Tree, "OnDragDrop", new DragEventArgs(data, 0, Control.MousePosition.X, Control.MousePosition.Y, DragDropEffects.All, DragDropEffects.Move));
        }

        // An answer that does its work after the dialog's timer tick, so that the dialogs it opens can be answered too
        public static Func<Form, bool> Later<T>(Action<T> act) where T : Form
        {
            return f =>
            {
                if (!(f is T)) return false;
                f.BeginInvoke(new MethodInvoker(delegate { act((T)f); }));
                return true;
            };
        }

        // Answers only a dialog of type T
        public static Func<Form, bool> Answer<T>(string button) where T : Form
        {
            return f => f is T && EditorHarness.Click(button)(f);
        }

        public static Func<Form, bool> Pick(string deviceName)
        {
            return f =>
            {
                if (!(f is DeviceSelector)) return false;
                ListBox l = EditorHarness.All(f).OfType<ListBox>().Single();
                l.SelectedItem = l.Items.Cast<TALTEDEX.Interface.Device>().First(d => d.Name == deviceName);
                return EditorHarness.Click("OK")(f);
            };
        }

        // Answers a file dialog with the path after noting the file name it suggested
        public static Func<Form, bool> FileName(string path, string[] suggested)
        {
            return f =>
            {
                ComboBox name = EditorHarness.All(f).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).FirstOrDefault();
                if (name != null) suggested[0] = name.Text;
                return EditorHarness.FileName(path)(f);
            };
        }

        public static void Press(Form f, string button)
        {
            EditorHarness.All(f).OfType<Button>().First(b => b.Text == button).PerformClick();
        }
    }
}
