/*
 * Holds one shared, process-wide set of farm and milking settings and saves and loads it through
 * the ISerializable pattern. A nested class's static constructor creates a default object the
 * first time its fields are touched. Instance returns that object, and ReplaceInstance swaps in
 * another. GetObjectData writes each field under a string key, and the private deserializing
 * constructor reads the keys back. It takes a legacy path when iDeviationPercentage is missing;
 * otherwise it reads field groups in order, and a failed read leaves the rest of that group at
 * initializer values. The first object deserialized while the lock flag is false becomes the
 * shared instance, while Merge copies values into an existing object instead.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Settings
{
	/// <summary>
	/// A new setting needs matching changes in GetObjectData, the deserializing constructor and
	/// Merge; if one is missed, the value is silently lost on save, load or copy.
	/// </summary>
	[Serializable]
	public class MicroSettings : ISerializable
	 {
		#region Create, Destroy and Create Helpers

		/// <summary>
		/// Holds the shared object and its lock flag. The explicit static constructor runs once, on
		/// the first touch of either field, whether that comes from Instance, ReplaceInstance or
		/// the deserializing constructor.
		/// </summary>
		private class NestedMicroSettings
		{
			static NestedMicroSettings()
			{
				// This default is what Instance returns until ReplaceInstance or a first
				// deserialization replaces it.
				instance = new MicroSettings();
				// Starts unlocked so that the first deserialized settings object can take over the
				// shared slot.
				locked = false;
			}

			public NestedMicroSettings(){}

			
			// Our instance of the class
			internal static MicroSettings instance;

			// Our instance has been locked
			internal static bool locked;
		}

		/// <summary>
		/// Returns whatever object is in the shared slot at the time of the call. A caller that
		/// keeps the reference will not see a later ReplaceInstance or first deserialization, but
		/// will see a Merge into that same object.
		/// </summary>
		public static MicroSettings Instance
		{
			get
			{
				return NestedMicroSettings.instance;
			}
		}


		/// <summary>
		/// Swaps the shared reference without touching the lock flag, so if nothing has been
		/// deserialized yet, the next deserialization still replaces m. A null m is stored as
		/// given, and Instance then returns null.
		/// </summary>
		public static void ReplaceInstance( MicroSettings m )
		{
			NestedMicroSettings.instance = m;
		}


		#endregion
		
		#region Serialization

		/// <summary>
		/// Writes every field. Key names must match the strings read in the deserializing
		/// constructor.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Order here does not affect loading, because the deserializing constructor looks up
			// each value by its key name.
			info.AddValue("iActivation", iActivation);
			info.AddValue("iDeviationPercentage", iDeviationPercentage);
			info.AddValue("iFarmer", iFarmer);
			// Passing the type records it with the value, so the matching GetValue call can return
			// a TimeSpan; the enum fields below are written the same way.
			info.AddValue("iMinimumTimeBetweenMilkings", iMinimumTimeBetweenMilkings, typeof(TimeSpan));
			info.AddValue("iNumberOfStalls", iNumberOfStalls);
			info.AddValue("iSerialNumber", iSerialNumber);
			info.AddValue("iFeedPerUnit", iFeedPerUnit);
			info.AddValue("iEnableFeeding", iEnableFeeding);
			info.AddValue("iMilkYieldSource", iMilkYieldSource, typeof(FeedToYieldSource));
			info.AddValue("iAverageMilkYieldSourceNumberOfDaysToAverage", iAverageMilkYieldSourceNumberOfDaysToAverage);
			info.AddValue("iAverageMilkYieldSourceIgnoreIncompleteDays", iAverageMilkYieldSourceIgnoreIncompleteDays);
			info.AddValue("iFeedForDryCows", iFeedForDryCows);
			info.AddValue("iEnableSteamingUp", iEnableSteamingUp);
			info.AddValue("iEnableLeadFeeding", iEnableLeadFeeding);
			info.AddValue("iDryingOff", iDryingOff);
			info.AddValue("iDryingOffReductionValue", iDryingOffReductionValue);
			info.AddValue("iOutOfParlourUneatenFeedNumberOfDaysToAverage", iOutOfParlourUneatenFeedNumberOfDaysToAverage);
			info.AddValue("iOutOfParlourUneatenFeedWarningLevel", iOutOfParlourUneatenFeedWarningLevel);
			info.AddValue("iOutOfParlourSystemType", iOutOfParlourSystemType, typeof(OutOfParlourSystemTypes));
			info.AddValue("iOutOfParlourHighVisitWarningLevel", iOutOfParlourHighVisitWarningLevel);
			info.AddValue("iDailyMilkPickup", iDailyMilkPickup, typeof(DailyMilkPickupTimes));
			info.AddValue("iSystemAnimalType", iSystemAnimalType, typeof(AnimalType));
			info.AddValue("iOutOfParlourEnableUneatenFeedCarryOver", iOutOfParlourEnableUneatenFeedCarryOver);
			info.AddValue("iOutOfParlourEnableUneatenFeedMaximumCarryOver", iOutOfParlourEnableUneatenFeedMaximumCarryOver);
			info.AddValue("iForceTimeStampsOnDownloadFromMicroMarque3s", iForceTimeStampsOnDownloadFromMicroMarque3s);
			info.AddValue("iMorningMilkingStartTime", iMorningMilkingStartTime);
			info.AddValue("iMiddayMilkingStartTime", iMiddayMilkingStartTime);
			// The evening start time is stored under the key iAfternoonMilkingStartTime, and the
			// constructor reads that same key. Renaming only one side makes that read throw, and
			// the evening time and every later field in that try block fall back to their
			// initializers.
			info.AddValue("iAfternoonMilkingStartTime", iEveningMilkingStartTime);
			info.AddValue("iLactationTotalForXDaysNumberOfDays", iLactationTotalForXDaysNumberOfDays);
			info.AddValue("iForceEnglishUserInterface", iForceEnglishUserInterface);
			info.AddValue("iMicroMarque3sSendNextInHeatDays", iMicroMarque3sSendNextInHeatDays);
			info.AddValue("iSlowMilkersACRSetting", iSlowMilkersACRSetting);
			info.AddValue("iSlowMilkersACRHoldOffSetting", iSlowMilkersACRHoldOffSetting);
			info.AddValue("iOutOfParlourNumberOfStalls", iOutOfParlourNumberOfStalls);
		}

		/// <summary>
		/// Field initializers have already run when this body starts. Any key that cannot be read
		/// therefore leaves its field at the initializer value, including the initializer strings
		/// for iFarmer and iActivation, not the ones the public constructor sets.
		/// </summary>
		private MicroSettings(
			SerializationInfo info,
			StreamingContext context
			)
		{
			#region Added recently (2006/07/08)

			// A missing iDeviationPercentage key marks a file in the older layout, whose keys lack
			// the i prefix; such files keep the default deviation of 20.
			try
			{
				iDeviationPercentage = info.GetInt32("iDeviationPercentage");
			}
			catch (SerializationException)
			{
				// Reads stop at the first failure, and any exception is swallowed. iEnableFeeding
				// therefore becomes true only when all five legacy keys were read.
				try
				{
					iFeedForDryCows       = info.GetSingle("FeedforDRYCows");
					iFeedPerUnit          = info.GetSingle("FeedPerUnit");
					// Any legacy value other than 0 maps to Average, so a legacy file never yields
					// Predicted or Newest.
					iMilkYieldSource      = info.GetInt16("MilkYieldSource") == 0 ? FeedToYieldSource.Current : FeedToYieldSource.Average;
					iFarmer               = info.GetString("Farmer");
					iActivation           = info.GetString("Activation");

					// All Settings file created prior to this release would have enabled feeding
					// as feeding was an option
					iEnableFeeding = true;
				}
				catch
				{
				}

				// A legacy object also claims the shared slot if no object has claimed it yet. It
				// then returns, so none of the newer keys are attempted.
				if ( !NestedMicroSettings.locked )
				{
					NestedMicroSettings.locked = true;
					NestedMicroSettings.instance = this;
				}

				return;
			}

			// Reads in order and stops at the first missing or mismatched key; the catch-all
			// leaves that field and every later one at initializer values. For example, a file
			// lacking iLactationTotalForXDaysNumberOfDays keeps 30 there, false for
			// iForceEnglishUserInterface and true for iMicroMarque3sSendNextInHeatDays, though the
			// evening time before it loaded.
			try
			{
				iFeedPerUnit                                  = info.GetSingle( "iFeedPerUnit" );
				iEnableFeeding                                = info.GetBoolean( "iEnableFeeding" );
				iMilkYieldSource                              = (FeedToYieldSource)info.GetValue( "iMilkYieldSource", typeof(FeedToYieldSource) );
				iAverageMilkYieldSourceNumberOfDaysToAverage  = info.GetInt32( "iAverageMilkYieldSourceNumberOfDaysToAverage" );
				iAverageMilkYieldSourceIgnoreIncompleteDays   = info.GetBoolean( "iAverageMilkYieldSourceIgnoreIncompleteDays" );
				iFeedForDryCows                               = info.GetSingle( "iFeedForDryCows" );
				iEnableSteamingUp                             = info.GetBoolean( "iEnableSteamingUp" );
				iEnableLeadFeeding                            = info.GetBoolean( "iEnableLeadFeeding" );
				iDryingOff                                    = (DryingOffSettings)info.GetValue( "iDryingOff", typeof(DryingOffSettings) );
				iDryingOffReductionValue                      = info.GetDouble( "iDryingOffReductionValue" );
				iOutOfParlourUneatenFeedNumberOfDaysToAverage = info.GetInt32( "iOutOfParlourUneatenFeedNumberOfDaysToAverage" );
				iOutOfParlourUneatenFeedWarningLevel          = info.GetSingle( "iOutOfParlourUneatenFeedWarningLevel" );
				iOutOfParlourSystemType                       = (OutOfParlourSystemTypes)info.GetValue( "iOutOfParlourSystemType", typeof(OutOfParlourSystemTypes) );
				iOutOfParlourHighVisitWarningLevel            = info.GetInt32( "iOutOfParlourHighVisitWarningLevel" );
				iDailyMilkPickup                              = (DailyMilkPickupTimes)info.GetValue( "iDailyMilkPickup", typeof(DailyMilkPickupTimes) );
				iSystemAnimalType                             = (AnimalType)info.GetValue( "iSystemAnimalType", typeof(AnimalType) );
				iOutOfParlourEnableUneatenFeedCarryOver       = info.GetBoolean( "iOutOfParlourEnableUneatenFeedCarryOver" );
				iOutOfParlourEnableUneatenFeedMaximumCarryOver = info.GetSingle( "iOutOfParlourEnableUneatenFeedMaximumCarryOver" );
				iForceTimeStampsOnDownloadFromMicroMarque3s   = info.GetBoolean( "iForceTimeStampsOnDownloadFromMicroMarque3s" );
				iMorningMilkingStartTime                      = (TimeSpan)info.GetValue( "iMorningMilkingStartTime", typeof(TimeSpan) );
				iMiddayMilkingStartTime                       = (TimeSpan)info.GetValue( "iMiddayMilkingStartTime", typeof(TimeSpan) );
				iEveningMilkingStartTime                      = (TimeSpan)info.GetValue( "iAfternoonMilkingStartTime", typeof(TimeSpan) );
				iLactationTotalForXDaysNumberOfDays           = info.GetInt32( "iLactationTotalForXDaysNumberOfDays" );
				iForceEnglishUserInterface                    = info.GetBoolean( "iForceEnglishUserInterface" );
				iMicroMarque3sSendNextInHeatDays			  = info.GetBoolean( "iMicroMarque3sSendNextInHeatDays" );
			}
			catch
			{
			}

			#endregion

			#region Added prior

			// Only SerializationException is caught here, so any other read failure, such as a
			// value that cannot be converted to the requested type, propagates out of the
			// constructor.
			try
			{
				iMinimumTimeBetweenMilkings = (TimeSpan)info.GetValue("iMinimumTimeBetweenMilkings", typeof(TimeSpan));
				iNumberOfStalls = info.GetInt32("iNumberOfStalls");
				iSerialNumber = info.GetString("iSerialNumber");
				iFarmer = info.GetString("iFarmer");
				iActivation = info.GetString("iActivation");
			}
			catch (SerializationException)
			{
			}

			#endregion

			#region Added recently (2012/08/09)

			try
			{
				// If the first key loads but the hold-off key is missing, only the hold-off keeps
				// its default of 240; if the first key is missing, both stay at 240.
				iSlowMilkersACRSetting = info.GetUInt16("iSlowMilkersACRSetting");
				iSlowMilkersACRHoldOffSetting = info.GetUInt16("iSlowMilkersACRHoldOffSetting");
			}
			catch (SerializationException)
			{
				// No previous SlowMilker information defined so use default
			}

			#endregion

			try
			{
				// Kept in its own try so that a missing stall count does not discard the values
				// read above it.
				iOutOfParlourNumberOfStalls = info.GetInt32("iOutOfParlourNumberOfStalls");
			}
			catch (SerializationException)
			{
				// Files saved before the stall count was stored keep the default of 4
			}

			// Only the first deserialized object, from either layout, becomes the shared instance;
			// later ones reach their caller but leave Instance unchanged. Reading locked here also
			// runs the nested static constructor if nothing has touched it yet.
			if ( !NestedMicroSettings.locked )
			{
				NestedMicroSettings.locked = true;
				NestedMicroSettings.instance = this;
			}
		}

		#endregion

		#region Enums

		/// <summary>
		/// Members take the implicit values 0 upward, so inserting or reordering members changes
		/// the number behind each name wherever a value is kept as a number.
		/// </summary>
		public enum AnimalType : int
		{
			Cows,
			Sheep,
			Goats,
			Buffalo
		};

		public enum DailyMilkPickupTimes : int
		{
			Morning,
			Afternoon,
			Evening,
			Midnight
		};

		public enum DryingOffSettings : int
		{
			Disabled,
			DecreaseOverWholePeriod,
			DecreaseByValuePerDay,
			UseCurrentRation
		};

		/// <summary>
		/// Average, value 1, is the field default; Current, value 0, is what a legacy 0 maps to.
		/// </summary>
		public enum FeedToYieldSource : int
		{
			Current,
			Average,
			Predicted,
			Newest
		};

		public enum OutOfParlourSystemTypes : int
		{
			FeederAOnly,
			FeederAandFeederB
		};

		#endregion

		#region Variables ...

		/// <summary>
		/// These initializers are also the fallback for any key a saved file lacks, because the
		/// deserializing constructor leaves unread fields untouched.
		/// </summary>
		private AnimalType   iSystemAnimalType = AnimalType.Cows;

		/// <summary>
		/// The public constructor overwrites these two values, and reading iFarmer and iActivation
		/// replaces them too; they last only on a deserialized object whose file lacks those keys.
		/// </summary>
		private string   iFarmer                        = "TELLETIA";
		private string   iActivation                    = "000-00000";
		private string   iSerialNumber                  = "0000";
		private ushort   iSlowMilkersACRSetting         = 240;
		private ushort   iSlowMilkersACRHoldOffSetting  = 240;
		private int      iNumberOfStalls                = 1;

		private int   iDeviationPercentage       = 20;
		private float iFeedPerUnit               = 0.50f;
		private bool  iEnableSteamingUp          = false;
		private bool  iEnableLeadFeeding         = false;

		private DryingOffSettings iDryingOff           = DryingOffSettings.Disabled;

		private double iDryingOffReductionValue      = 0.1;
		/// <summary>
		/// These start at 0 and false; the legacy loader sets feeding to true only when all five
		/// legacy reads succeed.
		/// </summary>
		private float  iFeedForDryCows;
		private bool   iEnableFeeding;
		private FeedToYieldSource iMilkYieldSource   = FeedToYieldSource.Average;
	    private bool              iAverageMilkYieldSourceIgnoreIncompleteDays  = true;
		private int            iAverageMilkYieldSourceNumberOfDaysToAverage   = 7;
		private int            iLactationTotalForXDaysNumberOfDays            = 30;

		/// <summary>
		/// The five-argument form takes days, hours, minutes, seconds and milliseconds, so this is
		/// 0 days and 4 hours, a gap of 04:00:00.
		/// </summary>
		private TimeSpan iMinimumTimeBetweenMilkings = new TimeSpan(0,4,0,0,0);

		private DailyMilkPickupTimes iDailyMilkPickup   = DailyMilkPickupTimes.Evening;

		private bool iForceTimeStampsOnDownloadFromMicroMarque3s;

		/// <summary>
		/// The three-argument form takes hours, minutes and seconds, giving start times of 05:00,
		/// 10:00 and 15:00.
		/// </summary>
		private TimeSpan iMorningMilkingStartTime = new TimeSpan( 5, 0, 0 );
		private TimeSpan iMiddayMilkingStartTime  = new TimeSpan(10, 0, 0);
		private TimeSpan iEveningMilkingStartTime = new TimeSpan(15, 0, 0);

		/// <summary>
		/// Has no initializer, so it starts at FeederAOnly, the enum's zero member.
		/// </summary>
		private OutOfParlourSystemTypes iOutOfParlourSystemType;

		private int iOutOfParlourNumberOfStalls   = 4;

		private int   iOutOfParlourUneatenFeedNumberOfDaysToAverage = 3;
		private float iOutOfParlourUneatenFeedWarningLevel          = 3.0f;

		private int   iOutOfParlourHighVisitWarningLevel            = 30;

		private bool  iOutOfParlourEnableUneatenFeedCarryOver;
		private float iOutOfParlourEnableUneatenFeedMaximumCarryOver   = 5.0f;

		private bool iMicroMarque3sSendNextInHeatDays = true;

		private bool iForceEnglishUserInterface;

		#endregion

		// Create Default Settings
		public MicroSettings()
		{
			// Overrides the field initializers for these two fields, so a new object and a
			// deserialized one that lacked these keys hold different farmer and activation
			// strings.
			iActivation = "0000-0000-0000-0000-0000";
			iFarmer = "Unknown Farmer";
		}

		#region Properties ...

		/// <summary>
		/// The properties below pass values straight through with no validation, so any value,
		/// including a null string or a negative count, is stored as given.
		/// </summary>
		public AnimalType SystemAnimalType
		{
			get { return (iSystemAnimalType);  }
			set { iSystemAnimalType = value;   }
		}


		public string Farmer
		{
			get { return (iFarmer);  }
			set { iFarmer = value;   }
		}


		public string Activation
		{
			get { return (iActivation); }
			set { iActivation = value; }
		}


		public string SerialNumber
		{
			get { return (iSerialNumber);  }
			set { iSerialNumber = value;   }
		}


		public ushort SlowMilkersACRSetting
		{
			get { return (iSlowMilkersACRSetting);  }
			set { iSlowMilkersACRSetting = value;   }
		}


		public ushort SlowMilkersACRHoldOffSetting
		{
			get { return (iSlowMilkersACRHoldOffSetting);  }
			set { iSlowMilkersACRHoldOffSetting = value;   }
		}


		public int NumberOfStalls
		{
			get { return (iNumberOfStalls); }
			set { iNumberOfStalls = value; }
		}


		public int DeviationPercentage
		{
			get { return (iDeviationPercentage); }
			set { iDeviationPercentage = value; }
		}


		/// <summary>
		/// Still written by GetObjectData and copied by Merge, so the value survives a save and
		/// load even though code using the property gets a compiler warning.
		/// </summary>
		[Obsolete]
		public float FeedPerUnit
		{
			get { return (iFeedPerUnit); }
			set { iFeedPerUnit = value; }
		}


		public bool EnableSteamingUp
		{
			get { return (iEnableSteamingUp); }
			set { iEnableSteamingUp = value; }
		}


		public bool EnableLeadFeeding
		{
			get { return (iEnableLeadFeeding); }
			set { iEnableLeadFeeding = value; }
		}


		public DryingOffSettings DryingOff
		{
			get { return (iDryingOff); }
			set { iDryingOff = value; }
		}


		public double DryingOffReductionValue
		{
			get { return (iDryingOffReductionValue); }
			set { iDryingOffReductionValue = value; }
		}


		public float FeedForDryCows
		{
			get { return (iFeedForDryCows); }
			set { iFeedForDryCows = value; }
		}


		public bool EnableFeeding
		{
			get { return (iEnableFeeding); }
			set { iEnableFeeding = value; }
		}


		public FeedToYieldSource MilkYieldSource
		{
			get { return (iMilkYieldSource); }
			set { iMilkYieldSource = value; }
		}


		public bool AverageMilkYieldSourceIgnoreIncompleteDays
		{
			get { return (iAverageMilkYieldSourceIgnoreIncompleteDays); }
			set { iAverageMilkYieldSourceIgnoreIncompleteDays = value; }
		}


		public int AverageMilkYieldSourceNumberOfDaysToAverage
		{
			get { return (iAverageMilkYieldSourceNumberOfDaysToAverage); }
			set { iAverageMilkYieldSourceNumberOfDaysToAverage = value; }
		}


		public int LactationTotalForXDaysNumberOfDays
		{
			get { return (iLactationTotalForXDaysNumberOfDays); }
			set { iLactationTotalForXDaysNumberOfDays = value; }
		}


		public TimeSpan MinimumTimeBetweenMilkings
		{
			get { return (iMinimumTimeBetweenMilkings); }
			set { iMinimumTimeBetweenMilkings = value; }
		}


		public DailyMilkPickupTimes DailyMilkPickup
		{
			get
			{
				return (iDailyMilkPickup);
			}
			set
			{
				iDailyMilkPickup = value;
			}
		}


		public bool ForceTimeStampsOnDownloadFromMicroMarque3s
		{
			get
			{
				return (iForceTimeStampsOnDownloadFromMicroMarque3s);
			}
			set
			{
				iForceTimeStampsOnDownloadFromMicroMarque3s = value;
			}
		}


		public TimeSpan MorningMilkingStartTime
		{
			get
			{
				return (iMorningMilkingStartTime);
			}
			set
			{
				iMorningMilkingStartTime = value;
			}
		}


		public TimeSpan MiddayMilkingStartTime
		{
			get
			{
				return (iMiddayMilkingStartTime);
			}
			set
			{
				iMiddayMilkingStartTime = value;
			}
		}


		public TimeSpan EveningMilkingStartTime
		{
			get
			{
				return (iEveningMilkingStartTime);
			}
			set
			{
				iEveningMilkingStartTime = value;
			}
		}


		public OutOfParlourSystemTypes OutOfParlourSystemType
		{
			get
			{
				return (iOutOfParlourSystemType);
			}
			set
			{
				iOutOfParlourSystemType = value;
			}
		}


		public int OutOfParlourNumberOfStalls
		{
			get
			{
				return (iOutOfParlourNumberOfStalls);
			}
			set
			{
				iOutOfParlourNumberOfStalls = value;
			}
		}


		public int OutOfParlourUneatenFeedNumberOfDaysToAverage
		{
			get
			{
				return (iOutOfParlourUneatenFeedNumberOfDaysToAverage);
			}
			set
			{
				iOutOfParlourUneatenFeedNumberOfDaysToAverage = value;
			}
		}


		public float OutOfParlourUneatenFeedWarningLevel
		{
			get
			{
				return (iOutOfParlourUneatenFeedWarningLevel);
			}
			set
			{
				iOutOfParlourUneatenFeedWarningLevel = value;
			}
		}


		public int OutOfParlourHighVisitWarningLevel
		{
			get
			{
				return (iOutOfParlourHighVisitWarningLevel);
			}
			set
			{
				iOutOfParlourHighVisitWarningLevel = value;
			}
		}


		public bool OutOfParlourEnableUneatenFeedCarryOver
		{
			get
			{
				return (iOutOfParlourEnableUneatenFeedCarryOver);
			}
			set
			{
				iOutOfParlourEnableUneatenFeedCarryOver = value;
			}
		}


		public float OutOfParlourEnableUneatenFeedMaximumCarryOver
		{
			get
			{
				return (iOutOfParlourEnableUneatenFeedMaximumCarryOver);
			}
			set
			{
				iOutOfParlourEnableUneatenFeedMaximumCarryOver = value;
			}
		}


		public bool MicroMarque3sSendNextInHeatDays
		{
			get
			{
				return (iMicroMarque3sSendNextInHeatDays);
			}
			set
			{
				iMicroMarque3sSendNextInHeatDays = value;
			}
		}

		public bool ForceEnglishUserInterface
		{
			get
			{
				return (iForceEnglishUserInterface);
			}
			set
			{
				iForceEnglishUserInterface = value;
			}
		}


		#endregion

		/// <summary>
		/// Copies every saved setting from mx into this object, so callers holding a reference to
		/// it see the new values. A null mx throws on the first read.
		/// </summary>
		public void Merge( MicroSettings mx )
		{
			// Assigns field by field rather than swapping a reference, so merging into Instance
			// updates the shared object in place; the lock flag and the shared slot stay
			// unchanged.
			iActivation                                       = mx.Activation;
			iDeviationPercentage                              = mx.DeviationPercentage;
			iFarmer                                           = mx.Farmer;
			iMinimumTimeBetweenMilkings                       = mx.MinimumTimeBetweenMilkings;
			iNumberOfStalls                                   = mx.NumberOfStalls;
			iSerialNumber                                     = mx.SerialNumber;
			// Reads the obsolete property so that this value is carried across like the rest.
			iFeedPerUnit                                      = mx.FeedPerUnit;
			iEnableFeeding                                    = mx.EnableFeeding;
			iMilkYieldSource                                  = mx.MilkYieldSource;
			iAverageMilkYieldSourceNumberOfDaysToAverage      = mx.AverageMilkYieldSourceNumberOfDaysToAverage;
			iAverageMilkYieldSourceIgnoreIncompleteDays       = mx.AverageMilkYieldSourceIgnoreIncompleteDays;
			iFeedForDryCows                                   = mx.FeedForDryCows;
			iEnableSteamingUp                                 = mx.EnableSteamingUp;
			iEnableLeadFeeding                                = mx.EnableLeadFeeding;
			iDryingOff                                        = mx.DryingOff;
			iDryingOffReductionValue                          = mx.DryingOffReductionValue;
			iOutOfParlourUneatenFeedNumberOfDaysToAverage     = mx.OutOfParlourUneatenFeedNumberOfDaysToAverage;
			iOutOfParlourUneatenFeedWarningLevel              = mx.OutOfParlourUneatenFeedWarningLevel;
			iOutOfParlourSystemType                           = mx.OutOfParlourSystemType;
			iOutOfParlourHighVisitWarningLevel                = mx.OutOfParlourHighVisitWarningLevel;
			iDailyMilkPickup                                  = mx.DailyMilkPickup;
			iSystemAnimalType                                 = mx.SystemAnimalType;
			iOutOfParlourEnableUneatenFeedCarryOver           = mx.OutOfParlourEnableUneatenFeedCarryOver;
			iOutOfParlourEnableUneatenFeedMaximumCarryOver    = mx.OutOfParlourEnableUneatenFeedMaximumCarryOver;
			iForceTimeStampsOnDownloadFromMicroMarque3s       = mx.ForceTimeStampsOnDownloadFromMicroMarque3s;
			iMorningMilkingStartTime                          = mx.MorningMilkingStartTime;
			iMiddayMilkingStartTime                           = mx.MiddayMilkingStartTime;
			iEveningMilkingStartTime                          = mx.EveningMilkingStartTime;
			iLactationTotalForXDaysNumberOfDays               = mx.LactationTotalForXDaysNumberOfDays;
			iForceEnglishUserInterface                        = mx.ForceEnglishUserInterface;
			iMicroMarque3sSendNextInHeatDays				  = mx.MicroMarque3sSendNextInHeatDays;
			iSlowMilkersACRSetting							  = mx.SlowMilkersACRSetting;
			iSlowMilkersACRHoldOffSetting					  = mx.SlowMilkersACRHoldOffSetting;
			// Keep this list in step with GetObjectData, so that a merged object saves the same
			// values that mx would.
			iOutOfParlourNumberOfStalls                       = mx.OutOfParlourNumberOfStalls;
		}
	} // Settings
}
