/*
 * Copies window pixels into GDI+ images, and turns data grids, control text and control snapshots
 * into printed output. ScreenCapture reads a window's device context into a compatible memory
 * bitmap through user32 and gdi32 calls, then returns a managed Bitmap or saves it to a file.
 * DocumentExporter either loads HTML into one hidden shared WebBrowser, whose load-completed
 * handler opens its print dialog, or prints a control. For a control it draws the control to a
 * bitmap in OnBeginPrint and slices it into page-height images on the first OnPrintPage call.
 * Static fields carry that snapshot and the page counter between those print events, so every
 * control print job shares them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Support;

/// <summary>
/// Captures the screen or a window as an image.
/// </summary>
public class ScreenCapture {
    public Image CaptureScreen() {
        return CaptureWindow(ScreenCapture.UserNative.GetDesktopWindow());
    }
    public Image CaptureWindow(IntPtr handle) {
        // GetWindowDC covers the whole window, including the title bar and borders, which matches
        // the outer size that GetWindowRect reads below.
        IntPtr hdc = ScreenCapture.UserNative.GetWindowDC(handle);
        ScreenCapture.UserNative.WindowRect rect;
        rect = default(ScreenCapture.UserNative.WindowRect);
        ScreenCapture.UserNative.GetWindowRect(handle, ref rect);
        // GetWindowRect fills in screen coordinates, so the size is the difference of the edges:
        // for Left 100 and Right 900 the bitmap is 800 pixels wide.
        int width = rect.Right - rect.Left;
        int height = rect.Bottom - rect.Top;
        IntPtr memoryDc = ScreenCapture.GdiNative.CreateCompatibleDC(hdc);
        IntPtr bitmapHandle = ScreenCapture.GdiNative.CreateCompatibleBitmap(hdc, width, height);
        // Selecting the bitmap makes BitBlt draw into it, and the previous object is kept so it
        // can be put back.
        IntPtr oldObject = ScreenCapture.GdiNative.SelectObject(memoryDc, bitmapHandle);
        // The raster operation literal has the same value as GdiNative.SourceCopy and copies the
        // window's pixels from origin 0,0 into the memory bitmap.
        ScreenCapture.GdiNative.BitBlt(memoryDc, 0, 0, width, height, hdc, 0, 0, 13369376);
        // Restoring the original object deselects the bitmap before the memory DC is deleted and
        // before the bitmap handle is used on its own.
        ScreenCapture.GdiNative.SelectObject(memoryDc, oldObject);
        ScreenCapture.GdiNative.DeleteDC(memoryDc);
        ScreenCapture.UserNative.ReleaseDC(handle, hdc);
        // Image.FromHbitmap makes a GDI+ copy of the bitmap, which is why the native handle can be
        // deleted on the next line while result stays usable.
        Bitmap result = Image.FromHbitmap(bitmapHandle);
        ScreenCapture.GdiNative.DeleteObject(bitmapHandle);
        return result;
    }
    public void CaptureWindowToFile(IntPtr handle, string filename, ImageFormat format) {
        this.CaptureWindow(handle).Save(filename, format);
    }
    public void CaptureScreenToFile(string filename, ImageFormat format) {
        this.CaptureScreen().Save(filename, format);
    }
    /// <summary>
    /// Parameters follow the native order; BitBlt takes the destination DC, x, y, width and height,
    /// then the source DC, source x and y, and the raster operation.
    /// </summary>
    private class GdiNative {
        public const int SourceCopy = 13369376;
        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr p0, int p1, int p2, int p3, int p4, IntPtr p5, int p6, int p7, int p8);
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(IntPtr p0, int p1, int p2);
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr p0);
        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(IntPtr p0);
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr p0);
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr p0, IntPtr p1);
    }
    private class UserNative {
        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr p0);
        [DllImport("user32.dll")]
        public static extern IntPtr ReleaseDC(IntPtr p0, IntPtr p1);
        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowRect(IntPtr p0, ref ScreenCapture.UserNative.WindowRect p1);
        /// <summary>
        /// The fields must stay in Left, Top, Right, Bottom order, because GetWindowRect writes the
        /// native rectangle into this struct by position.
        /// </summary>
        public struct WindowRect {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
namespace Alerts {
    class DocumentExporter {
        private static Control printControl;
        private static Image[] pageImages;
        private static Bitmap controlBitmap;
        private static int pageCount = 1;
        private static int currentPage = 1;
        /// <summary>
        /// One browser is created once and reused by both Show...InBrowser methods; it is never
        /// placed on a form and only renders and prints HTML.
        /// </summary>
        private static WebBrowser browser = new WebBrowser();
        /// <summary>
        /// Guards the DocumentCompleted subscription, so repeated exports attach the handler once
        /// instead of opening several print dialogs per load.
        /// </summary>
        private static bool browserHandlerAttached = false;
        public static readonly Padding DefaultMargin = new Padding(20);
        public delegate void BeginPrintHandler(object g, PrintEventArgs h);
        public delegate void PrintPageHandler(object g, PrintPageEventArgs h);
        /// <summary>
        /// beginPrint is optional and printPage is always attached; RunPrintDialog then prints the
        /// document and disposes it.
        /// </summary>
        public static void PrintDocument(DocumentExporter.BeginPrintHandler beginPrint, PrintPageHandler printPage) {
            PrintDocument printDocument = new PrintDocument();
            if (beginPrint != null) {
                printDocument.BeginPrint += new PrintEventHandler(beginPrint);
            }
            printDocument.PrintPage += new PrintPageEventHandler(printPage);
            DocumentExporter.RunPrintDialog(printDocument);
        }
        /// <summary>
        /// Prints only when the user confirms the dialog, copying the chosen printer settings onto
        /// the document. StandardPrintController replaces the default controller, which shows a
        /// printing status dialog. The document is disposed on both paths, so callers must not
        /// reuse it.
        /// </summary>
        private static void RunPrintDialog(PrintDocument document) {
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == DialogResult.OK) {
                PrinterSettings printerSettings = printDialog.PrinterSettings;
                printDialog.Document = document;
                document.PrintController = new StandardPrintController();
                document.PrinterSettings = printerSettings;
                document.Print();
            }
            document.Dispose();
        }
        /// <summary>
        /// The control goes into static state because OnBeginPrint and OnPrintPage read it from
        /// there, not from their event arguments.
        /// </summary>
        public static void PrintControl(Control control) {
            PrintDocument printDocument = new PrintDocument();
            DocumentExporter.printControl = control;
            printDocument.BeginPrint += new PrintEventHandler(DocumentExporter.OnBeginPrint);
            printDocument.PrintPage += new PrintPageEventHandler(DocumentExporter.OnPrintPage);
            DocumentExporter.RunPrintDialog(printDocument);
        }
        /// <summary>
        /// DataSource must be a DataTable, since the cast throws otherwise; a null grid or null
        /// source shows a message box instead. Setting DocumentText starts a load, and
        /// OnDocumentCompleted then opens the print dialog.
        /// </summary>
        public static void ShowGridInBrowser(DataGridView grid, Dictionary<string, string> headersData = null, Dictionary<string, string> footersData = null) {
            if (grid != null && grid.DataSource != null) {
                string documentText = DocumentExporter.BuildTableHtml((DataTable)grid.DataSource, headersData, footersData);
                if(!DocumentExporter.browserHandlerAttached) {
                    DocumentExporter.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnDocumentCompleted);
                    DocumentExporter.browserHandlerAttached = true;
                }
                DocumentExporter.browser.DocumentText = documentText;
                return;
            }
            MessageBox.Show(StringTable.GetString77(), StringTable.GetString78(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        public static void ShowControlInBrowser(Control control, Dictionary<string, string> headersData = null, Dictionary<string, string> footersData = null) {
            // Control text equal to StringTable.GetString11 is treated like a null control and
            // leads to the same message box.
            if (control != null && control.Text != StringTable.GetString11()) {
                string html = control.Text.Replace(StringTable.GetString79(), StringTable.GetString80());
                string headersHtml = DocumentExporter.BuildKeyValueHtml(headersData);
                string footersHtml = DocumentExporter.BuildKeyValueHtml(footersData);
                string documentText = string.Format(StringTable.GetString81(), StringTable.GetString11(), headersHtml, html, footersHtml);
                if(!DocumentExporter.browserHandlerAttached) {
                    DocumentExporter.browser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnDocumentCompleted);
                    DocumentExporter.browserHandlerAttached = true;
                }
                DocumentExporter.browser.DocumentText = documentText;
                return;
            }
            MessageBox.Show(StringTable.GetString77(), StringTable.GetString78(), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        private static void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e) {
            DocumentExporter.browser.ShowPrintDialog();
        }
        /// <summary>
        /// Appends one formatted item per key, in the dictionary's enumeration order, each built
        /// from key, a separator string and value, to a starting value from GetString11. Null or
        /// empty data returns that starting value unchanged.
        /// </summary>
        public static string BuildKeyValueHtml(Dictionary<string, string> data = null) {
            string text = StringTable.GetString11();
            if (data != null) {
                string[] array = data.Keys.ToArray();
                string itemFormat = StringTable.GetString82();
                text = array.Aggregate(text, (string current, string item) => current + string.Format(itemFormat, item + StringTable.GetString83() + data[item]));
            }
            return text;
        }
        /// <summary>
        /// Builds one header row from the column names, then one row per DataRow with one cell per
        /// item, so 2 columns and 3 rows give 4 rows wrapped in tableFormat, placed between the
        /// header and footer blocks.
        /// </summary>
        public static string BuildTableHtml(DataTable table, Dictionary<string, string> headersData = null, Dictionary<string, string> footersData = null) {
            string headersHtml = DocumentExporter.BuildKeyValueHtml(headersData);
            string footersHtml = DocumentExporter.BuildKeyValueHtml(footersData);
            DataColumnCollection columns = table.Columns;
            DataRowCollection rows = table.Rows;
            string tableFormat = StringTable.GetString84();
            string rowFormat = StringTable.GetString85();
            string headerCellFormat = StringTable.GetString86();
            string cellFormat = StringTable.GetString87();
            string body = StringTable.GetString11();
            string cells = StringTable.GetString11();
            foreach (DataColumn dataColumn in columns) {
                cells += string.Format(headerCellFormat, dataColumn.ColumnName);
            }
            body += string.Format(rowFormat, cells);
            foreach(DataRow dataRow in rows) {
                object[] itemArray = dataRow.ItemArray;
                cells = StringTable.GetString11();
                object[] values = itemArray;
                for (int i = 0; i < values.Length; i++) {
                    object value = values[i];
                    cells += string.Format(cellFormat, value);
                }
                body += string.Format(rowFormat, cells);
            }
            body = string.Format(tableFormat, body);
            return string.Format(StringTable.GetString88(), StringTable.GetString11(), headersHtml, body, footersHtml);
        }
        /// <summary>
        /// Runs once per job before any page. It resets the page counter, snapshots the control at
        /// its current size and clears the cached slices so OnPrintPage rebuilds them. A zero width
        /// or height gets a 1 by 1 bitmap because Bitmap rejects zero dimensions.
        /// </summary>
        public static void OnBeginPrint(object sender, PrintEventArgs e) {
            DocumentExporter.currentPage = 1;
            int width = DocumentExporter.printControl.Width;
            int height = DocumentExporter.printControl.Height;
            if (width == 0 || height == 0) {
                DocumentExporter.controlBitmap = new Bitmap(1, 1);
            } else {
                DocumentExporter.controlBitmap = new Bitmap(width, height);
                DocumentExporter.printControl.DrawToBitmap(DocumentExporter.controlBitmap, new Rectangle(0, 0, width, height));
            }
            DocumentExporter.pageImages = null;
        }
        /// <summary>
        /// On the first page the snapshot is resized to the margin width and split at the margin
        /// height, and later pages reuse those slices. Each call draws slice currentPage - 1: with
        /// 3 slices, pages 1 and 2 set HasMorePages and page 3 ends the job.
        /// </summary>
        public static void OnPrintPage(object sender, PrintPageEventArgs e) {
            Rectangle pageBounds = e.PageBounds;
            Rectangle marginBounds = e.MarginBounds;
            int width = marginBounds.Width;
            int height = marginBounds.Height;
            // Half the gap between page width and margin width serves as both the x and y offset:
            // an 850 wide page with a 650 margin width gives 100, so the slice is drawn at (100,
            // 100).
            int x = (pageBounds.Width - marginBounds.Width) / 2;
            if (DocumentExporter.pageImages == null) {
                DocumentExporter.pageImages = CustomGraphics.ResizeImage(DocumentExporter.controlBitmap, new Size(width, 0), true).SplitImage(height);
                DocumentExporter.pageCount = DocumentExporter.pageImages.Count<Image>();
            }
            Bitmap image = (Bitmap)DocumentExporter.pageImages[DocumentExporter.currentPage - 1];
            e.Graphics.DrawImage(image, x, x);
            if (DocumentExporter.currentPage == DocumentExporter.pageCount) {
                e.HasMorePages = false;
                return;
            }
            DocumentExporter.currentPage++;
            e.HasMorePages = true;
        }
        /// <summary>
        /// Writes one value to two named values under a current-user key opened for writing;
        /// OpenSubKey does not create the key, so it must already exist.
        /// </summary>
        public static void ClearPageSetupHeaderFooter() {
            string keyPath = StringTable.GetString89();
            bool writable = true;
            string headerValueName = StringTable.GetString90();
            string footerValueName = StringTable.GetString91();
            object value = StringTable.GetString11();
            Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(keyPath, writable);
            registryKey.SetValue(headerValueName, value);
            registryKey.SetValue(footerValueName, value);
            registryKey.Close();
            registryKey.Dispose();
        }
    }
}
