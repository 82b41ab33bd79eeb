using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using TestCentre;
using MiniExcelLibs;
using System.Windows.Forms;
using System.Drawing;
using MiniExcelLibs.Csv;
using MiniExcelLibs.OpenXml;
using Support;

namespace App.Services
{
	internal class ExcelExporter
	{
		public static bool SaveTables(string filename, BaseTable[] dataTables, string sheetName = "Sheet1")
		{
			List<Dictionary<string, object>> values = new List<Dictionary<string, object>>();
      foreach (var tb in dataTables)
      {
				values.Add(tb.ToExportData());
			}

			return SaveRecords(filename, values, sheetName);
    }


  /// <summary>
  /// Returns false instead of throwing when the save fails.
  /// </summary>
  public static bool SaveRecords(string filename, List<Dictionary<string, object>> Values, string sheetName = "Sheet1")
		{
			try
			{
				// The file extension chooses the format: comma-separated text, otherwise a
				// workbook with no table style.
				if (filename.EndsWith(StringTable.oro()))
				{
					CsvConfiguration config = new CsvConfiguration()
					{
						Seperator = ','
					};
					MiniExcel.SaveAs(filename, Values, printHeader: true, StringTable.pki(), MiniExcelLibs.ExcelType.UNKNOWN, config);
				}
				else
				{
					OpenXmlConfiguration config = new OpenXmlConfiguration()
					{
						TableStyles = TableStyles.None,
					};
					MiniExcel.SaveAs(filename, Values, printHeader: true, sheetName, MiniExcelLibs.ExcelType.UNKNOWN, config);
				}
				return true;
			}
			catch
			{
			}
			return false;
		}

		public static DataTable ToDataTable(BaseTable[] dataTables)
		{
      DataTable dt = new DataTable();
      if (dataTables.Length == 0)
			{
				return dt;
      }
      List<Dictionary<string, object>> values = new List<Dictionary<string, object>>();
      foreach (var tb in dataTables)
      {
        values.Add(tb.ToExportData());
      }
			return ToDataTable(values);
    }

    public static DataTable ToDataTable(List<Dictionary<string, object>> dataTables)
		{
				DataTable dt = new DataTable();
      if (dataTables.Count == 0)
      {
        return dt;
      }
      // Columns come from the first record's keys; a later record that lacks one of these keys
      // throws KeyNotFoundException.
      string[] columnNames = dataTables[0].Keys.ToArray();

			int colCount = columnNames.Length;
			Type[] columnTypes = new Type[colCount];
    	for (int i = 0; i < colCount; i++)
			{
				columnTypes[i] = typeof(string);
				// Every column is typed string and made read-only, so each value is stored in its
				// string form.
				DataColumn dc = dt.Columns.Add(columnNames[i], typeof(string));
				dc.ReadOnly = true;
			}

			int rowCount = dataTables.Count;
			for (var i = 0; i < rowCount; i++)
			{
				DataRow newRow = dt.NewRow();
				for (var j = 0; j < colCount; j++)
				{
					newRow[j] = dataTables[i][columnNames[j]];
				}
				dt.Rows.Add(newRow);
			}
			return dt;
		}

    /// <summary>
    /// The printer is set to fixed column widths and page numbers in the footer.
    /// </summary>
    public static void PrintGrid(DataGridView dgv, string title = "", string footer = "")
    {
			DGVPrinterHelper.DGVPrinter printer = new DGVPrinterHelper.DGVPrinter()
			{
				Title = title,
				PageNumbers = true,
				PageNumberInHeader = false,
				PorportionalColumns = false,
				HeaderCellAlignment = StringAlignment.Near,
				Footer = footer,
				FooterSpacing = 10f,
			};
			printer.PrintDataGridView(dgv);
		}
	}
}
