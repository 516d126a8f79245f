using System;

namespace TELLETIA.Micro.Data.Rations {

	/// <summary>
	/// The method of a group whose rations are not calculated: the animal keeps the feed it has.
	/// </summary>
	[Serializable]
	public class DisabledRationCalculation : RationCalculationMethod, System.Runtime.Serialization.ISerializable {

		public DisabledRationCalculation() {
		}

		protected override float GetRation(FemaleAnimal animal) {
			return animal.InParlourFeed;
		}

		public override bool CanCalculateRation(FemaleAnimal c) {
			return false;
		}

		private DisabledRationCalculation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) {
		}

		public override string TypeName {
			get {
				return "Disabled";
			}
		}
	}
}
