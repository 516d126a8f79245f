/*
 * Carries the hosts that were found so a handler can pick one through MicroToUse or set Cancel to
 * abandon the choice.
 */
using System;

namespace TELLETIA.Lorbevio.Communications
{
	public class MultipleMicroControlsFoundEventArgs : EventArgs
	{
		public MicroHostInformation[] MicroIPAddresses {get; set;}
		public MicroHostInformation MicroToUse { get; set; }
		public bool Cancel { get; set; }
		public MultipleMicroControlsFoundEventArgs(MicroHostInformation[] addresses)
		{
			MicroIPAddresses = addresses;
		}
	}
}
