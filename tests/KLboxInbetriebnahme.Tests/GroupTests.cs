/*
 * Tests the group kinds that act when they are entered or left. These are groups that show a
 * message first when disabled, groups with an enter and a leave message plus a written action,
 * groups that write actions on enter and leave, and a group that connects a second box on the
 * serial bus and shows a message on failure. Each test connects through AppHarness, opens entries
 * by their shown name and checks the view type, the buttons and the values the simulated box
 * holds. ViewStack and ParameterToExitFirst are checked to confirm that a left group was fully
 * unwound.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.ViewModel;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class GroupTests
    {
        /// <summary>
        /// Text that the bus-box group shows when no box answers the connection attempt.
        /// </summary>
        const string Fehlschlag = "Verbindung konnte nicht hergestellt werden, bitte versuchen Sie es erneut.";

        [Fact]
        public void DisabledGroupShowsItsEnterMessageFirst()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();

                app.Open("Service");
                // Without the service code the group is disabled, so its enter message is shown
                // instead of its entries.
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("Bitte zuerst unter System den Service-Code eingeben.", ((ParameterGroupWithEnterMsgIfDisabled)app.Vm.SelectedParameter).ActualMessage);
                Assert.True(app.Vm.IsOkButtonVisible);
                // The message screen offers only OK.
                Assert.False(app.Vm.IsBackButtonVisible || app.Vm.IsHomeButtonVisible);

                // OK on the message still opens the group, with its entries listed.
                app.Ok();
                Assert.IsType<ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Contains("Installateur-Nummer", app.Shown.Select(p => p.Name));
                Assert.True(app.Vm.IsBackButtonVisible);
            }
        }

        [Fact]
        public void MessageGroupWritesItsActionAfterTheEnterAndTheLeaveMessage()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                ParameterGroupWithMsgAndAction group = (ParameterGroupWithMsgAndAction)app.Entry("Filterwechsel");

                app.Open("Filterwechsel");
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                // ActualMessage switches between MessageOnEnter and MessageOnLeave depending on
                // the direction.
                Assert.Equal(group.MessageOnEnter, group.ActualMessage);
                // 202 is still 2 while the message is shown, so the enter action is written only
                // after OK.
                Assert.Equal("2", app.Value(202));
                app.Ok();
                Assert.IsType<ParameterGroupWithMsgAndActionViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("0", app.Value(202));

                // Back first shows the leave message; its action sets 202 back to 2 only after OK,
                // and the view returns Home.
                app.Back();
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal(group.MessageOnLeave, group.ActualMessage);
                app.Ok();
                Assert.Equal("2", app.Value(202));
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);

                // Home leaves through the same message
                app.Open("Filterwechsel");
                app.Ok();
                // 202 is set to 3 so that the leave action's write of 2 is visible after Home.
                app.Write(202, "3");
                app.Home();
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                app.Ok();
                Assert.Equal("2", app.Value(202));
                // One screen left and no pending group means the group was unwound completely.
                Assert.Single(app.Vm.ViewStack);
                Assert.Null(app.Vm.ParameterToExitFirst);
            }
        }

        [Fact]
        public void ActionGroupWritesItsActionsOnEnterAndLeave()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // 981 is set to 1 so that the enter action's write of 0 can be seen.
                app.Write(981, "1");

                app.Open("EnOcean");
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                // The action's write lands later, so the test polls for it.
                AppHarness.WaitFor(() => app.Value(981) == "0");

                app.Write(981, "1");
                app.Back();
                AppHarness.WaitFor(() => app.Value(981) == "0");
                Assert.Single(app.Vm.ViewStack);
                Assert.Null(app.Vm.ParameterToExitFirst);
            }
        }

        // Back runs the leave actions only from the group itself, Home from any depth; an action
        // whose ids are no ushort is skipped
        [Fact]
        public void LeaveActionsRunWhenTheGroupIsLeftAndSkipInvalidIds()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                ((ParameterGroupWithAction)app.Entry("EnOcean")).ActionOnLeave = new List<ParameterAction>()
                {
                    new ParameterAction() { Command = "ParaAccessWrite", ParaId = "70000", SubId = "0", Value = "5" },
                    new ParameterAction() { Command = "ParaAccessWrite", ParaId = "981", SubId = "0", Value = "7" }
                };
                app.Open("EnOcean");
                app.Open("EnOcean-Gerät 1");
                Assert.IsType<ParameterEnOceanDeviceEditViewTypeViewModel>(app.Vm.SelectedView);

                // Back from the device screen only returns to the group, so no leave action runs.
                app.Back();
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                app.Open("EnOcean-Gerät 1");
                // The pause gives a wrongly started leave action time to land; 981 must still hold
                // the 0 from the enter action.
                System.Threading.Thread.Sleep(300);
                Assert.Equal("0", app.Value(981));

                // Home from two levels deep leaves the group, and 981 still becomes 7 although the
                // first action is skipped.
                app.Home();
                AppHarness.WaitFor(() => app.Value(981) == "7");
                Assert.Single(app.Vm.ViewStack);
            }
        }

        [Fact]
        public void ConnectDeviceConnectsTheBusBoxAndDisconnectDeviceDropsIt()
        {
            // "Interface" selects the interface content, which holds the bus-box group.
            using (AppHarness app = new AppHarness("Interface"))
            {
                app.Connect();
                // The serial port that WMI finds on Windows
                app.Model.SerialInterfacePortString = "COM5";

                // Opening the group connects the box on the serial port, after which the serial
                // interface holds exactly one device.
                app.Open("Box am Bus 1");
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                Device busBox = app.Model.SerialParaInterface.Devices.Single();
                Assert.Equal("KL-Box 200 Bus 1", busBox.Name);
                // The wait lasts until the bus box's values have been read into the entries.
                AppHarness.WaitFor(() => app.Entry("Solltemperatur").RawValue == "20");

                // Its entries are written to the bus box
                app.Open("Lüftungsstufe");
                app.Choose("4");
                app.Ok();
                // The choice lands on the bus box, not on the main box.
                Assert.Equal("4", BoxHarness.DeviceValue(busBox, 202));

                // Back leaves the group, which drops the serial interface and returns the device's
                // connection type to FILE.
                app.Back();
                Assert.Null(app.Model.SerialParaInterface);
                Assert.Equal(Device.CommInterfaceType.FILE, busBox.ConnectionType);
                Assert.Single(app.Vm.ViewStack);
            }
        }

        [Fact]
        public void ConnectDeviceShowsMsgOnFailWhenNoBoxAnswers()
        {
            using (AppHarness app = new AppHarness("Interface"))
            {
                // Deleting the bus box's file leaves no box to answer the connection attempt.
                File.Delete(Path.Combine(app.Box.TempDir, "KLboxBus1.xml"));
                app.Connect();
                app.Model.SerialInterfacePortString = "COM5";

                app.Open("Box am Bus 1");
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal(Fehlschlag, ((ParameterGroupWithActionAndMsgOnFail)app.Vm.SelectedParameter).ActualMessage);

                // OK on the failure message returns Home with no group left pending.
                app.Ok();
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Null(app.Vm.ParameterToExitFirst);
            }
        }
    }
}
