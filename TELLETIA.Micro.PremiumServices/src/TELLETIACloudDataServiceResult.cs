/*
 * Outcome of one cloud call: a success flag, the reply body or exception text, and the HTTP
 * status.
 */
using System.Net;

namespace TELLETIA.Micro.PremiumServices
{
	// call result
	public class TELLETIACloudDataServiceResult
	{
		public bool Result { get; set; }
		public string Responce { get; set; }
		public HttpStatusCode StatusCode { get; set; }
	}
}
