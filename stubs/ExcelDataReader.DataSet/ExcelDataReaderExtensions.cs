// Stand-in for the AsDataSet extension of the ExcelDataReader.DataSet package, which the package
// registry here does not serve; ExcelDataReader itself is the real package. Only the member that
// the importers call is here: every sheet becomes a table named after the sheet, with columns
// Column0, Column1, ... and one row for each row of the sheet, empty cells as DBNull.
using System;
using System.Data;

namespace ExcelDataReader
{
    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader)
        {
            DataSet dataSet = new DataSet();
            do
            {
                DataTable table = new DataTable(reader.Name);
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add("Column" + i, typeof(object));
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < reader.FieldCount; i++)
                        values[i] = reader.GetValue(i) ?? DBNull.Value;
                    table.Rows.Add(values);
                }
                dataSet.Tables.Add(table);
            } while (reader.NextResult());
            return dataSet;
        }
    }
}
