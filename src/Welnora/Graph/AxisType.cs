/*
 * Names the two chart axes: X and Y.
 */
namespace Welnora.Graph
{
    public enum AxisType
    {
        X_AXIS,
        Y_AXIS
    }
}
