/*
 * A button widget that paints a filled rounded background, an optional image and optional text on
 * a child control, then sizes that control to fit. Mouse enter and leave set _isHover and the hand
 * cursor, and clicks call ReIndexLayout. Refresh repaints at once unless the child control is
 * missing or disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using TestCentre;
using c;
using CandidateForms;
using b;
using a;
using d;
using g;

namespace Widgets
{
    class TextImageButton : WidgetBase
    {
        public TextImageButton(string text = null, Image image = null, int height = 26)
        {
            _text = text;
            Height = height;
            Image = image;
            // The child control does the drawing and receives the mouse events; the widget only
            // wires its handlers here.
            _controlicon = new Control() { Height = Height, Margin = new Padding(0), Padding = new Padding(0) };
            _controlicon.Paint += _control_Paint;
            _controlicon.MouseEnter += _control_MouseEnter;
            _controlicon.MouseLeave += _control_MouseLeave;
            _controlicon.Click += _control_Click;
            BackColor_y = _controlBackColor;
            _foreColor = _controlForeColor;
        }


        //================================================================
        // Private EventHandler
        //================================================================
        void _control_Paint(object sender, PaintEventArgs e)
        {
            _control_Paint(e.Graphics);
        }

        void _control_Click(object sender, EventArgs e)
        {
            ReIndexLayout();
        }

        void _control_MouseLeave(object sender, EventArgs e)
        {
            // Hover tracking has no enable check here, so every enter and leave updates the state.
            _isHover = false;
            _controlicon.Cursor = Cursors.Default;
            Invalidate();
        }

        void _control_MouseEnter(object sender, EventArgs e)
        {
            _isHover = true;
            _controlicon.Cursor = Cursors.Hand;
            Invalidate();

        }

        //================================================================
        // Private 
        //================================================================
        private void _control_Paint(Graphics g)
        {
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;


            InitColor();
            // x tracks where the next item is drawn and width the total: padding, image width,
            // measured text width and padding. A 16-pixel image and 40-pixel text with padding 4
            // give 64.
            int x = _padding;
            int px = _padding;
            int height = _height;
            int width = px;

            if (_image != null)
            {
                width += _image.Width;

            }
            int textWidth = 0;
            if (!string.IsNullOrEmpty(_text))
            {

                textWidth = Convert.ToInt32(TextRenderer.MeasureText(_text, _font).Width);
                width += textWidth;

            }
            width += _padding;


            // The background figure uses the full content width and is filled before anything
            // else, so the image and text are painted on top of it.
            GraphicsPath path = GraphicsHelper.GetFigurePath(0, 0, width - 1, height - 1, _radius, _radius);


            Brush brush = GetBackgroundBrush();
            g.FillPath(brush, path);

            if (_image != null)
            {
                // An enabled button draws the image recoloured with the foreground colour, centred
                // vertically by integer division.
                g.DrawImage(IsEnable() ? GraphicsHelper.RenderImage(_image, _foreColor) : _image, new PointF(x, (height - _image.Height) / 2));
                x += _image.Width;
            }



            if (!string.IsNullOrEmpty(_text))
            {
                // The text sits right after the image, centred in a box exactly as wide as its
                // measured size and as tall as the control.
                Rectangle textRectangle = new Rectangle(x, (int)0, textWidth, height);
                TextRenderer.DrawText(g, _text, _font, textRectangle, _foreColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }

            _controlicon.Width = width;
            _controlicon.Height = height;


            brush.Dispose();
        }


        //================================================================
        // Public 
        //================================================================
        public override void Refresh()
        {
            // Returning early avoids drawing on a missing or disposed child control. Otherwise
            // CreateGraphics paints at once rather than waiting for the queued Invalidate.
            if (_controlicon == null || _controlicon.IsDisposed) return;
            _controlicon.Invalidate();

            Graphics g = _controlicon.CreateGraphics();
            _control_Paint(g);
            g.Dispose();

        }



    }
}
