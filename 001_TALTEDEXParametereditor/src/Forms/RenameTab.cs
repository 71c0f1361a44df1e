/*
 * A fixed-size dialog that starts with the old name; after OK, TabName returns whatever the text
 * box holds.
 */
using System.Windows.Forms;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class RenameTab : Form
    {
        public string TabName
        {
            get { return TextBoxName.Text; }
        }

        public RenameTab(string OldName)
        {
            InitializeComponent();
            TextBoxName.Text = OldName;
        }
    }
}
