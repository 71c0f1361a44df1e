/*
 * Checks the EnOcean screens: the automatic search, the status and edit entries of a paired
 * device, and how the status reads measurement types. On the search screen, SwitchSearchMode and
 * DropLastReceivedData each write a register at once. The start address and the sensor name go
 * through their own edit screens and are written on Ok. The final Ok on the search screen writes
 * P985 and returns to the group. The last test edits KLbox.xml in the harness's temp directory
 * before connecting, so the box answers with the changed content.
 */
using System.IO;
using System.Linq;
using KLboxInbetriebnahme.Generic;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.ViewModel;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    // The simulated box has two paired sensors (P987 device ids in slots 0 and 1, P991 their names)
    // and the search registers P981 to P985.
    public class EnOceanTests
    {
        [Fact]
        public void AutoSearchSwitchesDropsTakesStartAddressAndNameAndOkSaves()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("EnOcean");

                app.Open("Automatische Suche");
                Assert.IsType<ParameterKlBoxAutoSucheViewTypeViewModel>(app.Vm.SelectedView);
                ParameterKlBoxAutoSuche suche = (ParameterKlBoxAutoSuche)app.Vm.SelectedParameter;
                // SwitchSearchMode writes "1" to P981 at once, with no Ok.
                app.Vm.ChangeViewCommand.Execute("SwitchSearchMode");
                Assert.Equal("1", app.Value(981));
                app.Vm.ChangeViewCommand.Execute("DropLastReceivedData");
                Assert.Equal("0", app.Value(982));

                // The address field starts at the box's start address; OK only for 0 to 255
                app.Vm.ChangeViewCommand.Execute("StartManualAddr");
                Assert.IsType<ParameterKlBoxStartAddrEditViewTypeViewModel>(app.Vm.SelectedView);
                // The field holds the start address "10" as text.
                Assert.Equal("10", suche.InputValue);
                // After each text, OK is rechecked by running "HasOkButtonVisibilityChanged".
                foreach (string text in new[] { "300", "20" })
                {
                    suche.InputValue = text;
                    app.Vm.EditParameterCommand.Execute("HasOkButtonVisibilityChanged");
                    Assert.Equal(text == "20", app.Vm.IsOkButtonVisible);
                }
                app.Ok();
                // Ok writes the address to P983 and returns to the search screen.
                Assert.Equal("20", app.Value(983));
                Assert.IsType<ParameterKlBoxAutoSucheViewTypeViewModel>(app.Vm.SelectedView);

                app.Vm.ChangeViewCommand.Execute("ChangeName");
                Assert.IsType<ParameterEnOceanNameEditViewTypeViewModel>(app.Vm.SelectedView);
                // The name is picked from SensorTypesListed by its text, and Ok writes "3" to P984
                // for "Küche".
                suche.SelectedSensorValue = suche.SensorTypesListed.Single(s => s.Value == "Küche");
                app.Ok();
                Assert.Equal("3", app.Value(984));
                Assert.IsType<ParameterKlBoxAutoSucheViewTypeViewModel>(app.Vm.SelectedView);

                // Back on the search screen OK is offered again. Its Ok writes "1" to P985 and
                // returns to the EnOcean group.
                Assert.True(app.Vm.IsOkButtonVisible);
                app.Ok();
                Assert.Equal("1", app.Value(985));
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("EnOcean", app.Vm.SelectedParameter.Name);
            }
        }

        [Fact]
        public void DeviceShowsItsStatusTakesANewNameAndIsDeleted()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("EnOcean");

                app.Open("Status EnOcean-Gerät 1");
                Assert.IsType<ReadOnlyParameterEnOceanDeviceStatusViewTypeViewModel>(app.Vm.SelectedView);
                ReadOnlyParameterEnOceanDeviceStatus status = (ReadOnlyParameterEnOceanDeviceStatus)app.Vm.SelectedParameter;
                // These are the name and device id of slot 0 as the status shows them; the id is
                // shown with eight digits.
                Assert.Equal("Wohnzimmer", status.SensorNameString);
                Assert.Equal("00123456", status.DeviceIdString);
                Assert.False(app.Vm.IsOkButtonVisible);
                app.Back();

                app.Open("EnOcean-Gerät 1");
                Assert.IsType<ParameterEnOceanDeviceEditViewTypeViewModel>(app.Vm.SelectedView);
                ParameterEnOceanDeviceEdit geraet = (ParameterEnOceanDeviceEdit)app.Vm.SelectedParameter;
                Assert.Equal("Wohnzimmer", geraet.Value);
                app.Vm.ChangeViewCommand.Execute("ChangeName");
                Assert.IsType<ParameterEnOceanNameEditViewTypeViewModel>(app.Vm.SelectedView);
                geraet.SelectedSensorValue = geraet.SensorTypesListed.Single(s => s.Value == "Bad");
                app.Ok();
                // A name change on the device entry writes to sub-value 0 of P991, the first
                // slot's name.
                Assert.Equal("4", app.Value(991, 0));
                Assert.IsType<ParameterEnOceanDeviceEditViewTypeViewModel>(app.Vm.SelectedView);
                // Neither the edit entry nor the status entry follows the new name at once, so the
                // test waits for both.
                AppHarness.WaitFor(() => geraet.Value == "Bad" && status.SensorNameString == "Bad");

                app.Vm.ChangeViewCommand.Execute("DeleteDevice");
                // DeleteDevice writes "0" to slot 0 of P987, leaves slot 1 as it was, and returns
                // to the group list.
                Assert.Equal(new[] { "0", "11259375" }, new[] { app.Value(987, 0), app.Value(987, 1) });
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                // Both entries of the deleted device become hidden once the model follows.
                AppHarness.WaitFor(() => !geraet.IsElementVisible && !status.IsElementVisible);
            }
        }

        // A box that answers the first slot's measurement types with no text: the status reads
        // them as no measurement
        [Fact]
        public void StatusReadsTypesWithoutTextAsNoMeasurement()
        {
            using (BoxHarness h = new BoxHarness())
            {
                string file = Path.Combine(h.TempDir, "KLbox.xml");
                // Replace empties every occurrence of this exact sub-entry text in the file before
                // the device is connected.
                File.WriteAllText(file, File.ReadAllText(file).Replace("<Sub ID=\"0\" Value=\"32\" />", "<Sub ID=\"0\" Value=\"\" />"));
                Device dev = h.Connect();
                // Identifier "ActEnOceanDev1" with SubId 0 selects the first slot.
                ReadOnlyParameterEnOceanDeviceStatus status = new ReadOnlyParameterEnOceanDeviceStatus() { Identifier = "ActEnOceanDev1", SubId = 0 };

                status.ReadFromDevice(dev, new ParameterCrawler(dev));

                // With the type text empty, both measurements read "Kein Messwert".
                Assert.Equal("Kein Messwert", status.Measurement1String);
                Assert.Equal("Kein Messwert", status.Measurement2String);
            }
        }
    }
}
