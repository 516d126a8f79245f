/*
 * Result code and message parsed from register replies and from forbidden user-info replies.
 */
namespace TELLETIA.Micro.PremiumServices
{
	public class TELLETIACloudDataRequestResponce
	{
		public string Result { get; set; }
		public string Message { get; set; }
	}
}
