/*
 * Checks loading the parameter model from XML folders and from an encrypted archive, and that a
 * model written out reads back the same. Expected contents come straight from the shipped XML in
 * the output folder, in file and document order, keyed by type, ParaId and GroupId. Describe
 * reduces each parameter to a string, so two models compare as string sequences. WriteArchive
 * builds the file format that ReadFromFile decodes.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using KLboxInbetriebnahme.Model;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class ModelFileTests
    {
        /// <summary>
        /// XmlSerializer writes xsi:type to name the concrete class of each ParameterBase element,
        /// so that attribute gives the expected type name.
        /// </summary>
        static readonly XNamespace Xsi = "http://www.w3.org/2001/XMLSchema-instance";

        [Theory]
        [InlineData("BoxContent")]
        [InlineData("InterfaceContent")]
        public void ReadFromDirLoadsEveryShippedEntryWithItsDependencies(string folder)
        {
            using (new BoxHarness())
            {
                Model.Model model = Model.Model.ReadFromDir(folder);

                // Builds "type:ParaId:GroupId" for each ParameterBase element across the folder's
                // files; a missing ParaId counts as "0", matching a parameter's default id.
                string[] expected = Directory.GetFiles(Path.Combine(BoxHarness.OutputDir, folder), "*.xml")
                    .SelectMany(f => XDocument.Load(f).Descendants("ParameterBase"))
                    .Select(e => (string)e.Attribute(Xsi + "type") + ":" + ((string)e.Element("ParaId") ?? "0") + ":" + (string)e.Element("GroupId")).ToArray();
                Assert.NotEmpty(expected);
                Assert.Equal(expected, model.CompleteParameterList.Select(p => p.GetType().Name + ":" + p.ParaId + ":" + p.GroupId).ToArray());
                // Loading links an EnabledStyleDependency to each parameter, so none may be null.
                Assert.All(model.CompleteParameterList, p => Assert.NotNull(p.EnabledStyleDependency));

                // Exactly one parameter has group id 0, and the home left and right groups have
                // ids 1 and 2.
                Assert.Single(model.CompleteParameterList, p => p.GroupId == 0);
                Assert.Contains(model.CompleteParameterList, p => p is ParameterHomeLeftGroup && p.GroupId == 1);
                Assert.Contains(model.CompleteParameterList, p => p is ParameterHomeRightGroup && p.GroupId == 2);
                Assert.Contains(model.CompleteParameterList, p => p.BaseGroupId == 1);
            }
        }

        [Fact]
        public void ContentHoldsEveryKindWithItsSettings()
        {
            using (new BoxHarness())
            {
                Model.Model model = Model.Model.ReadFromDir("BoxContent");
                Model.Model interfaceModel = Model.Model.ReadFromDir("InterfaceContent");
                // ParameterMultiStateWithConfirmation has no editor in the app
                string[] kinds = typeof(ParameterBase).GetCustomAttributes(typeof(XmlIncludeAttribute), false)
                    .Cast<XmlIncludeAttribute>().Select(a => a.Type).Where(t => !t.IsAbstract)
                    .Except(new[] { typeof(ParameterMultiStateWithConfirmation) }).Select(t => t.Name).ToArray();
                Assert.Empty(kinds.Except(model.CompleteParameterList.Concat(interfaceModel.CompleteParameterList).Select(p => p.GetType().Name)));

                ParameterVirtualGroup sensor = model.CompleteParameterList.OfType<ParameterVirtualGroup>().First(p => p.Name == "Sensor 1");
                // Dependencies are resolved to their identifiers, and the value dependency carries
                // its operation.
                Assert.Equal("Sensor1", sensor.VisibilityDependency.Single().Identifier);
                ReadOnlyParameterFloat zuluft = model.CompleteParameterList.OfType<ReadOnlyParameterFloat>().First(p => p.ParaId == 232);
                Assert.Equal("IsNotZero", zuluft.VisibilityDependency.Single().ParameterOperation.OperationInstruction);
                ParameterVirtualMultiStateBetriebsart mode = model.CompleteParameterList.OfType<ParameterVirtualMultiStateBetriebsart>().Single();
                // The operating-mode entry has five states, and its summer check refers to 201.
                Assert.Equal(5, mode.ParameterStates.Count);
                Assert.Equal("201", mode.SommerCheck.ParaId);
                Assert.Equal("981", model.CompleteParameterList.OfType<ParameterGroupWithAction>().Single().ActionOnEnter[0].ParaId);
            }
        }

        [Fact]
        public void WriteToFileWritesWhatReadFromDirReadsBack()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Model.Model model = Model.Model.ReadFromDir("BoxContent");
                Directory.CreateDirectory(Path.Combine(h.TempDir, "Kopie"));
                model.WriteToFile(Path.Combine(h.TempDir, "Kopie", "Kopie.xml"));

                // ReadFromDir looks the folder name up relative to the current directory, so it is
                // moved to the temp directory that holds Kopie.
                Environment.CurrentDirectory = h.TempDir;
                Model.Model copy = Model.Model.ReadFromDir("Kopie");

                Assert.Equal(model.CompleteParameterList.Select(Describe), copy.CompleteParameterList.Select(Describe));
            }
        }

        [Fact]
        public void ReadFromFileReadsEncryptedZippedModel()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Model.Model model = Model.Model.ReadFromDir("BoxContent");
                string path = Path.Combine(h.TempDir, "Inhalt.dat");
                WriteArchive(model, path);

                Model.Model read = Model.Model.ReadFromFile(path);

                Assert.Equal(model.CompleteParameterList.Select(Describe), read.CompleteParameterList.Select(Describe));
                Assert.Contains(read.VisibilityDependencyList, d => d.Identifier == "ServiceMode");
                // No dependency appears twice in the list read back.
                Assert.Equal(read.VisibilityDependencyList.Count, read.VisibilityDependencyList.Distinct().Count());
            }
        }

        static string Describe(ParameterBase p)
        {
            // Visibility identifiers are joined with commas, giving an empty tail when there are
            // none.
            return p.GetType().Name + ":" + p.Name + ":" + p.ParaId + ":" + p.SubId + ":" + p.GroupId + ":" + p.BaseGroupId + ":"
                + string.Join(",", p.VisibilityDependency.Select(d => d.Identifier));
        }

        // The archive Model.ReadFromFile decodes: AES (the key and IV of the code) over a ZIP with the
        // model's XML
        static void WriteArchive(Model.Model model, string path)
        {
            // leaveOpen true keeps the memory stream usable after the archive is disposed, and
            // disposal writes the ZIP directory that the copy below needs.
            MemoryStream zip = new MemoryStream();
            using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
            using (StreamWriter writer = new StreamWriter(archive.CreateEntry("Inhalt.xml").Open(), new UTF8Encoding(true)))
                new XmlSerializer(typeof(Model.Model)).Serialize(writer, model);

            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            // A 256-bit key needs 32 ASCII bytes and the IV 16 bytes, one AES block.
            aes.KeySize = 256;
            aes.Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_0123456789ABCDEF");
            aes.IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER00");
            using (FileStream fs = new FileStream(path, FileMode.Create))
            using (CryptoStream crypto = new CryptoStream(fs, aes.CreateEncryptor(), CryptoStreamMode.Write))
                zip.WriteTo(crypto);
        }
    }
}
