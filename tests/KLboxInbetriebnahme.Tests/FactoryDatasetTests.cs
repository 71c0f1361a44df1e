/*
 * Tests the serial-number checksum rules, the reading of the encrypted factory dataset file and
 * the upload of one record to a simulated box. WriteDatasetFile produces the encrypted XML that
 * KwlDataset.ReadDatasetFromFile decodes, and Record builds the minimal record. FactorySerialTests
 * reuses both helpers and the Serial constant. The upload test hooks the model's progress callback
 * to collect each change of state. At the SAVING_SETTINGS step it also captures device values,
 * before the restore that follows resets them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using KLboxInbetriebnahme.Generic;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class FactoryDatasetTests
    {
        // Prefix, year, week, part number 12345, random part, then the CRC of those 16 characters
        internal const string Serial = "K240512345000000" + "2B68";

        [Fact]
        public void KwlSerialAcceptsCorrectChecksumAndRefusesWrongOne()
        {
            // Serial carries a matching checksum, and PartNumberFromSerial must return the five
            // characters after prefix, year and week ("12345" here).
            KwlSerial serial = new KwlSerial(Serial);
            Assert.True(serial.IsSerialValid);
            Assert.Equal("12345", serial.PartNumberFromSerial);

            // Changing only the last checksum digit, from 8 to 9, must make the serial invalid.
            Assert.False(new KwlSerial("K240512345000000" + "2B69").IsSerialValid);
        }

        /// <summary>
        /// The checksum after the 16-character body may be one to four uppercase hex digits, and a
        /// leading zero within four digits is accepted ("05F1" as "5F1"). Lowercase is refused. A
        /// checksum cut short ("2B" for 2B68) fails, and so does a missing one. Five digits fail
        /// even when the value matches ("02B68").
        /// </summary>
        [Theory]
        [InlineData("K240512345004213" + "9", true)]
        [InlineData("K240512345000075" + "56", true)]
        [InlineData("K240512345000009" + "5F1", true)]
        [InlineData("K240512345000009" + "5f1", false)]
        [InlineData("K240512345000009" + "05F1", true)]
        [InlineData("K240512345000000" + "2B", false)]
        [InlineData("K240512345000000", false)]
        [InlineData("K240512345000000" + "02B68", false)]
        public void KwlSerialChecksumHasOneToFourHexDigits(string serial, bool valid)
        {
            Assert.Equal(valid, new KwlSerial(serial).IsSerialValid);
        }

        [Fact]
        public void KwlDatasetReadsFactoryFileAndFindsRecordForSerial()
        {
            // GetTempFileName creates an empty file, and the finally block deletes it even when an
            // assertion fails.
            string path = Path.GetTempFileName();
            try
            {
                // Two records with different part numbers, so the lookup has to select by the part
                // number inside Serial.
                WriteDatasetFile(path, Record("12345", 203, 22), Record("67890", 202, 3));
                KwlDataset dataset = new KwlDataset();

                Assert.True(dataset.ReadDatasetFromFile(path));

                // ERROR_NONE is expected because the file holds a record for part number 12345.
                Assert.Equal(KwlDatasetError_e.ERROR_NONE, dataset.CheckSerialForKnownDataset(Serial));
                Assert.Equal("12345", dataset.GetDatasetFromSerial(Serial).ArtikelnummerAlsTeilDerSeriennummer);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UploadFactorySettingsWritesRecordAndReportsItsSteps()
        {
            // BoxHarness supplies the simulated device that ConnectModel attaches the model to,
            // and it is disposed when the test ends.
            using (BoxHarness h = new BoxHarness())
            {
                Device dev;
                Model.Model model = h.ConnectModel(new Model.Model(), out dev);
                KwlDataset.ExportDataStructure record = Record("12345", 203, 22);
                // A second parameter with sub id 2 gives the record two parameters, which is the
                // progress maximum asserted below.
                record.ParameterData.Add(new KwlDataset.ExportParameterData() { ParameterId = 250, ParameterSubId = 2, Werkseinstellungen = 1 });

                List<FactorySettingsUpdateState> states = new List<FactorySettingsUpdateState>();
                int maximum = 0;
                string[] sent = null;
                model.OnFactoryDatasetUploadProgressChange = (sender, e) =>
                {
                    FactorySettingsUpdateProgress progress = (FactorySettingsUpdateProgress)sender;
                    // Only changes of state are appended, so several progress reports within one
                    // state leave a single entry.
                    if (states.Count == 0 || states[states.Count - 1] != progress.State)
                        states.Add(progress.State);
                    maximum = progress.Progress.Maximum;
                    // the factory restore after this step sets the simulated box back to its defaults
                    if (progress.State == FactorySettingsUpdateState.SAVING_SETTINGS)
                        sent = new[] { BoxHarness.DeviceValue(dev, 2000, 1), BoxHarness.DeviceValue(dev, 2001, 1),
                            BoxHarness.DeviceValue(dev, 2002, 0), BoxHarness.DeviceValue(dev, 2003), BoxHarness.DeviceValue(dev, 94) };
                };

                // The callback has run for every step by the time UploadFactorySettings returns,
                // since the assertions read its results straight after.
                Assert.True(model.UploadFactorySettings(record, Serial));

                // IDLE is seen first, and RESTARTING_DEVICE comes after the restore.
                Assert.Equal(new[] { FactorySettingsUpdateState.IDLE, FactorySettingsUpdateState.UPLOADING_DATA, FactorySettingsUpdateState.SAVING_SETTINGS,
                    FactorySettingsUpdateState.RESTORING_DEFAULT, FactorySettingsUpdateState.RESTARTING_DEVICE }, states.ToArray());
                Assert.Equal(2, maximum);
                // The captured values are 250 and 2 (the second parameter's id and sub id, at 2000
                // and 2001 sub 1), 22 (the first parameter's factory value, at 2002 sub 0), 0 at
                // 2003, and the serial at 94.
                Assert.Equal(new[] { "250", "2", "22", "0", Serial }, sent);
                // The restart leaves the parameter interface with no connected device.
                Assert.Empty(h.ParaInterface.Devices);
            }
        }

        internal static KwlDataset.ExportDataStructure Record(string partNumber, ushort id, uint value)
        {
            // Each record carries one parameter, holding only an id and its factory value, with
            // the sub id left unset.
            KwlDataset.ExportDataStructure record = new KwlDataset.ExportDataStructure() { GeraeteName = "KL-Box 200", ArtikelnummerAlsTeilDerSeriennummer = partNumber };
            record.ParameterData.Add(new KwlDataset.ExportParameterData() { ParameterId = id, Werkseinstellungen = value });
            return record;
        }

        // The factory dataset file as KwlDataset reads it: AES, key = SHA-256 of the text in the code,
        // IV = the first 16 bytes of the key, over the XML of ExportDataset
        internal static void WriteDatasetFile(string path, params KwlDataset.ExportDataStructure[] records)
        {
            KwlDataset.ExportDataset data = new KwlDataset.ExportDataset();
            data.Datensatz.AddRange(records);
            byte[] key = new SHA256CryptoServiceProvider().ComputeHash(Encoding.ASCII.GetBytes("<factory-dataset-password>"));
            byte[] iv = new byte[16];
            Array.Copy(key, iv, 16);
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider() { KeySize = 256, Key = key, IV = iv };
            // The CryptoStream is disposed before the FileStream, which writes the final padded
            // block; without it the file would not decrypt.
            using (FileStream fs = new FileStream(path, FileMode.Create))
            using (CryptoStream crypto = new CryptoStream(fs, aes.CreateEncryptor(), CryptoStreamMode.Write))
                new XmlSerializer(typeof(KwlDataset.ExportDataset)).Serialize(crypto, data);
        }
    }
}
