using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using TELLETIA.Micro.Data.Synchronisation;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// A warning Flag object
    /// </summary>
    [Serializable]
    public class WarningFlag : TELLETIA.Micro.Data.Synchronisation.Synchronisable, ISerializable
    {
        #region members
        private Flag iValue = Flag.PersistentFalse;

        /// <summary>
        /// Points at the flag itself until the first update, so it is never null after normal
        /// construction.
        /// </summary>
        private WarningFlag iLastVersion;

        private DateTime iStartDate = DateTime.Now;

        private DateTime iEndDate = DateTime.Now;

        /// <summary>
        /// Gets the last version of this object
        /// </summary>
        [SynchronisationIgnore]
        public WarningFlag LastVersion
        {
            get
            {
                return iLastVersion;
            }
        }

        /// <summary>
        /// Gets the binary value ofthis Flag
        /// </summary>
        public Flag RawValue
        {
            get
            {
                return iValue;
            }
        }

        /// <summary>
        /// updates the value to a new one
        /// </summary>
        /// <param name="value">The New value</param>
        public void UpdateValue(Flag value)
        {
            // Without dates the range runs from now with no end.
            UpdateValue(value, DateTime.Now, DateTime.MaxValue);
        }

        /// <summary>
        /// updates the value to a new one
        /// </summary>
        /// <param name="value">The New value</param>
        /// <param name="start">The Start Date/Time of the incidence</param>
        /// <param name="end">The End Date/Time of the incidence</param>
        public void UpdateValue(Flag value, DateTime start, DateTime end)
        {
            // The previous state is copied before the change so listeners can compare old and new.
            iLastVersion = this.Clone();

            iValue = value;

            iStartDate = start;

            iEndDate = end;

            OnChanged("UpdateValue");
        }

        /// <summary>
        /// Gets the translated value of the flat
        /// </summary>
        public Flag Value
        {
            get
            {
                // A date-limited flag reads as its stored value only while now falls inside the
                // inclusive start to end range; outside it reads as false.
                if (iValue == Flag.NonPersistentDate)
                {
                    if (DateTime.Now.CompareTo(iStartDate) >= 0
                        && DateTime.Now.CompareTo(iEndDate) <= 0)
                    {
                        return Flag.NonPersistentDate;
                    }
                    else
                    {
                        return Flag.PersistentFalse;
                    }
                }
                else
                {
                    return iValue;
                }

            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Determines if the state of this flag represents the true or false state of the warning
        /// </summary>
        /// <returns></returns>
        public bool IsTrue()
        {
            Flag f = this.Value;

            switch (f)
            {
                case Flag.PersistentTrue:
                // A one-shot flag counts as true but shows as unchecked in ToCheckState.
                case Flag.NonPersistentOneShot:
                    return true;
                case Flag.NonPersistentDate:
                case Flag.HighAlert:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the check state of this warning flag
        /// </summary>
        /// <returns></returns>
        public CheckState ToCheckState()
        {

            Flag f = this.Value;

            if (f == Flag.NonPersistentDate)
            {
                // A date flag in range shows as the indeterminate check state.
                return CheckState.Indeterminate;
            }
            else if (f == Flag.PersistentTrue)
            {
                return CheckState.Checked;
            }
            else
            {
                return CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Inverts the value of the flag
        /// </summary>
        public void InvertFlag()
        {
            // Uses the translated value, so an expired date flag inverts to true; any true state
            // becomes plain false.
            iValue = ((Value == Flag.PersistentFalse) ? Flag.PersistentTrue : Flag.PersistentFalse);
            OnChanged("InvertFlag");
        }

        /// <summary>
        /// sets a value from a boolean
        /// </summary>
        /// <param name="value">true or false</param>
        public void FromBoolean(bool value)
        {
            iValue = ((value == true) ? Flag.PersistentTrue : Flag.PersistentFalse);
            OnChanged("FromBoolean");
        }

        /// <summary>
        /// sets a value from a string
        /// </summary>
        /// <param name="value">string represeting a boolean value</param>
        public void FromBoolean(string value)
        {
            bool result;
            // Text that does not parse as a boolean leaves the flag unchanged and raises no
            // change.
            if (bool.TryParse(value, out result))
            {
                iValue = ((result == true) ? Flag.PersistentTrue : Flag.PersistentFalse);
                OnChanged("FromBoolean");
            }
        }

        /// <summary>
        /// Gets the start date for this warning flag
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return iStartDate;
            }
        }

        /// <summary>
        /// Gets the end date for this warning flag
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return iEndDate;
            }
        }

        /// <summary>
        /// default constructor
        /// </summary>
        public WarningFlag()
        {
            // Even a cloned flag's last version points at the clone itself, not at the original.
            iLastVersion = this;
        }

        /// <summary>
        /// Constructor specifying a value
        /// </summary>
        /// <param name="flag">flag value</param>
        public WarningFlag(Flag flag)
        {
            iLastVersion = this;
            iValue = flag;
        }

        /// <summary>
        /// Constructor specifying a value an start/end dates
        /// </summary>
        /// <param name="flag">flag value</param>
        public WarningFlag(Flag flag, DateTime start, DateTime end)
        {
            iLastVersion = this;
            iValue = flag;
            iStartDate = start;
            iEndDate = end;
        }

        /// <summary>
        /// Clones thus warning to a new object
        /// </summary>
        /// <returns></returns>
        public WarningFlag Clone()
        {
            WarningFlag clone = new WarningFlag();
            clone.iValue = this.iValue;
            clone.iStartDate = this.iStartDate;
            clone.iEndDate = this.iEndDate;

            return clone;
        }

        /// <summary>
        /// Overrides the string representation of this object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (iValue != Flag.NonPersistentDate)
            {
                return iValue.ToString();
            }
            else
            {
                return String.Format("{0} - from {1} until {2}", iValue.ToString(), iStartDate.ToString(), iEndDate.ToString());
            }
        }
        #endregion

        #region ISerializable Members

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("iEndDate", iEndDate);
            info.AddValue("iStartDate", iStartDate);
            info.AddValue("FlagValue", iValue);
        }

        protected WarningFlag(SerializationInfo info, StreamingContext context)
        {
            // A failure during load keeps the values read so far; the last version is left null on
            // this path.
            try
            {
                iValue = (Flag)info.GetValue("FlagValue", typeof(Flag));
                iEndDate = info.GetDateTime("iEndDate");
                iStartDate = info.GetDateTime("iStartDate");
            }
            catch
            {

            }
        }

        #endregion
    }

}
