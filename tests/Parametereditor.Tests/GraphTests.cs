/*
 * Opens the Fan list, graphs its parameters through the right-click Graph menu and checks the
 * Oscilloscope windows this creates. It covers curves fed by sampling, the left and right signal
 * menus, the time window and sample time boxes, CSV export, printing and the saved desktop. The
 * helpers read private editor fields through the harness: GraphParaList holds one point list per
 * graphed signal, and UpdateGraph redraws a window from those lists. Tests that supply their own
 * points first pause the background worker, so that sampled values don't mix in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using TALTEDEX.Parametereditor.Forms;
using Xunit;
using ZedGraph;

namespace Parametereditor.Tests
{
    public class GraphTests
    {
        /// <summary>
        /// Single needs exactly one open group list; these tests open only Fan.
        /// </summary>
        static DockParaListView List(EditorHarness h) { return h.Field<List<DockParaListView>>("ListViews").Single(); }
        static List<Oscilloscope> Graphs(EditorHarness h) { return h.Field<List<Oscilloscope>>("GraphViews"); }
        static List<ParameterPointPairList> Data(EditorHarness h) { return h.Field<List<ParameterPointPairList>>("GraphParaList"); }
        static GraphPane Pane(Oscilloscope g) { return g.Controls.OfType<ZedGraphControl>().Single().GraphPane; }
        static ToolStripMenuItem Menu(Oscilloscope g, string text) { return g.MainMenuStrip.Items.OfType<ToolStripMenuItem>().First(i => i.Text == text); }
        static ToolStripMenuItem Signal(Oscilloscope g, string side, string name) { return Menu(g, side).DropDownItems.OfType<ToolStripMenuItem>().First(i => i.Text == name); }
        /// <summary>
        /// Index 0 is the time window box and index 1 the sample time box.
        /// </summary>
        static ToolStripComboBox Combo(Oscilloscope g, int n) { return g.MainMenuStrip.Items.OfType<ToolStripComboBox>().ElementAt(n); }

        // Right-clicks the value cell of a parameter in the Fan list and picks Graph > entry
        static void GraphMenu(EditorHarness h, ushort id, string entry)
        {
            ParameterListView v = List(h).ListViewParameter;
            ListViewItem item = v.Items.Cast<ListViewItem>().First(i => ((ParameterListView.ParameterListViewItemInfo)i.Tag).Parameter.ParameterID == id);
            item.Selected = true;
            // SubItems[2] is the value cell, and the right click lands 2 px inside it before the
            // Graph entry is clicked.
            System.Drawing.Rectangle cell = item.SubItems[2].Bounds;
            EditorHarness.Raise(v, "OnMouseClick", new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
            ContextMenuStrip menu = h.Field<ContextMenuStrip>("contextMenuStripPara");
            ToolStripMenuItem graph = menu.Items.OfType<ToolStripMenuItem>().First(i => i.Text == "Graph");
            // The entry is "New Window" for a new graph, or the tab text of an open graph such as
            // "Graph 1" to add the signal to that graph.
            graph.DropDownItems.Cast<ToolStripItem>().First(i => i.Text == entry).PerformClick();
            menu.Close();
            // Pumping 200 ms with a condition that never holds lets the new window and its curves
            // settle.
            EditorHarness.Pump(() => false, 200);
        }

        static Oscilloscope GraphOfFanSpeed(EditorHarness h)
        {
            h.DoubleClickNode(h.FindNode(h.Tree.Nodes, "Fan"));
            GraphMenu(h, 121, "New Window");
            // The newest window is the last one in GraphViews.
            return Graphs(h).Last();
        }

        // Stops the background sampling so that a test feeds the points itself
        static void Pause(EditorHarness h)
        {
            h.Editor.PauseBackgroundCommunication = true;
            // Once the worker has finished its current pass, no sampled point can land in the
            // lists after the test clears them.
            EditorHarness.Pump(() => !h.Field<BackgroundWorker>("LoadValuesBackgroundWorker").IsBusy);
        }

        [Fact]
        public void NewWindowPlotsSampledValueAndGraphEntryAddsToIt()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g = GraphOfFanSpeed(h);
                Assert.Equal("Graph 1", g.TabText);
                Assert.True(Signal(g, "Signals left", "Fan speed").Checked);
                Assert.False(Signal(g, "Signals right", "Fan speed").Checked);
                // The first sample comes from the background worker, so the check pumps for up to
                // 3 s; the demo fan speed starts at 1500.
                Assert.True(EditorHarness.Pump(() => Pane(g).CurveList.Count == 1 && Pane(g).CurveList[0].NPts > 0, 3000));
                Assert.Equal("Fan speed", Pane(g).CurveList[0].Label.Text);
                Assert.Equal(1500, Pane(g).CurveList[0].Points[0].Y);

                Assert.True(h.Device.Parameters[121].WriteToDevice("1750", 0));
                // The written value appears as the newest point of the curve after later samples.
                Assert.True(EditorHarness.Pump(() => Pane(g).CurveList[0].Points[Pane(g).CurveList[0].NPts - 1].Y == 1750, 3000));

                GraphMenu(h, 120, "Graph 1");
                // Adding a signal to "Graph 1" keeps a single window and checks the new signal on
                // the left side.
                Assert.Single(Graphs(h));
                Assert.True(Signal(g, "Signals left", "Operating mode").Checked);
                Assert.True(EditorHarness.Pump(() => Pane(g).CurveList.Any(c => c.Label.Text == "Operating mode" && c.NPts > 0), 3000));
            }
        }

        [Fact]
        public void RightSignalGetsOneRightAxisLabelledValueRight()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g = GraphOfFanSpeed(h);
                // AddParameter with sub ID 2 makes sub 2 of the array parameter 102 a signal. Its
                // menu entry reads "Sensor temperatures 2", while the curve label reads "Sensor
                // temperatures[2]".
                h.Editor.AddParameter(h.Device.Parameters[102], 2);
                ToolStripMenuItem right = Signal(g, "Signals right", "Sensor temperatures 2");
                right.PerformClick();
                for (int i = 0; i < 3; i++) g.UpdateGraph(Data(h));

                GraphPane pane = Pane(g);
                // One right signal gives exactly one Y2 axis, titled "Value Right".
                Assert.Equal(1, pane.Y2AxisList.Count);
                Assert.True(pane.Y2Axis.IsVisible);
                Assert.Equal("Value Right", pane.Y2Axis.Title.Text);
                Assert.Equal("Sensor temperatures[2]", pane.CurveList.Single(c => c.IsY2Axis).Label.Text);

                // A second click unchecks the entry; after a redraw the right axis is hidden and
                // no curve sits on it.
                right.PerformClick();
                g.UpdateGraph(Data(h));
                Assert.False(pane.Y2Axis.IsVisible);
                Assert.DoesNotContain(pane.CurveList, c => c.IsY2Axis);
            }
        }

        [Fact]
        public void TimeWindowKeepsOnlyPointsInsideIt()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g = GraphOfFanSpeed(h);
                Pause(h);
                PointPairList points = Data(h).Single().PointPairList;
                points.Clear();
                // The points lie 20, 10 and 1 minutes back, with the minute count as Y, so the
                // number of points kept shows which window applied.
                foreach (int minutes in new[] { 20, 10, 1 }) points.Add(new XDate(DateTime.Now.AddMinutes(-minutes)), minutes);

                ToolStripComboBox window = Combo(g, 0);
                Assert.Equal(new[] { "all", "5 min", "15 min", "30 min", "1 h", "2 h", "4 h", "12 h", "24 h" }, window.Items.Cast<object>().Select(i => i.ToString()));
                // Each pair is a box index and the expected point count: "5 min" keeps only the 1
                // min point, "15 min" keeps the 10 and 1 min points, and "all" keeps all 3.
                foreach (int[] selection in new[] { new[] { 1, 1 }, new[] { 2, 2 }, new[] { 0, 3 } })
                {
                    window.SelectedIndex = selection[0];
                    g.UpdateGraph(Data(h));
                    Assert.Equal(selection[1], Pane(g).CurveList[0].NPts);
                }
            }
        }

        [Fact]
        public void SampleTimeOfOneGraphSetsAllGraphsAndDividesSampling()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g1 = GraphOfFanSpeed(h);
                GraphMenu(h, 120, "New Window");
                Oscilloscope g2 = Graphs(h)[1];
                Pause(h);

                Combo(g1, 1).SelectedIndex = 1;
                // A sample time chosen in one window is mirrored into the sample time box of every
                // other window.
                Assert.Equal(5, ((SampleTimeItem)Combo(g2, 1).SelectedItem).SampleTime);
                // Index 1 stands for 5, and that value becomes the editor's SampleDivider.
                Assert.Equal(5, h.Field<int>("SampleDivider"));

                PointPairList points = Data(h)[0].PointPairList;
                int n = points.Count;
                MethodInfo load = typeof(TALTEDEX.Parametereditor.Parametereditor).GetMethod("LoadValuesForGraph", BindingFlags.NonPublic | BindingFlags.Instance);
                // With a divider of 5, the first four calls to LoadValuesForGraph add no point and
                // the fifth adds one. Reflection calls the private method directly because
                // sampling is paused.
                for (int i = 0; i < 4; i++) load.Invoke(h.Editor, null);
                Assert.Equal(n, points.Count);
                load.Invoke(h.Editor, null);
                Assert.True(points.Count > n);

                // Choosing index 0 in the second window brings both windows and the divider back
                // to 1.
                Combo(g2, 1).SelectedIndex = 0;
                Assert.Equal(1, ((SampleTimeItem)Combo(g1, 1).SelectedItem).SampleTime);
                Assert.Equal(1, h.Field<int>("SampleDivider"));
            }
        }

        [Fact]
        public void ExportWritesOneCsvRowPerTimeStampOfBothCurves()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g = GraphOfFanSpeed(h);
                GraphMenu(h, 120, "Graph 1");
                Pause(h);
                DateTime t0 = new DateTime(2024, 3, 5, 10, 0, 0);
                PointPairList fan = Data(h)[0].PointPairList, mode = Data(h)[1].PointPairList;
                fan.Clear();
                mode.Clear();
                fan.Add(new XDate(t0), 1500);
                // The two curves share no time stamp: fan speed has points at 0 s and 2 s,
                // operating mode at 1 s.
                mode.Add(new XDate(t0.AddSeconds(1)), 2);
                fan.Add(new XDate(t0.AddSeconds(2)), 1600);
                g.UpdateGraph(Data(h));

                string csv = Path.Combine(h.DeviceDir, "graph.csv");
                EditorHarness.OnDialogs(EditorHarness.FileName(csv));
                Menu(g, "&File").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Export").PerformClick();

                Func<int, string> row = s => t0.AddSeconds(s).ToShortDateString() + ";" + t0.AddSeconds(s).ToLongTimeString() + ";";
                // Export writes one row per distinct time stamp, with date and time columns. A
                // curve without a point at that time is written as 0; for example, the 1 s row
                // gives fan 0 and mode 2.
                Assert.Equal(new[] { "Datum;Uhrzeit;Fan speed;Operating mode;", row(0) + "1500;0;", row(1) + "0;2;", row(2) + "1600;0;" }, File.ReadAllLines(csv));
            }
        }

        // No printer exists here: Cancel leaves the dialog before PrintDocument.Print
        [Fact]
        public void PrintOpensThePrintDialog()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g = GraphOfFanSpeed(h);
                // seen records each dialog that was answered, so Single also proves that only the
                // print dialog opened.
                List<string> seen = EditorHarness.OnDialogs(EditorHarness.Click("Cancel"));
                Menu(g, "&File").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "Print").PerformClick();
                Assert.StartsWith("Print: &Name:", seen.Single());
            }
        }

        [Fact]
        public void SavedDesktopReopensGraphWithItsCheckedSignals()
        {
            using (EditorHarness h = new EditorHarness())
            {
                Oscilloscope g = GraphOfFanSpeed(h);
                GraphMenu(h, 120, "Graph 1");
                Signal(g, "Signals left", "Operating mode").PerformClick();
                // Operating mode is unchecked on the left and checked on the right, so the
                // restored graph has to reproduce this move.
                Signal(g, "Signals right", "Operating mode").PerformClick();
                TreeNode device = h.Tree.Nodes[0];
                h.Tree.SelectedNode = device;
                // The device node is selected and clicked before desktop 1 is saved;
                // desktop1ToolStripMenuItem1 later restores that desktop.
                EditorHarness.Raise(h.Tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(device, MouseButtons.Left, 1, 0, 0));
                h.Field<ToolStripMenuItem>("desktop1ToolStripMenuItem").PerformClick();

                g.Close();
                List(h).Close();
                // Closing the graph removes it from GraphViews, and the wait ensures the restore
                // starts with no graph open.
                EditorHarness.Pump(() => Graphs(h).Count == 0);
                h.Field<ToolStripMenuItem>("desktop1ToolStripMenuItem1").PerformClick();
                EditorHarness.Pump(() => false, 200);

                Oscilloscope r = Graphs(h).Single();
                // Restoring builds a new Oscilloscope instead of reusing the closed one.
                Assert.NotSame(g, r);
                Assert.True(Signal(r, "Signals left", "Fan speed").Checked);
                Assert.False(Signal(r, "Signals left", "Operating mode").Checked);
                Assert.True(Signal(r, "Signals right", "Operating mode").Checked);
                Combo(r, 1).SelectedIndex = 1;
                // The restored window is still linked to sampling, since its sample time still
                // sets SampleDivider.
                Assert.Equal(5, h.Field<int>("SampleDivider"));
            }
        }
    }
}
