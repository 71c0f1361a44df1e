/*
 * Checks that a code entered on the System code screen sets service and OEM mode, unwinds the
 * screens to home, and that the Parametereditor and Service entries follow the mode: "1111" gives
 * service only, "2222" service and OEM, and "9999" neither.
 */
using System.Linq;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class AccessCodeTests
    {
        [Theory]
        [InlineData("1111", true, false)]
        [InlineData("2222", true, true)]
        [InlineData("9999", false, false)]
        public void CodeSwitchesTheModeUnwindsHomeAndTheMenusFollow(string code, bool service, bool oem)
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // Service mode is entered first, so the "9999" row shows that a wrong code leaves
                // service mode rather than only never entering it.
                app.EnterCode("1111");
                AppHarness.WaitFor(() => app.Entry("Parametereditor").IsElementVisible);

                app.EnterCode(code);

                // Two screens were opened to reach the code screen, yet after OK only home remains
                // on the stack.
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Single(app.Vm.ViewStack);
                Assert.Equal(service, app.Model.IsService);
                Assert.Equal(oem, app.Model.IsOem);
                // The entry flags are polled with WaitFor instead of asserted, because they may
                // change some time after the code is entered.
                AppHarness.WaitFor(() => app.Entry("Parametereditor").IsElementVisible == service);
                AppHarness.WaitFor(() => app.Entry("Service").IsElementEnabledStyle == service);
                app.Open("System");
                Assert.Equal(service, app.Shown.Any(p => p.Name == "Parametereditor"));
                app.Home();
                app.Open("Service");
                // Only in service mode does Service open as a group screen of this type.
                Assert.Equal(service, app.Vm.SelectedView is ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel);
            }
        }
    }
}
