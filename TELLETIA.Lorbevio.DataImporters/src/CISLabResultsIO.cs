using TELLETIA.Lorbevio.DataImporters.Properties;
using TELLETIA.Localization;
using TELLETIA.Micro.Data;
using TELLETIA.Micro.Settings;
using TELLETIA.Logging;
using ExcelDataReader;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters {
	/// <summary>
	/// Class for importing milk recordings from CIS lab result files.
	/// </summary>
	public class CISLabResultsIO : RecordingIOBase, IRecordingFileImporter {
		/// <summary>
		/// Options used for importing data.
		/// </summary>
		public CISLabResultsImporterOptions Options { get; set; }

		/// <summary>
		/// Indicates if the importer will be using an interactive <see cref="Form"/> in <see cref="RecordingIOBase.ShowOptionsDialog"/>.
		/// </summary>
		public bool UsesOptionsForm => false;

		/// <summary>
		/// Name of the importer, displayed in the tool menu.
		/// </summary>
		public string ToolName { get; } = T._("CIS Lab Results MIR file importer");

		/// <summary>
		/// File filter used in <see cref="OpenFileDialog"/>.
		/// </summary>
		public string FileFilter => "CIS MIR (*.xls;*.xlsx)|*.xls;*.xlsx";

		/// <summary>
		/// .Net number format used when parsing numbers. Not used by the importer.
		/// Instead, we're relying on ExcellDataReader to format the numbers appropriately.
		/// </summary>
		public static System.Globalization.NumberStyles NumberStyles => System.Globalization.NumberStyles.Any;
		/// <summary>
		/// Services required by the data converter. Cannot be used before <see cref="Initialize"/> has been called.
		/// </summary>
		private IAnimalRestService AnimalRestService { get; set; }

		/// <summary>
		/// List of animal names which were imported for which no corresponding animal could be found in COW.
		/// </summary>
		private List<string> UnknownAnimalList { get; } = new List<string>();

		/// <summary>
		/// Opens the file from path given and retrieves the contents to an in memory list.
		/// </summary>
		/// <param name="path">File system path to a file to open.</param>
		/// <param name="list"></param>
		/// <returns>Number of animals found in the file.</returns>
		public int OpenFile(string path, Session session, List<ILorbevioData> list) {
			var animals = new Dictionary<string, MilkAnimal>();

			if (!File.Exists(path))
				throw new UnauthorizedAccessException($"{T._("Unable to open the file at")}: {path}");
			if (null == session)
				throw new ArgumentNullException("session");

			var data = ReadFile(path);
			var animals_with_mir = data.Item1;
			var unknown_animals = data.Item2;

			// Unknown names build up across calls on the same instance, and each name is kept
			// once.
			foreach(var a in unknown_animals ?? Enumerable.Empty<string>()) {
				if(!UnknownAnimalList.Contains(a)) {
					UnknownAnimalList.Add(a);
				}
			}

			// some animals may have missing attributes if the MIRs for the animal are missing the attributes for the animal
			foreach (var a in animals_with_mir) {
				// Keyed by NationalNumber, so a later animal with the same number replaces the
				// earlier one. For example, two entries sharing one number give a count of 1, not
				// 2.
				animals[a.NationalNumber] = a;
			}

			foreach (var entry in animals) {
				list.Add(entry.Value);
			}

			return animals.Count;
		}

		/// <summary>
		/// Sets the default options for this converter to be used for this pass. Because each pass through the source file uses different options in most cases, the options apply to each pass through the source file, but options may differ in between passes.
		/// </summary>
		/// <param name="options"><see cref="RecordingFileImorterOptions"/> to apply to this pass.</param>
		public void SetOptions(RecordingFileImorterOptions options) {
			// A null argument falls back to defaults: CreateAnimals true, CreateMilkRecordings
			// false.
			if (options != null) {
				Options = options as CISLabResultsImporterOptions;
			} else {
				Options = new CISLabResultsImporterOptions();
			}
		}

		/// <summary>
		/// Displays external configuration dialog for the data converter.
		/// </summary>
		/// <param name="owner">Parent form for the form to show.</param>
		/// <returns><see cref="RecordingFileImorterOptions"/> containing the options chosen by the user.</returns>
		public RecordingFileImorterOptions ShowOptionsDialog(Form owner) {
			var form = new CISLabResultsImporterOptionsForm();

			// Cancel or closing the dialog returns null, which SetOptions turns into defaults.
			if (DialogResult.OK == form.ShowDialog(owner)) {
				return form.Options;
			}

			return null;
		}

		/// <summary>
		/// Constructs a new instance of the <see cref="CISLabResultsIO"/> class.
		/// </summary>
		public CISLabResultsIO() {
			this.Options = new CISLabResultsImporterOptions();
		}

		/// <summary>
		/// Initializes the data converter to the point where it can run. Inverts can be used, but converters work on <see cref="RawData"/> objects.
		/// </summary>
		/// <param name="settingsman">Settings manager.</param>
		/// <param name="navman">Gives the data converter the ability to navigate around the application to select or create <see cref="RawData"/>.</param>
		/// <param name="dialog">Allows the data converter to ask the user questions in a <see cref="Form"/>.</param>
		/// <param name="svcman">Services necessary for the data converter to perform its function.</param>
		/// <param name="progress">Allows the data converter to report information back to the host application about its progress.</param>
		public override void Initialize(ISettingsManager settingsman, INavigationManager navman, IDialogBox dialog, IServiceManager svcman, IProgressManager progress) {
			base.Initialize(settingsman, navman, dialog, svcman, progress);

			// ReadFile needs this service and it is only set here, so Initialize must run before
			// OpenFile.
			AnimalRestService = svcman.Retrieve<IAnimalRestService>();
		}

		private Tuple<List<MilkAnimal>, List<string>> ReadFile(string path) {
			var data = new DataSet();

			// read into a list the values from the file matching the filter (MIR header column names)
			var animals = new List<MilkAnimal>();
			var animals_with_mir = new List<MilkAnimal>();
			var unknown_animals = new List<string>();

			using (var stream = File.Open(path, FileMode.Open, FileAccess.Read)) {
				IExcelDataReader reader;

				// The extension test is exact and case-sensitive. Only ".xls" gets the binary
				// reader, and anything else, including ".XLS", goes to the Open XML reader.
				if (Path.GetExtension(path) == ".xls") {
					reader = ExcelReaderFactory.CreateBinaryReader(stream);
				} else {
					reader = ExcelReaderFactory.CreateOpenXmlReader(stream);
				}

				// The sheet is read into the DataSet inside the using block because the stream
				// closes when the block ends.
				data = reader.AsDataSet();
			}

			if (null == data || data.Tables.Count < 1) {
				Logger.Log(
					LogLevel.ERROR,
					Resources.ExceptionMessage_EmptyDatasetInExcelFile,
					path,
					new UnreadableFileException(string.Format(Resources.ExceptionMessage_EmptyDatasetInExcelFile, path)),
					true);
			}

			var lab_results = data.Tables[0];
			var first_data_row = 2;
			var row = first_data_row; // exclude the first two rows

			try {
				// The sheet is read without a header row, so its columns are found by the names in
				// the row above the first data row.
				var header = lab_results.Rows[first_data_row - 1].ItemArray.Select(c => c.ToString()).ToList();
				for (; row < lab_results.Rows.Count; row++) {
					var animal_num = lab_results.Rows[row][header.IndexOf(ImportedCISLabResultsColumns.AnimalNo)].ToString();
					// An empty or non-numeric session cell makes int.Parse throw, which ends the
					// import through the catch.
					var session_num = int.Parse(lab_results.Rows[row][header.IndexOf(ImportedCISLabResultsColumns.SessionNo)].ToString());
					// The local list is searched first, so a repeated animal and session pair does
					// not query the service again.
					var animal = animals.FirstOrDefault(a => a.AVGAnimId == animal_num && a.CodStorico == session_num);

					if (null == animal) {
						// Result blocks until the service answers, and a failed request throws
						// here and is caught below.
						var list = AnimalRestService.List(new MilkAnimalsQuery() {
							CodStorico = session_num,
							AVGAnimId = animal_num
						}).Result;
						animal = (list?.Items.Any() ?? false) ? list.Items.FirstOrDefault() : null;

						if (animal == null) {
							if (Options.CreateAnimals) {
								// Sex comes from the first character, so "M123" gives MASCHIO
								// true. An empty animal number makes animal_num[0] throw and ends
								// the loop.
								animal = AnimalRestService.Create(new MilkAnimalSaveModel {
									ANIMID = animal_num,
									AVGAnimId = animal_num,
									CODSTORICO = session_num,
									MASCHIO = animal_num[0] == 'M',
									DATANASC = DateTime.Now
								}).Result;
							} else {
								if (!UnknownAnimalList.Contains(animal_num)) {
									UnknownAnimalList.Add(animal_num);
								}
							}
						}
					}
						
					if (null != animal) {
						animals.Add(animal);
					}
				}
			} catch (Exception e) {
				Logger.Log(
					LogLevel.ERROR,
					Resources.ExceptionMessage_UnknownDataFormatCheckingFirstTwoColumnsOfOneLine,
					(row + 1).ToString(),
					new UnreadableFileException(
						string.Format(Resources.ExceptionMessage_UnknownDataFormatCheckingFirstTwoColumnsOfOneLine, (row + 1).ToString()),
						e),
					true);
			}

			return Tuple.Create(animals, unknown_animals);
		}
	}
}
