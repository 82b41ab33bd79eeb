/*
 * Bit flags for the axes that may zoom; All equals 1 | 2 = 3.
 */
namespace Welnora.Graph
{
    public enum GraphZoomMode
    {
        None = 0,
        XAxis = (1 << 0),
        YAxis = (1 << 1),
        All = XAxis | YAxis
    }
}
