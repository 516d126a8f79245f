/*
 * Holds the user record parsed from the cloud's user reply; its State becomes the settings'
 * account state.
 */
using System.Collections.Generic;

namespace TELLETIA.Micro.PremiumServices.Cloud
{
	public class TELLETIAUser
	{
		public string Name { get; set; }
		public string Email { get; set; }

		public string State { get; set; }
		public List<MicroControlInfo> MicroControls { get; set; }
	}
}
