using System;
using System.Windows.Forms;
using TALTEDEX.Interface;
using TALTEDEX.Parametereditor;

namespace ParametereditorHost
{
    // Does the host's part: finds the devices, starts the plug-in and runs until it has closed.
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();

            TALTEDEXParaInterface ParaInterface = new TALTEDEXParaInterface();
            ParaInterface.UsbLookForDevices(-1, -1);
            foreach (Device d in ParaInterface.Devices) d.DeviceInitialize(true, false);

            PlugInParametereditor PlugIn = new PlugInParametereditor();
            PlugIn.PlugInClosed += delegate { Application.ExitThread(); };
            PlugIn.Initialize(ParaInterface, null);

            Application.Run();
            ParaInterface.ShutDown();
        }
    }
}
