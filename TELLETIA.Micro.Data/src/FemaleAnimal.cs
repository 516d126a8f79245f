/*
 * Holds the breeding-calendar and milking state of a female animal on top of the shared Animal
 * data, and keeps it in step with the animal's history collection. SetStatus is the hub: each
 * status change stamps the relevant date and derives the later calendar dates (next heat,
 * predicted calving, drying off, dry, steaming up) from AnimalCalendarSettings, and can add a
 * status-change history event. Read-only properties then compare those stored dates with
 * DateTime.Now to report what is due. Clone, Replace and Merge copy or combine state between
 * instances. GetObjectData writes the fields under fixed key names, and the private
 * deserialization constructor reads them back, also accepting two older layouts.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.Serialization.Formatters.Binary;
using TELLETIA.Micro.Data.AnimalHistory;
using TELLETIA.Micro.Data.MK3SLINK;
using TELLETIA.Micro.Settings;

namespace TELLETIA.Micro.Data
{
    [Serializable]
	public class FemaleAnimal : Animal, ISerializable
	{
        #region Fields
        /// <summary>
        /// Calendar fields: DateTime.MinValue means the date has not been set, and several "due"
        /// properties below treat it as a date already passed.
        /// </summary>
        private int iCurrentHeatCycleNumber = 0;
        private DateTime iInCalendarStatusDate = DateTime.MinValue;
        private DateTime iCurrentHeatCycle = DateTime.MinValue;
        private DateTime iPreviousHeatCycle = DateTime.MinValue;
        private bool iSlowMilkerFlag = false;
        /// <summary>
        /// Per-quarter udder flags; the ThreeQuarterCow and Mastitis properties report true when
        /// any one of the four corresponding flags is true.
        /// </summary>
        private WarningFlag iTestMilk = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iThreeQuarterCowFrontLeft = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iThreeQuarterCowFrontRight = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iThreeQuarterCowBackLeft = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iThreeQuarterCowBackRight = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iMastitisFrontLeft = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iMastitisFrontRight = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iMastitisBackLeft = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iMastitisBackRight = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iHighCellCount = new WarningFlag(Flag.PersistentFalse);
        /// <summary>
        /// Derived dates, written mainly by SetStatus from the service or calving date plus
        /// AnimalCalendarSettings offsets.
        /// </summary>
        private DateTime iNextHeatCycle = DateTime.MinValue;
        private DateTime iPredictedNextCalvingDate = DateTime.MinValue;
        private DateTime iPreviousCalvingDate = DateTime.MinValue;
        private DateTime iCalvingDate = DateTime.MinValue;
        private DateTime iServedDate = DateTime.MinValue;
        private DateTime iDryingOffDate = DateTime.MinValue;
        private DateTime iDryDate = DateTime.MinValue;
        private DateTime iSteamingUpDate = DateTime.MinValue;
        private int iNumberOfPregnancies = 0;
        private int iLactationNumber = 0;
        /// <summary>
        /// Current calendar status; change it through SetStatus so the derived dates and the
        /// history event stay consistent.
        /// </summary>
        private CalendarStatus iStatus = CalendarStatus.Unknown;
        private WarningFlag iArtificialInseminationFlag = new WarningFlag();
        private WarningFlag iBullingFlag = new WarningFlag();
        /// <summary>
        /// Feed, calf-feeder and milk-recording objects are created here, and the constructors and
        /// deserialization set the recording's owner back to this animal.
        /// </summary>
        private OutOfParlour iOutOfParlourFeed = new OutOfParlour();
        private CalfFeeder iCalfFeederInfo = new CalfFeeder();
        private MilkRecording iMilkRecordings = new MilkRecording();
        /// <summary>
        /// Running count of services, incremented by SetStatus on each new service date.
        /// </summary>
        private int iServed = 0;
        private WarningFlag iHoldMilk = new WarningFlag(Flag.PersistentFalse);
        private WarningFlag iColostrumFlag = new WarningFlag();
        private bool iManualMilkerFlag = false;
        private bool iDumpMilkFlag = false;
        #endregion

        [UserEditable("CowData_InCalendarStatusDate", true)]
        public DateTime InCalendarStatusDate { get { return iInCalendarStatusDate; } set { iInCalendarStatusDate = value; OnChanged("InCalendarStatusDate"); } }

        [UserEditable("CowData_CurrentHeatCycleNumber", true)]
        public int CurrentHeatCycleNumber { get { return iCurrentHeatCycleNumber; } set { iCurrentHeatCycleNumber = value; OnChanged("CurrentHeatCycleNumber"); } }

        /// <summary>
        /// Changing the current heat date moves the old value into PreviousHeatCycle first, so
        /// InHeatInterval stays meaningful; setting the same date does nothing and raises no change
        /// notification.
        /// </summary>
        [UserEditable("CowData_CurrentHeatCycleStartDate", true)]
        public DateTime CurrentHeatCycle { get { return iCurrentHeatCycle; } set { if (iCurrentHeatCycle != value) { iPreviousHeatCycle = iCurrentHeatCycle; iCurrentHeatCycle = value; OnChanged("CurrentHeatCycle"); } } }

        [UserEditable("CowData_PreviousHeatCycleStartDate", true)]
        public DateTime PreviousHeatCycle { get { return iPreviousHeatCycle; } set { iPreviousHeatCycle = value; OnChanged("PreviousHeatCycle"); } }

        [UserEditable("CowData_SlowMilkerFlag", true)]
        public bool SlowMilkerFlag { get { return iSlowMilkerFlag; } set { iSlowMilkerFlag = value; OnChanged("SlowMilkerFlag"); } }

        [UserEditable("CowData_ManualMilkerFlag", true)]
        public bool ManualMilkerFlag { get { return iManualMilkerFlag; } set { iManualMilkerFlag = value; OnChanged("ManualMilkerFlag"); } }

        [UserEditable("CowData_DumpMilkFlag", true)]
        public bool DumpMilkFlag { get { return iDumpMilkFlag; } set { iDumpMilkFlag = value; OnChanged("DumpMilkFlag"); } }

        [UserEditable("CowData_TestMilk", true)]
        public WarningFlag TestMilk { get { return iTestMilk; } set { iTestMilk = value; OnChanged("TestMilk"); } }
        
        /// <summary>
        /// Derived only, with no setter; true when at least one of the four quarter flags is true.
        /// </summary>
        [UserEditable("CowData_ThreeQuarteredCow", false)]
        public bool ThreeQuarterCow { get { return iThreeQuarterCowFrontLeft.IsTrue() || iThreeQuarterCowFrontRight.IsTrue() || iThreeQuarterCowBackLeft.IsTrue() || iThreeQuarterCowBackRight.IsTrue(); } }
        
        [UserEditable("CowData_ThreeQuarteredCowFrontLeft", true)]
        public WarningFlag ThreeQuarterCowFrontLeft { get { return iThreeQuarterCowFrontLeft; } set { iThreeQuarterCowFrontLeft = value; OnChanged("ThreeQuarterCowFrontLeft"); } }
        
        [UserEditable("CowData_ThreeQuarteredCowFrontRight", true)]
        public WarningFlag ThreeQuarterCowFrontRight { get { return iThreeQuarterCowFrontRight; } set { iThreeQuarterCowFrontRight = value; OnChanged("ThreeQuarterCowFrontRight"); } }
        
        [UserEditable("CowData_ThreeQuarteredCowBackLeft", true)]
        public WarningFlag ThreeQuarterCowBackLeft { get { return iThreeQuarterCowBackLeft; } set { iThreeQuarterCowBackLeft = value; OnChanged("ThreeQuarterCowBackLeft"); } }
        
        [UserEditable("CowData_ThreeQuarteredCowBackRight", true)]
        public WarningFlag ThreeQuarterCowBackRight { get { return iThreeQuarterCowBackRight; } set { iThreeQuarterCowBackRight = value; OnChanged("ThreeQuarterCowBackRight"); } }
        
        [UserEditable("CowData_MastitisFrontLeft", true)]
        public WarningFlag MastitisFrontLeft { get { return iMastitisFrontLeft; } set { iMastitisFrontLeft = value; OnChanged("MastitisFrontLeft"); } }
        
        [UserEditable("CowData_MastitisFrontRight", true)]
        public WarningFlag MastitisFrontRight { get { return iMastitisFrontRight; } set { iMastitisFrontRight = value; OnChanged("MastitisFrontRight"); } }
        
        [UserEditable("CowData_MastitisBackLeft", true)]
        public WarningFlag MastitisBackLeft { get { return iMastitisBackLeft; } set { iMastitisBackLeft = value; OnChanged("MastitisBackLeft"); } }
        
        [UserEditable("CowData_MastitisBackRight", true)]
        public WarningFlag MastitisBackRight { get { return iMastitisBackRight; } set { iMastitisBackRight = value; OnChanged("MastitisBackRight"); } }
        
        /// <summary>
        /// The getter is true if any quarter has mastitis. The setter acts only when the aggregate
        /// changes, then writes the value to all four quarters. Example: with only the front-left
        /// quarter set, assigning true changes nothing and the other quarters stay false, while
        /// assigning false clears all four. A MastitisHistoryEvent is added only on a change to
        /// true.
        /// </summary>
        [UserEditable("CowData_Mastitis", true)]
        public bool Mastitis { 
            get { 
                return (iMastitisBackLeft.IsTrue() || iMastitisBackRight.IsTrue() ||iMastitisFrontLeft.IsTrue() || iMastitisFrontRight.IsTrue());
            } 
            set { 
                if ((iMastitisBackLeft.IsTrue() || iMastitisBackRight.IsTrue() || iMastitisFrontLeft.IsTrue() || iMastitisFrontRight.IsTrue()) != value) {
                    if (value)
                        iAnimalHistoryCollection.Add(new MastitisHistoryEvent());
                    iMastitisBackLeft.FromBoolean(value);
                    iMastitisBackRight.FromBoolean(value);
                    iMastitisFrontLeft.FromBoolean(value);
                    iMastitisFrontRight.FromBoolean(value);
                    OnChanged("Mastitis");
                }
            }
        }
        
        [UserEditable("CowData_HighCellCount", true)]
        public WarningFlag HighCellCount { get { return iHighCellCount; } set { iHighCellCount = value; OnChanged("HighCellCount"); } }

        /// <summary>
        /// Reads the stall of the newest recording in the current lactation curve; no guard here,
        /// so it depends on that recording being present.
        /// </summary>
        [UserEditable("CowData_NewestMilkingStall", false)]
        public string StallLastMilkedAt { get { return iMilkRecordings.LactationCurve.NewestRecording.StallNumber; } }
        
        [UserEditable("CowData_NextHeatCycleStartDate", false)]
        public DateTime NextHeatCycle { get { return iNextHeatCycle; } set { iNextHeatCycle = value; OnChanged("NextHeatCycle"); } }
        
        /// <summary>
        /// Due when the status is Calved, YoungStock or Served and the current time has reached the
        /// stored next-heat date; an unset date (MinValue) counts as already reached.
        /// </summary>
        public bool NextHeatCycleDue { get { return ((iStatus == CalendarStatus.Calved || iStatus == CalendarStatus.YoungStock || iStatus == CalendarStatus.Served) && DateTime.Now.CompareTo(iNextHeatCycle) >= 0) ? true : false; } }
        
        /// <summary>
        /// Computed on every read from the service date, not stored. Example: served on day D with
        /// DaysBeforePD set to 30 gives D + 30.
        /// </summary>
        [UserEditable("CowData_NextPregnanceDiagnosisDate", false)]
        public DateTime NextPregnancyDiagnosis { get { return iServedDate.AddDays(AnimalCalendarSettings.Instance.DaysBeforePD); } }
        
        /// <summary>
        /// Due only while Served and once the computed diagnosis date has passed.
        /// </summary>
        public bool NextPregnancyDiagnosisDue { get { return (iStatus == CalendarStatus.Served && DateTime.Now.CompareTo(NextPregnancyDiagnosis) >= 0) ? true : false; } }
        
        [UserEditable("CowData_NumberOfPregnancies", true)]
        public int NumberOfPregnancies { get { return iNumberOfPregnancies; } set { iNumberOfPregnancies = value; OnChanged("NumberOfPregnancies"); } }
        
        [UserEditable("CowData_PredictedNextCalvingDate", false)]
        public DateTime PredictedNextCalvingDate { get { return iPredictedNextCalvingDate; } set { iPredictedNextCalvingDate = value; OnChanged("PredictedNextCalvingDate"); } }
        
        [UserEditable("CowData_PreviousCalvingDate", false)]
        public DateTime PreviousCalvingDate { get { return iPreviousCalvingDate; } set { iPreviousCalvingDate = value; OnChanged("PreviousCalvingDate"); } }
        
        [UserEditable("CowData_CalvingDate", true)]
        public DateTime CalvingDate { get { return iCalvingDate; } set { iCalvingDate = value; OnChanged("CalvingDate"); } }
        
        /// <summary>
        /// Whole days since calving. It is 0 when no calving date is set, when the calving date
        /// lies in the future, or when less than one full day has passed; any exception also yields
        /// 0.
        /// </summary>
        [UserEditable("CowData_DaysInMilk", false)]
        public int DaysInMilk
        {
            get
            {
                try
                {
                    if (iCalvingDate > DateTime.MinValue)
                    {
                        TimeSpan sp = DateTime.Now.Subtract(iCalvingDate);
                        if (sp.Days > 0) return sp.Days;
                    }
                }
                catch { }
                return 0;
            }
        }

        [UserEditable("CowData_ServiceDate", true)]
        public DateTime ServedDate { get { return iServedDate; } set { iServedDate = value; OnChanged("ServedDate"); } }
        
        [UserEditable("CowData_DryingOffDate", true)]
        public DateTime DryingOffDate { get { return iDryingOffDate; } set { iDryingOffDate = value; OnChanged("DryingOffDate"); } }
        
        /// <summary>
        /// Due only while Pregnant and once the drying-off date derived at service or pregnancy has
        /// been reached.
        /// </summary>
        public bool DyringOffDue { get { return (iStatus == CalendarStatus.Pregnant && DateTime.Now.CompareTo(iDryingOffDate) >= 0) ? true : false; } }
        
        [UserEditable("CowData_DryDate", true)]
        public DateTime DryDate { get { return iDryDate; } set { iDryDate = value; OnChanged("DryDate"); } }
        
        /// <summary>
        /// Same rule as the drying-off check, but against the dry date.
        /// </summary>
        public bool DryDue { get { return (iStatus == CalendarStatus.Pregnant && DateTime.Now.CompareTo(iDryDate) >= 0) ? true : false; } }
        
        [UserEditable("CowData_SteamingUpDate", true)]
        public DateTime SteamingUpDate { get { return iSteamingUpDate; } set { iSteamingUpDate = value; OnChanged("SteamingUpDate"); } }

        /// <summary>
        /// Records a status at a past date. The status is applied, without its own history event,
        /// only if d is later than the date of the current status, so an older entry cannot
        /// overwrite a newer state. The history event is still added unless one with the same
        /// timestamp and new status already exists, which makes repeated imports of the same event
        /// harmless.
        /// </summary>
        public void SetHistoricalStatus(CalendarStatus s, DateTime d)
        {
            // Captured before SetStatus runs so the history event records the status that was
            // current before this call.
            CalendarStatus old = iStatus;
            if (iInCalendarStatusDate.CompareTo(d) < 0)
            {
                SetStatus(s, d, false, false);
            }
            for (int i = 0; i < iAnimalHistoryCollection.Count; i++)
            {
                FemaleAnimalStatusChangeEvent f = iAnimalHistoryCollection[i] as FemaleAnimalStatusChangeEvent;
                if (f != null && f.EventTimeStamp == d && f.NewStatus == s)
                {
                    return;
                }
            }
            iAnimalHistoryCollection.Add(new FemaleAnimalStatusChangeEvent(s, old, d));    
        }

        /// <summary>
        /// Transition table: each status is allowed only from its expected predecessor, e.g. Served
        /// only from InHeat and Dry only from DryingOff, while Barren, Unknown, Deceased and
        /// unlisted values are always allowed. SetStatus itself does not consult this table, so
        /// callers that need the rule must check first.
        /// </summary>
        public bool CheckCanSetStatus(CalendarStatus s)
        {
            switch (s)
            {
                case CalendarStatus.YoungStock: return iStatus == CalendarStatus.Unknown; 
                case CalendarStatus.Barren: return true;
                case CalendarStatus.InHeat: return (iStatus == CalendarStatus.Calved || iStatus == CalendarStatus.YoungStock); 
                case CalendarStatus.Served: return iStatus == CalendarStatus.InHeat; 
                case CalendarStatus.Pregnant: return iStatus == CalendarStatus.Served; 
                case CalendarStatus.Aborted: return iStatus == CalendarStatus.Pregnant; 
                case CalendarStatus.Calved: return iStatus == CalendarStatus.Pregnant; 
                case CalendarStatus.DryingOff: return iStatus == CalendarStatus.Pregnant; 
                case CalendarStatus.Dry: return iStatus == CalendarStatus.DryingOff; 
                case CalendarStatus.SteamingUp: return iStatus == CalendarStatus.Dry; 
                case CalendarStatus.Unknown: return true;
                case CalendarStatus.Deceased: return true;
                default: return true;
            }
        }
        /// <summary>
        /// Applies a status dated d. The switch runs when the status actually changes, or when
        /// force is set for any status except Served. Served while already Served runs the else
        /// branch instead, and counts only when the calendar day differs. In every case the status
        /// and status date are overwritten and a change is raised, even if no branch ran.
        /// </summary>
        public void SetStatus(CalendarStatus s, DateTime d, bool addHistoryEvent = true, bool force = false)
        {
            if ((force && s != CalendarStatus.Served) || s != iStatus)
            {
                switch (s)
                {
                    // YoungStock treats d as the birth date and schedules the first heat from it.
                    case CalendarStatus.YoungStock:
                        iBirthDate = d;
                        iNextHeatCycle = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillFirstHeat);
                        break;
                    case CalendarStatus.InHeat:
                        // The old heat date is kept as the previous one only if it differs, so
                        // re-applying the same date does not erase the earlier cycle.
                        if (iCurrentHeatCycle != d) iPreviousHeatCycle = iCurrentHeatCycle;
                        iCurrentHeatCycle = d;
                        iNextHeatCycle = d.AddDays(AnimalCalendarSettings.Instance.DaysBetweenHeatCycles);
                        break;
                    // A service counts, restarts the heat cycle at d and projects the whole
                    // pregnancy calendar from d. Example: with DaysUntillCalving 283,
                    // DryOffPeriodStart 60 and DryPeriodStart 50, drying off falls at d + 223 and
                    // dry at d + 233, and steaming up is DaysBeforeSteamingUp after the dry date.
                    case CalendarStatus.Served:
                        iServed++;
                        iServedDate = d;
                        if (iCurrentHeatCycle != d) iPreviousHeatCycle = iCurrentHeatCycle;
                        iCurrentHeatCycle = d;
                        iNextHeatCycle = d.AddDays(AnimalCalendarSettings.Instance.DaysBetweenHeatCycles);
                        iPredictedNextCalvingDate = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving);
                        iDryingOffDate = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving - AnimalCalendarSettings.Instance.DryOffPeriodStart);
                        iDryDate = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving - AnimalCalendarSettings.Instance.DryPeriodStart);
                        iSteamingUpDate = iDryDate.AddDays(AnimalCalendarSettings.Instance.DaysBeforeSteamingUp);
                        break;
                    // Confirming pregnancy recomputes the same dates from the stored service date
                    // rather than from d, and keeps the last calving date as the previous one so
                    // CalvingInterval can be derived after the next calving.
                    case CalendarStatus.Pregnant:
                        iNumberOfPregnancies++;
                        iPredictedNextCalvingDate = iServedDate.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving);
                        iPreviousCalvingDate = iCalvingDate;
                        iDryingOffDate = iServedDate.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving - AnimalCalendarSettings.Instance.DryOffPeriodStart);
                        iDryDate = iServedDate.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving - AnimalCalendarSettings.Instance.DryPeriodStart);
                        iSteamingUpDate = iDryDate.AddDays(AnimalCalendarSettings.Instance.DaysBeforeSteamingUp);
                        break;
                    // An abortion is stored as a calving at d, so the next heat is scheduled the
                    // same way as after a normal calving.
                    case CalendarStatus.Aborted:
                        iCalvingDate = d;
                        iNextHeatCycle = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillHeatAfterCalving);
                        break;
                    case CalendarStatus.DryingOff:
                        iDryingOffDate = d;
                        break;
                    // Entering Dry sets the hold-milk flag to a persistent true.
                    case CalendarStatus.Dry:
                        iDryDate = d;
                        iHoldMilk.UpdateValue(Flag.PersistentTrue);
                        break;
                    case CalendarStatus.Calved:
                        iCalvingDate = d;
                        iNextHeatCycle = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillHeatAfterCalving);
                        break;
                }
                // The event takes iStatus before it is overwritten below, so it records the old
                // status as well as the new one.
                if (addHistoryEvent)
                {
                    iAnimalHistoryCollection.Add(new FemaleAnimalStatusChangeEvent(s, iStatus, d));
                }
            }
            else if(s == CalendarStatus.Served && iStatus == CalendarStatus.Served)
            {
                // A repeat service on the same calendar day is ignored; on a new day it counts
                // again and the pregnancy calendar moves to the new date.
                if(!iServedDate.Date.Equals(d.Date))
                {
                    iServed++;
                    iServedDate = d;
                    if (iCurrentHeatCycle != d) iPreviousHeatCycle = iCurrentHeatCycle;
                    iCurrentHeatCycle = d;
                    iNextHeatCycle = d.AddDays(AnimalCalendarSettings.Instance.DaysBetweenHeatCycles);
                    iPredictedNextCalvingDate = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving);
                    iDryingOffDate = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving - AnimalCalendarSettings.Instance.DryOffPeriodStart);
                    iDryDate = d.AddDays(AnimalCalendarSettings.Instance.DaysUntillCalving - AnimalCalendarSettings.Instance.DryPeriodStart);
                    iSteamingUpDate = iDryDate.AddDays(AnimalCalendarSettings.Instance.DaysBeforeSteamingUp);
                }
            }
            iInCalendarStatusDate = d;
            iStatus = s;
            OnChanged("SetStatus");
        }

        /// <summary>
        /// Assigning the property uses the current time and always adds a history event, without
        /// forcing.
        /// </summary>
        [UserEditable("CowData_CowStatus", true)]
        public CalendarStatus Status { get { return iStatus; } set { SetStatus(value, DateTime.Now, true, false); } }

        [UserEditable("CowData_LactationNumber", true)]
        public int LactationNumber { get { return iLactationNumber; } set { iLactationNumber = value; OnChanged("LactationNumber"); } }

        /// <summary>
        /// Counts male offspring across all birth events in the history; FemaleOffspringCount below
        /// does the same for female offspring.
        /// </summary>
        public int MaleOffspringCount
        {
            get
            {
                int i = 0;
                for (int x = 0; x < iAnimalHistoryCollection.Count; x++)
                {
                    if (iAnimalHistoryCollection[x] is AnimalBirthEvent)
                    {
                        AnimalBirthEvent e = iAnimalHistoryCollection[x] as AnimalBirthEvent;
                        for (int o = 0; o < e.Offspring.Length; o++)
                        {
                            if (e.Offspring[o].OffspringSex == OffspringSexs.Male) i++;
                        }
                    }
                }
                return i;
            }
        }

        public int FemaleOffspringCount
        {
            get
            {
                int i = 0;
                for (int x = 0; x < iAnimalHistoryCollection.Count; x++)
                {
                    if (iAnimalHistoryCollection[x] is AnimalBirthEvent)
                    {
                        AnimalBirthEvent e = iAnimalHistoryCollection[x] as AnimalBirthEvent;
                        for (int o = 0; o < e.Offspring.Length; o++)
                        {
                            if (e.Offspring[o].OffspringSex == OffspringSexs.Female) i++;
                        }
                    }
                }
                return i;
            }
        }
        
        /// <summary>
        /// Day difference between the last two calving dates. With no previous calving recorded,
        /// the previous date is MinValue and the result is the number of days since year 1.
        /// </summary>
        [UserEditable("CowData_CalvingInterval", false)]
        public int CalvingInterval { get { return (iCalvingDate.Subtract(iPreviousCalvingDate).Days); } }
        
        [UserEditable("CowData_ArtificialInseminationFlag", true)]
        public WarningFlag ArtificialInseminationFlag { get { return iArtificialInseminationFlag; } set { iArtificialInseminationFlag = value; OnChanged("ArtificialInseminationFlag"); } }
        
        [UserEditable("CowData_BullingFlag", true)]
        public WarningFlag BullingFlag { get { return iBullingFlag; } set { iBullingFlag = value; OnChanged("BullingFlag"); } }

        [UserEditable("CowData_NumberOfServices", false)]
        public int Served { get { return iServed; } set { iServed = value; OnChanged("Served"); } }
        
        /// <summary>
        /// Days between the current and previous heat dates; any exception yields 0.
        /// </summary>
        [UserEditable("CowData_InHeatInterval", false)]
        public int InHeatInterval
        {
            get
            {
                try
                {
                    TimeSpan sp = iCurrentHeatCycle.Subtract(iPreviousHeatCycle);
                    return sp.Days;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Whole days since the current status was set; a date in the future gives a negative
        /// value.
        /// </summary>
        [UserEditable("CowData_DaysInStatus", false)]
        public int DaysInStatus { get { return DateTime.Now.Subtract(iInCalendarStatusDate).Days; } }

        [UserEditable("CowData_OutOfParlourFeed", true, true)]
        public OutOfParlour OutOfParlourFeed { get { return iOutOfParlourFeed; } set { iOutOfParlourFeed = value; } }

        [UserEditable("CowData_CalfFeederInformation", true, true)]
        public CalfFeeder CalfFeederInfo { get { return iCalfFeederInfo; } set { iCalfFeederInfo = value; } }
        
        /// <summary>
        /// Yesterday's yield divided by the sum of in-parlour feed and both out-of-parlour feeds.
        /// </summary>
        [UserEditable("CowData_LitresPerKilogram", false)]
        public float LitresPerKilogram { get { return iMilkRecordings.YesterdaysDailyYield / (iInParlourFeed + iOutOfParlourFeed.FeedA + iOutOfParlourFeed.FeedB); } }

        [UserEditable("CowData_MilkRecordings", true, true)]
        public MilkRecording MilkRecordings { get { return iMilkRecordings; } set { iMilkRecordings = value; OnChanged("MilkRecordings"); } }
        
        /// <summary>
        /// True when the newest recording started less than MinimumTimeBetweenMilkings ago; any
        /// exception, for example from a missing recording, gives false.
        /// </summary>
        [UserEditable("CowData_Milked", false)]
        public bool Milked
        {
            get
            {
                try
                {
                    TimeSpan sp = DateTime.Now.Subtract(MilkRecordings.LactationCurve.NewestRecording.StartTimeStamp);
                    return (sp.CompareTo(MicroSettings.Instance.MinimumTimeBetweenMilkings) < 0) ? true : false;
                }
                catch { return false; }
            }
        }
        
        [UserEditable("CowData_HoldMilk", true)]
        public WarningFlag HoldMilk { get { return iHoldMilk; } set { iHoldMilk = value; OnChanged("HoldMilk"); } }

        /// <summary>
        /// Answered by the history collection, separately from the HoldMilk flag.
        /// </summary>
        public bool HoldAntibioticMilk { get { return iAnimalHistoryCollection.HoldMilk(); } }

        [UserEditable("CowData_ColostrumFlag", true)]
        public WarningFlag ColostrumFlag { get { return iColostrumFlag; } set { iColostrumFlag = value; OnChanged("ColostrumFlag"); } }

        /// <summary>
        /// Points the milk recordings back at this animal; the other constructors chain here to get
        /// the same link.
        /// </summary>
        public FemaleAnimal() : base()
        {
            iMilkRecordings.RecordingOwner = this;
        }

        public FemaleAnimal(string brand)
            : this()
        {
            // Brand numbers are normalised by stripping leading zeros and upper-casing, e.g.
            // "0042a" becomes "42A".
            iBrandNumber = brand.TrimStart(new char[] { '0' }).ToUpper();
            OnChanged(".ctor");
        }

        public FemaleAnimal(string brand, string tagCode)
            : this(brand)
        {
            iTagCode = tagCode;
            OnChanged(".ctor");
        }

        /// <summary>
        /// Builds a new instance with the same brand, then copies all state through Replace with
        /// save set to false.
        /// </summary>
        public override Animal Clone()
        {
            FemaleAnimal ret = new FemaleAnimal(iBrandNumber);
            ret.Replace(this, false);
            return ret;
        }

        /// <summary>
        /// Copies this animal's data into c, so c is the one that grows. If this animal has a
        /// single lactation curve, its readings are added to c's current curve, skipping timestamps
        /// c already has. Otherwise each non-empty curve is either added whole to c, when IndexOf
        /// finds no match, or merged reading by reading. Afterwards empty curves are removed from
        /// c, c's curves are sorted, and history events c lacks are appended to it.
        /// </summary>
        public void Merge(FemaleAnimal c)
        {
            LactationCurveCollection a = iMilkRecordings.LactationCurveCollection;
            LactationCurveCollection b = c.MilkRecordings.LactationCurveCollection;
            if (a.Count == 1)
            {
                LactationCurveDataCollection cb = b.CurrentCurve;
                LactationCurveDataCollection ca = a.CurrentCurve;
                for (int i = 0; i < ca.Count; i++)
                {
                    LactationCurveDataItem curr = ca[i];
                    if (!cb.Contains(curr.StartTimeStamp))
                    {
                        cb.Add(curr);
                    }
                }
                // Re-sorted because appended readings land at the end of the curve.
                cb.Sort();
            }
            else
            {
                for (int i = 0; i < a.Count; i++)
                {
                    LactationCurveDataCollection cC = a[i];
                    if (cC.Count > 0)
                    {
                        int index = b.IndexOf(cC);
                        if (index == -1)
                        {
                            b.Add(cC);
                        }
                        else
                        {
                            LactationCurveDataCollection cB = b[index];
                            for (int i2 = 0; i2 < cC.Count; i2++)
                            {
                                LactationCurveDataItem curr = cC[i2];
                                if (!cB.Contains(curr.StartTimeStamp))
                                {
                                    cB.Add(curr);
                                }
                            }
                            cB.Sort();
                        }
                    }
                }
            }
            
            // Stepping i back after RemoveAt keeps the element that moved into the freed slot from
            // being skipped.
            for (int i = 0; i < b.Count; i++)
            {
                if (b[i].Count == 0)
                {
                    b.RemoveAt(i);
                    i--;
                }
            }
            b.Sort();
            for (int i = 0; i < iAnimalHistoryCollection.Count; i++)
            {
                IAnimalHistoryEvent e = iAnimalHistoryCollection[i];
                if (!c.AnimalHistoryEventCollection.Contains(e))
                {
                    c.AnimalHistoryEventCollection.Add(e);
                }
            }
        }
        
        #region Force Replacement from other object
        /// <summary>
        /// Overwrites this instance's female-specific state with that of another FemaleAnimal, then
        /// lets the base copy the shared fields; any other Animal type is ignored entirely. The
        /// milk recordings are cloned and re-owned, so the two instances do not share one recording
        /// object.
        /// </summary>
        public override void Replace(Animal animal, bool save)
        {
            if (animal is FemaleAnimal)
            {
                FemaleAnimal a = animal as FemaleAnimal;
                iCalvingDate = a.CalvingDate;
                iStatus = a.Status;
                iCurrentHeatCycle = a.CurrentHeatCycle;
                iCurrentHeatCycleNumber = a.CurrentHeatCycleNumber;
                iDryDate = a.DryDate;
                iDryingOffDate = a.DryingOffDate;
                iHighCellCount = a.HighCellCount;
                iInCalendarStatusDate = a.InCalendarStatusDate;
                iLactationNumber = a.LactationNumber;
                iMastitisBackLeft = a.MastitisBackLeft;
                iMastitisBackRight = a.MastitisBackRight;
                iMastitisFrontLeft = a.MastitisFrontLeft;
                iMastitisFrontRight = a.MastitisFrontRight;
                iNextHeatCycle = a.NextHeatCycle;
                iNumberOfPregnancies = a.NumberOfPregnancies;
                iPredictedNextCalvingDate = a.PredictedNextCalvingDate;
                iPreviousCalvingDate = a.PreviousCalvingDate;
                iPreviousHeatCycle = a.PreviousHeatCycle;
                iServed = a.Served;
                iServedDate = a.ServedDate;
                iSteamingUpDate = a.SteamingUpDate;
                iSlowMilkerFlag = a.SlowMilkerFlag;
                iOutOfParlourFeed = a.OutOfParlourFeed;
                iHoldMilk = a.HoldMilk;
                iCalfFeederInfo = a.CalfFeederInfo;
                iArtificialInseminationFlag = a.ArtificialInseminationFlag;
                iBullingFlag = a.BullingFlag;
                iThreeQuarterCowFrontRight = a.ThreeQuarterCowFrontRight;
                iThreeQuarterCowFrontLeft = a.ThreeQuarterCowFrontLeft;
                iThreeQuarterCowBackLeft = a.ThreeQuarterCowBackLeft;
                iThreeQuarterCowBackRight = a.ThreeQuarterCowBackRight;
                iTestMilk = a.TestMilk;
                iManualMilkerFlag = a.ManualMilkerFlag;
                iDumpMilkFlag = a.DumpMilkFlag;
                iColostrumFlag = a.ColostrumFlag;
                iMilkRecordings = a.MilkRecordings.Clone();
                // The clone would otherwise still name the source animal as its owner.
                iMilkRecordings.RecordingOwner = this;
                base.Replace(a, save);
            }
        }
        #endregion

        #region Loading from file
        /// <summary>
        /// Reads one animal written with BinaryFormatter; the binder controls how stored type names
        /// map to current types.
        /// </summary>
        public static FemaleAnimal LoadFromStream(Stream stream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AnimalCollectionSerializationBinder();
            return (FemaleAnimal)formatter.Deserialize(stream);
        }

        #endregion

        #region ISerializable members
        /// <summary>
        /// Key names must match those read by the deserialization constructor. The status is stored
        /// under "iCowStatus", not under its field name.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("iCalvingDate", iCalvingDate);
            info.AddValue("iCowStatus", iStatus, typeof(CalendarStatus));
            info.AddValue("iCurrentHeatCycleNumber", iCurrentHeatCycleNumber);
            info.AddValue("iCurrentHeatCycle", iCurrentHeatCycle);
            info.AddValue("iDryDate", iDryDate);
            info.AddValue("iDryingOffDate", iDryingOffDate);
            info.AddValue("iHighCellCount", iHighCellCount, typeof(WarningFlag));
            info.AddValue("iInCalendarStatusDate", iInCalendarStatusDate);
            info.AddValue("iLactationNumber", iLactationNumber);
            info.AddValue("iMastitisBackLeft", iMastitisBackLeft, typeof(WarningFlag));
            info.AddValue("iMastitisBackRight", iMastitisBackRight, typeof(WarningFlag));
            info.AddValue("iMastitisFrontLeft", iMastitisFrontLeft, typeof(WarningFlag));
            info.AddValue("iMastitisFrontRight", iMastitisFrontRight, typeof(WarningFlag));
            info.AddValue("iMilkRecordings", iMilkRecordings, typeof(MilkRecording));
            info.AddValue("iNextHeatCycle", iNextHeatCycle);
            info.AddValue("iNumberOfPregnancies", iNumberOfPregnancies);
            info.AddValue("iPredictedNextCalvingDate", iPredictedNextCalvingDate);
            info.AddValue("iPreviousCalvingDate", iPreviousCalvingDate);
            info.AddValue("iPreviousHeatCycle", iPreviousHeatCycle);
            info.AddValue("iServed", iServed);
            info.AddValue("iServedDate", iServedDate);
            info.AddValue("iSteamingUpDate", iSteamingUpDate);
            info.AddValue("iSlowMilkerFlag", iSlowMilkerFlag);
            info.AddValue("iOutOfParlourFeed", iOutOfParlourFeed, typeof(OutOfParlour));
            info.AddValue("iHoldMilk", iHoldMilk);
            info.AddValue("iCalfFeederInfo", iCalfFeederInfo, typeof(CalfFeeder));
            info.AddValue("iArtificialInseminationFlag", iArtificialInseminationFlag, typeof(WarningFlag));
            info.AddValue("iBullingFlag", iBullingFlag, typeof(WarningFlag));
            info.AddValue("iThreeQuarterCowBackLeft", iThreeQuarterCowBackLeft, typeof(WarningFlag));
            info.AddValue("iThreeQuarterCowBackRight", iThreeQuarterCowBackRight, typeof(WarningFlag));
            info.AddValue("iThreeQuarterCowFrontLeft", iThreeQuarterCowFrontLeft, typeof(WarningFlag));
            info.AddValue("iThreeQuarterCowFrontRight", iThreeQuarterCowFrontRight, typeof(WarningFlag));
            info.AddValue("iTestMilk", iTestMilk, typeof(WarningFlag));
            info.AddValue("iManualMilkerFlag", iManualMilkerFlag);
            info.AddValue("iDumpMilkFlag", iDumpMilkFlag);
            info.AddValue("iColostrumFlag", iColostrumFlag, typeof(WarningFlag));
        }

        #endregion

        #region deserialisation constructors

        /// <summary>
        /// Accepts three stored layouts. With a string "iCowNumber" key, or an integer one, reading
        /// continues into the current-field section. Without either, the legacy layout with "Cow",
        /// "Milk", "Warnings" and feed records is read, and the constructor returns early.
        /// </summary>
        private FemaleAnimal(SerializationInfo info, StreamingContext c)
            : base(info, c)
        {
            
            try
            {
                iBrandNumber = info.GetString("iCowNumber");
            }
            catch (SerializationException)
            {
                try
                {
                    // An integer brand is converted to text and the rest of the data is then read
                    // as in the current layout.
                    iBrandNumber = info.GetInt32("iCowNumber").ToString();
                }
                catch (SerializationException)
                {
                    // Legacy layout: any failure inside this block is swallowed, so fields read
                    // before the failure keep their values and the rest stay at their defaults.
                    try
                    {
                        iBrandNumber = info.GetInt32("Cow").ToString();
                        iGroup = info.GetInt32("Group");
                        iName = info.GetString("Name");
                        iTagCode = info.GetString("TagCode");
                        // A calving date that does not parse leaves iCalvingDate at MinValue,
                        // since TryParse writes the default on failure.
                        DateTime.TryParse(info.GetString("CalvingDate"), out iCalvingDate);
                        iNationalAnimalNumber = info.GetString("NationalAnimalNumber");
                        MilkingInformation m = (MilkingInformation)info.GetValue("Milk", typeof(MilkingInformation));
                        iLactationNumber = m.LactationNumber;
                        iMilkRecordings.RecordingOwner = this;
                        iMilkRecordings.LactationTotal = m.TotalMilkYield;
                        // The four legacy readings have no stall or timestamp, so each is added
                        // with "Unknown" and the load time.
                        iMilkRecordings.Add(m.MilkRecording0, "Unknown", DateTime.Now);
                        iMilkRecordings.Add(m.MilkRecording1, "Unknown", DateTime.Now);
                        iMilkRecordings.Add(m.MilkRecording2, "Unknown", DateTime.Now);
                        iMilkRecordings.Add(m.MilkRecording3, "Unknown", DateTime.Now);
                        WarningFlagInformation w = (WarningFlagInformation)info.GetValue("Warnings", typeof(WarningFlagInformation));
                        iArtificialInseminationFlag.FromBoolean(w.Ai);
                        iVeterinaryAttention.FromBoolean(w.Vet);
                        // Mastitis with a day count becomes a non-persistent, date-bound flag
                        // running from today to today plus MasDays on all four quarters; without a
                        // count it is a plain true or false.
                        if (w.Mas && w.MasDays > 0)
                        {
                            iMastitisFrontLeft.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays((double)(w.MasDays)));
                            iMastitisFrontRight.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays((double)(w.MasDays)));
                            iMastitisBackLeft.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays((double)(w.MasDays)));
                            iMastitisBackRight.UpdateValue(Flag.NonPersistentDate, DateTime.Now.Date, DateTime.Now.AddDays((double)(w.MasDays)));
                        }
                        else
                        {
                            iMastitisFrontLeft.FromBoolean(w.Mas);
                            iMastitisFrontRight.FromBoolean(w.Mas);
                            iMastitisBackLeft.FromBoolean(w.Mas);
                            iMastitisBackRight.FromBoolean(w.Mas);
                        }
                        if (w.Dry) iStatus = CalendarStatus.Dry;
                        iTestMilk.FromBoolean(w.Test);
                        iSlowMilkerFlag = w.Slow;
                        InParlourFeedInformation ip = (InParlourFeedInformation)info.GetValue("IP_Feed", typeof(InParlourFeedInformation));
                        // Legacy in-parlour amounts are scaled by the group's milkings per day
                        // over two. Example: 4 kg with 3 milkings per day becomes 6 kg. The
                        // previous amount is copied unscaled.
                        iInParlourFeed = ip.InParlourFeed * this.Group.MilkingsPerDay/2f;
                        iPreviousInParlourFeed = ip.PreviousInParlourFeed;
                        iTotalInParlourFeed = ip.TotalInParlourFeed * this.Group.MilkingsPerDay/2f;
                        OutOfParlourFeedInformation oop = (OutOfParlourFeedInformation)info.GetValue("OOP_Feed", typeof(OutOfParlourFeedInformation));
                        iOutOfParlourFeed.FeedA = oop.FeedA;
                        iOutOfParlourFeed.UneatenFeedA = oop.UneatenFeedA;
                        iOutOfParlourFeed.TotalFeedA = oop.TotalFeedA;
                        iOutOfParlourFeed.FeedB = oop.FeedB;
                        iOutOfParlourFeed.UneatenFeedB = oop.UneatenFeedB;
                        iOutOfParlourFeed.TotalFeedB = oop.TotalFeedB;
                        iOutOfParlourFeed.Visits = oop.Visits;
                    }
                    catch { }
                    // Set here too because the early return skips the owner link at the end of the
                    // constructor.
                    iMilkRecordings.RecordingOwner = this;
                    return;
                }
            }
            
            // Keys from here to iSteamingUpDate are read without a guard, so a missing key aborts
            // deserialization.
            iCalvingDate = info.GetDateTime("iCalvingDate");
            iStatus = (CalendarStatus)info.GetValue("iCowStatus", typeof(CalendarStatus));

            // Optional key; when absent the heat-cycle number stays 0.
            try
            {
                iCurrentHeatCycleNumber = info.GetInt32("iCurrentHeatCycleNumber"); 
            }
            catch { }
            
            iCurrentHeatCycle = info.GetDateTime("iCurrentHeatCycle");
            iDryDate = info.GetDateTime("iDryDate");
            iDryingOffDate = info.GetDateTime("iDryingOffDate");
            iHighCellCount = (WarningFlag)info.GetValue("iHighCellCount", typeof(WarningFlag));
            iInCalendarStatusDate = info.GetDateTime("iInCalendarStatusDate");
            iLactationNumber = info.GetInt32("iLactationNumber");
            iMastitisBackLeft = (WarningFlag)info.GetValue("iMastitisBackLeft", typeof(WarningFlag));
            iMastitisBackRight = (WarningFlag)info.GetValue("iMastitisBackRight", typeof(WarningFlag));
            iMastitisFrontLeft = (WarningFlag)info.GetValue("iMastitisFrontLeft", typeof(WarningFlag));
            iMastitisFrontRight = (WarningFlag)info.GetValue("iMastitisFrontRight", typeof(WarningFlag));
            iMilkRecordings = (MilkRecording)info.GetValue("iMilkRecordings", typeof(MilkRecording));
            iNextHeatCycle = info.GetDateTime("iNextHeatCycle");
            iNumberOfPregnancies = info.GetInt32("iNumberOfPregnancies");
            iPredictedNextCalvingDate = info.GetDateTime("iPredictedNextCalvingDate");
            iPreviousCalvingDate = info.GetDateTime("iPreviousCalvingDate");
            iPreviousHeatCycle = info.GetDateTime("iPreviousHeatCycle");
            iServed = info.GetInt32("iServed");
            iServedDate = info.GetDateTime("iServedDate");
            iSteamingUpDate = info.GetDateTime("iSteamingUpDate");
            // Each optional group shares one try block, so one missing key leaves it and every
            // later field in the same block at its default, e.g. a missing iHoldMilk also skips
            // iCalfFeederInfo.
            try
            {
                iOutOfParlourFeed = (OutOfParlour)info.GetValue("iOutOfParlourFeed", typeof(OutOfParlour));
                iHoldMilk = (WarningFlag)info.GetValue("iHoldMilk", typeof(WarningFlag));
                iCalfFeederInfo = (CalfFeeder)info.GetValue("iCalfFeederInfo", typeof(CalfFeeder));
            }
            catch { }
            try
            {
                iArtificialInseminationFlag = (WarningFlag)info.GetValue("iArtificialInseminationFlag", typeof(WarningFlag));
                iBullingFlag = (WarningFlag)info.GetValue("iBullingFlag", typeof(WarningFlag));
                iThreeQuarterCowBackLeft = (WarningFlag)info.GetValue("iThreeQuarterCowBackLeft", typeof(WarningFlag));
                iThreeQuarterCowBackRight = (WarningFlag)info.GetValue("iThreeQuarterCowBackRight", typeof(WarningFlag));
                iThreeQuarterCowFrontLeft = (WarningFlag)info.GetValue("iThreeQuarterCowFrontLeft", typeof(WarningFlag));
                iThreeQuarterCowFrontRight = (WarningFlag)info.GetValue("iThreeQuarterCowFrontRight", typeof(WarningFlag));
                iSlowMilkerFlag = info.GetBoolean("iSlowMilkerFlag");
                iTestMilk = (WarningFlag)info.GetValue("iTestMilk", typeof(WarningFlag));
            }
            catch { }

            //New properties for the manual milker and dumping milk options
            try
            {
                // Checked by key first; the manual-milker and dump-milk flags are read together,
                // so both must be present.
                if (SerializationInfoExtension.HasValue(info, "iManualMilkerFlag"))
                {
                    iManualMilkerFlag = info.GetBoolean("iManualMilkerFlag");
                    iDumpMilkFlag = info.GetBoolean("iDumpMilkFlag");
                }
                if (SerializationInfoExtension.HasValue(info, "iColostrumFlag"))
                    iColostrumFlag = (WarningFlag)info.GetValue("iColostrumFlag", typeof(WarningFlag));
            }
            catch {}
            
            // The deserialized recording replaces the one created by the field initialiser and
            // must be pointed back at this animal.
            iMilkRecordings.RecordingOwner = this;
        }

        #endregion
	}
}
