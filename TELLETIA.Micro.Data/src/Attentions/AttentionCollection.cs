/*
 * Keeps a list of attentions free of duplicates, as judged by each attention's Equals override,
 * and records when items were last added. Items can be removed one at a time, all at once, by
 * source, or by source and calendar day. Sort goes through ArrayList.Sort, which orders the items
 * by their IComparable implementation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.Attentions
{
	/// <summary>
	/// Represents a collection of attentions.
	/// </summary>
	[Serializable]
	public class AttentionCollection : ISerializable
	{
		#region Fields
		private ArrayList iAttentions = new ArrayList();
		private DateTime iLastUpdated = DateTime.MinValue;
		#endregion

		#region Properties
		public AttentionBase this[int index]
		{
			set { iAttentions[index] = value; }
			get { return iAttentions[index] as AttentionBase; }
		}
		public DateTime LastUpdated
		{
			get
			{
				return iLastUpdated;
			}
			protected set
			{
				iLastUpdated = value;
			}
		}
		public int Count
		{
			get { return iAttentions.Count; }
		}
		#endregion

		#region Methods
		public AttentionCollection()
		{ }

		public void Add(AttentionBase a)
		{
			// The stamp moves even when the item is a duplicate and is not added; only Add and
			// AddRange change LastUpdated.
			LastUpdated = DateTime.Now;
			if (!iAttentions.Contains(a))
				iAttentions.Add(a);
		}
		public void AddRange(IEnumerable<AttentionBase> range)
		{
			LastUpdated = DateTime.Now;
			foreach (AttentionBase a in range)
				if (!iAttentions.Contains(a))
					iAttentions.Add(a);
		}
		public void Remove(AttentionBase a)
		{
			iAttentions.Remove(a);
		}
		public void RemoveAt(int index)
		{
			iAttentions.RemoveAt(index);
		}
		public void Clear()
		{
			iAttentions.Clear();
		}
		public void Clear(AttentionSource source)
		{
			// Stepping i back after RemoveAt stops the loop from skipping the item that shifts
			// into the freed slot: removing index 2 moves the old index 3 to 2, which is then
			// checked next.
			for (int i = 0; i < iAttentions.Count; i++)
			{
				AttentionBase a = iAttentions[i] as AttentionBase;
				if (a != null && a.Source == source)
				{
					iAttentions.RemoveAt(i);
					i--;
				}
			}
		}
		public void Clear(AttentionSource source, DateTime dateTime)
		{
			// Only the date part is compared, so passing 14:30 on a day clears matching attentions
			// stamped at any time on that day.
			DateTime date = dateTime.Date;

			for (int i = 0; i < iAttentions.Count; i++)
			{
				AttentionBase a = iAttentions[i] as AttentionBase;
				if (a != null && a.Source == source)
				{
					if (a.TimeStamp.Date == date)
					{
						iAttentions.RemoveAt(i);
						i--;
					}
				}
			}
		}
		public void Sort()
		{
			iAttentions.Sort();
		}

		#region ISerializable Implementation
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iAttentions", iAttentions, typeof(ArrayList));
			info.AddValue("iLastUpdated", iLastUpdated);
		}
		private AttentionCollection(SerializationInfo info, StreamingContext context)
		{
			// LastUpdated is optional in the stream and stays DateTime.MinValue, from the field
			// initializer, when it is absent.
			iAttentions = info.GetValue("iAttentions", typeof(ArrayList)) as ArrayList;
			try
			{
				iLastUpdated = info.GetDateTime("iLastUpdated");
			}
			catch
			{ }
		}
		#endregion
		#endregion
	}
}
