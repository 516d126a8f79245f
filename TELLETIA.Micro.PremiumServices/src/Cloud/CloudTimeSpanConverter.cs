/*
 * A Json.NET converter that writes a TimeSpan as a string of whole seconds and parses it back.
 * Fractions are lost, so 90.7 seconds is written as "90" and read back as 90 seconds.
 */
using System;
using Newtonsoft.Json;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
    internal class CloudTimeSpanConverter : JsonConverter<TimeSpan>
    {
        public override void WriteJson(JsonWriter writer, TimeSpan value, JsonSerializer serializer)
        {
            writer.WriteValue(((int)value.TotalSeconds).ToString());
        }

        public override TimeSpan ReadJson(JsonReader reader, Type objectType, TimeSpan existingValue, bool hasExistingValue, JsonSerializer serializer)
        {
            // Expects a JSON string token, which is the form WriteJson produces.
            return TimeSpan.FromSeconds(double.Parse((string)reader.Value));
        }
    }
}
