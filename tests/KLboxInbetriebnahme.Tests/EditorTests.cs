/*
 * Walks the app through its editor screens the way a user would, using the AppHarness helpers
 * Open, Choose, Ok, Back and Home. It checks which view model is shown and which values reach the
 * box. An edited value is normally written on Ok, which the tests check by reading the parameter
 * before and after. A message screen can stand between Ok and the write, and the Ok on that
 * message commits it. In the switching test, opening the entry itself toggles P700.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.Steuerelemente.Picker;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class EditorTests
    {
        [Fact]
        public void SteppedValueStaysWithinTheDeviceLimitsAndOkWritesAndStores()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // Collects each value SubmitDoneVisibility takes, so the store after Ok can be
                // seen to show and then hide.
                List<bool> storing = new List<bool>();
                app.Vm.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
                {
                    if (e.PropertyName == "SubmitDoneVisibility")
                        storing.Add(app.Vm.SubmitDoneVisibility);
                };
                app.Open("Lüftung");

                app.Open("Solltemperatur");
                Assert.IsType<ParameterEditViewTypeViewModel>(app.Vm.SelectedView);
                Assert.True(app.Vm.IsOkButtonVisible);
                // The loop stops at the first step CanExecute refuses, with twenty as an upper
                // bound. From 21.5 the editor stops at 26.
                for (int i = 0; i < 20 && app.Vm.EditParameterCommand.CanExecute("IncrementTempValue"); i++)
                    app.Vm.EditParameterCommand.Execute("IncrementTempValue");
                Assert.Equal("26", app.Vm.EditParameter.RawValue);
                Assert.False(app.Vm.EditParameterCommand.CanExecute("IncrementTempValue"));
                // One decrement leaves 25.5 in the editor, while the box still reads 21.5, since
                // nothing is written before Ok.
                app.Vm.EditParameterCommand.Execute("DecrementTempValue");
                Assert.Equal("21.5", app.Value(203));

                // P4 is set to "7" so the store after Ok can be seen setting it back to "0".
                app.Write(4, "7");
                app.Ok();

                // Parsing with the invariant culture keeps the check independent of how the
                // written text formats 25.5.
                Assert.Equal(25.5f, float.Parse(app.Value(203), CultureInfo.InvariantCulture));
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("Lüftung", app.Vm.SelectedParameter.Name);
                // The storing finishes after Ok returns, so the test waits for two changes: true
                // while storing, then false.
                AppHarness.WaitFor(() => storing.Count == 2, 8000);
                Assert.Equal(new[] { true, false }, storing);
                Assert.Equal("0", app.Value(4));
            }
        }

        [Fact]
        public void TypedNumberShowsOkOnlyWhenValidTypedTextAlways()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("Lüftung");

                app.Open("Luftmenge Nennlüftung");
                Assert.IsType<ParameterStringValueEditViewTypeViewModel>(app.Vm.SelectedView);
                // "350" and "abc" are both refused and hide OK; only "220" shows it. After each
                // change of RawValue, the OK state is rechecked by running
                // "HasOkButtonVisibilityChanged".
                foreach (string text in new[] { "350", "abc", "220" })
                {
                    app.Vm.EditParameter.RawValue = text;
                    app.Vm.EditParameterCommand.Execute("HasOkButtonVisibilityChanged");
                    Assert.Equal(text == "220", app.Vm.IsOkButtonVisible);
                }
                app.Ok();
                Assert.Equal("220", app.Value(208));
                app.Home();

                app.Open("System");
                app.Open("Gerätename");
                Assert.IsType<ParameterStringEditViewTypeViewModel>(app.Vm.SelectedView);
                ((ParameterString)app.Vm.SelectedParameter).SelectedValue = "";
                // In the plain string editor, even an empty text keeps OK visible.
                Assert.True(app.Vm.IsOkButtonVisible);
                ((ParameterString)app.Vm.SelectedParameter).SelectedValue = "Wohnung 2";
                app.Ok();
                Assert.Equal("Wohnung 2", app.Value(130));
            }
        }

        [Fact]
        public void MultiStateAndDatasetWriteTheChosenKey()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("Lüftung");

                app.Open("Lüftungsstufe");
                Assert.IsType<ParameterMultiStateEditViewTypeViewModel>(app.Vm.SelectedView);
                // The multi-state editor opens with a value already selected.
                Assert.NotNull(app.Vm.SelectedValueString);
                app.Choose("3");
                app.Ok();
                Assert.Equal("3", app.Value(202));

                // A dataset starts at its first state
                app.Open("Datensatz laden");
                Assert.IsType<ParameterDatasetViewTypeViewModel>(app.Vm.SelectedView);
                // The dataset editor selects key "1" at the start, so an Ok with no choice writes
                // "1" to P207.
                Assert.Equal("1", app.Vm.SelectedValueString.Key);
                app.Ok();
                Assert.Equal("1", app.Value(207));
            }
        }

        [Theory]
        [InlineData("0", true)]
        [InlineData("1", false)]
        public void EnterMessageComesBeforeTheChoiceWhileItsCheckHolds(string jahreszeit, bool message)
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                // P201 decides whether Bypass's enter message applies. ShowMessage does not follow
                // the write at once, so the test waits for it.
                app.Write(201, jahreszeit);
                AppHarness.WaitFor(() => ((ParameterMultiStateWithEnterMsg)app.Entry("Bypass")).ShowMessage() == message);
                app.Open("Lüftung");

                app.Open("Bypass");
                Assert.Equal(message, app.Vm.SelectedView is MessageViewTypeViewModel);
                // When the message is shown, it must be confirmed with Ok before the choice screen
                // appears.
                if (message)
                    app.Ok();
                Assert.IsType<ParameterMultiStateEditViewTypeViewModel>(app.Vm.SelectedView);
                app.Choose("2");
                app.Ok();
                Assert.Equal("2", app.Value(205));
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
            }
        }

        [Fact]
        public void BetriebsartRefusesEcoInWinterAndWritesItInSummerAfterTheMessage()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                ParameterVirtualMultiStateBetriebsart betriebsart = (ParameterVirtualMultiStateBetriebsart)app.Entry("Betriebsart");
                app.Open("Lüftung");

                // A mode other than ECO is written at once
                app.Open("Betriebsart");
                Assert.IsType<ParameterVirtualMultiStateEditViewTypeViewModel>(app.Vm.SelectedView);
                app.Choose("3");
                app.Ok();
                Assert.Equal("3", app.Value(200));
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);

                // With P201 at "0", IstSommer turns false.
                app.Write(201, "0");
                AppHarness.WaitFor(() => !betriebsart.IstSommer);
                app.Open("Betriebsart");
                app.Choose("4");
                app.Ok();
                // Choosing 4 in winter shows a refusal instead of writing. The Ok on the refusal
                // returns to the editor, and P200 stays "3".
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("Betriebsart im Winterbetrieb nicht möglich", betriebsart.ActualMessage);
                app.Ok();
                Assert.IsType<ParameterVirtualMultiStateEditViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("3", app.Value(200));
                // Back leaves the editor without writing.
                app.Back();

                app.Write(201, "1");
                AppHarness.WaitFor(() => betriebsart.IstSommer);
                app.Open("Betriebsart");
                app.Choose("5");
                app.Ok();
                Assert.StartsWith("ECO-Abluft-Betrieb", betriebsart.ActualMessage);
                // In summer, choosing 5 first shows a message, and P200 keeps "3" until that
                // message gets its Ok.
                Assert.Equal("3", app.Value(200));
                app.Ok();
                Assert.Equal("5", app.Value(200));
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
            }
        }

        [Fact]
        public void ConfirmationMessageComesBeforeTheWriteNoClosesTheEditor()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("Filterwechsel");
                // The Ok passes the group's message, so its entries can be opened.
                app.Ok();

                app.Open("Filterwechsel quittieren");
                app.Choose("0");
                // Choosing "0" closes the editor with no message and no write; P206 still reads
                // "0" in the next part.
                app.Ok();
                Assert.IsType<ParameterGroupWithMsgAndActionViewTypeViewModel>(app.Vm.SelectedView);

                app.Open("Filterwechsel quittieren");
                app.Choose("1");
                app.Ok();
                // Choosing "1" brings up the confirmation first; P206 is written only on its Ok.
                Assert.IsType<MessageViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("0", app.Value(206));
                app.Ok();
                Assert.Equal("1", app.Value(206));
                Assert.IsType<ParameterGroupWithMsgAndActionViewTypeViewModel>(app.Vm.SelectedView);
            }
        }

        [Fact]
        public void ClockAndAddressEditorsWriteTheirParts()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("System");

                app.Open("Uhrzeit");
                Assert.IsType<ParameterTimeEditViewTypeViewModel>(app.Vm.SelectedView);
                // The editor starts at the time of the PC
                Assert.True(Math.Abs((DateTime.Now.TimeOfDay - ((ParameterTime)app.Vm.EditParameter).SelectedTime).TotalMinutes) < 1);
                ((ParameterTime)app.Vm.EditParameter).SelectedTime = new TimeSpan(14, 30, 0);
                // The hours and minutes go to sub-values 3 and 4 of P110.
                app.Ok();
                Assert.Equal("14", app.Value(110, 3));
                Assert.Equal("30", app.Value(110, 4));

                app.Open("Datum");
                Assert.IsType<ParameterDateEditViewTypeViewModel>(app.Vm.SelectedView);
                ((ParameterDate)app.Vm.EditParameter).SelectedDate = new DateTime(2025, 3, 1);
                // The date goes to sub-values 0 to 2 of P110 as year, month and day, with no
                // leading zeros.
                app.Ok();
                Assert.Equal(new[] { "2025", "3", "1" }, new[] { app.Value(110, 0), app.Value(110, 1), app.Value(110, 2) });

                app.Open("IP-Adresse");
                Assert.IsType<ParameterIpAdrEditViewTypeViewModel>(app.Vm.SelectedView);
                // The IP editor starts with the address held in P120.
                Assert.Equal(new KwlIpAdr(192, 168, 1, 100), ((ParameterIpAdr)app.Vm.EditParameter).SelectedIp);
                ((ParameterIpAdr)app.Vm.EditParameter).SelectedIp = new KwlIpAdr(10, 0, 0, 5);
                // Each of the four parts goes to its own sub-value of P120.
                app.Ok();
                Assert.Equal(new[] { "10", "0", "0", "5" }, new[] { app.Value(120, 0), app.Value(120, 1), app.Value(120, 2), app.Value(120, 3) });
            }
        }

        [Fact]
        public void SwitchingTestSwitchesOnEachEditWhileEnabled()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("Service");
                // Without a code, the relay test entry is not enabled, and opening it leaves P700
                // at "0".
                app.Ok();
                app.Open("Schalttest Relais");
                Assert.Equal("0", app.Value(700));
                app.Home();

                // After the service code is entered, the entry becomes enabled only once the model
                // follows, so the test waits for it.
                app.EnterCode("1111");
                AppHarness.WaitFor(() => app.Entry("Schalttest Relais").IsElementEnabled);
                app.Open("Service");
                app.Open("Schalttest Relais");
                // While enabled, each Open of the entry toggles P700: first to "1", then back to
                // "0".
                Assert.IsType<ParameterGroupWithEnterMsgIfDisabledViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("1", app.Value(700));
                app.Open("Schalttest Relais");
                Assert.Equal("0", app.Value(700));
            }
        }

        [Fact]
        public void ShowOnlyValueOpensWithoutOk()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("Service");
                app.Ok();

                app.Open("Filterintervall Außenluft");
                Assert.IsType<ParameterShowViewTypeViewModel>(app.Vm.SelectedView);
                // A show-only entry offers Back but no OK.
                Assert.False(app.Vm.IsOkButtonVisible);
                Assert.True(app.Vm.IsBackButtonVisible);
            }
        }
    }
}
