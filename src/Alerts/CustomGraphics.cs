using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Alerts
{
    /// <summary>
    /// Drawing helpers shared by the controls: rounded paths, tinting, resizing, image loading and
    /// conversion, and the page-flip frames of the animations.
    /// </summary>
    static class CustomGraphics
    {
        public static GraphicsPath RoundedRect(Rectangle bounds, int radius, bool topLeft, bool topRight, bool bottomRight, bool bottomLeft)
        {
            GraphicsPath path = new GraphicsPath();
            int d = Math.Max(0, Math.Min(radius * 2, Math.Min(bounds.Width, bounds.Height)));
            if (d == 0)
            {
                path.AddRectangle(bounds);
                return path;
            }
            Rectangle arc = new Rectangle(bounds.Location, new Size(d, d));
            if (topLeft) path.AddArc(arc, 180, 90); else path.AddLine(bounds.Left, bounds.Top, bounds.Left, bounds.Top);
            arc.X = bounds.Right - d;
            if (topRight) path.AddArc(arc, 270, 90); else path.AddLine(bounds.Right, bounds.Top, bounds.Right, bounds.Top);
            arc.Y = bounds.Bottom - d;
            if (bottomRight) path.AddArc(arc, 0, 90); else path.AddLine(bounds.Right, bounds.Bottom, bounds.Right, bounds.Bottom);
            arc.X = bounds.Left;
            if (bottomLeft) path.AddArc(arc, 90, 90); else path.AddLine(bounds.Left, bounds.Bottom, bounds.Left, bounds.Bottom);
            path.CloseFigure();
            return path;
        }

        public static GraphicsPath RoundRectangle(float x, float y, float width, float height, float radiusX, float radiusY)
        {
            GraphicsPath path = new GraphicsPath();
            float dx = Math.Min(radiusX * 2, width), dy = Math.Min(radiusY * 2, height);
            if (dx <= 0 || dy <= 0)
            {
                path.AddRectangle(new RectangleF(x, y, width, height));
                return path;
            }
            path.AddArc(x, y, dx, dy, 180, 90);
            path.AddArc(x + width - dx, y, dx, dy, 270, 90);
            path.AddArc(x + width - dx, y + height - dy, dx, dy, 0, 90);
            path.AddArc(x, y + height - dy, dx, dy, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Black on light colours, white on dark ones (by perceived brightness).
        /// </summary>
        public static Color ForeColorFromBackColor(Color backColor)
        {
            return ForeColorFromBackColor(backColor, Color.Black, Color.White);
        }

        public static Color ForeColorFromBackColor(Color backColor, Color onLight, Color onDark)
        {
            double brightness = (backColor.R * 299 + backColor.G * 587 + backColor.B * 114) / 1000d;
            return brightness > 150 ? onLight : onDark;
        }

        /// <summary>
        /// The complementary colour, or black/white when only the contrast matters.
        /// </summary>
        public static Color ContrastColor(Color color, bool blackOrWhite)
        {
            if (blackOrWhite) return ForeColorFromBackColor(color);
            return Color.FromArgb(color.A, 255 - color.R, 255 - color.G, 255 - color.B);
        }

        /// <summary>
        /// Moves each channel towards white by the factor (0..1); a negative factor darkens.
        /// </summary>
        public static Color LinearChangeColorTone(Color color, float factor)
        {
            float r = color.R, g = color.G, b = color.B;
            if (factor < 0)
            {
                factor = 1 + factor;
                r *= factor; g *= factor; b *= factor;
            }
            else
            {
                r = (255 - r) * factor + r;
                g = (255 - g) * factor + g;
                b = (255 - b) * factor + b;
            }
            return Color.FromArgb(color.A, (int)Math.Min(255, r), (int)Math.Min(255, g), (int)Math.Min(255, b));
        }

        /// <summary>
        /// Every pixel takes the colour, keeping its own alpha.
        /// </summary>
        public static Bitmap Tint(Image image, Color color)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            float r = color.R / 255f, g = color.G / 255f, b = color.B / 255f;
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { r, g, b, 0, 1 }
            });
            using (ImageAttributes attributes = new ImageAttributes())
            using (Graphics graphics = Graphics.FromImage(result))
            {
                attributes.SetColorMatrix(matrix);
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        public static Bitmap SetImageOpacity(Image image, float opacity)
        {
            Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb);
            ColorMatrix matrix = new ColorMatrix { Matrix33 = opacity };
            using (ImageAttributes attributes = new ImageAttributes())
            using (Graphics graphics = Graphics.FromImage(result))
            {
                attributes.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
            }
            return result;
        }

        /// <summary>
        /// With keepAspect the image fits inside the size (a side of 0 follows the other side);
        /// without it the image is stretched to the size.
        /// </summary>
        public static Bitmap ResizeImage(Image image, Size size, bool keepAspect)
        {
            int width = size.Width, height = size.Height;
            if (keepAspect)
            {
                float scale;
                if (width <= 0) scale = (float)height / image.Height;
                else if (height <= 0) scale = (float)width / image.Width;
                else scale = Math.Min((float)width / image.Width, (float)height / image.Height);
                width = Math.Max(1, (int)Math.Round(image.Width * scale));
                height = Math.Max(1, (int)Math.Round(image.Height * scale));
            }
            Bitmap result = new Bitmap(Math.Max(1, width), Math.Max(1, height), PixelFormat.Format32bppArgb);
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                graphics.DrawImage(image, 0, 0, result.Width, result.Height);
            }
            return result;
        }

        /// <summary>
        /// Cuts the image into horizontal strips of the given height (the last may be shorter).
        /// </summary>
        public static Image[] SplitImage(this Image image, int height)
        {
            List<Image> parts = new List<Image>();
            for (int top = 0; top < image.Height; top += height)
            {
                int h = Math.Min(height, image.Height - top);
                Bitmap part = new Bitmap(image.Width, h);
                using (Graphics graphics = Graphics.FromImage(part))
                    graphics.DrawImage(image, new Rectangle(0, 0, image.Width, h), new Rectangle(0, top, image.Width, h), GraphicsUnit.Pixel);
                parts.Add(part);
            }
            return parts.ToArray();
        }

        /// <summary>
        /// Loads a copy of the file, so the file itself is not kept locked; null when it cannot be read.
        /// </summary>
        public static Image ImageFromFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            try
            {
                using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(path)))
                using (Image image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Asks the user for an image file and loads it; null when cancelled.
        /// </summary>
        public static Image PromptAndFetchImage()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Images|*.png;*.jpg;*.jpeg;*.bmp;*.gif" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return null;
                return ImageFromFile(dialog.FileName);
            }
        }

        public static string Image2Base64String(string path, bool withHeader)
        {
            Image image = ImageFromFile(path);
            if (image == null) return "";
            using (image) return Image2Base64String(image, withHeader);
        }

        /// <summary>
        /// PNG bytes in base 64; with the header it is a data URL ready for an img tag.
        /// </summary>
        public static string Image2Base64String(Image image, bool withHeader)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new Bitmap(image).Save(stream, ImageFormat.Png);
                string data = Convert.ToBase64String(stream.ToArray());
                return withHeader ? "data:image/png;base64," + data : data;
            }
        }

        /// <summary>
        /// Takes plain base 64 or a data URL; null when the text is not an image.
        /// </summary>
        public static Image Base64StringToImage(string data)
        {
            if (string.IsNullOrEmpty(data)) return null;
            int comma = data.IndexOf(',');
            if (data.StartsWith("data:") && comma >= 0) data = data.Substring(comma + 1);
            try
            {
                using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(data)))
                using (Image image = Image.FromStream(stream))
                    return new Bitmap(image);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static Size TextSize(string text, Font font, Size proposedSize)
        {
            return TextRenderer.MeasureText(text ?? "", font, proposedSize, TextFormatFlags.WordBreak);
        }

        /// <summary>
        /// Measured text size; a width above 0 wraps the text at that width.
        /// </summary>
        public static SizeF TextSize(string text, Font font, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(1, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                return width > 0 ? graphics.MeasureString(text ?? "", font, width) : graphics.MeasureString(text ?? "", font);
            }
        }

        public static void InsertImage(Graphics graphics, Image image, Rectangle rect)
        {
            graphics.DrawImage(image, rect);
        }

        /// <summary>
        /// Draws the image over the bounds of the path, clipped to the path.
        /// </summary>
        public static void InsertImage(Graphics graphics, Image image, GraphicsPath path)
        {
            GraphicsState state = graphics.Save();
            graphics.SetClip(path);
            graphics.DrawImage(image, Rectangle.Round(path.GetBounds()));
            graphics.Restore(state);
        }

        public static void RotateGraphics(Graphics graphics, Image image, float angle, Point origin)
        {
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(origin.X, origin.Y);
            graphics.RotateTransform(angle);
            graphics.DrawImage(image, 0, 0, image.Width, image.Height);
            graphics.Restore(state);
        }

        public static Bitmap ExtractImage(Control control)
        {
            Bitmap bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
            return bitmap;
        }

        /// <summary>
        /// Saves what the control shows as a PNG; with askPath the user picks the file (name is the
        /// suggested one), otherwise it goes to the name as given. A white background is laid under
        /// transparent parts when asked.
        /// </summary>
        public static void SaveAsImage(Control control, string name, bool askPath, bool whiteBackground)
        {
            string path = name;
            if (askPath)
            {
                using (SaveFileDialog dialog = new SaveFileDialog { FileName = name, Filter = "PNG|*.png", DefaultExt = "png" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK) return;
                    path = dialog.FileName;
                }
            }
            using (Bitmap bitmap = ExtractImage(control))
            using (Bitmap output = new Bitmap(bitmap.Width, bitmap.Height))
            {
                using (Graphics graphics = Graphics.FromImage(output))
                {
                    if (whiteBackground) graphics.Clear(Color.White);
                    graphics.DrawImage(bitmap, 0, 0);
                }
                output.Save(path, ImageFormat.Png);
            }
        }

        /// <summary>
        /// The bell image in the colour, with a red badge carrying the count when it is above 0;
        /// percent is the badge size against the image.
        /// </summary>
        public static Bitmap CreateNotifyIcon(Bitmap image, int count, int percent, Color color)
        {
            Bitmap result = Tint(image, color);
            if (count <= 0) return result;
            using (Graphics graphics = Graphics.FromImage(result))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                int d = Math.Max(8, result.Width * percent / 200);
                Rectangle badge = new Rectangle(result.Width - d, 0, d, d);
                graphics.FillEllipse(Brushes.Red, badge);
                string text = count > 99 ? "99+" : count.ToString();
                using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(4f, d / 2.5f), FontStyle.Bold, GraphicsUnit.Pixel))
                using (StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                    graphics.DrawString(text, font, Brushes.White, badge, format);
            }
            return result;
        }

        /// <summary>
        /// Reads the path data of an SVG "d" attribute (M, L, H, V, C, Q, Z, absolute and relative).
        /// </summary>
        public static GraphicsPath SVGPathToGraphicsPath(string data)
        {
            GraphicsPath path = new GraphicsPath();
            MatchCollection tokens = Regex.Matches(data, @"[A-Za-z]|-?\d*\.?\d+(?:[eE][-+]?\d+)?");
            PointF current = PointF.Empty, start = PointF.Empty;
            char command = 'M';
            int i = 0;
            Func<float> next = () => float.Parse(tokens[i++].Value, CultureInfo.InvariantCulture);
            while (i < tokens.Count)
            {
                if (char.IsLetter(tokens[i].Value[0])) command = tokens[i++].Value[0];
                bool rel = char.IsLower(command);
                float ox = rel ? current.X : 0, oy = rel ? current.Y : 0;
                switch (char.ToUpper(command))
                {
                    case 'M':
                        current = new PointF(ox + next(), oy + next());
                        start = current;
                        path.StartFigure();
                        command = rel ? 'l' : 'L';
                        break;
                    case 'L':
                        PointF l = new PointF(ox + next(), oy + next());
                        path.AddLine(current, l);
                        current = l;
                        break;
                    case 'H':
                        PointF h = new PointF(ox + next(), current.Y);
                        path.AddLine(current, h);
                        current = h;
                        break;
                    case 'V':
                        PointF v = new PointF(current.X, oy + next());
                        path.AddLine(current, v);
                        current = v;
                        break;
                    case 'C':
                        PointF c1 = new PointF(ox + next(), oy + next()), c2 = new PointF(ox + next(), oy + next()), c3 = new PointF(ox + next(), oy + next());
                        path.AddBezier(current, c1, c2, c3);
                        current = c3;
                        break;
                    case 'Q':
                        PointF q1 = new PointF(ox + next(), oy + next()), q2 = new PointF(ox + next(), oy + next());
                        path.AddBezier(current, new PointF(current.X + 2f / 3 * (q1.X - current.X), current.Y + 2f / 3 * (q1.Y - current.Y)),
                            new PointF(q2.X + 2f / 3 * (q1.X - q2.X), q2.Y + 2f / 3 * (q1.Y - q2.Y)), q2);
                        current = q2;
                        break;
                    case 'Z':
                        path.CloseFigure();
                        current = start;
                        break;
                    default:
                        i++;
                        break;
                }
            }
            return path;
        }

        /// <summary>
        /// One frame of a page turn: the second page lies under the first; the first page's edge
        /// has moved in by slice (of arcLength) and the turned part shows as the plain back colour.
        /// </summary>
        public static Bitmap FlipBlankBackPage(Image first, Image second, Color backColor, float slice, float arcLength, float angle, bool mirror)
        {
            return FlipFrame(first, second, slice, angle, mirror, backColor);
        }

        /// <summary>
        /// As FlipBlankBackPage, the turned part showing the mirrored column of the first page.
        /// </summary>
        public static Bitmap FlipColumnPage(Image first, Image second, float slice, float arcLength, float angle, bool mirror)
        {
            return FlipFrame(first, second, slice, angle, mirror, null);
        }

        private static Bitmap FlipFrame(Image first, Image second, float slice, float angle, bool mirror, Color? backColor)
        {
            int w = second.Width, h = second.Height;
            Bitmap frame = new Bitmap(w, h);
            int edge = Math.Max(0, Math.Min(w, (int)(w - slice * 2)));
            int fold = Math.Min(w - edge, (int)slice);
            using (Graphics graphics = Graphics.FromImage(frame))
            {
                if (mirror)
                {
                    graphics.TranslateTransform(w, 0);
                    graphics.ScaleTransform(-1, 1);
                }
                graphics.DrawImage(second, 0, 0, w, h);
                graphics.DrawImage(first, new Rectangle(0, 0, edge, h), new Rectangle(0, 0, edge, h), GraphicsUnit.Pixel);
                if (fold > 0)
                {
                    Rectangle back = new Rectangle(edge, 0, fold, h);
                    if (backColor.HasValue)
                        using (SolidBrush brush = new SolidBrush(backColor.Value)) graphics.FillRectangle(brush, back);
                    else
                        graphics.DrawImage(first, new Rectangle(edge + fold, 0, -fold, h), new Rectangle(Math.Max(0, edge - fold), 0, fold, h), GraphicsUnit.Pixel);
                    float shade = Math.Max(0, Math.Min(1, angle / 90f));
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb((int)(60 * shade), Color.Black)))
                        graphics.FillRectangle(brush, back);
                }
            }
            return frame;
        }
    }
}
