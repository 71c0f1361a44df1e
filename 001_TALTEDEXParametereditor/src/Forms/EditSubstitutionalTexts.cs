/*
 * Grid dialog over a Wertersatztexte set: the wet setter shows each entry as parameter ID, device
 * value and text, and OK rebuilds the list from the rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Interface.Forms;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class EditSubstitutionalTexts : Form
    {
        Wertersatztexte _wet;

        // One row per parameter and device value; the texts change only with OK
        public Wertersatztexte wet
        {
            get { return _wet; }
            set
            {
                _wet = value;
                // Rows are rebuilt from scratch on each assignment.
                DataGridViewTexte.Rows.Clear();
                foreach (Wertersatztext w in value.Texte)
                    DataGridViewTexte.Rows.Add(w.ParameterID.ToString(), w.DeviceText, w.Text);
            }
        }

        public EditSubstitutionalTexts()
        {
            InitializeComponent();
        }

        void ButtonOK_Click(object sender, EventArgs e)
        {
            List<Wertersatztext> texte = new List<Wertersatztext>();
            foreach (DataGridViewRow r in DataGridViewTexte.Rows)
            {
                // Skips the grid's placeholder row for new input.
                if (r.IsNewRow) continue;

                ushort id;
                // Only the ID is checked; device value and text are taken as typed, and an empty
                // cell becomes an empty string.
                if (!ushort.TryParse(Convert.ToString(r.Cells[0].Value), out id))
                {
                    InfoBox.Show("Substitutional texts", "Invalid parameter ID", "in row " + (r.Index + 1).ToString(), string.Empty, InfoBox.InfoBoxButtons.OK, InfoBox.InfoBoxIcons.Exclamation);
                    return;
                }
                texte.Add(new Wertersatztext { ParameterID = id, DeviceText = Convert.ToString(r.Cells[1].Value), Text = Convert.ToString(r.Cells[2].Value) });
            }

            // Reached only when every row parsed, so a bad row leaves the old texts untouched.
            _wet.Texte = texte;
            DialogResult = DialogResult.OK;
        }
    }
}
