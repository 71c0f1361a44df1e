/*
 * Tests that a manuals folder set in Settings becomes a group when the app connects, with one
 * subgroup per folder and one entry per PDF file, so Notizen.txt is not listed. Choosing "ja" on
 * an entry and confirming opens the file through the shell. The PDF is a script that appends its
 * own path to a file, so the test can see both that it ran and which file was opened.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.Properties;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class ManualTests
    {
        [Fact]
        public void ManualsFolderAddsItsGroupsAndJaOpensThePdf()
        {
            using (AppHarness app = new AppHarness())
            {
                // Mono's shell execute runs an executable file itself (its xdg-open fallback is never
                // reached), so the manual here is a script that notes that it was opened
                string gruppe = Directory.CreateDirectory(Path.Combine(app.Box.TempDir, "Anleitungen", "KL-Box")).FullName;
                string pdf = Path.Combine(gruppe, "Bedienungsanleitung.pdf");
                string opened = Path.Combine(app.Box.TempDir, "opened");
                File.WriteAllText(pdf, "#!/bin/sh\necho \"$0\" >> \"" + opened + "\"\n");
                // chmod marks the script executable so the shell can start it.
                Process.Start("chmod", "+x \"" + pdf + "\"").WaitForExit();
                File.WriteAllText(Path.Combine(gruppe, "Notizen.txt"), "");
                string saved = Settings.Default.ManualsFolder;
                // The setting points at the parent of the group folder, so the folder shows up as
                // a subgroup.
                Settings.Default.ManualsFolder = Path.GetDirectoryName(gruppe);
                try
                {
                    app.Connect();
                }
                finally
                {
                    // The setting is restored right after connecting, and the groups below still
                    // appear, so the folder is read during Connect.
                    Settings.Default.ManualsFolder = saved;
                }

                app.Open("Anleitungen");
                Assert.Equal(new[] { "KL-Box" }, app.Shown.Select(p => p.Name));
                app.Open("KL-Box");
                Assert.Equal(new[] { "Bedienungsanleitung" }, app.Shown.Select(p => p.Name));

                app.Open("Bedienungsanleitung");
                Assert.IsType<ParameterVirtualMultiStateEditViewTypeViewModel>(app.Vm.SelectedView);
                ParameterVirtualMultiState anleitung = (ParameterVirtualMultiState)app.Vm.SelectedParameter;
                Assert.Equal("Bedienungsanleitung anzeigen", anleitung.EditText);
                // The entry starts at "nein", and OK with "nein" returns to the list without
                // opening anything.
                Assert.Equal("nein", app.Vm.SelectedValueString.Value);
                app.Ok();
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);

                app.Open("Bedienungsanleitung");
                app.Vm.SelectedValueString = anleitung.ParameterStates.Single(s => s.Value == "ja");
                app.Ok();
                // Starting the file happens in the background, so the test polls for the note
                // file.
                AppHarness.WaitFor(() => File.Exists(opened));
                // Exactly one line, holding the PDF path, shows it was opened once.
                Assert.Equal(pdf, File.ReadAllLines(opened).Single());
            }
        }
    }
}
