/*
 * Internal choice of shading direction: None, LessThan or GreaterThan.
 */
namespace Welnora.Graph
{
  internal enum GraphShadeDirection
  {
    None,
    LessThan,
    GreaterThan
  }
}
