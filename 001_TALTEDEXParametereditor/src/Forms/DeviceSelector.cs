/*
 * Dialog listing the interface's devices with the first one preselected; SelectedDevice reads the
 * list's current item and is null when no device exists.
 */
using System;
using System.Windows.Forms;
using TALTEDEX.Interface;

namespace TALTEDEX.Parametereditor.Forms
{
    public partial class DeviceSelector : Form
    {
        public Device SelectedDevice
        {
            get { return ListBoxDevices.SelectedItem as Device; }
        }

        public DeviceSelector(TALTEDEXParaInterface ParaInterface)
        {
            InitializeComponent();

            foreach (Device d in ParaInterface.Devices) ListBoxDevices.Items.Add(d);
            if (ListBoxDevices.Items.Count > 0) ListBoxDevices.SelectedIndex = 0;
        }
    }
}
