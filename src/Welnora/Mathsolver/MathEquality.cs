/*
 * Internal list of relation operators, with None meaning no relation.
 */
namespace Welnora.Mathsolver
{
    internal enum MathEquality
    {
        None,
        Equal,
        NotEqual,
        LessThan,
        GreaterThan,
        LessThanOrEqual,
        GreaterThanOrEqual
    }
}
