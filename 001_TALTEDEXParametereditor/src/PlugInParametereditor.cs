/*
 * Hosts a single Parametereditor window for the plug-in framework: Initialize creates and shows
 * it, and a second call only brings the open one forward. The Editor field is the only shared
 * state; it is cleared when the window closes, so the next Initialize builds a new window. Any
 * close, by the user or through CloseRequest, reports PlugInClosed via Editor_FormClosed.
 */
using System;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.PlugIn;

namespace TALTEDEX.Parametereditor
{
    public class PlugInParametereditor : IPlugInInterface
    {
        Parametereditor Editor = null;

        public string Name { get { return "Parametereditor"; } }
        public string Description { get { return "Lists, edits, graphs, saves and loads device parameters"; } }
        public string Author { get { return "TALTEDEX electronic GmbH"; } }
        public string Version { get { return typeof(PlugInParametereditor).Assembly.GetName().Version.ToString(); } }
        public bool MultipleInstancesAllowed { get { return false; } }

        public event EventHandler PlugInClosed;
        public event EventHandler PauseOtherBackgroundCommunication;

        public object GetIcon()
        {
            // Reads the icon from the editor form's own resources, so the plug-in and its window
            // show the same icon.
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Parametereditor));
            return resources.GetObject("$this.Icon");
        }

        public void BringToFront()
        {
            if (Editor == null) return;
            Editor.BringToFront();
            Editor.Activate();
        }

        public void Initialize(TALTEDEXParaInterface Interface, EventHandler CmdHandler)
        {
            if (Editor != null)
            {
                BringToFront();
                return;
            }

            Editor = new Parametereditor();
            // The window state comes from a saved user setting, which defaults to maximized.
            Editor.WindowState = Properties.Settings.Default.ParameterEditorMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
            Editor.FormClosed += new FormClosedEventHandler(Editor_FormClosed);
            Editor.Init(Interface);
            Editor.Show();
        }

        void Editor_FormClosed(object sender, FormClosedEventArgs e)
        {
            Editor = null;
            if (PlugInClosed != null) PlugInClosed(this, EventArgs.Empty);
        }

        public void CloseRequest()
        {
            // With no window open there is no FormClosed to report the close, so PlugInClosed is
            // raised here directly.
            if (Editor != null) Editor.Close();
            else if (PlugInClosed != null) PlugInClosed(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            if (Editor != null) Editor.Dispose();
            Editor = null;
        }

        public void PauseCommunication(bool Pause)
        {
            // Ignored while no window is open; Initialize does not pass the flag to a later
            // window.
            if (Editor != null) Editor.PauseBackgroundCommunication = Pause;
        }
    }
}
