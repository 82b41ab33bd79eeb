/*
 * Builds and fills WinForms DataGridViewEx grids. CreateDataGrid applies the shared grid settings,
 * adds one typed column per entry in parallel name, type and default arrays, and then adds blank
 * rows. InitializeDataGrid applies the same settings without columns or rows. FillDataGrid appends
 * rows from dictionaries matched to the columns. CreateAndFillDataGrid binds a grid to a read-only
 * DataTable built from column arrays, and DataFrom builds such a table from JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using TestCentre;
using ZenteVia;
using System.Data;
using System.Web.Script.Serialization;

namespace ZenteVia
{
    public static class DataTableGenerator
    {
        public static DataGridViewEx CreateDataGrid(
            string[] columns,
            Type[] columnsType,
            object[] defaultValues,
            int noRow = 4,
            bool deletable = false,
            bool addable = false,
            bool editable = true,
            bool orderCol = false,
            bool autoSize = true,
            int minWidth = 600,
            int colHeaderHeight = 30)
        {
            DataGridViewEx dataGrid = new DataGridViewEx();
            dataGrid.AllowUserToDeleteRows = deletable;
            dataGrid.AllowUserToAddRows = addable;
            dataGrid.AllowUserToOrderColumns = orderCol;
            dataGrid.AutoSize = autoSize;
            dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGrid.ColumnHeadersHeight = colHeaderHeight;
            dataGrid.MinimumSize = new Size(minWidth, 0);

            // columnsType and defaultValues are indexed in step with columns, so each must be at
            // least as long, or an IndexOutOfRangeException is thrown.
            int columnsLength = columns.Count();

            for (int i = 0; i < columnsLength; i++)
            {
                string column = columns[i];
                Type columnType = columnsType[i];

                if (columnType == typeof(string) || columnType == typeof(int))
                {
                    // Raising ColumnCount appends a default text box column, whose name is set
                    // below.
                    dataGrid.ColumnCount += 1;
                }
                /// Combo Box Type
                else if (columnType == typeof(ComboBox))
                {
                    DataGridViewComboBoxColumn comboBoxCell = new DataGridViewComboBoxColumn();
                    // The default value here must be a string array of choices; any other type
                    // fails the cast.
                    comboBoxCell.Items.AddRange((string[])defaultValues[i]);
                    comboBoxCell.HeaderText = column;
                    dataGrid.Columns.Add(comboBoxCell);
                }
                else if (columnType == typeof(CheckBox))
                {
                    DataGridViewCheckBoxColumn checkBoxCell = new DataGridViewCheckBoxColumn();
                    checkBoxCell.HeaderText = column;
                    dataGrid.Columns.Add(checkBoxCell);
                }
                else if (columnType == typeof(Image))
                {
                    DataGridViewImageColumn imageCell = new DataGridViewImageColumn();
                    imageCell.HeaderText = column;
                    imageCell.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                    // A string default is treated as a file path, loaded with Image.FromFile
                    // (which throws if the file is missing), and kept in Tag. Otherwise the
                    // default must already be an Image, and a null default throws at GetType.
                    if (defaultValues[i].GetType() == typeof(string))
                    {
                        string imageURL = (string)defaultValues[i];
                        imageCell.Image = Image.FromFile(imageURL);
                        imageCell.Tag = imageURL;
                    }
                    else
                    {
                        imageCell.Image = (Image)defaultValues[i];
                    }
                    dataGrid.Columns.Add(imageCell);
                }
                else if (columnType == typeof(Button))
                {
                    DataGridViewButtonColumn buttonCell = new DataGridViewButtonColumn();
                    buttonCell.HeaderText = column;
                    buttonCell.Text = (String)defaultValues[i];
                    dataGrid.Columns.Add(buttonCell);
                }
                else
                {
                    dataGrid.ColumnCount += 1;
                }

                // Columns[i] lines up with the column just added, since every type adds one
                // column; any other type becomes a plain text column.
                dataGrid.Columns[i].Name = column;
                // When editable is false, every column becomes read-only, including check box,
                // combo and button columns.
                dataGrid.Columns[dataGrid.Columns.Count - 1].ReadOnly = !editable;
            }

            if (noRow > 0)
            {
                // Rows.Add(count) adds that many blank rows. With addable true, the new-row
                // placeholder appears after them, so noRow 4 displays five rows.
                dataGrid.Rows.Add(noRow);
            }

            return dataGrid;
        }

        public static DataGridViewEx InitializeDataGrid(
            int noRow = 4,
            bool deletable = false,
            bool addable = false,
            bool editable = true,
            bool orderCol = false,
            bool autoSize = true,
            int minWidth = 600,
            int colHeaderHeight = 30)
        {
            DataGridViewEx dataGrid = new DataGridViewEx();
            dataGrid.AllowUserToDeleteRows = deletable;
            dataGrid.AllowUserToAddRows = addable;
            dataGrid.AllowUserToOrderColumns = orderCol;
            dataGrid.AutoSize = autoSize;
            dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            dataGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            dataGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGrid.ColumnHeadersHeight = colHeaderHeight;
            dataGrid.MinimumSize = new Size(minWidth, 0);

            return dataGrid;
        }

        public static void FillDataGrid(DataGridViewEx dataGrid, List<Dictionary<string, string>> data)
        {
            int columnCounts = dataGrid.Columns.Count;
            int rowCounts = dataGrid.Rows.Count;

            // Example: data [{Name: A}] on a grid with Name and Age columns appends one row with
            // Name set to A and Age left blank.
            foreach (Dictionary<string, string> dataRow in data)
            {
                rowCounts = dataGrid.Rows.Add(1);
                // Tracks the index of the new row plus one, taken from Rows.Add so the placeholder
                // new row is skipped when AllowUserToAddRows is on.
                rowCounts++;

                for (int i = 0; i < columnCounts; i++)
                {
                    // The key is checked against HeaderText but the cell is found by column Name,
                    // so both must equal the key or Cells[...] throws. Keys with no matching
                    // header are ignored, and missing keys leave their cells blank.
                    string columnName = dataGrid.Columns[i].HeaderText;
                    if (dataRow.ContainsKey(columnName))
                        dataGrid.Rows[rowCounts - 1].Cells[columnName].Value = dataRow[columnName];
                }
            }
        }

        /// <summary>
        /// This function will create a sample datagrid which contains all columns and rows as provided in the data
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static DataGridViewEx CreateAndFillDataGrid(Dictionary<string, string[]> data)
        {
            // Column order follows the dictionary's key enumeration order.
            var columns = data.Keys.ToArray();
            int columnsLength = columns.Length;

            Type[] columnsType = new Type[columnsLength];

            DataTable dataTable = new DataTable();

            for (int i = 0; i < columnsLength; i++)
            {
                columnsType[i] = typeof(string);

                DataColumn dataColumn = dataTable.Columns.Add(columns[i], typeof(string));
                dataColumn.ReadOnly = true;
            }

            // The row count comes from the first column's array. An empty dictionary throws here,
            // a shorter array in another column throws at the cell read, and a longer one is cut
            // off.
            int rowsLength = data[columns[0]].Length;

            // The second argument makes rows deletable; InitializeDataGrid adds no rows of its
            // own, so every row comes from the bound table.
            DataGridViewEx dataGrid = DataTableGenerator.InitializeDataGrid(4, true);

            for (int j = 0; j < rowsLength; j++)
            {
                DataRow dataRow = dataTable.NewRow();

                for (int i = 0; i < columnsLength; i++)
                {
                    string column = columns[i];
                    string cell = data[column][j];

                    dataRow[i] = cell;
                }

                dataTable.Rows.Add(dataRow);
            }

            // Binding generates the grid columns from the table, and the read-only DataColumns
            // keep the bound cells from being edited.
            dataGrid.DataSource = dataTable;

            return dataGrid;
        }

        public static DataTable DataFrom(string jsonColumns, string jsonRows)
        {
            DataTable data = new DataTable();

            // Returns an empty table when either text, after trimming, equals the ovo() or
            // GetString11() value; a null argument throws at Trim.
            if (jsonColumns.Trim() == Support.StringTable.ovo() || jsonRows.Trim() == Support.StringTable.ovo() || jsonColumns.Trim() == Support.StringTable.GetString11() || jsonRows.Trim() == Support.StringTable.GetString11())
                return data;

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            string[] columns = serializer.Deserialize<string[]>(jsonColumns);
            // Parse failures from JavaScriptSerializer are not caught and reach the caller.
            string[][] rows = serializer.Deserialize<string[][]>(jsonRows);

            foreach (var column in columns)
                data.Columns.Add(column, typeof(string)).ReadOnly = true;

            foreach (var row in rows)
                data.Rows.Add(row);

            return data;
        }

    }
}
