/*
 * Records a birth in an animal's history: the mother and father as Guids, the ease of birth, and
 * an array of OffspringInfo objects whose length NumberOfOffspring reports. EventType is fixed to
 * Birth and Delete does nothing. GetObjectData writes six named values, and the private
 * constructor reads them back under the same keys. The timestamp is not a constructor argument; it
 * starts at the creation time and is changed through EventTimeStamp.
 */
using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data.AnimalHistory
{
	/// <summary>
	/// Serialization goes through the ISerializable members below: the formatter calls
	/// GetObjectData and the private (SerializationInfo, StreamingContext) constructor, so their
	/// key names must stay identical.
	/// </summary>
	[Serializable()]
    public class AnimalBirthEvent : IAnimalHistoryEvent, ISerializable
    {
		private bool iIsPredicted = false;
		public bool IsPredicted
		{
			get { return iIsPredicted; }
			set { iIsPredicted = value; }
		}
    
        public AnimalHistoryEventTypes EventType
        {
            get { return AnimalHistoryEventTypes.Birth; }
        }
        
        /// <summary>
        /// Set to DateTime.Now whenever an instance is created, including during deserialization,
        /// where this value is the fallback passed for the timestamp key.
        /// </summary>
        private DateTime iStatusChangedTimeStamp = DateTime.Now;
        public DateTime EventTimeStamp
        {
            get { return iStatusChangedTimeStamp; }
            set { iStatusChangedTimeStamp = value; }
        }
        
        public void Delete()
        {}
        
        private AnimalBirthEase iBirthEase;
        
        public AnimalBirthEase BirthEase
        {
            get { return iBirthEase; }
            set { iBirthEase = value; }            
        }
        
        /// <summary>
        /// Reads Length straight from the array reference given to the constructor, so callers must
        /// pass a non-null array there.
        /// </summary>
        public int NumberOfOffspring
        {
            get { return iOffspring.Length; }
        }
        
        private OffspringInfo[] iOffspring;
        
        /// <summary>
        /// Returns the stored array itself, so changes to its elements or to the OffspringInfo
        /// objects in it show up in this event.
        /// </summary>
        public OffspringInfo[] Offspring
        {
            get { return iOffspring; }
        }
        
        private Guid iFather = Guid.Empty;
        
        public Guid Father
        {
            get { return iFather; }
            set { iFather = value; }
        }
        
        private Guid iMother = Guid.Empty;
        
        public Guid Mother
        {
            get { return iMother; }
            set { iMother = value; }
        }
        
		public AnimalBirthEvent(OffspringInfo [] offspring, AnimalBirthEase ease, Guid mother, Guid father)
		{
            iOffspring = offspring;
            iBirthEase = ease;
            iMother = mother;
            iFather = father;
        }
		/// <summary>
		/// The equals method for AnimalBirthEvents, compares members like timestamp, mother, and father
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) 
		{
			AnimalBirthEvent tmp = obj as AnimalBirthEvent;
			if (tmp == null) 
			{
				return false;
			} 
			else 
			{
				// Only timestamp, mother and father decide equality; two events at the same
				// instant with the same parents compare equal even if offspring, birth ease or
				// IsPredicted differ.
				return ((iStatusChangedTimeStamp == tmp.iStatusChangedTimeStamp) && (iMother == tmp.iMother) &&
					    (iFather == tmp.iFather));
			}
		}

		// ISerializable-instanser är (de-)serialiserbara med avseende på komponenterna
		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("iStatusChangedTimeStamp", iStatusChangedTimeStamp);
			info.AddValue("iIsPredicted", iIsPredicted);
			info.AddValue("iBirthEase", iBirthEase, typeof(TELLETIA.Micro.Data.AnimalHistory.AnimalBirthEase));
			info.AddValue("iOffspring", iOffspring, typeof(OffspringInfo[]));
			info.AddValue("iMother", iMother, typeof(Guid));
			info.AddValue("iFather", iFather, typeof(Guid));
		}

		/// <summary>
		/// Constructor for deserializing an AnimalBirthEvent instance
		/// </summary>
		/// <param name="info">Deserialization info</param>
		/// <param name="context">Serialization context</param>
		private AnimalBirthEvent(SerializationInfo info, StreamingContext context) 
		{
			// A missing key leaves that field at its default (an empty offspring array for offspring);
			// the remaining keys are still read.
			try 
			{
                iStatusChangedTimeStamp = info.GetValueOrDefault("iStatusChangedTimeStamp", iStatusChangedTimeStamp);
                iIsPredicted = info.GetValueOrDefault("iIsPredicted", iIsPredicted);
				iBirthEase = info.GetValueOrDefault("iBirthEase", iBirthEase);
				iOffspring = info.GetValueOrDefault("iOffspring", new OffspringInfo[0]);
				iMother = info.GetValueOrDefault("iMother", iMother);
				iFather = info.GetValueOrDefault("iFather", iFather);
			} 
			catch (SerializationException) {}
		}

		#endregion

    }
}
