/*
 * Checks that opening the Parametereditor entry in the System group shows exactly one editor form
 * over the app, leaves the app's own view on the parameter list, and that the form is gone after
 * closing.
 */
using System.Linq;
using System.Windows.Forms;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class ParameterEditorTests
    {
        [Fact]
        public void ParameterEditorGroupOpensTheEditorOnTheDevice()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.EnterCode("1111");
                // The entry only becomes visible once the code is accepted, so the test waits for
                // it before opening the group.
                AppHarness.WaitFor(() => app.Entry("Parametereditor").IsElementVisible);
                app.Open("System");

                app.Open("Parametereditor");
                try
                {
                    // Lets the new form handle its pending messages before the open forms are
                    // searched.
                    Application.DoEvents();
                    Form editor = Application.OpenForms.Cast<Form>().Single(f => f is TALTEDEX.Parametereditor.Parametereditor);
                    Assert.True(editor.Visible);
                    Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                }
                finally
                {
                    // Closes the form even when an assertion fails, so no editor form is left open
                    // for later tests.
                    app.Model.ParaEdit.CloseRequest();
                }
                Assert.Empty(Application.OpenForms.Cast<Form>().Where(f => f is TALTEDEX.Parametereditor.Parametereditor));
            }
        }
    }
}
