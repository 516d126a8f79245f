/*
 * Sign-up payload posted to register, where Secret holds the password's SHA-256 hex digest.
 */
namespace TELLETIA.Micro.PremiumServices.Cloud
{
	public class TELLETIAUserRegistrationInfo
	{
		public string Name { get; set; }
		public string Secret { get; set; }
		public string Email { get; set; }
		public string MicroSerial { get; set; }
	}
}
