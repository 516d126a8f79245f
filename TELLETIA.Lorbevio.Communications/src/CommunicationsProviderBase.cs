using TELLETIA.Micro.Data;

namespace TELLETIA.Lorbevio.Communications
{
	/// <summary>
	/// This class defines some common data to all Lorbevio communications providers.
	/// It should not itself be instantiated directly
	/// 
	/// Note this data is ONLY shared by providers - it is NOT to be a link between the gui
	/// and this base class - since the gui does not know what providers will be instantiated
	/// 
	/// </summary>
	public abstract class CommunicationsProviderBase
	{
		#region Attributes

		/// <summary>
		/// Set and cleared only by derived providers; the base exposes them read-only so callers
		/// such as the dialog can poll connection state.
		/// </summary>
		protected bool iIsConnected;
		protected bool iIsConnecting;
		protected AnimalCollection iAnimalCollection;
		
		/// <summary>
		/// We provide this variable to indicate if communications operations should be canceled
		/// when tied to a GUI dialog, this will be set to true if the cancel button has been pressed
		/// </summary>
		protected bool iCancelCommunications;

		#endregion Attributes

		#region Methods

		/// <summary>
		/// Writes data to the communications device
		/// </summary>
		/// <returns>Returns a bool indicating if the operations completed successfully</returns>
		public abstract bool Upload();
		/// <summary>
		/// Empties the communications device
		/// </summary>
		/// <returns>Returns a bool indicating if the operations completed successfully</returns>
		public abstract bool Delete();
		/// <summary>
		/// Reads data from the communications device
		/// </summary>
		/// <returns>Returns a bool indicating if the operations completed successfully</returns>
		public abstract bool Download();

		#endregion Methods

		#region Accessors

		public bool IsConnected
		{
			get { return iIsConnected; }
		}
		
		public bool IsConnecting
		{
			get { return iIsConnecting; }
		}

		/// <summary>
		/// Cancel is cooperative: setting it only raises the flag, and each provider must check it
		/// between steps and stop on its own.
		/// </summary>
		public bool Cancel
		{
			get { return iCancelCommunications; }
			set { iCancelCommunications = value; }
		}

		#endregion Accessors

		#region Events

		public event CommunicationsProgressChangedEventHandler ProgressChanged;
		/// <summary>
		/// Raised on the caller's thread; a handler that touches controls must run where that
		/// thread owns them, as the dialog does.
		/// </summary>
		protected virtual void OnProgressChanged(CommunicationsProgressChangedEventArgs e)
		{
			if (ProgressChanged != null)
			{
				ProgressChanged(this, e);
			}
		}
		#endregion Events

		#region Configurable properties

		/// <summary>
		/// This flag is useful for information what to do during Delete, Upload and Download.
		/// </summary>
		protected bool iAllowUserInterface = true;
		/// <summary>
		/// The NatWeigh machine has a different delete upload schema, that needs special treatment.
		/// </summary>
		protected bool iAllowDelete = true;
		/// <summary>
		/// The PCeID chip mat stores the time on the chip mat itself, wo no need to update it.
		/// </summary>
		protected bool iAllowTimeUpdate = true;

		#endregion Configurable properties


		/// <summary>
		/// Protected so only concrete providers can build one; the three flags are fixed here and
		/// never changed afterwards by the base.
		/// </summary>
		protected CommunicationsProviderBase(AnimalCollection c, bool allowUserInterface, bool allowDelete, bool allowTimeUpdate)
		{
			iAnimalCollection = c;
			iAllowUserInterface = allowUserInterface;
			iAllowDelete = allowDelete;
			iAllowTimeUpdate = allowTimeUpdate;
		}

		/// <summary>
		/// Left null until a provider records a failure, so callers should check for null before
		/// showing it.
		/// </summary>
		public string ErrorInformation { get; protected set; }
	}
}
