/*
 * Checks the device-side model layer directly against the box from BoxHarness, without the view
 * model. A ParameterCrawler built over the connected Device serves the reads.
 * ParameterVisibilityDependency evaluates an identifier or an operation through CheckDependency
 * and reports the result through GetDependencyInfo or State. Model.Model writes parameters and
 * store commands through a model that BoxHarness.ConnectModel has connected. A write made straight
 * to the device reaches a dependency only after the crawler's ParameterCrawlerDoWork has run.
 */
using KLboxInbetriebnahme.Generic;
using KLboxInbetriebnahme.Model;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ParameterCrawlerReadsValuesOfTheBox()
        {
            using (BoxHarness h = new BoxHarness())
            {
                ParameterCrawler crawler = new ParameterCrawler(h.Connect());

                // RawValue returns the stored text, here "21.5", while the untyped ReadFromDevice
                // with a sub-id adds the unit, giving "21.5 °C".
                Assert.Equal("21.5", crawler.RawValue(203, 0, false));
                Assert.Equal("21.5 °C", crawler.ReadFromDevice(203, 0));
                // With a sub-id, the typed overload parses one value. Without one it returns every
                // sub-value of the parameter, five for P110.
                Assert.Equal((ushort)1, crawler.ReadFromDevice<ushort>(250, 1));
                Assert.Equal(new ushort[] { 2024, 5, 17, 14, 30 }, crawler.ReadFromDevice<ushort>(110));
                // The untyped overload without a sub-id returns an indexable result, whose first
                // entry is the text of P130.
                Assert.Equal("Wohnung 1", crawler.ReadFromDevice(130)[0]);
                // For P9999 the raw text is null, while the typed read gives the type's default,
                // 0.
                Assert.Null(crawler.RawValue(9999, 0, false));
                Assert.Equal(0u, crawler.ReadFromDevice<uint>(9999, 0));
            }
        }

        /// <summary>
        /// Each row names an identifier that the dependency evaluates with no ParameterOperation,
        /// together with the state the box's content gives it.
        /// </summary>
        [Theory]
        [InlineData("IstHinweiseAktiv", true)]
        [InlineData("IstFehlerAktiv", false)]
        [InlineData("AussenFilterVorhanden", true)]
        [InlineData("RaumFilterVorhanden", true)]
        [InlineData("FilterVerschmutzt", false)]
        [InlineData("SoleEwt", false)]
        [InlineData("LuftEwt", false)]
        [InlineData("Nachheizung", true)]
        [InlineData("SolltemperaturVorgabe", true)]
        [InlineData("Duckkonstanz", false)]
        [InlineData("FilterUeberwachung", true)]
        [InlineData("Zonenlueftung", false)]
        [InlineData("Knx", false)]
        [InlineData("EnOcean", true)]
        [InlineData("KomfortBde", false)]
        [InlineData("EnOceanDev2", true)]
        [InlineData("EnOceanDev3", false)]
        [InlineData("Sensor2", true)]
        [InlineData("Sensor3", false)]
        [InlineData("SensorOnNbe", false)]
        [InlineData("NotTypeWS170", true)]
        [InlineData("ServiceModeOrEnOceanEnabled", true)]
        [InlineData("ServiceModeOrZonenEnabled", false)]
        public void DependencyIdentifierReadsTheBox(string identifier, bool state)
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev = h.Connect();
                ParameterVisibilityDependency dependency = new ParameterVisibilityDependency() { Identifier = identifier };

                dependency.CheckDependency(new ParameterCrawler(dev), dev, false, false);

                Assert.Equal(state, dependency.GetDependencyInfo());
            }
        }

        /// <summary>
        /// Each row compares P203, which reads 21.5, with Value. IsGreaterThen against 21.5 is
        /// false, so that comparison is strict.
        /// </summary>
        [Theory]
        [InlineData("IsNotZero", "", true)]
        [InlineData("IsZero", "", false)]
        [InlineData("HasValue", "21.5", true)]
        [InlineData("IsGreaterThen", "21.5", false)]
        [InlineData("IsLowerThen", "22", true)]
        public void DependencyOperationComparesTheBoxValue(string instruction, string value, bool state)
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev = h.Connect();
                ParameterVisibilityDependency dependency = new ParameterVisibilityDependency()
                {
                    ParameterOperation = new ParameterVisibilityDependency.Operation() { ParaId = 203, OperationInstruction = instruction, Value = value }
                };

                dependency.CheckDependency(new ParameterCrawler(dev), dev, false, false);

                Assert.Equal(state, dependency.GetDependencyInfo());
            }
        }

        [Fact]
        public void DependencyFollowsTheBoxAfterCrawlerRefreshAndTheAccessLevel()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev = h.Connect();
                ParameterCrawler crawler = new ParameterCrawler(dev);
                ParameterVisibilityDependency enOcean = new ParameterVisibilityDependency() { Identifier = "ServiceModeOrEnOceanEnabled" };
                enOcean.CheckDependency(crawler, dev, false, false);
                Assert.True(enOcean.State);

                // The write goes straight to the device, not through the crawler.
                dev.WriteToDevice(980, 0, "0");
                enOcean.CheckDependency(crawler, dev, false, false);
                // The result is still true, because the check reads through the crawler, whose
                // values were taken before the write.
                Assert.True(enOcean.State);
                // ParameterCrawlerDoWork rereads the box, and the same check then turns false.
                crawler.ParameterCrawlerDoWork();
                enOcean.CheckDependency(crawler, dev, false, false);
                Assert.False(enOcean.State);
                // With the first flag true, the rule holds again even though P980 is still "0".
                enOcean.CheckDependency(crawler, dev, true, false);
                Assert.True(enOcean.State);
            }
        }

        [Fact]
        public void WriteParameterToDeviceWritesEditedValueAndCodeSwitchesMode()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev;
                // Model.Model is written in full because, inside this namespace, "Model" alone
                // names the KLboxInbetriebnahme.Model namespace. The out parameter gives the
                // device the model writes to.
                Model.Model model = h.ConnectModel(new Model.Model(), out dev);

                // The RawValue text of a ParameterFloat reaches P208 unchanged: "220" stays "220".
                model.WriteParameterToDevice(new ParameterFloat() { ParaId = 208, RawValue = "220" });
                Assert.Equal("220", BoxHarness.DeviceValue(dev, 208));

                // Writing a ParameterCodeInput sets the model's access flags from the code that
                // Code matches.
                ParameterCodeInput code = new ParameterCodeInput() { ServiceCode = "1111", OemCode = "2222", Code = "1111" };
                model.WriteParameterToDevice(code);
                // "1111" matches ServiceCode and gives service only. "2222" matches OemCode and
                // gives both flags. "9999" matches neither and clears both.
                Assert.True(model.IsService);
                Assert.False(model.IsOem);
                code.Code = "2222";
                model.WriteParameterToDevice(code);
                Assert.True(model.IsService && model.IsOem);
                code.Code = "9999";
                model.WriteParameterToDevice(code);
                Assert.False(model.IsService || model.IsOem);
            }
        }

        [Fact]
        public void StoreParameterToFlashAndNVRamSendStoreCommandsToP4()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev;
                Model.Model model = h.ConnectModel(new Model.Model(), out dev);

                // A store command is done at once and leaves P4 at 0; any other value stays
                dev.WriteToDevice(4, 0, "7");
                model.StoreParameterToFlash();
                Assert.Equal("0", BoxHarness.DeviceValue(dev, 4));

                // P4 is set back to "7" so that the NVRam store is checked on its own, not passed
                // by the "0" the flash store left.
                dev.WriteToDevice(4, 0, "7");
                model.StoreParameterToNVRam();
                Assert.Equal("0", BoxHarness.DeviceValue(dev, 4));
            }
        }
    }
}
