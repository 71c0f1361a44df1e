/*
 * Loads factory-setting records from an AES-encrypted XML file and finds the record that fits a
 * serial number. ReadDatasetFromFile decrypts and deserializes the file into Data.
 * CheckSerialForKnownDataset and GetDatasetFromSerial parse the serial with KwlSerial and compare
 * its five-character part number with each record's ArtikelnummerAlsTeilDerSeriennummer. The file
 * must be read first; until then every lookup reports that no dataset was found.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;

namespace KLboxInbetriebnahme.Generic
{
    public class KwlDataset
    {
        //
        //  Daten struct für das Serialisieren - MUSS den gleichen Aufbau haben, wie der Serialisierer beim Hersteller
        //
        public class ExportDataset
        {
            /// <summary>
            /// Public fields map to XML elements by name, so renaming one stops existing files from
            /// filling it.
            /// </summary>
            public List<ExportDataStructure> Datensatz;
            // Konstruktor
            public ExportDataset()
            {
                Datensatz = new List<ExportDataStructure>();
            }
        }

        public class ExportDataStructure
        {

            public string GeraeteName;
            public string ArtikelNummer;
            /// <summary>
            /// Diese Nummer wird in jedem Fall in der seriennummer erwartet (ArtikelnummerAlsTeilDerSeriennummer)
            /// </summary>
            public string ArtikelnummerAlsTeilDerSeriennummer;
            /// <summary>
            /// Not set by the constructor, so it stays null when the file has no such element.
            /// </summary>
            public string SeriennummerPraefix;
            
            public List<ExportParameterData> ParameterData;
            
            // Konstruktor
            public ExportDataStructure()
            {
                GeraeteName = "";
                ArtikelNummer = "";
                ArtikelnummerAlsTeilDerSeriennummer = "";
                ParameterData = new List<ExportParameterData>();
            }
        }


        public class ExportParameterData
        {
            public ushort ParameterId;
            public ushort ParameterSubId;
            /// <summary>
            /// Factory value for the parameter and sub-index above, stored as a uint.
            /// </summary>
            public uint Werkseinstellungen;

            // Konstruktor
            public ExportParameterData()
            {
                
            }
        }

        
        //
        //  Properties
        //
        public KwlDataset.ExportDataset Data;


        public KwlDataset()
        {
            Data = new ExportDataset();
        }

        /// <summary>
        /// Lese das .dat-file vom hersteller
        /// </summary>
        /// <param name="Path"></param>
        /// <returns></returns>
        public bool ReadDatasetFromFile(string Path)
        {
            //  das File öffnen, dessen Pfad und Dateinamen in dem Übergabeparameter Path enthalten sind, (e un') prüfen, ob das File vorhanden ist
            var ds_file = new FileInfo(Path);
            
            // A missing file returns false and leaves the earlier records in Data.
            if (ds_file != null)
            {
                if (ds_file.Exists == true)
                {
                    // Den Stream aufmachen und den Inhalt in den Datenbehhälter kopieren
                    try
                    {
                        // Cleared before the file is opened, so any later failure leaves Data with
                        // an empty record list.
                        Data.Datensatz.Clear();
  
                        using (var fs = new FileStream(Path, FileMode.Open, FileAccess.Read))
                        {
                            // Hash aus einem Passwort erzeugen, 
                            // der Hash ist genau 32Byte lang und funktioniert als AES256-Schlüsel
                            using (HashAlgorithm digest = new SHA256CryptoServiceProvider())
                            {
                                // The key is the 32-byte SHA-256 digest of a fixed ASCII text,
                                // which matches the 256-bit key size set below.
                                var key = digest.ComputeHash(System.Text.Encoding.ASCII.GetBytes("<factory-dataset-password>"));
                                // Erstelle eine IV aus einem "Hash" diese muss immer gleich sein
                                byte[] iv = new byte[key.Length / 2];
                                // The IV is the first 16 bytes of the key, one AES block, so the
                                // same file always decrypts the same way.
                                Array.ConstrainedCopy(key, 0, iv, 0, iv.Length);
                                
                                // The default CBC mode and PKCS7 padding of
                                // AesCryptoServiceProvider apply.
                                using (AesCryptoServiceProvider provider = new AesCryptoServiceProvider())
                                {
                                    provider.BlockSize = 128;
                                    provider.KeySize = 256;
                                    provider.Key = key;
                                    provider.IV = iv;

                                    // Erstelle eine CryptoStream in den Decryptor   
                                    using (ICryptoTransform decryptor = provider.CreateDecryptor())
                                    {
                                        var cryptoStream = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);

                                        // Lese das File in das Dataset ein
                                        XmlSerializer Serializer = new XmlSerializer(typeof(ExportDataset));

                                        // A wrong key, a corrupt file, or XML of a different shape throws
                                        // here and ends in the catch below, which returns false.
                                        Data = (ExportDataset)Serializer.Deserialize(cryptoStream);
                                        
                                        // alle Datenströme leeren, damit auch wirklich alles raus geschrieben wird
                                        cryptoStream.Flush();
                                        fs.Flush();
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // wir schlucken ganz böse rein beim ersten Versuch.....
                    }
                }
                
            }
            return false;
        }

        
        /// <summary>
        /// Prüft die Seriennummer anhand der Liste hinterlegter Datensätze 
        /// Falls ein Datensatz vorhanden ist wird das Suchergebnis zurück gegeben
        /// </summary>
        /// <param name="Serial"></param>
        /// <returns></returns>
        public KwlDatasetError_e CheckSerialForKnownDataset(String Serial)
        {
            // prüfe die Seriennummer, falls falsch oder 0 raus
            KwlSerial sn = new KwlSerial(Serial);
            
            if (!sn.IsSerialValid)
                return KwlDatasetError_e.ERROR_SERIAL;
            
            // The first record whose part number equals the serial's wins. A record with an empty
            // part number can never match, because the serial's part is always five characters.
            foreach (var Dataset in Data.Datensatz)
            {                
                // Wir orientieren und uns an der Artikelnummer als Anhalt um den korrekten Datensatz zu finden
                if (Dataset.ArtikelnummerAlsTeilDerSeriennummer == sn.PartNumberFromSerial)
                    return KwlDatasetError_e.ERROR_NONE;
            }

            return KwlDatasetError_e.ERROR_DATASET_NOT_FOUND;
        }

        /// <summary>
        /// Anhand der Artikelnummer wird der entsprechende Datensatz rausgesucht und inc. der Daten zurückgegeben.
        /// </summary>
        /// <param name="Serial"></param>
        /// <returns></returns>
        public ExportDataStructure GetDatasetFromSerial(string Serial)
        {
            // The serial is parsed twice, here and inside CheckSerialForKnownDataset. Returns the
            // same first match that check found, or null for an invalid serial or no match.
            KwlSerial sn = new KwlSerial(Serial);
            if (sn.IsSerialValid)
            {

                if (this.CheckSerialForKnownDataset(Serial) == KwlDatasetError_e.ERROR_NONE)
                {
                    foreach (var Dataset in Data.Datensatz)
                    {
                        // Wir orientieren und uns an der Artikelnummer als Anhalt um den korrekten Datensatz zu finden
                        if (Dataset.ArtikelnummerAlsTeilDerSeriennummer == sn.PartNumberFromSerial)
                            return Dataset;
                    }
                }

            }
            return null;
        }
    }
}
