/*
 * Declares a void delegate type that takes a sender and a DGVCellDrawingEventArgs.
 */
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DGVPrinterHelper
{
    public delegate void CellOwnerDrawEventHandler(object sender, DGVCellDrawingEventArgs e);
}
