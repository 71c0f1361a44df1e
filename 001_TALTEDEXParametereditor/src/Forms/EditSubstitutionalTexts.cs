using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class EditSubstitutionalTexts : Form
    {
        public Wertersatztexte wet { get; set; }
    }
}
