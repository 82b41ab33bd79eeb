/*
 * Draws a horizontal bar split at Percent of its width. The left box uses leftColor and leftText,
 * and the rest uses rightColor and rightText. Painting happens in OnPaint and also at once
 * whenever either text is set, through a temporary Graphics. The colors, Percent and alignment do
 * not invalidate the control, so they show only on the next paint.
 */
using System.Drawing;
using System.Windows.Forms;
using NiceViews;
using Support;

namespace Alerts
{
    // A progression bar in which we can put text
    internal class TwoToneBar : Control
    {
        // fields
        private string leftText = StringTable.GetString11(), rightText = StringTable.GetString11();
        /// <summary>
        /// An Empty text color means the text color is derived from the box color by
        /// CustomGraphics.ForeColorFromBackColor.
        /// </summary>
        private Color leftColor = Color.DarkGray, rightColor = Color.LightBlue, leftForeColor = Color.Empty, rightForeColor = Color.Empty;
        private int barPercentage = 50;
        private int boxCorner = 4;
        /// <summary>
        /// Left-aligned by default, since Left is the enum's zero value.
        /// </summary>
        private HorizontalAlignment textAlign;
        public int CornerRadius { get => boxCorner; set { boxCorner = value; Invalidate(); } }
        // Make sure we don't exceed boundaries
        public int Percent
        {
            get => barPercentage;
            set
            {
                // Values outside 0..100 are ignored and the previous value is kept.
                if (value < 0 || value > 100)
                    return; // bad percentage
                barPercentage = value;
            }
        }
        public Color LeftColor { get => leftColor; set => leftColor = value; } // left box color
        public Color RightColor { get => rightColor; set => rightColor = value; } // right box color
        public Color LeftTextColor { get => leftForeColor; set => leftForeColor = value; } // left box foreground color - optional
        public Color RightTextColor { get => rightForeColor; set => rightForeColor = value; } // right box foreground color - optional
        public string LeftText { get => leftText; set { leftText = value; MakeBar(); } } // text left
        public string RightText { get => rightText; set { rightText = value; MakeBar(); } } // text right
        public HorizontalAlignment TextAlignment { get => textAlign; set => textAlign = value; }

        // Drawing
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics);
        }

        // Make bar - by redrawing the bar when setting text
        private void MakeBar()
        {
            // Draws over the current surface right away instead of waiting for a paint.
            Graphics graphics = CreateGraphics();
            Draw(graphics);
            graphics.Dispose();
        }

        // Draw inner graphics
        private void Draw(Graphics graph)
        {
            graph.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            // Left is drawn before right, each box with its own text.
            DrawLeft(graph);
            DrawRight(graph);
        }
        // Left
        private void DrawLeft(Graphics graph)
        {
            if (barPercentage == 0)
                return;
            // With Width 200 at 50% this gives 99, and at 100% it gives 198, one pixel less than
            // at other percentages.
            int width = Width * barPercentage / 100 - 1;
            if (barPercentage == 100)
                width--;
            Rectangle rlt = new Rectangle(0, 0, width, Height - 1);
            // The middle two corner flags are set only when the left box fills the whole bar, and
            // DrawRight passes the opposite pattern.
            System.Drawing.Drawing2D.GraphicsPath gp = CustomGraphics.RoundedRect(rlt, boxCorner, true, barPercentage == 100, barPercentage == 100, true);
            SolidBrush oBrushLeft = new SolidBrush(leftColor);
            // Draw outer rect
            graph.FillPath(oBrushLeft, gp);
            Color foreColor = (leftForeColor == Color.Empty) ? CustomGraphics.ForeColorFromBackColor(leftColor) : leftForeColor;
            DrawText(graph, leftText, foreColor, rlt);
            // Dispose of brushes and hittable zone!
            oBrushLeft.Dispose();
            gp.Dispose();
        }
        // Right
        private void DrawRight(Graphics graph)
        {
            // Setting up measures
            if (barPercentage == 100)
                return;

            // The right box starts at the left box's width without the -1. At Width 200 and 30% it
            // starts at x=60 and is 139 wide.
            int width = Width * barPercentage / 100;
            int widthRight = Width - width - 1;
            Rectangle rrt = new Rectangle(width, 0, widthRight, Height - 1);

            System.Drawing.Drawing2D.GraphicsPath gp = CustomGraphics.RoundedRect(rrt, boxCorner, barPercentage == 0, true, true, barPercentage == 0);
            // Setting up brushes
            SolidBrush oBrushRight = new SolidBrush(rightColor);
            // Draw outer rect
            graph.FillPath(oBrushRight, gp);
            // TextRenderer right
            
            Color foreColor = (rightForeColor == Color.Empty) ? CustomGraphics.ForeColorFromBackColor(rightColor) : rightForeColor;
            DrawText(graph, rightText, foreColor, rrt);
            // Dispose of brushes
            gp.Dispose();
            oBrushRight.Dispose();
        }
        private void DrawText(Graphics graph, string text, Color foreColor, Rectangle rect)
        {
            // An empty string draws nothing, so a side with empty text shows only its color.
            if (text.Length == 0)
                return;
            // Align center
            if (textAlign == HorizontalAlignment.Center)
                TextRenderer.DrawText(graph, text, Font, rect, foreColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            // Align left
            else if (textAlign == HorizontalAlignment.Left)
                TextRenderer.DrawText(graph, text, Font, rect, foreColor, Color.Transparent, TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
            else // Align right
                TextRenderer.DrawText(graph, text, Font, rect, foreColor, Color.Transparent, TextFormatFlags.Right | TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
        }
    }
}
