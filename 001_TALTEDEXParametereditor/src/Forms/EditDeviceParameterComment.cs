using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class EditDeviceParameterComment : Form
    {
        public ParameterUserComment comment { get; set; }
    }
}
