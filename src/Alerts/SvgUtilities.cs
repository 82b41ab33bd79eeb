/*
 * Static helpers for the SVG renderer: color parsing and conversion, fitting a content size into a
 * target box for each content alignment, and text measurement with SkiaSharp paints.
 * ComputeAlignedRect is the core routine. SvgRenderer uses it to size bitmaps and build scale
 * matrices, and ComputeFitMatrix turns its result into a matrix. The other alignment helpers place
 * a point or a fixed-size rectangle relative to a bounding rectangle without scaling. None of the
 * methods keep state between calls.
 */
using System;
using SkiaSharp;

namespace Alerts
{
    internal class SvgUtilities
    {
        /// <summary>
        /// Names starting with the string-table prefix go to SKColor.Parse. Other names get a
        /// second string-table replacement, are lowercased and are matched by lowercased field name
        /// against the public static fields of SKColors. SKColor.Empty is returned when nothing
        /// matches. name must not be null, since StartsWith is called on it.
        /// </summary>
        public static SKColor ParseColor(string name)
        {
            if (name.StartsWith(Support.StringTable.nwd()))
            {
                return SKColor.Parse(name);
            }
            name = name.Replace(Support.StringTable.GetString27(), Support.StringTable.GetString11()).ToLower();
            // Reflection runs on every call, and the loop stops at the first field whose lowercase
            // name equals the input, which makes the match case-insensitive.
            var fields = typeof(SKColors).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public);
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].Name.ToLower().Equals(name))
                {
                    return (SKColor)fields[i].GetValue(null);
                }
            }
            return SKColor.Empty;
        }
        /// <summary>
        /// Returns the rectangle that content of width x height occupies inside the target box. A
        /// zero or negative target dimension falls back to the content's own size on that axis. Fit
        /// stretches to the whole box. The nine plain alignments scale uniformly by the smaller
        /// ratio and then place the result, while the NoScale variants keep the original size and
        /// place it using the unscaled free space.
        /// </summary>
        public static SKRect ComputeAlignedRect(float width,float height,float targetWidth,float targetHeight,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            float scaledWidth = width;
            float scaledHeight = height;
            targetWidth = targetWidth <= 0 ? scaledWidth : targetWidth;
            targetHeight = targetHeight <= 0 ? scaledHeight : targetHeight;
            if (alignment == Welnora.SVGraphics.SVGContentAlignment.Fit)
            {
                return new SKRect(0, 0, targetWidth, targetHeight);
            }
            // After the fallback this is false only when the content width is zero or negative,
            // which leaves the size unscaled.
            if (targetWidth > 0)
            {
                float scaleX = targetWidth / width;
                float scaleY = targetHeight / height;
                // Example: content 100x50 in a 200x200 box gives ratios 2 and 4, so the scale is
                // 2, the result is 200x100 and the spare space is 0 by 100.
                float scale = Math.Min(scaleX, scaleY);
                scaledWidth *= scale;
                scaledHeight *= scale;
            }
            // spare* is the room left after scaling and is used by the plain alignments. free* is
            // the room left around the unscaled content and is used by the NoScale cases; it is
            // negative when the content is larger than the box.
            float spareWidth = targetWidth - scaledWidth;
            float spareHeight = targetHeight - scaledHeight;
            float freeWidth = targetWidth - width;
            float freeHeight = targetHeight - height;
            float left = 0;
            float top = 0;
            // Continuing the example, MiddleCenter gives top 50 and the rect (0,50,200,150).
            // MiddleCenterNoScale gives left 50, top 75 and the rect (50,75,150,125). An alignment
            // with no case here keeps the scaled size at the origin.
            switch (alignment)
            {
                case Welnora.SVGraphics.SVGContentAlignment.TopLeft:
                    left = 0;
                    top = 0;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopCenter:
                    left = spareWidth / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopRight:
                    left = spareWidth;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleLeft:
                    top = spareHeight / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleCenter:
                    left = spareWidth / 2;
                    top = spareHeight / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleRight:
                    left = spareWidth;
                    top = spareHeight / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomLeft:
                    top = spareHeight;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomCenter:
                    left = spareWidth / 2;
                    top = spareHeight;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomRight:
                    left = spareWidth;
                    top = spareHeight;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopLeftNoScale:
                    left = 0;
                    top = 0;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopCenterNoScale:
                    left = freeWidth / 2;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopRightNoScale:
                    left = freeWidth;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleLeftNoScale:
                    top = freeHeight / 2;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleCenterNoScale:
                    left = freeWidth / 2;
                    top = freeHeight / 2;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleRightNoScale:
                    left = freeWidth;
                    top = freeHeight / 2;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomLeftNoScale:
                    top = freeHeight;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomCenterNoScale:
                    left = freeWidth / 2;
                    top = freeHeight;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomRightNoScale:
                    left = freeWidth;
                    top = freeHeight;
                    scaledWidth = width;
                    scaledHeight = height;
                    break;
            }
            return new SKRect(left, top, scaledWidth + left, scaledHeight + top);
        }
        /// <summary>
        /// Turns a point into an offset from an anchor on rect chosen by alignment: the center of
        /// an edge, the center, or a corner. Example: rect (10,10,110,60) and point (60,35) give
        /// (0,0) with MiddleCenter and (50,25) with TopLeft. TopLeft, Fit and the NoScale values
        /// have no case and measure from the top-left corner.
        /// </summary>
        public static SKPoint ComputeAlignedPoint(SKRect rect,SKPoint point,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            float left = rect.Left;
            float top = rect.Top;
            float x = point.X;
            float y = point.Y;
            float width = rect.Width;
            float height = rect.Height;
            float halfWidth = width / 2;
            float halfHeight = height / 2;
            float offsetX = x - left;
            float offsetY = y - top;
            switch (alignment)
            {
                case Welnora.SVGraphics.SVGContentAlignment.TopCenter:
                    offsetX -= halfWidth;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopRight:
                    offsetX -= width;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleLeft:
                    offsetY -= halfHeight;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleCenter:
                    offsetX -= halfWidth;
                    offsetY -= halfHeight;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleRight:
                    offsetX -= width;
                    offsetY -= halfHeight;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomLeft:
                    offsetY -= height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomCenter:
                    offsetX -= halfWidth;
                    offsetY -= height;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomRight:
                    offsetX -= width;
                    offsetY -= height;
                    break;
            }
            return new SKPoint(offsetX, offsetY);
        }
        /// <summary>
        /// Converts the integer bounds to floats and forwards; size and margin are passed on
        /// unchanged.
        /// </summary>
        public static SKRect ComputeAlignedRectFromInt(SKRectI bounds,SKSize size,SKSize margin,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            SKSize contentSize = new SKSize(size.Width, size.Height);
            SKSize contentMargin = new SKSize(margin.Width, margin.Height);
            return ComputeAlignedContentRect(new SKRect(bounds.Left, bounds.Top, bounds.Right, bounds.Bottom), contentSize, contentMargin, alignment);
        }
        /// <summary>
        /// Places a rectangle of the given size inside bounds without scaling. The margin is kept
        /// on the sides the alignment hugs: left and top by default, right for the right alignments
        /// and bottom for the bottom ones, while a centered axis ignores it. Example: bounds
        /// (0,0,100,80), size 20x10 and margin 5x5 with BottomRight give offsets 75 and 65 and the
        /// rect (75,65,95,75).
        /// </summary>
        public static SKRect ComputeAlignedContentRect(SKRect bounds,SKSize size,SKSize margin,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            float width = size.Width;
            float height = size.Height;
            float offsetX = margin.Width;
            float offsetY = margin.Height;
            float halfWidth = bounds.Width / 2;
            float halfHeight = bounds.Height / 2;
            switch (alignment)
            {
                case Welnora.SVGraphics.SVGContentAlignment.TopCenter:
                    offsetX = halfWidth - width / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.TopRight:
                    offsetX = bounds.Width - offsetX - width;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleLeft:
                    offsetY = halfHeight - height / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleCenter:
                    offsetX = halfWidth - width / 2;
                    offsetY = halfHeight - height / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.MiddleRight:
                    offsetX = bounds.Width - offsetX - width;
                    offsetY = halfHeight - height / 2;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomLeft:
                    offsetY = bounds.Height - height - offsetY;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomCenter:
                    offsetX = halfWidth - width / 2;
                    offsetY = bounds.Height - height - offsetY;
                    break;
                case Welnora.SVGraphics.SVGContentAlignment.BottomRight:
                    offsetX = bounds.Width - offsetX - width;
                    offsetY = bounds.Height - height - offsetY;
                    break;
            }
            float left = bounds.Left + offsetX;
            float top = bounds.Top + offsetY;
            return new SKRect(left, top, width + left, height + top);
        }
        /// <summary>
        /// Scales source to the size ComputeAlignedRect picks for target, and translates so that
        /// source's top-left corner lands on target's top-left corner. The fitted rect's own
        /// Left/Top offset is not part of the matrix. Example: source (0,0,100,50) and target
        /// (10,10,210,210) with MiddleCenter give scale 2 and translation (10,10).
        /// </summary>
        public static SKMatrix ComputeFitMatrix(SKRect source,SKRect target,Welnora.SVGraphics.SVGContentAlignment alignment)
        {
            SKRect fitted = ComputeAlignedRect(source.Width, source.Height, target.Width, target.Height, alignment);
            float scaleX = fitted.Width / source.Width;
            float scaleY = fitted.Height / source.Height;
            return SKMatrix.CreateScaleTranslation(scaleX, scaleY, target.Left - source.Left * scaleX, target.Top - source.Top * scaleY);
        }
        /// <summary>
        /// Uses the measured glyph bounding box rather than the advance width, and adds each
        /// padding once, so a caller wanting padding on both sides passes the total.
        /// </summary>
        public static SKSize MeasureTextWithPadding(string text,SKPaint paint,float paddingX,float paddingY)
        {
            SKRect bounds = new SKRect();
            paint.MeasureText(text,ref bounds);
            return new SKSize(bounds.Size.Width+paddingX,bounds.Height+paddingY);
        }
        /// <summary>
        /// Gives the size of the measured glyph bounds with no padding.
        /// </summary>
        public static SKSize MeasureText(string text,SKPaint paint)
        {
            SKRect bounds = new SKRect();
            paint.MeasureText(text,ref bounds);
            return bounds.Size;
        }
        public static SKRect MeasureTextBounds(string text,SKPaint paint)
        {
            return MeasureTextBoundsInto(text,paint,new SKRect());
        }
        /// <summary>
        /// bounds is a struct passed by value, so the caller's rectangle is untouched and the
        /// measured value is returned instead.
        /// </summary>
        public static SKRect MeasureTextBoundsInto(string text,SKPaint paint,SKRect bounds)
        {
            paint.MeasureText(text,ref bounds);
            return bounds;
        }
        /// <summary>
        /// Each color channel becomes 255 minus its value while alpha is kept; for example,
        /// (255,128,0) becomes (0,127,255).
        /// </summary>
        public static SKColor InvertColor(SKColor color)
        {
            byte red = (byte)(255 - color.Red);
            byte green = (byte)(255 - color.Green);
            byte blue = (byte)(255 - color.Blue);
            return new SKColor(red, green, blue, color.Alpha);
        }
        public static string ToRgbString(SKColor color)
        {
            // Formats red, green and blue with a string-table format string; alpha is left out.
            return string.Format(Support.StringTable.nwr(), color.Red, color.Green, color.Blue);
        }
        public static System.Drawing.Color ToDrawingColor(SKColor color)
        {
            // FromArgb takes alpha first, so its argument order differs from the SKColor
            // constructor's.
            return System.Drawing.Color.FromArgb(color.Alpha,color.Red,color.Green,color.Blue);
        }
        /// <summary>
        /// Computes brightness as 0.299 R + 0.587 G + 0.114 B scaled to 0..1. When one minus that
        /// is below 0.45, meaning brightness above 0.55, the third argument is returned, otherwise
        /// the second. Example: yellow (255,255,0) has brightness 0.886, so it gets the third
        /// argument.
        /// </summary>
        public static SKColor PickContrastColor(SKColor background,SKColor darkChoice,SKColor lightChoice)
        {
            return 1 - (0.299 * background.Red + 0.587 * background.Green + 0.114 * background.Blue) / 255 < 0.45 ? lightChoice : darkChoice;
        }
        public static SKColor GetContrastingTextColor(SKColor background)
        {
            // With this argument order, bright backgrounds get black and dark ones white. Example:
            // grey (128,128,128) has brightness about 0.50, which is not above 0.55, so it gets
            // white.
            return PickContrastColor(background, SKColors.White, SKColors.Black);
        }
    }
}
