/*
 * A switch widget that paints optional label text followed by a pill-shaped track with a round
 * knob, on a child control sized to fit, and draws an on or off caption inside the track. Value
 * holds the checked state. Toggle and SetChecked change it and call ReIndexLayout, and paint reads
 * it to choose the track colour, the knob side and the caption. The get and set pairs expose the
 * knob inset, the two captions and the off, on and knob colours, which the constructor first loads
 * from AppStrings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using TestCentre;
using c;
using CandidateForms;
using b;
using a;
using d;


namespace Widgets
{
    partial class ToggleSwitch : WidgetBase
    {
        /// <summary>
        /// The knob inset sets the knob's distance from the track's top edge and from its end, and
        /// it also shrinks the knob size.
        /// </summary>
        public int GetKnobInset()
        {
            return _leftPad;
        }

        public void SetKnobInset(int value)
        {
            _leftPad = value;
        }

        public string GetCheckedText()
        {
            return _leftOnText;
        }

        public void SetCheckedText(string value)
        {
            _leftOnText = value;
        }

        public string GetUncheckedText()
        {
            return _leftOffText;
        }

        public void SetUncheckedText(string value)
        {
            _leftOffText = value;
        }

        public Color GetOffColor()
        {
            return BackColor_inNormal;
        }

        public void SetOffColor(Color value)
        {
            BackColor_inNormal = value;
        }

        public Color GetOnColor()
        {
            return BackColor_inColor;
        }

        public void SetOnColor(Color value)
        {
            BackColor_inColor = value;
        }

        public Color GetKnobColor()
        {
            return BackColor_inThumb;
        }

        public void SetKnobColor(Color value)
        {
            BackColor_inThumb = value;
        }

        public bool GetChecked()
        {
            return Value;
        }

        /// <summary>
        /// Setting the state also calls ReIndexLayout, the same call made by Toggle and by a click.
        /// </summary>
        public void SetChecked(bool value)
        {
            Value = value;
            base.ReIndexLayout();
        }

        //================================================================
        // Constructors
        //================================================================
        public ToggleSwitch(string text = null, int height = 26)
        {
            // Colours are parsed from HTML colour strings with ColorTranslator.FromHtml, and the
            // knob inset starts at 6.
            BackColor_inNormal = System.Drawing.ColorTranslator.FromHtml(AppStrings.switchBaseCcolor);
            BackColor_inThumb = System.Drawing.ColorTranslator.FromHtml(AppStrings.switchBaseCcolorView);
            BackColor_inColor = System.Drawing.ColorTranslator.FromHtml(AppStrings.switchBackgroundColor);
            _leftOnText = AppStrings.switchLeftOnText;
            _leftOffText = AppStrings.switchLeftOffText;
            _leftPad = 6;
            _text = text;
            Height = height;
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

        /// <summary>
        /// The click handler itself does not flip Value; it only calls ReIndexLayout.
        /// </summary>
        void _control_Click(object sender, EventArgs e)
        {
            ReIndexLayout();
        }

        public override void Toggle()
        {
            Value = !Value;
            base.ReIndexLayout();

        }
        void _control_MouseLeave(object sender, EventArgs e)
        {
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
            int x = _padding;
            int px = _padding;
            int height = _height;
            int width = px;

            // The track is 2.2 times as wide as it is tall, truncated: a switch height of 20 gives
            // a 44-pixel track.
            int switchWidth = (int)(GetSwitchHeight() * 2.2);
            int switchHeight = GetSwitchHeight();
            width += switchWidth;

            int textWidth = 0;
            if (!string.IsNullOrEmpty(_text))
            {

                textWidth = Convert.ToInt32(TextRenderer.MeasureText(_text, _font).Width);
                width += textWidth;
            }


            width += _padding;


            // The background figure spans padding, label width, track width and padding.
            GraphicsPath path = GraphicsHelper.GetFigurePath(0, 0, width - 1, height - 1, _radius, _radius);



            // The child control is resized to the computed size before drawing begins.
            _controlicon.Width = width;
            _controlicon.Height = height;

            //Render Background on Paint
            Brush brush = GetBackgroundBrush();
            g.FillPath(brush, path);


            if (!string.IsNullOrEmpty(_text))
            {
                Rectangle textRectangle = new Rectangle(x, (int)0, textWidth, height);
                TextRenderer.DrawText(g, _text, _font, textRectangle, _foreColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                // Advancing x past the label places the track to its right, and the track's top
                // sits at the padding value.
                x += textWidth;
            }

            Rectangle rSwitch = new Rectangle(x, px, switchWidth, switchHeight);
            RenderSwitchOne(g, rSwitch);





            path.Dispose();
            brush.Dispose();
        }
        private void RenderSwitchOne(Graphics graph, Rectangle rect)
        {


            // An arc of half the height makes the track ends fully round.
            int arc = (int)(rect.Height / 2);
            GraphicsPath path = GraphicsHelper.GetFigurePath(rect, arc, true, true, true, true);

            SolidBrush backgroundColorBrush = new SolidBrush(Value ? BackColor_inColor : BackColor_inNormal);
            graph.FillPath(backgroundColorBrush, path);

            int _paddingThumb = _leftPad;
            int _paddingThumb_x = _leftPad;
            // The knob is the track height minus twice the inset, never below 4. Height 20 with
            // inset 6 gives 8, while inset 9 would give 2 and is raised to 4.
            int thumbSize = Math.Max(4, rect.Height - (2 * _paddingThumb));
            int thumbArc = (int)(thumbSize / 2);
            // Checked puts the knob at the right end and unchecked at the left. With track width
            // 44, inset 6 and knob 8, its offset is 30 or 6.
            int thumbPad_x = Value ? rect.Width - (_paddingThumb_x) - thumbSize : (_paddingThumb_x);

            GraphicsPath thumbPath = GraphicsHelper.GetFigurePath(new Rectangle(thumbPad_x + rect.X, _paddingThumb + rect.Y, thumbSize, thumbSize), thumbArc, true, true, true, true);

            SolidBrush thumbBrush = new SolidBrush(BackColor_inThumb);
            graph.FillPath(thumbBrush, thumbPath);
            thumbBrush.Dispose();

            thumbPath.Dispose();


            backgroundColorBrush.Dispose();
            path.Dispose();

            string text = Value ? _leftOnText : _leftOffText;
            // An empty caption returns after the knob is drawn, so nothing else is painted.
            if (text.Length == 0) return;
            // Captions go on the side away from the knob. Checked text is left-aligned, starting
            // up to 6 pixels in; unchecked text is right-aligned; EndEllipsis cuts text that does
            // not fit.
            int switchTextSize = Math.Min(6, rect.Height / 2);


            Rectangle textRect = new Rectangle(Value ? switchTextSize + rect.X : rect.X, rect.Y, rect.Width - switchTextSize, rect.Height);
            TextRenderer.DrawText(graph, text, GetSwitchTextLabelFont(), textRect, _foreColor, Color.Transparent, (Value ? TextFormatFlags.Left | TextFormatFlags.VerticalCenter : TextFormatFlags.Right | TextFormatFlags.VerticalCenter) | TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis);

        }

        //================================================================
        // Public 
        //================================================================
        public override void Refresh()
        {
            // Skips a missing or disposed child control, then paints at once through
            // CreateGraphics instead of waiting for the queued Invalidate.
            if (_controlicon == null || _controlicon.IsDisposed) return;
            _controlicon.Invalidate();

            Graphics g = _controlicon.CreateGraphics();
            _control_Paint(g);
            g.Dispose();
        }



    }
}
