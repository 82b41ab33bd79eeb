/*
 * Two ways to split data into bins: equal width or equal probability.
 */
namespace Welnora.Maths
{
    public enum BinningMethod
    {
       EqualWidth,
       EqualProbability
    }
}
