using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace TELLETIA.Micro.Data
{
	/// <summary>
	/// A male.
	/// </summary>
	[Serializable()]
	public class MaleAnimal : Animal, ISerializable
	{
        private MaleAnimalStatus iStatus;

        public void SetStatus(MaleAnimalStatus s, DateTime d)
        {
            SetStatus(s, d, true);
        }

        public void SetStatus(MaleAnimalStatus s, DateTime d, Boolean addHistoryEvent)
        {
            // History and the birth date change only when the status really changes; setting the
            // same status again still raises OnChanged.
            if (s != iStatus)
            {
                // Birthdate overwrites the assumed birthdate.
                // And is associated with a change to YoungStock.
                if (s == MaleAnimalStatus.YoungStock)
                    iBirthDate = d;

                // Add history event
                if (addHistoryEvent)
                    iAnimalHistoryCollection.Add(new AnimalHistory.MaleAnimalStatusChangeEvent(s, iStatus, d));
            }

            iStatus = s;

            OnChanged("SetStatus");
        }

        /// <summary>
        /// The status of the male.
        /// </summary>
        [UserEditable("CowData_CowStatus", true)]
        public MaleAnimalStatus Status
        {
            get
            {
                return iStatus;
            }
            set
            {
                // Edits through the property are always dated now and always recorded in the
                // history.
                SetStatus(value, DateTime.Now, true);
            }
        }

        /// <summary>
        /// Constructor for a male.
        /// </summary>
        public MaleAnimal()
			: base()
		{
		}

		/// <summary>
		/// Constructor for a male with a given brand number.
		/// </summary>
		/// <param name="brand">The brand number of the male.</param>
		public MaleAnimal(string brand)
            : this()
		{
            this.iBrandNumber = brand;

            OnChanged(".ctor");
        }

		/// <summary>
		/// Constructor for a male with a given brand number and GUID.
		/// </summary>
		/// <param name="brand">The brand number of the male.</param>
		/// <param name="id">A GUID to separate two males with the same brand number.</param>
		public MaleAnimal(string brand, Guid id)
            : this()
		{
            iBrandNumber = brand;
            iUniqueIdentifier = id;

            OnChanged(".ctor");
        }

        public override Animal Clone()
        {
            MaleAnimal male = new MaleAnimal(iBrandNumber);
            // Status and the remaining fields come from Replace, not from the constructor.
            male.Replace(this, false);
            return male;
        }

        public override void Replace(Animal male, Boolean save)
        {
            MaleAnimal maleToPasteFrom = male as MaleAnimal;
            // An animal of another type is ignored: nothing, not even the base fields, is copied.
            if (maleToPasteFrom != null)
            {
                // Assigned directly rather than through SetStatus, so no history event is added
                // and the birth date stays as it is.
                iStatus = maleToPasteFrom.Status;
                base.Replace(male, save);
            }
        }

        public static MaleAnimal LoadFromStream(Stream stream)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Binder = new AnimalCollectionSerializationBinder();
            // Throws InvalidCastException if the stream holds an object of another type.
            return (MaleAnimal)formatter.Deserialize(stream);
        }

		#region ISerializable Members

		private MaleAnimal(SerializationInfo info, StreamingContext context)
			:
			base(info, context)
		{
			// The key must match the one written in GetObjectData.
			iStatus = (MaleAnimalStatus)info.GetValue("iStatus", typeof(MaleAnimalStatus));
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
            info.AddValue("iStatus", iStatus, typeof(MaleAnimalStatus));
        }

		#endregion
	}
}
