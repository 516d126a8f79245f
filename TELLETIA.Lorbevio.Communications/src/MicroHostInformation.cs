/*
 * Describes a networked host by IP address, name and version, with equality, comparison and
 * hashing keyed on the address alone, so two entries with different names but the same address
 * count as the same host.
 */
using System;
using System.Net;

namespace TELLETIA.Lorbevio.Communications
{
	public class MicroHostInformation : IComparable, IComparable<MicroHostInformation>
	{
		private IPAddress iAddress = IPAddress.None;
		public IPAddress Address
		{
			get { return iAddress; }
			set { iAddress = value; }
		}
		private string iHostName = "";
		public string HostName
		{
			get { return iHostName; }
			set { iHostName = value; }
		}
		private Version iHostVersion = new Version();
		public Version HostVersion
		{
			get { return iHostVersion; }
			set { iHostVersion = value; }
		}

		public MicroHostInformation(IPAddress a, string name)
		{
			iAddress = a;
			iHostName = name;
		}

		/// <summary>
		/// Also accepts a bare IPAddress, so a list of hosts can be searched with an address
		/// directly; any other type falls back to reference equality.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is MicroHostInformation)
			{
				MicroHostInformation o = obj as MicroHostInformation;
				return iAddress.Equals(o.Address);
			}
			else if (obj is IPAddress)
			{
				IPAddress a = obj as IPAddress;
				return iAddress.Equals(a);
			}
			return base.Equals(obj);
		}

		#region IComparable Members
		/// <summary>
		/// Yields 0 only for a matching address, whether given as a host or as an IPAddress, and -1
		/// for anything else, so it reports a match rather than an order.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (obj is MicroHostInformation)
			{
				MicroHostInformation o = obj as MicroHostInformation;
				if (!(iAddress.Equals(o.Address)))
				{
					return -1;
				}
				return 0;
			}
			else if (obj is IPAddress)
			{
				IPAddress a = obj as IPAddress;
				if (!(iAddress.Equals(a)))
				{
					return -1;
				}
				return 0;
			}
			return -1;
		}
		#endregion

		#region IComparable<MicroHostInformation> Members
		public int CompareTo(MicroHostInformation other)
		{
			if (!(iAddress.Equals(other.Address)))
			{
				return -1;
			}
			return 0;
		}
		#endregion

		/// <summary>
		/// Hashes the address only, which keeps hashing consistent with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return iAddress.GetHashCode();
		}
	}
}
