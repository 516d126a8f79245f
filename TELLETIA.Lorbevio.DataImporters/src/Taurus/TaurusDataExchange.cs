/*
 * Reads TAURUS exchange files into the animal collection and writes TAURUS files back from it,
 * keeping timestamped copies of imported, exported and error files in the TAU backup folder.
 * Import walks the input line by line: definition lines set the column layout, value lines go to a
 * handler chosen by block number, request lines are gathered into a reply list, and failures are
 * gathered per definition into error blocks that end up in an error file. Export writes a list of
 * blocks to a backup file, then copies it to the target, writing per-cow values for the general,
 * milk and feed blocks. Exchange chains the two and relies on Import having filled RequestedBlocks
 * and the receiver name first. Dump writes a full block set straight to a path and marks the
 * settings as a dump.
 */
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;
using TELLETIA.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Text;
using Serilog;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// Holds state between calls. The reply blocks, the error blocks and the receiver name are
    /// rebuilt or overwritten by each Import, while ErrorHeader and hasRequestedBlocks are set once
    /// and not cleared by any method here.
    /// </summary>
    public class TaurusDataExchange : DataImporter
    {
        /// <summary>
        /// Loaded in the constructor. Export reads the milk and feed switches, the Dump flag and
        /// MinimumDate from it, and it is saved after a non-dump export.
        /// </summary>
        public TaurusSettings Settings { get; set; }

        /// <summary>
        /// Reply blocks for Exchange, rebuilt by each Import: the header block first, then one
        /// definition per request line in file order, then the two end blocks.
        /// </summary>
        private List<TaurusBlock> RequestedBlocks { get; set; }
        /// <summary>
        /// The first entry of RequestedBlocks, kept separately so ProcessFileHeader can put the
        /// input's receiver name into it.
        /// </summary>
        private TaurusBlock RequestedBlocksHeader;
        /// <summary>
        /// Set by the first request line read; Exchange exports the reply only when it is true.
        /// </summary>
        private bool hasRequestedBlocks = false;

        /// <summary>
        /// Error blocks added with at least one error: one per definition that collected errors,
        /// plus the start block for lines before the first definition.
        /// </summary>
        private List<TaurusInputErrorBlock> ErrorBlocks { get; set; }
        /// <summary>
        /// Receiver name from the most recent header value line; an empty string until one is read.
        /// </summary>
        private string reciever = string.Empty;
        /// <summary>
        /// Header repeated at the top of the error file. It is built from the first header value
        /// line this instance reads, and if none was read it stays null and the error file has no
        /// header.
        /// </summary>
        private TaurusInputErrorBlock ErrorHeader = null;

        public TaurusDataExchange(AnimalCollection animals) : base(animals)
        {
            // If the animals are backup package, get the TAURUS dump file setting from the package!
            if (animals.IsBackupPackage)
            {
                Settings = TaurusSettings.FromBackupPackage(animals.FilePath);
            }
            else
            {
                Settings = TaurusSettings.FromFile();
            }
        }

        /// <summary>
        /// Copies the input file into the TAU backup folder under a timestamped name before the
        /// import starts. Any failure is only logged, so the import goes ahead without a backup.
        /// </summary>
        private void BackupImportFile(string path)
        {
            const string pattern = "TaurusImport {0}.2";
            try
            {
                // Backup Input TAU file
                string backupInputFileName = string.Format(pattern, DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss-FFFF"));

                // Prune old backup files.
                Paths.PruneOldBackups(Paths.GetFolderPath(Paths.FolderPaths.TAUBackupFolder), string.Format(pattern, "*"), 50.0);

                // Pruning runs before the copy, so the new backup does not exist yet when the
                // wildcard from the same pattern is matched.
                string backup_file_path = Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.TAUBackupFolder), backupInputFileName);
                // Overwrite is allowed so that an existing backup with the same timestamped name
                // does not make the copy fail.
                File.Copy(path, backup_file_path, true);
                Log.Information("TaurusImport: Input file copied to " + backup_file_path);
            }
            catch (Exception ex)
            {
                Log.Error("TaurusImport: Failed to backup import file. Exception: " + ex.Message);
            }
            
        }

        #region ExchangeProcessing
        /// <summary>
        /// Checks that a value line belongs to the current definition, builds the handler for its
        /// block number, fills it from the payload and runs the begin and main stages. It returns
        /// false when either stage declines. Import does not use that result, so a false return
        /// ends work on that line only. Errors that must be reported are thrown as
        /// TaurusInputException instead.
        /// </summary>
        private bool ProcessTaurusInput(TaurusBlock input, TaurusBlock definition)
        {
            int blockID;

            // The first six payload characters must parse as a whole number equal to the
            // definition's block number. TryParse accepts leading zeros, so the block number
            // padded to six digits passes. A payload shorter than six characters makes Substring
            // throw ArgumentOutOfRangeException, which Import records as a general error rather
            // than a DD-number error.
            if (!Int32.TryParse(input.Payload.Substring(0, 6), out blockID) || blockID != (int)definition.BlockID)
            {
                throw new TaurusInputException(TaurusErrorType.ErrorInDDNumber, input.Payload) { };
            }

            TaurusBlock inputBlock;

            // Only these four block numbers have an input handler. Value lines under any other
            // definition get the same DD-number error as a mismatched number.
            switch (definition.BlockID)
            {
                case TaurusBlockID.Synchronization:
                    inputBlock = new TaurusInputSynchronisationBlock(this.iAnimalCollection);
                    break;
                case TaurusBlockID.GeneralCow:
                    inputBlock = new TaurusInputGeneralCowBlock(this.iAnimalCollection);
                    break;
                case TaurusBlockID.Alert:
                    inputBlock = new TaurusInputAlertBlock(this.iAnimalCollection);
                    break;
                case TaurusBlockID.FeedPerCow:
                    inputBlock = new TaurusInputFeedBlock(this.iAnimalCollection);
                    break;
                default:
                    throw new TaurusInputException(TaurusErrorType.ErrorInDDNumber, input.Payload) { };
            }

            // Populate runs before the try because the begin stage has not held anything off yet,
            // so a failure here needs no end stage.
            inputBlock.Populate(input.Payload, definition);

            // The end stage runs whatever the other two do, so that the changes the begin stage
            // held off for the cow are enabled again also when a stage stops or throws.
            try
            {
                if (!inputBlock.BeginProcessInput())
                {
                    return false;
                }

                if (!inputBlock.ProcessInput())
                {
                    return false;
                }
            }
            finally
            {
                inputBlock.EndProcessInput();
            }

            return true;
        }


        /// <summary>
        /// Takes the receiver name from a header value line and copies it into the reply header, so
        /// the reply goes back to the sender. On the first header seen, it also builds the header
        /// used in the error file.
        /// </summary>
        private void ProcessFileHeader(TaurusBlock input)
        {
            foreach (TaurusElement element in input.Elements)
            {
                if (element.Type == TaurusElementType.NameReceiver)
                {
                    // With several NameReceiver elements, the last one wins.
                    reciever = element.Payload;
                }
            }

            if (RequestedBlocksHeader != null)
            {
                // Copy the receiver so replies will be returned to sender
                foreach (TaurusElement element in RequestedBlocksHeader.Elements)
                {
                    if (element.Type == TaurusElementType.NameReceiver)
                    {
                        element.Payload = reciever;
                    }
                }
            }

            // Built once per instance, so neither a second header line nor a later import replaces
            // it. The copy keeps both element types and payloads, unlike the empty columns of the
            // other error blocks.
            if (ErrorHeader == null)
            {
                ErrorHeader = new TaurusInputErrorBlock()
                {
                    BlockID = TaurusBlockID.HeaderStandardLink20,
                    Type = TaurusBlockType.Definition,
                    Status = TaurusBlockStatus.Header
                };

                foreach (TaurusElement element in input.Elements)
                {
                    ErrorHeader.Elements.Add(new TaurusElement(element.Type, element.Payload));
                }
            }
        }

        /// <summary>
        /// Writes the error file when any collected error block holds errors. The file is first
        /// written to a timestamped name in the TAU backup folder, then copied over the given path.
        /// With a null path it stays in the backup folder and the missing path is logged.
        /// </summary>
        private void ProcessInputErrors(string path)
        {
            // With no errors, nothing is written and any existing file at path is left as it is.
            if (ErrorBlocks.Any(e => e.HasErrors))
            {
                const string pattern = "TaurusErrors {0}.2";
                string backupErrorFileName = string.Format(pattern, DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss-FFFF"));

                // Prune old backup files.
                Paths.PruneOldBackups(Paths.GetFolderPath(Paths.FolderPaths.TAUBackupFolder), string.Format(pattern, "*"), 50.0);

                string backup_file_path = Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.TAUBackupFolder), backupErrorFileName);

                using (StreamWriter streamWriterErrors = new StreamWriter(backup_file_path, false, Encoding.ASCII))
                {
                    // Write error file header, when the file had one to repeat.
                    if (ErrorHeader != null)
                    {
                        // The header is written with its values, while the error blocks below list
                        // their errors under their own headers.
                        ErrorHeader.WriteErrorHeader(streamWriterErrors);
                        ErrorHeader.WriteHeader(streamWriterErrors);
                        ErrorHeader.WriteValues(streamWriterErrors);
                    }

                    // Each block writes its header lines, followed by one line per error in the
                    // order the input lines were read.
                    foreach (TaurusInputErrorBlock errorBlock in ErrorBlocks)
                    {
                        if (errorBlock.HasErrors)
                        {
                            errorBlock.WriteErrorHeader(streamWriterErrors);
                            errorBlock.WriteHeader(streamWriterErrors);

                            foreach (TaurusInputError error in errorBlock.Errors)
                            {
                                error.WriteError(streamWriterErrors);
                            }
                        }
                    }
                    streamWriterErrors.Close();
                }
                if (path != null)
                {
                    // Overwrites any file already at path.
                    File.Copy(backup_file_path, path, true);
                    Log.Information("TaurusErrors: Error file copied to {outputPath}", path);
                }
                else
                {
                    Log.Error("TaurusErrors: Error file could not be coped as no path specified, file is available at {backupPath}.", backup_file_path);
                }
            }
        }

        /// <summary>
        /// Reads a TAURUS file, applies its values to the animal collection with saves held off,
        /// collects reply and error blocks, and writes the error file to errorPath. A missing input
        /// file throws FileNotFoundException to the caller. Later failures are logged and shown in
        /// a message box instead of being thrown.
        /// </summary>
        public void Import(string path, string errorPath)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            // Backup tau input file.
            BackupImportFile(path);

            // The reply and error lists are rebuilt on every call, so the reply holds only this
            // file's requests.
            RequestedBlocksHeader = TaurusBlock.CreateBlock(TaurusBlockID.HeaderStandardLink20);
            RequestedBlocks = new List<TaurusBlock> { RequestedBlocksHeader };
            ErrorBlocks = new List<TaurusInputErrorBlock>();

            try
            {
                using (StreamReader streamReaderTau = new StreamReader(path, Encoding.ASCII))
                {
                    try
                    {
                        // disble saves, once the file is open, so a file that can't be opened
                        // leaves them on.
                        iAnimalCollection.DisableSaves();

                        // Holds the latest definition line; value lines are read against its
                        // columns and block number.
                        TaurusBlock definition = null;
                        // Lines that fail before the first definition collect their errors in a
                        // block of no columns.
                        TaurusInputErrorBlock errorBlock = new TaurusInputErrorBlock()
                        {
                            Type = TaurusBlockType.Definition,
                            Status = TaurusBlockStatus.Faulty
                        };

                        string line;
                        // Each line is handled in its own try, so a bad line adds an error and
                        // reading goes on with the next line unless the error is fatal.
                        while ((line = streamReaderTau.ReadLine()) != null)
                        {
                            try
                            {
                                // A TaurusInputException thrown while parsing lands in the current
                                // definition's error block, just like errors from the block's
                                // values.
                                TaurusBlock block = TaurusBlock.Parse(line);

                                // A definition line closes the previous definition's error block.
                                // That block is kept only if it collected errors, and it is
                                // replaced by an empty one with the same block and columns plus error
                                // code and text.
                                if (block.Type == TaurusBlockType.Definition)
                                {
                                    if (errorBlock.HasErrors)
                                    {
                                        ErrorBlocks.Add(errorBlock);
                                    }

                                    definition = block;

                                    errorBlock = new TaurusInputErrorBlock()
                                    {
                                        BlockID = definition.BlockID,
                                        Type = TaurusBlockType.Definition,
                                        Status = TaurusBlockStatus.Faulty
                                    };

                                    foreach (TaurusElement element in definition.Elements)
                                    {
                                        errorBlock.Elements.Add(new TaurusElement(element.Type));
                                    }

                                    // Add extra elements for error information.
                                    errorBlock.Elements.Add(new TaurusElement(TaurusElementType.ErrorCode));
                                    errorBlock.Elements.Add(new TaurusElement(TaurusElementType.ErrorText));
                                }
                                else if (block.Type == TaurusBlockType.Request)
                                {
                                    // A request line becomes an empty definition of the requested
                                    // block and columns. Export later decides from its block
                                    // number which values to write for it.
                                    TaurusBlock requestBlock = new TaurusBlock()
                                    {
                                        Type = TaurusBlockType.Definition,
                                        BlockID = block.BlockID,
                                        Status = TaurusBlockStatus.Normal
                                    };

                                    foreach (TaurusElement element in block.Elements)
                                    {
                                        requestBlock.Elements.Add(new TaurusElement(element.Type));
                                    }
                                    hasRequestedBlocks = true;
                                    RequestedBlocks.Add(requestBlock);
                                }
                                else if (block.Type == TaurusBlockType.Value)
                                {
                                    // A value line before any definition stops the whole read,
                                    // because the fatal flag makes the catch below break out of
                                    // the loop.
                                    if (definition == null)
                                    {
                                        throw new TaurusInputException(TaurusErrorType.IncorrectEventSequence, line) { Fatal = true };
                                    }

                                    // Header value lines are matched to the definition columns
                                    // here and never reach a block handler.
                                    if (block.Status == TaurusBlockStatus.Header)
                                    {
                                        block.Populate(definition);
                                        ProcessFileHeader(block);
                                    }
                                    else
                                    {
                                        ProcessTaurusInput(block, definition);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                // Errors go to whichever error block is current. If a definition
                                // line fails to parse, its error is filed under the previous
                                // definition.
                                if (ex is TaurusInputException)
                                {
                                    errorBlock.Errors.Add(((TaurusInputException)ex).Error);

                                    if (((TaurusInputException)ex).Fatal)
                                    {
                                        Log.Information("TaurusImport: Fatal error reported.");
                                        // Breaking skips the rest of the file and this line's
                                        // progress report. The code after the loop still files the
                                        // current error block, re-enables saves and writes the
                                        // error file.
                                        break;
                                    }
                                }
                                else
                                {
                                    // Any other exception is logged and stored as a general error,
                                    // so reading carries on.
                                    Log.Error("TaurusImport: Error in processing ({line}) {error}", line, ex.Message);
                                    // The first two characters of the line are dropped when it is
                                    // stored as error text. TaurusBlock.Parse has already refused
                                    // a line shorter than two characters.
                                    errorBlock.Errors.Add(new TaurusInputError(TaurusErrorType.GeneralError, line.Substring(2, line.Length - 2)));
                                }
                            }
                            // Progress is the reader's byte position against the file length. The
                            // reader fills a buffer ahead of the line, so the value can run ahead
                            // of the lines handled.
                            OnProgresschanged(streamReaderTau.BaseStream.Position, streamReaderTau.BaseStream.Length);
                            // Lets the window process pending messages between lines, so the
                            // interface stays responsive during a long file.
                            Application.DoEvents();
                        }

                        // Files the error block of the last definition, or the column-less start
                        // block if no definition was read.
                        if (errorBlock.HasErrors)
                        {
                            ErrorBlocks.Add(errorBlock);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures outside the per-line handling reach here, such as a read error
                        // or a failure while recording an error. Saves are turned back on before
                        // FileFormatException goes to the outer catch, which reports it.
                        Log.Error("Error {error}", ex.Message);
                        this.iAnimalCollection.EnableSaves();
                        throw new FileFormatException();
                    }

                    streamReaderTau.BaseStream.Close();
                    streamReaderTau.Close();
                }

                // Add standrad End blocks
                RequestedBlocks.Add(TaurusBlock.CreateBlock(TaurusBlockType.EndOfLogicalFile, TaurusBlockStatus.Normal, TaurusBlockID.None));
                // The end blocks follow the requested blocks, so the reply runs: header, requests
                // in file order, end of logical file, physical end of file.
                RequestedBlocks.Add(TaurusBlock.CreateBlock(TaurusBlockType.PhysicalEndOfFile, TaurusBlockStatus.Normal, TaurusBlockID.None));

                // Reneable saves.
                this.iAnimalCollection.EnableSaves();

                ProcessInputErrors(errorPath);
            }
            catch (Exception ex)
            {
                // Catches open failures, the FileFormatException above and error-file failures
                // alike. The caller is not told; only the log and the message box show the
                // failure.
                Log.Error("TaurusErrors: Exception: " + ex.Message);
                MessageBox.Show(
                        LocaleManager.GetUIString("DataImporterForm_Messages_FileOpenWriteError"),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
            }
         }
        #endregion

        #region ExchangeGeneration
        /// <summary>
        /// Passes no error path, so any error file is kept only in the backup folder.
        /// </summary>
        public override void Import(string path)
        {
           Import(path, null);
        }

        /// <summary>
        /// Builds the standard export: the header and general cow values, then milk yields and feed
        /// when the settings enable them, then the two end blocks.
        /// </summary>
        public override void Export(string path)
        {
            List<TaurusBlock> blocks = new List<TaurusBlock>
            {
                TaurusBlock.CreateBlock(TaurusBlockID.HeaderStandardLink20),
                TaurusBlock.CreateBlock(TaurusBlockID.GeneralCow)
            };

            if (Settings.InParlourMilkEnabled)
            {
                blocks.Add(TaurusBlock.CreateBlock(TaurusBlockID.MilkYieldPerCow));
            }

            if (Settings.InParlourFeedEnabled || Settings.OutOfParlourFeedEnabled)
            {
                blocks.Add(TaurusBlock.CreateBlock(TaurusBlockID.FeedPerCow));
            }

            blocks.Add(TaurusBlock.CreateBlock(TaurusBlockType.EndOfLogicalFile, TaurusBlockStatus.Normal, TaurusBlockID.None));
            blocks.Add(TaurusBlock.CreateBlock(TaurusBlockType.PhysicalEndOfFile, TaurusBlockStatus.Normal, TaurusBlockID.None));

            Export(path, blocks);
        }

        public void Export(string path, List<TaurusBlock> blocks)
        {
            // The minimum date is read once at entry. The milk filter compares against this copy
            // while Settings.MinimumDate moves forward during the run.
            DateTime minimumDate = Settings.MinimumDate;

            try
            {
                // Backup output TAU file
                const string pattern = "TaurusExport {0}.2";
                string backupInputFileName = string.Format(pattern, DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss-FFFF"));

                // Prune old backup files.
                Paths.PruneOldBackups(Paths.GetFolderPath(Paths.FolderPaths.TAUBackupFolder), string.Format(pattern, "*"), 50.0);

                string backup_file_path = Path.Combine(Paths.GetFolderPath(Paths.FolderPaths.TAUBackupFolder), backupInputFileName);

                // The file goes to a timestamped backup first and is copied to path only once
                // complete, so a failure while writing leaves any existing file at path untouched.
                using (StreamWriter streamWriter = new StreamWriter(backup_file_path, false, Encoding.ASCII))
                {
                    // Progress is reported as the animal index against the animal count times the
                    // block count, with the index restarting at zero for each per-cow block.
                    int max = iAnimalCollection.Count * blocks.Count;
                    foreach (TaurusBlock block in blocks)
                    {                         
                        block.WriteHeader(streamWriter);
                        // Blocks without output values get only their header line.
                        if (block.HasOutputValues)
                        {
                            if (block.BlockID == TaurusBlockID.HeaderStandardLink20)
                            {
                                block.WriteValues(streamWriter);
                            }
                            else if (block.BlockID == TaurusBlockID.GeneralCow)
                            {
                                for (int i = 0; i < iAnimalCollection.Count; i++)
                                {
                                    // Entries that are not FemaleAnimal, or are marked deleted,
                                    // are skipped but still advance the progress count.
                                    FemaleAnimal animal = iAnimalCollection[i] as FemaleAnimal;

                                    if (animal != null && animal.DataStatus != AnimalDataStatus.Deleted)
                                    {
                                        Log.Information("TaurusExport: Animal: {animalBrand} exported.", animal.BrandNumber);
                                        block.WriteValues(animal, streamWriter);
                                    }
                                    // update the progress indication.
                                    OnProgresschanged(i, max);
                                }
                            }
                            else if (block.BlockID == TaurusBlockID.MilkYieldPerCow)
                            {
                                for (int i = 0; i < iAnimalCollection.Count; i++)
                                {
                                    FemaleAnimal animal = iAnimalCollection[i] as FemaleAnimal;
                                    
                                    if (animal != null && animal.DataStatus != AnimalDataStatus.Deleted)
                                    {
                                        Log.Information("TaurusExport: Animal: {animalBrand} milk yields exported.", animal.BrandNumber);
                                        LactationCurveCollection curves = animal.MilkRecordings.LactationCurveCollection;

                                        for (int j = 0; j < curves.Count; j++)
                                        {
                                            LactationCurveDataCollection data = curves[j];

                                            for (int k = 0; k < data.Count; k++)
                                            {
                                                LactationCurveDataItem item = data[k];

                                                // A dump sends every yield record. Otherwise only
                                                // records starting after the minimum date read at
                                                // entry are sent, and the stored date is moved
                                                // forward to the newest start written.
                                                if (Settings.Dump)
                                                {
                                                    block.WriteValues(animal, item, streamWriter);
                                                }
                                                else
                                                {
                                                    // For example, with a minimum of 01/05 and records
                                                    // on 30/04, 02/05 and 04/05, the last two are
                                                    // written and the minimum becomes 04/05, so the
                                                    // 04/05 record is not sent again next time.
                                                    if (item.StartTimeStamp > minimumDate)
                                                    {
                                                        // The entry copy decides what is written, while the
                                                        // live setting tracks the newest start. Take an
                                                        // entry minimum of day 1: a first cow's day-4 record
                                                        // moves the setting to day 4. A second cow's day-3
                                                        // record is still written, because day 3 is after
                                                        // day 1, and the setting stays at day 4.
                                                        if (item.StartTimeStamp >= Settings.MinimumDate)
                                                        {
                                                            Settings.MinimumDate = item.StartTimeStamp;
                                                        }
                                                        block.WriteValues(animal, item, streamWriter);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // update the progress indication.
                                    OnProgresschanged(i, max);
                                }
                            }
                            else if (block.BlockID == TaurusBlockID.FeedPerCow)
                            {
                                for (int i = 0; i < iAnimalCollection.Count; i++)
                                {
                                    FemaleAnimal animal = iAnimalCollection[i] as FemaleAnimal;
                                    
                                    if (animal != null && animal.DataStatus != AnimalDataStatus.Deleted)
                                    {
                                        Log.Information("TaurusExport: Animal: {animalBrand} feed info exported.", animal.BrandNumber);
                                        // Each cow gets in-parlour feed when enabled, then
                                        // out-of-parlour feed A when that is enabled.
                                        if (Settings.InParlourFeedEnabled)
                                        {
                                            block.WriteValues(animal, TaurusFeedType.InParlour, streamWriter);
                                        }
                                        if (Settings.OutOfParlourFeedEnabled)
                                        {
                                            block.WriteValues(animal, TaurusFeedType.OutOfParlourFeedA, streamWriter);
                                            // Feed B is written only for out-of-parlour
                                            // systems with feeder B.
                                            if (MicroSettings.Instance.OutOfParlourSystemType == MicroSettings.OutOfParlourSystemTypes.FeederAandFeederB)
                                            {
                                                block.WriteValues(animal, TaurusFeedType.OutOfParlourFeedB, streamWriter);
                                            }
                                        }
                                    }
                                    // update the progress indication.
                                    OnProgresschanged(i, max);
                                }
                            }
                        }
                    }
                    streamWriter.Close();
                }
                // Overwrites any file at path with the finished backup.
                File.Copy(backup_file_path, path, true);
                Log.Information("TaurusExport: Output file copied to {outputPath}", path);
                // The advanced minimum date is saved only after the copy succeeds, and never for a
                // dump. An exception before this point leaves the date unsaved, although it has
                // already moved in memory.
                if (!Settings.Dump)
                {
                    Settings.Save();
                }
            }
            catch (Exception ex)
            {
                Log.Error("TaurusExport: Exception: " + ex.Message);
                MessageBox.Show(
                        LocaleManager.GetUIString("DataImporterForm_Messages_FileOpenWriteError"),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
            }
        }

        /// <summary>
        /// Writes every block, including alerts, straight to path with dump headers and dump
        /// values, without a copy in the TAU backup folder. Settings.Dump is set to true and not
        /// reset here, so later Export calls with these settings write every milk record and skip
        /// saving.
        /// </summary>
        public void Dump(string path)
        {
            Settings.Dump = true;
            try
            {
                using (StreamWriter streamWriter = new StreamWriter(path, false, Encoding.ASCII))
                {
                    // write beforementioned blocks to file
                    List<TaurusBlock> blocks = new List<TaurusBlock>
                    {
                        TaurusBlock.CreateBlock(TaurusBlockID.HeaderStandardLink20),
                        TaurusBlock.CreateBlock(TaurusBlockID.GeneralCow),
                        TaurusBlock.CreateBlock(TaurusBlockID.Alert)
                    };

                    if (Settings.InParlourMilkEnabled)
                    {
                        blocks.Add(TaurusBlock.CreateBlock(TaurusBlockID.MilkYieldPerCow));
                    }

                    if (Settings.InParlourFeedEnabled || Settings.OutOfParlourFeedEnabled)
                    {
                        blocks.Add(TaurusBlock.CreateBlock(TaurusBlockID.FeedPerCow));
                    }

                    blocks.Add(TaurusBlock.CreateBlock(TaurusBlockType.EndOfLogicalFile, TaurusBlockStatus.Normal, TaurusBlockID.None));
                    blocks.Add(TaurusBlock.CreateBlock(TaurusBlockType.PhysicalEndOfFile, TaurusBlockStatus.Normal, TaurusBlockID.None));

                    // Each block gets its dump header line, then its normal header, then its dump
                    // values.
                    foreach (TaurusBlock block in blocks)
                    {
                        block.WriteDumpHeader(streamWriter);
                        block.WriteHeader(streamWriter);
                        block.WriteDumpValues(streamWriter);
                    }
                    streamWriter.Close();
                }

                Log.Information("TaurusDump: Output file created at {path}", path);
            } 
            catch (Exception ex)
            {
                Log.Error("TaurusDump: Exception: " + ex.Message);
                MessageBox.Show(
                        LocaleManager.GetUIString("DataImporterForm_Messages_FileOpenWriteError"),
                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error
                    );
            }

        }
        /// <summary>
        /// Import must run first, since it fills RequestedBlocks and puts the sender's name into
        /// the reply header. Import catches and reports its own later failures, so the reply is
        /// still exported after such a failure if request lines were read.
        /// </summary>
        public void Exchange(string input, string output, string error)
        {
            Import(input, error);
            if (hasRequestedBlocks)
            {
                Export(output, RequestedBlocks);
            }
        }
        #endregion

        #region IDataExchange Members
        /// <summary>
        /// On each get, takes the base dialog and sets its filter and title from the localized UI
        /// strings.
        /// </summary>
        public override OpenFileDialog FileDialog
        {
            get
            {
                OpenFileDialog fileDialog = base.FileDialog;
                fileDialog.Filter = LocaleManager.GetUIString("DataImporterForm_OpenFileDialog_Filter");
                fileDialog.Title = LocaleManager.GetUIString("DataImporterForm_OpenFileDialog_Title");

                return fileDialog;
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// The display name comes from the localized string table.
        /// </summary>
        public override string ToString()
        {
            return LocaleManager.GetUIString("TaurusDataExchange_Name");
        }

        #endregion
    }		
}
