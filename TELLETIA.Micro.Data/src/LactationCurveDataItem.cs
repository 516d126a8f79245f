/*
 * Holds one lactation-curve measurement: yield value, production rate, conductivity, start and
 * last-drop timestamps, stall, two flags, and optional extra attributes keyed by their runtime
 * type. Equality compares production rate, last-drop time and value, while ordering uses start
 * time alone, so two items can compare as 0 without being equal. GetObjectData and the protected
 * constructor form the custom serialization pair, and the constructor accepts data lacking
 * attributes, conductivity or the high-conductivity flag. Clone copies every scalar field and
 * clones each non-null attribute.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TELLETIA.Micro.Data.LactationCurveAttributes;

namespace TELLETIA.Micro.Data
{
	[Serializable]
	public class LactationCurveDataItem : System.IEquatable<LactationCurveDataItem>, System.IComparable, System.IComparable<LactationCurveDataItem>, System.Runtime.Serialization.ISerializable, ICloneable
	{
		/// <summary>
		/// These initializers also apply on deserialization, so any field not read there keeps the
		/// current local time, zero or an empty string.
		/// </summary>
		private System.DateTime iStartTimeStamp = System.DateTime.Now;
		private System.DateTime iLastDropTimeStamp = System.DateTime.Now;
		private System.TimeSpan iTimeTakenToIdentify = System.TimeSpan.Zero;
		private string iStallNumber = "";

		#region Physical properties
		private float iValue;
		public float Value { get { return iValue; } set { iValue = value; } }
		private float iProductionRate;
		public float ProductionRate { get { return iProductionRate; } set { iProductionRate = value; } }
		private float iConductivity;
		public float Conductivity { get { return iConductivity; } set { iConductivity = value; } }
		public System.DateTime StartTimeStamp { get { return iStartTimeStamp; } set { iStartTimeStamp = value; } }
		public System.DateTime LastDropTimeStamp { get { return iLastDropTimeStamp; } set { iLastDropTimeStamp = value; } }
		public System.TimeSpan TimeTakenToIdentify { get { return iTimeTakenToIdentify; } set { iTimeTakenToIdentify = value; } }
		/// <summary>
		/// Derived on every read, for example start 10:00:00 and last drop 10:07:30 give 00:07:30;
		/// it goes negative if LastDropTimeStamp is set earlier than StartTimeStamp.
		/// </summary>
		public System.TimeSpan MilkingLength { get { return this.iLastDropTimeStamp.Subtract(this.iStartTimeStamp); } }
		public string StallNumber { get { return iStallNumber; } set { iStallNumber = value; } }
		private bool iLowYield;
		public bool LowYield { get { return iLowYield; } set { iLowYield = value; } }
		private bool iHighConductivity;
		public bool HighConductivity { get { return iHighConductivity; } set { iHighConductivity = value; } }
		#endregion

		#region Constructors and data interface functions
		/// <summary>
		/// Both timestamps take timeStamp, so MilkingLength starts at zero until LastDropTimeStamp
		/// moves; conductivity and both flags stay false or zero.
		/// </summary>
		public LactationCurveDataItem(float value, float productionRate, System.DateTime timeStamp, string stallNumber)
		{
			this.iValue = value;
			this.iProductionRate = productionRate;
			this.iStartTimeStamp = timeStamp;
			iLastDropTimeStamp = timeStamp;
			iStallNumber = stallNumber;
		}

		public override bool Equals(System.Object obj)
		{
			return obj is LactationCurveDataItem && Equals(obj as LactationCurveDataItem);
		}
		/// <summary>
		/// Hashes only the last-drop time, one of the fields Equals compares, so equal items share
		/// a hash.
		/// </summary>
		public override int GetHashCode()
		{
			return this.iLastDropTimeStamp.GetHashCode();
		}

		public override string ToString()
		{
			return "Value: " + iValue.ToString("F2") + ", Conductivity: " + iConductivity.ToString("F2") + ", Production Rate: " + iProductionRate.ToString("F2") + ", TimeStamp: " + iLastDropTimeStamp.ToString() + ", Length: " + MilkingLength.ToString();
		}

		//
		// Implements the Equatable<LactationCurveDataItem> interface
		//
		public bool Equals(LactationCurveDataItem other)
		{
			// Reads members of other directly, so other must not be null; float values are
			// compared exactly, and a NaN value never equals anything.
			return this.iProductionRate == other.ProductionRate && this.iLastDropTimeStamp.Equals(other.LastDropTimeStamp) && this.iValue == other.Value;
		}

		//
		// Implements the comparable interfaces
		//
		public int CompareTo(System.Object obj)
		{
			// Null or any other type returns 1, ordering this item after it.
			if (obj is LactationCurveDataItem)
				return CompareTo(obj as LactationCurveDataItem);
			else
				return 1;
		}
		public int CompareTo(LactationCurveDataItem other)
		{
			return iStartTimeStamp.CompareTo(other.iStartTimeStamp);
		}

		//
		// Implements the ISerializable interface
		//
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iValue", iValue);
			info.AddValue("iProductionRate", iProductionRate);
			info.AddValue("iConductivity", iConductivity);
			info.AddValue("iLastDropTimeStamp", iLastDropTimeStamp);
			info.AddValue("iStartTimeStamp", iStartTimeStamp);
			info.AddValue("iStallNumber", iStallNumber);
			info.AddValue("iLowYield", iLowYield);
			info.AddValue("iHighConductivity", iHighConductivity);
			info.AddValue("iTimeTakenToIdentify", iTimeTakenToIdentify, typeof(System.TimeSpan));
			// The whole dictionary is stored, or null when no attribute was ever added.
			info.AddValue("iAttributes", iAttributes, typeof(Dictionary<Type, ILactationCurveDataItemAttribute>));
		}
		protected LactationCurveDataItem(SerializationInfo info, StreamingContext context)
		{
			// A SerializationException from any read ends reading quietly, and fields after the
			// failing one keep their initializer values.
			try
			{
				iValue = info.GetSingle("iValue");
				iLastDropTimeStamp = info.GetDateTime("iLastDropTimeStamp");
				iStartTimeStamp = info.GetDateTime("iStartTimeStamp");
				iStallNumber = info.GetString("iStallNumber");
				iProductionRate = info.GetSingle("iProductionRate");
				iLowYield = info.GetBoolean("iLowYield");
				iTimeTakenToIdentify = (TimeSpan)info.GetValue("iTimeTakenToIdentify", typeof(System.TimeSpan));
				// These three keys are read only when present, so data written without them still
				// loads with defaults.
				if (info.HasValue("iAttributes"))
					iAttributes = (Dictionary<Type, ILactationCurveDataItemAttribute>)info.GetValue("iAttributes", typeof(Dictionary<Type, ILactationCurveDataItemAttribute>));
				if (info.HasValue("iConductivity"))
					iConductivity = info.GetSingle("iConductivity");
				if (info.HasValue("iHighConductivity"))
					iHighConductivity = info.GetBoolean("iHighConductivity");
			}
			catch (SerializationException)
			{
			}
		}
		#endregion

		public LactationCurveDataItem Clone()
		{
			LactationCurveDataItem outVal = new LactationCurveDataItem(iValue, iProductionRate, iStartTimeStamp, iStallNumber);
			outVal.Conductivity = this.iConductivity;
			outVal.LastDropTimeStamp = this.iLastDropTimeStamp;
			outVal.LowYield = this.iLowYield;
			outVal.HighConductivity = this.iHighConductivity;
			outVal.StartTimeStamp = this.iStartTimeStamp;
			outVal.TimeTakenToIdentify = this.iTimeTakenToIdentify;
			// Each cloned attribute goes through AddAttribute, so it is keyed by the clone's own
			// runtime type.
			if( iAttributes != null)
				foreach( KeyValuePair<Type,ILactationCurveDataItemAttribute> attr in iAttributes)
				{
					if( null != attr.Value)
						outVal.AddAttribute(attr.Value.Clone());
				}
			return outVal;
		}

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		protected Dictionary<Type, ILactationCurveDataItemAttribute> iAttributes;
		/// <summary>
		/// Keyed by the attribute's exact runtime type, so a second attribute of the same type
		/// replaces the first; a null attribute throws at GetType.
		/// </summary>
		public void AddAttribute( ILactationCurveDataItemAttribute attribute )
		{
			Type attrType = attribute.GetType();
			// The first call only creates the dictionary and then falls through to Add, since an
			// empty dictionary cannot hold a duplicate.
			if( iAttributes == null)
				iAttributes = new Dictionary<Type, ILactationCurveDataItemAttribute>();
			else if( iAttributes.ContainsKey( attrType ))
			{
				iAttributes[attrType] = attribute;
				return;
			}
			iAttributes.Add(attrType, attribute);
		}

		public ILactationCurveDataItemAttribute GetAttribute( Type key)
		{
			if( iAttributes != null && iAttributes.ContainsKey(key))
				return iAttributes[key];
			return null;
		}
		public bool HasAttribute( Type key )
		{
			return iAttributes != null && iAttributes.ContainsKey(key);
		}
		/// <summary>
		/// Looks up typeof(T) exactly, so asking by an interface or base type finds nothing stored
		/// under a derived type; a missing entry returns default, which is null for reference
		/// types.
		/// </summary>
		public T GetAttribute<T>() where T : ILactationCurveDataItemAttribute
		{
			if( iAttributes != null && iAttributes.ContainsKey(typeof(T)))
				return (T)iAttributes[typeof(T)];
			return default;
		}
		public bool HasAttribute<T>() where T : ILactationCurveDataItemAttribute
		{
			return iAttributes != null && iAttributes.ContainsKey(typeof(T));
		}
		/// <summary>
		/// Uses the same exact-type lookup as GetAttribute&lt;T&gt;, and on a miss sets attr to
		/// default and returns false.
		/// </summary>
		public bool TryGetAttribute<T>(out T attr) where T : ILactationCurveDataItemAttribute
		{
			if( iAttributes != null && iAttributes.ContainsKey(typeof(T)) )
			{
				attr = (T)iAttributes[typeof(T)];
				return true;
			}
			attr = default;
			return false;
		}
	}
}
