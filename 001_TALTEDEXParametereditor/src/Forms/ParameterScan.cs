/*
 * Dialog that lets the user pick a device, reads its mnemonic list on Scan and shows the count. OK
 * is enabled only after a scan and disabled again when the selection changes, so OK accepts the
 * device that was last scanned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class ParameterScan : Form
    {
        // The device that was scanned and the mnemonics it knows
        public Device SelectedDevice { get; private set; }
        public List<string> MnemonikResult { get; private set; }

        public ParameterScan(TALTEDEXParaInterface ParaInterface)
        {
            InitializeComponent();

            // Starts empty so callers do not see null before a scan.
            MnemonikResult = new List<string>();
            foreach (Device d in ParaInterface.Devices) ListBoxDevices.Items.Add(d);
            if (ListBoxDevices.Items.Count > 0) ListBoxDevices.SelectedIndex = 0;
        }

        void ButtonScan_Click(object sender, EventArgs e)
        {
            SelectedDevice = ListBoxDevices.SelectedItem as Device;
            // With no device selected, nothing is read and OK stays as it was.
            if (SelectedDevice == null) return;

            MnemonikResult = SelectedDevice.ReadMnemonikList();
            ListBoxMnemonik.Items.Clear();
            ListBoxMnemonik.Items.AddRange(MnemonikResult.ToArray());
            LabelResult.Text = MnemonikResult.Count.ToString() + " mnemonics found";
            ButtonOK.Enabled = true;
        }

        void ListBoxDevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            ButtonOK.Enabled = false;
        }
    }
}
