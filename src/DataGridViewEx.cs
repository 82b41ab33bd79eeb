/*
 * Extends DataGridView with numbered row headers, a row context menu and import of an Excel sheet
 * into existing rows. The constructor attaches one ContextMenuStrip to the row template. Opened
 * enables its last item by selection, and ItemClicked dispatches on lowercased item text to
 * browser printing, row deletion or clearing the data source. OnRowPostPaint draws each row number
 * and widens the header column to fit it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using Support;

/// <summary>
/// DataGridView with row numbers and a context menu
/// </summary>
public class DataGridViewEx : DataGridView {
    private ContextMenuStrip contextMenu;
    /// <summary>
    /// Create a new DataGridViewEx instance
    /// </summary>
    public DataGridViewEx() {
        this.contextMenu = new ContextMenuStrip();
        this.contextMenu.Items.Add(StringTable.GetString7());
        this.contextMenu.Items.Add(StringTable.GetString8());
        this.contextMenu.Items.Add(StringTable.GetString92());
        this.contextMenu.Items.Add(StringTable.GetString8());
        this.contextMenu.Items.Add(StringTable.GetString93());
        this.contextMenu.Items.Add(StringTable.GetString8());
        this.contextMenu.Items.Add(StringTable.GetString94());
        this.contextMenu.ItemClicked += this.OnContextMenuItemClicked;
        this.contextMenu.Opened += this.OnContextMenuOpened;
        // Set on the row template so that rows created from it carry this menu.
        this.RowTemplate.ContextMenuStrip = this.contextMenu;
    }
    /// <summary>
    /// Enables the last menu item only when rows are selected
    /// </summary>
    private void OnContextMenuOpened(object sender, EventArgs e) {
        if (sender is ContextMenuStrip contextMenuStrip) {
            contextMenuStrip.Items[contextMenuStrip.Items.Count - 1].Enabled = (this.SelectedRows.Count > 0);
        }
    }
    /// <summary>
    /// Compares the lowercased item text with StringTable values, so menu texts must match these in
    /// lowercase, and unmatched text does nothing. One match only closes the menu; deletion goes
    /// through ProcessDeleteKey to follow the grid's own Delete key handling.
    /// </summary>
    private void OnContextMenuItemClicked(object sender, ToolStripItemClickedEventArgs e) {
        string text = e.ClickedItem.Text;
        this.contextMenu.Hide();
        if (text.ToLower() == StringTable.GetString95()) {
            DocumentExporter.ShowGridInBrowser(this, null, null);
            return;
        }
        if (text.ToLower() == StringTable.GetString96()) {
            return;
        }
        if (text.ToLower() == StringTable.GetString97()) {
            this.ProcessDeleteKey(Keys.Delete);
            return;
        }
        if (text.ToLower() == StringTable.GetString98()) {
            this.DataSource = null;
        }
    }
    /// <summary>
    /// Import from excel for this DataGridView
    /// </summary>
    /// <param name="filePath">.the excel file</param>
    public void ImportFromExcel(string filePath) {
        try {
            OleDbConnection oleDbConnection = new OleDbConnection(string.Format(StringTable.GetString99(), filePath));
            OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(StringTable.GetString100(), oleDbConnection);
            DataSet dataSet = new DataSet();
            // Fill opens and closes the connection itself, and only the first table of the result
            // is read.
            oleDbDataAdapter.Fill(dataSet);
            DataTable dataTable = dataSet.Tables[0];
            int count = dataTable.Rows.Count;
            int count2 = this.Columns.Count;
            int count3 = dataTable.Columns.Count;
            if (count3 == 0) {
                return;
            }
            string[] array = new string[count3];
            for (int i = 0; i < count3; i++) {
                array[i] = dataTable.Columns[i].ColumnName;
            }
            // Values are written into existing grid rows by sheet row index, so the grid needs at
            // least as many rows as the sheet, or the catch shows the error box. Grid columns are
            // matched by Name against the sheet's column names.
            for (int j = 0; j < count; j++) {
                DataRow dataRow = dataTable.Rows[j];
                for (int k = 0; k < count2; k++) {
                    string name = this.Columns[k].Name;
                    if (array.Contains(name)) {
                        DataGridViewColumn dataGridViewColumn = this.Columns[k];
                        string text = dataRow[name].ToString();
                        // Combo box cells only take text already in their Items, which avoids the
                        // grid's value-not-in-list error; other cells take the text as it is.
                        if (!dataGridViewColumn.CellType.Equals(typeof(DataGridViewComboBoxCell)) || ((DataGridViewComboBoxColumn)dataGridViewColumn).Items.Contains(text)) {
                            this.Rows[j].Cells[k].Value = text;
                        }
                    }
                }
            }
            oleDbConnection.Close();
        } catch (Exception) {
            MessageBox.Show(StringTable.GetString101(), StringTable.GetString102());
        }
    }
    protected override void OnRowPostPaint(DataGridViewRowPostPaintEventArgs e) {
        // Numbers are 1-based and left-padded with StringTable.GetString51 to the digit count of
        // RowCount, so with 120 rows the row at index 4 gets three characters.
        string text = "" + (e.RowIndex + 1);
        while (text.Length < RowCount.ToString().Length) {
            text = StringTable.GetString51() + text;
        }
        SizeF sizeF = e.Graphics.MeasureString(text, this.Font);
        // Header width only grows: it is raised to text width plus 20 when narrower, and never
        // reduced.
        if (RowHeadersWidth < (int)(sizeF.Width + 20f)) {
            this.RowHeadersWidth = (int)(sizeF.Width + 20f);
        }
        Brush brush = SystemBrushes.ControlText;
        // Drawn 15 pixels in from the row's left edge and centred vertically as Y + (row height -
        // text height) / 2.
        e.Graphics.DrawString(text, this.Font, brush, float.Parse(string.Concat(e.RowBounds.Location.X + 15)), e.RowBounds.Location.Y + (e.RowBounds.Height - sizeF.Height) / 2f);
        base.OnRowPostPaint(e);
    }
}
