using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace TELLETIA.Micro.Data.Serialization
{
    /// <summary>
    /// Reads the lactation binary file: a BinaryFormatter graph of a
    /// Dictionary&lt;string, LactationCurveCollection&gt; that holds each female's lactation
    /// curves under her brand number.
    /// </summary>
    public class LactationDataSerializer
    {
        private AnimalCollection iAnimalCollection;

        public LactationDataSerializer(AnimalCollection animals)
        {
            iAnimalCollection = animals;
        }

        /// <summary>
        /// Merges the file's curves into the females of the same brand: curve n of the file goes
        /// into curve n of the female (begun when she has fewer), and a record is added only when
        /// none of her curves holds one with the same start time. Brands that the herd lacks, or
        /// that are not females, are skipped. The herd is saved once, at the end.
        /// </summary>
        public void MergeLactationDataFromBinary(string path)
        {
            Dictionary<string, LactationCurveCollection> lactations;
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                BinaryFormatter formatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.File)) { Binder = new AnimalCollectionSerializationBinder() };
                lactations = (Dictionary<string, LactationCurveCollection>)formatter.Deserialize(stream);
            }

            iAnimalCollection.DisableSaves();
            try
            {
                foreach (KeyValuePair<string, LactationCurveCollection> lactation in lactations)
                {
                    int index = iAnimalCollection.IndexOf(lactation.Key);
                    FemaleAnimal female = index == -1 ? null : iAnimalCollection[index] as FemaleAnimal;
                    if (female == null)
                        continue;

                    LactationCurveCollection curves = female.MilkRecordings.LactationCurveCollection;
                    female.DisableChanges();
                    for (int c = 0; c < lactation.Value.Count; c++)
                    {
                        while (curves.Count <= c)
                            curves.BeginNewCurve();
                        foreach (LactationCurveDataItem item in lactation.Value[c])
                        {
                            if (!curves.TryGetRecord(item.StartTimeStamp, out LactationCurveDataItem existing))
                                curves[c].Add(item);
                        }
                        curves[c].Sort();
                    }
                    female.EnableChanges();
                    female.OnChanged("MilkRecordings");
                }
            }
            finally
            {
                iAnimalCollection.EnableSaves();
            }
        }
    }
}
