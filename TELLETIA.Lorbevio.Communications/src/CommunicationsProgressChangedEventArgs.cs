using System;

namespace TELLETIA.Lorbevio.Communications
{
	/// <summary>
	/// This class is the container for the simple information that can be propagated up through
	/// the communications interface, to give the user an indication of what is going on in the device
	/// </summary>
	public class CommunicationsProgressChangedEventArgs
	{
		/// <summary>
		/// Sequence takes the current tick count, so later messages normally carry larger values,
		/// though two created within the clock's resolution can share one.
		/// </summary>
		private CommunicationsProgressChangedEventArgs(long sequence)
		{
			Sequence = sequence;
		}

		/// <summary>
		/// Method for creating a status message for communication progess
		/// </summary>
		/// <param name="description">Description of the change</param>
		/// <param name="result">Result of the change</param>
		public CommunicationsProgressChangedEventArgs(String description, bool result)
			: this(DateTime.Now.Ticks)
		{
			Description = description;
			Result = result;
			IndeterminateTaskLength = false;
		}
		/// <summary>
		/// Method for creating a progress message for communication progess
		/// </summary>
		/// <param name="description">Description of the change</param>
		/// <param name="progress"></param>
		/// <param name="maximum"></param>
		public CommunicationsProgressChangedEventArgs(String description, int progress, int maximum)
			: this(DateTime.Now.Ticks)
		{
			Description = description;
			Progress = progress;
			Maximum = maximum;
			IndeterminateTaskLength = false;
			Result = true;
		}

		/// <summary>
		/// Method for creating a status message for communication progess
		/// </summary>
		/// <param name="description">Description of the change</param>
		public CommunicationsProgressChangedEventArgs(String description)
			: this(DateTime.Now.Ticks)
		{
			Description = description;
			IndeterminateTaskLength = true;
			Result = true;
		}

		public long Sequence { get; set; }
		/// <summary>
		/// No constructor sets Host; it stays null unless the sender assigns it.
		/// </summary>
		public String Host { get; set; }
		public String Description { get; set; }
		public Int32 Progress { get; set; }
		public Int32 Maximum { get; set; }
		public Boolean IndeterminateTaskLength { get; set; }
		public bool Result { get; set; }
	}
}
