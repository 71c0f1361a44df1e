/*
 * Helpers shared by the test classes. They find a parameter's rows through the
 * ParameterListViewItemInfo in each row's Tag, read cells by column type rather than position, and
 * raise the list's protected mouse and key handlers through EditorHarness.Raise.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TALTEDEX.Parametereditor;
using TALTEDEX.Parametereditor.Forms;
using Info = TALTEDEX.Parametereditor.ParameterListView.ParameterListViewItemInfo;

namespace Parametereditor.Tests
{
    // Works a group list of the editor as a user does: opens it, picks rows, clicks cells, presses keys
    static class ListActions
    {
        public static ParameterListView Open(EditorHarness h, string group)
        {
            h.DoubleClickNode(h.FindNode(h.Tree.Nodes, group));
            // Single fails if the group has no open list or has more than one.
            return h.Field<List<DockParaListView>>("ListViews").Single(l => l.Group.Name == group).ListViewParameter;
        }

        public static List<ListViewItem> Rows(ParameterListView v, ushort id)
        {
            // Rows are ordered by ParameterSubID, so index n of an expanded array is sub n, e.g.
            // "0102 [2]" at index 2.
            return v.Items.Cast<ListViewItem>().Where(i => ((Info)i.Tag).Parameter.ParameterID == id)
                .OrderBy(i => ((Info)i.Tag).ParameterSubID).ToList();
        }

        public static ListViewItem Select(ParameterListView v, ushort id, ushort sub = 0)
        {
            // Throws unless exactly one shown row of the parameter has that sub ID; for example,
            // sub 2 exists only while the parameter is expanded.
            ListViewItem item = Rows(v, id).Single(i => ((Info)i.Tag).ParameterSubID == sub);
            item.Selected = true;
            return item;
        }

        public static string Cell(ListViewItem item, Info.SubItemInfo type)
        {
            // Each subitem's Tag names its column, so the lookup works whatever the column order.
            return item.SubItems.Cast<ListViewItem.ListViewSubItem>().Single(s => ((Info)s.Tag).SubItemType == type).Text;
        }

        // Selects the row (the first click) and clicks the cell of that column
        public static void ClickCell(ParameterListView v, ushort id, Info.SubItemInfo type, MouseButtons button, int clicks, ushort sub = 0)
        {
            ListViewItem item = Select(v, id, sub);
            Rectangle cell = item.SubItems.Cast<ListViewItem.ListViewSubItem>().Single(s => ((Info)s.Tag).SubItemType == type).Bounds;
            // The click point is 4 px into the cell, at half its height.
            MouseEventArgs e = new MouseEventArgs(button, clicks, cell.X + 4, cell.Y + cell.Height / 2, 0);
            // A click count of 2 raises the double-click handler; any other count raises a single
            // click.
            EditorHarness.Raise(v, clicks == 2 ? "OnMouseDoubleClick" : "OnMouseClick", e);
        }

        public static void Key(Control c, Keys key)
        {
            EditorHarness.Raise(c, "OnKeyDown", new KeyEventArgs(key));
        }

        // The TextBox or ComboBox that edits a value; null when none
        public static Control Editor(ParameterListView v)
        {
            return v.Controls.Cast<Control>().FirstOrDefault(c => c is TextBox || c is ComboBox);
        }

        public static List<string> Log(EditorHarness h)
        {
            // Find searches all nested controls; the second column of each event row holds the
            // message text.
            ListView events = (ListView)h.Editor.Controls.Find("ListViewEvents", true)[0];
            return events.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToList();
        }
    }
}
