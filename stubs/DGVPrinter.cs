// Stands in for DGVPrinter (the DataGridView printing library, namespace DGVPrinterHelper), which is
// not served here: the members the program calls, printing the grid's visible columns and rows
// through Windows Forms' PrintDocument and PrintDialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace DGVPrinterHelper
{
    /// <summary>
    /// The cell being drawn, for owner-draw handlers.
    /// </summary>
    public class DGVCellDrawingEventArgs : EventArgs
    {
    }

    public class DGVPrinter
    {
        public string Title { get; set; }
        public string Footer { get; set; }
        public float FooterSpacing { get; set; }
        public bool PageNumbers { get; set; }
        public bool PageNumberInHeader { get; set; }
        /// <summary>
        /// Columns share the page width in proportion to their widths; otherwise they keep them.
        /// </summary>
        public bool PorportionalColumns { get; set; }
        public StringAlignment HeaderCellAlignment { get; set; }

        /// <summary>
        /// Asks for a printer, then prints the title, the header row, the visible rows (as many
        /// pages as they need) and the footer with the page number.
        /// </summary>
        public void PrintDataGridView(DataGridView grid)
        {
            using (PrintDocument document = CreateDocument(grid))
            using (PrintDialog dialog = new PrintDialog { Document = document, UseEXDialog = true })
            {
                if (dialog.ShowDialog() == DialogResult.OK) document.Print();
            }
        }

        private PrintDocument CreateDocument(DataGridView grid)
        {
            List<DataGridViewColumn> columns = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            List<DataGridViewRow> rows = grid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible && !r.IsNewRow).ToList();
            PrintDocument document = new PrintDocument { DocumentName = Title ?? "" };
            int next = 0, page = 0;
            document.BeginPrint += (s, e) => { next = 0; page = 0; };
            document.PrintPage += (s, e) =>
            {
                page++;
                Graphics g = e.Graphics;
                RectangleF area = e.MarginBounds;
                Font font = grid.Font;
                Font bold = new Font(font, FontStyle.Bold);
                float total = columns.Sum(c => (float)c.Width);
                float scale = PorportionalColumns || total > area.Width ? area.Width / Math.Max(1, total) : 1f;
                float y = area.Top;
                string pageText = PageNumbers ? "Page " + page : "";
                if (!string.IsNullOrEmpty(Title))
                {
                    g.DrawString(Title, bold, Brushes.Black, area.Left, y);
                    y += bold.GetHeight(g) + 6;
                }
                if (PageNumberInHeader && pageText != "")
                {
                    g.DrawString(pageText, font, Brushes.Black, area.Left, y);
                    y += font.GetHeight(g) + 4;
                }
                float rowHeight = font.GetHeight(g) + 6;
                StringFormat headerFormat = new StringFormat { Alignment = HeaderCellAlignment, Trimming = StringTrimming.EllipsisCharacter };
                StringFormat cellFormat = new StringFormat { Trimming = StringTrimming.EllipsisCharacter };
                float x = area.Left;
                foreach (DataGridViewColumn column in columns)
                {
                    RectangleF cell = new RectangleF(x, y, column.Width * scale, rowHeight);
                    g.DrawRectangle(Pens.Black, cell.X, cell.Y, cell.Width, cell.Height);
                    g.DrawString(column.HeaderText, bold, Brushes.Black, cell, headerFormat);
                    x += cell.Width;
                }
                y += rowHeight;
                float footerHeight = font.GetHeight(g) + FooterSpacing;
                while (next < rows.Count && y + rowHeight <= area.Bottom - footerHeight)
                {
                    x = area.Left;
                    foreach (DataGridViewColumn column in columns)
                    {
                        RectangleF cell = new RectangleF(x, y, column.Width * scale, rowHeight);
                        g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                        g.DrawString(Convert.ToString(rows[next].Cells[column.Index].FormattedValue), font, Brushes.Black, cell, cellFormat);
                        x += cell.Width;
                    }
                    y += rowHeight;
                    next++;
                }
                string footer = string.Join("   ", new[] { Footer, PageNumberInHeader ? "" : pageText }.Where(t => !string.IsNullOrEmpty(t)));
                g.DrawString(footer, font, Brushes.Black, area.Left, area.Bottom - font.GetHeight(g));
                bold.Dispose();
                e.HasMorePages = next < rows.Count;
            };
            return document;
        }
    }
}
