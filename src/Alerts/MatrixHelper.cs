/*
 * Builds transform matrices for SkiaSharp drawing by combining a basic translation, scale,
 * rotation or skew with an existing SKMatrix. Pre methods use PreConcat, so the new transform is
 * applied to points before the existing matrix. Post methods use PostConcat, so the new transform
 * is applied after it. Each method returns the combined matrix, and callers must use that return
 * value: SKMatrix is a struct passed by value, so the caller's copy is left as it was.
 */
using SkiaSharp;

namespace Alerts
{
    internal static class MatrixHelper
    {
        public static SKMatrix PreTranslate(SKMatrix matrix, float x, float y)
        {
            return matrix.PreConcat(SKMatrix.CreateTranslation(x, y));
        }

        public static SKMatrix PostTranslate(SKMatrix matrix, float x, float y)
        {
            return matrix.PostConcat(SKMatrix.CreateTranslation(x, y));
        }

        public static SKMatrix PreScale(SKMatrix matrix, float x, float y)
        {
            return matrix.PreConcat(SKMatrix.CreateScale(x, y));
        }

        /// <summary>
        /// The pivot versions scale about (pivotX, pivotY) instead of the origin, so that point
        /// stays fixed. For example, scaling by 2 about (10,10) maps (10,10) to itself and maps
        /// (11,10) to (12,10).
        /// </summary>
        public static SKMatrix PreScaleAbout(SKMatrix matrix, float x, float y, float pivotX, float pivotY)
        {
            return matrix.PreConcat(SKMatrix.CreateScale(x, y, pivotX, pivotY));
        }

        public static SKMatrix PostScale(SKMatrix matrix, float x, float y)
        {
            return matrix.PostConcat(SKMatrix.CreateScale(x, y));
        }

        public static SKMatrix PostScaleAbout(SKMatrix matrix, float x, float y, float pivotX, float pivotY)
        {
            return matrix.PostConcat(SKMatrix.CreateScale(x, y, pivotX, pivotY));
        }

        public static SKMatrix PreRotateDegrees(SKMatrix matrix, float x)
        {
            return matrix.PreConcat(SKMatrix.CreateRotationDegrees(x));
        }

        /// <summary>
        /// The parameters map by position onto CreateRotationDegrees: x is the angle, y is the
        /// pivot's X and pivot is the pivot's Y. The other About rotations use the same order.
        /// </summary>
        public static SKMatrix PreRotateDegreesAbout(SKMatrix matrix, float x, float y, float pivot)
        {
            return matrix.PreConcat(SKMatrix.CreateRotationDegrees(x, y, pivot));
        }

        /// <summary>
        /// CreateRotation takes radians, while the Degrees variants take degrees.
        /// </summary>
        public static SKMatrix PreRotate(SKMatrix matrix, float x)
        {
            return matrix.PreConcat(SKMatrix.CreateRotation(x));
        }

        public static SKMatrix PreRotateAbout(SKMatrix matrix, float x, float y, float pivot)
        {
            return matrix.PreConcat(SKMatrix.CreateRotation(x, y, pivot));
        }

        public static SKMatrix PostRotateDegrees(SKMatrix matrix, float x)
        {
            return matrix.PostConcat(SKMatrix.CreateRotationDegrees(x));
        }

        public static SKMatrix PostRotateDegreesAbout(SKMatrix matrix, float x, float y, float pivot)
        {
            return matrix.PostConcat(SKMatrix.CreateRotationDegrees(x, y, pivot));
        }

        public static SKMatrix PostRotate(SKMatrix matrix, float x)
        {
            return matrix.PostConcat(SKMatrix.CreateRotation(x));
        }

        public static SKMatrix PostRotateAbout(SKMatrix matrix, float x, float y, float pivot)
        {
            return matrix.PostConcat(SKMatrix.CreateRotation(x, y, pivot));
        }

        public static SKMatrix PreSkew(SKMatrix matrix, float x, float y)
        {
            return matrix.PreConcat(SKMatrix.CreateSkew(x, y));
        }

        public static SKMatrix PostSkew(SKMatrix matrix, float x, float y)
        {
            return matrix.PostConcat(SKMatrix.CreateSkew(x, y));
        }

        /// <summary>
        /// Rebuilds a matrix from its nine Values, giving a separate SKMatrix with the same
        /// entries.
        /// </summary>
        public static SKMatrix CopyMatrix(this SKMatrix matrix)
        {
            return new SKMatrix(matrix.Values);
        }

    }

}
