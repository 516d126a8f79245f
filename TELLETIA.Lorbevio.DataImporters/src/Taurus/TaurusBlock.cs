/*
 * Turns single lines of a Taurus-2 exchange file into blocks and writes blocks back out as file
 * lines. Parse reads the type and status characters and, for Definition, Request and Value blocks,
 * the six-digit ID. Definition and Request blocks also yield an element layout and an expected
 * line length, which Populate then uses to cut a Value block's payload into element values. On
 * import, BeginProcessInput, ProcessInput and EndProcessInput share the Female property: the first
 * finds or creates the cow and holds back its change events, and the last releases them. On
 * export, CreateBlock builds Value blocks with fixed element lists, and the Write methods emit
 * definition, value, error-comment and dump lines from those elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.PremiumServices;
using Serilog;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// This class represents a block in the Taurus-2 standard. A block consists of at least one line with a header and 0 or more data lines.
    /// </summary>
    public class TaurusBlock
    {
        /// <summary>
        /// Parse fills this by casting the first character of the line straight to the enum, so the
        /// enum members are character codes; the write methods cast it back to a char.
        /// </summary>
        public TaurusBlockType Type { get; set; }
        /// <summary>
        /// Taken from the second character of the line. Output line starts write it back as a char,
        /// except for the file header block, which always writes a fixed H instead.
        /// </summary>
        public TaurusBlockStatus Status { get; set; }
        /// <summary>
        /// Filled only for Definition, Request and Value lines, from the six digits after type and
        /// status. Other block types keep the enum's default value.
        /// </summary>
        public TaurusBlockID BlockID{ get; set; }
        /// <summary>
        /// For parsed Definition or Request blocks this is the declared layout; Populate replaces
        /// it with valued elements; CreateBlock assigns fixed lists. The write methods skip null
        /// entries.
        /// </summary>
        public List<TaurusElement> Elements { get; set; } = new List<TaurusElement>();
        /// <summary>
        /// BeginProcessInput looks cow numbers up here and adds new females to it. Nothing in this
        /// class assigns it, so a derived type must set it before that call, or the lookup
        /// dereferences null.
        /// </summary>
        public AnimalCollection Animals { get; protected set; }
        /// <summary>
        /// Set by BeginProcessInput for the block being imported, and read by EndProcessInput to
        /// release change events on that animal.
        /// </summary>
        public FemaleAnimal Female { get; protected set; }

        /// <summary>
        /// Check if the block is a Value-type block that has valid data.
        /// </summary>
        public bool HasInputValues { get => Type == TaurusBlockType.Value && Status == TaurusBlockStatus.Normal; }
        /// <summary>
        /// Check if the block is a block that will result in an output line.
        /// </summary>
        public bool HasOutputValues { get => Type != TaurusBlockType.PhysicalEndOfFile && Type != TaurusBlockType.EndOfLogicalFile; }
        /// <summary>
        /// Check if the block is a block that contains values that can result in an output line.
        /// </summary>
        public bool HasOutputElements { get => Type != TaurusBlockType.PhysicalEndOfFile && Type != TaurusBlockType.EndOfLogicalFile && Type != TaurusBlockType.Comment; }
        /// <summary>
        /// Check if the block is the file header block.
        /// </summary>
        public bool IsHeaderBlock { get => BlockID == TaurusBlockID.HeaderStandardLink20; }

        /// <summary>
        /// Gets the payload for this block, which is the data excluding the type, status and id of the block.
        /// </summary>
        public string Payload { get; set; } = null;

        /// <summary>
        /// Length in full-line characters that a matching Value line must have: 8 for type, status
        /// and ID, plus the declared length of each parsed element. It stays 0 on blocks that are
        /// not Definition or Request.
        /// </summary>
        public int ExpectedBlockLength { get; protected set; } = 0;

        /// <summary>
        /// Parse the block
        /// </summary>
        public static TaurusBlock Parse(string line)
        {
            // Check if we are dealing with a valid block start.
            if(line is null)
            {
                // A null line has no text to report, so the error carries an empty string.
                throw new TaurusInputException(TaurusErrorType.GeneralTransmissionError, string.Empty);
            }

            // Remove 120 byte line breaks. (they are allowed according to the rules)
            line = line.Replace("|", "");

            // Check again if empty line.
            if (line.Length < 2)
            {
                // After the marker characters are removed, a line needs at least two characters to
                // hold the type and the status.
                throw new TaurusInputException(TaurusErrorType.GeneralTransmissionError, line);
            }

            // Decode the block
            char blockType = line[0]; // Character 0 of the block
            char blockStatus = line[1]; // Character 1 of the block
            // The payload keeps everything after type and status, including the six ID digits of
            // D, R and V lines. Most errors below report this payload rather than the whole line.
            string payload = line.Substring(2, line.Length - 2);

            // IsDefined is checked against the character's numeric code, so any character that
            // matches no enum member is rejected.
            if (!Enum.IsDefined(typeof(TaurusBlockType), (int)blockType))
            {
                throw new TaurusInputException(TaurusErrorType.IllegalLineType, payload);
            }

            // The status character is validated the same way against its own enum.
            if (!Enum.IsDefined(typeof(TaurusBlockStatus), (int)blockStatus))
            {
                throw new TaurusInputException(TaurusErrorType.IllegalStatusCharacter, payload);
            }

            // Create a new block
            TaurusBlock ret = new TaurusBlock() { Type = (TaurusBlockType)blockType, Status = (TaurusBlockStatus)blockStatus, Payload = payload };

            if (ret.Type == TaurusBlockType.Definition || ret.Type == TaurusBlockType.Request || ret.Type == TaurusBlockType.Value) // If the type is D, R or V then characters 2-7 should be a valid block ID
            {
                // Two type/status characters plus six ID digits make 8. Shorter lines fail here,
                // before Substring could throw ArgumentOutOfRangeException.
                if (line.Length < 8)
                {
                    throw new TaurusInputException(TaurusErrorType.GeneralTransmissionError, line);
                }

                // Decode ID
                if (!int.TryParse(line.Substring(2, 6), out int id))
                {
                    // int.TryParse with default settings also accepts leading or trailing spaces
                    // and a sign inside the six characters; anything else that is not an integer
                    // is reported as a format error.
                    throw new TaurusInputException(TaurusErrorType.IncorrectFormat, payload);
                }

                // The ID parsed as a number but names no known block, so it is reported as a data
                // dictionary number error.
                if (!Enum.IsDefined(typeof(TaurusBlockID), id))
                {
                    throw new TaurusInputException(TaurusErrorType.ErrorInDDNumber, payload);
                }

                ret.BlockID = (TaurusBlockID)id;

                if (ret.Type == TaurusBlockType.Definition || ret.Type == TaurusBlockType.Request) // If the type is D or R then characters 8-91 are expected to be a number of elements.
                {
                    // Counting starts at 8 so that the total includes type, status and ID and can
                    // be compared with a full Value line.
                    ret.ExpectedBlockLength = 8;
                    // Each element definition takes 11 characters: an 8-digit code, a 2-digit
                    // length and a 1-digit resolution. The loop stops when fewer than 11
                    // characters remain, so a trailing fragment is ignored. For example, a line of
                    // 8 + 22 characters yields two groups, at offsets 8 and 19.
                    for (int i = 8; i + 11 <= line.Length; i += 11)
                    {
                        // If any of the three fields fails to parse, the whole group is skipped
                        // without error and adds nothing to the expected length.
                        if (int.TryParse(line.Substring(i, 8), out int elementCode) && int.TryParse(line.Substring(i + 8, 2), out int length) && int.TryParse(line.Substring(i + 10, 1), out int resolution))
                        {

                            TaurusElement element;
                            // For a known code, the element carries its own length and resolution,
                            // and the declared ones must match them exactly.
                            if (Enum.IsDefined(typeof(TaurusElementType), elementCode)) // Check if element code is on record
                            {
                                element = new TaurusElement((TaurusElementType)elementCode);
                                // Check if definition matches the acceptable format.
                                if (length != element.Length || resolution != element.Resolution)
                                {
                                    throw new TaurusInputException(TaurusErrorType.IncorrectFormat, payload);
                                }
                            }
                            else // The element code is not recorded, store the element as an unknown element.
                            {
                                // An unknown code is still kept, with its declared length and
                                // resolution and the raw code. This keeps the character offsets
                                // that Populate uses aligned.
                                element = new TaurusUnknownElement(TaurusElementType.UnknownID) { Length = length, Resolution = resolution, ID = elementCode };
                            }
                            ret.Elements.Add(element);
                            // Example: two groups declaring lengths 8 and 6 give
                            // ExpectedBlockLength = 8 + 8 + 6 = 22.
                            ret.ExpectedBlockLength += length;
                        }
                    }
                }
            }
            // Blocks of any other type come back with only Type, Status and Payload set and an
            // empty element list.
            return ret;
        }

        /// <summary>
        /// Cuts this block's payload into element values using the layout of the given definition
        /// block. Nothing here compares the two BlockIDs, so the caller decides which definition
        /// applies.
        /// </summary>
        public void Populate(TaurusBlock definition)
        {
            // Offset 6 skips the six ID digits at the start of the payload.
            int startPos = 6;
            // Adding 2 restores the stripped type and status characters. With ExpectedBlockLength
            // 22, the payload must be 20 long: an 8-wide element takes characters 6–13 and a
            // 6-wide element takes characters 14–19.
            if (Payload.Length + 2 != definition.ExpectedBlockLength)
            {
                throw new TaurusInputException(TaurusErrorType.IncorrectFormat, Payload);
            }

            // Any earlier elements are discarded. Each new element is built from the definition
            // element's Type plus its slice of the payload, in the definition's order.
            Elements = new List<TaurusElement>();
            foreach(TaurusElement e in definition.Elements)
            {
                Elements.Add(new TaurusElement(e.Type, Payload.Substring(startPos, e.Length)));
                startPos += e.Length;
            }
        }

        /// <summary>
        /// The string is stored as the payload, so it must already lack the type and status
        /// characters; the length check in Populate adds those two back.
        /// </summary>
        public void Populate(string line, TaurusBlock definition)
        {
            Payload = line;
            Populate(definition);
        }

        /// <summary>
        /// Begin the input processing for this block. This method prepares input processing and is
        /// executed once whenever a value block is read. The main purpose of this function is to determine
        /// whether or not this block should be processed and in case it should be processed prepare the objects
        /// that might be processed during import.
        /// </summary>
        public virtual bool BeginProcessInput()
        {
            // Cleared first so that a female from an earlier call is not kept when this block has
            // no cow number.
            Female = null;
            // Check if donor cow exists.
            foreach (TaurusElement e in Elements)
            {
                // Only the first CowNumber element is used, because the method returns from inside
                // the loop.
                if (e.Type == TaurusElementType.CowNumber)
                {
                    if (!e.IsNumeric())
                    {
                        throw new TaurusInputException(TaurusErrorType.IncorrectFormat, Payload);
                    }

                    // The cow number in the payload is looked up among the existing animals. If no
                    // animal matches, a new female is created and added to the collection.
                    int pos = Animals.IndexOf(e.Payload);
                    // No existing animal has this number, so a new female is created from the
                    // payload text and added to the collection, where later blocks of the same
                    // import will find it.
                    if (pos == -1)
                    {
                        this.Female = new FemaleAnimal(e.Payload);
                        Animals.Add(this.Female);
                        Log.Information("TaurusImport: Animal: " + Female.BrandNumber + " new animal.");
                    }
                    else
                    {
                        this.Female = Animals[pos] as FemaleAnimal;
                        // An animal already marked Deleted makes the block be skipped. Female
                        // stays assigned, but changes are not disabled on this path.
                        if (this.Female.DataStatus == AnimalDataStatus.Deleted)
                        {
                            Log.Warning("TaurusImport: Animal: " + Female.BrandNumber + " previously marked for deletion and is still pending, ignoring animal.");
                            return false; // Skip this block.
                        }
                        Log.Information("TaurusImport: Animal: " + Female.BrandNumber + " import.");
                    }
                    // Change events stay off while the block is processed. EndProcessInput turns
                    // them back on and raises a single change notification for the whole block.
                    this.Female.DisableChanges();
                    return true; // We process this block
                }
            }
            // Reached when no element is a CowNumber; a Value block of this kind is then treated
            // as lacking a mandatory field.
            throw new TaurusInputException(TaurusErrorType.MandatoryEventMissing, Payload);
        }

        /// <summary>
        /// The base block has no per-element work and always reports success; derived block types
        /// override this to apply their values.
        /// </summary>
        public virtual bool ProcessInput()
        {
            return true;
        }

        /// <summary>
        /// Cleanup any used objects from the block processing and prepare the system for next block.
        /// Typically inherited processes will free up any managed objects and do some possible clean up operations.
        /// All units processed by the block should be released and processed.
        /// </summary>
        public virtual bool EndProcessInput()
        {
            // Only acts when BeginProcessInput assigned a female. It re-enables changes and raises
            // one OnChanged tagged "EndProcessInput".
            if (Female != null)
            {
                Female.EnableChanges();
                Female.OnChanged("EndProcessInput");
            }
            return true;
        }

        /// <summary>
        /// Builds a bare block with no elements and a null payload, for writing rather than
        /// parsing.
        /// </summary>
        public static TaurusBlock CreateBlock(TaurusBlockType type, TaurusBlockStatus status, TaurusBlockID id)
        {
            return new TaurusBlock() { Type = type, Status = status, BlockID = id };
        }

        /// <summary>
        /// Always creates a Normal Value block. The switch gives each listed ID its fixed element
        /// list, whose order sets the column order of both the header and value lines; any other ID
        /// keeps an empty list.
        /// </summary>
        public static TaurusBlock CreateBlock(TaurusBlockID id)
        {
            TaurusBlock ret = CreateBlock(TaurusBlockType.Value, TaurusBlockStatus.Normal, id);
            switch (id)
            {
                case TaurusBlockID.HeaderStandardLink20:
                    ret.Elements = new List<TaurusElement>()
                        {
                            new TaurusElement(TaurusElementType.DesignationDataDictionary),
                            new TaurusElement(TaurusElementType.FileDate),
                            new TaurusElement(TaurusElementType.FileTime),
                            new TaurusElement(TaurusElementType.SystemStatus),
                            new TaurusElement(TaurusElementType.FeedingCycle),
                            new TaurusElement(TaurusElementType.FeedCycleStartTime),
                            new TaurusElement(TaurusElementType.TransmitterName),
                            new TaurusElement(TaurusElementType.NameReceiver),
                            new TaurusElement(TaurusElementType.VersionNumberProduct),
                            new TaurusElement(TaurusElementType.DataDictionaryVersion),
                            new TaurusElement(TaurusElementType.MaxElectronicID),
                            new TaurusElement(TaurusElementType.MaxCowNumber),
                            new TaurusElement(TaurusElementType.MaxNumberOfCows),
                            new TaurusElement(TaurusElementType.MaxGroupNumber),
                            new TaurusElement(TaurusElementType.MaxNumberOfFeedTypes),
                            new TaurusElement(TaurusElementType.MaxFeedTypesParlor),
                            new TaurusElement(TaurusElementType.ProcessComputerType)
                        };
                    break;

                case TaurusBlockID.GeneralCow:
                    ret.Elements = new List<TaurusElement>()
                        {
                                new TaurusElement(TaurusElementType.CowNumber),
                                new TaurusElement(TaurusElementType.CalvingDate),
                                new TaurusElement(TaurusElementType.ElectronicID),
                                new TaurusElement(TaurusElementType.DateOfInseminationOrMating),
                                new TaurusElement(TaurusElementType.GroupNumber),
                                new TaurusElement(TaurusElementType.DateOfActualDryOff),
                                new TaurusElement(TaurusElementType.DateOfBirth),
                                new TaurusElement(TaurusElementType.HeatDate)
                        };
                    break;

                case TaurusBlockID.Synchronization:
                    ret.Elements = new List<TaurusElement>()
                        {
                            new TaurusElement(TaurusElementType.CodeSynchronization),
                            new TaurusElement(TaurusElementType.CowNumber),
                            new TaurusElement(TaurusElementType.ElectronicID),
                            new TaurusElement(TaurusElementType.NewCowNumber),
                            new TaurusElement(TaurusElementType.NewElectronicID),
                            new TaurusElement(TaurusElementType.DateOfBirth)
                        };
                    break;

                // The trailing numbers in these comments give each element's output width in
                // characters.
                case TaurusBlockID.FeedPerCow:
                    ret.Elements = new List<TaurusElement>()
                        {
                            new TaurusElement(TaurusElementType.FeedTypeNumber), // 3 - Scf.FeedId
                            new TaurusElement(TaurusElementType.CowNumber), // 8 - Brand Number             
                            new TaurusElement(TaurusElementType.FeedRation), // 6 - Today's total amount eaten from both troughs.
                            new TaurusElement(TaurusElementType.ResidualFeed), // 6 - NO OUTPUT!
                            new TaurusElement(TaurusElementType.FeedAbsInParlor), // 6 - Current amount eaten from both troughs.
                            new TaurusElement(TaurusElementType.FeedCumulative) // 6 - (future - N/A) - Cumulative amount of feed eaten from both troughs.
                        };
                    break;

                // The trailing numbers here are likewise the element widths in characters.
                case TaurusBlockID.MilkYieldPerCow:
                    ret.Elements = new List<TaurusElement>()
                        {
                            new TaurusElement(TaurusElementType.CowNumber), // 8 brand number
                            new TaurusElement(TaurusElementType.MilkYieldDate), // 8 current date
                            new TaurusElement(TaurusElementType.MilkYieldTime), // 4 current time
                            new TaurusElement(TaurusElementType.MilkYieldInKg), // 5 kg's in latest unfinished milking visit.
                            new TaurusElement(TaurusElementType.StallNumber), // 2  final visit milking position.
                            new TaurusElement(TaurusElementType.MilkYieldCumulative), // 6 (future: not available).
                            new TaurusElement(TaurusElementType.TwentyFourHourYield), // 5 (future: dry volume on scale kgs).
                            new TaurusElement(TaurusElementType.AverageMilkingSpeed) // 4 (future dry volume/scale time yield * 60 kgs per minute).
                        };
                    break;

                case TaurusBlockID.Alert:
                    ret.Elements = new List<TaurusElement>()
                        {
                            new TaurusElement(TaurusElementType.CowNumber),
                            new TaurusElement(TaurusElementType.AttentionCode)
                    };
                    break;
            }
            return ret;
        }

        /// <summary>
        /// For blocks with elements, writes a definition line: D, then H for the file header or the
        /// status char, then the ID zero-padded to six digits (ID 42 gives "000042"), then each
        /// element's header text.
        /// </summary>
        public virtual void WriteHeader(StreamWriter writer)
        {
            // If we have values that should be written, prepare the line with the right header values.
            if (HasOutputElements)
            {
                if (IsHeaderBlock) // Handle the file header
                {
                    writer.Write($"DH{(int)BlockID:D6}");
                }
                else
                {
                    writer.Write($"D{(char)Status}{(int)BlockID:D6}");
                }

                foreach (TaurusElement e in Elements)
                {
                    if(e != null)
                    {
                        writer.Write(e.GetHeader());
                    }
                }
            }
            else
            {
                // Comment and end-of-file blocks have no ID or elements, so only their type and
                // status characters are written.
                writer.Write($"{(char)Type}{(char)Status}");
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Same prefix scheme as WriteHeader, with V in place of D.
        /// </summary>
        private void WriteValueLineStart(StreamWriter writer)
        {
            if (IsHeaderBlock)
            {
                writer.Write($"VH{(int)BlockID:D6}");
            }
            else
            {
                writer.Write($"V{(char)Status}{(int)BlockID:D6}");
            }
        }

        /// <summary>
        /// Writes one value line using only each element's own value; null entries are skipped and
        /// the line is always terminated.
        /// </summary>
        public virtual void WriteValues(StreamWriter writer)
        {
            WriteValueLineStart(writer);
            foreach (TaurusElement e in Elements)
            {
                if(e != null)
                {
                    writer.Write(e.GetValue());
                }
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Same line layout, but each element takes its value from the given female.
        /// </summary>
        public virtual void WriteValues(FemaleAnimal female, StreamWriter writer)
        {
            WriteValueLineStart(writer);
            foreach (TaurusElement e in Elements)
            {
                if (e != null)
                {
                    writer.Write(e.GetValue(female));
                }
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Each element takes its value from the female together with one lactation curve record;
        /// this gives one line per record.
        /// </summary>
        public virtual void WriteValues(FemaleAnimal female, LactationCurveDataItem record, StreamWriter writer)
        {
            WriteValueLineStart(writer);
            foreach (TaurusElement e in Elements)
            {
                if (e != null)
                {
                    writer.Write(e.GetValue(female, record));
                }
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Each element takes its value from the female together with a feed type; this gives one
        /// line per cow and feed type.
        /// </summary>
        public virtual void WriteValues(FemaleAnimal female, TaurusFeedType type, StreamWriter writer)
        {
            WriteValueLineStart(writer);
            foreach (TaurusElement e in Elements)
            {
                if (e != null)
                {
                    writer.Write(e.GetValue(female, type));
                }
            }
            writer.WriteLine();
        }

        /// <summary>
        /// Writes section comment lines, each starting with CF, for the error file. IDs not listed
        /// in the switch write nothing.
        /// </summary>
        public virtual void WriteErrorHeader(StreamWriter writer)
        {
            switch (BlockID)
            {
                case TaurusBlockID.HeaderStandardLink20:
                    // Only the major and minor parts of the installed version are written.
                    Version v = ProgramUpdateChecker.GetInstalledVersion();
                    writer.WriteLine($"CFERR_PRC.2, Error file from {Application.ProductName} {v.Major}.{v.Minor} to management system");
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CFHeader information as received from management system");
                    break;
                case TaurusBlockID.Synchronization:
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CFSynchronisation data errors");
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.GeneralCow:
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CFGeneral cow data errors");
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.Alert:
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CFAttention data errors");
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.FeedPerCow:
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CFFeed data errors");
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.MilkYieldPerCow:
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CFMilk data errors");
                    writer.WriteLine("CF------------------------------------------------------------------------------------------------------");
                    break;
            }
        }

        /// <summary>
        /// Writes section comment lines, each starting with CH, for the dump file. IDs not listed
        /// in the switch write nothing.
        /// </summary>
        public virtual void WriteDumpHeader(StreamWriter writer)
        {
            switch (BlockID)
            {
                case TaurusBlockID.HeaderStandardLink20:
                    Version v = ProgramUpdateChecker.GetInstalledVersion();
                    writer.WriteLine($"CH Fixed dumpfile for Taurus-2 implementation in {Application.ProductName} {v.Major}.{v.Minor}");
                    // A fixed fallback name, used only when the assembly has no company attribute.
                    string company = "Example Farm Systems Inc";
                    // Reads the company attribute from the executing assembly, without inherited
                    // attributes; when several are present, the first is used.
                    object[] atts = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                    if (atts.Length > 0)
                    {
                        company = ((AssemblyCompanyAttribute)atts[0]).Company;
                    }
                    writer.WriteLine($"CH Rev 1.00 2022-09-08 {company} ");
                    break;
                case TaurusBlockID.Synchronization:
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CHNo synchronisation data");
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.GeneralCow:
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CHGeneral cow data to be processed");
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.Alert:
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CHAttention data to be processed");
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.FeedPerCow:
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CHFeed data to be processed");
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    break;
                case TaurusBlockID.MilkYieldPerCow:
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    writer.WriteLine("CHMilk data to be processed");
                    writer.WriteLine("CH------------------------------------------------------------------------------------------------------");
                    break;
            }
        }

        /// <summary>
        /// Unlike WriteValues, this writes nothing for end-of-file blocks, and it uses each
        /// element's dump representation instead of its normal value.
        /// </summary>
        public virtual void WriteDumpValues(StreamWriter writer)
        {
            if (HasOutputValues)
            {
                WriteValueLineStart(writer);
                foreach (TaurusElement e in Elements)
                {
                    if (e != null)
                    {
                        writer.Write(e.GetDumpValue());
                    }
                }
                writer.WriteLine();
            }
        }
    }
}
