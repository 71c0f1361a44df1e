using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class AddGroup : Form
    {
        public Group Group { get; private set; }
    }
}
