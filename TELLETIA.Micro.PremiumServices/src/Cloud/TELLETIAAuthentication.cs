/*
 * Carries a login name and the password's hash, posted to the auth endpoint.
 */
namespace TELLETIA.Micro.PremiumServices.Cloud
{
	public class TELLETIAAuthentication
	{
		public string Name { get; set; }
		public string Password { get; set; }
	}
}
