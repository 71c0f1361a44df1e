/*
 * Checks how single parameter types turn raw values into display text and keep to limits. It
 * covers virtual groups and values chosen by Identifier with a FallbackValue, multi-state key
 * matching, stepping within device limits, the error entry with no numbers, and the change
 * tracking of FullObservableCollection. Tests that need box values build a ParameterCrawler over a
 * BoxHarness connection; the others set RawValue by hand and read Value or Name back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using KLboxInbetriebnahme.Generic;
using KLboxInbetriebnahme.Model;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class DisplayRuleTests
    {
        // ParameterVirtualGroup.ReadFromDevice hands its text to the WPF dispatcher, which Mono
        // lacks, so its formatter is called directly
        [Theory]
        [InlineData("CfgSensor1", 0, "CO2")]
        [InlineData("CfgSensor2", 0, "rF")]
        [InlineData("CfgSensor3", 0, "-")]
        [InlineData("EnOceanAnlern", 981, "aus")]
        [InlineData("EnOceanAnlern", 983, "ein")]
        [InlineData("AnzahlBoxen", 960, "2")]
        [InlineData("EnOceanGeraet", 0, "")]
        [InlineData("Unbekannt", 0, "Ersatz")]
        public void VirtualGroupFormatsByIdentifier(string identifier, ushort paraId, string text)
        {
            using (BoxHarness h = new BoxHarness())
            {
                // ParaId selects what some identifiers read: EnOceanAnlern gives "aus" for P981
                // and "ein" for P983, and AnzahlBoxen reads P960. "Unbekannt" falls back to
                // "Ersatz", while "EnOceanGeraet" gives empty text.
                ParameterVirtualGroup group = new ParameterVirtualGroup() { Identifier = identifier, ParaId = paraId, FallbackValue = "Ersatz" };
                // CreateValueString is non-public, so it is looked up by reflection. If it is
                // renamed, GetMethod returns null and the Invoke call below throws.
                MethodInfo format = typeof(ParameterVirtualGroup).GetMethod("CreateValueString", BindingFlags.NonPublic | BindingFlags.Instance);

                // The arguments are passed in the method's order: the identifier, then a crawler
                // over the box.
                Assert.Equal(text, format.Invoke(group, new object[] { identifier, new ParameterCrawler(h.Connect()) }));
            }
        }

        [Fact]
        public void VirtualValuesReadByIdentifierOrShowFallback()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev = h.Connect();
                ParameterCrawler crawler = new ParameterCrawler(dev);
                ParameterVirtualFloat boxen = new ParameterVirtualFloat() { Identifier = "AnzahlBoxen", ParaId = 960, FallbackValue = "1" };
                // With an empty Identifier this entry shows its FallbackValue, although P960 reads
                // "2" for the entry beside it.
                ReadOnlyParameterVirtual ersatz = new ReadOnlyParameterVirtual() { Identifier = "", ParaId = 960, FallbackValue = "Hauptgerät" };

                boxen.ReadFromDevice(dev, crawler);
                ersatz.ReadFromDevice(dev, crawler);

                Assert.Equal("2", boxen.Value);
                Assert.Equal("Hauptgerät", ersatz.Value);
            }
        }

        [Fact]
        public void MultiStateMatchesKeysAsNumbersVirtualOnesExactly()
        {
            // Both types share this list of states, so any difference in their results comes from
            // how each matches RawValue against the keys.
            List<ParameterValueState> states = new List<ParameterValueState>()
            {
                new ParameterValueState() { Key = "1", Value = "ja" },
                new ParameterValueState() { Key = "0", Value = "nein" }
            };
            ParameterMultiState plain = new ParameterMultiState() { ParameterStates = states };
            ParameterVirtualMultiState virtualState = new ParameterVirtualMultiState() { ParameterStates = states, FallbackValue = "-" };

            // The plain type reads "01" as the number 1 and matches key "1". The virtual type
            // compares the text exactly, finds no key, and shows its fallback.
            plain.RawValue = "01";
            virtualState.RawValue = "01";
            Assert.Equal("ja", plain.Value);
            Assert.Equal("-", virtualState.Value);

            // For "abc", which is no number, the plain type shows the state of key "0".
            plain.RawValue = "abc";
            virtualState.RawValue = "0";
            Assert.Equal("nein", plain.Value);
            Assert.Equal("nein", virtualState.Value);

            // Seven has no key, and the plain type shows "-" with no FallbackValue set.
            plain.RawValue = "7";
            Assert.Equal("-", plain.Value);
        }

        [Fact]
        public void SteppingStaysWithinTheLimitsOfTheDevice()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev = h.Connect();
                // The declared range is 10 to 30, yet from 21.5 twenty increments stop at 26 and
                // twenty decrements stop at 18. So after the read, narrower limits than MinValue
                // and MaxValue are in force.
                ParameterFloatWithMinMaxDependency temperature = new ParameterFloatWithMinMaxDependency() { ParaId = 203, MinValue = 10, MaxValue = 30, Increment = 0.5F };

                temperature.ReadFromDevice(dev, new ParameterCrawler(dev));
                Assert.Equal("21.5", temperature.RawValue);
                for (int i = 0; i < 20; i++)
                    temperature.ValueIncrement();
                Assert.Equal("26", temperature.RawValue);
                Assert.False(temperature.CanIncrement());
                for (int i = 0; i < 20; i++)
                    temperature.ValueDecrement();
                Assert.Equal("18", temperature.RawValue);
                Assert.False(temperature.CanDecrement());
                // At the lower limit, stepping up is still possible.
                Assert.True(temperature.CanIncrement());
            }
        }

        // Before the first read of the box the error entry holds no number pair: it is read as
        // error 0 with sub-number 0
        [Fact]
        public void ErrorWithoutNumbersReadsAsErrorZero()
        {
            using (new BoxHarness())
            {
                // ReadFromDir loads the "BoxContent" model without connecting. Single requires
                // exactly one error entry and throws otherwise.
                ReadOnlyParameterError fehler = Model.Model.ReadFromDir("BoxContent").CompleteParameterList.OfType<ReadOnlyParameterError>().Single();

                foreach (string raw in new[] { null, "", "0" })
                {
                    fehler.RawValue = raw;
                    Assert.Equal("kein Fehler", fehler.Name);
                }
            }
        }

        // A list that follows the changes of its entries lets go of them when it is cleared
        [Fact]
        public void ClearedEntriesNoLongerChangeTheList()
        {
            FullObservableCollection<ParameterBase> list = new FullObservableCollection<ParameterBase>();
            ParameterFloat entry = new ParameterFloat();
            list.Add(entry);
            int changes = 0;
            // The handler is attached after Add, so the Add event is not counted.
            list.CollectionChanged += delegate { changes++; };

            // One change of the entry's RawValue raises CollectionChanged twice.
            entry.RawValue = "1";
            Assert.Equal(2, changes);
            list.Clear();
            entry.RawValue = "2";
            // The third event comes from Clear itself; the entry's later change adds none.
            Assert.Equal(3, changes);
        }
    }
}
