/*
 * Paints a button as a rounded, outlined shape in FillColor whose shade follows its state, with an
 * optional square image and text laid out inside. The mouse and key handlers only set curBlend and
 * invalidate. Idle (mouse left or focus lost) uses the plain fill, while active (hover, focus,
 * release) and down (mouse press, Space or Return) darken it. OnPaint first clears to the parent
 * background, then RenderButton fills, outlines, draws the text and finally draws the image over
 * it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Alerts;
using System.Drawing.Drawing2D;

namespace NiceViews
{
    public class RoundButton : Button
    {
        int rounding = 10;
        Color fillColor = Color.DarkOrange;

        /// <summary>
        /// Current darkening amount passed to ControlPaint.Dark; exactly 0 means the plain fill.
        /// </summary>
        float curBlend = 0.0f;
        float edgeDarkLevel;
        /// <summary>
        /// Kept non-zero because RenderButton uses the plain fill only when curBlend is exactly 0;
        /// a value of zero here would make the active state look idle.
        /// </summary>
        float activeEdge = 0.001f;
        float downEdge = 0.2f;
        int imagePadding = 2;
        int imagePad = 2;
        int textPad = 2;
        bool anchorTextToImage = false;

        /// <summary>
        /// These and the Radius and FillColor setters do not invalidate, so a change shows on the
        /// next repaint.
        /// </summary>
        public int ImagePad { get => imagePad; set => imagePad = value; }
        public int TextPad { get => textPad; set => textPad = value; }
        public bool AnchorTextToImage { get => anchorTextToImage; set => anchorTextToImage = value; }

        /// <summary>
        /// Left and centre alignments start at the left edge of the centred content block; right
        /// alignments place the image flush with the block's right edge.
        /// </summary>
        int GetImagePositionX()
        {
            Rectangle ClientTextRect = GetAlignedContent();
            int x = ClientTextRect.X;
            if (ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.BottomRight || ImageAlign == ContentAlignment.TopRight)
            {
                x = ClientTextRect.Right - GetImageSize();
            }
            return x;
        }

        int GetStartingImagePositionX()
        {
            return imagePad;
        }

        /// <summary>
        /// The size that's available within the constraints of the button's height and image padding.
        /// </summary>
        int GetImageSize()
        {
            // The image is a square whose side is the height minus padding above and below: height
            // 30 with imagePad 2 gives 26. Without an image the size is 0, so layout reserves no
            // space for it.
            if (Image == null)
                return 0;
            return (Height - (2 * imagePad));
        }

        /// <summary>
        /// The size that's available within the constraints of the button's height and image padding.
        /// </summary>
        int GetImageHeight()
        {
            if (Image == null)
                return 0;
            return (Height - (2 * imagePad));
        }

        bool ImageIsAlignedLeft()
        {
            return ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.TopLeft;
        }

        bool ImageIsAlignedRight()
        {
            return ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.BottomRight || ImageAlign == ContentAlignment.TopRight;
        }

        bool ImageIsAlignedCenter()
        {
            return ImageAlign == ContentAlignment.MiddleCenter || ImageAlign == ContentAlignment.BottomCenter || ImageAlign == ContentAlignment.TopCenter;
        }

        bool TextIsAlignedLeft()
        {
            return TextAlign == ContentAlignment.MiddleLeft || TextAlign == ContentAlignment.BottomLeft || TextAlign == ContentAlignment.TopLeft;
        }

        bool TextIsAlignedRight()
        {
            return TextAlign == ContentAlignment.MiddleRight || TextAlign == ContentAlignment.BottomRight || TextAlign == ContentAlignment.TopRight;
        }

        bool TextIsAlignedCenter()
        {
            return TextAlign == ContentAlignment.MiddleCenter || TextAlign == ContentAlignment.BottomCenter || TextAlign == ContentAlignment.TopCenter;
        }

        public int Radius
        {
            get { return rounding; }
            set { rounding = value; }
        }

        public Color FillColor
        {
            get { return fillColor; }
            set { fillColor = value; }
        }

        public float EdgeDarkLevel
        {
            get { return edgeDarkLevel; }
            set { edgeDarkLevel = value; }
        }


        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            // Painting the parent background first makes the corners cut away by the rounded path
            // show the parent.
            ButtonRenderer.DrawParentBackground(g, ClientRectangle, this);
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            RenderButton(g);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            SetActive();
            base.OnMouseEnter(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            SetActive();
            base.OnGotFocus(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetIdle();
            base.OnMouseLeave(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            SetIdle();
            base.OnLostFocus(e);
        }

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            SetDown();
            base.OnMouseDown(mevent);
        }

        protected override void OnKeyDown(KeyEventArgs kevent)
        {
            // Space and Return press the button from the keyboard with the same shade as a mouse
            // press; OnKeyUp returns them to active.
            if (kevent.KeyCode == Keys.Space || kevent.KeyCode == Keys.Return)
            {
                SetDown();
            }
            base.OnKeyDown(kevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            SetActive();
            base.OnMouseUp(mevent);
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            if (kevent.KeyCode == Keys.Space || kevent.KeyCode == Keys.Return)
            {
                SetActive();
            }
            base.OnKeyUp(kevent);
        }

        void SetActive()
        {
            curBlend = activeEdge;
            Invalidate();
        }

        void SetIdle()
        {
            curBlend = 0f;
            Invalidate();
        }

        void SetDown()
        {
            curBlend = downEdge;
            Invalidate();
        }

        void RenderButton(Graphics g)
        {
            // Width and height minus 1 keep the path's right and bottom edges inside the client
            // area.
            GraphicsPath p = CustomGraphics.RoundedRect(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 1, ClientRectangle.Height - 1), rounding, true, true, true, true);
            // Any non-zero blend goes through ControlPaint.Dark, so the down value 0.2 gives a
            // darker shade than the active value.
            SolidBrush b = curBlend == 0 ? new SolidBrush(fillColor) : new SolidBrush(ControlPaint.Dark(fillColor, curBlend));
            // The outline colour comes from the helper, chosen from fillColor with the two grays
            // as the options. Inset alignment keeps the stroke inside the path.
            Pen pen = new Pen(CustomGraphics.ForeColorFromBackColor(fillColor, Color.LightGray, Color.DarkGray));
            pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
            g.FillPath(b, p);
            g.DrawPath(pen, p);

            // The image is drawn after the text, so where the two overlap (text not anchored) the
            // image covers the text.
            DrawText(g);
            DrawImage(g);

            p.Dispose();
            b.Dispose();
            pen.Dispose();
        }

        Rectangle GetAlignedContent()
        {
            // Width of a centred block that holds the image, the measured text and the gaps.
            // Example: image 26, text 60 and imagePadding 2 give 2 + 60 + 26 + 2 = 90, placed at x
            // = (120 − 90) / 2 = 15 on a 120-wide button.
            int imageWidth = GetImageSize();
            var textWidth = string.IsNullOrEmpty(Text) ? 0 : imagePadding + TextRenderer.MeasureText(Text, Font).Width;
            int totalWidth = textWidth + imageWidth + imagePadding;
            int x = (Width - totalWidth) / 2;
            int y = 0;

            return new Rectangle(x, y, totalWidth, ClientRectangle.Height);
        }
        Rectangle GetImageRect()
        {
            // Only the left, centre or right column of ImageAlign matters, and the image always
            // sits imagePad from the top. Example with width 120 and size 26: x is 2 for left, 47
            // for centre and 120 − 2 − 26 = 92 for right.
            int x = imagePad;
            int y = imagePad;
            if (ImageIsAlignedRight())
            {
                x = ClientSize.Width - x - GetImageSize();
            }
            else if (ImageIsAlignedCenter())
            {
                x = (ClientSize.Width - GetImageSize()) / 2;
            }
            return new Rectangle(x, y, GetImageSize(), GetImageSize());
        }

        Rectangle GetTextRect()
        {
            // Here y holds the left edge and x the top, as the final Rectangle(y, x, ...) shows.
            // By default the text spans the width less textPad on each side.
            int x = 0;
            int y = textPad;
            int height = ClientRectangle.Height;
            int width = ClientRectangle.Width - (y * 2);

            if (Image != null && anchorTextToImage)
            {
                Rectangle ImageRect = GetImageRect();
                // With the image anchored left, the text starts textPad after it. On a 120 × 30
                // button with pads of 2, the image's right edge is 28, so the text has left 30 and
                // width 88. A right-aligned image leaves the same 88 before it, and a centred
                // image keeps the default rectangle.
                if (ImageIsAlignedLeft())
                {
                    y = ImageRect.Right + textPad;
                    width = ClientRectangle.Width - y - textPad;
                }
                else if (ImageIsAlignedRight())
                {
                    y = textPad;
                    width = ImageRect.X - y - textPad;
                }
            }
            return new Rectangle(y, x, width, height);
        }
        void DrawText(Graphics g)
        {
            if (string.IsNullOrEmpty(Text))
                return;

            var textRect = GetTextRect();

            // Horizontal placement follows the column of TextAlign. Vertical centring and the end
            // ellipsis always apply, so the top and bottom rows of TextAlign have no effect.
            TextFormatFlags textFormatFlags = TextFormatFlags.Default;
            if (TextIsAlignedRight())
            {
                textFormatFlags = TextFormatFlags.Right;
            }
            else if (TextIsAlignedCenter())
            {
                textFormatFlags = TextFormatFlags.HorizontalCenter;
            }

            TextRenderer.DrawText(g, Text, Font, textRect, ForeColor, Color.Transparent, textFormatFlags | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        void DrawImage(Graphics g)
        {
            if (Image == null)
                return;
            var imageRect = GetImageRect();
            int imageY = imageRect.Y;
            int imageHeight = imageRect.Height;
            int imageX = imageRect.X;
            // The image is resized on every paint to a square as tall as the image rectangle and
            // drawn at that size; the temporary copy is disposed right after.
            var img = CustomGraphics.ResizeImage(Image, new Size(imageHeight, imageHeight), true);
            g.DrawImageUnscaled(img, imageX, imageY);
            img.Dispose();
        }
    }
}
