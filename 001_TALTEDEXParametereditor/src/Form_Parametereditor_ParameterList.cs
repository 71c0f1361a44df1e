/*
 * Shows device parameters as rows of an owner-drawn, sorted list view. A parameter with several
 * sub-IDs or bit entries can be collapsed into one summary row or expanded into one row per entry.
 * ParameterAnzeigen builds rows through ParameterInListeEinfuegen and records them per parameter
 * in ItemDictionary. ExpandParameter, CollapseParameter and ParameterAktualisieren use that record
 * to find, replace or refresh those rows. Each built row and sub-item carries a
 * ParameterListViewItemInfo tag, which the mouse handlers and DrawSubItem cast back to get the
 * parameter, sub-ID and column kind. Headers, sub-items and width calculation all follow one fixed
 * column order, so rows reflect the Show flags that were set when the rows were built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor
{
    public class ParameterListView : ListView
    {
        /// <summary>
        /// Tag object attached to each row and sub-item, tying a cell back to its parameter, the
        /// sub-ID the row shows and the kind of column it belongs to. SubItemIndex is the fixed
        /// index of the kind (0 to 5) given at creation, not the column's current position when
        /// other columns are hidden.
        /// </summary>
        public class ParameterListViewItemInfo
        {
            /// <summary>
            /// Same order as the columns built in ColumnHeaderAnlegen and the sub-items added in
            /// ParameterInListeEinfuegen.
            /// </summary>
            public enum SubItemInfo : int { ParaID, Name, Value, Description, DataType, UserComment };					

            Parameter Para;
            /// <summary>
            /// Sub-ID shown by the row: 0 for a collapsed or plain row; for bit rows, the bit index
            /// plus one.
            /// </summary>
            ushort SubID;
            int SubItemIndex;
            public SubItemInfo SubItemType;

            public Parameter Parameter { get { return Para; } }
            public ushort ParameterSubID { get { return SubID; } }
            public int idSubItem { get {return SubItemIndex;} }

            public ParameterListViewItemInfo(Parameter Parameter,
                                             ushort SubID,
                                             ushort SubItemIndex, 
                                             SubItemInfo type)
            {
                Para = Parameter;
                this.SubID = SubID;
                this.SubItemIndex = SubItemIndex;
                SubItemType = type;
            }
        }

        /// <summary>
        /// Passed as the EventArgs of the MouseDoubleClick, MouseRightClick and MouseDown events;
        /// handlers cast to reach the cell info and the clicked row.
        /// </summary>
        public class ParameterListViewItemClickEventArgs : EventArgs
        {
            private ParameterListViewItemInfo info;
            public ParameterListViewItemInfo Info { get { return info; } }

            private ListViewItem item;
            public ListViewItem Item { get { return item; } }

            public ParameterListViewItemClickEventArgs(ParameterListViewItemInfo info, ListViewItem item)
            {
                this.info = info;
                this.item = item;
            }
        }

        /// <summary>
        /// Set through AcceptParameterDrop, which switches the control's AllowDrop along with it.
        /// </summary>
        bool _AcceptParameterDrop;		

        /// <summary>
        /// Column flags, all false by default, so a fresh list shows only the ParaID column.
        /// </summary>
        bool _ShowParaID;
        bool _ShowName;
        bool _ShowValue;
        bool _ShowDescription;
        bool _ShowDataType;
        bool _ShowUserComment;

        /// <summary>
        /// Share of the usable width and minimum pixel width for each column, read by
        /// RecalculateHeaderWidth.
        /// </summary>
        ColumnWidthProperties ColumnPropParaID;
        ColumnWidthProperties ColumnPropName;
        ColumnWidthProperties ColumnPropValue;
        ColumnWidthProperties ColumnPropDescription;
        ColumnWidthProperties ColumnPropDataType;
        ColumnWidthProperties ColumnPropUserComment;

        /// <summary>
        /// Rows currently in Items for each shown parameter: one row when collapsed or plain,
        /// several when expanded. An entry also stops ParameterAnzeigen from adding the same
        /// parameter twice.
        /// </summary>
        Dictionary<Parameter, List<ListViewItem>> ItemDictionary;
        /// <summary>
        /// Expand state per parameter, kept whether or not the parameter is shown and not cleared
        /// by ParameterListeAnzeigen, so a reloaded list restores earlier expansions. A missing
        /// entry means collapsed.
        /// </summary>
        Dictionary<Parameter, bool> ExpandedParameters;

        /// <summary>
        /// Editor control laid over one sub-item; DrawSubItem moves it to that cell each time the
        /// cell is painted.
        /// </summary>
        Control customControl;
        ListViewItem.ListViewSubItem customControlSubItem;

        /// <summary>
        /// Each setter rebuilds the headers at once, but rows already added keep the sub-items they
        /// were built with until ParameterListeAnzeigen rebuilds them. ShowParaID keeps its column
        /// in place; RecalculateHeaderWidth gives it width 0 when hidden.
        /// </summary>
        public bool ShowParaID
        {
            get { return _ShowParaID; }
            set { _ShowParaID = value; ColumnHeaderAnlegen(); }
        }

        public bool ShowName
        {
            get { return _ShowName; }
            set { _ShowName = value; ColumnHeaderAnlegen(); }
        }

        public bool ShowValue
        {
            get { return _ShowValue; }
            set { _ShowValue = value; ColumnHeaderAnlegen(); }
        }

        public bool ShowDescription
        {
            get { return _ShowDescription; }
            set { _ShowDescription = value; ColumnHeaderAnlegen(); }
        }

        public bool ShowDataType
        {
            get { return _ShowDataType; }
            set { _ShowDataType = value; ColumnHeaderAnlegen(); }
        }

        public bool ShowUserComment
        {
            get { return _ShowUserComment; }
            set { _ShowUserComment = value; ColumnHeaderAnlegen(); }
        }

        public bool AcceptParameterDrop
        {
            get { return _AcceptParameterDrop; }
            set { _AcceptParameterDrop = value; AllowDrop = value; }
        }

        /// <summary>
        /// Each event fires only for its column kind; DataType and UserComment cells raise none.
        /// The sender is this list, and the args are a ParameterListViewItemClickEventArgs.
        /// </summary>
        public event EventHandler MouseDoubleClickParaID;
        public event EventHandler MouseDoubleClickName;
        public event EventHandler MouseDoubleClickValue;
        public event EventHandler MouseDoubleClickDescription;
        public event EventHandler MouseRightClickParaID;
        public event EventHandler MouseRightClickName;
        public event EventHandler MouseRightClickValue;
        public event EventHandler MouseRightClickDescription;
        public event EventHandler MouseDownParaID;
        public event EventHandler MouseDownName;

        /// <summary>
        /// The sub-item the custom control currently covers, or null when none is set.
        /// </summary>
        public ListViewItem.ListViewSubItem SubItemWithCustomControl
        {
            get { return customControlSubItem; }
        }
        
        public ParameterListView()
        {
            // Shares are given in percent and turned into fractions by ColumnWidthProperties;
            // minimums are in pixels.
            ColumnPropParaID        = new ColumnWidthProperties(8.0f,   75);
            ColumnPropName          = new ColumnWidthProperties(15.0f,  75);
            ColumnPropValue         = new ColumnWidthProperties(35.0f, 130);
            ColumnPropDescription   = new ColumnWidthProperties(25.0f, 100);
            ColumnPropDataType      = new ColumnWidthProperties(10.0f,  50);
            ColumnPropUserComment   = new ColumnWidthProperties(10.0f,  50);
            
            DrawColumnHeader    += new DrawListViewColumnHeaderEventHandler(ParameterListView_DrawColumnHeader);
            DrawItem            += new DrawListViewItemEventHandler(ParameterListView_DrawItem);
            DrawSubItem         += new DrawListViewSubItemEventHandler(ParameterListView_DrawSubItem);
            MouseDoubleClick    += new MouseEventHandler(ParameterListView_MouseDoubleClick);
            MouseClick          += new MouseEventHandler(ParameterListView_MouseClick);
            MouseDown           += new MouseEventHandler(ParameterListView_MouseDown);

            // With OwnerDraw every cell is painted in DrawSubItem; headers still get default
            // drawing through DrawColumnHeader.
            OwnerDraw = true;
            GridLines = true;
            DoubleBuffered = true;
            ShowItemToolTips = true;

            ColumnHeaderAnlegen();

            // Rows are sorted by their text, meaning the zero-padded ParaID plus any suffix. This
            // is what places sub rows directly under their summary row.
            Sorting = SortOrder.Ascending;

            SmallImageList = new ImageList();
            SmallImageList.Images.Add(TALTEDEX.Parametereditor.Properties.Resources.Scope);

            ItemDictionary = new Dictionary<Parameter, List<ListViewItem>>();
            
            ExpandedParameters = new Dictionary<Parameter, bool>();
        }

        /// <summary>
        /// Takes ownership of the control: any previous one is removed and disposed first, and this
        /// one is disposed later by RemoveCustomControl. It is not positioned here; DrawSubItem
        /// moves it onto the sub-item's bounds on the next paint.
        /// </summary>
        public void SetCustomControl(ListViewItem.ListViewSubItem item, Control control)
        {
            if (customControl != null)
            {
                RemoveCustomControl();
            }
            
            customControl = control;
            customControlSubItem = item;

            Controls.Add(customControl);
        }

        /// <summary>
        /// Does nothing when no control is set. The control is disposed, so callers must not reuse
        /// it afterwards.
        /// </summary>
        public void RemoveCustomControl()
        {
            if (customControl != null)
            {
                Controls.Remove(customControl);
                customControl.Dispose();
                customControlSubItem = null;
                customControl = null;
            }
        }

        /// <summary>
        /// Reacts to right clicks only, and only when a sub-item was hit. The Tag cast relies on
        /// the sub-item having been built by ParameterInListeEinfuegen.
        /// </summary>
        private void ParameterListView_MouseClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo item = HitTest(e.Location);
            if (item.Item != null && item.SubItem != null)
            {
                ParameterListViewItemInfo info = (ParameterListViewItemInfo)item.SubItem.Tag;
                if (e.Button == MouseButtons.Right)
                {
                    switch (info.SubItemType)
                    {
                        case ParameterListViewItemInfo.SubItemInfo.ParaID:
                            if (MouseRightClickParaID != null) MouseRightClickParaID(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                            break;
                        case ParameterListViewItemInfo.SubItemInfo.Name:
                            if (MouseRightClickName != null) MouseRightClickName(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                            break;
                        case ParameterListViewItemInfo.SubItemInfo.Value:
                            if (MouseRightClickValue != null) MouseRightClickValue(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                            break;
                        case ParameterListViewItemInfo.SubItemInfo.Description:
                            if (MouseRightClickDescription != null) MouseRightClickDescription(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same dispatch as MouseClick, but for double clicks with any button.
        /// </summary>
        private void ParameterListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo item = HitTest(e.Location);
            
            if (item.Item != null && item.SubItem != null)
            {
                ParameterListViewItemInfo info = (ParameterListViewItemInfo)item.SubItem.Tag;

                switch (info.SubItemType)
                {
                    case ParameterListViewItemInfo.SubItemInfo.ParaID:
                        if (MouseDoubleClickParaID != null) MouseDoubleClickParaID(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                        break;
                    case ParameterListViewItemInfo.SubItemInfo.Name:
                        if (MouseDoubleClickName != null) MouseDoubleClickName(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                        break;
                    case ParameterListViewItemInfo.SubItemInfo.Value:
                        if (MouseDoubleClickValue != null) MouseDoubleClickValue(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                        break;
                    case ParameterListViewItemInfo.SubItemInfo.Description:
                        if (MouseDoubleClickDescription != null) MouseDoubleClickDescription(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                        break;
                }
            }
        }

        /// <summary>
        /// Only a left press on a Name cell raises an event; the other kinds have empty cases.
        /// </summary>
        private void ParameterListView_MouseDown(object sender, MouseEventArgs e)
        {
            ListViewHitTestInfo item = HitTest(e.Location);

            if (item.Item != null && item.SubItem != null)
            {
                ParameterListViewItemInfo info = (ParameterListViewItemInfo)item.SubItem.Tag;

                if (e.Button == MouseButtons.Left)
                {
                    switch (info.SubItemType)
                    {
                        case ParameterListViewItemInfo.SubItemInfo.ParaID: break;
                        case ParameterListViewItemInfo.SubItemInfo.Name:
                            if (MouseDownName != null) MouseDownName(this, new ParameterListViewItemClickEventArgs(info, item.Item));
                            break;
                        case ParameterListViewItemInfo.SubItemInfo.Value: break;
                        case ParameterListViewItemInfo.SubItemInfo.Description: break;
                    }
                }
            }
        }

        /// <summary>
        /// Paints one cell in layers: group background, selection highlight, icons, then text.
        /// Later fills cover earlier ones, so the selection colour wins over the group colour.
        /// </summary>
        private void ParameterListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Keeps the overlay control on its cell during scrolling or resizing, since this runs
            // on every repaint of that cell.
            if (e.SubItem == customControlSubItem)
            {
                customControl.Bounds = e.Bounds;
            }

            // The row tag supplies the parameter and sub-ID; the sub-item tag supplies the column
            // kind.
            ParameterListViewItemInfo ItemInfo = (ParameterListViewItemInfo)e.Item.Tag;
            ParameterListViewItemInfo SubInfo = (ParameterListViewItemInfo)e.SubItem.Tag;

            // Parameters with several sub-IDs or several bit comments get a group background:
            // darker on the sub-ID 0 row, lighter on the others. The gradient rectangle spans the
            // whole control width, so the fade runs across the row rather than restarting in each
            // cell.
            if(ItemInfo.Parameter.SubIDCount > 1 || ( ItemInfo.Parameter.AllUserComments != null && ItemInfo.Parameter.AllUserComments.Count > 1 ) )
            {
                if (ItemInfo.ParameterSubID == 0)
                 {
                    Rectangle rect = new Rectangle(0, 0, this.Width, 20);
                    System.Drawing.Drawing2D.LinearGradientBrush gradientBrush =
                        new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.LightSkyBlue,
                        System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

                    e.Graphics.FillRectangle(gradientBrush, e.Bounds);

                    gradientBrush.Dispose();
                }
                else
                {
                    Rectangle rect = new Rectangle(0, 0, this.Width, 20);
                    System.Drawing.Drawing2D.LinearGradientBrush gradientBrush =
                        new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.Azure,
                        System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

                    e.Graphics.FillRectangle(gradientBrush, e.Bounds);

                    gradientBrush.Dispose();
                }
            }

            // Highlights the row whose parameter and sub-ID match the first selected row. A
            // summary row and a collapsed row both have sub-ID 0.
            if (ItemInfo.Parameter == SelectedParameter && ItemInfo.ParameterSubID == SelectedParameterSubId)
            {
                Rectangle rect = new Rectangle(0, 0, this.Width, 20);
                System.Drawing.Drawing2D.LinearGradientBrush gradientBrush =
                    new System.Drawing.Drawing2D.LinearGradientBrush(rect, System.Drawing.Color.Thistle,
                    System.Drawing.Color.White, System.Drawing.Drawing2D.LinearGradientMode.Horizontal);

                e.Graphics.FillRectangle(gradientBrush, e.Bounds);

                gradientBrush.Dispose();
            }

            // Lock icon at the left edge of the Value cell of write-protected parameters, drawn
            // before the text.
            if (ItemInfo.Parameter.WriteProtected &&
                SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.Value)
            {
                System.Drawing.Point p = e.Bounds.Location;
                p.Offset(1,0);
                e.Graphics.DrawIconUnstretched(TALTEDEX.Parametereditor.Properties.Resources.Schloss16x16,
                                               new System.Drawing.Rectangle(p, new System.Drawing.Size(16, 16)));
            }

            // Folder icon only on the ParaID cell of the sub-ID 0 row of a multi-sub-ID parameter,
            // open or closed according to the expand state. Bit-type parameters with a single
            // sub-ID get no folder icon.
            if (SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.ParaID
                && (ItemInfo.Parameter.SubIDCount > 1 && ItemInfo.ParameterSubID == 0))
            {
                System.Drawing.Point p = e.Bounds.Location;
                p.Offset(1,0);
                if (ParameterExpanded(ItemInfo.Parameter))
                    e.Graphics.DrawIconUnstretched(TALTEDEX.Parametereditor.Properties.Resources.Folder_Offen16x16, 
                        new System.Drawing.Rectangle(p, new System.Drawing.Size(16,16)));
                else
                    e.Graphics.DrawIconUnstretched(TALTEDEX.Parametereditor.Properties.Resources.Folder_geschlossen16x16,
                        new System.Drawing.Rectangle(p, new System.Drawing.Size(16, 16)));
            }

            // A collapsed multi-sub-ID row leaves its Value and Comment cells empty, even though
            // the value text was set from sub-ID 0.
            if (ItemInfo.Parameter.SubIDCount > 1 && !ParameterExpanded(ItemInfo.Parameter))
                if (SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.Value ||
                    SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.UserComment)
                    return;

            // Text columns are left-aligned; ParaID, Value and DataType are right-aligned.
            if (SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.Name ||
                SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.Description ||
                SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.UserComment)
                e.DrawText(TextFormatFlags.Default);
            else
                e.DrawText(TextFormatFlags.Right);
        }

        /// <summary>
        /// Empty because OwnerDraw rows are painted cell by cell in DrawSubItem.
        /// </summary>
        private void ParameterListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
        }

        private void ParameterListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            // Headers are left to system drawing.
            e.DrawDefault = true;
        }

        /// <summary>
        /// Rebuilds the headers in the fixed order ParaID, Name, Value, Description, Data type,
        /// Comment. Hidden columns are skipped, except ParaID, which is always added.
        /// RecalculateHeaderWidth and ParameterInListeEinfuegen rely on this same order.
        /// </summary>
        private void ColumnHeaderAnlegen()
        {
            BeginUpdate();
            // Cleared first so repeated calls from the Show setters do not stack duplicate
            // columns.
            Columns.Clear();

            ColumnHeader para_ID;
            para_ID = new ColumnHeader();
            para_ID.TextAlign = HorizontalAlignment.Center;
            para_ID.Text = "ParaID";
            para_ID.Name = para_ID.Text;
            Columns.Add(para_ID);

            if (_ShowName)
            {
                ColumnHeader para_Name;
                para_Name = new ColumnHeader();
                para_Name.TextAlign = HorizontalAlignment.Center;
                para_Name.Text = "Name";
                para_Name.Name = para_Name.Text;
                Columns.Add(para_Name);
            }
            
            if (_ShowValue)
            {
                ColumnHeader para_Value;
                para_Value = new ColumnHeader();
                para_Value.TextAlign = HorizontalAlignment.Center;
                para_Value.Text = "Value";
                para_Value.Name = para_Value.Text;
                // The Name keeps the plain key "Value"; only the displayed text carries the
                // spaces.
                para_Value.Text = "          Value          ";
                Columns.Add(para_Value);
            }

            if (_ShowDescription)
            {
                ColumnHeader para_Description;
                para_Description = new ColumnHeader();
                para_Description.TextAlign = HorizontalAlignment.Center;
                para_Description.Text = "Description";
                para_Description.Name = para_Description.Text;
                Columns.Add(para_Description);
            }

            if (_ShowDataType)
            {
                ColumnHeader para_DataType;
                para_DataType = new ColumnHeader();
                para_DataType.TextAlign = HorizontalAlignment.Center;
                para_DataType.Text = "Data type";
                para_DataType.Name = para_DataType.Text;
                Columns.Add(para_DataType);
            }

            if (_ShowUserComment)
            {
                ColumnHeader para_UserComment;
                para_UserComment = new ColumnHeader();
                para_UserComment.TextAlign = HorizontalAlignment.Center;
                para_UserComment.Text = "Comment";
                para_UserComment.Name = para_UserComment.Text;
                Columns.Add(para_UserComment);
            }

            RecalculateHeaderWidth();
            EndUpdate();
        }

        /// <summary>
        /// Spreads the control width over the visible columns by their shares. Shares are scaled up
        /// so the hidden columns' share goes to the visible ones, and each width is then raised to
        /// its minimum. Example: width 505 with DataType and Comment hidden gives usable width 500,
        /// hidden share 0.20 and factor 1/0.8 = 1.25. Name is 500×0.15×1.25 = 93.75 → 94, Value is
        /// 218.75 → 219, Description is 156.25 → 156, and ParaID's 50 is raised to 75.
        /// </summary>
        public void RecalculateHeaderWidth()
        {
            int[] Widths = new int[Columns.Count];

            float Width = this.Width - 5;
            
            float PercentageNotShown = 0;

            float PixelsParaID = Width * ColumnPropParaID.Percent;
            float PixelsName = Width * ColumnPropName.Percent;
            float PixelsValue = Width * ColumnPropValue.Percent; 
            float PixelsDescription = Width * ColumnPropDescription.Percent;
            float PixelsDataType = Width * ColumnPropDataType.Percent;
            float PixelsUserComment = Width * ColumnPropUserComment.Percent;

            if (!_ShowParaID)       PercentageNotShown += ColumnPropParaID.Percent;
            if (!_ShowName)         PercentageNotShown += ColumnPropName.Percent;
            if (!_ShowValue)        PercentageNotShown += ColumnPropValue.Percent;
            if (!_ShowDescription)  PercentageNotShown += ColumnPropDescription.Percent;
            if (!_ShowDataType)     PercentageNotShown += ColumnPropDataType.Percent;
            if (!_ShowUserComment)  PercentageNotShown += ColumnPropUserComment.Percent;
            
            // Turns the hidden share h into the extra factor 1/(1−h)−1. With nothing hidden it
            // stays 0, and the widths are unscaled.
            if (PercentageNotShown != 0)
            {
                PercentageNotShown = 1.0f / (1.0f - PercentageNotShown);
                PercentageNotShown--;
            }

            int idSubItem = 0;

            PixelsParaID = PixelsParaID * (1.0f + PercentageNotShown);
            PixelsName = PixelsName * (1.0f + PercentageNotShown);
            PixelsValue = PixelsValue * (1.0f + PercentageNotShown);
            PixelsDescription = PixelsDescription * (1.0f + PercentageNotShown);
            PixelsDataType = PixelsDataType * (1.0f + PercentageNotShown); ;
            PixelsUserComment = PixelsUserComment * (1.0f + PercentageNotShown); ;

            if (PixelsParaID < ColumnPropParaID.MinimumPixels) PixelsParaID = ColumnPropParaID.MinimumPixels;
            if (PixelsName < ColumnPropName.MinimumPixels) PixelsName = ColumnPropName.MinimumPixels;
            if (PixelsValue < ColumnPropValue.MinimumPixels) PixelsValue = ColumnPropValue.MinimumPixels;
            if (PixelsDescription < ColumnPropDescription.MinimumPixels) PixelsDescription = ColumnPropDescription.MinimumPixels;
            if (PixelsDataType < ColumnPropDataType.MinimumPixels) PixelsDataType = ColumnPropDataType.MinimumPixels;
            if (PixelsUserComment < ColumnPropUserComment.MinimumPixels) PixelsUserComment = ColumnPropUserComment.MinimumPixels;

            // Columns are indexed by position, so idSubItem advances only for shown columns.
            // ParaID always sits at position 0.
            Columns[idSubItem++].Width = _ShowParaID ? Convert.ToInt32(PixelsParaID) : 0;
            if (_ShowName) Columns[idSubItem++].Width = Convert.ToInt32(PixelsName);
            if (_ShowValue) Columns[idSubItem++].Width = Convert.ToInt32(PixelsValue);
            if (_ShowDescription) Columns[idSubItem++].Width = Convert.ToInt32(PixelsDescription);
            if (_ShowDataType) Columns[idSubItem++].Width = Convert.ToInt32(PixelsDataType);
            if (_ShowUserComment) Columns[idSubItem++].Width = Convert.ToInt32(PixelsUserComment);
        }

        /// <summary>
        /// Number of bit rows for bit field and bit-choice types (8, 16 or 32); any other type
        /// counts as 1.
        /// </summary>
        private int ParameterAnzahlBitfeldElemente(Parameter p)
        {
            int AnzahlElemente = 1;
            switch (p.DataType)
            {
                case Parameter.DataTypes.BITFIELD_8: case Parameter.DataTypes.BIT_CHOICE_U8: AnzahlElemente = 8; break;
                case Parameter.DataTypes.BITFIELD_16: case Parameter.DataTypes.BIT_CHOICE_U16: AnzahlElemente = 16; break;
                case Parameter.DataTypes.BITFIELD_32: case Parameter.DataTypes.BIT_CHOICE_U32: AnzahlElemente = 32; break;
                default: AnzahlElemente = 1; break;
            }
            return AnzahlElemente;
        }

        /// <summary>
        /// Builds one row for p. For multi-sub-ID parameters, i is the sub-ID. For bit-type
        /// parameters, i is 0 for the summary row and otherwise the bit index plus one. Expanded
        /// selects the labelled form. Sub-items are added only for shown columns, in column order.
        /// </summary>
        private ListViewItem ParameterInListeEinfuegen(Parameter p, int i, bool Expanded)
        {
            ListViewItem Item = new ListViewItem();

            // Example: ParameterID 7 → "0007". Padding to four digits keeps the ascending text
            // sort in numeric order for IDs of up to four digits.
            Item.Text = p.ParameterID.ToString().PadLeft(4, '0');
            Item.Tag = new ParameterListViewItemInfo(p, (ushort)i, (ushort)0, 
                                                     ParameterListViewItemInfo.SubItemInfo.ParaID );
            // The row and its first sub-item share one info object, so a hit on the ParaID cell
            // reports kind ParaID.
            Item.SubItems[0].Tag = Item.Tag;
            
            // Bit-type rows after the summary get a two-digit bit label, for example i = 3 → "0007
            // [Bit02]". The summary row (i = 0) keeps the bare ID, which sorts before its bits.
            if (Expanded && p.SubIDCount == 1)
            {
                if (i > 0)
                {
                    int j = i - 1;
                    Item.Text += " [Bit";
                    if (j < 10)
                        Item.Text += "0";
                    Item.Text += j.ToString() + "]";
                }
            }
            else if (Expanded)
            {
                // Sub-ID label zero-padded to the width of the largest count. Example: SubIDCount
                // 12 and i = 5 → "0007 [05]", so "[10]" sorts after "[09]".
                Item.Text += " [";
                if (p.SubIDCount > 9 & i < 10)
                    Item.Text += "0";
                if (p.SubIDCount > 99 & i < 100)
                    Item.Text += "0";
                if (p.SubIDCount > 999 & i < 1000)
                    Item.Text += "0";
                
                Item.Text += i.ToString() + "]";
            }
            else
            {
                // A collapsed multi-sub-ID row shows the count, for example "0007 (12)".
                if (p.SubIDCount > 1) 
                    Item.Text += " (" + p.SubIDCount.ToString() + ")"; 
            }

            Item.ToolTipText = p.Details;

            if (_ShowName)
            {
                ListViewItem.ListViewSubItem subItemName = new ListViewItem.ListViewSubItem();
                subItemName.Font = this.Font;
                subItemName.Text = p.Name;
                subItemName.Tag = new ParameterListViewItemInfo(p, (ushort)i, (ushort)1, 
                                                                ParameterListViewItemInfo.SubItemInfo.Name);
                Item.SubItems.Add(subItemName);
            }

            if (_ShowValue)
            {
                ListViewItem.ListViewSubItem subItemValue = new ListViewItem.ListViewSubItem();
                subItemValue.Font = this.Font;
                // Bit rows show bit i − 1 of the parsed raw value. Example: raw "10" with i = 2 →
                // 10 & 2 ≠ 0 → "1". If the raw value fails to parse, val_i stays 0 and every bit
                // shows "0".
                if (Expanded && p.SubIDCount == 1 && i > 0)
                {
                    String val = p.RawValue(0, false);
                    uint val_i = 0;
                    uint.TryParse(val, out val_i);
                    if ((val_i & ((uint)1 << (i-1))) != 0)
                        subItemValue.Text = "1";
                    else
                        subItemValue.Text = "0";
                }
                else
                    subItemValue.Text = p[(ushort)i];
               
                // The third argument is the kind's fixed index, not the column position.
                subItemValue.Tag = new ParameterListViewItemInfo(p, (ushort)i, (ushort)2, 
                                                                 ParameterListViewItemInfo.SubItemInfo.Value);
                Item.SubItems.Add(subItemValue);
            }

            if (_ShowDescription)
            {
                ListViewItem.ListViewSubItem subItemDescription = new ListViewItem.ListViewSubItem();
                subItemDescription.Font = this.Font;
                subItemDescription.Text = p.Description;
                subItemDescription.Tag = new ParameterListViewItemInfo(p, (ushort)i, (ushort)3, 
                                                                       ParameterListViewItemInfo.SubItemInfo.Description);
                Item.SubItems.Add(subItemDescription);
            }

            if (_ShowDataType)
            {
                ListViewItem.ListViewSubItem subItemDataType = new ListViewItem.ListViewSubItem();
                subItemDataType.Font = this.Font;
                subItemDataType.Text = p.DataType.ToString();
                subItemDataType.Tag = new ParameterListViewItemInfo(p, (ushort)i, (ushort)4, 
                                                                    ParameterListViewItemInfo.SubItemInfo.DataType);
                Item.SubItems.Add(subItemDataType);
            }

            if (_ShowUserComment)
            {
                ListViewItem.ListViewSubItem subItemUserComment = new ListViewItem.ListViewSubItem();
                subItemUserComment.Font = this.Font;
                // For bit-type parameters, bit rows read the comment for bit i − 1 and the summary
                // row asks with sub-ID 0xFFFF. Other parameters use i directly.
                if (p.SubIDCount == 1 && p.AllUserComments != null && p.AllUserComments.Count > 1)
                {
                    if (i > 0)
                        subItemUserComment.Text = p.Device.ParameterUserComments.ParameterComment(p.ParameterID, (ushort)(i - 1));
                    else
                        subItemUserComment.Text = p.Device.ParameterUserComments.ParameterComment(p.ParameterID, (ushort)(0xFFFF));
                }
                else
                    subItemUserComment.Text = p.Device.ParameterUserComments.ParameterComment(p.ParameterID, (ushort)(i));
                subItemUserComment.Tag = new ParameterListViewItemInfo(p, (ushort)i, (ushort)5, 
                                                                       ParameterListViewItemInfo.SubItemInfo.UserComment);
                Item.SubItems.Add(subItemUserComment);
            }
            
            return Item;
        }
        
        /// <summary>
        /// Adds the rows for p unless it already has rows in ItemDictionary, so a rebuild must
        /// remove that entry first. Expanded multi-sub-ID parameters give SubIDCount rows. Expanded
        /// bit-type parameters (one sub-ID, more than one comment) give bit count plus one, for
        /// example BITFIELD_8 → 9. Anything else, and any collapsed parameter, gives one row.
        /// </summary>
        public void ParameterAnzeigen(Parameter p)
        {
            List<ListViewItem> items;

            if (ItemDictionary.TryGetValue(p, out items))
                return;

            items = new List<ListViewItem>();

            if (p.SubIDCount > 1)  // Bitfeld  hier ist unterschieden zwischen Expanded und nicht expanded
            {
                bool Expanded = false;
                // A missing entry leaves false, so parameters start collapsed.
                ExpandedParameters.TryGetValue(p, out Expanded);

                if (Expanded)
                {
                    ListViewItem[] ItemRow = new ListViewItem[p.SubIDCount];
                    for (int i = 0; i < p.SubIDCount; i++)
                    {
                        ItemRow[i] = ParameterInListeEinfuegen(p, i, true);
                        items.Add(ItemRow[i]);
                    }
                    // All rows are inserted in one call; sorting then places them by their text.
                    Items.AddRange(ItemRow);
                    
                }
                else
                {
                    ListViewItem Item = ParameterInListeEinfuegen(p, 0, false);
                    items.Add(Item);
                    Items.Add(Item);
                    
                }
            }
            else if (p.AllUserComments != null && p.AllUserComments.Count > 1)  // Bit u16-Enumeration, u32-Enumeration u8-Enumeration
            {
                bool Expanded = false;
                ExpandedParameters.TryGetValue(p, out Expanded);
                if (Expanded)
                {
                    // Plus one for the summary row at i = 0, ahead of bit rows 1..n.
                    int AnzahlBitfeldElemente = ParameterAnzahlBitfeldElemente(p) + 1;
                    ListViewItem[] ItemRow = new ListViewItem[AnzahlBitfeldElemente];
                    for (int i = 0; i < AnzahlBitfeldElemente; i++)
                    {
                        ItemRow[i] = ParameterInListeEinfuegen(p, i, true);
                        items.Add(ItemRow[i]);
                    }
                    Items.AddRange(ItemRow);
                }
                else
                {
                    ListViewItem Item = ParameterInListeEinfuegen(p, 0, false);
                    items.Add(Item);
                    Items.Add(Item);
                }
            }
            else
            {
                ListViewItem Item = ParameterInListeEinfuegen(p, 0, false);
                items.Add(Item);
                Items.Add(Item);
            }

            
            // Records the exact row objects so ParameterAktualisieren and expand/collapse can find
            // and remove them.
            ItemDictionary[p] = items;
        }
        
        /// <summary>
        /// Replaces the whole list. Clear removes columns as well as items, so the headers are
        /// rebuilt before rows are added. Controls.Clear takes any overlay control off the view.
        /// Null entries are skipped, and ExpandedParameters is kept, so expansion carries over.
        /// </summary>
        public void ParameterListeAnzeigen(Parameter[] PList)
        {
            ItemDictionary.Clear();
            
            BeginUpdate();

            Clear();
            
            this.Controls.Clear();
            
            ColumnHeaderAnlegen();
            
            foreach (Parameter p in PList)
                if (p != null)
                    ParameterAnzeigen(p);
            
            EndUpdate();
        }
        
        /// <summary>
        /// Refreshes only the Value cells of p's rows and repaints just the rows whose text
        /// changed; a parameter without rows is ignored. The break leaves the sub-item loop after a
        /// change, since a row has only one Value cell.
        /// </summary>
        public void ParameterAktualisieren(Parameter p)
        {
            List<ListViewItem> items;

            if (ItemDictionary.TryGetValue(p, out items))
            {
                foreach (ListViewItem item in items)                
                {
                    ParameterListViewItemInfo ItemInfo = (ParameterListViewItemInfo)item.Tag;
                    for (int i = 0; i < item.SubItems.Count; i++)
                    {
                        ParameterListViewItemInfo SubInfo = (ParameterListViewItemInfo)item.SubItems[i].Tag;
                        if (SubInfo.SubItemType == ParameterListViewItemInfo.SubItemInfo.Value)
                        {
                            // Bit rows recompute their bit from the raw value, as
                            // ParameterInListeEinfuegen does. A summary row (sub-ID 0) falls
                            // through to the plain value.
                            if (p.SubIDCount == 1 && p.AllUserComments != null && p.AllUserComments.Count > 1 && SubInfo.ParameterSubID > 0)
                            {
                                String val = p.RawValue(0, false);
                                String SubText;
                                uint val_i = 0;
                                uint.TryParse(val, out val_i);
                                if ((val_i & ((uint)1 << (SubInfo.ParameterSubID - 1))) != 0)
                                    SubText = "1";
                                else
                                    SubText = "0";

                                if (item.SubItems[i].Text != SubText)
                                {
                                    item.SubItems[i].Text = SubText;
                                    Invalidate(item.Bounds);
                                    break;
                                }

                            }
                            else if (item.SubItems[i].Text != p[ItemInfo.ParameterSubID])
                            {
                                // Reached only when the text differs, so unchanged rows are not
                                // repainted; the value is taken at the row's sub-ID.
                                item.SubItems[i].Text = p[ItemInfo.ParameterSubID];
                                Invalidate(item.Bounds);
                                break;
                            }
                        }
                    }
                }
            }
        }
	
		/// <summary>
		/// Passes each parameter to ParameterAktualisieren, which skips those without rows.
		/// </summary>
		public void ParameterListeAktualisieren(Parameter[] PList)
		{
			foreach (Parameter p in PList)
                ParameterAktualisieren(p);
		}
        
        /// <summary>
        /// Records the expanded state, then swaps p's current rows for the expanded set.
        /// BeginUpdate keeps the removals and insertions from repainting row by row. A parameter
        /// not yet shown is added here as well; null is ignored.
        /// </summary>
        public void ExpandParameter(Parameter p)
        {
            if (p == null)
                return;

            ExpandedParameters[p] = true;

            BeginUpdate();

            List<ListViewItem> items;

            if( ItemDictionary.TryGetValue(p, out items) )
            {
                foreach( ListViewItem item in items )
                    Items.Remove(item);
                
                // Removing the entry is required, because ParameterAnzeigen returns at once for a
                // parameter it already tracks.
                ItemDictionary.Remove(p);
            }

            ParameterAnzeigen(p);

            EndUpdate();
        }
        
        /// <summary>
        /// Mirror of ExpandParameter that rebuilds p as its single collapsed row.
        /// </summary>
        public void CollapseParameter(Parameter p)
        {
            if (p == null)
                return;

            ExpandedParameters[p] = false;

            BeginUpdate();
                
            List<ListViewItem> items;

            if( ItemDictionary.TryGetValue(p, out items) )
            {
                foreach( ListViewItem item in items )
                    Items.Remove(item);
                
                ItemDictionary.Remove(p);
            }

            ParameterAnzeigen(p);

            EndUpdate();
        }
        
        /// <summary>
        /// Returns false for parameters never expanded, whether or not they are shown.
        /// </summary>
        public bool ParameterExpanded(Parameter p)
        {
            bool Expanded = false;

            ExpandedParameters.TryGetValue(p, out Expanded);

            return Expanded;
        }

        /// <summary>
        /// Parameter of the first selected row, or null when nothing is selected; with several rows
        /// selected, only the first counts.
        /// </summary>
        public Parameter SelectedParameter 
        { 
            get 
            {
                if (SelectedItems.Count > 0)
                {
                    ListViewItem item = SelectedItems[0];
                    ParameterListViewItemInfo info = (ParameterListViewItemInfo)item.Tag;
                    return info.Parameter;
                }
                else
                    return null;
            } 
        }

        /// <summary>
        /// Sub-ID of the first selected row, or 0 when nothing is selected, the same value a
        /// summary row has.
        /// </summary>
        public ushort SelectedParameterSubId 
        { 
            get 
            {
                if (SelectedItems.Count > 0)
                {
                    ListViewItem item = SelectedItems[0];
                    ParameterListViewItemInfo info = (ParameterListViewItemInfo)item.Tag;
                    return info.ParameterSubID;
                }
                else
                    return 0;
            } 
        }
    }

    /// <summary>
    /// Width rule for one column: its share of the usable width and its pixel minimum.
    /// </summary>
    class ColumnWidthProperties
    {
        public float Percent;
        public int MinimumPixels;

        public ColumnWidthProperties(float Percent, int MinimumPixels)
        {
            // Stored as a fraction, for example 35.0 → 0.35, so RecalculateHeaderWidth multiplies
            // by it directly.
            this.Percent = Percent / 100.0f;
            this.MinimumPixels = MinimumPixels;
        }
    }
}
