/*
 * Keeps an animal's history events in an untyped ArrayList and raises CollectionChanged when the
 * indexer setter, Add, Clear, Remove, RemoveAt or ManualHoldMilk changes it; Sort does not raise
 * it. Both remove paths call Delete on the event before taking it out of the list. Milk and meat
 * holds are found by scanning the list for Treatment entries. Custom serialization writes the list
 * and the manual flag under fixed keys, and the private constructor reads those keys back.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Text;

namespace TELLETIA.Micro.Data.AnimalHistory
{
    [Serializable]
    public class AnimalHistoryEventCollection : ISerializable
    {
        public event EventHandler CollectionChanged;

        /// <summary>
        /// Checks for null first, so nothing happens when no handler is attached.
        /// </summary>
        protected void OnCollectionChanged()
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, EventArgs.Empty);
            }
        }

        public IAnimalHistoryEvent this[int index]
        {
            get
            {
                return (IAnimalHistoryEvent)iEvents[index];
            }
            set
            {
                iEvents[index] = value;
                OnCollectionChanged();
            }
        }

        public void Add(IAnimalHistoryEvent item)
        {
            iEvents.Add(item);
            OnCollectionChanged();
        }

        public void Clear()
        {
            iEvents.Clear();
            OnCollectionChanged();
        }

        public bool Contains(IAnimalHistoryEvent item)
        {
            return iEvents.Contains(item);
        }

        public void CopyTo(IAnimalHistoryEvent[] array, int arrayIndex)
        {
            iEvents.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get
            {
                return iEvents.Count;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public void Remove(IAnimalHistoryEvent item)
        {
            // Delete runs before the list changes, so a null item throws before anything is
            // removed or any listener is told.
            item.Delete();
            iEvents.Remove(item);
            OnCollectionChanged();
        }

        public void RemoveAt(int index)
        {
            ((IAnimalHistoryEvent)iEvents[index]).Delete();
            // The indexer read above throws on an out-of-range index before Delete, removal or
            // notification happen.
            iEvents.RemoveAt(index);
            OnCollectionChanged();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // These key names must match those the deserializing constructor reads.
            info.AddValue("iEvents", iEvents, typeof(ArrayList));
            info.AddValue("iManualHoldMilk", iManualHoldMilk);
        }

        private bool iManualHoldMilk = false;
        private ArrayList iEvents = new ArrayList();

        /// <summary>
        /// Reads the list, then reads the flag only if its key exists, so older data without it
        /// loads with ManualHoldMilk false. Any exception is swallowed, and the field initializers'
        /// empty list and false flag then remain.
        /// </summary>
        private AnimalHistoryEventCollection(SerializationInfo info, StreamingContext context)
        {
            try
            {
                iEvents = (ArrayList)info.GetValue("iEvents", typeof(ArrayList));
                if (info.HasValue( "iManualHoldMilk"))
                {
                    iManualHoldMilk = info.GetBoolean("iManualHoldMilk");
                }
            }
            catch
            {
            }
        }

        public bool ManualHoldMilk
        {
            get { return iManualHoldMilk; }
            set
            {
                iManualHoldMilk = value;
                OnCollectionChanged();
            }
        }

        /// <summary>
        /// Returns true at the first Treatment that holds milk. The manual flag is only consulted
        /// after that, so it can add a hold but cannot cancel one from a treatment. An empty list
        /// returns just the manual flag.
        /// </summary>
        public bool HoldMilk()
        {
            for (int index = 0; index < iEvents.Count; index++)
            {
                if (iEvents[index] is Data.Medicines.Treatment)
                {
                    if ((iEvents[index] as Data.Medicines.Treatment).HoldMilk())
                    {
                        return true;
                    }
                }
            }
            return iManualHoldMilk;
        }

        /// <summary>
        /// Works like HoldMilk with no manual override, so it returns false for an empty list or
        /// one with no meat-holding Treatment.
        /// </summary>
        public bool HoldMeat()
        {
            for (int index = 0; index < iEvents.Count; index++)
            {
                if (iEvents[index] is Data.Medicines.Treatment)
                {
                    if ((iEvents[index] as Data.Medicines.Treatment).HoldMeat())
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public AnimalHistoryEventCollection()
        {
        }

        /// <summary>
        /// Sorts in place with AnimalHistoryEventComparer, and that order decides which code
        /// GetCustomCodes lists first.
        /// </summary>
        public void Sort()
        {
            iEvents.Sort(new AnimalHistoryEventComparer());
        }

        /// <summary>
        /// Walks from the end, so the last stored custom attention comes first. For example, codes
        /// A then B give "B, A". Other event types are skipped, and none at all gives an empty
        /// string.
        /// </summary>
        public string GetCustomCodes()
        {
            StringBuilder result = new StringBuilder();
            for (int index = Count - 1; index >= 0; index--)
            {
                CustomAttentionHistoryEvent item = iEvents[index] as CustomAttentionHistoryEvent;
                if (item != null)
                {
                    if (result.Length > 0)
                    {
                        result.Append(", ");
                    }
                    result.Append(item.AttentionCode);
                }
            }
            return result.ToString();
        }

    }
}
