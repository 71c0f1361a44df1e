/*
 * Steps the completion wizard with OK and Back through the pages Auswahl, Projekt, Installateur
 * and Ende. The last OK opens a folder dialog, which a timer answers, and then writes a PDF
 * protocol and a CSV dataset into that folder. Both files are then checked.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.ViewModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class CompletionTests
    {
        [Fact]
        public void OkAndBackStepThePagesAndTheLastPageWritesTheProtocolIntoTheFolderChosen()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // Service is opened and confirmed with OK before its completion entry is opened;
                // the final OK returns to this group's view type.
                app.Open("Service");
                app.Ok();

                app.Open("Inbetriebnahme abschließen");
                Assert.IsType<ParameterInbetriebnahmeAbschlussViewTypeViewModel>(app.Vm.SelectedView);
                ParameterInbetriebnahmeAbschluss seite = (ParameterInbetriebnahmeAbschluss)app.Vm.EditParameter;
                Assert.Equal(InbetriebnahmeViewState.InbetriebnahmeViewState_Auswahl, seite.ViewState);
                app.Ok();
                Assert.Equal(InbetriebnahmeViewState.InbetriebnahmeViewState_Projekt, seite.ViewState);
                seite.Projekt.Bezeichnung = "Wohnanlage Am Park";
                app.Ok();
                Assert.Equal(InbetriebnahmeViewState.InbetriebnahmeViewState_Installateur, seite.ViewState);
                // Back from Installateur returns to Projekt, and OK goes forward one page each
                // time.
                app.Back();
                Assert.Equal(InbetriebnahmeViewState.InbetriebnahmeViewState_Projekt, seite.ViewState);
                // From Projekt, two OKs pass Installateur and reach Ende.
                app.Ok();
                app.Ok();
                Assert.Equal(InbetriebnahmeViewState.InbetriebnahmeViewState_Ende, seite.ViewState);
                // Reaching Ende keeps the completion screen; only the OK on Ende leaves it.
                Assert.IsType<ParameterInbetriebnahmeAbschlussViewTypeViewModel>(app.Vm.SelectedView);

                // The folder lies in the harness's temporary directory, so BoxHarness.Dispose
                // deletes it with the copied devices.
                string folder = Directory.CreateDirectory(Path.Combine(app.Box.TempDir, "Protokoll")).FullName;
                // The timer must start before OK, because OK blocks while the dialog is shown
                // modally; the timer's ticks run on the dialog's message loop.
                AnswerFolderDialog(folder);
                app.Ok();

                Assert.IsType<ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel>(app.Vm.SelectedView);
                // Single also fails if more than one protocol was written.
                string pdf = Directory.GetFiles(folder, "Inbetriebnahme_*.pdf").Single();
                using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                    Assert.True(document.PageCount >= 1);
                // The dataset has the PDF's name with the .csv extension.
                string[] dataset = File.ReadAllLines(Path.ChangeExtension(pdf, ".csv"));
                // Assert.Contains compares whole lines, so the row must match exactly, unit
                // included.
                Assert.Contains("203;0;Solltemperatur;21.5;°C", dataset);
                Assert.DoesNotContain(dataset, l => l.Contains("Bedienungsanleitung"));
            }
        }

        // Chooses the folder in the folder dialog that the last page opens (under Mono the dialog's
        // form holds its FolderBrowserDialog in the field owner) and confirms it
        static void AnswerFolderDialog(string folder)
        {
            // This is the Windows Forms timer. It ticks every 100 ms on the UI thread until a
            // modal form is open.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                // The most recently opened modal form is taken as the dialog.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal);
                if (f == null)
                    return;
                // Stopping first makes the dialog be answered only once.
                t.Stop();
                FieldInfo owner = f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                FolderBrowserDialog dialog = owner == null ? null : owner.GetValue(f) as FolderBrowserDialog;
                if (dialog != null)
                    dialog.SelectedPath = folder;
                // Setting DialogResult closes the modal form. When no FolderBrowserDialog is
                // found, it cancels so the test does not hang, and the PDF lookup then fails.
                f.DialogResult = dialog != null ? DialogResult.OK : DialogResult.Cancel;
            };
            t.Start();
        }
    }
}
