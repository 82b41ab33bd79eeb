/*
 * Nine anchor positions, then Fit, then the same nine with NoScale. The implicit values make Fit 9
 * and the NoScale entries 10 through 18.
 */
namespace Welnora.SVGraphics
{
    public enum SVGContentAlignment
    {
        BottomCenter,
        BottomLeft,
        BottomRight,
        MiddleCenter,
        MiddleLeft,
        MiddleRight,
        TopCenter,
        TopLeft,
        TopRight,
        Fit,
        BottomCenterNoScale,
        BottomLeftNoScale,
        BottomRightNoScale,
        MiddleCenterNoScale,
        MiddleLeftNoScale,
        MiddleRightNoScale,
        TopCenterNoScale,
        TopLeftNoScale,
        TopRightNoScale,
    }
}
