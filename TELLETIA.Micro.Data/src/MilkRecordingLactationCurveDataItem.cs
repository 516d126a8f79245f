/*
 * Extends a lactation curve recording with a feed amount and milk fat, cell count and protein
 * values, and serializes them after the base fields.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
    [Serializable]
    public class MilkRecordingLactationCurveDataItem : LactationCurveDataItem, ISerializable
    {
        private float iFeedValue;
        private float iFat;
        private float iCellCount;
        private float iProtein;

        public float FeedValue
        {
            get { return iFeedValue; }
            set { iFeedValue = value; }
        }

        public float Fat
        {
            get { return iFat; }
            set { iFat = value; }
        }

        public float CellCount
        {
            get { return iCellCount; }
            set { iCellCount = value; }
        }

        public float Protein
        {
            get { return iProtein; }
            set { iProtein = value; }
        }

        public MilkRecordingLactationCurveDataItem(float value, float productionRate, DateTime timeStamp, string stallNumber, float feed)
            : base(value, productionRate, timeStamp, stallNumber)
        {
            // Fat, cell count and protein start at 0 and are only set through their properties.
            iFeedValue = feed;
        }

        #region ISerializable

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            info.AddValue("iFeedValue", iFeedValue);

            info.AddValue("iFat", iFat);

            info.AddValue("iCellCount", iCellCount);

            info.AddValue("iProtein", iProtein);
        }

        /// <summary>
        /// Reads the four values by field name, matching the literal keys written above. Data
        /// lacking any of these keys cannot be loaded through this constructor.
        /// </summary>
        private MilkRecordingLactationCurveDataItem(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            iFeedValue = info.GetSingle(nameof(iFeedValue));

            iFat = info.GetSingle(nameof(iFat));

            iCellCount = info.GetSingle(nameof(iCellCount));

            iProtein = info.GetSingle(nameof(iProtein));
        }

        #endregion
    }
}
