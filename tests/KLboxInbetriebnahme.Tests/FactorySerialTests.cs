/*
 * Drives the Home screen's serial field through the view model. A typed serial plus the "Save"
 * command looks up the record for the serial's part number in the dataset file named in Settings,
 * uploads it and reports its steps through FactoryProgressState. The second test covers a wrong
 * checksum, an unknown part number and a missing file, each of which must leave a message, no
 * upload and the Home screen. The dataset files are built with the helpers of FactoryDatasetTests.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using KLboxInbetriebnahme.Properties;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    // The serial number field and its Save button on Home (SerialInputCommand "Save")
    public class FactorySerialTests
    {
        [Fact]
        public void SerialTypedOnHomeUploadsTheRecordOfItsPartNumberAndShowsTheSteps()
        {
            using (AppHarness app = new AppHarness())
            {
                // The setting is pointed at a file in the harness temp directory before
                // connecting, so the app reads this dataset.
                Settings.Default.FactoryDatasetFile = Path.Combine(app.Box.TempDir, "Werksdaten.dat");
                // Record 12345 is placed second, so the match cannot come from taking the first
                // record.
                FactoryDatasetTests.WriteDatasetFile(Settings.Default.FactoryDatasetFile,
                    FactoryDatasetTests.Record("67890", 202, 3), FactoryDatasetTests.Record("12345", 203, 22));
                app.Connect();
                List<uint> states = new List<uint>();
                string[] sent = null;
                // Only FactoryProgressState notifications are recorded; at state 2 the box values
                // are captured before the restore resets them.
                app.Vm.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName != "FactoryProgressState")
                        return;
                    states.Add(app.Vm.FactoryProgressState);
                    // the factory restore after this step sets the simulated box back to its defaults
                    if (app.Vm.FactoryProgressState == 2)
                        sent = new[] { app.Value(2000, 0), app.Value(2002, 0), app.Value(94) };
                };

                app.Vm.SerialNumber = FactoryDatasetTests.Serial;
                app.Vm.SerialInputCommand.Execute("Save");

                // The upload ends with the restart of the box, which brings the connection screen back
                AppHarness.WaitFor(() => app.Vm.SelectedView is ConnectionViewTypeViewModel, 40000);
                // No 0 is expected in the list, since 0 is the starting value (as the second test
                // asserts).
                Assert.Equal(new uint[] { 1, 2, 3, 4 }, states);
                // The captured values are the id 203 and value 22 of the uploaded record's
                // parameter, followed by the serial at 94.
                Assert.Equal(new[] { "203", "22", FactoryDatasetTests.Serial }, sent);
                // A range of 0 to 1 ending at 1 matches the record's single parameter.
                Assert.Equal(new[] { 0, 1 }, new[] { app.Vm.FactoryProgressMin, app.Vm.FactoryProgressMax });
                Assert.Equal(1, app.Vm.FactoryProgressValue);
                // An empty message after success means no error text is left on the Home screen.
                Assert.Equal("", app.Vm.SerialInputMessage);
            }
        }

        /// <summary>
        /// The cases are a wrong last checksum digit; a valid serial for part number 54321, which
        /// the file lacks; and a valid serial with no dataset file written.
        /// </summary>
        [Theory]
        [InlineData("K240512345000000" + "2B69", true, "Seriennummer ungültig")]
        [InlineData("K240554321000000" + "4BB9", true, "Kein Werksdatensatz zu dieser Seriennummer")]
        [InlineData(FactoryDatasetTests.Serial, false, "Kein Werksdatensatz zu dieser Seriennummer")]
        public void WrongSerialOrUnknownDatasetIsReportedNotUploaded(string serial, bool datasetFile, string message)
        {
            using (AppHarness app = new AppHarness())
            {
                Settings.Default.FactoryDatasetFile = Path.Combine(app.Box.TempDir, "Werksdaten.dat");
                if (datasetFile)
                    FactoryDatasetTests.WriteDatasetFile(Settings.Default.FactoryDatasetFile, FactoryDatasetTests.Record("12345", 203, 22));
                app.Connect();

                app.Vm.SerialNumber = serial;
                app.Vm.SerialInputCommand.Execute("Save");

                Assert.Equal(message, app.Vm.SerialInputMessage);
                Assert.Equal(0u, app.Vm.FactoryProgressState);
                // 94 still holds the box's own serial, so nothing was written.
                Assert.Equal("K2405123456ABCDE", app.Value(94));
                Assert.IsType<HomeViewTypeViewModel>(app.Vm.SelectedView);
            }
        }
    }
}
