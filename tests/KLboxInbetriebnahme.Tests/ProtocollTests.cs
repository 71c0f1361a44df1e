/*
 * Reads every single-value parameter of the simulated box into a model built from the BoxContent
 * folder, fills the project and installer fields of the one commissioning-closing parameter, and
 * lets ProtocollGenerator write a PDF and a matching .csv. The test then checks that the PDF opens
 * with at least one page, and that the dataset holds given rows and leaves out access codes, menus
 * and the schedule.
 */
using System.IO;
using System.Linq;
using KLboxInbetriebnahme.Model;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using TALTEDEX.Interface;
using Xunit;

namespace KLboxInbetriebnahme.Tests
{
    public class ProtocollTests
    {
        [Fact]
        public void ProtocollGeneratorWritesPdfAndDatasetOfFinishedCommissioning()
        {
            using (BoxHarness h = new BoxHarness())
            {
                Device dev = h.Connect();
                Model.Model model = Model.Model.ReadFromDir("BoxContent");
                // Parameters with id 0 or with sub-ids are skipped; a parameter whose read from
                // the box fails gets a null value instead of keeping the old one.
                foreach (ParameterBase p in model.CompleteParameterList.Where(p => p.ParaId != 0 && p.SubIdCount == 0))
                    p.RawValue = dev.Parameters[p.ParaId].ReadFromDevice() ? dev.Parameters[p.ParaId].RawValue(p.SubId) : null;
                ParameterInbetriebnahmeAbschluss abschluss = model.CompleteParameterList.OfType<ParameterInbetriebnahmeAbschluss>().Single();
                abschluss.Projekt.Bezeichnung = "Wohnanlage Am Park";
                abschluss.Projekt.Nummer = "P-4711";
                abschluss.Installateur.Firma = "Lüftungsbau Muster GmbH";
                abschluss.Installateur.Name = "Muster";

                // Every model element is handed to the generator, including ones it must leave
                // out, so the exclusion rules are exercised.
                ProtocollGenerator generator = new ProtocollGenerator(dev, h.TempDir, abschluss);
                foreach (ParameterBase elem in model.CompleteParameterList)
                    generator.AddParameterListElement(elem);
                generator.CreateProtocollPdfAndDataset();

                // Exactly one PDF must match the name pattern, and the dataset is expected beside
                // it under the same name with a .csv extension.
                string pdf = Directory.GetFiles(h.TempDir, "Inbetriebnahme_*.pdf").Single();
                using (PdfDocument document = PdfReader.Open(pdf, PdfDocumentOpenMode.Import))
                    Assert.True(document.PageCount >= 1);
                string[] dataset = File.ReadAllLines(Path.ChangeExtension(pdf, ".csv"));
                // Rows have the form id;sub-id;name;value;unit, and the unit stays empty when the
                // parameter has none.
                Assert.Contains("203;0;Solltemperatur;21.5;°C", dataset);
                Assert.Contains("200;0;Betriebsart;Automatik;", dataset);
                Assert.DoesNotContain(dataset, l => l.Contains("Zugangscode") || l.Contains(";Menü;") || l.Contains("Zeitprogramm"));
                // Only editable or read-only parameters not marked ExcludedFromProtocoll give
                // rows, and the file holds exactly one line more than there are such parameters.
                Assert.Equal(model.CompleteParameterList.Count(p => (p is EditableParameterBase || p is ReadOnlyParameterBase) && !p.ExcludedFromProtocoll),
                    dataset.Length - 1);
            }
        }
    }
}
