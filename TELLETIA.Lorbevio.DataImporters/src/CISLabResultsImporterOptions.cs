namespace TELLETIA.Lorbevio.DataImporters {
	/// <summary>
	/// Options for the report file importer.
	/// </summary>
	public class CISLabResultsImporterOptions : RecordingFileImorterOptions {
		/// <summary>
		/// Flag indicating if missing animals should be created during the import of milk recordings
		/// or skipped.
		/// </summary>
		public bool CreateAnimals { get; set; } = true;
		/// <summary>
		/// Flag indicating if missing recordings should be created during the import of milk recordings
		/// or skipped.
		/// </summary>
		public bool CreateMilkRecordings { get; set; } = false;
	}
}
