/*
 * Drives the app's view model through connecting, losing the device and connecting again, and
 * checks the screen shown, the view stack, the navigation buttons and the home and root lists.
 * Each test builds an AppHarness in a using block, so the harness is disposed when the test ends.
 * After Device.Disconnect the fall-back to the connection screen is not immediate, so the tests
 * poll for it with AppHarness.WaitFor before asserting. After a reconnect, the lists must hold the
 * same instances that app.Entry returns at that point.
 */
using System.IO;
using System.Linq;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class ConnectionTests
    {
        /// <summary>
        /// The "Interface" row expects an empty right home list, so FirstOrDefault yields null, and
        /// that row passes null as rightEntry.
        /// </summary>
        [Theory]
        [InlineData("Box", "Lüftung", "Hinweis")]
        [InlineData("Interface", "Box am Bus 1", null)]
        public void ConnectUsbLoadsTheContentOfTheDeviceFound(string deviceFolder, string leftGroup, string rightEntry)
        {
            // deviceFolder is handed to the harness, so each row connects to different device
            // content.
            using (AppHarness app = new AppHarness(deviceFolder))
            {
                Assert.IsType<ConnectionViewTypeViewModel>(app.Vm.SelectedView);

                app.Connect();

                // A successful connect replaces the connection screen with the home screen as the
                // single view on the stack, so no back, home or OK button is shown.
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Single(app.Vm.ViewStack);
                Assert.False(app.Vm.IsBackButtonVisible || app.Vm.IsHomeButtonVisible || app.Vm.IsOkButtonVisible);
                Assert.Contains(leftGroup, app.Vm.HomeLeftGroupsParameter.Select(p => p.Name));
                Assert.Equal(rightEntry, app.Vm.HomeRightGroupsParameter.Select(p => p.Name).FirstOrDefault());
                // No WMI under Mono: the interface's serial port stays unknown
                Assert.Equal(deviceFolder == "Interface" ? "" : null, app.Model.SerialInterfacePortString);
            }
        }

        [Fact]
        public void WithoutDeviceTheConnectionScreenStays()
        {
            using (AppHarness app = new AppHarness())
            {
                // With every file in the harness's temp directory deleted, the connect attempt
                // finds nothing.
                foreach (string f in Directory.GetFiles(app.Box.TempDir))
                    File.Delete(f);

                app.Vm.ConnectCommand.Execute("USB");

                Assert.IsType<ConnectionViewTypeViewModel>(app.Vm.SelectedView);
                // A failed attempt keeps the connection screen but leaves two entries on the view
                // stack, where a successful connect leaves one.
                Assert.Equal(2, app.Vm.ViewStack.Count);
            }
        }

        [Fact]
        public void LostDeviceBringsTheConnectionScreenBack()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // Opening a group pushes a view, which makes the back button visible.
                app.Open("Lüftung");
                Assert.True(app.Vm.IsBackButtonVisible);

                app.Device.Disconnect();

                AppHarness.WaitFor(() => app.Vm.SelectedView is ConnectionViewTypeViewModel);
                // Losing the device also clears the selected parameter and hides all three
                // navigation buttons.
                Assert.Null(app.Vm.SelectedParameter);
                Assert.False(app.Vm.IsBackButtonVisible || app.Vm.IsHomeButtonVisible || app.Vm.IsOkButtonVisible);

                // Connecting again shows the home groups of the new model
                app.Connect();
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
                // Assert.Same checks identity, so the home list must hold the instance found after
                // reconnecting, not one from the first model.
                Assert.Same(app.Entry("Lüftung"), app.Vm.HomeLeftGroupsParameter.Single(p => p.Name == "Lüftung"));
            }
        }

        // The window reads the home lists before a device is connected
        [Fact]
        public void ConnectShowsTheGroupsOfTheModelItLoads()
        {
            using (AppHarness app = new AppHarness())
            {
                // Before any connect both lists are empty, not null.
                Assert.Empty(app.Vm.HomeLeftGroupsParameter);
                Assert.Empty(app.Vm.RootGroupsParameter);

                app.Connect();
                Assert.Contains("Lüftung", app.Vm.HomeLeftGroupsParameter.Select(p => p.Name));
                // The root list holds exactly one group, the "KL-Box" entry.
                Assert.Same(app.Entry("KL-Box"), app.Vm.RootGroupsParameter.Single());

                app.Device.Disconnect();
                AppHarness.WaitFor(() => app.Vm.SelectedView is ConnectionViewTypeViewModel);
                app.Connect();
                Assert.Same(app.Entry("KL-Box"), app.Vm.RootGroupsParameter.Single());
            }
        }

        // The group open when the device was lost does not run its leave actions on the next one
        [Fact]
        public void LostDeviceLeavesTheGroupThatWasOpenBehind()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // "EnOcean" is still open when the device goes away.
                app.Open("EnOcean");
                app.Device.Disconnect();
                AppHarness.WaitFor(() => app.Vm.SelectedView is ConnectionViewTypeViewModel);

                app.Connect();
                // P981 is set to "1" on the new connection. The last assertion checks it still
                // reads "1" after another group has been opened and left.
                app.Write(981, "1");
                app.Open("Lüftung");
                app.Home();
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("1", app.Value(981));
            }
        }
    }
}
