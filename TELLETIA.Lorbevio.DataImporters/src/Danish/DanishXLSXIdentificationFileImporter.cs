using TELLETIA.Micro.Data;
using TELLETIA.Localization;
using TELLETIA.Micro.Settings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TELLETIA.Lorbevio.DataImporters.Danish
{
    /// <summary>
    /// Holds the choices made in DanishXLSXIdentificationOptionsForm for one import.
    /// </summary>
    public class DanishXLSXIdentificationOptions
    {
        public string SheetName
        {
            set;
            get;
        }

        /// <summary>
        /// Zero-based index into the row's ItemArray.
        /// </summary>
        public int BrandNumberColumn
        {
            set;
            get;
        }

        /// <summary>
        /// Counts against the 16-character electronic id. A prefix longer than 16 gives PadLeft a
        /// negative width, which throws.
        /// </summary>
        public string ElectronicIDPrefix
        {
            set;
            get;
        }
    }

    /// <summary>
    /// Creates female animals from a chosen Excel sheet. Each national number gets a free brand
    /// tag: a letter from A to Z plus the last five characters of its electronic id.
    /// </summary>
    public class DanishXLSXIdentificationFileImporter : DataImporter
	{
		public DanishXLSXIdentificationFileImporter(AnimalCollection c)
			: base(c)
		{
		}

		/// <summary>
		/// A missing file throws FileNotFoundException before saves are disabled, and any later
		/// failure becomes FileFormatException. Saves are re-enabled in every case, cancel
		/// included.
		/// </summary>
		public override void Import(string path)
		{
            //  check if file exists
            if (!System.IO.File.Exists(path))
                throw new FileNotFoundException();

            //  get data from excel sheet
            try
            {
                //  disable saves
                iAnimalCollection.DisableSaves();

                DanishXLSXIdentificationOptions options;

                using (DataTable datatable = new DataTable())
                {
                    //  compose connection string
                    OleDbConnectionStringBuilder connectionstring = new OleDbConnectionStringBuilder();
                    // Needs the ACE OLE DB 12.0 provider installed, and Excel 12.0 opens .xlsx
                    // workbooks.
                    connectionstring.Provider = "Microsoft.ACE.OLEDB.12.0";
                    connectionstring.DataSource = path;
                    connectionstring["Extended Properties"] = "Excel 12.0";

                    using (OleDbConnection conn = new OleDbConnection(connectionstring.ConnectionString))
                    {
                        conn.Open();

                        Dictionary<string, string> sheets = new Dictionary<string, string>();

                        // Column 2 of the Tables schema is TABLE_NAME. For a sheet it carries the
                        // trailing $ that the bracketed queries rely on.
                        DataTable schema = conn.GetSchema("Tables");
                        foreach (DataRow dr in schema.Rows)
                        {
                            //  we take the text table name into account when constructing the reset of the query
                            string table_name = dr.ItemArray[2].ToString();
                            string sheet_columns = string.Empty;
                            
                            //  query data from table
                            using (OleDbDataAdapter a = new OleDbDataAdapter("select * from [" + table_name + "]", conn))
                            {
                                //  initialize a DataTable
                                using (DataTable t = new DataTable())
                                {
                                    //  note: the data is put in the den DataTable trino the DataAdapter Fill method
                                    //  this connects the handling of the excel sheet to a very generic method
                                    a.Fill(t);

                                    //  sanity-check do we actually got more than one row
                                    if (t.Rows.Count > 1)
                                    {
                                        sheet_columns = string.Empty;
                                        //  inspect second row
                                        foreach (object item in t.Rows[1].ItemArray)
                                        {
                                            // Only sheets with at least two rows are offered. The
                                            // second row, joined with commas, is shown as a
                                            // preview of the columns.
                                            sheet_columns += string.Format("{0},", item);
                                        }
                                        sheets.Add(table_name, sheet_columns.TrimEnd(new char[] { ',' }));
                                    }
                                }
                            }
                        }

                        //  try to get options from user
                        var optionswin = new DanishXLSXIdentificationOptionsForm(sheets);
                        // Cancel returns before any data is read, and the finally block still
                        // re-enables saves.
                        if (optionswin.ShowDialog() != DialogResult.OK)
                            return;

                        //  get options
                        options = optionswin.Options;
                        optionswin.Dispose();

                        //  this is a lazy way to get the data from the sheet into our DataTable (works)
                        using (OleDbDataAdapter a = new OleDbDataAdapter("select * from [" + options.SheetName + "]", conn))
                        {
                            //  note: the data is put in the den DataTable trino the DataAdapter Fill method
                            //  this connects the handling of the excel sheet to a very generic method
                            a.Fill(datatable);
                        }
                        conn.Close();
                    }

                    // Empty cells come back as DBNull, whose ToString is empty. Such rows are
                    // skipped but still report progress.
                    for (int r = 0; r < datatable.Rows.Count; r++)
                    {
                        //  get nation number
                        string nin = datatable.Rows[r].ItemArray[options.BrandNumberColumn].ToString();

                        //  sanity-check not empty values
                        if (nin.Length > 0)
                        {
                            //  compose electronic id
                            //  some countries i.e. Denmark, have the country prefixed the NIN so we need to take different prefix into consideration
                            string eid = options.ElectronicIDPrefix + nin.Replace("-", string.Empty).PadLeft(16 - options.ElectronicIDPrefix.Length, '0');

                            //  Loop through all possible brands to try to find a semi-unix and available brand number
                            //  the only problem with this approach is that there is only room for 26 animals with the same end numbers (but thats just the way the system was designed)
                            char brand = 'A';
                            // With prefix 208 and number 1234-56789, the electronic id is
                            // 2080000123456789 and the first tag is A56789. Numbers are compared
                            // as read, dashes included. A tag held by the same number only gets
                            // the electronic id as its tag code, and a free tag gets a new female.
                            // After Z the number is logged and skipped.
                            while (brand <= 'Z')
                            {
                                //  compose identification
                                string tag = string.Format("{0}{1}", brand, eid.Substring(eid.Length - 5, 5));

                                //  try to find animal in our collection
                                int i = iAnimalCollection.IndexOf(tag);

                                //  no animal found - we got a unique tag and a new animal
                                if (i == -1)
                                {
                                    //  add animal to our collection
                                    iAnimalCollection.Add(new FemaleAnimal(tag, eid) { NationalAnimalNumber = nin, QuickSort = true });
                                    break;
                                }

                                //  get animal
                                Animal a = iAnimalCollection[i];

                                //  check if electronic id for animal equals one i want to set (indicating that 2 identical eids have been read, so no brand is needed)
                                if (a.NationalAnimalNumber == nin)
                                {
                                    //  sanity-check
                                    a.TagCode = eid;
                                    break;
                                }
                                else
                                {
                                    //  on last possible brand mark error in eventlog
                                    if (brand == 'Z')
                                        EventLogWriter.WriteEntry("DanishXLSXIdentificationFileImporter: Error could not import " + nin + " as there were no brands left ot use", EventLogEntryType.Error, EventLogWriterSources.Default);
                                }

                                //  advance brand &  next try
                                brand++;
                            }
                        }

                        // r is zero-based, so the last report is Count - 1 of Count.
                        OnProgresschanged(r, datatable.Rows.Count);
                    }
                }
            }
			catch
			{
                // The original exception is discarded, and callers only see FileFormatException.
                throw new FileFormatException();
            }
            finally
            {
                //  re-enable saves
                iAnimalCollection.EnableSaves();
            }
        }

		public override void Export(string path)
		{
			throw new System.NotSupportedException();
		}

		public override string ToString()
		{
            return LocaleManager.GetUIString("DanishXLSXIdentificationFileImporter_Name");
        }

		public override System.Windows.Forms.OpenFileDialog FileDialog
		{
			get
			{
                OpenFileDialog o = base.FileDialog;
                o.Filter = LocaleManager.GetUIString("XLSX_OpenFileDialog_Filter");
				o.Title = LocaleManager.GetUIString("XLSX_OpenFileDialog_Title");
				return o;
			}
		}
	}
}
