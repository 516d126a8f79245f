using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

namespace TELLETIA.Micro.Data
{
    /// <summary>
    /// Represents a strongly typed collection of lactation curves
    /// </summary>
    [Serializable]
    public class LactationCurveCollection : ISerializable, IEnumerable
    {
        /// <summary>
        /// Gets the current working curve
        /// </summary>
        public LactationCurveDataCollection CurrentCurve
        {
            get
            {
                // A getter with a side effect: when the collection is empty it adds a new empty
                // curve, so reading CurrentCurve never returns null for an empty collection and
                // raises Count from 0 to 1.
                if (iLactationCollections.Count == 0)
                {
                    LactationCurveDataCollection l = new LactationCurveDataCollection();
                    Add(l);
                    return l;
                }
                else
                {
                    // The working curve is always the last element, so Add, BeginNewCurve and
                    // Insert at or past the end change which curve this returns.
                    return iLactationCollections[iLactationCollections.Count - 1] as LactationCurveDataCollection;
                }
            }
        }

        /// <summary>
        /// Clears the collection of lactation curves
        /// </summary>
        public void Clear()
        {
            iLactationCollections.Clear();
        }

        /// <summary>
        /// Begin a new lactation curve
        /// </summary>
        public void BeginNewCurve()
        {
            // The new empty curve becomes CurrentCurve.
            Add(new LactationCurveDataCollection());
        }

        /// <summary>
        /// Gets or Sets the lactation curve at the specified index
        /// </summary>
        public LactationCurveDataCollection this[int index]
        {
            get
            {
                return iLactationCollections[index] as LactationCurveDataCollection;
            }
            set
            {
                iLactationCollections[index] = value;
            }
        }

        /// <summary>
        /// Gets the number of lactation curves within the current collection
        /// </summary>
        public int Count
        {
            get
            {
                return iLactationCollections.Count;
            }
        }

        #region Collection Management
        /// <summary>
        /// Add a lactation curve to the collection.
        /// </summary>
        /// <param name="l"></param>
        public void Add(LactationCurveDataCollection l)
        {
            iLactationCollections.Add(l);
        }

        /// <summary>
        /// Remove a lactation curve from the collection
        /// </summary>
        public void Remove(LactationCurveDataCollection l)
        {
            // Removes only the first matching curve and does nothing if it is absent.
            iLactationCollections.Remove(l);
        }

        /// <summary>
        /// Remove a lactation curve from the collection at a specified index.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAt(int index)
        {
            iLactationCollections.RemoveAt(index);
        }

        /// <summary>
        /// Determines if the specified lactation curve exists in the collection.
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        public bool Contains(LactationCurveDataCollection curve)
        {
            return iLactationCollections.Contains(curve);
        }

        /// <summary>
        /// Gets the index of a specified lactation curve.
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        public int IndexOf(LactationCurveDataCollection curve)
        {
            return iLactationCollections.IndexOf(curve);
        }
        #endregion

        #region Item Retreival
        public bool TryGetIndiciesOf(DateTime t, out int curve, out int index)
        {
            // Curves are searched in list order and the first curve holding the date wins, so a
            // date present in two curves resolves to the earlier one.
            for (curve = 0; curve < iLactationCollections.Count; curve++)
            {
                LactationCurveDataCollection c = (LactationCurveDataCollection)(iLactationCollections[curve]);

                index = c.IndexOf(t);

                if (index != -1)
                    return true;
            }

            // Both outputs are -1 on failure, including for an empty collection.
            curve = -1;
            index = -1;
            return false;
        }

        public bool TryGetRecord(DateTime t, out LactationCurveDataItem item)
        {
            int curve;
            int index;

            if (TryGetIndiciesOf(t, out curve, out index))
            {
                LactationCurveDataCollection c = (LactationCurveDataCollection)(iLactationCollections[curve]);

                item = c[index];

                return true;
            }

            item = null;

            return false;
        }

        public void Sort()
        {
            // ArrayList.Sort uses each curve's IComparable implementation and throws
            // InvalidOperationException if a comparison cannot be made.
            iLactationCollections.Sort();
        }

        public void Insert(int index, LactationCurveDataCollection l)
        {
            // An index at or past the end appends instead of throwing; for example, with Count 3,
            // Insert(7, l) places l at index 3. A negative index still throws.
            if (index >= iLactationCollections.Count)
                iLactationCollections.Add(l);
            else
                iLactationCollections.Insert(index, l);
        }
        #endregion

        /// <summary>
        /// Internal .Net ArrayList that is the repository for the lactation curves in this collection
        /// </summary>
        protected ArrayList iLactationCollections = new ArrayList();

        public LactationCurveCollection()
        {

        }


        /// <summary>
        /// Populates the SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The key must match the one read in the deserialization constructor; renaming it
            // breaks reading previously serialized data.
            info.AddValue("iLactationCollections", iLactationCollections, typeof(ArrayList));
        }


        private LactationCurveCollection(SerializationInfo info, StreamingContext context)
        {
                iLactationCollections = info.GetValue("iLactationCollections", typeof(ArrayList)) as ArrayList;
        }

        /// <summary>
        /// Get an enumerator for iteratiion through the collection
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return iLactationCollections.GetEnumerator();
        }
    }
}
