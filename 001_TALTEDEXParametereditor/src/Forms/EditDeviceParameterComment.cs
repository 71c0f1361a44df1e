/*
 * Grid dialog over a ParameterUserComment: the comment setter loads its entries as rows, and OK
 * parses every row back into a fresh list that replaces the entries only when all rows are valid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Interface.Forms;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class EditDeviceParameterComment : Form
    {
        ParameterUserComment _comment;

        // One row per parameter and sub id (65535 = the parameter itself); the comments change only with OK
        public ParameterUserComment comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                // Clearing first keeps a second assignment from adding to the old rows.
                DataGridViewComments.Rows.Clear();
                foreach (ParameterUserCommentEntry c in value.Comments)
                    DataGridViewComments.Rows.Add(c.ParameterID.ToString(), c.SubID.ToString(), c.Comment);
            }
        }

        public EditDeviceParameterComment()
        {
            InitializeComponent();
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            List<ParameterUserCommentEntry> comments = new List<ParameterUserCommentEntry>();
            foreach (DataGridViewRow r in DataGridViewComments.Rows)
            {
                // The empty row for typing a new entry holds no data.
                if (r.IsNewRow) continue;

                ushort id, sub;
                // Both IDs must fit a ushort, so "70000", text or an empty cell stops the whole
                // save at this row.
                if (!ushort.TryParse(Convert.ToString(r.Cells[0].Value), out id) || !ushort.TryParse(Convert.ToString(r.Cells[1].Value), out sub))
                {
                    InfoBox.Show("Parameter user comments", "Invalid parameter ID or sub ID", "in row " + (r.Index + 1).ToString(), string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Exclamation);
                    return;
                }
                comments.Add(new ParameterUserCommentEntry { ParameterID = id, SubID = sub, Comment = Convert.ToString(r.Cells[2].Value) });
            }

            // The comment property must have been set before OK; the new list replaces the old one
            // as a whole.
            _comment.Comments = comments;
            DialogResult = DialogResult.OK;
        }
    }
}
