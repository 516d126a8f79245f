/*
 * Holds the queue of movement service events and gives each event a transaction ID as it is added,
 * using separate counters for birth and movement events. An ID combines a counter with the ticks
 * of a timestamp, so events of one type added between increments share the same ID. Assigning an
 * ID flags its counter, and IncrementTransactionID, UpdateTransactionID or Clear later advance it.
 * Adding, removing and clearing all raise CollectionChanged.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
namespace TELLETIA.Micro.Data.MovementServices {
	/// <summary>
	/// Summary description for MovementServicesEventCollection.
	/// </summary>
	[Serializable()]
	public class MovementServicesEventCollection : ISerializable {
		// list of events
		private ArrayList iEvents = new ArrayList();
		
		/// <summary>
		/// Counter for birth transaction IDs, used together with the timestamp below.
		/// </summary>
		private int iBirthTransactionID = 1;
		// timestamp - used to make transaction ids unique
		private DateTime iBirthTransactionTimeStamp = DateTime.Now;
		private bool iShouldIncrementBirthTransactionID = false;

		private int iMovementTransactionID = 1;
		private DateTime iMovementTransactionTimeStamp = DateTime.Now;
		private bool iShouldIncrementMovementTransactionID = false;

		/// <summary>
		/// Advances only the counters whose flag is set. The flags are not reset here, so once a
		/// type has had an ID assigned, every later call advances its counter.
		/// </summary>
		public void IncrementTransactionID() {
			if(iShouldIncrementBirthTransactionID) {
				iBirthTransactionTimeStamp = DateTime.Now;
				iBirthTransactionID++;
			}
			if(iShouldIncrementMovementTransactionID) {
				iMovementTransactionTimeStamp = DateTime.Now;
				iMovementTransactionID++;
			}
		}
		
		public MovementServicesEvent this[int index] {
			get { return iEvents[index] as MovementServicesEvent; }
			set { iEvents[index] = value; }
		}
		
		public int Count {
			get { return iEvents.Count; }
		}
		
		/// <summary>
		/// True if any event is New or Error; events in the Error state count as still to be sent.
		/// </summary>
		public bool HasItemsToSend {
			get { 
				for(int i=0; i<iEvents.Count; i++) {
					MovementServicesEvent evt = iEvents[i] as MovementServicesEvent;
					if(MovementServicesEventState.New == evt.State || MovementServicesEventState.Error == evt.State) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// True if any event is in the Transmitted state.
		/// </summary>
		public bool HasItemsToRecieve {
			get {
				for(int i=0; i<iEvents.Count; i++) {
					if((iEvents[i] as MovementServicesEvent).State == MovementServicesEventState.Transmitted) {
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Marks the event as having a data error and appends the text, adding a comma separator
		/// when text is already present. For example, "A" followed by "B" gives "A, B".
		/// </summary>
		public static void AddError(MovementServicesEvent e, string description) {
			e.HasDataError = true;
			if(e.ErrorDescription.Length > 0) {
				e.ErrorDescription += ", ";
			}
			e.ErrorDescription += description;
		}
		
		/// <summary>
		/// For example, with the birth counter at 3, a birth event gets TELLETIA-BIRTH-3 followed
		/// by the timestamp's ticks. Event types other than these two keep their existing ID and
		/// flag no counter.
		/// </summary>
		private void SetTransactionID(MovementServicesEvent e) {
			if(e is BirthRegistrationEvent) {
				e.TransactionID = String.Format("TELLETIA-BIRTH-{0}-{1}", iBirthTransactionID, iBirthTransactionTimeStamp.Ticks);
				iShouldIncrementBirthTransactionID = true;
			} else if(e is MovementRegistrationEvent) {
				e.TransactionID = String.Format("TELLETIA-MOVE-{0}-{1}", iMovementTransactionID, iMovementTransactionTimeStamp.Ticks);
				iShouldIncrementMovementTransactionID = true;
			}
		}
		
		public event EventHandler CollectionChanged;
		protected virtual void OnCollectionChanged() {
			if(CollectionChanged != null) {
				CollectionChanged(this, EventArgs.Empty);
			}
		}
		
		public int Add(MovementServicesEvent e) {
			//first set the transaction id
			SetTransactionID(e);
			int x = iEvents.Add(e);
			OnCollectionChanged();
			return x;
		}

		/// <summary>
		/// Advances the flagged counters before assigning, so the event gets a new ID rather than
		/// the one it already had.
		/// </summary>
		public void UpdateTransactionID(MovementServicesEvent e) {
			IncrementTransactionID();
			SetTransactionID(e);
		}

		public void Remove(MovementServicesEvent e) {
			iEvents.Remove(e);
			OnCollectionChanged();
		}
	
		#region ISerializable implementation 	
		/// <summary>
		/// Only the events, the birth counter and its flag are stored. On load, the movement
		/// counter, its flag and both timestamps start from their field defaults.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) {
			info.AddValue("iEvents", iEvents, typeof(ArrayList));
			info.AddValue("iTransactionID", iBirthTransactionID);
			info.AddValue("iShouldIncrementTransactionID", iShouldIncrementBirthTransactionID);
		}
		
		/// <summary>
		/// A missing key throws a SerializationException, which is swallowed, leaving that field
		/// and the fields after it at their defaults.
		/// </summary>
		private MovementServicesEventCollection(SerializationInfo info, StreamingContext context) {
			try {
				iEvents = (ArrayList)info.GetValue("iEvents", typeof(ArrayList));
				iBirthTransactionID = info.GetInt32("iTransactionID");
				iShouldIncrementBirthTransactionID = info.GetBoolean("iShouldIncrementTransactionID");
			} 
            catch (SerializationException) { }
		}
		#endregion
		#region Constructors
		public MovementServicesEventCollection()
		{
		}
		#endregion
		
		/// <summary>
		/// Clear
		/// </summary>
		public void Clear() {
			// Both counters and both timestamps advance, so events added after clearing get IDs
			// that differ from those assigned before.
			iBirthTransactionTimeStamp = DateTime.Now;
			iBirthTransactionID++;
			
			iMovementTransactionTimeStamp = DateTime.Now;
			iMovementTransactionID++;

			iEvents.Clear();
			OnCollectionChanged();
		}
	}
}
