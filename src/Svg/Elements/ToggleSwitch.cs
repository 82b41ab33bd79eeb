/*
 * On/off switch item for Windows Forms built on FlowItem. The constructor sets default colors,
 * captions and sizes, then creates the hosting Control and wires its paint, mouse and click
 * events. A click flips isChecked and calls the base Toggle. Painting goes through DrawSwitch,
 * which measures the caption, resizes the control and fills a rounded background. It then draws
 * the caption, followed by DrawTrack's pill-shaped track with its knob and state text. Draw
 * repaints on request by invalidating the control and also drawing at once.
 */
namespace Svg.Elements
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using Support;
    using Alerts;

    /// <summary>
    /// Slide switch.
    /// </summary>
    internal partial class ToggleSwitch : FlowItem
    {
        /// <summary>
        /// Gap between the track edge and the knob, used both vertically and horizontally; it is 6
        /// by default.
        /// </summary>
        private int knobInset;
        private string onText, offText;
        /// <summary>
        /// These colors are read on every paint, but setting them through the properties does not
        /// repaint by itself; the change shows at the next paint or Draw.
        /// </summary>
        private Color offColor, onColor, knobColor;
        private bool isChecked;
        /// <summary>
        /// Inset of the slide button inside the switch track
        /// </summary>
        public int KnobInset
        {
            get
            {
                return knobInset;
            }
            set
            {
                knobInset = value;
            }
        }

        /// <summary>
        /// Text when slide switch is ON
        /// </summary>
        public string OnText
        {
            get
            {
                return onText;
            }
            set
            {
                onText = value;
            }
        }

        /// <summary>
        /// Text when slide switch is OFF
        /// </summary>
        public string OffText
        {
            get
            {
                return offText;
            }
            set
            {
                offText = value;
            }
        }

        /// <summary>
        /// Background color of slide switch when OFF
        /// </summary>
        public Color OffColor
        {
            get
            {
                return offColor;
            }
            set
            {
                offColor = value;
            }
        }

        /// <summary>
        /// Background color of slide switch when ON
        /// </summary>
        public Color OnColor
        {
            get
            {
                return onColor;
            }
            set
            {
                onColor = value;
            }
        }

        /// <summary>
        /// Background color of slide button
        /// </summary>
        public Color KnobColor
        {
            get
            {
                return knobColor;
            }
            set
            {
                knobColor = value;
            }
        }

        /// <summary>
        /// Whether the slide switch is in ON state
        /// </summary>
        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                // The setter calls base.Toggle directly rather than the override, which would flip
                // the value just assigned. It runs even when the value does not change.
                isChecked = value;
                base.Toggle();
            }
        }

        /// <summary>
        /// size becomes IconSize, which sets the track height and, multiplied by 2.2, the track
        /// width.
        /// </summary>
        public ToggleSwitch(string caption = null, int size = 26)
        {
            /// <summary>
            /// Slide switch Off state background color
            /// </summary>
            offColor = ColorTranslator.FromHtml(StringTable.GetString242());

            /// <summary>
            /// Slide switch ON state background color
            /// </summary>
            onColor = ColorTranslator.FromHtml(StringTable.GetString5());

            /// <summary>
            /// Slide button background color
            /// </summary>
            knobColor = ColorTranslator.FromHtml(StringTable.GetString244());

            /// <summary>
            /// Slide switch ON state text
            /// </summary>
            onText = StringTable.GetString245();

            /// <summary>
            /// Slide switch Off state text
            /// </summary>
            offText = StringTable.GetString246();

            /// <summary>
            /// Inset of the slide button
            /// </summary>
            knobInset = 6;
            // A null or empty caption leaves no text area beside the track.
            text = caption;

            /// <summary>
            /// Set icon size
            /// </summary>
            IconSize = size;

            /// <summary>
            /// Control interface display
            /// </summary>
            itemControl = new Control() { Height = itemHeight, Margin = new Padding(0), Padding = new Padding(0) };
            itemControl.Paint += new PaintEventHandler(OnControlPaint);
            itemControl.MouseEnter += new System.EventHandler(OnControlMouseEnter);
            itemControl.MouseLeave += new System.EventHandler(OnControlMouseLeave);
            itemControl.Click += new System.EventHandler(OnControlClick);

            currentBackColor = normalBackColor;
            currentForeColor = normalForeColor;
        }

        private void OnControlPaint(object sender, PaintEventArgs e)
        {
            DrawSwitch(e.Graphics);
        }

        private void OnControlClick(object sender, System.EventArgs e)
        {
            // The click goes through the override, so the state flips exactly once per click.
            Toggle();
        }

        public override void Toggle()
        {
            // The state flips before base.Toggle runs, so the base code sees the new value.
            isChecked = !isChecked;
            base.Toggle();
        }

        private void OnControlMouseLeave(object sender, System.EventArgs e)
        {
            isHighlighted = false;
            itemControl.Cursor = Cursors.Default;
            // Redraw at once after the highlight flag changes.
            Draw();
        }

        private void OnControlMouseEnter(object sender, System.EventArgs e)
        {
            isHighlighted = true;
            itemControl.Cursor = Cursors.Hand;
            Draw();
        }

        private void DrawSwitch(Graphics graphics)
        {
            GraphicsPath backgroundPath;
            Brush backgroundBrush;
            int left;
            int height;
            int width;
            int trackWidth;
            int trackHeight;
            int textWidth;
            Rectangle trackRect;
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
            ApplyColors();
            left = leftPadding;
            height = itemHeight;
            width = leftPadding;
            // With the default size 26 the track is 57 wide (57.2 truncated) and 26 high. The
            // total width adds padding, track, caption width and padding again.
            trackWidth = (int)(IconSize * 2.2);
            trackHeight = IconSize;
            width += trackWidth;
            textWidth = 0;
            if (!string.IsNullOrEmpty(text))
            {
                textWidth = Convert.ToInt32(TextRenderer.MeasureText(text, font).Width);
                width += textWidth;
            }
            width += leftPadding;
            // Both corner radii of the background use topPadding.
            backgroundPath = CustomGraphics.RoundRectangle(0f, 0f, ((int)(width - 1)), ((int)(height - 1)), topPadding, topPadding);
            // The control is resized on every paint to fit the measured content, so changing the
            // caption also changes its width.
            itemControl.Width = width;
            itemControl.Height = height;
            backgroundBrush = CreateBackgroundBrush();
            graphics.FillPath(backgroundBrush, backgroundPath);
            if (!string.IsNullOrEmpty(text))
            {
                // The caption is centered within its measured width to the left of the track, and
                // the track starts where the caption ends.
                Rectangle ts = new Rectangle(left, 0, textWidth, height);
                TextRenderer.DrawText(graphics, text, font, ts, currentForeColor, Color.Transparent, TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter);
                left += textWidth;
            }
            // leftPadding also serves as the track's top offset inside the control.
            trackRect = new Rectangle(left, leftPadding, trackWidth, trackHeight);
            DrawTrack(graphics, trackRect);
            backgroundPath.Dispose();
            backgroundBrush.Dispose();
        }

        private void DrawTrack(Graphics graphics, Rectangle bounds)
        {
            // A corner radius of half the height turns the track into a pill shape.
            int radius = bounds.Height / 2;
            GraphicsPath trackPath = CustomGraphics.RoundedRect(bounds, radius, true, true, true, true);
            SolidBrush trackBrush = new SolidBrush(Checked ? onColor : offColor);
            graphics.FillPath(trackBrush, trackPath);
            int inset = knobInset;
            int offset = knobInset;
            // The knob size is the track height minus two insets, with a floor of 4. A height of
            // 26 and an inset of 6 give 14 with radius 7, so the knob is a circle.
            int knobSize = Math.Max(4, bounds.Height - 2 * inset);
            int knobRadius = knobSize / 2;
            // When checked, the knob sits at the right end, 57 - 6 - 14 = 37 from the track's left
            // with the defaults; otherwise it sits 6 from the left.
            int knobLeft = Checked ? bounds.Width - offset - knobSize : offset;
            GraphicsPath knobPath = CustomGraphics.RoundedRect(new Rectangle(knobLeft + bounds.X, inset + bounds.Y, knobSize, knobSize), knobRadius, true, true, true, true);
            SolidBrush knobBrush = new SolidBrush(knobColor);
            graphics.FillPath(knobBrush, knobPath);
            knobBrush.Dispose();
            knobPath.Dispose();
            trackBrush.Dispose();
            trackPath.Dispose();
            string caption = Checked ? onText : offText;
            // An empty state caption ends drawing after the knob.
            if (caption.Length == 0)
            {
                return;
            }
            int margin = Math.Min(6, bounds.Height / 2);
            // The state text goes on the side away from the knob: left-aligned and starting margin
            // in when checked, right-aligned when off. The margin is 6 unless the track is under
            // 12 high.
            Rectangle textRect = new Rectangle(Checked ? margin + bounds.X : bounds.X, bounds.Y, bounds.Width - margin, bounds.Height);
            TextRenderer.DrawText(graphics, caption, Font, textRect, currentForeColor, Color.Transparent, (Checked ? TextFormatFlags.Left : TextFormatFlags.Right) | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding);
        }

        public override void Draw()
        {
            // A disposed control would throw on CreateGraphics, so drawing stops when the control
            // is missing or already disposed.
            if (itemControl == null || itemControl.IsDisposed)
            {
                return;
            }
            // Invalidate queues a normal repaint, and the switch is also drawn at once on a new
            // Graphics that is disposed afterwards.
            itemControl.Invalidate();
            Graphics graph = itemControl.CreateGraphics();
            DrawSwitch(graph);
            graph.Dispose();
        }
    }
}
