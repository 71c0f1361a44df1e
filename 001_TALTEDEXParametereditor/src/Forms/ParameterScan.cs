using System.Collections.Generic;
using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class ParameterScan : Form
    {
        public Device SelectedDevice { get; private set; }
        public List<string> MnemonikResult { get; private set; }

        public ParameterScan(TALTEDEXParaInterface ParaInterface)
        {
            MnemonikResult = new List<string>();
        }
    }
}
