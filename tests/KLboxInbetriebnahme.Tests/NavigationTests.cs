/*
 * Tests navigation through the view model. Opening a group pushes a screen, Back pops one and Home
 * clears back to the home screen. The tests also check that dependencies hide, disable or grey
 * entries, and that the OK button follows the kind of the selected parameter. The theory uses a
 * bare MainViewModel and parameter without a connection, so only the selection logic runs.
 */
using System;
using System.Linq;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class NavigationTests
    {
        [Fact]
        public void EditOpensAGroupBackReturnsOneScreenHomeReturnsHome()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();

                app.Open("Sensoren");
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                // The group lists its two subgroups and shows Back and Home but no OK.
                Assert.Equal(new[] { "Sensor 1", "Sensor 2" }, app.Shown.Select(p => p.Name));
                Assert.True(app.Vm.IsBackButtonVisible && app.Vm.IsHomeButtonVisible);
                Assert.False(app.Vm.IsOkButtonVisible);

                app.Open("Sensor 1");
                Assert.Equal("Sensortyp", app.Shown.Single().Name);

                app.Back();
                // Back returns to the parent group with both entries listed again.
                Assert.Equal("Sensoren", app.Vm.SelectedParameter.Name);
                Assert.Equal(2, app.Shown.Count);

                app.Open("Sensor 2");
                // Home from two levels deep leaves one screen on the stack and clears the
                // selection.
                app.Home();
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Single(app.Vm.ViewStack);
                Assert.Null(app.Vm.SelectedParameter);
                Assert.False(app.Vm.IsBackButtonVisible || app.Vm.IsHomeButtonVisible);

                // Home with nothing selected stays on the home screen
                app.Home();
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
            }
        }

        [Fact]
        public void DependenciesHideDisableAndGreyEntries()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();

                // Hidden until the service code is entered
                app.Open("System");
                Assert.False(app.Entry("Parametereditor").IsElementVisible);
                Assert.DoesNotContain("Parametereditor", app.Shown.Select(p => p.Name));
                app.Home();

                // Shown greyed, disabled
                ParameterBase service = app.Vm.HomeLeftGroupsParameter.Single(p => p.Name == "Service");
                // The entry stays enabled, so it can still be opened, but is styled as disabled.
                Assert.True(service.IsElementEnabled);
                Assert.False(service.IsElementEnabledStyle);
                Assert.False(app.Entry("Schalttest Relais").IsElementEnabled);

                // Follows the device: hidden once no EnOcean device is paired
                Assert.True(app.Entry("EnOcean").IsElementVisible);
                // Visibility is recomputed from the box value after the write, so the test polls
                // until the entry disappears.
                app.Write(980, "0");
                AppHarness.WaitFor(() => !app.Entry("EnOcean").IsElementVisible);
            }
        }

        /// <summary>
        /// The cases are an editable string, which shows OK; a switch test at "0" and a read-only
        /// float, which do not; and a disabled-message group, which shows OK only while its message
        /// screen is on the stack.
        /// </summary>
        [Theory]
        [InlineData(typeof(ParameterString), "", false, true)]
        [InlineData(typeof(ParameterSchalttest), "0", false, false)]
        [InlineData(typeof(ReadOnlyParameterFloat), "1", false, false)]
        [InlineData(typeof(ParameterGroupWithEnterMsgIfDisabled), "", false, false)]
        [InlineData(typeof(ParameterGroupWithEnterMsgIfDisabled), "", true, true)]
        public void OkButtonFollowsTheTypeOfTheSelection(Type type, string rawValue, bool messageShown, bool visible)
        {
            MainViewModel vm = new MainViewModel();
            ParameterBase parameter = (ParameterBase)Activator.CreateInstance(type);
            parameter.RawValue = rawValue;
            if (messageShown)
                vm.ViewStack.Push(new MessageViewTypeViewModel() { Parameter = parameter });

            // With no selection OK is hidden, so the change below is caused by the selection.
            Assert.False(vm.IsOkButtonVisible);
            vm.SelectedParameter = parameter;

            Assert.Equal(visible, vm.IsOkButtonVisible);
        }
    }
}
