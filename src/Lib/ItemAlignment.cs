/*
 * Three horizontal placements for an item: left, center and right.
 */
namespace Lib
{
    public enum ItemAlignment
    {
        Left,
        Center,
        Right
    }
}
