using System;
using System.Runtime.Serialization;

namespace TELLETIA.Micro.Data
{
	/// <summary>
	/// Allows us the monitor our feed usage, to assist with underfeed alerts.
	/// </summary>
	[Serializable()]
	public class FeedUsageMonitor : ISerializable
	{
		#region Private Fields
		
		private bool iEnabled;
		private FeedUsageMonitorBinLayout iLayout;
		private double iInParlourBin;
		private double iInParlourBinMinimum;
		private double iInParlourDailyFeedTotal;
		private double iOutOfParlourBin;
		private double iOutOfParlourBinMinimum;
		private double iOutOfParlourDailyFeedTotal;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a value indicating whether we are monitoring feed bins
		/// </summary>
		/// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
		public bool Enabled
		{
			get { return iEnabled; }
			set { iEnabled = value; }
		}

		/// <summary>
		/// Gets or sets the layout.
		/// </summary>
		/// <value>The layout.</value>
		public FeedUsageMonitorBinLayout Layout
		{
			get { return iLayout; }
			set { iLayout = value; }
		}

		/// <summary>
		/// Gets or sets the in parlour bin.
		/// </summary>
		/// <value>The in parlour bin.</value>
		public double InParlourBin
		{
			get { return iInParlourBin; }
			set { iInParlourBin = value; }
		}

		/// <summary>
		/// Gets or sets the in parlour bin's minimum value
		/// </summary>
		/// <value>The in parlour bin minimum.</value>
		public double InParlourBinMinimum
		{
			get { return iInParlourBinMinimum; }
			set { iInParlourBinMinimum = value; }
		}

		/// <summary>
		/// Gets the in parlour daily feed total.
		/// </summary>
		/// <value>The in parlour daily feed total.</value>
		public double InParlourDailyFeedTotal
        {
			get 
			{ 
				if (iInParlourLastUsedTimeStamp.Date != DateTime.Now.Date)
                {
					iInParlourLastUsedTimeStamp = DateTime.Now;
					iInParlourDailyFeedTotal = 0;
                }
				return iInParlourDailyFeedTotal; 
			}
        }

		/// <summary>
		/// Enters the in parlour feed subtracting the amount from the bin
		/// </summary>
		/// <param name="amount">The amount.</param>
		public void UseInParlourFeed(double amount)
        {
			if (iEnabled)
			{
				iInParlourBin -= amount;
				if (iInParlourBin < 0)
					iInParlourBin = 0;
				if (iInParlourLastUsedTimeStamp.Date != DateTime.Now.Date)
				{
					iInParlourLastUsedTimeStamp = DateTime.Now;
					iInParlourDailyFeedTotal = amount; 
				}
				else
					iInParlourDailyFeedTotal += amount;

				// We need to adjust our out of parlour results when single bin
				if (iLayout == FeedUsageMonitorBinLayout.SingleBin)
				{
					iOutOfParlourBin -= amount;
					if (iOutOfParlourBin < 0)
						iOutOfParlourBin = 0;
					if (iOutOfParlourLastUsedTimeStamp.Date != DateTime.Now.Date)
					{
						iOutOfParlourLastUsedTimeStamp = DateTime.Now;
						iOutOfParlourDailyFeedTotal = amount;
					}
					else
						iOutOfParlourDailyFeedTotal += amount;
				}
			}
        }
		
		/// <summary>
		/// Gets or sets the out of parlour bin.
		/// </summary>
		/// <value>The out of parlour bin.</value>
		public double OutOfParlourBin
		{
			get { return iOutOfParlourBin; }
			set { iOutOfParlourBin = value; }
		}

		/// <summary>
		/// Gets or sets the out of parlour bin's minimum value
		/// </summary>
		/// <value>The in out of parlour bin minimum.</value>
		public double OutOfParlourBinMinimum
		{
			get { return iOutOfParlourBinMinimum; }
			set { iOutOfParlourBinMinimum = value; }
		}

		/// <summary>
		/// Gets the out of parlour daily feed total.
		/// </summary>
		/// <value>The out of parlour daily feed total.</value>
		public double OutParlourDailyFeedTotal
        {
			get 
			{
				if (iOutOfParlourLastUsedTimeStamp.Date != DateTime.Now.Date)
                {
					iOutOfParlourLastUsedTimeStamp = DateTime.Now;
					iOutOfParlourDailyFeedTotal = 0;
				}
				return iOutOfParlourDailyFeedTotal;
			}
		}

		/// <summary>
		/// Enters the out of parlour feed subtracting the amount from the bin
		/// </summary>
		/// <param name="amount">The amount.</param>
		public void UseOutOfParlourFeed(double amount)
        {
			if (iEnabled)
			{
				iOutOfParlourBin -= amount;
				if (iOutOfParlourBin < 0)
					iOutOfParlourBin = 0;
				if (iOutOfParlourLastUsedTimeStamp.Date != DateTime.Now.Date)
				{
					iOutOfParlourLastUsedTimeStamp = DateTime.Now;
					iOutOfParlourDailyFeedTotal = amount;
				}
				else
					iOutOfParlourDailyFeedTotal += amount;

				// We need to adjust our in parlour results when single bin
				if (iLayout == FeedUsageMonitorBinLayout.SingleBin)
				{
					iInParlourBin -= amount;
					if (iInParlourBin < 0)
						iInParlourBin = 0;
					if (iInParlourLastUsedTimeStamp.Date != DateTime.Now.Date)
					{
						iInParlourLastUsedTimeStamp = DateTime.Now;
						iInParlourDailyFeedTotal = amount;
					}
					else
						iInParlourDailyFeedTotal += amount;
				}
			}
		}
		#endregion

		private DateTime iInParlourLastUsedTimeStamp = DateTime.MinValue;
		private DateTime iOutOfParlourLastUsedTimeStamp = DateTime.MinValue;

		/// <summary>
		/// Initializes a new instance of the FeedUsageMonitor class.
		/// </summary>
		/// <param name="layout">The bin layout.</param>
		public FeedUsageMonitor(FeedUsageMonitorBinLayout layout)
        {
			iLayout = layout;
		}

		#region Object Serialization

		/// <summary>
		/// Serialization function - Deflate the object
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
			info.AddValue("iEnabled", iEnabled);
			info.AddValue("iLayout", iLayout);
			info.AddValue("iInParlourBin", iInParlourBin);
			info.AddValue("iInParlourBinMinimum", iInParlourBinMinimum);
			info.AddValue("iOutOfParlourBin", iOutOfParlourBin);
			info.AddValue("iOutOfParlourBinMinimum", iOutOfParlourBinMinimum);
			info.AddValue("iInParlourDailyFeedTotal", iInParlourDailyFeedTotal);
			info.AddValue("iInParlourLastUsedTimeStamp", iInParlourLastUsedTimeStamp);
			info.AddValue("iOutOfParlourDailyFeedTotal", iOutOfParlourDailyFeedTotal);
			info.AddValue("iOutOfParlourLastUsedTimeStamp", iOutOfParlourLastUsedTimeStamp);
		}
		/// <summary>
		/// Serialization ctor - Inflate the object
		/// </summary>
		private FeedUsageMonitor(SerializationInfo info, StreamingContext context)
        {
			iEnabled = info.GetBoolean("iEnabled");
			iLayout = (FeedUsageMonitorBinLayout)info.GetValue("iLayout", typeof(FeedUsageMonitorBinLayout));
			iInParlourBin = info.GetDouble("iInParlourBin");
			iOutOfParlourBin = info.GetDouble("iOutOfParlourBin");
			// Protect loading of new serialised data set.
			try
            {
				iInParlourBinMinimum = info.GetDouble("iInParlourBinMinimum");
				iOutOfParlourBinMinimum = info.GetDouble("iOutOfParlourBinMinimum");
			}
			catch { }
			/* Introduce Mini Totals from 2.5.0.8 - We calculately most recently when we get the feed usage, but we allow ops to hard code if they reset the log
			 * Protect loading of new serialised data set.
			 */
			try
			{
				iInParlourDailyFeedTotal = info.GetDouble("iInParlourDailyFeedTotal");
				iInParlourLastUsedTimeStamp = info.GetDateTime("iInParlourLastUsedTimeStamp");
				iOutOfParlourDailyFeedTotal = info.GetDouble("iOutOfParlourDailyFeedTotal");
				iOutOfParlourLastUsedTimeStamp = info.GetDateTime("iOutOfParlourLastUsedTimeStamp");
			}
			catch { }
		}
		#endregion
	}
}
