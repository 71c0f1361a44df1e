using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.ViewModel;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    // Drives MainViewModel as the main window does: its buttons send the command strings, and a
    // click on an entry of the list on screen selects the entry and sends "Edit".
    class AppHarness : IDisposable
    {
        public BoxHarness Box;
        public MainViewModel Vm = new MainViewModel();

        public AppHarness(string deviceFolder = "Box")
        {
            Box = new BoxHarness(deviceFolder);
        }

        public Model.Model Model
        {
            get { return (Model.Model)typeof(MainViewModel).GetField("KLboxModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Vm); }
        }

        // The device Connect found
        public Device Device
        {
            get { return Model.ParaInterface.Devices[0]; }
        }

        // Connects and waits for the model's first pass over its entries
        public void Connect()
        {
            Vm.ConnectCommand.Execute("USB");
            WaitFor(() => Model.CompleteParameterList.Last().IsElementEnabled);
        }

        // The list the screen on top shows (as MainWindow.xaml binds it)
        public IList<ParameterBase> Shown
        {
            get
            {
                if (Vm.SelectedView is HomeViewTypeViewModel)
                    return Vm.HomeLeftGroupsParameter;
                if (Vm.SelectedView is ParameterGroupViewTypeViewModel)
                    return Vm.ParameterGroupsParameter;
                return Vm.ChildrenOfSelectedParameter;
            }
        }

        public ParameterBase Entry(string name)
        {
            return Model.CompleteParameterList.First(p => p.Name == name);
        }

        public void Open(string name)
        {
            Vm.SelectedParameter = Shown.Single(p => p.Name == name);
            Vm.ChangeViewCommand.Execute("Edit");
        }

        public void Ok()
        {
            Vm.EditParameterCommand.Execute("Inherit");
        }

        public void Back()
        {
            Vm.ChangeViewCommand.Execute("Back");
        }

        public void Home()
        {
            Vm.ChangeViewCommand.Execute("Home");
        }

        // The state on the multi-state screen
        public void Choose(string key)
        {
            Vm.SelectedValueString = ((ParameterMultiState)Vm.SelectedParameter).ParameterStates.Single(s => s.Key == key);
        }

        // Types the code on the code screen of System and sends OK
        public void EnterCode(string code)
        {
            Open("System");
            Open("Zugangscode");
            ((ParameterCodeInput)Vm.EditParameter).Code = code;
            Ok();
        }

        public string Value(ushort id, ushort sub = 0)
        {
            return BoxHarness.DeviceValue(Device, id, sub);
        }

        public void Write(ushort id, string value)
        {
            Device.WriteToDevice(id, 0, value);
        }

        public static void WaitFor(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        // Disconnecting ends the model's timer loop
        public void Dispose()
        {
            Model.Model model = Model;
            if (model.ParaInterface != null)
                foreach (Device d in model.ParaInterface.Devices.ToArray())
                    d.Disconnect();
            Box.Dispose();
        }
    }
}
