/*
 * Runs the main window of a device parameter editor: a tree of live and offline devices with their
 * groups, docked list views showing a group's parameters or parameters dropped into custom views,
 * and oscilloscope graph windows. The constructor builds the UI and starts a one-second timer, but
 * Init must follow it, because Init hooks the interface events and most handlers read
 * ParaInterface. On each tick a BackgroundWorker samples the plotted entries in GraphParaList and
 * reads every parameter counted in ParameterList. ParameterReadDone notifications are marshalled
 * to the UI thread to refresh every open view. Tree and list clicks record SelectedDevice,
 * SelectedGroup and SelectedParameter, which the menu and toolbar handlers then act on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Threading;

using WeifenLuo.WinFormsUI.Docking;

using TALTEDEX.Parametereditor.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Interface.Forms;
using TALTEDEX.PlugIn;

using ZedGraph;

namespace TALTEDEX.Parametereditor
{
    public partial class Parametereditor : Form
    {
        /// <summary>
        /// Set only by Init, not by the constructor, so FormClosing, the menu handlers and the
        /// background reads all depend on Init having run first.
        /// </summary>
        TALTEDEXParaInterface ParaInterface;
        /// <summary>
        /// Devices opened from a file, created blank, or reported lost by the interface;
        /// ResetTreeView redraws them after the live devices, and the Remove button clears the
        /// list.
        /// </summary>
        List<Device> OfflineDevices = new List<Device>();
        /// <summary>
        /// One dock window per group, opened by double-clicking a group node or by restoring a
        /// desktop; DockParaListView_FormClosed takes a window out again.
        /// </summary>
        List<DockParaListView> ListViews = new List<DockParaListView>();
        /// <summary>
        /// Views filled by dragging parameters into them, kept apart from ListViews so that column
        /// changes and closing can treat both kinds but only these accept drops.
        /// </summary>
        List<DockParaListView> CustomViews = new List<DockParaListView>();
        /// <summary>
        /// Open graph windows; each one receives the sample time changes and the point lists pushed
        /// after every background run.
        /// </summary>
        List<Oscilloscope> GraphViews = new List<Oscilloscope>();
        /// <summary>
        /// Reference count per parameter of how many open views show it. The keys are the
        /// parameters read on each background run; counts rise when a group view opens or a
        /// parameter is dropped, fall when a view closes, and an entry is removed at zero.
        /// </summary>
        Dictionary<Parameter, int> ParameterList = new Dictionary<Parameter, int>();

        /// <summary>
        /// One-shot timer started by Init, so the first full read and tree build run on the UI
        /// thread after Init has returned.
        /// </summary>
        System.Windows.Forms.Timer InitialParameterLoadTimer = null;

        /// <summary>
        /// The device, group and parameter last chosen by clicks in the tree or a list; the menu,
        /// print, desktop and text-editing handlers work on these instead of asking again.
        /// </summary>
        Device SelectedDevice = null;
        Group SelectedGroup = null;
        Parameter SelectedParameter = null;
        /// <summary>
        /// Sub ID of the row right-clicked in a list, paired with SelectedParameter for the
        /// set-value and graph menu items.
        /// </summary>
        ushort SelectedSubID = 0;

        /// <summary>
        /// Balloon shown above an edit control when writing the entered value throws.
        /// </summary>
        ToolTip ToolTipError = null;
        /// <summary>
        /// Text writer bound to the event list at the bottom left; the field keeps it referenced
        /// for the form's lifetime.
        /// </summary>
        ListViewTextWriter ConsoleOut = null;

        /// <summary>
        /// Array snapshot of ParameterList's keys, rebuilt on every background run so the worker
        /// reads a fixed array rather than the dictionary.
        /// </summary>
        Parameter[] ParameterActiveTransferList = null;

        /// <summary>
        /// When a handler is attached here, the next LoadTick runs it on the UI thread instead of
        /// starting a background read, so a device reset never overlaps a poll.
        /// </summary>
        EventHandler InvokeDeviceReset = null;

        /// <summary>
        /// One entry per plotted parameter and sub ID, shared by all graph windows: the worker
        /// appends points and the completion handler hands the whole list to every graph.
        /// </summary>
        List<ParameterPointPairList> GraphParaList = new List<ParameterPointPairList>();

        /// <summary>
        /// While true, LoadTick keeps ticking but neither starts reads nor runs a pending device
        /// reset.
        /// </summary>
        public bool PauseBackgroundCommunication { get; set; }
        /// <summary>
        /// One-second UI timer that drives all background reading.
        /// </summary>
        System.Windows.Forms.Timer LoadTick;
        BackgroundWorker LoadValuesBackgroundWorker;

        /// <summary>
        /// Graph sampling runs on every SampleDivider-th tick. With SampleDivider 3 the counter
        /// goes 1 and 2 (return), then 3 resets it to 0 and samples, so one point per three ticks;
        /// with 1 every tick samples.
        /// </summary>
        int div_counter=0;
        int SampleDivider = 1;

        /// <summary>
        /// True only right after a left click on a group node whose ID is not 0xffff; every other
        /// click in the tree clears it, and the parameter scan restores it after its dialog.
        /// </summary>
        bool isGroupSelectedForTransfer = false;
        #region publics and initialisation
        public Parametereditor()
        {


            InitializeComponent();

            // Overrides the checked state set in the designer with the stored setting.
            if (Properties.Settings.Default.LoadAllParameterOnStartup) this.loadAllParametersOnStartupToolStripMenuItem.Checked = true;
            else this.loadAllParametersOnStartupToolStripMenuItem.Checked = false;


            SplitContainerMain.SuspendLayout();
            SplitContainerMain.Dock = DockStyle.Fill;
            SplitContainerMain.ResumeLayout(false);

            // Shows documents as docking windows inside DockPanelMain rather than as MDI children.
            DockPanelMain.DocumentStyle = DocumentStyle.DockingWindow;

            // Created before the first Console.WriteLine below, together with the event list it
            // writes to.
            ConsoleOut = new ListViewTextWriter(ListViewEvents);

            Console.WriteLine("Parametereditor started");

            this.openToolStripMenuItem.Image = this.ToolStripButton_Open.Image;
            this.saveToolStripMenuItem.Image = this.ToolStripButton_Save.Image;
            this.printToolStripMenuItem.Image = this.ToolStripButton_Print.Image;

            // Image order matters: index 0 is used for device nodes and index 1 for group nodes in
            // DeviceGruppenAnzeigen; InitListViewParameter builds lists in the same order.
            System.Windows.Forms.ImageList l = new ImageList();
            l.Images.Add(this.ToolStripButton_Open.Image);
            l.Images.Add(global::TALTEDEX.Parametereditor.Properties.Resources.Icon_Zahnrad);
            l.Images.Add(global::TALTEDEX.Parametereditor.Properties.Resources.Scope);
            TreeViewMain.ImageList = l;
            TreeViewMain.Dock = DockStyle.Fill;
            TreeViewMain.NodeMouseClick += new TreeNodeMouseClickEventHandler(TreeViewMain_NodeMouseClick);
            TreeViewMain.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeViewMain_NodeMouseDoubleClick);
            TreeViewMain.ShowNodeToolTips = true;
            TreeViewMain.DragOver += new DragEventHandler(TreeViewMain_DragOver);
            TreeViewMain.DragDrop += new DragEventHandler(TreeViewMain_DragDrop);
            TreeViewMain.AllowDrop = true;

            // Label editing is on for the whole tree, but BeforeLabelEdit cancels it for every
            // node that has a parent, so only device roots can be renamed.
            TreeViewMain.LabelEdit = true;
            TreeViewMain.AfterLabelEdit += new NodeLabelEditEventHandler(TreeViewMain_AfterLabelEdit);
            TreeViewMain.BeforeLabelEdit += new NodeLabelEditEventHandler(TreeViewMain_BeforeLabelEdit);



            // ListViews is still empty here, so views get this setup later through
            // AddGroupToListView and customViewToolStripMenuItem_Click.
            foreach (DockParaListView v in ListViews)
            {
                InitListViewParameter(v.ListViewParameter);
            }

            customViewToolStripMenuItem.Checked = Properties.Settings.Default.ViewCustomList;
            view_nameToolStripMenuItem.Checked = Properties.Settings.Default.ViewName;
            view_valueToolStripMenuItem.Checked = Properties.Settings.Default.ViewValue;
            view_descriptionToolStripMenuItem.Checked = Properties.Settings.Default.ViewDescription;
            view_dataTypeToolStripMenuItem.Checked = Properties.Settings.Default.ViewDataType;
            view_mnemonikToolStripMenuItem.Checked = Properties.Settings.Default.ViewMnemonik;
            view_userCommentToolStripMenuItem.Checked = Properties.Settings.Default.ViewUserComment;
            // All six column items share one handler, which tells them apart by comparing the
            // sender.
            view_nameToolStripMenuItem.Click += new EventHandler(ViewShowHeader_ToolStripMenuItem_Click);
            view_descriptionToolStripMenuItem.Click += new EventHandler(ViewShowHeader_ToolStripMenuItem_Click);
            view_valueToolStripMenuItem.Click += new EventHandler(ViewShowHeader_ToolStripMenuItem_Click);
            view_dataTypeToolStripMenuItem.Click += new EventHandler(ViewShowHeader_ToolStripMenuItem_Click);
            view_mnemonikToolStripMenuItem.Click += new EventHandler(ViewShowHeader_ToolStripMenuItem_Click);
            view_userCommentToolStripMenuItem.Click += new EventHandler(ViewShowHeader_ToolStripMenuItem_Click);

            toolTipPara.ToolTipIcon = ToolTipIcon.Info;
            toolTipPara.IsBalloon = true;

            this.FormClosing += new FormClosingEventHandler(Parametereditor_FormClosing);

            this.DoubleBuffered = true;

            // Both menus rebuild their dynamic sub-items each time they open, so they list the
            // graphs and devices present at that moment.
            contextMenuStripPara.Opening += new System.ComponentModel.CancelEventHandler(GraphWindowMenuStripPara_Opening);
            contextMenuStripGroup.Opening += new CancelEventHandler(contextMenuStripGroup_Opening);

            GraphParaList = new List<ParameterPointPairList>();

            // The worker is created here and replaced with a fresh one by LoadTick_Tick before
            // every run.
            InitLoadValuesBackgroundWorker();

            LoadTick = new System.Windows.Forms.Timer();
            LoadTick.Interval = 1000;
            LoadTick.Tick += new EventHandler(LoadTick_Tick);
            LoadTick.Start();
            ToolTipError = new ToolTip();
            this.ListViewEvents.SizeChanged += new EventHandler(ListViewEvents_SizeChanged);
            this.PauseBackgroundCommunication = false;
        }

        void ListViewEvents_SizeChanged(object sender, EventArgs e)
        {
            // Splits the event list between time and message at ten and ninety percent after
            // keeping 15 pixels free: a width of 315 gives w = 300, so 30 and 270 pixels.
            int w = this.ListViewEvents.Width-15;
            this.ListViewEvents.Columns[0].Width = w * 10 / 100;
            this.ListViewEvents.Columns[1].Width = w * 90 / 100;
        }

        /// <summary>
        /// Must be called once after construction. The read-done handler marshals with BeginInvoke
        /// and the device events check InvokeRequired, so the interface may raise them from any
        /// thread.
        /// </summary>
        public void Init(TALTEDEXParaInterface ParaI)
        {
            ParaInterface = ParaI;
            ParaInterface.ParameterReadDone += new EventHandler(this.ParaInterface_ParameterGelesen);
            ParaInterface.DeviceFound += new EventHandler(ParaInterface_DeviceFound);
            ParaInterface.DeviceLost += new EventHandler(ParaInterface_DeviceLost);


            InitialParameterLoadTimer = new System.Windows.Forms.Timer();
            InitialParameterLoadTimer.Interval = 100;
            InitialParameterLoadTimer.Tick += new EventHandler(InitialParameterLoadTimer_Tick);
            InitialParameterLoadTimer.Start();
        }

        void InitialParameterLoadTimer_Tick(object sender, EventArgs e)
        {
            // Stopped on the first tick, so the initial load happens once.
            InitialParameterLoadTimer.Stop();
            // A device that throws while reading or being added is logged and skipped; the others
            // are still loaded and shown.
            foreach (Device d in ParaInterface.Devices)
            {
                try
                {
                    if (Properties.Settings.Default.LoadAllParameterOnStartup)
                    {
                        d.ReadAllParameterValues(true);
                        Console.WriteLine("All Parameters of {0} updated", d);
                    }
                    DeviceGruppenAnzeigen(d);
                }
                catch { Console.WriteLine("Failed to load {0}", d); };
            }
        }

        /// <summary>
        /// Prepares a parameter list for use in a dock window: its own image list in the tree's
        /// order, the mouse and key handlers of this form, and the visible columns from the
        /// settings, with the ID column shown in all cases.
        /// </summary>
        void InitListViewParameter(ParameterListView v)
        {
            System.Windows.Forms.ImageList l = new ImageList();
            l.Images.Add(this.ToolStripButton_Open.Image);
            l.Images.Add(global::TALTEDEX.Parametereditor.Properties.Resources.Icon_Zahnrad);
            l.Images.Add(global::TALTEDEX.Parametereditor.Properties.Resources.Scope);
            v.SmallImageList = l;
            v.LargeImageList = l;
            v.RecalculateHeaderWidth();

            v.MouseDoubleClickParaID += new EventHandler(ParameterListView_MouseDoubleClickParaID);
            v.MouseDoubleClickValue += new EventHandler(ParameterListView_MouseDoubleClickValue);
            v.MouseRightClickValue += new EventHandler(ParameterListView_MouseRightClickValue);
            v.MouseRightClickParaID += new EventHandler(ListViewParameter_MouseRightClickParaID);
            v.MouseDownName += new EventHandler(ListViewParameter_MouseDownParaID);
            v.KeyDown += new KeyEventHandler(ListViewParameter_KeyDown);

            v.ShowParaID = true;
            v.ShowName = Properties.Settings.Default.ViewName;
            v.ShowValue = Properties.Settings.Default.ViewValue;
            v.ShowDescription = Properties.Settings.Default.ViewDescription;
            v.ShowDataType = Properties.Settings.Default.ViewDataType;
            v.ShowUserComment = Properties.Settings.Default.ViewUserComment;
        }

        /// <summary>
        /// Stores whether the window was maximized, detaches from the interface events (removing a
        /// new delegate to the same method detaches the one added in Init), stops the poll timer
        /// and clears ParameterList so no parameters are left to read.
        /// </summary>
        void Parametereditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.WindowState == FormWindowState.Maximized) Properties.Settings.Default.ParameterEditorMaximized = true;
            else Properties.Settings.Default.ParameterEditorMaximized = false;
            Properties.Settings.Default.Save();

            ParaInterface.ParameterReadDone -= new EventHandler(this.ParaInterface_ParameterGelesen);
            ParaInterface.DeviceFound -= new EventHandler(ParaInterface_DeviceFound);
            ParaInterface.DeviceLost -= new EventHandler(ParaInterface_DeviceLost);
            LoadTick.Stop();
            if (this.LoadValuesBackgroundWorker.WorkerSupportsCancellation) this.LoadValuesBackgroundWorker.CancelAsync();
            ParameterList.Clear();
        }
        #endregion
        #region Events
        /// <summary>
        /// Toggles expansion only on the top row (sub ID 0) of a multi-sub-ID parameter, or on a
        /// single-sub-ID parameter with more than one user comment; BeginUpdate and EndUpdate
        /// bracket the change so the list redraws once.
        /// </summary>
        void ParameterListView_MouseDoubleClickParaID(object sender, EventArgs e)
        {
            ParameterListView v = (ParameterListView)sender;
            v.BeginUpdate();

            ParameterListView.ParameterListViewItemClickEventArgs ce = (ParameterListView.ParameterListViewItemClickEventArgs)e;

            if (
                (ce.Info.Parameter.SubIDCount > 1 && ce.Info.ParameterSubID == 0)
                || (ce.Info.Parameter.SubIDCount == 1 && ce.Info.Parameter.AllUserComments != null && ce.Info.Parameter.AllUserComments.Count > 1)
              )
            {
                if (v.ParameterExpanded(ce.Info.Parameter)) v.CollapseParameter(ce.Info.Parameter);
                else v.ExpandParameter(ce.Info.Parameter);
            }

            v.EndUpdate();
       }


        /// <summary>
        /// A double click on a value opens the same inline editor as pressing Return.
        /// </summary>
        void ParameterListView_MouseDoubleClickValue(object sender, EventArgs e)
        {
            ParameterListView v = (ParameterListView)sender;

            ParameterListView_CreateCustomEditControl(v);
        }

        void ParameterListView_CustomControl_Leave(object sender, EventArgs e)
        {

            // Hides and clears the error balloon first, since it is anchored to the control that
            // is about to be removed.
            Control c = (Control)sender;

            ToolTipError.Hide((IWin32Window)c);
            ToolTipError.RemoveAll();
            ParameterListView v = (ParameterListView)c.Parent;

            // removed once the focus has moved on, else the focus is lost with the control
            v.BeginInvoke(new MethodInvoker(delegate { if (c.Parent == v) v.RemoveCustomControl(); }));
        }

        /// <summary>
        /// Escape moves focus back to the list, which raises Leave and so removes the editor.
        /// Return writes the text to the device, moves focus back, reads the parameter again and
        /// logs the value now on the device; the Return branch needs the editor to still sit on the
        /// list's custom sub-item.
        /// </summary>
        void ParameterListView_CustomControl_KeyDown(object sender, KeyEventArgs e)
        {
            Control c = (Control)sender;
            ParameterListView v = (ParameterListView)c.Parent;

            if (e.KeyData == Keys.Escape) v.Focus();
            if (e.KeyData == Keys.Return)
            {
                ParameterListView.ParameterListViewItemInfo t = (ParameterListView.ParameterListViewItemInfo)v.SubItemWithCustomControl.Tag;
                string s = ((Control)sender).Text;
                try
                {
                    // For a combo box with a selected entry, the device gets the entry's
                    // DeviceText rather than the shown text; typed text without a selection is
                    // written as is.
                    if (sender is ComboBox)
                    {
                        ComboBox cb = (ComboBox)sender;
                        if (cb.SelectedItem != null)
                        {
                            Wertersatztext w = (Wertersatztext)cb.SelectedItem;
                            s = w.DeviceText;
                        }
                    }
                    

                    // Any exception from the write or the read-back lands in the catch below,
                    // which leaves the editor open and focused so the value can be corrected.
                    t.Parameter.WriteToDevice(s, t.ParameterSubID);

                    v.Focus();
                    t.Parameter.ReadFromDevice();

                    Console.WriteLine("[{0}][{1}]{2}: changed to {3}",t.Parameter.ParameterID,t.ParameterSubID,t.Parameter.Name,t.Parameter.Values[t.ParameterSubID]);
                }
                catch
                {
                    try
                    {
                        ToolTipError.ToolTipTitle = t.Parameter.Name;
                        ToolTipError.UseAnimation = true;
                        ToolTipError.ShowAlways = true;
                        ToolTipError.IsBalloon = true;
                        // Shown 75 pixels above the editor; a failure to show the balloon is
                        // ignored.
                        ToolTipError.Show("Invalid value", c, 0, -75);
                    }
                    catch { }
                }
            }

        }

        /// <summary>
        /// Right clicks on parameters of FILE devices show no menu. Otherwise the min, max and
        /// default items show the parameter's limits or "-" where one is null, set value is
        /// disabled for write-protected parameters and the graph item for string types.
        /// </summary>
        void ParameterListView_MouseRightClickValue(object sender, EventArgs e)
        {
            ParameterListView v = (ParameterListView)sender;
            if ((v.SelectedParameter.Device.ConnectionType != Device.CommInterfaceType.FILE))
            {
                string min = (v.SelectedParameter.MinValue != null) ? v.SelectedParameter.MinValueStr : "-";
                string max = (v.SelectedParameter.MaxValue != null) ? v.SelectedParameter.MaxValueStr : "-";
                string def = (v.SelectedParameter.DefaultValue != null) ? v.SelectedParameter.DefaultValueStr : "-";

                minValueToolStripMenuItem.Text = "Min value (" + min + ")";
                maxValueToolStripMenuItem.Text = "Max value (" + max + ")";
                defaultValueToolStripMenuItem.Text = "Default value (" + def + ")";

                if (v.SelectedParameter.WriteProtected) this.setValueToolStripMenuItem.Enabled = false;
                else this.setValueToolStripMenuItem.Enabled = true;

                if (v.SelectedParameter.DataType == Parameter.DataTypes.STR || v.SelectedParameter.DataType == Parameter.DataTypes.STRING) ScopeStripMenuItem.Enabled = false;
                else ScopeStripMenuItem.Enabled = true;

                // Stored for the menu item handlers, which run after the menu closes and no longer
                // know the list.
                SelectedParameter = v.SelectedParameter;
                SelectedSubID = v.SelectedParameterSubId;
                contextMenuStripPara.Show(Control.MousePosition);                
            }
        }


        /// <summary>
        /// Starts a drag carrying the clicked ListViewItem; its Tag holds the parameter info read
        /// by the drop handlers of the tree and of custom views. DoDragDrop returns only when the
        /// drag ends.
        /// </summary>
        void ListViewParameter_MouseDownParaID(object sender, EventArgs e)
        {
            ParameterListView.ParameterListViewItemClickEventArgs ce = (ParameterListView.ParameterListViewItemClickEventArgs)e;
            
            

            ParameterListView v = (ParameterListView)sender;

            v.DoDragDrop(ce.Item, DragDropEffects.All);

        }

        void ListViewParameter_MouseRightClickParaID(object sender, EventArgs e)
        {
        }

        void ListViewParameter_CustomControl_Leave(object sender, EventArgs e)
        {
            ParameterListView v = (ParameterListView)sender;
            v.RemoveCustomControl();
        }

        /// <summary>
        /// With a selected parameter, Return opens the editor, Left and Right collapse or expand
        /// the parameter, and Escape removes the editor; without one the keys do nothing.
        /// </summary>
        void ListViewParameter_KeyDown(object sender, KeyEventArgs e)
        {
            ParameterListView v = (ParameterListView)sender;

            if (v.SelectedParameter == null) return;

            if (e.KeyData == Keys.Return) ParameterListView_CreateCustomEditControl(v);
            if (e.KeyData == Keys.Left) v.CollapseParameter(v.SelectedParameter);
            if (e.KeyData == Keys.Right) v.ExpandParameter(v.SelectedParameter);

            if (e.KeyData == Keys.Escape) v.RemoveCustomControl();
        }

        /// <summary>
        /// Opens an inline editor on the value column of the first selected row. Write-protected
        /// parameters get none; a multi-sub-ID parameter must be expanded, and a single-sub-ID
        /// parameter accepts only its row with sub ID 0.
        /// </summary>
        void ParameterListView_CreateCustomEditControl(ParameterListView view)
        {
            if (view.SelectedParameter == null) return;
            if (view.SelectedParameter.WriteProtected) return;
            if (view.SelectedParameter.SubIDCount > 1)
            {
                if (!view.ParameterExpanded(view.SelectedParameter)) return;
            }
            if (view.SelectedParameter.SubIDCount == 1)
            {
                if (view.SelectedParameterSubId != 0) return;
            }

            Control c;

            // Parameters with substitutional texts get a combo box of those texts, prefilled with
            // the raw value; others get a text box prefilled with the formatted value including
            // its unit.
            if (view.SelectedParameter.HasSubstitutionalTexts)
            {
                c = new ComboBox();
                c.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                ComboBox cb = (ComboBox)c;
                cb.Items.AddRange(view.SelectedParameter.AllSubstitutionalTexts.ToArray());
                // Scans the row's sub-items for the one tagged as the value column and places the
                // editor there.
                foreach (System.Windows.Forms.ListViewItem.ListViewSubItem sub in view.SelectedItems[0].SubItems)
                {
                    ParameterListView.ParameterListViewItemInfo tag = (ParameterListView.ParameterListViewItemInfo)sub.Tag;
                    if (tag.SubItemType == ParameterListView.ParameterListViewItemInfo.SubItemInfo.Value)
                    {
                        c.Text = tag.Parameter.RawValue(tag.ParameterSubID,true);
                        view.SetCustomControl(sub, c);
                    }
                }

            }

            else
            {
                c = new TextBox();
                foreach (System.Windows.Forms.ListViewItem.ListViewSubItem sub in view.SelectedItems[0].SubItems)
                {
                    ParameterListView.ParameterListViewItemInfo tag = (ParameterListView.ParameterListViewItemInfo)sub.Tag;
                    if (tag.SubItemType == ParameterListView.ParameterListViewItemInfo.SubItemInfo.Value)
                    {
                        c.Text = tag.Parameter.ValueFormat(tag.ParameterSubID, tag.Parameter.Unit, true);
                        view.SetCustomControl(sub, c);
                    }
                }

            }

            // Handlers are attached after placement; focusing the control is what lets a later
            // Leave remove it.
            c.KeyDown += new KeyEventHandler(ParameterListView_CustomControl_KeyDown);
            c.Leave += new EventHandler(ParameterListView_CustomControl_Leave);
            c.Focus();
        }

        /// <summary>
        /// Raises the dropped parameter's reference count so the background reads include it, then
        /// shows it in the target custom view.
        /// </summary>
        void ListViewUser_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                object o = e.Data.GetData(typeof(ListViewItem));
                ListViewItem dragnode = (ListViewItem)o;
                if (dragnode != null)
                {
                    ParameterListView.ParameterListViewItemInfo pi = (ParameterListView.ParameterListViewItemInfo)dragnode.Tag;
                    if (pi != null)
                    {
                        int t;
                        if (ParameterList.TryGetValue(pi.Parameter, out t))
                        {
                            ParameterList[pi.Parameter] = t + 1;
                        }
                        else ParameterList[pi.Parameter] = 1;

                        ParameterListView ListViewUser = (ParameterListView)sender;
                        if (ListViewUser != null)
                        {
                            ListViewUser.ParameterAnzeigen(pi.Parameter);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Accepts a drop only when the dragged parameter belongs to the same device as the custom
        /// view; the view's parent is the DockParaListView holding that device.
        /// </summary>
        void ListViewUser_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                object o = e.Data.GetData(typeof(ListViewItem));
                ListViewItem dragnode = (ListViewItem)o;

                ParameterListView view = (ParameterListView)sender;

                DockParaListView daddy = (DockParaListView)view.Parent;

                ParameterListView.ParameterListViewItemInfo pi = (ParameterListView.ParameterListViewItemInfo)dragnode.Tag;

                if (pi.Parameter.Device == daddy.Device) e.Effect = DragDropEffects.Copy;
                else e.Effect = DragDropEffects.None;
            }
            else e.Effect = DragDropEffects.None;
        }

        #endregion
        #region TreeView Handling
        /// <summary>
        /// Signature used to post event handlers back to the UI thread with BeginInvoke.
        /// </summary>
        private delegate void EventHandlerInvokeDelegate(object sender, EventArgs arg);
        void ParaInterface_DeviceFound(object sender, EventArgs e)
        {
            // Raised by the interface possibly off the UI thread; the handler posts itself to the
            // UI thread and does its work there.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EventHandlerInvokeDelegate(ParaInterface_DeviceFound), new object[] { sender, e });
                return;
            }

            DeviceEventArg de = (DeviceEventArg)e;
            Console.WriteLine("New Device found");

            // A device not yet initialized is initialized here; if that fails it is logged and
            // gets no tree node.
            if (!de.Device.isInitialized)
            {
                if (!de.Device.DeviceInitialize(true,false))
                {
                    Console.WriteLine("Error while initialising device");
                    return;
                }

                
            }

            // Reads every value before the node is added, then appends the device to the tree
            // without rebuilding the other nodes.
            de.Device.ReadAllParameterValues(true);
            Console.WriteLine("All Parameters of {0} updated",de.Device);

            DeviceGruppenAnzeigen(de.Device);          
            
        }

        private delegate void ParaInterface_DeviceLost_Delegate(object sender, EventArgs arg);
        void ParaInterface_DeviceLost(object sender, EventArgs e)
        {
            // Off the UI thread the lost device is added to OfflineDevices and the handler is
            // re-posted; the UI-thread run only rebuilds the tree. Raised directly on the UI
            // thread, the device is not added to OfflineDevices.
            ParaInterface_DeviceLost_Delegate i = new ParaInterface_DeviceLost_Delegate(ParaInterface_DeviceLost);
            if (this.InvokeRequired)
            {
                DeviceEventArg de = (DeviceEventArg)e;
                OfflineDevices.Add(de.Device);
                this.BeginInvoke(i, new object[] { sender, e });
            }
            else
            {
                ResetTreeView();
            }
        }

        void TreeViewMain_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (e.Node.Parent != null)
                e.CancelEdit = true;
        }


        /// <summary>
        /// A new device label becomes the device's UserName. The edit is cancelled so the node does
        /// not keep the typed text, and the tree is rebuilt afterwards through a posted call rather
        /// than inside the label-edit event; e.Label is null when the edit was cancelled.
        /// </summary>
        void TreeViewMain_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeNodeInfo ni = (TreeNodeInfo)e.Node.Tag;


            if (e.Node.Parent == null && e.Label != null)
            {
                ni.Device.UserName = e.Label;
                e.CancelEdit = true;

                this.BeginInvoke(new Parametereditor.InvokeDelegate(ResetTreeView));

            }
            else
                e.CancelEdit = true;
        }

        delegate void InvokeDelegate();

        /// <summary>
        /// Linear search by group ID; with duplicate IDs the last match wins, and the result is
        /// null when none matches.
        /// </summary>
        Group GruppeAusListeSuchen(List<Group> Liste, ushort GruppenId)
        {
            Group r = null;

            foreach (Group b in Liste)
                if (b.GroupID == GruppenId) r = b;

            return r;
        }
        /// <summary>
        /// Copies a parameter dragged from a list into an offline (FILE) device. Any node of that
        /// device can be the target, since only its Device is used.
        /// </summary>
        void TreeViewMain_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(ListViewItem)))
            {
                object o = e.Data.GetData(typeof(ListViewItem));
                ListViewItem dragnode = (ListViewItem)o;
                if (dragnode == null) return;

                Point targetPoint = TreeViewMain.PointToClient(Control.MousePosition);
                TreeNode targetNode = TreeViewMain.HitTest(targetPoint).Node;
                if (targetNode == null) return;

                TreeNodeInfo ni = targetNode.Tag as TreeNodeInfo;
                ParameterListView.ParameterListViewItemInfo pi = (ParameterListView.ParameterListViewItemInfo)dragnode.Tag;

                if (ni.Device.ConnectionType != TALTEDEX.Interface.Device.CommInterfaceType.FILE) return;

                // Parameter-Daten aus altem ins neue Device kopieren
                Parameter p = pi.Parameter.CopyParameterToDevice(ni.Device);
                // The copy replaces any parameter with the same ID in the target device.
                ni.Device.Parameters[pi.Parameter.ParameterID] = p;

                bool done = false;
                foreach (Group g in ni.Device.Groups)
                {
                    if (g.GroupID == pi.Parameter.GroupID)
                    {
                        done = true;
                        g.Parameters[p.ParameterID] = p;
                    }
                }

                // No group with the source's group ID exists in the target, so a copy of the
                // source group is created and its missing ancestors follow. Example: source group
                // 5 has parent 3, whose parent is 0: group 5 is copied, then group 3 is added if
                // absent and the walk stops because 3's parent is 0.
                if (!done)
                {
                    Group g;
                     g = GruppeAusListeSuchen(pi.Parameter.Device.Groups, pi.Parameter.GroupID);
                    if (g != null)
                    {
                        Group ng = new Group(ni.Device, g.GroupID, g.Name);
                        ng.ParentGroupID = g.ParentGroupID;
                        ng.Parameters[p.ParameterID] = p;
                        ni.Device.Groups.Add(ng);
                    }

                    while (g !=null && g.ParentGroupID != 0)
                    {
                         g = GruppeAusListeSuchen(pi.Parameter.Device.Groups, g.ParentGroupID);
                        if (g != null && GruppeAusListeSuchen(ni.Device.Groups, g.GroupID) == null)
                        {
                            Group ng = new Group(ni.Device, g.GroupID, g.Name);
                            ng.ParentGroupID = g.ParentGroupID;
                            ni.Device.Groups.Add(ng);
                        }
                    }
                }
                // The whole tree is rebuilt so new groups appear in their places.
                ResetTreeView();
            }
        }

        /// <summary>
        /// Selects the node under the mouse as drop feedback; only nodes of FILE devices accept a
        /// dragged list item, as a move.
        /// </summary>
        void TreeViewMain_DragOver(object sender, DragEventArgs e)
        {
            Point targetPoint = TreeViewMain.PointToClient(Control.MousePosition);
            TreeNode targetNode = TreeViewMain.HitTest(targetPoint).Node;
            if (targetNode != null)
            {
                TreeViewMain.SelectedNode = targetNode;

                if (e.Data.GetDataPresent(typeof(ListViewItem)))
                {
                    TreeNodeInfo ni = targetNode.Tag as TreeNodeInfo;
                    if (ni.Device.ConnectionType == TALTEDEX.Interface.Device.CommInterfaceType.FILE)
                    {
                        e.Effect = DragDropEffects.Move;
                        return;
                    }
                }
            }

            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// A left click on a group updates the selection (and does nothing if it is already
        /// selected) and shows the device with its parameter count, e.g. "Description (42
        /// Parameters)". Group IDs other than 0xffff set isGroupSelectedForTransfer and return
        /// before the reset at the end.
        /// </summary>
        void TreeViewMain_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode tn = e.Node;
                if (tn != null)
                {
                    if (tn.Tag != null)
                    {
                        TreeNodeInfo Info = (TreeNodeInfo)tn.Tag;
                        if (Info.Group != null)
                        {
                            if (Info.Device == SelectedDevice
                                && Info.Group == SelectedGroup) return;

                            SelectedDevice = Info.Device;
                            SelectedGroup = Info.Group;
                            toolStripButtonSelectedDevice.Text = Info.Device.Description + " (" + Info.Device.Parameters.Count.ToString() + " Parameters)";

                            if(Info.Group.GroupID != 0xffff)
                            {
                                isGroupSelectedForTransfer = true;
                                return;
                            }
                        }
                        else
                        {
                            // A device node changes only SelectedDevice; SelectedGroup keeps its
                            // previous value.
                            SelectedDevice = Info.Device;
                            toolStripButtonSelectedDevice.Text = SelectedDevice.Description + " (" + SelectedDevice.Parameters.Count.ToString() + " Parameters)";
                        }
                    }
                }
            }

            // A right click selects the node's device and group (null for a device node) and opens
            // the group menu at the mouse.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode tn = e.Node;
                if (tn != null && tn.Tag != null)
                {
                    TreeNodeInfo Info = (TreeNodeInfo)tn.Tag;
                    SelectedDevice = Info.Device;
                    SelectedGroup = Info.Group;
                    toolStripButtonSelectedDevice.Text = Info.Device.Description + " (" + Info.Device.Parameters.Count.ToString() + " Parameters)";

                    contextMenuStripGroup.Show(Control.MousePosition);
                }
            }
            isGroupSelectedForTransfer = false;
        }

        void TreeViewMain_MouseDown(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Uses the tree's SelectedNode, set by the click that precedes the double click. An
        /// existing view for the group is brought forward; otherwise a new one is opened. Device
        /// nodes open nothing.
        /// </summary>
        void TreeViewMain_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode tn = this.TreeViewMain.SelectedNode;
                if (tn != null)
                {
                    if (tn.Tag != null)
                    {
                        TreeNodeInfo Info = (TreeNodeInfo)tn.Tag;
                        if (Info.Group != null)
                        {
                            foreach (DockParaListView lv in ListViews)
                            {
                                if (lv.Group == Info.Group)
                                {
                                    lv.Activate();
                                    return;
                                }
                            }

                            AddGroupToListView(Info);



                        }
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilds the write-to-device submenu from the live devices, leaving out SelectedDevice;
        /// clearing also drops the submenu's designer entries.
        /// </summary>
        void contextMenuStripGroup_Opening(object sender, CancelEventArgs e)
        {
            writeToDeviceToolStripMenuItem.DropDownItems.Clear();
            foreach (Device d in ParaInterface.Devices)
            {
                if (d == SelectedDevice) continue;

                ToolStripMenuItem t = new ToolStripMenuItem();
                t.Text = d.Description;
                t.Tag = d;
                t.Click += new EventHandler(WriteToDevice_Click);
                writeToDeviceToolStripMenuItem.DropDownItems.Add(t);
            }
        }

        /// <summary>
        /// Copies values from SelectedGroup, or from the whole SelectedDevice when no group is
        /// selected, into the device stored in the clicked item's Tag, matching parameters by ID.
        /// </summary>
        void WriteToDevice_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem i = sender as ToolStripMenuItem;
            Device d = (Device)i.Tag;

            int written = 0;
            if (i != null)
            {
                System.Collections.Generic.List<Parameter> paras = new System.Collections.Generic.List<Parameter>();
                if (SelectedGroup != null) paras.AddRange(SelectedGroup.Parameters.Values); 
                else paras.AddRange(SelectedDevice.Parameters.Values);

                foreach (Parameter para in paras)
                {
                    Parameter v;
                    if (d.Parameters.TryGetValue(para.ParameterID, out v))
                    {
                        // The target parameter's access modes must share at least one bit with the
                        // mask 170; then the source values are written unless they are null or
                        // contain a null entry.
                        if (((int)v.AccessModes & 170) != 0)
                        {
                            
                            if (para.Values == null)
                            {
                                continue;
                             }

                            bool containsNull = false;
                            foreach (string s in para.Values)
                            {
                                if (s == null) containsNull = true;
                            }
                            if (containsNull)
                            {
                                continue;
                             }

                           
                            v.WriteToDevice(para.Values);
                            // Counts write calls, not confirmed writes.
                            written++;
                        }
                    }
                }

                Console.WriteLine( written.ToString()+" Parameters written");
            }
        }


        /// <summary>
        /// Reads a parameter file into a temporary device and writes each of its parameters into
        /// the parameter with the same ID in SelectedGroup, or in SelectedDevice when no group is
        /// selected.
        /// </summary>
        void loadFromFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem i = sender as ToolStripMenuItem;
            Device d = (Device)i.Tag;

            int written = 0;
            int wrongtype = 0;

            OpenFileDialog o = new OpenFileDialog();
            DialogResult result = o.ShowDialog();

            if (result == DialogResult.OK)
            {
                Device fd = Device.ReadFromFile(o.FileName);

                if (fd != null && SelectedDevice != null)
                {
                    foreach (Parameter fp in fd.Parameters.Values)
                    {

                        Parameter p;
                        Dictionary<ushort, Parameter> Paras;

                        if (SelectedGroup != null) Paras = SelectedGroup.Parameters;
                        else Paras = SelectedDevice.Parameters;

                        // Parameter ID 900 is logged and passed through RawValue(0, false) before
                        // it is matched.
                        if (fp.ParameterID == 900)
                        {
                            Console.WriteLine("DHCP");
                            fp.RawValue((ushort)0, false);
                        }

                        if (Paras.TryGetValue(fp.ParameterID, out p))
                        {

                            // Here the mask 170 is tested on the file's access modes, and the data
                            // types must match; mismatches are counted and logged. written counts
                            // attempts, including writes that return false.
                            if (((int)fp.AccessModes & 170) != 0)
                            {
                                if (p.DataType == fp.DataType)
                                {
                                    written++;
                                    if (!p.WriteToDevice(fp.Values)) Console.WriteLine("Failed to write Parameter P[{0}] {1}", fp.ParameterID, fp.Name);
                                }
                                else
                                {
                                    wrongtype++;
                                    Console.WriteLine("Data type mismatch [" + p.ParameterID.ToString() + "]" + p.Name);

                                }
                            }
                        }
                    }

                    Console.WriteLine(written.ToString() + " Parameters written");
                }
            }
        }


        /// <summary>
        /// Reads all values from SelectedDevice before saving, so the file holds what the device
        /// reports at that moment; the suggested name gets an .xml extension.
        /// </summary>
        void writeToFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog d = new SaveFileDialog();
            d.FileName = SelectedDevice.FileNameSuggestion + ".xml";

            if (d.ShowDialog() == DialogResult.OK)
            {
                SelectedDevice.ReadAllParameterValues(true);
                SelectedDevice.WriteToFile(d.FileName);
            }
        }

        /// <summary>
        /// Opens a dock window for a group. The title uses the device's UserName unless that is
        /// "-": group "Motor" on device "X" with UserName "-" becomes Motor on "X". Each of the
        /// group's parameters has its reference count raised so it is read in the background, and
        /// the view is returned for deserialize_dock.
        /// </summary>
        DockParaListView AddGroupToListView(TreeNodeInfo ni)
        {
            DockParaListView DockParaView = new DockParaListView();

            string name = ni.Group.Name + " on \"" + ni.Device.Name + "\"";
            if (ni.Device.UserName != "-") name = ni.Group.Name + " on \"" + ni.Device.UserName + "\"";
            DockParaView.Name = name;
            DockParaView.Text = name;
            DockParaView.TabText = name;

            DockParaView.Group = ni.Group;
            DockParaView.Device = ni.Device;

            InitListViewParameter(DockParaView.ListViewParameter);
            // Group views take no dropped parameters; only custom views do.
            DockParaView.ListViewParameter.AcceptParameterDrop = false;

            DockParaView.Show(DockPanelMain);


            DockParaView.FormClosed += new FormClosedEventHandler(DockParaListView_FormClosed);

            ListViews.Add(DockParaView);
            GruppenParameterAnzeigen(DockParaView.ListViewParameter, DockParaView.Group);

            foreach (Parameter p in DockParaView.Group.Parameters.Values)
            {
                int t;
                if (ParameterList.TryGetValue(p, out t))
                {
                    ParameterList[p] = t + 1;
                }
                else ParameterList[p] = 1;
            }

            return DockParaView;
        }

        Oscilloscope AddGraphToView()
        {
            Oscilloscope ov = new Oscilloscope(ParaInterface);
            GraphViews.Add(ov);

            // The number is the count after adding, so with two graphs open the new one is "Graph
            // 3".
            ov.Name = "Graph " + GraphViews.Count;
            ov.Text = "Graph " + GraphViews.Count;
            ov.TabText = "Graph " + GraphViews.Count;

            ov.FormClosed += new FormClosedEventHandler(OscilloscopeView_FormClosed);
            ov.Disposed += new EventHandler(view_Disposed);
            ov.Show(DockPanelMain);
            ov.DockChanged += new EventHandler(view_DockChanged);

            // A sample time change in any graph is passed to all of them through
            // view_OscilloscopeSampleTimeChangedEvent.
            ov.OscilloscopeSampleTimeChangedEvent += new EventHandler(view_OscilloscopeSampleTimeChangedEvent);

            return ov;
        }

        /// <summary>
        /// Passes the new sample time to every graph, the sender included, and uses it as the tick
        /// divisor for sampling: a value of 5 samples on every fifth one-second tick.
        /// </summary>
        void view_OscilloscopeSampleTimeChangedEvent(object sender, EventArgs e)
        {
            Oscilloscope.SampleTimeEventArgs sampleEvent = (Oscilloscope.SampleTimeEventArgs)e;
            foreach (Oscilloscope o in GraphViews)
            {
                o.SampleTimeChanged(sampleEvent.SampleTime);
            }

            SampleDivider = sampleEvent.SampleTime.SampleTime;
        }

        void view_DockChanged(object sender, EventArgs e)
        {

        }

        void view_Disposed(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only the window is forgotten; its entries in GraphParaList stay and are still sampled.
        /// </summary>
        void OscilloscopeView_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (GraphViews.Contains(sender as Oscilloscope))
            {
                GraphViews.Remove(sender as Oscilloscope);
            }
        }



        /// <summary>
        /// Appends " (n)" until no root node has the same text, rescanning from the start after
        /// each change. With "Dev" and "Dev (1)" present, "Dev" becomes "Dev (2)".
        /// </summary>
        string DeviceGenerateIndividualName(string name)
        {
            bool done = false;
            string rname = name;
            int i = 0;

            do
            {
                done = false;
                foreach (TreeNode tn in this.TreeViewMain.Nodes)
                {
                    if (tn.Text == rname)
                    {
                        i++;
                        rname = name + " (" + i.ToString() + ")";
                        done = true;
                    }

                }
            } while (done);


            return rname;
        }

        /// <summary>
        /// Places a group node under its parent and reports whether it did. Under a device node,
        /// groups with parent ID 0 attach directly and others are searched for in its children;
        /// under a group node the group attaches when the parent ID matches, else the search goes
        /// deeper. False means the parent is not in the tree yet.
        /// </summary>
        bool AddGroupNode(TreeNode ThisNode, TreeNode ParentNode)
        {
            TreeNodeInfo ParentInfo = (TreeNodeInfo)ParentNode.Tag;
            TreeNodeInfo ThisInfo = (TreeNodeInfo)ThisNode.Tag;

            if (ParentInfo.Device != null)
            {
                if (ThisInfo.Group.ParentGroupID == 0)
                {
                    ParentNode.Nodes.Add(ThisNode);
                    return true;
                }
                else
                {
                    foreach (TreeNode t in ParentNode.Nodes)
                    {
                        if (AddGroupNode(ThisNode, t)) return true;
                    }
                }
            }

            if (ParentInfo.Group != null)
            {
                if (ThisInfo.Group.ParentGroupID == ParentInfo.Group.GroupID)
                {
                    ParentNode.Nodes.Add(ThisNode);
                    return true;
                }
                else
                {
                    foreach (TreeNode t in ParentNode.Nodes)
                    {
                        if (AddGroupNode(ThisNode, t)) return true;
                    }
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds one device node with its groups nested by parent ID and adds it to the tree. The
        /// name is the unique description, or "Name (UserName)" when a user name is set.
        /// </summary>
        public void DeviceGruppenAnzeigen(Device dev)
        {
            string rname = DeviceGenerateIndividualName(dev.Description);
            if (dev.UserName != "-") rname = dev.Name + " (" + dev.UserName + ")";
            System.Windows.Forms.TreeNode dtn = new System.Windows.Forms.TreeNode(rname);

            TreeNodeInfo di = new TreeNodeInfo(dev, null);
            dtn.Tag = di;
            dtn.ImageIndex = 0;

            List<TreeNode> tnl = new List<TreeNode>();

            foreach (Group Gru in dev.Groups)
            {
                TreeNode tn = new System.Windows.Forms.TreeNode(Gru.Name);
                tn.ToolTipText = Gru.Details;
                tn.Tag = new TreeNodeInfo(dev, Gru);
                tn.ImageIndex = 1;
                tn.SelectedImageIndex = 1;
                tn.ContextMenuStrip = contextMenuStripGroup;
                tnl.Add(tn);
            }
            int count = 0;
            // Each pass places at most one group, the first whose parent is already in the tree;
            // the break is needed because the list is changed while it is enumerated. Groups whose
            // parent never appears are left out once the pass counter passes 1000, which also
            // bounds how many groups can be placed to 1001.
            do
            {
                foreach (TreeNode tn in tnl)
                {
                    if (AddGroupNode(tn, dtn))
                    {
                        tnl.Remove(tn);
                        break;
                    }
                }
                count++;
                if (count > 1000)
                {
                    break;
                }
            }
            while (tnl.Count > 0);

            TreeViewMain.Nodes.Add(dtn);
        }

        /// <summary>
        /// Copies the group's parameters into an array, shows them and sorts the list in descending
        /// order; a null group leaves the view as it is.
        /// </summary>
        public void GruppenParameterAnzeigen(ParameterListView view, Group g)
        {
            if (g == null) return;

            Parameter[] Pl = new Parameter[g.Parameters.Count];

            int i=0;
            foreach (Parameter p in g.Parameters.Values) Pl[i++] = p;

            view.ParameterListeAnzeigen(Pl);
            view.Sorting = SortOrder.Descending;
            view.Sort();
        }
        #endregion
        #region MenuClickEvents

        /// <summary>
        /// Rebuilds the tree from scratch with live devices first, then offline ones, so expansion
        /// state is lost. Group views of devices with a user name are then retitled to show it.
        /// </summary>
        void ResetTreeView()
        {
            
            TreeViewMain.Nodes.Clear();

            foreach(Device d in ParaInterface.Devices)
            {
                DeviceGruppenAnzeigen(d);
            }

            foreach (Device d in this.OfflineDevices)
            {
                DeviceGruppenAnzeigen(d);
            }

            foreach(DockParaListView v in this.ListViews)
            {
                if (v.Device.UserName != "-")
                {
                    string name = v.Group.Name + " on \"" + v.Device.Name + "\"";
                    if (v.Device.UserName != "-") name = v.Group.Name + " on \"" + v.Device.UserName + "\"";
                    v.Name = name;
                    v.Text = name;
                    v.TabText = name;
                }
            }


        }

        /// <summary>
        /// Rebuilds the graph submenu as New Window followed by one item per open graph, with the
        /// graph kept in the item's Tag for AddToGraphToolStripMenuItem_Click.
        /// </summary>
        void GraphWindowMenuStripPara_Opening(object sender, CancelEventArgs e)
        {
            ScopeStripMenuItem.DropDownItems.Clear();
            ScopeStripMenuItem.DropDownItems.Add(newWindowToolStripMenuItem);

            foreach (Oscilloscope w in GraphViews)
            {
                ToolStripMenuItem t = new ToolStripMenuItem();
                t.Text = w.Text;
                t.Tag = w;

                t.Click += new EventHandler(AddToGraphToolStripMenuItem_Click);
                ScopeStripMenuItem.DropDownItems.Add(t);
            }
        }

        void blankDeviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Device d = new Device();
            OfflineDevices.Add(d);
            DeviceGruppenAnzeigen(d);
        }

        /// <summary>
        /// On OK the new group is appended to SelectedDevice and the tree rebuilt so it appears in
        /// place.
        /// </summary>
        void addGroupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AddGroup d = new AddGroup(SelectedDevice);
            if (d.ShowDialog() == DialogResult.OK)
            {
                SelectedDevice.Groups.Add(d.Group);
                ResetTreeView();
            }
        }

        void addParameterToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Only live devices are offered. With none an info box appears; with more than one a
        /// selector asks, and cancelling it ends the save; with one it is used directly. Values are
        /// read fresh before the file is written.
        /// </summary>
        void toolStripButton_Save_Click(object sender, EventArgs e)
        {
            Device dSave = null;

            if(ParaInterface.Devices.Count == 0)
            {
                InfoBox.Show("Save File", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);

            }
            else
            {
                if (ParaInterface.Devices.Count > 1)
                {
                    DeviceSelector ds = new DeviceSelector(ParaInterface);

                    if (ds.ShowDialog() == DialogResult.OK)
                    {
                        dSave = ds.SelectedDevice;
                    }
                    else return;
                }
                else dSave = ParaInterface.Devices[0];

                SaveFileDialog d = new SaveFileDialog();

                if (dSave != null)
                {
                    d.FileName = dSave.FileNameSuggestion + ".xml";
                    DialogResult r = d.ShowDialog();

                    if (r == DialogResult.OK)
                    {
                        dSave.ReadAllParameterValues(true);
                        dSave.WriteToFile(d.FileName);
                    }
                }
                else InfoBox.Show("Save File", "No device selected.", "Cannot save data.", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
            }
        }

        /// <summary>
        /// Same device choice as saving, but without a suggested file name, and the data goes
        /// through ExportToFile.
        /// </summary>
        void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Device dSave = null;

            if (ParaInterface.Devices.Count == 0)
            {
                InfoBox.Show("Save File", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);

            }
            else
            {
                if (ParaInterface.Devices.Count > 1)
                {
                    DeviceSelector ds = new DeviceSelector(ParaInterface);

                    if (ds.ShowDialog() == DialogResult.OK)
                    {
                        dSave = ds.SelectedDevice;
                    }
                    else return;
                }
                else dSave = ParaInterface.Devices[0];

                SaveFileDialog d = new SaveFileDialog();

                if (dSave != null)
                {
                    DialogResult r = d.ShowDialog();

                    if (r == DialogResult.OK)
                    {
                        dSave.ReadAllParameterValues(true);
                        dSave.ExportToFile(d.FileName);
                    }
                }
                else InfoBox.Show("Save file", "No device selected.", "Cannot export data.", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
            }

        }
        /// <summary>
        /// The file becomes an offline device and gets its tree node at once; a file that
        /// ReadFromFile returns as null is ignored.
        /// </summary>
        void toolStripButton_Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog d = new OpenFileDialog();

            DialogResult r = d.ShowDialog();

            if (r == DialogResult.OK)
            {
                Device dOpen = TALTEDEX.Interface.Device.ReadFromFile(d.FileName);
                if (dOpen != null)
                {
                    OfflineDevices.Add(dOpen);
                    DeviceGruppenAnzeigen(dOpen);
                }
            }
        }

        /// <summary>
        /// Closing a view raises FormClosed, which removes it from ListViews, so the index is
        /// advanced only for views that stay. Custom views are not closed here.
        /// </summary>
        void toolStripButton_Remove_Click(object sender, EventArgs e)
        {
            int i = 0;

            while (i < ListViews.Count)
            {
                DockParaListView c = ListViews[i];
                if (c.Device.ConnectionType == Device.CommInterfaceType.FILE) c.Close();

                else i++;
            }
            OfflineDevices.Clear();

            ResetTreeView();
        }


        /// <summary>
        /// Device choice as for saving, but offline devices are refused, and the device needs
        /// parameter ID 4. Writing "1" to sub ID 0 starts the operation; up to 20 reads 100 ms
        /// apart wait for the value "0", about two seconds during which the UI thread is blocked.
        /// </summary>
        void toolStripButton_MemCmd_Click(object sender, EventArgs e)
        {
            Device ToSave = null;

            if (ParaInterface.Devices.Count == 0)
            {
                InfoBox.Show("Save settings non volatile", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
            }
            else
            {
                if (ParaInterface.Devices.Count > 1)
                {
                    DeviceSelector ds = new DeviceSelector(ParaInterface);

                    if (ds.ShowDialog() == DialogResult.OK)
                    {
                        ToSave = ds.SelectedDevice;
                    }
                    else return;
                }
                else ToSave = ParaInterface.Devices[0];

                if (ToSave.ConnectionType == Device.CommInterfaceType.FILE)
                {
                    InfoBox.Show("Save settings non volatile", "This feature is not supported", "on offline Devices", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                }
                else
                {
                    Parameter pCmdReg;
                    if (ToSave.Parameters.TryGetValue(4, out pCmdReg))
                    {
                        Console.WriteLine(ToSave.Name);
                        Console.WriteLine("Saving settings non volatile");

                        if (pCmdReg.WriteToDevice("1", 0))
                        {
                            for (int i = 0; i < 20; i++)
                            {
                        pCmdReg.ReadFromDevice();
                                if (pCmdReg.Values[0] == "0")
                                {
                                    InfoBox.Show("Save settings non volatile", "Settings saved", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Information);
                                    Console.WriteLine("Settings successfully saved");
                                    return;
                                }
                                Thread.Sleep(100);
                            }
                            // Reached after 20 reads without "0"; a write that returns false ends
                            // the method with no message.
                            Console.WriteLine("Failed to save settings");

                            
                        }
                    }
                    else
                    {
                        InfoBox.Show("Save settings non volatile", "This feature is not supported", "by the selected Device", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                    }
                }
            }
        }

        /// <summary>
        /// Same device choice and parameter ID 4 requirement as the save command, with a
        /// confirmation first. The two values are written to sub ID 0 in this order, and neither
        /// result is checked before the info box.
        /// </summary>
        void toolStripButton_ResetFlash_Click(object sender, EventArgs e)
        {
            Device ToReset = null;

            if (ParaInterface.Devices.Count == 0)
            {
                InfoBox.Show("Restore factory settings", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
            }
            else
            {
                if (ParaInterface.Devices.Count > 1)
                {
                    DeviceSelector ds = new DeviceSelector(ParaInterface);

                    if (ds.ShowDialog() == DialogResult.OK)
                    {
                        ToReset = ds.SelectedDevice;
                    }
                    else return;
                }
                else ToReset = ParaInterface.Devices[0];

                if (ToReset.ConnectionType == Device.CommInterfaceType.FILE)
                {
                    InfoBox.Show("Restore factory settings", "This feature is not supported", "on offline devices", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                }
                else
                {
                    Parameter p;
                    if (ToReset.Parameters.TryGetValue(4, out p))
                    {
                        if (InfoBox.Show("Restore factory settings", "All current settings will be lost", "Are you sure?", string.Empty, InfoBox.InfoBoxButtons.OKCancel, InfoBox.InfoBoxIcons.Exclamation) == DialogResult.OK)
                        {
                            p.WriteToDevice((UInt32)(0x55AA),0);
                            p.WriteToDevice((UInt32)(0xAA55),0);

                            InfoBox.Show("Restore factory settings", "All settings have been restored.", "Please restart the device", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Information);
                            
                        }
                    }
                    else
                    {
                        InfoBox.Show("Restore factory settings", "This feature is not supported", "by the selected device", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                    }
                }
            }
        }

        /// <summary>
        /// Prints SelectedDevice, not a device chosen in a selector, after reading all its values.
        /// </summary>
        void ToolStripButton_Print_Click(object sender, EventArgs e)
        {
            if (SelectedDevice == null)
            {
                InfoBox.Show("Print", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                return;
            }

            PrintDialog pd = new PrintDialog();

            if (pd.ShowDialog() == DialogResult.OK)
            {
                Device dPrint = SelectedDevice;
                dPrint.ReadAllParameterValues(true);

                // one line per parameter and sub id: ID, name, value with unit
                List<string[]> lines = new List<string[]>();
                lines.Add(new string[] { dPrint.ToString(), string.Empty, string.Empty });
                List<ushort> ids = new List<ushort>(dPrint.Parameters.Keys);
                ids.Sort();
                foreach (ushort id in ids)
                {
                    Parameter p = dPrint.Parameters[id];
                    for (ushort i = 0; i < p.SubIDCount; i++)
                        lines.Add(new string[] { id.ToString() + (p.SubIDCount > 1 ? " [" + i.ToString() + "]" : string.Empty), p.Name, p[i] });
                }

                // line is captured by the PrintPage delegate, so each page continues where the
                // last one stopped. Rows go down from the top margin while another one fits above
                // the bottom margin, in columns at 0, 80 and 330 pixels from the left margin in
                // the form's font; HasMorePages asks for another page while rows remain.
                int line = 0;
                System.Drawing.Printing.PrintDocument doc = new System.Drawing.Printing.PrintDocument();
                doc.DocumentName = dPrint.ToString();
                doc.PrinterSettings = pd.PrinterSettings;
                doc.PrintPage += delegate(object s, System.Drawing.Printing.PrintPageEventArgs pe)
                {
                    float y = pe.MarginBounds.Top;
                    while (line < lines.Count && y + Font.GetHeight(pe.Graphics) < pe.MarginBounds.Bottom)
                    {
                        pe.Graphics.DrawString(lines[line][0], Font, Brushes.Black, pe.MarginBounds.Left, y);
                        pe.Graphics.DrawString(lines[line][1], Font, Brushes.Black, pe.MarginBounds.Left + 80, y);
                        pe.Graphics.DrawString(lines[line][2], Font, Brushes.Black, pe.MarginBounds.Left + 330, y);
                        y += Font.GetHeight(pe.Graphics);
                        line++;
                    }
                    pe.HasMorePages = line < lines.Count;
                };

                try
                {
                    doc.Print();
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Failed to print: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Asks for the file first, then the target device as for saving. Parameters are matched by
        /// ID and written when the file's access modes share a bit with the mask 170 and none of
        /// the sub ID values is null.
        /// </summary>
        void ToolStripButton_CopyFileToDevice_Click(object sender, EventArgs e)
        {
            Device ToWrite = null;

            OpenFileDialog d = new OpenFileDialog();

            DialogResult r = d.ShowDialog();
            int written = 0;

            if (r == DialogResult.OK)
            {

                if (ParaInterface.Devices.Count == 0)
                {
                    InfoBox.Show("Copy File to Device", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                }
                else
                {
                    if (ParaInterface.Devices.Count > 1)
                    {
                        DeviceSelector ds = new DeviceSelector(ParaInterface);

                        if (ds.ShowDialog() == DialogResult.OK)
                        {
                            ToWrite = ds.SelectedDevice;
                        }
                        else return;
                    }
                    else ToWrite = ParaInterface.Devices[0];


                    Device fd = Device.ReadFromFile(d.FileName);

                    if (fd != null && ToWrite != null)
                    {
                        foreach (Parameter fp in fd.Parameters.Values)
                        {

                            Parameter p;

                            if (ToWrite.Parameters.TryGetValue(fp.ParameterID, out p))
                            {

                                if (((int)fp.AccessModes & 170) != 0)
                                {
                                    if (fp.Values == null)
                                    {
                                        continue;
                                    }


                                    bool containsNull = false;

                                    
                                    // Checks values by index from 0 to SubIDCount - 1 of the file
                                    // parameter.
                                    for(ushort g=0 ; g < fp.SubIDCount; g++)
                                    {
                                        if (fp.Values[g] == null)
                                        {
                                            containsNull = true;
                                        }
                                    }
                                    if (containsNull)
                                    {
                                        continue;
                                    }

                                    written++;
                                    try
                                    {
                                        p.WriteToDevice(fp.Values);
                                        // DoEvents after each write lets the window repaint during
                                        // a long copy; a write that throws is logged and the loop
                                        // goes on.
                                        Application.DoEvents();
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Failed to write " + fp.Name + "[" + fp.ParameterID.ToString() + "]");
                                    }
                                }
                            }

                        }

                        Console.WriteLine(written.ToString() + " Parameters written");

                    }
                }
            }
        }

        /// <summary>
        /// The sender picks the column; its checked state is stored in the settings, applied to
        /// every group and custom view, and saved.
        /// </summary>
        void ViewShowHeader_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(sender.Equals(view_nameToolStripMenuItem))
            {
                Properties.Settings.Default.ViewName = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in ListViews) v.ListViewParameter.ShowName = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in CustomViews) v.ListViewParameter.ShowName = ((ToolStripMenuItem)sender).Checked;
            }

            if (sender.Equals(view_descriptionToolStripMenuItem))
            {
                Properties.Settings.Default.ViewDescription = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in ListViews) v.ListViewParameter.ShowDescription = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in CustomViews) v.ListViewParameter.ShowDescription = ((ToolStripMenuItem)sender).Checked;
            }

            if (sender.Equals(view_valueToolStripMenuItem))
            {
                Properties.Settings.Default.ViewValue = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in ListViews) v.ListViewParameter.ShowValue = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in CustomViews) v.ListViewParameter.ShowValue = ((ToolStripMenuItem)sender).Checked;
            }

            if (sender.Equals(view_dataTypeToolStripMenuItem))
            {
                Properties.Settings.Default.ViewDataType = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in ListViews) v.ListViewParameter.ShowDataType = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in CustomViews) v.ListViewParameter.ShowDataType = ((ToolStripMenuItem)sender).Checked;
            }


            if (sender.Equals(view_userCommentToolStripMenuItem))
            {
                Properties.Settings.Default.ViewUserComment = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in ListViews) v.ListViewParameter.ShowUserComment = ((ToolStripMenuItem)sender).Checked;
                foreach (DockParaListView v in CustomViews) v.ListViewParameter.ShowUserComment = ((ToolStripMenuItem)sender).Checked;
            }

            Properties.Settings.Default.Save();

            // Group views are refilled from their group. Custom views are refilled from the
            // parameters of their own rows, with Distinct so a parameter shown in several sub ID
            // rows appears once.
            foreach (DockParaListView v in ListViews) GruppenParameterAnzeigen(v.ListViewParameter, v.Group);
            foreach (DockParaListView v in CustomViews) v.ListViewParameter.ParameterListeAnzeigen(v.ListViewParameter.Items.Cast<ListViewItem>().Select(i => ((ParameterListView.ParameterListViewItemInfo)i.Tag).Parameter).Distinct().ToArray());
        }

        /// <summary>
        /// Adds every mnemonic found by the scan that no existing parameter uses at any sub ID as a
        /// new string parameter in group 999, reusing that group if the device already has it. The
        /// transfer flag is saved before the dialog and restored on every exit.
        /// </summary>
        void scanDeviceForParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool selectedGroupWasForTransfer = isGroupSelectedForTransfer;
            isGroupSelectedForTransfer = false;

            ParameterScan rs = new Forms.ParameterScan(ParaInterface);

            if (rs.ShowDialog() == DialogResult.OK)
            {
                UInt16 idcount = 0;

                if (rs.SelectedDevice == null)
                {
                    isGroupSelectedForTransfer = selectedGroupWasForTransfer;
                    return;
                }

                if (rs.MnemonikResult.Count == 0)
                {
                    isGroupSelectedForTransfer = selectedGroupWasForTransfer;
                    return;
                }

                Boolean foundGroup = false;
                Group g = new Group(rs.SelectedDevice, 999, "Unknown Parameters");


                foreach (Group h in rs.SelectedDevice.Groups)
                {
                    if (h.GroupID == g.GroupID)
                    {
                        foundGroup = true;
                        g = h;
                    }
                }

                foreach (string s in rs.MnemonikResult)
                {
                    bool found = false;

                    foreach (Parameter p in rs.SelectedDevice.Parameters.Values)
                    {
                        for (int q = 0; q < p.SubIDCount; q++)
                        {
                            if (p.Mnemonik[q] == s)
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    if (!found)
                    {
                        // Finds the next free ID from 60000 up: with 60000 and 60001 taken the new
                        // parameter gets 60002, and the post-increment makes the next search start
                        // at 60003.
                        while (true)
                        {
                            Parameter Para;
                            if (rs.SelectedDevice.Parameters.TryGetValue((ushort)(60000 + idcount), out Para)) idcount++;
                            else break;
                        }

                        Parameter p = new Parameter(rs.SelectedDevice, 999, (ushort)(60000 + idcount++), "Parameter " + s, "Unknown", string.Empty, 1, Parameter.DataTypes.STR, 35, s);                        
                        g.Parameters.Add(p.ParameterID, p);

                       

                    }
                }

                if(!foundGroup) rs.SelectedDevice.Groups.Add(g);

                // The group's parameters also enter the device's parameter table unless their ID
                // is already present there.
                foreach (Parameter p in g.Parameters.Values)
                {
                    Parameter v;
                    if (!rs.SelectedDevice.Parameters.TryGetValue(p.ParameterID, out v)) rs.SelectedDevice.Parameters.Add(p.ParameterID, p);
                }

                ResetTreeView();
            }
            isGroupSelectedForTransfer = selectedGroupWasForTransfer;
        }

        void toolStripMenuItem_exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Opens an empty view that accepts dropped parameters. With no live device nothing
        /// happens; with one it is used directly; with two or more the selector must confirm.
        /// </summary>
        void customViewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DeviceSelector ds = new DeviceSelector(ParaInterface);
            if (ParaInterface.Devices.Count == 0) return;

            Device d = ParaInterface.Devices[0];

            if (ParaInterface.Devices.Count >= 2)
            {
                if (ds.ShowDialog() != DialogResult.OK) return;
            }

            {
                DockParaListView DockParaView = new DockParaListView();
            

                if (ParaInterface.Devices.Count > 1) d = ds.SelectedDevice;

                DockParaView.Device = d;

                DockParaView.Name = NewCustomViewName();
                // Example title: Custom View 2 on "X", using the UserName unless it is "-".
                DockParaView.Name = DockParaView.Name + " on \"" + (d.UserName != "-" ? d.UserName : d.Name) + "\"";
                DockParaView.TabText = DockParaView.Name;
                DockParaView.Text = DockParaView.Name;

                DockParaView.ListViewParameter.AcceptParameterDrop = true;
                DockParaView.ListViewParameter.DragEnter += new DragEventHandler(ListViewUser_DragEnter);
                DockParaView.ListViewParameter.DragDrop += new DragEventHandler(ListViewUser_DragDrop);

                DockParaView.FormClosed += new FormClosedEventHandler(DockParaListView_FormClosed);

                DockParaView.Show(DockPanelMain);
                // Only custom views get the tab menu with rename and close.
                DockParaView.TabPageContextMenuStrip = contextMenuStripDockTab;

                InitListViewParameter(DockParaView.ListViewParameter);

                CustomViews.Add(DockParaView);

                DockParaView.BringToFront();
            }

        }

        // The view whose tab the tab menu was opened on: the one shown in the document pane
        DockContent TabMenuContent()
        {
            // Null when the panel has no document pane, in which case close and rename do nothing.
            DockPane pane = DockPanelMain.ActiveDocumentPane;
            return pane != null ? pane.ActiveContent as DockContent : null;
        }

        void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DockContent v = TabMenuContent();
            if (v != null) v.Close();
        }

        void toolStripMenuItemRenameTab_Click(object sender, EventArgs e)
        {
            DockContent v = TabMenuContent();
            if (v == null) return;

            RenameTab r = new RenameTab(v.TabText);
            if (r.ShowDialog() == DialogResult.OK)
            {
                v.Text = r.TabName;
                v.TabText = r.TabName;
            }
        }

        /// <summary>
        /// Removes the view from whichever list holds it and lowers the reference count once per
        /// row with sub ID 0, that is once per parameter shown. A count that reaches zero removes
        /// the parameter from the background reads.
        /// </summary>
        void DockParaListView_FormClosed(object sender, FormClosedEventArgs e)
        {
            DockParaListView form = (DockParaListView)sender;

            if (form != null)
            {
                if (ListViews.Contains(form)) ListViews.Remove(form);
                if (CustomViews.Contains(form)) CustomViews.Remove(form);

                foreach (ListViewItem x in form.ListViewParameter.Items)
                {
                    ParameterListView.ParameterListViewItemInfo pi = (ParameterListView.ParameterListViewItemInfo)x.Tag;

                    if (pi.ParameterSubID != 0) continue;
                    int t;
                    if (ParameterList.TryGetValue(pi.Parameter, out t))
                    {
                        if (t > 0) ParameterList[pi.Parameter] = t - 1;
                        if (ParameterList[pi.Parameter] == 0) ParameterList.Remove(pi.Parameter);
                    }
                }
            }


        }


        /// <summary>
        /// Runs on the UI thread and pushes the freshly read parameter into every group and custom
        /// view; exceptions are ignored.
        /// </summary>
        void Parametereditor_ParameterGelesen(object sender, EventArgs e)
        {
            try
            {
                ParameterEventArg pe = (ParameterEventArg)e;
                foreach (DockParaListView v in ListViews)
                {
                    v.ListViewParameter.ParameterAktualisieren(pe.Parameter);
                }

                foreach (DockParaListView v in CustomViews)
                {
                    v.ListViewParameter.ParameterAktualisieren(pe.Parameter);
                }
            }
            catch { };
        }


        /// <summary>
        /// May be raised off the UI thread, so it only posts the update. BeginInvoke throws when
        /// the window has no handle, which the empty catch absorbs.
        /// </summary>
        private void ParaInterface_ParameterGelesen(object sender, EventArgs e)
        {
            try
            {
                EventHandlerInvokeDelegate ip = new EventHandlerInvokeDelegate(this.Parametereditor_ParameterGelesen);
                if (!this.IsDisposed) this.BeginInvoke(ip, new object[] { sender, e });

            }
            catch { }
        }

        /// <summary>
        /// New Window creates a graph and preloads every parameter already plotted elsewhere; other
        /// items plot into the graph in their Tag. The selected parameter then joins the shared
        /// list, and SelectParameter returning false means the graph already had it.
        /// </summary>
        void AddToGraphToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Oscilloscope dest;
            if (sender.Equals(newWindowToolStripMenuItem))
            {
                dest = AddGraphToView();
                foreach (ParameterPointPairList ppp in GraphParaList)
                {
                    dest.AddParameterToGraph(ppp.Parameter, ppp.SubID);
                }
            }

            else
            {
                ToolStripMenuItem t = (ToolStripMenuItem)sender;

                dest = (Oscilloscope)t.Tag;
            }

            Parameter p = SelectedParameter;
            if (p != null)
            {
                AddParameter(p, SelectedSubID);


                if(!dest.SelectParameter(p, SelectedSubID, false))
                {
                    InfoBox.Show("Parameter add failed","Parameter already exists in", "selected graph window", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Exclamation);
                }

                dest.Show();
            }
        }

        void maxValueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The three set-value items act on the parameter and sub ID stored by the last right
            // click on a value.
            if (SelectedParameter != null) SelectedParameter.SetToMaxValue(SelectedSubID);
        }

        void defaultValueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedParameter != null) SelectedParameter.SetToDefaultValue(SelectedSubID);
        }

        void minValueToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (SelectedParameter != null) SelectedParameter.SetToMinValue(SelectedSubID);
        }

        /// <summary>
        /// Returns the first "Custom View n" no open custom view's title starts with. The trailing
        /// space in the test keeps "Custom View 1" from matching "Custom View 10 on ...". With
        /// views 1 and 3 open, the result is "Custom View 2".
        /// </summary>
        string NewCustomViewName()
        {
            int i = 1;
            bool done;
            string newname;
            while (true)
            {
                done = false;
                newname = "Custom View " + i.ToString();

                foreach (DockParaListView t in CustomViews)
                {
                    if(t.Text.StartsWith(newname + " "))
                    {
                        done = true;
                        break;
                    }
                }
                if (!done) return newname;

                i++;
            }
        }

        /// <summary>
        /// Creates a worker and attaches both handlers; called once by the constructor and again
        /// before every run by LoadTick_Tick.
        /// </summary>
        void InitLoadValuesBackgroundWorker()
        {
            LoadValuesBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            LoadValuesBackgroundWorker.DoWork += new DoWorkEventHandler(LoadValuesBackgroundWorker_Job);
            LoadValuesBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(LoadValuesBackgroundWorker_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on the UI thread, which started the worker, so the graphs can be updated directly;
        /// any error is logged.
        /// </summary>
        void LoadValuesBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (this.GraphParaList != null)
                {
                    foreach (Oscilloscope o in GraphViews)
                    {
                        o.UpdateGraph(GraphParaList);
                    }
                }
            }
            catch { Console.WriteLine("An Error occured during loading of graph values"); }

        }

        void LoadValuesBackgroundWorker_Job(object sender, DoWorkEventArgs e)
        {
            try
            {
                // A thread's name can be set only once, so it is set only while still null.
                if (System.Threading.Thread.CurrentThread.Name == null)
                {
                    System.Threading.Thread.CurrentThread.Name = "LoadValuesBackgroundWorker_Job";
                }
                // Graph sampling runs before the list reads; an exception in either is swallowed,
                // so a failing sample also skips the list reads for that tick.
                LoadValuesForGraph();
                LoadParameterListViewValues();

            }
            catch { }
        }

        void LoadParameterListViewValues()
        {
            // Snapshot of the counted parameters, read with the interface's list read.
            ParameterActiveTransferList = new Parameter[ParameterList.Count];
            ParameterList.Keys.CopyTo(ParameterActiveTransferList, 0);

             
            ParaInterface.ReadParameterList(ParameterActiveTransferList, false, false);
           

        }
        void LoadValuesForGraph()
        {
            double x = 0;

            // Sampling goes ahead only when the counter reaches SampleDivider, as in the example
            // at the field.
            div_counter++;
            if(div_counter >= SampleDivider)
            {
                div_counter = 0;
            }
            else return;

            // ZedGraph's XDate turns the current time into the double used as x.
            x = (double)new XDate(DateTime.Now);

            // A copy, so that a graph added on the UI thread meanwhile does not end the loop
            foreach (ParameterPointPairList ppp in GraphParaList.ToArray())
            {
                if (ppp.Parameter != null)
                {
                    // The previous y is repeated at the new x before the new value is added,
                    // drawing a step: with last y 5 and new y 7 at time t, the points (t, 5) and
                    // (t, 7) follow.
                    if (ppp.PointPairList.Count > 0)
                    {
                        double lasty = ppp.PointPairList[ppp.PointPairList.Count - 1].Y;
                        ppp.PointPairList.Add(x, lasty);
                    }

                    ppp.Parameter.ReadFromDevice();
                    string s = ppp.Parameter[ppp.SubID];
                    try
                    {
                        // The value comes from the parameter's Data as an object array indexed by
                        // sub ID. A failed cast adds no new point; other exceptions leave this
                        // method and are swallowed by LoadValuesBackgroundWorker_Job.
                        double y = Convert.ToDouble(((object[])ppp.Parameter.Data)[ppp.SubID]);
                        ppp.PointPairList.Add(x, y);
                    }
                    catch (InvalidCastException) 
                    {
                    }


                }
            }
        }

        /// <summary>
        /// The timer is stopped while the tick runs and restarted in finally, so ticks never stack,
        /// even when a pending reset blocks for seconds. A busy worker skips the tick, and a
        /// pending reset replaces the poll for that tick.
        /// </summary>
        void LoadTick_Tick(object sender, EventArgs e)
        {
            try
            {
                LoadTick.Stop();
                if (!PauseBackgroundCommunication)
                {
                    if (this.LoadValuesBackgroundWorker.IsBusy) return;

                    if (InvokeDeviceReset != null)
                    {
                        InvokeDeviceReset(this, new EventArgs());
                    }
                    else
                    {
                        InitLoadValuesBackgroundWorker();
                        LoadValuesBackgroundWorker.RunWorkerAsync();
                    }
                }
            }
            finally
            {
                LoadTick.Start();
            }
        }

        /// <summary>
        /// Adds a parameter and sub ID to the shared graph list unless that pair is already there,
        /// drawn in black, and to every open graph.
        /// </summary>
        public void AddParameter(Parameter p, ushort SubID)
        {
            foreach (ParameterPointPairList ppp in GraphParaList)
            {
                if (ppp.Parameter == p)
                    if (ppp.SubID == SubID) return;
            }

            ParameterPointPairList n = new ParameterPointPairList(p, SubID, new PointPairList(), System.Drawing.Color.Black);
            GraphParaList.Add(n);
            foreach (Oscilloscope o in GraphViews)
            {
                o.AddParameterToGraph(p, SubID);
            }
        }

        #region Custom Docking
        /// <summary>
        /// Restores one saved window from its persist string, resolving groups and parameters
        /// against SelectedDevice, which the restore handlers require to be set. Strings containing
        /// the list view's type name need exactly two comma parts, the second a group ID.
        /// </summary>
        private IDockContent deserialize_dock(string str)
        {
            
                if(str.Contains(typeof(DockParaListView).ToString()))
                {
                    string[] l = str.Split(',');
                    if (l.Length != 2) return null;

                    ushort gid;
                    if (UInt16.TryParse(l[1], out gid))
                    {
                        foreach (Group g in this.SelectedDevice.Groups)
                        {
                            if (g.GroupID == gid)
                            {
                                TreeNodeInfo ni = new TreeNodeInfo(this.SelectedDevice, g);
                                return this.AddGroupToListView(ni);
                            }
                        }
                    }
                }

                // Graph strings carry one "parameter;subID;flag" part per plotted value after the
                // type name; parts that do not parse or name unknown parameters are skipped, and
                // the flag "R" passes true to SelectParameter.
                if (str.Contains(typeof(Oscilloscope).ToString()))
                {
                    string[] l = str.Split(',');
                    if (l.Length < 2) return null;

                    Oscilloscope ov = new Oscilloscope(ParaInterface);
                    GraphViews.Add(ov);


                    for (int i=1; i < l.Length; i++)
                    {
                        string[] t = l[i].Split(';');
                        if (t.Length != 3) continue;

                        ushort paraid;
                        if (!UInt16.TryParse(t[0], out paraid)) continue;

                        ushort subid;
                        if (!UInt16.TryParse(t[1], out subid)) continue;
                     
                        Parameter p;
                        if (!SelectedDevice.Parameters.TryGetValue(paraid, out p)) continue;

                        
                        AddParameter(p, subid);
                        ov.AddParameterToGraph(p, subid);

                        ov.SelectParameter(p, subid, t[2] == "R" ? true : false);

                    }
                    ov.FormClosed += new FormClosedEventHandler(OscilloscopeView_FormClosed);
                    ov.OscilloscopeSampleTimeChangedEvent += new EventHandler(view_OscilloscopeSampleTimeChangedEvent);
                    return ov;
                }

            // Strings of neither type yield null.
            return null;

        }

        #endregion


        void desktop1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The four slots are files with relative names, so they land in the current working
            // directory.
            this.DockPanelMain.SaveAsXml("Desktop1.xml");
            Console.WriteLine("Desktop 1 saved");
        }

        void desktop2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DockPanelMain.SaveAsXml("Desktop2.xml");
            Console.WriteLine("Desktop 2 saved");
        }

        void desktop3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DockPanelMain.SaveAsXml("Desktop3.xml");
            Console.WriteLine("Desktop 3 saved");
        }

        void desktop4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.DockPanelMain.SaveAsXml("Desktop4.xml");
            Console.WriteLine("Desktop 4 saved");
        }

        void desktop1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // Restoring needs a selected device, since deserialize_dock resolves every saved group
            // and parameter against it; any failure while loading is logged.
            if (this.SelectedDevice == null) return;
            try
            {
                WeifenLuo.WinFormsUI.Docking.DeserializeDockContent deserializeDockContent = new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(deserialize_dock);

                this.DockPanelMain.LoadFromXml("Desktop1.xml", deserializeDockContent);
                Console.WriteLine("Desktop 1 loaded");
            }
            catch
            {
                Console.WriteLine("failed to load Desktop 1");
            }
        }

        void desktop2ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.SelectedDevice == null) return;
            try
            {
                WeifenLuo.WinFormsUI.Docking.DeserializeDockContent deserializeDockContent = new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(deserialize_dock);

                this.DockPanelMain.LoadFromXml("Desktop2.xml", deserializeDockContent);
                Console.WriteLine("Desktop 2 loaded");
            }
            catch
            {
                Console.WriteLine("failed to load Desktop 2");
            }
        }

        void desktop3ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.SelectedDevice == null) return;
            try
            {
                WeifenLuo.WinFormsUI.Docking.DeserializeDockContent deserializeDockContent = new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(deserialize_dock);

                this.DockPanelMain.LoadFromXml("Desktop3.xml", deserializeDockContent);
                Console.WriteLine("Desktop 3 loaded");
            }
            catch
            {
                Console.WriteLine("failed to load Desktop 3");
            }
        }

        void desktop4ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (this.SelectedDevice == null) return;
            try
            {
                WeifenLuo.WinFormsUI.Docking.DeserializeDockContent deserializeDockContent = new WeifenLuo.WinFormsUI.Docking.DeserializeDockContent(deserialize_dock);

                this.DockPanelMain.LoadFromXml("Desktop4.xml", deserializeDockContent);
                Console.WriteLine("Desktop 4 loaded");
            }
            catch
            {
                Console.WriteLine("failed to load Desktop 4");
            }
        }

        /// <summary>
        /// On OK the edited substitutional texts are saved to their file, the shared
        /// Wertersatztexte are reinitialized from them and they are put back on the selected
        /// device.
        /// </summary>
        void editSubstitutionalTextsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if(this.SelectedDevice != null)
            {
                Forms.EditSubstitutionalTexts f = new Forms.EditSubstitutionalTexts();
                f.wet = this.SelectedDevice.SubstitutionalTexts;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    f.wet.InDateiSpeichern();
                    Wertersatztexte.ReInitialize(f.wet);
                    this.SelectedDevice.SubstitutionalTexts = f.wet;
                } 
            }               
        }

        /// <summary>
        /// Same flow for user comments; afterwards group views are refilled so the comments show,
        /// while custom views are not refilled here.
        /// </summary>
        void editDeviceParameterUserCommentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.SelectedDevice != null)
            {
                Forms.EditDeviceParameterComment f = new Forms.EditDeviceParameterComment();
                f.comment = this.SelectedDevice.ParameterUserComments;
                if (f.ShowDialog() == DialogResult.OK)
                {
                    f.comment.InDateiSpeichern();
                    ParameterUserComment.ReInitialize(f.comment);
                    this.SelectedDevice.ParameterUserComments = f.comment;
                    foreach (DockParaListView v in ListViews) GruppenParameterAnzeigen(v.ListViewParameter, v.Group);
                }
            }
        }

        /// <summary>
        /// Imports every chosen XML file, one after the other.
        /// </summary>
        void importSubstitutionalTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "XML file (*.xml)|*.xml";
            od.Multiselect = true;

            if(od.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < od.FileNames.Length; i++)
                {
                    Wertersatztexte.ImportWertersatztexte(od.FileNames[i]);
                }                
            }
        }

        /// <summary>
        /// Choice of device as for saving, with offline devices refused. The reset does not run
        /// here: SelectedDevice is set to the chosen device and ResetSelectedDevice is queued for
        /// LoadTick, so it runs when no background read is in progress.
        /// </summary>
        void toolStripButton_ResetDevice_Click(object sender, EventArgs e)
        {
            if (ParaInterface != null)
            {
                if (ParaInterface.Devices.Count == 0)
                {
                    InfoBox.Show("Reset device", "No device has been selected", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                }
                else
                {
                    Device ToReset = null;

                    if (ParaInterface.Devices.Count > 1)
                    {
                        DeviceSelector ds = new DeviceSelector(ParaInterface);

                        if (ds.ShowDialog() == DialogResult.OK)
                        {
                            ToReset = ds.SelectedDevice;
                        }
                        else return;
                    }
                    else ToReset = ParaInterface.Devices[0];

                    if (ToReset.ConnectionType == Device.CommInterfaceType.FILE)
                    {
                        InfoBox.Show("Reset device", "This feature is not supported", "on offline Devices", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                    }
                    else
                    {
                        SelectedDevice = ToReset;
                        InvokeDeviceResetAfterTimerDone();
                    }
                }
            }
        }

        void InvokeDeviceResetAfterTimerDone()
        {
            // The handler stays attached until ResetSelectedDevice removes it, so LoadTick skips
            // polling until then.
            this.InvokeDeviceReset += new EventHandler(ResetSelectedDevice);            
        }

        void ResetSelectedDevice(object sender, EventArgs e)
        {
            // Detaches first, so the reset runs once even if it fails.
            this.InvokeDeviceReset -= new EventHandler(ResetSelectedDevice);

            InfoBox ibWaiting = new InfoBox("Reset device", "waiting for device to reset.", string.Empty, string.Empty, InfoBox.InfoBoxButtons.None, InfoBox.InfoBoxIcons.Information);
            try
            {
                ibWaiting.Show();

                {
                    Parameter pCmdReg;
                    // Needs parameter ID 28. After the write, 50 waits of 100 ms with DoEvents
                    // give about five seconds before up to 20 reads 100 ms apart look for the
                    // value "0".
                    if (SelectedDevice.Parameters.TryGetValue(28, out pCmdReg))
                    {
                        Console.WriteLine(SelectedDevice.Name);
                        Console.WriteLine("Resetting device...");

                        if (pCmdReg.WriteToDevice("336742804", 0))
                        {
                            for (int i = 0; i < 50; i++) // warte ein wenig...
                            {
                                Thread.Sleep(100);
                                Application.DoEvents();
                            }
                            for (int i = 0; i < 20; i++) // und lese den wert solange aus bis die verbindung wider steht somit ist der Reset ausgeführt
                            {
                                pCmdReg.ReadFromDevice();
                                if (pCmdReg.Values[0] == "0")
                                {
                                    InfoBox.Show("Reset device", "Device resetted", string.Empty, string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Information);
                                    Console.WriteLine("Device resettet");
                                    return;
                                }
                                Thread.Sleep(100);
                            }
                            Console.WriteLine("Failed to reset device");
                        }
                    }
                    else
                    {
                        InfoBox.Show("Reset device", "This feature is not supported", "by the selected Device", string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.NoSymbol);
                    }
                }
            }
            finally
            {
                // The waiting box is closed on every exit, including the early return after a
                // successful reset.
                ibWaiting.Close();
            }

        }

        /// <summary>
        /// Adds a blank offline device and rebuilds the whole tree to show it.
        /// </summary>
        void toolStripMenuItemNewDevice_Click(object sender, EventArgs e)
        {
            Device d = new Device();
            OfflineDevices.Add(d);
            this.ResetTreeView();
        }

        void loadAllParametersOnStartupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Stored at once, but only read by the first load after Init.
            if (loadAllParametersOnStartupToolStripMenuItem.Checked) Properties.Settings.Default.LoadAllParameterOnStartup = true;
            else Properties.Settings.Default.LoadAllParameterOnStartup = false;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Imports every chosen XML file of user comments, one after the other.
        /// </summary>
        void importParameterUserCommentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog od = new OpenFileDialog();
            od.Filter = "XML file (*.xml)|*.xml";
            od.Multiselect = true;

            if (od.ShowDialog() == DialogResult.OK)
            {
                for (int i = 0; i < od.FileNames.Length; i++)
                {
                    ParameterUserComment.ImportParameterUserComments(od.FileNames[i]);
                }
            }
        }
        #endregion
    }
}
