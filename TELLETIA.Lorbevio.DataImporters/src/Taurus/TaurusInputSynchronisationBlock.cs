/*
 * Parses and applies one TAURUS synchronisation block that adds, removes or renumbers a cow in the
 * animal collection. BeginProcessInput must run first. It copies each element's payload into the
 * private fields below and rejects any element type it does not handle. It then checks that the
 * fields the chosen synchronisation type needs are present and all digits, and that a birth date
 * was given. ProcessInput then acts on those fields against the shared Animals collection, setting
 * Female to an existing cow it edits and NewFemale to any cow it creates. Failures are logged and
 * raised as TaurusInputException carrying the block payload.
 */
using System;
using System.Globalization;
using System.Linq;

using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.Synchronisation;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// TAURUS suncronisation block
    /// </summary>
    public class TaurusInputSynchronisationBlock : TaurusBlock
    {
        /// <summary>
        /// Synchronisation Type
        /// </summary>
        public TaurusSynchronisationType SynchronisationType { get; set; }

        /// <summary>
        /// The current Cow number
        /// </summary>
        string CowNumber = string.Empty;

        /// <summary>
        /// The current Electronic ID
        /// </summary>
        string ElectronicID = string.Empty;

        /// <summary>
        /// The new Cow number
        /// </summary>
        string NewCowNumber = string.Empty;

        /// <summary>
        /// The new Electronic ID
        /// </summary>
        string NewElectronicID = string.Empty;

        /// <summary>
        /// The Birth Date
        /// </summary>
        DateTime BirthDate = DateTime.MinValue;

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="animals">The Animal Collection</param>
        public TaurusInputSynchronisationBlock(AnimalCollection animals) : base()
        {
            // Every lookup and addition in ProcessInput goes through this collection, so the block
            // edits the caller's animals directly.
            this.Animals = animals;
        }

        /// <summary>
        /// The new Female
        /// </summary>
        public FemaleAnimal NewFemale { get; protected set; }

        /// <summary>
        /// Parse the block and complete predictions and recordings
        /// </summary>
        /// <returns>True if success</returns>
        public override bool BeginProcessInput()
        {
            // Reset the animal
            this.Female = null;

            // Parse the block
            foreach (TaurusElement element in this.Elements)
            {
                // Each element overwrites its field, so if an element type appears twice in a
                // block the last payload wins.
                switch (element.Type)
                {
                    case TaurusElementType.CodeSynchronization:
                        // The payload must parse as an integer and also name a defined
                        // TaurusSynchronisationType member; either failure is logged and thrown as
                        // IncorrectFormat.
                        int intSynchronisationValue;
                        if (!int.TryParse(element.Payload, out intSynchronisationValue))
                        {
                            Serilog.Log.Error("The CodeSynchronization value " + element.Payload + " could not be parsed");
                            throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                        }
                        else
                        {
                            // Enum.IsDefined matches exact member values, so an integer with no
                            // member is rejected here rather than cast to an undefined enum value.
                            if (!System.Enum.IsDefined(typeof(TaurusSynchronisationType), intSynchronisationValue))
                            {
                                Serilog.Log.Error("The CodeSynchronization value " + element.Payload + " was unknown");
                                throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                            }
                            this.SynchronisationType = (TaurusSynchronisationType)intSynchronisationValue;
                        }
                        break;
                    case TaurusElementType.CowNumber:
                        this.CowNumber = element.Payload;
                        break;
                    case TaurusElementType.ElectronicID:
                        // EIDs are left-padded with zeros to 16 characters, e.g. "12345" becomes
                        // "0000000000012345"; a longer payload is kept whole, since PadLeft never
                        // truncates.
                        this.ElectronicID = element.Payload.PadLeft(16, '0');
                        break;
                    case TaurusElementType.NewCowNumber:
                        this.NewCowNumber = element.Payload;
                        break;
                    case TaurusElementType.NewElectronicID:
                        this.NewElectronicID = element.Payload.PadLeft(16, '0');
                        break;
                    case TaurusElementType.DateOfBirth:
                        // The date must match yyyyMMdd exactly, e.g. "20190315", and is parsed
                        // straight into the BirthDate field.
                        if (!DateTime.TryParseExact(element.Payload, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out this.BirthDate))
                        {
                            Serilog.Log.Error("The DateOfBirth value " + element.Payload + " could not be parsed");
                            throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                        }
                        break;
                    // Any other element type, including the UnknownID type that
                    // TaurusUnknownElement reports, ends the block as IncorrectEventSequence.
                    default:
                        Serilog.Log.Error(string.Format("The TaurusElementType type ({0}) is not suported for Synchronisation blocks", element.Type));
                        throw new TaurusInputException(TaurusErrorType.IncorrectEventSequence, this.Payload);
                }
            }

            // Check we have found an event to parse
            if (this.SynchronisationType == TaurusSynchronisationType.None)
                throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);

            // Add and Change both need the new number and new EID; the empty checks work because
            // these fields start as string.Empty and are only set by their elements.
            if ((this.SynchronisationType == TaurusSynchronisationType.Add) ||
                (this.SynchronisationType == TaurusSynchronisationType.Change))
            {
                if ((this.NewCowNumber == string.Empty) || (this.NewElectronicID == string.Empty))
                    throw new TaurusInputException(TaurusErrorType.ValueMissing, this.Payload);

                // char.IsDigit rejects letters, spaces and signs, so "12A" or "-5" fails here.
                if (NewCowNumber.Any(x => !char.IsDigit(x)))
                {
                    Serilog.Log.Error("TaurusImport: NewCowNumber: " + NewCowNumber + " has non-numeric digits.");
                    throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                }

                if (NewElectronicID.Any(x => !char.IsDigit(x)))
                {
                    Serilog.Log.Error("TaurusImport: NewCowNumber: " + NewCowNumber + " EID: " + NewElectronicID + " has non-numeric digits.");
                    throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                }

            }

            // Remove and Change need the current number and EID, so a Change block must carry both
            // the old and the new pair.
            if ((this.SynchronisationType == TaurusSynchronisationType.Remove) ||
                (this.SynchronisationType == TaurusSynchronisationType.Change))
            {
                if ((this.CowNumber == string.Empty) || (this.ElectronicID == string.Empty))
                    throw new TaurusInputException(TaurusErrorType.ValueMissing, this.Payload);

                if (CowNumber.Any(x => !char.IsDigit(x)))
                {
                    Serilog.Log.Error("TaurusImport: CowNumber: " + CowNumber + " has non-numeric digits.");
                    throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                }

                if (ElectronicID.Any(x => !char.IsDigit(x)))
                {
                    Serilog.Log.Error("TaurusImport: CowNumber: " + CowNumber + " EID: " + ElectronicID + " has non-numeric digits.");
                    throw new TaurusInputException(TaurusErrorType.IncorrectFormat, this.Payload);
                }

            }

            // Every synchronisation type needs a birth date, Remove included; DateTime.MinValue
            // here means no DateOfBirth element was seen.
            if (this.BirthDate == DateTime.MinValue)
                throw new TaurusInputException(TaurusErrorType.ValueMissing, this.Payload);

            return true;
        }

        /// <summary>
        /// Process the input record
        /// </summary>
        /// <returns>True if success</returns>
        public override bool ProcessInput()
        {
            // Add, Delete or change the animal
            int index;
            switch (this.SynchronisationType)
            {
                // Add creates the cow only when the new number is not yet known. A duplicate is
                // logged, not thrown, so ProcessInput still returns true and NewFemale is not set.
                case TaurusSynchronisationType.Add:
                    // Find the new animal in the current list
                    index = this.Animals.IndexOf(this.NewCowNumber);
                    if (index == -1)
                    {
                        // Add the new animal
                        NewFemale = new FemaleAnimal(this.NewCowNumber)
                        {
                            TagCode = this.NewElectronicID,
                            BirthDate = this.BirthDate
                        };
                        this.Animals.Add(NewFemale);
                        Serilog.Log.Information("TaurusImport: Add: Animal: " + this.NewCowNumber + " created.");
                    }
                    else
                    {
                        Serilog.Log.Error("TaurusImport: Add: Animal: " + this.NewCowNumber + " already exists.");
                    }
                    break;
                // Remove logs an unknown number rather than throwing, and the block still counts
                // as processed.
                case TaurusSynchronisationType.Remove:
                    // Find the cow in the current list
                    index = this.Animals.IndexOf(this.CowNumber);
                    if (index != -1)
                    {
                        // The cow is only flagged as Deleted here; it stays in the collection.
                        this.Female = this.Animals[index] as FemaleAnimal;
                        this.Female.DataStatus = AnimalDataStatus.Deleted;
                        Serilog.Log.Information("TaurusImport: Remove: Animal: " + Female.BrandNumber + " marked for deletion.");
                    }
                    else
                    {
                        Serilog.Log.Error("TaurusImport: Remove: Animal: " + this.CowNumber + " not found.");
                    }
                    break;
                // A Change with a different number retires the old cow and adds a copy under the
                // new number. A Change with the same number updates the existing cow's EID and
                // birth date in place.
                case TaurusSynchronisationType.Change:
                    if (CowNumber != NewCowNumber)
                    {
                        // Look for the new Cow, it should not be present
                        index = this.Animals.IndexOf(this.NewCowNumber);
                        // The new number must be free. This is checked before the old cow is
                        // touched, so a colliding rename leaves the collection unchanged.
                        if (index != -1)
                        {
                            Serilog.Log.Error("TaurusImport: Animal: " + this.NewCowNumber + " is known, Synchronisation Change is not possible.");
                            throw new TaurusInputException(TaurusErrorType.GeneralError, this.Payload);
                        }

                        // Find the cow in the current list
                        index = this.Animals.IndexOf(this.CowNumber);
                        if (index != -1)
                        {
                            // Delete the old animal
                            this.Female = this.Animals[index] as FemaleAnimal;
                            // The edits are made between DisableChanges and EnableChanges, and
                            // OnChanged is then raised once, explicitly, for the whole set.
                            this.Female.DisableChanges();
                            // Sixteen zeros is the tag the Felixcan importer's FindMother treats
                            // as no tag, so the retired cow no longer carries the EID the copy
                            // receives.
                            this.Female.TagCode = "0000000000000000";
                            this.Female.DataStatus = AnimalDataStatus.Deleted;
                            this.Female.EnableChanges();
                            this.Female.OnChanged("ProcessInput");
                            Serilog.Log.Information("TaurusImport: Change: Animal: " + this.CowNumber + " marked for deletion.");
                        }
                        else
                        {
                            Serilog.Log.Error("TaurusImport: Animal: " + this.CowNumber + " is unknown, Synchronisation Change is not possible.");
                            throw new TaurusInputException(TaurusErrorType.GeneralError, this.Payload);
                        }

                        // Add the new animal
                        this.NewFemale = (FemaleAnimal)this.Female.Clone();
                        this.NewFemale.BrandNumber = this.NewCowNumber;
                        this.NewFemale.TagCode = NewElectronicID;
                        // The copy takes the old cow's place on the farm, not its deletion.
                        this.NewFemale.DataStatus = AnimalDataStatus.Current;
                        this.Animals.Add(NewFemale);
                        Serilog.Log.Information("TaurusImport: Change: Animal: " + this.NewCowNumber + " created from copy of " + CowNumber + ".");
                    }
                    else
                    {
                        // Find the cow in the current list
                        index = this.Animals.IndexOf(this.CowNumber);
                        // When the number is unchanged the cow must already exist; an unknown
                        // number is a GeneralError.
                        if (index == -1)
                        {
                            Serilog.Log.Error("TaurusImport: Animal: " + this.CowNumber + " is unknown, Synchronisation Change is not possible.");
                            throw new TaurusInputException(TaurusErrorType.GeneralError, this.Payload);
                        }
                        this.Female = this.Animals[index] as FemaleAnimal;

                        // A cow already marked Deleted, for example by an earlier Remove or
                        // renumbering Change, is skipped with a warning. This is the only path on
                        // which ProcessInput returns false.
                        if (this.Female.DataStatus == AnimalDataStatus.Deleted)
                        {
                            Serilog.Log.Warning("TaurusImport: Animal: " + this.Female.BrandNumber + " previously marked for deletion and is still pending, ignoring animal.");
                            return false;
                        }

                        // Change the animal, it exists and has not been changed by TAURUS already
                        Serilog.Log.Information("TaurusImport: Animal: " + this.Female.BrandNumber + " import.");

                        // The same DisableChanges, EnableChanges and OnChanged bracketing as in
                        // the renumbering branch applies to this in-place update.
                        this.Female.DisableChanges();
                        // With the number unchanged, the new EID and the birth date are written.
                        this.Female.TagCode = NewElectronicID;
                        this.Female.BirthDate = BirthDate;
                        this.Female.EnableChanges();
                        this.Female.OnChanged("ProcessInput");
                        break;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Close the animal update
        /// </summary>
        /// <returns>True if sucess</returns>
        public override bool EndProcessInput()
        {
            if (this.Female != null)
            {
                // Make changes
                switch (this.SynchronisationType)
                {
                    case TaurusSynchronisationType.Remove:
                        break;
                    case TaurusSynchronisationType.Add:
                        break;
                    case TaurusSynchronisationType.Change:
                        break;
                    default:
                        break;
                }
            }
            return true;
        }
    }
}
