/*
 * Adds a typed view of a cloud call's body to the plain result.
 */
using Newtonsoft.Json;

namespace TELLETIA.Micro.PremiumServices
{
	public class TELLETIACloudDataServiceResult<T> :TELLETIACloudDataServiceResult
	{
		public TELLETIACloudDataServiceResult() : base() { }

		/// <summary>
		/// Copies all three fields, so the typed result reports exactly what the plain call
		/// returned.
		/// </summary>
		public TELLETIACloudDataServiceResult( TELLETIACloudDataServiceResult prototype) : base()
		{
			this.Result=prototype.Result;
			this.Responce = prototype.Responce;
			this.StatusCode = prototype.StatusCode;
		}
		public T Value
		{
			get
			{
				// Parsed again on every read, so a failure body such as exception text can throw
				// here.
				return JsonConvert.DeserializeObject<T>(Responce);
			}
		}
    }
}
