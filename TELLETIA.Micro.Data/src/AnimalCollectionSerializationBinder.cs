using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
	#region AnimalCollectionSerializationBinder

	/// <summary>
	/// Serialization Binder for use by AnimalCollection Class
	/// This binder allows the AnimalCollection, Animal and AnimalData class to 
	/// be deserialized even though the class has moved from MK3SLINK assembly, through
	/// the CowMatrix assembly to the AnimalMatrix assembly.
	/// Data file version 1.0.2.x contained MK3SLINK Framework 1.0.2.x AnimalCollection, Animal 
	/// and AnimalData files which its been assumed that as the framework structure hasn't changed
	/// that the files are compatible across the CowMatrix and AnimalMatrix frameworks. Starting
	/// with the CowMatrix Framework Version 1.0.8 this has changed, although the structure still
	/// remains the same, the files gone from <root>\\MK3SLINK\\ to <root>\\CowMatrix\\.
	/// </summary>
	public sealed class AnimalCollectionSerializationBinder : SerializationBinder
	{
		// Cow Object Mapping for Cow Matrix Framework introduced with version 1.0.8.X
		// MK3SLINK.Cow -> CowMatrix.Cow -> AnimalMatrix.AnimalCollection
		// MK3SLINK.Cow+Data -> CowMatrix.CowData -> AnimalMatrix.CowData
		// MK3SLINK.Cow+Data+milk -> CowMatrix.CowData+milk -> AnimalMatrix.CowData+milk
		// MK3SLINK.Cow+Data+warn -> CowMatrix.CowData+warn -> AnimalMatrix.CowData+warn
		// MK3SLINK.Cow+Data+ipfeed -> CowMatrix.CowData+ipfeed -> AnimalMatrix.CowData+ipfeed
		// MK3SLINK.Cow+Data+oopfeed -> CowMatrix.CowData.oopfeed -> AnimalMatrix.CowData+oopfeed
		// MK3SLINK.Cow+settings -> CowMatrix.Cow+settings -> AnimalMatrix.AnimalMatrix+settings
		// MK3SLINK.Cow+settings+groups -> CowMatrix.Cow+settings+groups -> AnimalMatrix.AnimalMatrix+settings+groups

		/// <summary>
		/// Binds the specified deserialization definition to the actual type and assembly. 
		/// Used to catch class type and assembly changes during deserialization
		/// </summary>
		/// <param name="assemblyName">The name of the assembly.</param>
		/// <param name="typeName">The name of the type.</param>
		/// <returns>
		/// On successful completion returns the type of the object represented by a name
		/// </returns>
		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName);
			if (type != null) // If we could find it, return it
			{ return type; }

			type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName)); // We couldn't find it, try a little harder
			if (type != null) // No errors, return the object found
			{ return type; }

			// Couldn't find it either way, may need to make some adjustments.
			if (typeName.StartsWith("MK3SLINK"))
			{
				if (typeName == "MK3SLINK.Cow")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.AnimalCollection";
				}
				else if (typeName == "MK3SLINK.Cow+Data")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.FemaleAnimal";
				}
				else if (typeName == "MK3SLINK.Cow+Data+milk")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.MK3SLINK.MilkingInformation";
				}
				else if (typeName == "MK3SLINK.Cow+Data+warn")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.MK3SLINK.WarningFlagInformation";
				}
				else if (typeName == "MK3SLINK.Cow+Data+ipfeed")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.MK3SLINK.InParlourFeedInformation";
				}
				else if (typeName == "MK3SLINK.Cow+Data+oopfeed")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.MK3SLINK.OutOfParlourFeedInformation";
				}
				else if (typeName == "MK3SLINK.Cow+settings")
				{
					assemblyName = "TELLETIA.Micro.Settings";
					typeName = "TELLETIA.Micro.Settings.MicroSettings";
				}
				else if (typeName == "MK3SLINK.Cow+settings+groups")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.Group";
				}
				else // Catch all
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.DepreciatedTypePlaceholder";
				}
			}
            #region Add New Data Items for
            else if (typeName.StartsWith("TELLETIA.Micro.Data.Cow"))
            {
				if (typeName == "TELLETIA.Micro.Data.Cow")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.FemaleAnimal";
				}
				else if (typeName == "TELLETIA.Micro.Data.CowCollection")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.AnimalCollection";
				}
				else if (typeName == "TELLETIA.Micro.Data.CowCalendarSettings")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.AnimalCalendarSettings";
				}
				else if (typeName == "TELLETIA.Micro.Data.CowDataStatus")
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.AnimalDataStatus";
				}
				else // Catch all
				{
					assemblyName = "TELLETIA.Micro.Data";
					typeName = "TELLETIA.Micro.Data.DepreciatedTypePlaceholder";
				}
			}
            else if (typeName == "TELLETIA.Micro.Data.SimpleCowList")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.AnimalPlaceholderList";
			}
			else if (typeName == "TELLETIA.Micro.Data.SimpleCow")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.AnimalPlaceholder";
			}
			else if (typeName == "TELLETIA.Micro.Data.AnimalHistory.AnimalStatusChangeEvent")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.AnimalHistory.FemaleAnimalStatusChangeEvent";
			}
			else if (typeName == "TELLETIA.Micro.Data.OutOfParlourAttentionCollection")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.Attentions.AttentionCollection";
			}
			else if (typeName == "TELLETIA.Micro.Data.OutOfParlourAttention")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.Attentions.MicroM3SOutOfParlourAttention";
			}
			else if (typeName == "TELLETIA.Micro.Data.MicroM3SOutOfParlourAttention")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.Attentions.MicroM3SOutOfParlourAttention";
			}
			else if (typeName == "TELLETIA.Micro.Data.MicroM5OutOfParlourAttention")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.Attentions.MicroM5OutOfParlourAttention";
			}
			else if (typeName == "TELLETIA.Micro.Data.MicroM3SOutOfParlourAttentionType")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.Attentions.MicroM3SOutOfParlourAttentionType";
			}
			else if (typeName == "TELLETIA.Micro.Data.MicroM5OutOfParlourAttentionType")
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.Attentions.MicroM5OutOfParlourAttentionType";
			}
			else // Catch all
			{
				assemblyName = "TELLETIA.Micro.Data";
				typeName = "TELLETIA.Micro.Data.DepreciatedTypePlaceholder";
			}
            #endregion
			// Types that no longer exist load as placeholders.
			return Type.GetType(string.Format("{0}, {1}", typeName, assemblyName)) ?? typeof(DepreciatedTypePlaceholder);
		}
	}
	#endregion
}
