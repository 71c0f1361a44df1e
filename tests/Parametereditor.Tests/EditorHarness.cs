/*
 * Starts the editor plug-in on a fresh temporary copy of the devices folder and gives tests
 * reflection access to its private fields and protected event methods, plus helpers that answer
 * modal dialogs and pump the WinForms message loop. A test builds the harness, acts through the
 * editor form, and disposes the harness, which closes the editor, shuts the interface down and
 * deletes the directory. Tests share Application.OpenForms, environment variables, the current
 * directory and saved settings, which is why parallel runs are switched off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Parametereditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parametereditor.Tests
{
    // Starts the editor plug-in as the example host does, on a fresh copy of the simulated device.
    class EditorHarness : IDisposable
    {
        /// <summary>
        /// ParaInterface is created in the constructor and shut down in Dispose.
        /// </summary>
        public TALTEDEXParaInterface ParaInterface;
        public PlugInParametereditor PlugIn = new PlugInParametereditor();
        public TALTEDEX.Parametereditor.Parametereditor Editor;
        public string DeviceDir;
        /// <summary>
        /// Closed is set by the PlugInClosed event, and Dispose waits for it.
        /// </summary>
        public bool Closed;
        /// <summary>
        /// Console.Out is saved at construction and restored in Dispose.
        /// </summary>
        TextWriter SavedOut = Console.Out;

        public EditorHarness()
        {
            DeviceDir = Path.Combine(Path.GetTempPath(), "editor-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DeviceDir);
            foreach (string f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices")))
                File.Copy(f, Path.Combine(DeviceDir, Path.GetFileName(f)));
            // TALTEDEX_DEVICE_DIR and the current directory both point at the copy, so device
            // files, desktops and added files are written there and removed in Dispose.
            Environment.SetEnvironmentVariable("TALTEDEX_DEVICE_DIR", DeviceDir);
            // Mono's file dialogs start in the desktop folder and refuse to close where it does not exist
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", DeviceDir);
            Directory.SetCurrentDirectory(DeviceDir);

            ParaInterface = new TALTEDEXParaInterface();
            ParaInterface.UsbLookForDevices(-1, -1);
            // Every device found by the scan is initialized before the plug-in starts.
            foreach (Device d in ParaInterface.Devices) d.DeviceInitialize(true, false);
            PlugIn.PlugInClosed += delegate { Closed = true; };
            PlugIn.Initialize(ParaInterface, null);
            foreach (Form f in Application.OpenForms)
                if (f is TALTEDEX.Parametereditor.Parametereditor) Editor = (TALTEDEX.Parametereditor.Parametereditor)f;
            // Waits up to 5 s until the device tree has nodes.
            Pump(() => Tree.Nodes.Count > 0);
        }

        /// <summary>
        /// Device is the first device the scan found.
        /// </summary>
        public Device Device { get { return ParaInterface.Devices[0]; } }

        public TreeView Tree { get { return (TreeView)Editor.Controls.Find("TreeViewMain", true)[0]; } }

        public T Field<T>(string name)
        {
            // Only non-public instance fields declared on the editor form are found; a wrong name
            // fails with a null reference when GetValue is called.
            return (T)typeof(TALTEDEX.Parametereditor.Parametereditor).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Editor);
        }

        public static void Raise(Control c, string onEvent, EventArgs e)
        {
            // The protected On method is looked up by the exact runtime type of e, so the event
            // args passed must match the method's parameter type.
            c.GetType().GetMethod(onEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }

        /// <summary>
        /// Depth-first search in the order of the tree, returning the first node whose text matches
        /// exactly, or null.
        /// </summary>
        public TreeNode FindNode(TreeNodeCollection nodes, string text)
        {
            foreach (TreeNode n in nodes)
            {
                if (n.Text == text) return n;
                TreeNode r = FindNode(n.Nodes, text);
                if (r != null) return r;
            }
            return null;
        }

        public void DoubleClickNode(TreeNode n)
        {
            Tree.SelectedNode = n;
            Raise(Tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(n, MouseButtons.Left, 2, 0, 0));
            // The condition never holds, so this always pumps the full 200 ms to let the handler
            // finish.
            Pump(() => false, 200);
        }

        // Answers the modal dialogs that a handler opens: each is handed to act until act takes it.
        // After 30 s the open dialogs are cancelled, so that a test waiting for a dialog fails instead of hanging.
        public static List<string> OnDialogs(params Func<Form, bool>[] acts)
        {
            List<string> seen = new List<string>();
            Queue<Func<Form, bool>> q = new Queue<Func<Form, bool>>(acts);
            // The 30 s deadline is fixed when OnDialogs is called, not when the first dialog
            // appears.
            DateTime end = DateTime.Now.AddSeconds(30);
            // A WinForms timer ticks on the UI thread, so it runs while a modal dialog's own loop
            // is pumping and can reach that dialog.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                // The last modal open form is taken as the dialog on top.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                if (f == null)
                {
                    // The timer stops only when no dialog is open and either all acts are used up
                    // or the deadline has passed.
                    if (q.Count == 0 || DateTime.Now > end) t.Stop();
                }
                else if (DateTime.Now > end)
                {
                    seen.Add("timed out: " + f.Text);
                    f.DialogResult = DialogResult.Cancel;
                }
                else if (q.Count > 0)
                {
                    // Every tick that hands a dialog to an act adds its title and label texts, so
                    // a dialog an act declines is recorded again on the next tick.
                    seen.Add(f.Text + ": " + string.Join(" ", All(f).Where(c => c is Label).Select(c => c.Text)));
                    // An act returns false to stay first in the queue and be tried again on the
                    // next tick.
                    if (q.Peek()(f)) q.Dequeue();
                }
            };
            t.Start();
            // The list is filled later by the timer, so callers read it after the handler returns
            // or after pumping.
            return seen;
        }

        public static Func<Form, bool> Click(string buttonText)
        {
            return f =>
            {
                // Only the first button whose text matches exactly is clicked; returning false
                // lets OnDialogs try again.
                Button b = All(f).OfType<Button>().FirstOrDefault(x => x.Text == buttonText);
                // posted, so that a dialog the click opens is answered too
                if (b != null) f.BeginInvoke((MethodInvoker)b.PerformClick);
                return b != null;
            };
        }

        // Types the path into a file dialog and confirms it
        public static Func<Form, bool> FileName(string path)
        {
            return f =>
            {
                // Only plain ComboBox instances count, not subclasses, and the topmost one is
                // taken as the file name field.
                ComboBox name = All(f).OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).OrderBy(c => c.Top).FirstOrDefault();
                if (name == null) return false;
                name.Text = path;
                // Save, then Open, then OK is tried, so one act serves save, open and other
                // dialogs.
                return Click("Save")(f) || Click("Open")(f) || Click("OK")(f);
            };
        }

        /// <summary>
        /// Yields every descendant of c in depth-first order, without c itself.
        /// </summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control k in c.Controls)
            {
                yield return k;
                foreach (Control x in All(k)) yield return x;
            }
        }

        // Runs the message loop until the condition holds or the time is up
        public static bool Pump(Func<bool> until, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                if (until()) return true;
                // Sleeps 10 ms between checks so the loop does not spin.
                System.Threading.Thread.Sleep(10);
            }
            // One last check after the deadline, so a condition met at the very end still counts.
            return until();
        }

        public void Dispose()
        {
            // Tests may have closed the editor already, so it is closed only while not yet
            // disposed.
            if (!Editor.IsDisposed) Editor.Close();
            Pump(() => Closed, 2000);
            Console.SetOut(SavedOut);
            ParaInterface.ShutDown();
            // The current directory is moved out of DeviceDir before the directory is deleted with
            // all its contents.
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(DeviceDir, true);
        }
    }
}
