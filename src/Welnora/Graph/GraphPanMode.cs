/*
 * Bit flags for the axes that may pan; All is XAxis | YAxis, which is 3.
 */
namespace Welnora.Graph
{
    public enum GraphPanMode
    {
        None = 0,
        XAxis = (1 << 0),
        YAxis = (1 << 1),
        All = XAxis | YAxis
    }
}
