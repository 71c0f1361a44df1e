namespace TALTEDEX.Parametereditor
{
    partial class Parametereditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Parametereditor));
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPaneStripSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPaneStripGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient2 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient3 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPaneStripToolWindowGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient4 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient5 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient6 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient tabGradient7 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            this.TreeViewMain = new System.Windows.Forms.TreeView();
            this.contextMenuStripPara = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ScopeStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.setValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.minValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.maxValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultValueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabelTaltedex = new System.Windows.Forms.ToolStripStatusLabel();
            this.MenuStrip = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem_exit = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view_nameToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view_descriptionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view_valueToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view_dataTypeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view_userCommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.customViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentDesktopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreDesktopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.desktop4ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.extendedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scanDeviceForParametersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editSubstitutionalTextsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSubstitutionalTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editDeviceParameterUserCommentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemNewDevice = new System.Windows.Forms.ToolStripMenuItem();
            this.loadAllParametersOnStartupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.view_mnemonikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStrip = new System.Windows.Forms.ToolStrip();
            this.ToolStripButton_Open = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButton_CopyFileToDevice = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButton_Save = new System.Windows.Forms.ToolStripButton();
            this.ToolStripButton_Print = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_MemCmd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ResetFlash = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_ResetDevice = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.ToolStripButton_Remove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSelectedDevice = new System.Windows.Forms.ToolStripButton();
            this.SplitContainerMain = new System.Windows.Forms.SplitContainer();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.ListViewEvents = new System.Windows.Forms.ListView();
            this.columnHeaderTime = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderMessage = new System.Windows.Forms.ColumnHeader();
            this.DockPanelMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.toolTipPara = new System.Windows.Forms.ToolTip(this.components);
            this.contextMenuStripParameter = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addParameterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripDockTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRenameTab = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.loadFromFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.writeToDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newOfflineDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.importParameterUserCommentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPara.SuspendLayout();
            this.StatusStrip.SuspendLayout();
            this.MenuStrip.SuspendLayout();
            this.ToolStrip.SuspendLayout();
            this.SplitContainerMain.Panel1.SuspendLayout();
            this.SplitContainerMain.Panel2.SuspendLayout();
            this.SplitContainerMain.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuStripParameter.SuspendLayout();
            this.contextMenuStripDockTab.SuspendLayout();
            this.contextMenuStripGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // TreeViewMain
            // 
            this.TreeViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TreeViewMain.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TreeViewMain.FullRowSelect = true;
            this.TreeViewMain.HideSelection = false;
            this.TreeViewMain.ItemHeight = 22;
            this.TreeViewMain.Location = new System.Drawing.Point(0, 0);
            this.TreeViewMain.Name = "TreeViewMain";
            this.TreeViewMain.Size = new System.Drawing.Size(309, 302);
            this.TreeViewMain.TabIndex = 0;
            // 
            // contextMenuStripPara
            // 
            this.contextMenuStripPara.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ScopeStripMenuItem,
            this.setValueToolStripMenuItem});
            this.contextMenuStripPara.Name = "contextMenuStripPara";
            this.contextMenuStripPara.Size = new System.Drawing.Size(122, 48);
            // 
            // ScopeStripMenuItem
            // 
            this.ScopeStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newWindowToolStripMenuItem,
            this.toolStripSeparator3});
            this.ScopeStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("ScopeStripMenuItem.Image")));
            this.ScopeStripMenuItem.Name = "ScopeStripMenuItem";
            this.ScopeStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.ScopeStripMenuItem.Text = "Graph";
            // 
            // newWindowToolStripMenuItem
            // 
            this.newWindowToolStripMenuItem.Name = "newWindowToolStripMenuItem";
            this.newWindowToolStripMenuItem.Size = new System.Drawing.Size(145, 22);
            this.newWindowToolStripMenuItem.Text = "New Window";
            this.newWindowToolStripMenuItem.Click += new System.EventHandler(this.AddToGraphToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(142, 6);
            // 
            // setValueToolStripMenuItem
            // 
            this.setValueToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.minValueToolStripMenuItem,
            this.maxValueToolStripMenuItem,
            this.defaultValueToolStripMenuItem});
            this.setValueToolStripMenuItem.Name = "setValueToolStripMenuItem";
            this.setValueToolStripMenuItem.Size = new System.Drawing.Size(121, 22);
            this.setValueToolStripMenuItem.Text = "Set value";
            // 
            // minValueToolStripMenuItem
            // 
            this.minValueToolStripMenuItem.Name = "minValueToolStripMenuItem";
            this.minValueToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.minValueToolStripMenuItem.Text = "Min value";
            this.minValueToolStripMenuItem.Click += new System.EventHandler(this.minValueToolStripMenuItem_Click);
            // 
            // maxValueToolStripMenuItem
            // 
            this.maxValueToolStripMenuItem.Name = "maxValueToolStripMenuItem";
            this.maxValueToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.maxValueToolStripMenuItem.Text = "Max value";
            this.maxValueToolStripMenuItem.Click += new System.EventHandler(this.maxValueToolStripMenuItem_Click);
            // 
            // defaultValueToolStripMenuItem
            // 
            this.defaultValueToolStripMenuItem.Name = "defaultValueToolStripMenuItem";
            this.defaultValueToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.defaultValueToolStripMenuItem.Text = "Default value";
            this.defaultValueToolStripMenuItem.Click += new System.EventHandler(this.defaultValueToolStripMenuItem_Click);
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusLabelTaltedex});
            this.StatusStrip.Location = new System.Drawing.Point(0, 496);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.StatusStrip.Size = new System.Drawing.Size(936, 22);
            this.StatusStrip.TabIndex = 2;
            this.StatusStrip.Text = "statusStrip1";
            // 
            // ToolStripStatusLabelTaltedex
            // 
            this.ToolStripStatusLabelTaltedex.Name = "ToolStripStatusLabelTaltedex";
            this.ToolStripStatusLabelTaltedex.Size = new System.Drawing.Size(145, 17);
            this.ToolStripStatusLabelTaltedex.Text = "TALTEDEX electronic GmbH";
            // 
            // MenuStrip
            // 
            this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.extendedToolStripMenuItem});
            this.MenuStrip.Location = new System.Drawing.Point(0, 0);
            this.MenuStrip.MdiWindowListItem = this.viewToolStripMenuItem;
            this.MenuStrip.Name = "MenuStrip";
            this.MenuStrip.Size = new System.Drawing.Size(936, 24);
            this.MenuStrip.TabIndex = 3;
            this.MenuStrip.Text = "menuStripMain";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.printToolStripMenuItem,
            this.toolStripSeparator6,
            this.toolStripMenuItem_exit});
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.dateiToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton_Open_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.toolStripButton_Save_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.exportToolStripMenuItem.Text = "&Export";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.ToolStripButton_Print_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(104, 6);
            // 
            // toolStripMenuItem_exit
            // 
            this.toolStripMenuItem_exit.Image = global::TALTEDEX.Parametereditor.Properties.Resources.Quit16x16;
            this.toolStripMenuItem_exit.Name = "toolStripMenuItem_exit";
            this.toolStripMenuItem_exit.Size = new System.Drawing.Size(107, 22);
            this.toolStripMenuItem_exit.Text = "&Exit";
            this.toolStripMenuItem_exit.Click += new System.EventHandler(this.toolStripMenuItem_exit_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.view_nameToolStripMenuItem,
            this.view_descriptionToolStripMenuItem,
            this.view_valueToolStripMenuItem,
            this.view_dataTypeToolStripMenuItem,
            this.view_userCommentToolStripMenuItem,
            this.toolStripSeparator10,
            this.customViewToolStripMenuItem,
            this.saveCurrentDesktopToolStripMenuItem,
            this.restoreDesktopToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "&View";
            // 
            // view_nameToolStripMenuItem
            // 
            this.view_nameToolStripMenuItem.CheckOnClick = true;
            this.view_nameToolStripMenuItem.Name = "view_nameToolStripMenuItem";
            this.view_nameToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.view_nameToolStripMenuItem.Text = "Name";
            // 
            // view_descriptionToolStripMenuItem
            // 
            this.view_descriptionToolStripMenuItem.CheckOnClick = true;
            this.view_descriptionToolStripMenuItem.Name = "view_descriptionToolStripMenuItem";
            this.view_descriptionToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.view_descriptionToolStripMenuItem.Text = "Description";
            // 
            // view_valueToolStripMenuItem
            // 
            this.view_valueToolStripMenuItem.CheckOnClick = true;
            this.view_valueToolStripMenuItem.Name = "view_valueToolStripMenuItem";
            this.view_valueToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.view_valueToolStripMenuItem.Text = "Value";
            // 
            // view_dataTypeToolStripMenuItem
            // 
            this.view_dataTypeToolStripMenuItem.CheckOnClick = true;
            this.view_dataTypeToolStripMenuItem.Name = "view_dataTypeToolStripMenuItem";
            this.view_dataTypeToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.view_dataTypeToolStripMenuItem.Text = "Data type";
            // 
            // view_userCommentToolStripMenuItem
            // 
            this.view_userCommentToolStripMenuItem.CheckOnClick = true;
            this.view_userCommentToolStripMenuItem.Name = "view_userCommentToolStripMenuItem";
            this.view_userCommentToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.view_userCommentToolStripMenuItem.Text = "User Comment";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(184, 6);
            // 
            // customViewToolStripMenuItem
            // 
            this.customViewToolStripMenuItem.Name = "customViewToolStripMenuItem";
            this.customViewToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.customViewToolStripMenuItem.Text = "New Custom View";
            this.customViewToolStripMenuItem.Click += new System.EventHandler(this.customViewToolStripMenuItem_Click);
            // 
            // saveCurrentDesktopToolStripMenuItem
            // 
            this.saveCurrentDesktopToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.desktop1ToolStripMenuItem,
            this.desktop2ToolStripMenuItem,
            this.desktop3ToolStripMenuItem,
            this.desktop4ToolStripMenuItem});
            this.saveCurrentDesktopToolStripMenuItem.Name = "saveCurrentDesktopToolStripMenuItem";
            this.saveCurrentDesktopToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.saveCurrentDesktopToolStripMenuItem.Text = "Save Current Desktop";
            // 
            // desktop1ToolStripMenuItem
            // 
            this.desktop1ToolStripMenuItem.Name = "desktop1ToolStripMenuItem";
            this.desktop1ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.desktop1ToolStripMenuItem.Text = "Desktop 1";
            this.desktop1ToolStripMenuItem.Click += new System.EventHandler(this.desktop1ToolStripMenuItem_Click);
            // 
            // desktop2ToolStripMenuItem
            // 
            this.desktop2ToolStripMenuItem.Name = "desktop2ToolStripMenuItem";
            this.desktop2ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.desktop2ToolStripMenuItem.Text = "Desktop 2";
            this.desktop2ToolStripMenuItem.Click += new System.EventHandler(this.desktop2ToolStripMenuItem_Click);
            // 
            // desktop3ToolStripMenuItem
            // 
            this.desktop3ToolStripMenuItem.Name = "desktop3ToolStripMenuItem";
            this.desktop3ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.desktop3ToolStripMenuItem.Text = "Desktop 3";
            this.desktop3ToolStripMenuItem.Click += new System.EventHandler(this.desktop3ToolStripMenuItem_Click);
            // 
            // desktop4ToolStripMenuItem
            // 
            this.desktop4ToolStripMenuItem.Name = "desktop4ToolStripMenuItem";
            this.desktop4ToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.desktop4ToolStripMenuItem.Text = "Desktop 4";
            this.desktop4ToolStripMenuItem.Click += new System.EventHandler(this.desktop4ToolStripMenuItem_Click);
            // 
            // restoreDesktopToolStripMenuItem
            // 
            this.restoreDesktopToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.desktop1ToolStripMenuItem1,
            this.desktop2ToolStripMenuItem1,
            this.desktop3ToolStripMenuItem1,
            this.desktop4ToolStripMenuItem1});
            this.restoreDesktopToolStripMenuItem.Name = "restoreDesktopToolStripMenuItem";
            this.restoreDesktopToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
            this.restoreDesktopToolStripMenuItem.Text = "Restore Desktop";
            // 
            // desktop1ToolStripMenuItem1
            // 
            this.desktop1ToolStripMenuItem1.Name = "desktop1ToolStripMenuItem1";
            this.desktop1ToolStripMenuItem1.Size = new System.Drawing.Size(126, 22);
            this.desktop1ToolStripMenuItem1.Text = "Desktop 1";
            this.desktop1ToolStripMenuItem1.Click += new System.EventHandler(this.desktop1ToolStripMenuItem1_Click);
            // 
            // desktop2ToolStripMenuItem1
            // 
            this.desktop2ToolStripMenuItem1.Name = "desktop2ToolStripMenuItem1";
            this.desktop2ToolStripMenuItem1.Size = new System.Drawing.Size(126, 22);
            this.desktop2ToolStripMenuItem1.Text = "Desktop 2";
            this.desktop2ToolStripMenuItem1.Click += new System.EventHandler(this.desktop2ToolStripMenuItem1_Click);
            // 
            // desktop3ToolStripMenuItem1
            // 
            this.desktop3ToolStripMenuItem1.Name = "desktop3ToolStripMenuItem1";
            this.desktop3ToolStripMenuItem1.Size = new System.Drawing.Size(126, 22);
            this.desktop3ToolStripMenuItem1.Text = "Desktop 3";
            this.desktop3ToolStripMenuItem1.Click += new System.EventHandler(this.desktop3ToolStripMenuItem1_Click);
            // 
            // desktop4ToolStripMenuItem1
            // 
            this.desktop4ToolStripMenuItem1.Name = "desktop4ToolStripMenuItem1";
            this.desktop4ToolStripMenuItem1.Size = new System.Drawing.Size(126, 22);
            this.desktop4ToolStripMenuItem1.Text = "Desktop 4";
            this.desktop4ToolStripMenuItem1.Click += new System.EventHandler(this.desktop4ToolStripMenuItem1_Click);
            // 
            // extendedToolStripMenuItem
            // 
            this.extendedToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scanDeviceForParametersToolStripMenuItem,
            this.editSubstitutionalTextsToolStripMenuItem,
            this.importSubstitutionalTextFileToolStripMenuItem,
            this.editDeviceParameterUserCommentsToolStripMenuItem,
            this.importParameterUserCommentsToolStripMenuItem,
            this.toolStripSeparator5,
            this.toolStripMenuItemNewDevice,
            this.loadAllParametersOnStartupToolStripMenuItem});
            this.extendedToolStripMenuItem.Name = "extendedToolStripMenuItem";
            this.extendedToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.extendedToolStripMenuItem.Text = "&Extended";
            // 
            // scanDeviceForParametersToolStripMenuItem
            // 
            this.scanDeviceForParametersToolStripMenuItem.Image = global::TALTEDEX.Parametereditor.Properties.Resources.Icon_Lupe16;
            this.scanDeviceForParametersToolStripMenuItem.Name = "scanDeviceForParametersToolStripMenuItem";
            this.scanDeviceForParametersToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.scanDeviceForParametersToolStripMenuItem.Text = "Scan Device for Parameters";
            this.scanDeviceForParametersToolStripMenuItem.Click += new System.EventHandler(this.scanDeviceForParametersToolStripMenuItem_Click);
            // 
            // editSubstitutionalTextsToolStripMenuItem
            // 
            this.editSubstitutionalTextsToolStripMenuItem.Name = "editSubstitutionalTextsToolStripMenuItem";
            this.editSubstitutionalTextsToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.editSubstitutionalTextsToolStripMenuItem.Text = "&Edit Substitutional Texts";
            this.editSubstitutionalTextsToolStripMenuItem.Click += new System.EventHandler(this.editSubstitutionalTextsToolStripMenuItem_Click);
            // 
            // importSubstitutionalTextFileToolStripMenuItem
            // 
            this.importSubstitutionalTextFileToolStripMenuItem.Name = "importSubstitutionalTextFileToolStripMenuItem";
            this.importSubstitutionalTextFileToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.importSubstitutionalTextFileToolStripMenuItem.Text = "&Import Substitutional Text File";
            this.importSubstitutionalTextFileToolStripMenuItem.Click += new System.EventHandler(this.importSubstitutionalTextFileToolStripMenuItem_Click);
            // 
            // editDeviceParameterUserCommentsToolStripMenuItem
            // 
            this.editDeviceParameterUserCommentsToolStripMenuItem.Name = "editDeviceParameterUserCommentsToolStripMenuItem";
            this.editDeviceParameterUserCommentsToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.editDeviceParameterUserCommentsToolStripMenuItem.Text = "Edit Device Parameter User Comments";
            this.editDeviceParameterUserCommentsToolStripMenuItem.Click += new System.EventHandler(this.editDeviceParameterUserCommentsToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(274, 6);
            // 
            // toolStripMenuItemNewDevice
            // 
            this.toolStripMenuItemNewDevice.Name = "toolStripMenuItemNewDevice";
            this.toolStripMenuItemNewDevice.Size = new System.Drawing.Size(277, 22);
            this.toolStripMenuItemNewDevice.Text = "New Device";
            this.toolStripMenuItemNewDevice.Click += new System.EventHandler(this.toolStripMenuItemNewDevice_Click);
            // 
            // loadAllParametersOnStartupToolStripMenuItem
            // 
            this.loadAllParametersOnStartupToolStripMenuItem.Checked = true;
            this.loadAllParametersOnStartupToolStripMenuItem.CheckOnClick = true;
            this.loadAllParametersOnStartupToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.loadAllParametersOnStartupToolStripMenuItem.Name = "loadAllParametersOnStartupToolStripMenuItem";
            this.loadAllParametersOnStartupToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.loadAllParametersOnStartupToolStripMenuItem.Text = "Update All Parameters on Startup";
            this.loadAllParametersOnStartupToolStripMenuItem.Click += new System.EventHandler(this.loadAllParametersOnStartupToolStripMenuItem_Click);
            // 
            // view_mnemonikToolStripMenuItem
            // 
            this.view_mnemonikToolStripMenuItem.CheckOnClick = true;
            this.view_mnemonikToolStripMenuItem.Name = "view_mnemonikToolStripMenuItem";
            this.view_mnemonikToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.view_mnemonikToolStripMenuItem.Text = "Mnemonik";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(184, 6);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(187, 22);
            this.toolStripMenuItem1.Text = "&Save custom view";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(187, 22);
            this.toolStripMenuItem2.Text = "&Open custom view";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(187, 22);
            this.toolStripMenuItem3.Text = "&Remove custom view";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(184, 6);
            // 
            // ToolStrip
            // 
            this.ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripButton_Open,
            this.ToolStripButton_CopyFileToDevice,
            this.ToolStripButton_Save,
            this.ToolStripButton_Print,
            this.toolStripSeparator1,
            this.toolStripButton_MemCmd,
            this.toolStripButton_ResetFlash,
            this.toolStripButton_ResetDevice,
            this.toolStripSeparator4,
            this.ToolStripButton_Remove,
            this.toolStripSeparator2,
            this.toolStripButtonSelectedDevice});
            this.ToolStrip.Location = new System.Drawing.Point(0, 24);
            this.ToolStrip.Name = "ToolStrip";
            this.ToolStrip.Size = new System.Drawing.Size(936, 25);
            this.ToolStrip.TabIndex = 4;
            this.ToolStrip.Text = "toolStripMain";
            // 
            // ToolStripButton_Open
            // 
            this.ToolStripButton_Open.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton_Open.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton_Open.Image")));
            this.ToolStripButton_Open.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton_Open.Name = "ToolStripButton_Open";
            this.ToolStripButton_Open.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton_Open.Text = "Open parameter file";
            this.ToolStripButton_Open.Click += new System.EventHandler(this.toolStripButton_Open_Click);
            // 
            // ToolStripButton_CopyFileToDevice
            // 
            this.ToolStripButton_CopyFileToDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton_CopyFileToDevice.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton_CopyFileToDevice.Image")));
            this.ToolStripButton_CopyFileToDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton_CopyFileToDevice.Name = "ToolStripButton_CopyFileToDevice";
            this.ToolStripButton_CopyFileToDevice.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton_CopyFileToDevice.Text = "Copy parameter file to device";
            this.ToolStripButton_CopyFileToDevice.Click += new System.EventHandler(this.ToolStripButton_CopyFileToDevice_Click);
            // 
            // ToolStripButton_Save
            // 
            this.ToolStripButton_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton_Save.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton_Save.Image")));
            this.ToolStripButton_Save.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton_Save.Name = "ToolStripButton_Save";
            this.ToolStripButton_Save.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton_Save.Text = "Save parameter file";
            this.ToolStripButton_Save.Click += new System.EventHandler(this.toolStripButton_Save_Click);
            // 
            // ToolStripButton_Print
            // 
            this.ToolStripButton_Print.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton_Print.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton_Print.Image")));
            this.ToolStripButton_Print.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton_Print.Name = "ToolStripButton_Print";
            this.ToolStripButton_Print.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton_Print.Text = "Print parameter settings";
            this.ToolStripButton_Print.Click += new System.EventHandler(this.ToolStripButton_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_MemCmd
            // 
            this.toolStripButton_MemCmd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_MemCmd.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_MemCmd.Image")));
            this.toolStripButton_MemCmd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_MemCmd.Name = "toolStripButton_MemCmd";
            this.toolStripButton_MemCmd.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_MemCmd.Text = "Save settings to non volatile memory";
            this.toolStripButton_MemCmd.Click += new System.EventHandler(this.toolStripButton_MemCmd_Click);
            // 
            // toolStripButton_ResetFlash
            // 
            this.toolStripButton_ResetFlash.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ResetFlash.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ResetFlash.Image")));
            this.toolStripButton_ResetFlash.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ResetFlash.Name = "toolStripButton_ResetFlash";
            this.toolStripButton_ResetFlash.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_ResetFlash.Text = "Restore factory settings";
            this.toolStripButton_ResetFlash.Click += new System.EventHandler(this.toolStripButton_ResetFlash_Click);
            // 
            // toolStripButton_ResetDevice
            // 
            this.toolStripButton_ResetDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_ResetDevice.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_ResetDevice.Image")));
            this.toolStripButton_ResetDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_ResetDevice.Name = "toolStripButton_ResetDevice";
            this.toolStripButton_ResetDevice.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_ResetDevice.Text = "Reset Device";
            this.toolStripButton_ResetDevice.Click += new System.EventHandler(this.toolStripButton_ResetDevice_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // ToolStripButton_Remove
            // 
            this.ToolStripButton_Remove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton_Remove.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton_Remove.Image")));
            this.ToolStripButton_Remove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton_Remove.Name = "ToolStripButton_Remove";
            this.ToolStripButton_Remove.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton_Remove.Text = "Drop offline parameter files";
            this.ToolStripButton_Remove.Click += new System.EventHandler(this.toolStripButton_Remove_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonSelectedDevice
            // 
            this.toolStripButtonSelectedDevice.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.toolStripButtonSelectedDevice.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonSelectedDevice.Image")));
            this.toolStripButtonSelectedDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSelectedDevice.Name = "toolStripButtonSelectedDevice";
            this.toolStripButtonSelectedDevice.Size = new System.Drawing.Size(117, 22);
            this.toolStripButtonSelectedDevice.Text = "Selected Device";
            this.toolStripButtonSelectedDevice.ToolTipText = "Selected Device";
            // 
            // SplitContainerMain
            // 
            this.SplitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SplitContainerMain.Location = new System.Drawing.Point(0, 49);
            this.SplitContainerMain.Name = "SplitContainerMain";
            // 
            // SplitContainerMain.Panel1
            // 
            this.SplitContainerMain.Panel1.Controls.Add(this.splitContainer1);
            // 
            // SplitContainerMain.Panel2
            // 
            this.SplitContainerMain.Panel2.Controls.Add(this.DockPanelMain);
            this.SplitContainerMain.Panel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SplitContainerMain.Size = new System.Drawing.Size(936, 447);
            this.SplitContainerMain.SplitterDistance = 309;
            this.SplitContainerMain.TabIndex = 5;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.TreeViewMain);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.ListViewEvents);
            this.splitContainer1.Size = new System.Drawing.Size(309, 447);
            this.splitContainer1.SplitterDistance = 302;
            this.splitContainer1.TabIndex = 1;
            // 
            // ListViewEvents
            // 
            this.ListViewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderTime,
            this.columnHeaderMessage});
            this.ListViewEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ListViewEvents.Location = new System.Drawing.Point(0, 0);
            this.ListViewEvents.Name = "ListViewEvents";
            this.ListViewEvents.Size = new System.Drawing.Size(309, 141);
            this.ListViewEvents.TabIndex = 0;
            this.ListViewEvents.UseCompatibleStateImageBehavior = false;
            this.ListViewEvents.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderTime
            // 
            this.columnHeaderTime.Text = "Time";
            // 
            // columnHeaderMessage
            // 
            this.columnHeaderMessage.Text = "Message";
            this.columnHeaderMessage.Width = 250;
            // 
            // DockPanelMain
            // 
            this.DockPanelMain.AllowDrop = true;
            this.DockPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DockPanelMain.DockBackColor = System.Drawing.SystemColors.Control;
            this.DockPanelMain.Location = new System.Drawing.Point(0, 0);
            this.DockPanelMain.Name = "DockPanelMain";
            this.DockPanelMain.Size = new System.Drawing.Size(623, 447);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            tabGradient1.EndColor = System.Drawing.SystemColors.Control;
            tabGradient1.StartColor = System.Drawing.SystemColors.Control;
            tabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = tabGradient1;
            autoHideStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            tabGradient2.EndColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.StartColor = System.Drawing.SystemColors.ControlLightLight;
            tabGradient2.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.ActiveTabGradient = tabGradient2;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPaneStripGradient1.DockStripGradient = dockPanelGradient2;
            tabGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            tabGradient3.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripGradient1.InactiveTabGradient = tabGradient3;
            dockPaneStripSkin1.DocumentGradient = dockPaneStripGradient1;
            dockPaneStripSkin1.TextFont = new System.Drawing.Font("Segoe UI", 9F);
            tabGradient4.EndColor = System.Drawing.SystemColors.ActiveCaption;
            tabGradient4.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient4.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            tabGradient4.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPaneStripToolWindowGradient1.ActiveCaptionGradient = tabGradient4;
            tabGradient5.EndColor = System.Drawing.SystemColors.Control;
            tabGradient5.StartColor = System.Drawing.SystemColors.Control;
            tabGradient5.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.ActiveTabGradient = tabGradient5;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPaneStripToolWindowGradient1.DockStripGradient = dockPanelGradient3;
            tabGradient6.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            tabGradient6.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            tabGradient6.TextColor = System.Drawing.SystemColors.ControlText;
            dockPaneStripToolWindowGradient1.InactiveCaptionGradient = tabGradient6;
            tabGradient7.EndColor = System.Drawing.Color.Transparent;
            tabGradient7.StartColor = System.Drawing.Color.Transparent;
            tabGradient7.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPaneStripToolWindowGradient1.InactiveTabGradient = tabGradient7;
            dockPaneStripSkin1.ToolWindowGradient = dockPaneStripToolWindowGradient1;
            dockPanelSkin1.DockPaneStripSkin = dockPaneStripSkin1;
            this.DockPanelMain.Theme = new DockPanelTheme.PlainTheme(dockPanelSkin1);
            this.DockPanelMain.TabIndex = 7;
            // 
            // contextMenuStripParameter
            // 
            this.contextMenuStripParameter.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addParameterToolStripMenuItem});
            this.contextMenuStripParameter.Name = "contextMenuStripGroupTree";
            this.contextMenuStripParameter.Size = new System.Drawing.Size(152, 26);
            // 
            // addParameterToolStripMenuItem
            // 
            this.addParameterToolStripMenuItem.Name = "addParameterToolStripMenuItem";
            this.addParameterToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.addParameterToolStripMenuItem.Text = "Edit parameter";
            this.addParameterToolStripMenuItem.Click += new System.EventHandler(this.addParameterToolStripMenuItem_Click);
            // 
            // contextMenuStripDockTab
            // 
            this.contextMenuStripDockTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRenameTab,
            this.toolStripSeparator9,
            this.closeToolStripMenuItem});
            this.contextMenuStripDockTab.Name = "contextMenuStripDevice";
            this.contextMenuStripDockTab.Size = new System.Drawing.Size(149, 54);
            // 
            // toolStripMenuItemRenameTab
            // 
            this.toolStripMenuItemRenameTab.Name = "toolStripMenuItemRenameTab";
            this.toolStripMenuItemRenameTab.Size = new System.Drawing.Size(148, 22);
            this.toolStripMenuItemRenameTab.Text = "Change name";
            this.toolStripMenuItemRenameTab.Click += new System.EventHandler(this.toolStripMenuItemRenameTab_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(145, 6);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(148, 22);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // contextMenuStripGroup
            // 
            this.contextMenuStripGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadFromFileToolStripMenuItem,
            this.writeToFileToolStripMenuItem,
            this.writeToDeviceToolStripMenuItem,
            this.addGroupToolStripMenuItem});
            this.contextMenuStripGroup.Name = "contextMenuStripGroup";
            this.contextMenuStripGroup.Size = new System.Drawing.Size(154, 92);
            // 
            // loadFromFileToolStripMenuItem
            // 
            this.loadFromFileToolStripMenuItem.Name = "loadFromFileToolStripMenuItem";
            this.loadFromFileToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.loadFromFileToolStripMenuItem.Text = "Load from file";
            this.loadFromFileToolStripMenuItem.Click += new System.EventHandler(this.loadFromFileToolStripMenuItem_Click);
            // 
            // writeToFileToolStripMenuItem
            // 
            this.writeToFileToolStripMenuItem.Name = "writeToFileToolStripMenuItem";
            this.writeToFileToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.writeToFileToolStripMenuItem.Text = "Write to file";
            this.writeToFileToolStripMenuItem.Click += new System.EventHandler(this.writeToFileToolStripMenuItem_Click);
            // 
            // writeToDeviceToolStripMenuItem
            // 
            this.writeToDeviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newOfflineDeviceToolStripMenuItem,
            this.toolStripSeparator11});
            this.writeToDeviceToolStripMenuItem.Name = "writeToDeviceToolStripMenuItem";
            this.writeToDeviceToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.writeToDeviceToolStripMenuItem.Text = "Write to device";
            // 
            // addGroupToolStripMenuItem
            // 
            this.addGroupToolStripMenuItem.Name = "addGroupToolStripMenuItem";
            this.addGroupToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.addGroupToolStripMenuItem.Text = "Add group";
            this.addGroupToolStripMenuItem.Click += new System.EventHandler(this.addGroupToolStripMenuItem_Click);
            // 
            // newOfflineDeviceToolStripMenuItem
            // 
            this.newOfflineDeviceToolStripMenuItem.Name = "newOfflineDeviceToolStripMenuItem";
            this.newOfflineDeviceToolStripMenuItem.Size = new System.Drawing.Size(173, 22);
            this.newOfflineDeviceToolStripMenuItem.Text = "New offline Device";
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(170, 6);
            // 
            // importParameterUserCommentsToolStripMenuItem
            // 
            this.importParameterUserCommentsToolStripMenuItem.Name = "importParameterUserCommentsToolStripMenuItem";
            this.importParameterUserCommentsToolStripMenuItem.Size = new System.Drawing.Size(277, 22);
            this.importParameterUserCommentsToolStripMenuItem.Text = "Import Parameter User Comments";
            this.importParameterUserCommentsToolStripMenuItem.Click += new System.EventHandler(this.importParameterUserCommentsToolStripMenuItem_Click);
            // 
            // Parametereditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(936, 518);
            this.Controls.Add(this.SplitContainerMain);
            this.Controls.Add(this.ToolStrip);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.MenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.MenuStrip;
            this.Name = "Parametereditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Parametereditor";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.contextMenuStripPara.ResumeLayout(false);
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.MenuStrip.ResumeLayout(false);
            this.MenuStrip.PerformLayout();
            this.ToolStrip.ResumeLayout(false);
            this.ToolStrip.PerformLayout();
            this.SplitContainerMain.Panel1.ResumeLayout(false);
            this.SplitContainerMain.Panel2.ResumeLayout(false);
            this.SplitContainerMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuStripParameter.ResumeLayout(false);
            this.contextMenuStripDockTab.ResumeLayout(false);
            this.contextMenuStripGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView TreeViewMain;
        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.MenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStrip ToolStrip;
        private System.Windows.Forms.SplitContainer SplitContainerMain;
        private System.Windows.Forms.ToolStripButton ToolStripButton_Open;
        private System.Windows.Forms.ToolStripButton ToolStripButton_Save;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton ToolStripButton_Print;
        private System.Windows.Forms.ToolStripStatusLabel ToolStripStatusLabelTaltedex;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ToolStripButton_Remove;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPara;
        private System.Windows.Forms.ToolStripMenuItem ScopeStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolTip toolTipPara;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripParameter;
        private System.Windows.Forms.ToolStripMenuItem addParameterToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDockTab;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRenameTab;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripGroup;
        private System.Windows.Forms.ToolStripButton toolStripButton_MemCmd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton toolStripButton_ResetFlash;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view_nameToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view_descriptionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view_valueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view_dataTypeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem view_mnemonikToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extendedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scanDeviceForParametersToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem_exit;
        private System.Windows.Forms.ToolStripButton toolStripButtonSelectedDevice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem customViewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem minValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem maxValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem defaultValueToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private WeifenLuo.WinFormsUI.Docking.DockPanel DockPanelMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView ListViewEvents;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton ToolStripButton_CopyFileToDevice;
        private System.Windows.Forms.ToolStripMenuItem loadFromFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeToFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem writeToDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem newOfflineDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentDesktopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem desktop1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem desktop2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreDesktopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem desktop1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem desktop2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem desktop3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem desktop4ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem desktop3ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem desktop4ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem editSubstitutionalTextsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSubstitutionalTextFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton_ResetDevice;
        private System.Windows.Forms.ColumnHeader columnHeaderTime;
        private System.Windows.Forms.ColumnHeader columnHeaderMessage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNewDevice;
        private System.Windows.Forms.ToolStripMenuItem view_userCommentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editDeviceParameterUserCommentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadAllParametersOnStartupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importParameterUserCommentsToolStripMenuItem;
    }
}
