/*
 * Describes the registration of an animal's birth for movement services, holding breed, sex,
 * parent numbers and locations alongside the base event data. It is built either from an Animal,
 * taking the birth date, breed and sex from it, or from a code with those values given directly.
 * The breed code is kept in step with the linked Animal in both directions. Serialization writes
 * this class's fields after the base class's fields.
 */
using System;
using System.Runtime.Serialization;
namespace TELLETIA.Micro.Data.MovementServices {
	/// <summary>
	/// Summary description for BirthRegistrationEvent.
	/// </summary>
	[Serializable()]
	public class BirthRegistrationEvent : MovementServicesEvent {

		private AnimalBreedCode iBreedCode = AnimalBreedCode.Unknown;
		private AnimalSex iSex;
		private string iGeneticDamNationalAnimalNumber = String.Empty;
		private string iSurrogateDamNationalAnimalNumber = string.Empty;
		private string iSireNationalAnimalNumber = String.Empty;
		private string iBirthLocation = String.Empty;
		private string iBirthSubLocation = String.Empty;
		private string iPostalLocation = String.Empty;
		private string iPostalSubLocation = String.Empty;
			
		/// <summary>
		/// When an Animal is linked, its breed takes precedence. The getter copies the animal's
		/// breed into the field so that a later save stores it, and the setter writes the value
		/// through to the animal before updating the field.
		/// </summary>
		public AnimalBreedCode BreedCode {
			get {
				if(Animal != null) {
					if(Animal.BreedCode.Equals(iBreedCode) == false) {
						iBreedCode = Animal.BreedCode;
					}
					return Animal.BreedCode;
				}
				return iBreedCode;
			}
			set { 
				if(Animal != null && (Animal.BreedCode.Equals(value) == false)) {
					Animal.BreedCode = value;
				}
				iBreedCode = value; 
			}
		}

		/// <summary>
		/// Read only; it is fixed by whichever constructor built the event.
		/// </summary>
		public AnimalSex Sex {
			get { return iSex; }
		}
		
		public string GeneticDamNationalAnimalNumber {
			get { return iGeneticDamNationalAnimalNumber; }
			set { iGeneticDamNationalAnimalNumber = value; }
		}
		public string SurrogateDamNationalAnimalNumber {
			get { return iSurrogateDamNationalAnimalNumber; }
			set { iSurrogateDamNationalAnimalNumber = value; }
		}

		public string SireNationalAnimalNumber {
			get { return iSireNationalAnimalNumber; }
			set { iSireNationalAnimalNumber = value; }
		}

		public string BirthLocation {
			get { return iBirthLocation; }
			set { iBirthLocation = value; }
		}

		public string BirthSubLocation {
			get { return iBirthSubLocation; }
			set { iBirthSubLocation = value; }
		}

		public string PostalLocation {
			get { return iPostalLocation; }
			set { iPostalLocation = value; }
		}

		public string PostalSubLocation {
			get { return iPostalSubLocation; }
			set { iPostalSubLocation = value; }
		}

		/// <summary>
		/// Always returns Birth, and assigning a value has no effect.
		/// </summary>
		public override MovementRegistrationEventType MovementType
		{
			get	{ return MovementRegistrationEventType.Birth; }
			set {}
		}

		public BirthRegistrationEvent(Animal animal) : base(animal) {
			EventDate = animal.BirthDate;
			iBreedCode = animal.BreedCode;
			// Any animal that is not a FemaleAnimal is registered as male.
			iSex = (animal is FemaleAnimal) ? AnimalSex.Female : AnimalSex.Male;
		}

		public BirthRegistrationEvent(String code, DateTime date, AnimalBreedCode breedCode, AnimalSex sex) : base(code) {
			EventDate = date;
			iBreedCode = breedCode;
			iSex = sex;
		}

		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("iBreedCode", iBreedCode, typeof(AnimalBreedCode));
			info.AddValue("iSex", iSex, typeof(AnimalSex));
			info.AddValue("iGeneticDamNationalAnimalNumber", iGeneticDamNationalAnimalNumber);
			info.AddValue("iSurrogateDamNationalAnimalNumber", iSurrogateDamNationalAnimalNumber);
			info.AddValue("iSireNationalAnimalNumber", iSireNationalAnimalNumber);
			info.AddValue("iBirthLocation", iBirthLocation);
			info.AddValue("iBirthSubLocation", iBirthSubLocation);
			info.AddValue("iPostalLocation", iPostalLocation);
			info.AddValue("iPostalSubLocation", iPostalSubLocation);
		}

		/// <summary>
		/// Keys are read in order. A missing key throws a SerializationException, which is
		/// swallowed, so that field and every field read after it keep their defaults. Because the
		/// surrogate dam number is read last, data without it still loads every other field.
		/// </summary>
		private BirthRegistrationEvent(SerializationInfo info, StreamingContext context) : base(info, context) {
			try {
				iBreedCode = (AnimalBreedCode)info.GetValue("iBreedCode", typeof(AnimalBreedCode));
				iSex = (AnimalSex)info.GetValue("iSex", typeof(AnimalSex));
				iGeneticDamNationalAnimalNumber = info.GetString("iGeneticDamNationalAnimalNumber");
				iSireNationalAnimalNumber = info.GetString("iSireNationalAnimalNumber");
				iBirthLocation = info.GetString("iBirthLocation");
				iBirthSubLocation = info.GetString("iBirthSubLocation");
				iPostalLocation = info.GetString("iPostalLocation");
				iPostalSubLocation = info.GetString("iPostalSubLocation");
                iSurrogateDamNationalAnimalNumber = info.GetString("iSurrogateDamNationalAnimalNumber");
			}
            catch (SerializationException) { }
		}
	}
}
