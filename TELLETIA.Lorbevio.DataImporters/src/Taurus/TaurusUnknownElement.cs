using TELLETIA.Micro.Data;
using TELLETIA.Micro.Data.AnimalHistory;
using System;

namespace TELLETIA.Lorbevio.DataImporters.Taurus
{
    /// <summary>
    /// An unknown element
    /// </summary>
    public class TaurusUnknownElement : TaurusElement
    {
        /// <summary>
        /// Get or set the Structure Numeric ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// The constructor, ignored
        /// </summary>
        /// <param name="type">The element type</param>
        public TaurusUnknownElement(TaurusElementType type) : base(TaurusElementType.UnknownID)
        {
        }

        /// <summary>
        /// The constructor
        /// </summary>
        /// <param name="type">The element type</param>
        /// <param name="payload">The element data</param>
        public TaurusUnknownElement(TaurusElementType type, string payload) : base(TaurusElementType.UnknownID, payload)
        {
        }

        private string UnknownValue()
        {
            // An unknown element always renders as '|' repeated for its length, whatever value is
            // passed in.
            return new string('|', this.Length);
        }

        /// <summary>
        /// Format a string value
        /// </summary>
        /// <param name="value">The string value</param>
        /// <returns>The Element Payload of charatcters, fromatted as string with specified length</returns>
        public override string FormatString(string value)
        {
            return this.UnknownValue();
        }

        /// <summary>
        /// Format a float value
        /// </summary>
        /// <param name="value">The float value</param>
        /// <returns>The Element Payload of charatcters, fromatted as float with specified length and resolution</returns>
        public override string FormatValue(float value)
        {
            return this.UnknownValue();
        }

        /// <summary>
        /// Format an integer value
        /// </summary>
        /// <param name="value">The integer value</param>
        /// <returns>The Element Payload of charatcters, fromatted as integer with specified length</returns>
        public override string FormatValue(int value)
        {
            return this.UnknownValue();
        }

        /// <summary>
        /// Get the Taurus formatted header
        /// </summary>
        /// <returns>The element header</returns>
        public override string GetHeader()
        {
            // Header layout: ID as 8 digits, length as 2, resolution as 1, e.g. ID 42, length 5,
            // resolution 0 gives "00000042050".
            return string.Format("{0:D8}{1:D2}{2:D1}",
                this.ID,
                this.Length,
                this.Resolution);
        }

        /// <summary>
        /// Get the Taurus formatted value
        /// </summary>
        /// <returns>The element value</returns>
        public override string GetValue()
        {
            return this.UnknownValue();
        }

        /// <summary>
        /// Gets the TAURUS formatted payload, this may be result of call to one of many format functions
        /// </summary>
        /// <param name="female">The current female</param>
        /// <returns>Payload string value</returns>
        public override string GetValue(FemaleAnimal female)
        {
            return this.UnknownValue();
        }

        /// <summary>
        /// Gets the TAURUS formatted payload, this may be result of call to one of many format functions
        /// </summary>
        /// <param name="female">The current female</param>
        /// <param name="record">The lactation curve data item record</param>
        /// <returns>Payload string value</returns>
        public override string GetValue(FemaleAnimal female, LactationCurveDataItem record)
        {
            return this.UnknownValue();
        }

        /// <summary>
        /// Gets the TAURUS formatted payload, this may be result of call to one of many format functions
        /// </summary>
        /// <param name="female">The current female</param>
        /// <param name="type">The Feed Type</param>
        /// <returns>Payload string value</returns>
        public override string GetValue(FemaleAnimal female, TaurusFeedType type)
        {
            return this.UnknownValue();
        }
    }
}
