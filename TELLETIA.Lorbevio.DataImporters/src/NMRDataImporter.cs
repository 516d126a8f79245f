using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.IO.Compression;
using TELLETIA.Localization;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.LactationCurveAttributes;

namespace TELLETIA.Lorbevio.DataImporters
{
    /// <summary>
    /// Reads a milk-recording datastream record by record: each line starts with a two-letter
    /// record code followed by comma-separated fields, read in the exact order the record defines
    /// them.
    /// </summary>
    public class NMRDataImporter : DataImporter
    {
        private Stream iDSStream = null;
        /// <summary>
        /// Holds 1 once a read hits end of stream and 0 otherwise; the parsing loops in Import stop
        /// on 1.
        /// </summary>
        private int endOfFileReached = 1;

        public NMRDataImporter(AnimalCollection c) : base(c)
        {
        }

        #region File manipulation routines

        /// <summary>
        /// Skips the rest of the current line, including the '\n', so the next read starts at a
        /// record code. Sets endOfFileReached to 1 if the stream ends first.
        /// </summary>
        private void FindNextRecord()
        {
            int a;

            endOfFileReached = 0; //False

            do
            {
                a = iDSStream.ReadByte();
                if (a == 10) //10 == '\n'
                    break;

                if (a == -1) //-1 == [eof] character
                {
                    endOfFileReached = 1;
                    break;
                }
            } while (true);
        }

        /// <summary>
        /// Reads one comma-separated field. The '"' bytes around a text field are dropped, so a
        /// quoted field gives its text alone. On end of stream it returns an empty string and sets
        /// endOfFileReached.
        /// </summary>
        private string GetString()
        {
            int a = 0;
            int c;
            StringBuilder sb = new StringBuilder();

            endOfFileReached = 0; //False

            do
            {
                c = iDSStream.ReadByte();
                if (c == 34) // 34 == '"', this is for when the data type is the string type, and the data begin and ends with a '"' character. The quotes are skipped.
                    continue;
                else if (c == -1) // -1 == [eof] character
                {
                    endOfFileReached = 1;
                    return string.Empty;
                }
                else
                    sb.Append((char)c);

                // a counts the characters appended, so sb[a - 1] is the last of them.
                a++;
            } while (!(c == ',' || c == '\n'));

            // A field that ends the line leaves its '\n' in the stream, so FindNextRecord still
            // finds the line end after it.
            if (sb[a - 1] == '\n') // 10 == '\n'
                iDSStream.Seek(-1, SeekOrigin.Current);

            // Drops the trailing ',' or '\n' terminator.
            return sb.Remove(a - 1, 1).ToString();
        }

        private char GetASCIIChar()
        {
            return GetString()[0];
        }

        private int GetInt32()
        {
            return Convert.ToInt32(GetString());
        }

        private float GetSingle()
        {
            return Convert.ToSingle(GetString());
        }

        private bool GetBoolean()
        {
            // Returns true for 0, so callers that want "female" negate it.
            return (GetInt32() == 0);
        }

        private bool GetAliveFlag()
        {
            // The flag counts as alive only when the field's first character is '0'.
            return (GetASCIIChar() == '0');
        }

        /// <summary>
        /// Expects a YYMMDD field. Two-digit years above 80 map to 19xx and the rest to 20xx, so
        /// "990315" gives 15 March 1999 and "050315" gives 15 March 2005. An empty or badly formed
        /// field gives DateTime.MinValue, and callers treat that as "no date".
        /// </summary>
        private DateTime GetDateTime()
        {
            try
            {
                DateTime dt;
                string ss = GetString();
                int d = Convert.ToInt32(ss.Substring(4, 2));
                int m = Convert.ToInt32(ss.Substring(2, 2));
                int y = Convert.ToInt32(ss.Substring(0, 2));
                if (y > 80)
                    dt = new DateTime(1900 + y, m, d);
                else
                    dt = new DateTime(2000 + y, m, d);

                return dt;
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Scans a self-extracting file byte by byte for ZIP local file headers ("PK" 03 04). It
        /// inflates the deflate data of the first entry named DSMEMBER.DAT, and throws
        /// NotSupportedException if no such entry is found.
        /// </summary>
        private Stream ExtractFromArchive(string path)
        {
            // Procedura de analiza a fisierului executabil (cred ca este o arhiva)
            FileStream fStream;

            using (fStream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                for (long i = 1; i < fStream.Length; i++)
                {
                    if (fStream.ReadByte() == 80) // "P"
                    {
                        byte[] buffer = new byte[3];
                        int c = fStream.Read(buffer, 0, 3);
                        if (c == 3)
                        {
                            // If the three bytes after 'P' are not the rest of the signature,
                            // seeking back 3 lets a 'P' among them start a new match.
                            if (buffer[0] == 75 && buffer[1] == 03 && buffer[2] == 04) // "K" and 03 and 04 :-)
                            {
                                //Record found
                                i += buffer.Length;
                                buffer = new byte[26];
                                c = fStream.Read(buffer, 0, 26);
                                if (c == 26)
                                {
                                    i += buffer.Length;
                                    // These header fields are little-endian. With the 4-byte
                                    // signature already consumed, offsets 14-17 hold the
                                    // compressed size, 22-23 the name length and 24-25 the
                                    // extra-field length.
                                    int nameLength = (buffer[23] << 8) | buffer[22];
                                    int extraLength = (buffer[25] << 8) | buffer[24];
                                    int fileTotalLength = (buffer[17] << 24) | (buffer[16] << 16) | (buffer[15] << 8) | buffer[14];

                                    byte[] nameBuffer = new byte[nameLength];
                                    c = fStream.Read(nameBuffer, 0, nameLength);
                                    if (c == nameLength)
                                    {
                                        i += nameLength;

                                        if (System.Text.Encoding.ASCII.GetString(nameBuffer).ToUpper() == "DSMEMBER.DAT")
                                        {
                                            // The extra field must be skipped so the stream sits
                                            // at the first compressed byte.
                                            if (extraLength > 0)
                                            {
                                                byte[] extraBuffer = new byte[extraLength];
                                                fStream.Read(extraBuffer, 0, extraLength);
                                                i += extraLength;
                                            }


                                            // Partea dificila. Trebuie salvat datele despre fisierul comprimat, dar
                                            // pastram aceeasi structura ca la fisierul ZIP... Demaratorul ('P' 'K' 03 04) si 
                                            // structura urmatoare in arhiva a datelor dupa nume si informatii extra.


                                            MemoryStream sg = new MemoryStream(fileTotalLength);
                                            int x = fileTotalLength;
                                            // Copies exactly the compressed size into memory, or
                                            // what is left when the stream runs out early.
                                            while (x > 0)
                                            {
                                                int toCopy = Math.Min(x, 128);
                                                byte[] buff2 = new byte[toCopy];
                                                int y;
                                                y = fStream.Read(buff2, 0, toCopy);
                                                // A truncated archive ends the copy with what it holds.
                                                if (y <= 0)
                                                    break;
                                                sg.Write(buff2, 0, y);
                                                x -= y;
                                            }
                                            sg.Seek(0, SeekOrigin.Begin);

                                            // Partea complicata. Deoarece arhiva propriu-zisa nu este o arhiva ZIP, se trimit datele comprimate
                                            // dupa modelul de a comprima din System.IO.Compression

                                            using (DeflateStream ss = new DeflateStream(sg, CompressionMode.Decompress))
                                            {
                                                byte[] buffer2 = new byte[4096];
                                                int count;
                                                MemoryStream ms = new MemoryStream();
                                                while ((count = ss.Read(buffer2, 0, buffer2.Length)) != 0)
                                                {
                                                    ms.Write(buffer2, 0, count);
                                                }
                                                ms.Seek(0, SeekOrigin.Begin);
                                                return ms;
                                            }



                                        }
                                    }
                                }

                            }
                            else
                            {
                                fStream.Seek(-3, SeekOrigin.Current);
                            }
                        }
                    }
                }
                throw new NotSupportedException(LocaleManager.GetUIString("NMRDataImporter_Error_FileNotFoundInArchive"));
            }
        }

        #endregion

        public override void Import(string path)
        {
            // Only the extension decides how the file is opened, so a name ending .dat or .exe is
            // matched whatever its case; the file is opened by its own name.
            string lowerPath = path.ToLower();
            if (lowerPath.EndsWith(".dat"))
            {
                BackupImportFile("NMR DataStream {0}.dat", path);
                iDSStream = new FileStream(path, FileMode.Open, FileAccess.Read);
            }
            else if (lowerPath.EndsWith(".exe"))
            {
                BackupImportFile("NMR DataStream {0}.exe", path);
                iDSStream = ExtractFromArchive(path);
            }
            else
                throw new NotSupportedException(LocaleManager.GetUIString("NMRDataImporter_Error_FileNotSupported"));

            endOfFileReached = 0;

            OnProgresschanged(0, iDSStream.Length);

            bool female = false;
            bool alive = false;
            string cowNumber = "0";
            string cowNationalNumber = "";
            FemaleAnimal thisCow = new FemaleAnimal();
            string record = "";
            DateTime importTime = DateTime.Now;

            // Skips records until the "HD" header line. The file date is read but not used.
            do //Se afla datele despre fisier
            {
                record = GetString();
                if (record == "HD")
                {
                    //File date
                    DateTime fileDateTime = GetDateTime();
                    break;
                }
                FindNextRecord();
                OnProgresschanged(iDSStream.Position, iDSStream.Length);
            } while (endOfFileReached != 1);

            // Record fields are consumed positionally. The changes to one cow are committed when
            // the next S1 record arrives.
            do //main parsing
            {
                record = GetString();

                OnProgresschanged(iDSStream.Position, iDSStream.Length);
                //Known Record: C1 C2 C3 C4 S1 S2 S3 S4 S7 SC SF SG SK SP
                if (record == "C1")
                {
                    // Text data identification
                    GetString(); // HerdNumber
                    GetString(); // CountryCode
                    GetString(); // CattleSubGroup
                    alive = GetAliveFlag();
                    cowNumber = GetString(); // BrandNumber
                    GetString(); // Name
                    cowNationalNumber = GetString(); // NationalAnimalNumber
                }
                else if (record == "C2")
                {
                    // Text data identification cont.
                    GetString(); // DairyHerdNumber1
                    GetString(); // DairyHerdNumber2
                    DateTime birthDate = GetDateTime(); // BirthDate
                    female = !(GetBoolean()); // Male vs Female

                    //To save memory, we search if the cow already exists before altering it
                    int cowIndex = iAnimalCollection.IndexOf(cowNumber);
                    if (cowIndex >= 0 && iAnimalCollection[cowIndex] is FemaleAnimal)
                        thisCow = iAnimalCollection[cowIndex] as FemaleAnimal;
                    else
                    {
                        thisCow = new FemaleAnimal(cowNumber);
                        if (alive && thisCow.BrandNumber.Length > 0)
                            iAnimalCollection.Add(thisCow);
                    }
                    if (!birthDate.Equals(DateTime.MinValue))
                    {
                        thisCow.BirthDate = birthDate;
                        if (female)
                            thisCow.SetHistoricalStatus(CalendarStatus.YoungStock, thisCow.BirthDate);
                    }
                    thisCow.NationalAnimalNumber = cowNationalNumber;
                }
                else if (record == "C3") //Cow name
                {
                    thisCow.Name = GetString();
                }
                else if (record == "S1")
                {
                    // General Data
                    alive = GetAliveFlag();
                    cowNumber = GetString(); // BrandNumber
                    female = !(GetBoolean()); // Male vs Female
                    GetString(); // DairyCode
                    int lactationNumber = GetInt32(); // LactationNumber, here are special cases when lactation number = 26, 28, 28 + n,  previouslyCurrentLactationNumber
                    int previouslyCurrentLactationNumber = GetInt32(); // PreviouslyCurrentLactationNumber

                    // Commit the changes made to the previous cow
                    thisCow.EnableChanges();
                    thisCow.OnChanged("Import");

                    //To save memory, we search if the cow already exists before altering it
                    int cowIndex = iAnimalCollection.IndexOf(cowNumber); //Find the brand number of each cow if exists
                    if (cowIndex >= 0 && iAnimalCollection[cowIndex] is FemaleAnimal)
                    {
                        thisCow = iAnimalCollection[cowIndex] as FemaleAnimal;
                        thisCow.DisableChanges();
                    }
                    else
                    {
                        thisCow = new FemaleAnimal(cowNumber);
                        thisCow.DisableChanges();
                        if (alive && thisCow.BrandNumber.Length > 0)
                            iAnimalCollection.Add(thisCow);
                    }

                    // Values below 26 are taken as lactation numbers. For values above 81 the
                    // previously current lactation is used instead, and 26-81 leave the stored
                    // value unchanged.
                    if (lactationNumber < 26)
                    {
                        thisCow.LactationNumber = lactationNumber;
                    }
                    else
                    {
                        if (lactationNumber > 81)
                        {
                            thisCow.LactationNumber = previouslyCurrentLactationNumber;
                        }
                    }
                }
                else if (record == "S3")
                {
                    // Recordings are stamped at 15:00 of the day. A recording within a day of this
                    // time is updated; otherwise a new one is added.
                    DateTime dt = GetDateTime().AddHours(15); //Because Lorbevio doesn't know for AM or PM we set 3PM by default (I suppose that all data is collected at 6AM in diferent formats)
                    GetString(); // Boolean FatNotToUse
                    GetString(); // Boolean SCCNotToUse
                    GetString(); // TempNotToUse Deprecated!!
                    // The yield field, divided by 10, is read for every recording so the quality
                    // fields after it keep their places.
                    float yield = GetSingle() / 10;
                    int mDataInd = thisCow.MilkRecordings.LactationCurve.IndexOf(dt, new TimeSpan(23, 59, 59));
                    LactationCurveDataItem mData = null;
                    if (mDataInd == -1)
                    {
                        thisCow.MilkRecordings.Add(yield, "Unknown", dt);
                        mData = thisCow.MilkRecordings.LactationCurve.NewestRecording;
                        thisCow.MilkRecordings.LactationCurve.Sort();
                    }
                    else
                    {
                        mData = thisCow.MilkRecordings.LactationCurve[mDataInd];
                    }

                    MilkQualityAttribute attrib = new MilkQualityAttribute();
                    attrib.Fats = GetSingle();
                    attrib.Protein = GetSingle();
                    attrib.Lactose = GetSingle();
                    attrib.SomaticCellCount = GetSingle();

                    mData.AddAttribute(attrib);
                }
                else if (record == "S4")
                {
                    // Inseminare
                    DateTime dt = GetDateTime(); // InseminationDate
                    thisCow.SetHistoricalStatus(CalendarStatus.Served, dt);
                }
                else if (record == "S5")
                {
                    // Calving
                    DateTime dt = GetDateTime(); // DateOfLaunch
                    // CalvingDate only moves forward, so an older calving record cannot overwrite
                    // a newer one.
                    if (dt > thisCow.CalvingDate)
                    {
                        thisCow.CalvingDate = dt;
                    }
                    thisCow.SetHistoricalStatus(CalendarStatus.Calved, dt);
                }
                else if (record == "SC")
                {
                    // End of Lactation
                    DateTime dt = GetDateTime(); // EndOfLactationDate
                    thisCow.SetHistoricalStatus(CalendarStatus.DryingOff, dt);
                }
                else if (record == "SF")
                {
                    // Start of Life (Not important)
                    DateTime dt = GetDateTime();
                    thisCow.SetHistoricalStatus(CalendarStatus.YoungStock, dt);
                }
                else if (record == "SG")
                {
                    // Pregnancy diagnosis (Confimation)
                    DateTime dt = GetDateTime(); // PregnancyDiagnosisDate
                    thisCow.SetHistoricalStatus(CalendarStatus.Pregnant, dt);
                }
                else if (record == "SK")
                {
                    // Dry off
                    DateTime dt = GetDateTime(); // DryOffDate
                    thisCow.SetHistoricalStatus(CalendarStatus.Dry, dt);
                }
                FindNextRecord();
            } while (endOfFileReached != 1); //EOF

            // Commit the changes made to the last cow
            thisCow.EnableChanges();
            thisCow.OnChanged("Import");

            OnProgresschanged(iDSStream.Length, iDSStream.Length);
            iDSStream.Close();
            iDSStream.Dispose();
        }

        public override void Export(string path)
        {
            throw new NotSupportedException();
        }

        public override System.Windows.Forms.OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog s = base.FileDialog;
                s.Filter = LocaleManager.GetUIString("NMRDataImporter_OpenFileDialog_Filter");
                s.Title = LocaleManager.GetUIString("NMRDataImporter_OpenFileDialog_Title");
                return s;
            }
        }

        public override string ToString()
        {
            return LocaleManager.GetUIString("NMRDataImporter_Name");
        }
    }
}
