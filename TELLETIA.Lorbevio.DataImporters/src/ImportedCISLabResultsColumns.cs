using TELLETIA.Micro.Data;
using TELLETIA.Logging;

namespace TELLETIA.Lorbevio.DataImporters {
	/// <summary>
	/// Defines column names for importing CIS lab result files.
	/// </summary>
	public class ImportedCISLabResultsColumns : ImportedOpenFileColumns {
		/// <summary>
		/// Animal identification column name.
		/// </summary>
		public const string AnimalNo = "ANIMALE_N";

		/// <summary>
		/// Session identification column name.
		/// </summary>
		public const string SessionNo = "SESSIONE";
	}
}
