/*
 * Plots parameter time series with ZedGraph in a dockable window, on a left and a right Y axis.
 * Each parameter/sub-ID pair registered by a caller gets a checkable entry in both the "Signals
 * left" and "Signals right" menus, and the menu item's Tag links it to its data. UpdateGraph
 * rebuilds every curve from a caller-supplied list of series, drawing only the checked ones and
 * trimming them to the chosen time window. Sample-time selections travel out through
 * OscilloscopeSampleTimeChangedEvent and back in through SampleTimeChanged, while checked signals
 * are appended to the docking persist string. ListViewTextWriter redirects Console output into a
 * ListView one line per row.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO.Ports;
using ZedGraph;

namespace TALTEDEX.Parametereditor
{
	public class Oscilloscope : WeifenLuo.WinFormsUI.Docking.DockContent
	{
		/// <summary>
		/// Carries the chosen SampleTimeItem; it is raised as plain EventArgs, so handlers of
		/// OscilloscopeSampleTimeChangedEvent must cast e to reach it.
		/// </summary>
		public class SampleTimeEventArgs : EventArgs
		{
			public SampleTimeItem SampleTime {get; set; }
			public SampleTimeEventArgs(SampleTimeItem it)
			{
				this.SampleTime = it;
			}
		}
		
		private ZedGraph.ZedGraphControl Graph;
		public System.Windows.Forms.Timer timer_LoadValue;
		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSignalsRight;
		private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem1;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxWindow;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemSignalsLeft;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
		private System.Windows.Forms.ToolStripComboBox toolStripComboBoxSampleTime;
		
		/// <summary>
		/// Raised only on user or programmatic selection changes after the window is shown, because
		/// the combo handler is attached in Oscilloscope_Shown.
		/// </summary>
		public event EventHandler OscilloscopeSampleTimeChangedEvent = null;
		//the color palette
		private Color[] myColors = new System.Drawing.Color[] { Color.Red, Color.Blue, Color.Green, Color.Yellow, Color.Black, Color.DarkRed, Color.DarkBlue, Color.DarkGreen, Color.DarkCyan, Color.LightBlue};
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Builds the designer controls, applies the default pane look and fills both combo boxes;
		/// no entry is selected until the window is shown.
		/// </summary>
		public Oscilloscope(TALTEDEX.Interface.TALTEDEXParaInterface PInterface)
		{
			this.InitializeComponent();
			
			//set some defaults
			GraphPane pane = this.Graph.GraphPane;
			pane.Fill = new Fill(Color.Ivory, Color.Ivory);
			pane.Chart.Fill = pane.Fill;
			pane.YAxis.MajorGrid.IsVisible = true;
			pane.YAxis.MajorGrid.Color = System.Drawing.Color.Gray;
			
			// Add some elements to the selection lists
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(-1));
			// Window lengths in minutes; the -1 entry above shows as "all" and disables trimming
			// in GenerateGraphData, and 1440 shows as "24 h".
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(5));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(15));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(30));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(60));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(120));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(240));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(720));
			toolStripComboBoxWindow.Items.Add(new TimeLineItem(1440));
			
			// Sample times in seconds; 300 and 600 display as "5 min" and "10 min".
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(1));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(5));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(10));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(15));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(30));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(60));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(300));
			toolStripComboBoxSampleTime.Items.Add(new SampleTimeItem(600));

			this.Shown += new System.EventHandler(this.Oscilloscope_Shown);
		}
		
		/// <summary>
		/// Forwards the newly selected SampleTimeItem to subscribers; SelectedItem is null if
		/// nothing is selected, so handlers may receive a null SampleTime.
		/// </summary>
		private void toolStripComboBoxSampleTime_SelectedIndexChanged(object sender, EventArgs e)
		{
			SampleTimeItem SelectedSampleTime = toolStripComboBoxSampleTime.SelectedItem as SampleTimeItem;
			
			if(OscilloscopeSampleTimeChangedEvent != null)
				OscilloscopeSampleTimeChangedEvent(this, new SampleTimeEventArgs(SelectedSampleTime));
		}
		
		/// <summary>
		/// Selects the combo entry whose seconds equal it.SampleTime; with no match the selection
		/// stays as it is. Once the handler is attached, a changed selection here also raises
		/// OscilloscopeSampleTimeChangedEvent.
		/// </summary>
		public void SampleTimeChanged(SampleTimeItem it)
		{
			foreach(object o in toolStripComboBoxSampleTime.Items)
			{
				SampleTimeItem x = o as SampleTimeItem;
				if(x.SampleTime == it.SampleTime)
					toolStripComboBoxSampleTime.SelectedItem = x;
			}
		}
		
		/// <summary>
		/// Index 0 ("all" window, 1 s) is set before the handler is attached, so this initial
		/// selection raises no sample-time event.
		/// </summary>
		void Oscilloscope_Shown(object sender, EventArgs e)
		{
			this.toolStripComboBoxWindow.SelectedIndex = 0;
			this.toolStripComboBoxSampleTime.SelectedIndex = 0;
			this.toolStripComboBoxSampleTime.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxSampleTime_SelectedIndexChanged);
		}
		
		/// <summary>
		/// Extends the docking layout string with one ",&lt;ParameterID&gt;;&lt;SubID&gt;;L" or
		/// ";R" entry per checked signal; parameter 12, sub-ID 0 checked on the left adds
		/// ",12;0;L".
		/// </summary>
		protected override string GetPersistString()
		{
			string inifile =  base.GetPersistString();
			//look in Signals DropDownItems
			foreach(ToolStripMenuItem item in toolStripMenuItemSignalsLeft.DropDownItems)
			{
				object[] o= item.Tag as object[];
				if(o != null)
				{
					TALTEDEX.Interface.Parameter p = o[0] as TALTEDEX.Interface.Parameter;
					// Tags hold {Parameter, ushort SubID, bool isRight}; the unboxing cast only
					// works because AddParameterToGraph stores a ushort.
					ushort SubID = (ushort)o[1];
					if(item.Checked)
						inifile += "," + p.ParameterID.ToString() + ";" + SubID.ToString() + ";L";
				}
			}		
			foreach(ToolStripMenuItem item in toolStripMenuItemSignalsRight.DropDownItems)
			{
				object[] o= item.Tag as object[];
				if(o != null)
				{
					TALTEDEX.Interface.Parameter p = o[0] as TALTEDEX.Interface.Parameter;
					ushort SubID = (ushort)o[1];
					if(item.Checked)
						inifile += "," + p.ParameterID.ToString() + ";" + SubID.ToString() + ";R";
				}
			}
			return inifile;
		}
		
		/// <summary>
		/// Returns a new list holding the points whose X, read as an XDate, is at or after
		/// min_time; the source list is not changed and point order is kept.
		/// </summary>
		private PointPairList SelectTimeFrame(PointPairList p, DateTime min_time)
		{
			PointPairList xlist = new PointPairList();

			foreach(PointPair x in p)
			{
				ZedGraph.XDate dt = new ZedGraph.XDate(x.X);
				if(dt.DateTime.CompareTo(min_time) >= 0)
					xlist.Add(x);
			}
			return xlist;
		}
		
		/// <summary>
		/// color_index must lie within the ten-entry palette; callers wrap it back to 0 after the
		/// last color.
		/// </summary>
		private LineItem DrawParameterPointPairList(GraphPane pane, PointPairList p,int color_index, string name)
		{
			LineItem li = pane.AddCurve(name, p, myColors[color_index], SymbolType.None);
			li.Line.Width = 3.0f;
			return li;
		}
		
		/// <summary>
		/// Adds one curve per checked menu entry for each series in GraphParaList, then sets axis
		/// visibility and recomputes scales. Callers clear CurveList first, as UpdateGraph does.
		/// </summary>
		private void GenerateGraphData(List<ParameterPointPairList> GraphParaList)
		{
			GraphPane pane = this.Graph.GraphPane;
			pane.XAxis.Type = AxisType.Date;
			pane.Fill = new Fill(Color.Ivory, Color.Ivory);
			pane.Chart.Fill = pane.Fill;
			pane.YAxis.MajorGrid.IsVisible = true;
			pane.YAxis.MajorGrid.Color = System.Drawing.Color.Gray;
			pane.Title.IsVisible = false;
			pane.XAxis.Title.Text = "Time";
			pane.YAxis.Title.Text = "Value Left";

			
			bool HasRightYAxis = false;
			bool UseTimeWindow = false;
			// min_time is now minus the window; for 15 that is fifteen minutes ago. For "all" (-1)
			// it moves a minute ahead but is ignored because UseTimeWindow stays false.
			DateTime min_time = DateTime.Now;
			TimeLineItem tli = toolStripComboBoxWindow.SelectedItem as TimeLineItem;
			if(tli != null)
			{
				if(tli.Minutes > 0)
					UseTimeWindow = true;
				min_time = min_time.AddMinutes(-tli.Minutes);
			}
			
			
			
			//look in Signals left DropDownItems
			int color_index = 0;
			// A series is checked against the left menu and then the right one, so it can be drawn
			// twice, once per axis; each drawn curve takes the next palette color.
			foreach(ParameterPointPairList GraphPara in GraphParaList)
			{
				bool IsSelected = false;
				foreach(ToolStripMenuItem item in toolStripMenuItemSignalsLeft.DropDownItems)
				{
					object[] o= item.Tag as object[];
					if(o != null)
					{
						TALTEDEX.Interface.Parameter p = o[0] as TALTEDEX.Interface.Parameter;
						ushort SubID = (ushort)o[1];
						if(item.Checked)
						{
							// Parameters match by reference, so the series must carry the same
							// Parameter object that was registered.
							if(p == GraphPara.Parameter)
							{
								if(SubID == GraphPara.SubID)
								{
									IsSelected = true;
									break;
								}
							}
						}
					}
				}
				
				if(IsSelected)
				{
					PointPairList p = GraphPara.PointPairList;
					
					if(UseTimeWindow)
						p = SelectTimeFrame(p, min_time);
					
					string name = GraphPara.Parameter.Name;
					// Curve labels show the sub-ID in brackets only for multi-sub-ID parameters,
					// e.g. "Temp[2]", while menu text uses a space instead.
					if(GraphPara.Parameter.SubIDCount > 1)
						name += "[" + GraphPara.SubID.ToString() + "]";
					
					LineItem li = DrawParameterPointPairList(pane, p, color_index, name);
					color_index ++;
					if(color_index >= myColors.Length)
						color_index = 0;
				}
				
				//Look in Signals right DropDownItems
				IsSelected = false;
				foreach(ToolStripMenuItem item in toolStripMenuItemSignalsRight.DropDownItems)
				{
					object[] o= item.Tag as object[];
					if(o != null)
					{
						TALTEDEX.Interface.Parameter p = o[0] as TALTEDEX.Interface.Parameter;
						ushort SubID = (ushort)o[1];
						if(item.Checked)
						{
							if(p == GraphPara.Parameter)
							{
								if(SubID == GraphPara.SubID)
								{
									IsSelected = true;
									break;
								}
							}
						}
					}
				}
				
				if(IsSelected)
				{
					PointPairList p = GraphPara.PointPairList;
					
					if(UseTimeWindow)
						p = SelectTimeFrame(p, min_time);
					
					string name = GraphPara.Parameter.Name;
					if(GraphPara.Parameter.SubIDCount > 1)
						name += "[" + GraphPara.SubID.ToString() + "]";
					
					LineItem li = DrawParameterPointPairList(pane, p, color_index, name);
					// Binds this curve to the secondary (right) axis.
					li.IsY2Axis = true;
					HasRightYAxis = true;
					color_index ++;
					if(color_index >= myColors.Length)
						color_index = 0;
				}
			}
			
			// The right axis is shown only when at least one right-side curve was drawn in this
			// pass.
			if(HasRightYAxis)
			{
				pane.Y2Axis.Title.Text = "Value Right";
				pane.Y2Axis.IsVisible = true;
			}
			else
			{
				pane.Y2Axis.IsVisible = false;
			}

			// While the user has not zoomed, the left axis is pinned to start at 0; zoomed views
			// keep their own scale.
			if(this.Graph.GraphPane.ZoomStack.Count == 0)
				this.Graph.GraphPane.YAxis.Scale.Min = 0;
			
			// Recalculates axis scales for the curves just added; it must run after all curves
			// exist.
			this.Graph.AxisChange();
		}
		
		/// <summary>
		/// Returns false only for STRING parameters; every other data type is accepted.
		/// </summary>
		private static bool IsParameterOkForScope(TALTEDEX.Interface.Parameter p)
		{
			if(p.DataType == TALTEDEX.Interface.Parameter.DataTypes.STRING)
				return false;
			return true;
		}
		
		/// <summary>
		/// Returns false when the pair is already in the left menu; otherwise adds an unchecked
		/// entry to both menus and returns true. Only the left list is searched for duplicates.
		/// </summary>
		public bool AddParameterToGraph(TALTEDEX.Interface.Parameter p, ushort SubID)
		{
			foreach(ToolStripMenuItem existing in toolStripMenuItemSignalsLeft.DropDownItems)
			{
				object[] o= existing.Tag as object[];
				if(o != null)
				{
					TALTEDEX.Interface.Parameter param = o[0] as TALTEDEX.Interface.Parameter;
					ushort sub_id = (ushort)o[1];
					if(param == p)
					{
						if(sub_id == SubID)
						{
							return false;
						}
					}
				}
			}

			string s = p.Name;
			// A parameter with more than one sub-ID gets its sub-ID appended, e.g. "Pressure 3".
			if(p.SubIDCount > 1)
			{
				s += " " + SubID.ToString();
			}

			//Add Parameter to left Y-Axis Signal List
			ToolStripMenuItem item = new ToolStripMenuItem();
			item.AutoSize = false;
			item.Text = s;
			item.CheckOnClick = true;
			item.Checked = false;
			item.CheckState = CheckState.Unchecked;
			// The third Tag element marks the right-axis entry (true) against the left one
			// (false).
			item.Tag = new object[]{p, SubID, false};
			item.Size = new System.Drawing.Size(220, 22);
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			item.RightToLeft = RightToLeft.Yes;
			item.TextImageRelation = TextImageRelation.ImageBeforeText;
			item.Enabled = true;

			toolStripMenuItemSignalsLeft.DropDownItems.Add(item);
						
			//Add Parameter to right Y-Axis Signal List
			item = new ToolStripMenuItem();
			item.AutoSize = false;
			item.Text = s;
			item.CheckOnClick = true;
			item.Checked = false;
			item.CheckState = CheckState.Unchecked;
			item.Tag = new object[]{p, SubID, true};
			item.Size = new System.Drawing.Size(220, 22);
			item.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			item.RightToLeft = RightToLeft.Yes;
			item.TextImageRelation = TextImageRelation.ImageBeforeText;
			item.Enabled = true;

			toolStripMenuItemSignalsRight.DropDownItems.Add(item);
			return true;
		}
		
		/// <summary>
		/// Removes the first matching entry from each menu. The break right after Remove is needed
		/// because changing a collection during foreach would throw on the next step. Returns true
		/// even when nothing was found.
		/// </summary>
		public bool RemoveParameterFromGraph(TALTEDEX.Interface.Parameter p, ushort SubID)
		{
			foreach(ToolStripMenuItem item in toolStripMenuItemSignalsLeft.DropDownItems)
			{
				object[] o= item.Tag as object[];
				if(o != null)
				{
					TALTEDEX.Interface.Parameter param = o[0] as TALTEDEX.Interface.Parameter;
					ushort sub_id = (ushort)o[1];
					if(param == p)
					{
						if(sub_id == SubID)
						{
							toolStripMenuItemSignalsLeft.DropDownItems.Remove(item);
							break;
						}
					}
				}
			}
			foreach(ToolStripMenuItem item in toolStripMenuItemSignalsRight.DropDownItems)
			{
				object[] o= item.Tag as object[];
				if(o != null)
				{
					TALTEDEX.Interface.Parameter param = o[0] as TALTEDEX.Interface.Parameter;
					ushort sub_id = (ushort)o[1];
					if(param == p)
					{
						if(sub_id == SubID)
						{
							toolStripMenuItemSignalsRight.DropDownItems.Remove(item);
							break;
						}
					}
				}
			}

			return true;
		}
		
		/// <summary>
		/// Checks the first matching entry on the chosen side without unchecking others or
		/// redrawing; the curve appears on the next UpdateGraph. Always returns true.
		/// </summary>
		public bool SelectParameter(TALTEDEX.Interface.Parameter p, ushort SubID, bool RightAxis)
		{
			if(RightAxis)
			{
				foreach(ToolStripMenuItem item in toolStripMenuItemSignalsRight.DropDownItems)
				{
					object[] o= item.Tag as object[];
					if(o != null)
					{
						TALTEDEX.Interface.Parameter param = o[0] as TALTEDEX.Interface.Parameter;
						ushort sub_id = (ushort)o[1];
						if(param == p)
						{
							if(sub_id == SubID)
							{
								item.Checked = true;
								break;
							}
						}
					}
				}
			}
			else
			{
				foreach(ToolStripMenuItem item in toolStripMenuItemSignalsLeft.DropDownItems)
				{
					object[] o= item.Tag as object[];
					if(o != null)
					{
						TALTEDEX.Interface.Parameter param = o[0] as TALTEDEX.Interface.Parameter;
						ushort sub_id = (ushort)o[1];
						if(param == p)
						{
							if(sub_id == SubID)
							{
								item.Checked = true;
								break;
							}
						}
					}
				}
			}

			return true;
		}
		
		/// <summary>
		/// Prints the graph with the printer settings chosen in the dialog; cancelling prints
		/// nothing.
		/// </summary>
		private void ToolStripButton_Print_Click(object sender, EventArgs e)
		{
			PrintDialog pd = new PrintDialog();

			if(pd.ShowDialog() == DialogResult.OK)
			{
				this.Graph.PrintDocument.PrinterSettings = pd.PrinterSettings;
				this.Graph.PrintDocument.Print();
			}
		}
		
		/// <summary>
		/// Writes the plotted curves as CSV; any failure while creating or writing the file is
		/// caught and shown in an error box.
		/// </summary>
		private void toolStripButton_Export_Click(object sender, EventArgs e)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			
			sfd.Filter = "Comma separated values (*.csv)|*.csv";
			if(sfd.ShowDialog() == DialogResult.OK)
			{
				string FileName = sfd.FileName;
				try
				{
					using (TextWriter tw = new StreamWriter(FileName))    
					{ 
						WriteCsvDataToStream(tw);
					}
				}
				catch
				{
					Interface.Forms.InfoBox.Show("Save File Error", "An Error has occurd", String.Empty, String.Empty, Interface.Forms.InfoBox.InfoBoxButtons.OK, Interface.Forms.InfoBox.InfoBoxIcons.Error);
				}
			}
		}
		
		/// <summary>
		/// Merges all curves into rows keyed by timestamp truncated to whole seconds, sorted
		/// ascending. Each row has one column per curve in CurveList order; a curve without a point
		/// in that second contributes 0, and two points of one curve in the same second leave the
		/// later one.
		/// </summary>
		void WriteCsvDataToStream(TextWriter writer)
		{
			SortedDictionary<DateTime, List<double>> dt_dictionary = new SortedDictionary<DateTime, List<double>>();
			
			int ColumnCount = this.Graph.GraphPane.CurveList.Count;
			int column_counter = 0;
			
			string Header = String.Empty;
			
			// Semicolon-separated header: two fixed date and time column names, then one column
			// per curve label.
			Header = "Datum;Uhrzeit;";
			foreach(CurveItem ci in this.Graph.GraphPane.CurveList)
			{
				Header += ci.Label.Text + ";";
				
				//get all values
				for(int i=0; i<ci.NPts; i++)
				{
					double x = ci.Points[i].X;
					double y = ci.Points[i].Y;
					
					List<double> row_data;
					
					ZedGraph.XDate xd = new ZedGraph.XDate(x);
					// Drops the sub-second ticks, so 12:00:05.750 becomes 12:00:05 and points from
					// different curves within that second share a row.
					DateTime xd_time = xd.DateTime.AddTicks(-(xd.DateTime.Ticks % TimeSpan.TicksPerSecond));
					
					if(!dt_dictionary.TryGetValue(xd_time, out row_data))
					{
						//if not Datetime is not found add DateTime to Dictionary and
						// add a List with ColumnCours items, for the ParameterValues
						row_data = new List<double>();
						dt_dictionary[xd_time] = row_data;
						
						// Pre-fills every column with 0 so curves without a point at this time
						// still yield a value.
						for(int j=0; j<ColumnCount; j++)
							row_data.Add(0);
					}
					//Parameter value to the List
					row_data[column_counter] = y;
				}
				
				column_counter++;
			}
			
			//at this point we have all data 
			
			// write header
			writer.WriteLine(Header);
			
			foreach(DateTime key in dt_dictionary.Keys)
			{
				// Date, time and values use the current culture's formatting, and every field,
				// including the last, ends with a semicolon.
				writer.Write(key.ToShortDateString() + ";" + key.ToLongTimeString() + ";");
				List<double> row_data = dt_dictionary[key];
				foreach(double value in row_data)
					writer.Write(value.ToString() + ";");
				writer.Write(writer.NewLine);
			}
		}
		
		/// <summary>
		/// Clears all curves, rebuilds them from GraphParaList and redraws. Errors are written to
		/// Console, which ListViewTextWriter may route into a ListView.
		/// </summary>
		public void UpdateGraph(List<ParameterPointPairList> GraphParaList)
		{
			try
			{
				if(this.Graph.GraphPane.CurveList != null)
					this.Graph.GraphPane.CurveList.Clear();
				GenerateGraphData(GraphParaList);
				this.Graph.Refresh();
				this.Graph.Invalidate();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Failed to update the graph: " + ex.Message);
			}
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Oscilloscope));
			this.Graph = new ZedGraph.ZedGraphControl();
			this.timer_LoadValue = new System.Windows.Forms.Timer(this.components);
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exportToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSignalsLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSignalsRight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripComboBoxWindow = new System.Windows.Forms.ToolStripComboBox();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripComboBoxSampleTime = new System.Windows.Forms.ToolStripComboBox();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Graph
			// 
			this.Graph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Graph.Location = new System.Drawing.Point(0, 27);
			this.Graph.Name = "Graph";
			this.Graph.ScrollGrace = 0;
			this.Graph.ScrollMaxX = 0;
			this.Graph.ScrollMaxY = 0;
			this.Graph.ScrollMaxY2 = 0;
			this.Graph.ScrollMinX = 0;
			this.Graph.ScrollMinY = 0;
			this.Graph.ScrollMinY2 = 0;
			this.Graph.Size = new System.Drawing.Size(743, 396);
			this.Graph.TabIndex = 3;
			// 
			// menuStrip1
			// 
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FileToolStripMenuItem,
			this.toolStripMenuItemSignalsLeft,
			this.toolStripMenuItemSignalsRight,
			this.toolStripMenuItem1,
			this.toolStripComboBoxWindow,
			this.toolStripMenuItem2,
			this.toolStripComboBoxSampleTime});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(743, 27);
			this.menuStrip1.TabIndex = 4;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// FileToolStripMenuItem
			// 
			this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.printToolStripMenuItem,
			this.exportToolStripMenuItem1});
			this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
			this.FileToolStripMenuItem.Size = new System.Drawing.Size(37, 23);
			this.FileToolStripMenuItem.Text = "&File";
			// 
			// printToolStripMenuItem
			// 
			this.printToolStripMenuItem.Name = "printToolStripMenuItem";
			this.printToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
			this.printToolStripMenuItem.Text = "Print";
			this.printToolStripMenuItem.Click += new System.EventHandler(this.ToolStripButton_Print_Click);
			// 
			// exportToolStripMenuItem1
			// 
			this.exportToolStripMenuItem1.Name = "exportToolStripMenuItem1";
			this.exportToolStripMenuItem1.Size = new System.Drawing.Size(107, 22);
			this.exportToolStripMenuItem1.Text = "Export";
			this.exportToolStripMenuItem1.Click += new System.EventHandler(this.toolStripButton_Export_Click);
			// 
			// toolStripMenuItemSignalsLeft
			// 
			this.toolStripMenuItemSignalsLeft.Image = global::TALTEDEX.Parametereditor.Properties.Resources.Icon_Lupe16;
			this.toolStripMenuItemSignalsLeft.Name = "toolStripMenuItemSignalsLeft";
			this.toolStripMenuItemSignalsLeft.Size = new System.Drawing.Size(92, 23);
			this.toolStripMenuItemSignalsLeft.Text = "Signals left";
			// 
			// toolStripMenuItemSignalsRight
			// 
			this.toolStripMenuItemSignalsRight.Image = global::TALTEDEX.Parametereditor.Properties.Resources.Icon_Lupe16;
			this.toolStripMenuItemSignalsRight.Name = "toolStripMenuItemSignalsRight";
			this.toolStripMenuItemSignalsRight.Size = new System.Drawing.Size(100, 23);
			this.toolStripMenuItemSignalsRight.Text = "Signals right";
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(49, 23);
			this.toolStripMenuItem1.Text = "Time:";
			// 
			// toolStripComboBoxWindow
			// 
			this.toolStripComboBoxWindow.Name = "toolStripComboBoxWindow";
			this.toolStripComboBoxWindow.Size = new System.Drawing.Size(75, 23);
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(88, 23);
			this.toolStripMenuItem2.Text = "SampleTime:";
			// 
			// toolStripComboBoxSampleTime
			// 
			this.toolStripComboBoxSampleTime.Name = "toolStripComboBoxSampleTime";
			this.toolStripComboBoxSampleTime.Size = new System.Drawing.Size(75, 23);
			// 
			// Oscilloscope
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(743, 423);
			this.Controls.Add(this.Graph);
			this.Controls.Add(this.menuStrip1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "Oscilloscope";
			this.TabText = "Graph";
			this.Text = "Graph";
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
	
	/// <summary>
	/// Time window in minutes; ToString gives "all" for -1, "N min" below 60, and whole hours by
	/// integer division otherwise, so 90 shows as "1 h".
	/// </summary>
	class TimeLineItem
	{
		public int Minutes;
		
		public override string ToString()
		{
			if(Minutes == -1)
				return "all";
			else if(Minutes < 60)
				return Minutes + " min";
			else 
				return (Minutes / 60) + " h";
		}
		
		public TimeLineItem(int Minutes)
		{
			this.Minutes = Minutes;
		}
	}
	
	/// <summary>
	/// Below 60 seconds the label is "N s"; above that it uses integer minutes, so 90 shows as "1
	/// min".
	/// </summary>
	public class SampleTimeItem
	{
		/// <summary>SampleTime in seconds</summary>
		public int SampleTime {get; set; }
		
		public override string ToString()
		{
			if(SampleTime < 60)
				return SampleTime + " s";
			else 
				return (SampleTime / 60) + " min";
		}
		
		/// <summary>
		/// SampleTime in seconds
		/// </summary>
		/// <param name="Seconds"></param>
		public SampleTimeItem(int Seconds)
		{
			this.SampleTime = Seconds;
		}
	}
	/// <summary>
	/// One series for one parameter/sub-ID pair; GenerateGraphData takes curve colors from the
	/// palette rather than from Color.
	/// </summary>
	public class ParameterPointPairList
	{
		public TALTEDEX.Interface.Parameter Parameter;
		public PointPairList PointPairList;
		public ushort SubID;
		public System.Drawing.Color Color;
		
		public ParameterPointPairList(TALTEDEX.Interface.Parameter p, ushort sub, PointPairList l, System.Drawing.Color col)
		{
			this.Parameter = p;
			this.PointPairList = l;
			this.SubID = sub;
			this.Color = col;
		}
	}
	
	/// <summary>
	/// Label always ends in " s", whatever the value.
	/// </summary>
	class SampleRateItem
	{
		public int SampleRate;
		
		public override string ToString()
		{
			return SampleRate + " s";
		}
		
		public SampleRateItem(int SampleRate)
		{
			this.SampleRate = SampleRate;
		}
	}
	
	/// <summary>
	/// Constructing one replaces Console.Out and Console.Error with this writer; each completed
	/// line becomes a ListView row holding the current short time and the text.
	/// </summary>
	public class ListViewTextWriter : System.IO.TextWriter
	{
		private class StringEventArgs : EventArgs
		{
			public string value;
			
			public StringEventArgs(string value)
			{
				this.value = value;
			}
		}
		
		private ListView View;
		
		public ListViewTextWriter(ListView View)
		{
			this.View = View;
			Console.SetOut(this);
			Console.SetError(this);
		}
		
		delegate void InvokeWriteLineDelegate(object sender, EventArgs args);
		
		private string Line = String.Empty;
		
		// Write(string), WriteLine() and the other overloads end here: a line is shown when it is complete
		public override void Write(char value)
		{
			// '\n' closes the buffered line and '\r' is dropped, so "a\r\n" yields a single row
			// "a".
			if (value == '\n')
			{
				WriteLine(Line);
				Line = String.Empty;
			}
			else if (value != '\r')
				Line += value;
		}
		
		/// <summary>
		/// Adds the row on the ListView's UI thread; Invoke blocks the calling thread until the row
		/// has been added.
		/// </summary>
		public override void WriteLine(string value)
		{
			InvokeEventDelegate del = new InvokeEventDelegate(InvokedWriteLine);
			if (View.InvokeRequired)
			{
				View.Invoke(del, new object[] { this, new StringEventArgs(value) });
			}
			else
				InvokedWriteLine(this, new StringEventArgs(value));
		}
		
		delegate void InvokeEventDelegate(object sender, EventArgs args);
		private void InvokedWriteLine(object sender, EventArgs args)
		{
			// Builds a row with the time as item text and the message as its first subitem.
			string value = (args as StringEventArgs).value;
			
			ListViewItem item = new ListViewItem();
			item.Text = DateTime.Now.ToShortTimeString();
			
			ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
			subItem.Text = value;
			item.SubItems.Add(subItem);
			
			View.Items.Add(item);
		}
		
		/// <summary>
		/// TextWriter requires an encoding; UTF-16 is reported, and text only goes into the
		/// ListView.
		/// </summary>
		public override System.Text.Encoding Encoding
		{
			get
			{
				return System.Text.Encoding.Unicode;
			}
		}
	}
}
