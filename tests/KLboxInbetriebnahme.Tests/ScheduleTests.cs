/*
 * Drives the schedule screens of the app against the simulated box: editing segments of chosen
 * days, showing one day as a plot, and copying a day onto other days and seasons, and it also
 * tests the time arithmetic of ZeitprogrammEdit and MathUtil directly. Each screen step is checked
 * by the type of the selected view model, and results are read back from the box through the
 * Segments helper. Edit and copy write to the box only on the final OK, while show never writes.
 */
using System.Linq;
using KLboxInbetriebnahme.Model;
using KLboxInbetriebnahme.Steuerelemente.Picker;
using KLboxInbetriebnahme.ViewModel;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    // The box holds the schedule in P600: per season (0 winter, 1 summer) and day (0 Montag) four
    // segments of start, end (15-minute units) and ventilation step, at ((season * 7 + day) * 4 +
    // segment) * 3; the simulated box starts with 6:00 to 22:00 at step 3 on every day.
    public class ScheduleTests
    {
        [Fact]
        public void EditPicksDaysSetsSegmentsShowsThePlotAndOkWrites()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                app.Open("Zeitprogramm");
                app.Open("Zeitprogramm bearbeiten");
                Assert.IsType<ParameterZpDaySelectionViewTypeViewModel>(app.Vm.SelectedView);
                // The selected parameter is cast so the test can tick days on the same object the
                // view is bound to.
                ParameterScheduleEdit zp = (ParameterScheduleEdit)app.Vm.SelectedParameter;
                zp.AuswahlTageBoolean.Dienstag = true;
                zp.AuswahlTageBoolean.Donnerstag = true;
                app.Ok();
                Assert.IsType<ParameterZpEditViewTypeViewModel>(app.Vm.SelectedView);
                // The edit view opens with the box's stored start; 24 quarter-hours is 06:00.
                Assert.Equal("06:00", app.Vm.SelectedZp.Tag.Segment[0].StartZeitString);

                app.Vm.ChangeViewCommand.Execute("ZpEditStartSeg1");
                Assert.IsType<ParameterZpTimeEditViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal(new[] { 6, 0 }, new[] { app.Vm.SelectedZp.Stunde, app.Vm.SelectedZp.Minute });
                // The time editor starts from the stored 6:00, and SetTime confirms 7:30, which is
                // stored as 30 quarter-hours.
                SetTime(app, 7, 30);
                Assert.IsType<ParameterZpEditViewTypeViewModel>(app.Vm.SelectedView);
                app.Vm.ChangeViewCommand.Execute("ZpEditStartSeg2");
                SetTime(app, 22, 0);
                app.Vm.ChangeViewCommand.Execute("ZpEditEndeSeg2");
                // 23:59 is how the end of the day is entered; it is stored as 96, the full 24
                // hours.
                SetTime(app, 23, 59);
                app.Vm.ChangeViewCommand.Execute("ZpEditLuftstufeSeg2");
                Assert.IsType<ParameterZpLuftstufeEditViewTypeViewModel>(app.Vm.SelectedView);
                // The step picker offers keys 0 to 4, and picking the step shown as Intensiv
                // stores 4, as the final box values confirm.
                Assert.Equal(new[] { "0", "1", "2", "3", "4" }, app.Vm.SelectedZp.LuftstufenAuswahl.Select(s => s.Key));
                app.Vm.SelectedZp.SelectedLuftstufe = app.Vm.SelectedZp.LuftstufenAuswahl.Single(s => s.Value == "Intensiv");
                app.Ok();

                app.Ok();
                Assert.IsType<ParameterZpShowViewTypeViewModel>(app.Vm.SelectedView);
                // The plot takes each segment as a start and end point in hours at its step:
                // segment 1 runs 7.5 to 22 at 3, segment 2 runs 22 to 24 at 4.
                Assert.Equal(new[] { 7.5, 22, 22, 24 }, zp.GraphData.Select(p => (double)p.IndependentValue));
                Assert.Equal(new[] { 3, 3, 4, 4 }, zp.GraphData.Select(p => (int)p.DependentValue));
                // Sub-index 12 is Dienstag's first start, ((0 * 7 + 1) * 4 + 0) * 3, and it still
                // holds the old 24, so nothing is written before the last OK.
                Assert.Equal("24", app.Value(600, 12));

                app.Ok();
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("Zeitprogramm", app.Vm.SelectedParameter.Name);
                foreach (int tag in new[] { 1, 3 })
                    Assert.Equal(new[] { "30", "88", "3", "88", "96", "4" }, Segments(app, 0, tag));
                Assert.Equal(new[] { "24", "88", "3", "0", "0", "0" }, Segments(app, 0, 2));
            }
        }

        [Fact]
        public void ShowPlotsTheChosenDayAndOkWritesNothing()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                ParameterScheduleShow zp = (ParameterScheduleShow)app.Entry("Zeitprogramm anzeigen");
                // Sub-index 61 is ((0 * 7 + 5) * 4 + 0) * 3 + 1, the end of Samstag's first
                // segment, set to 64 quarter-hours, which is 16:00.
                app.Device.WriteToDevice(600, 61, "64");
                // Waits until the parameter has picked up the value from the box, so the plot is
                // built from the changed day.
                AppHarness.WaitFor(() => zp.Zeitprogramm.Jahreszeit[0].Tag[5].Segment[0].EndZeit == 64);
                app.Open("Zeitprogramm");

                app.Open("Zeitprogramm anzeigen");
                Assert.IsType<ParameterZpSingleDaySelectionViewTypeViewModel>(app.Vm.SelectedView);
                zp.AuswahlTageBoolean.Samstag = true;
                app.Ok();
                Assert.IsType<ParameterZpShowViewTypeViewModel>(app.Vm.SelectedView);
                // Samstag now runs from 6 h to 16 h, which shows that the plot follows the chosen
                // day rather than the default.
                Assert.Equal(new[] { 6.0, 16 }, zp.GraphData.Select(p => (double)p.IndependentValue));

                app.Ok();
                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                // After OK, Samstag still holds the value written directly and Freitag the
                // default, so show leaves the box untouched.
                Assert.Equal(new[] { "24", "64", "3" }, Segments(app, 0, 5).Take(3));
                Assert.Equal(new[] { "24", "88", "3" }, Segments(app, 0, 4).Take(3));
            }
        }

        [Fact]
        public void CopyWritesTheSourceDayOntoEachTargetDayOfTheTargetSeason()
        {
            using (AppHarness app = new AppHarness())
            {
                app.Connect();
                ParameterScheduleCopy zp = (ParameterScheduleCopy)app.Entry("Zeitprogramm kopieren");
                // Sub-index 1 is the end of Montag's first winter segment, set to 40
                // quarter-hours, which is 10:00, so the copied day differs from the default.
                app.Device.WriteToDevice(600, 1, "40");
                AppHarness.WaitFor(() => zp.Zeitprogramm.Jahreszeit[0].Tag[0].Segment[0].EndZeit == 40);
                app.Open("Zeitprogramm");

                app.Open("Zeitprogramm kopieren");
                Assert.IsType<ParameterZpCopySingleDaySelectionViewTypeViewModel>(app.Vm.SelectedView);
                zp.AuswahlTageBoolean.Montag = true;
                app.Ok();
                Assert.IsType<ParameterZpCopyDaySelectionViewTypeViewModel>(app.Vm.SelectedView);
                zp.AuswahlZielTageBoolean.Mittwoch = true;
                zp.AuswahlZielTageBoolean.Freitag = true;
                // Sommer picks season 1 as the target, so the writes go to index (1 * 7 + day) *
                // 12.
                zp.AuswahlZielTageBoolean.Sommer = true;
                app.Ok();

                Assert.IsType<ParameterViewTypeViewModel>(app.Vm.SelectedView);
                Assert.Equal("Zeitprogramm", app.Vm.SelectedParameter.Name);
                // Summer Mittwoch and Freitag carry Montag's 10:00 end, while summer Donnerstag
                // and winter Mittwoch keep the default 88.
                Assert.Equal(new[] { "24", "40", "3" }, Segments(app, 1, 2).Take(3));
                Assert.Equal(new[] { "24", "40", "3" }, Segments(app, 1, 4).Take(3));
                Assert.Equal(new[] { "24", "88", "3" }, Segments(app, 1, 3).Take(3));
                Assert.Equal(new[] { "24", "88", "3" }, Segments(app, 0, 2).Take(3));
            }
        }

        [Fact]
        public void SegmentTimesEndTheDayAt2359AndRoundDownToQuarterHours()
        {
            ZeitprogrammEdit zp = new ZeitprogrammEdit();
            // A segment from 88 to 96 quarter-hours runs from 22:00 to the end of the day.
            zp.Tag.Segment[0].StartZeit = 88;
            zp.Tag.Segment[0].EndZeit = 96;
            Assert.Equal("23:59", zp.Tag.Segment[0].EndZeitString);

            // The end of the day is edited as 23:59
            zp.SelectedElementType = ZpSelectedElementType.EndZeitSeg1;
            Assert.Equal(new[] { 23, 59 }, new[] { zp.Stunde, zp.Minute });
            // 23:45 stores 23 * 4 + 3 = 95, while 23:59 stores 96 instead of rounding down.
            zp.Minute = 45;
            zp.SetzeZeitImZeitprogramm();
            Assert.Equal(95, zp.Tag.Segment[0].EndZeit);
            zp.Minute = 59;
            zp.SetzeZeitImZeitprogramm();
            Assert.Equal(96, zp.Tag.Segment[0].EndZeit);

            zp.SelectedElementType = ZpSelectedElementType.StartZeitSeg2;
            zp.Stunde = 6;
            zp.Minute = 40;
            zp.SetzeZeitImZeitprogramm();
            // 6:40 rounds down to 6:30, which is 6 * 4 + 2 = 26.
            Assert.Equal(26, zp.Tag.Segment[1].StartZeit);

            // The plot ends the day at 24 h and leaves out a segment that ends before it starts
            ParameterScheduleEdit plot = new ParameterScheduleEdit();
            plot.CreateGraphDataFromSchedule(zp.Tag);
            // Segment 2 starts at 26 and keeps an end of 0, so only segment 1 from 22 to 24 h is
            // plotted.
            Assert.Equal(new[] { 22.0, 24 }, plot.GraphData.Select(p => (double)p.IndependentValue));
        }

        // A typed minute that is no quarter stays on the clock when the time editor steps it; a
        // stepped number stays within its range
        [Fact]
        public void StepsStayOnTheClockAndWithinTheRange()
        {
            // Stepping 10:10 down by a quarter lands on 10:00, and stepping 10:50 up stops at
            // 10:59 inside the hour.
            Assert.Equal(new[] { 10, 0 }, MathUtil.ZpIncrementDecrementMinutes("10", "10", false));
            Assert.Equal(new[] { 10, 59 }, MathUtil.ZpIncrementDecrementMinutes("10", "50", true));
            // 5 stepped down with a minimum of 5 stays at 5.
            Assert.Equal(5, MathUtil.IncrementDecrementNumber("5", 5, 10, false));
        }

        // Types the time into the time editor and confirms it
        static void SetTime(AppHarness app, int stunde, int minute)
        {
            app.Vm.SelectedZp.Stunde = stunde;
            app.Vm.SelectedZp.Minute = minute;
            // OK confirms the time and returns to the segment edit view.
            app.Ok();
        }

        // The first two segments of a day on the box
        static string[] Segments(AppHarness app, int jahreszeit, int tag)
        {
            // Each day takes 4 segments of 3 values, which is 12 sub-indices, and the first 6 are
            // segments 1 and 2; for example summer Mittwoch starts at (1 * 7 + 2) * 12 = 108.
            int index = (jahreszeit * 7 + tag) * 12;
            return Enumerable.Range(index, 6).Select(i => app.Value(600, (ushort)i)).ToArray();
        }
    }
}
