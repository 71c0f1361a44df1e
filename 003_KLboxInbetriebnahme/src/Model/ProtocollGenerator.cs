/*
 * Writes the commissioning protocol into a folder: a PDF with the device, the project and the
 * installer of the completion entry and a table of every parameter added (name, value, unit), and
 * a dataset of the same values as a semicolon separated file. Both files are named after the time
 * of writing, e.g. Inbetriebnahme_20240131_1405.pdf and .csv. Entries marked ExcludedFromProtocoll
 * and the groups are left out.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using TALTEDEX.Interface;

namespace KLboxInbetriebnahme.Model
{
    /// <summary>
    /// Parameters are collected through AddParameterListElement, and CreateProtocollPdfAndDataset
    /// then writes both files from that one list. The drawing helpers share the page fields below,
    /// which CreatePdf sets up before any of them runs.
    /// </summary>
    public class ProtocollGenerator
    {
        /// <summary>
        /// Margin in points on every side: text starts at x = 50, and a page ends once a line would
        /// reach past its height minus 50.
        /// </summary>
        private const double Rand = 50;
        /// <summary>
        /// Height of one text line in points; it also serves as the blank gap between sections.
        /// </summary>
        private const double Zeilenhoehe = 16;

        private Device _device;
        private string _folder;
        private ParameterInbetriebnahmeAbschluss _abschluss;
        private List<ParameterBase> _parameterList = new List<ParameterBase>();

        // state of the page being drawn
        private PdfDocument _document;
        private XGraphics _gfx;
        /// <summary>
        /// Top of the next line on the current page; NeueSeite resets it to Rand.
        /// </summary>
        private double _y;

        /// <summary>
        /// Guards the process-wide PDFsharp font settings, which SetupFonts changes and any
        /// generator may reach.
        /// </summary>
        private static readonly object _fontLock = new object();

        public ProtocollGenerator(Device dev, string folder, ParameterInbetriebnahmeAbschluss abschluss)
        {
            _device = dev;
            _folder = folder;
            _abschluss = abschluss;
        }

        /// <summary>
        /// Takes values only, editable or read-only, that are not ExcludedFromProtocoll.
        /// </summary>
        public void AddParameterListElement(ParameterBase para)
        {
            if (para == null || para.ExcludedFromProtocoll)
                return;
            // Groups and any other ParameterBase kinds are neither type, so they are dropped; the
            // same object added twice appears twice in both files.
            if (para is EditableParameterBase || para is ReadOnlyParameterBase)
                _parameterList.Add(para);
        }

        public void CreateProtocollPdfAndDataset()
        {
            // The stamp has minute precision, so a second run in the same minute and folder reuses
            // the same two file names.
            string name = "Inbetriebnahme_" + DateTime.Now.ToString("yyyyMMdd_HHmm", CultureInfo.InvariantCulture);
            // The PDF comes first, so if it throws, no CSV is written.
            CreatePdf(Path.Combine(_folder, name + ".pdf"));
            CreateDataset(Path.Combine(_folder, name + ".csv"));
        }

        private void CreateDataset(string path)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("ParameterId;SubId;Name;Wert;Einheit");
            foreach (ParameterBase para in _parameterList)
                sb.AppendLine(String.Join(";", para.ParaId, para.SubId, Csv(para.Name), Csv(para.Value), Csv(para.Unit)));
            // Encoding.UTF8 puts a byte-order mark before the text.
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }

        private static string Csv(string text)
        {
            if (text == null)
                return "";
            // Text is quoted only when needed: a;b becomes "a;b" and x"y becomes "x""y".
            if (text.IndexOfAny(new char[] { ';', '"', '\n' }) < 0)
                return text;
            return "\"" + text.Replace("\"", "\"\"") + "\"";
        }

        private void CreatePdf(string path)
        {
            // This must run before the first XFont below is created, because PDFsharp looks the
            // font up at that point.
            SetupFonts();
            XFont titel = new XFont(FontName, 16, XFontStyleEx.Bold);
            XFont fett = new XFont(FontName, 10, XFontStyleEx.Bold);
            XFont normal = new XFont(FontName, 10, XFontStyleEx.Regular);

            _document = new PdfDocument();
            _document.Info.Title = "Inbetriebnahmeprotokoll";
            // Creates the first page and _gfx before anything is drawn.
            NeueSeite();

            Zeile(titel, "Inbetriebnahmeprotokoll");
            Zeile(normal, "Erstellt am " + DateTime.Now.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture));
            _y += Zeilenhoehe;

            Zeile(fett, "Gerät");
            Feld(normal, "Name", _device.Name);
            Feld(normal, "Beschreibung", _device.Description);
            // The serial number line appears only when parameter 94 exists and a fresh read of it
            // succeeds; otherwise it is left out.
            if (_device.ParameterExists(94) && _device.Parameters[94].ReadFromDevice())
                Feld(normal, "Seriennummer", _device.Parameters[94].RawValue(0, false));
            _y += Zeilenhoehe;

            InbetriebnameProjekt projekt = _abschluss.Projekt;
            Zeile(fett, "Projekt");
            Feld(normal, "Bezeichnung", projekt.Bezeichnung);
            Feld(normal, "Nummer", projekt.Nummer);
            _y += Zeilenhoehe;

            InbetriebnameInfo info = _abschluss.Installateur;
            Zeile(fett, "Installateur");
            Feld(normal, "Firma", info.Firma);
            Feld(normal, "Straße", info.Straße);
            Feld(normal, "PLZ / Ort", info.PlzOrt);
            Feld(normal, "Land", info.Land);
            // Trim drops the joining space when either name part is empty.
            Feld(normal, "Name", (info.Vorname + " " + info.Name).Trim());
            Feld(normal, "Telefon", info.Telefon);
            Feld(normal, "E-Mail", info.eMail);
            _y += Zeilenhoehe;

            Zeile(fett, "Parameter");
            Tabellenzeile(fett, "Name", "Wert", "Einheit");
            foreach (ParameterBase para in _parameterList)
                Tabellenzeile(normal, para.Name, para.Value, para.Unit);

            // The graphics of the last page are disposed before the document is saved.
            _gfx.Dispose();
            _document.Save(path);
            _document.Close();
        }

        private void NeueSeite()
        {
            // The previous page's graphics are disposed first, so only one XGraphics is open at a
            // time.
            if (_gfx != null)
                _gfx.Dispose();
            PdfPage page = _document.AddPage();
            page.Size = PdfSharp.PageSize.A4;
            _gfx = XGraphics.FromPdfPage(page);
            _y = Rand;
        }

        private void Platz()
        {
            // An A4 page is 842 points high, so the limit is 792: a line at _y = 776 still fits
            // (776 + 16 = 792), while one at 780 opens a new page.
            if (_y + Zeilenhoehe > _gfx.PageSize.Height - Rand)
                NeueSeite();
        }

        private void Zeile(XFont font, string text)
        {
            Platz();
            _gfx.DrawString(text ?? "", font, XBrushes.Black, Rand, _y, XStringFormats.TopLeft);
            // Fonts larger than 12 points, here only the 16-point title, advance by two lines.
            _y += font.Size > 12 ? 2 * Zeilenhoehe : Zeilenhoehe;
        }

        private void Feld(XFont font, string name, string wert)
        {
            Platz();
            _gfx.DrawString(name, font, XBrushes.Black, Rand, _y, XStringFormats.TopLeft);
            // The value column starts 120 points right of the label.
            _gfx.DrawString(wert ?? "", font, XBrushes.Black, Rand + 120, _y, XStringFormats.TopLeft);
            _y += Zeilenhoehe;
        }

        private void Tabellenzeile(XFont font, string name, string wert, string einheit)
        {
            Platz();
            _gfx.DrawString(name ?? "", font, XBrushes.Black, Rand, _y, XStringFormats.TopLeft);
            // Value at x = 330 and unit at x = 470 on a page 595 points wide.
            _gfx.DrawString(wert ?? "", font, XBrushes.Black, Rand + 280, _y, XStringFormats.TopLeft);
            _gfx.DrawString(einheit ?? "", font, XBrushes.Black, Rand + 420, _y, XStringFormats.TopLeft);
            _y += Zeilenhoehe;
        }

        #region Fonts

        private static bool IstWindows
        {
            // Win32NT is the platform value for all current Windows versions.
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        private static string FontName
        {
            get { return IstWindows ? "Arial" : "DejaVu Sans"; }
        }

        /// <summary>
        /// PDFsharp needs to be told once where its fonts come from: the Windows fonts under
        /// Windows, else DejaVu Sans.
        /// </summary>
        private static void SetupFonts()
        {
            lock (_fontLock)
            {
                // Under Windows the system fonts are used; elsewhere the DejaVu resolver is
                // installed only if no other resolver is set.
                if (IstWindows)
                {
                    // The flag is set only when it is not already true, so repeated protocols
                    // leave it unchanged.
                    if (!GlobalFontSettings.UseWindowsFontsUnderWindows)
                        GlobalFontSettings.UseWindowsFontsUnderWindows = true;
                }
                else if (GlobalFontSettings.FontResolver == null)
                    GlobalFontSettings.FontResolver = new DejaVuFontResolver();
            }
        }

        private class DejaVuFontResolver : IFontResolver
        {
            private const string Ordner = "/usr/share/fonts/truetype/dejavu";

            /// <summary>
            /// Every family name maps to DejaVu Sans; italic is ignored and bold picks the bold
            /// face.
            /// </summary>
            public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
            {
                return new FontResolverInfo(bold ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                // Reads the TrueType file from the fixed system folder; a missing file throws out
                // of CreatePdf.
                return File.ReadAllBytes(Path.Combine(Ordner, faceName + ".ttf"));
            }
        }

        #endregion
    }
}
