/*
 * Draws a round hover tile: a CircleShape holds a PictureBox icon in its upper half and a
 * half-disc PieShape carrying the text in its lower half. Entering any of the three controls
 * darkens both fills slightly, and leaving the circle's area or hiding it restores the stored
 * colors. Either reaction can be replaced through MouseEnterHandler or MouseLeaveHandler, and one
 * click handler is attached to all three controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alerts
{
    internal class HoverTile
    {
        public CircleShape Circle;
        public PieShape Pie;
        public PictureBox Icon;
        private int width, height;
        private int picturePadding = 5;
        public Color PieColor = Color.Empty;
        public Color CircleColor = Color.Empty;
        /// <summary>
        /// When set, these replace DefaultOpen and DefaultClose outright and receive the sender of
        /// the underlying event.
        /// </summary>
        public EventHandler MouseEnterHandler;
        public EventHandler MouseLeaveHandler;
        private Color buttonColor = Color.Gray;
        private Color boxColor = Color.DarkGray;
        public HoverTile(int width, int height, string buttonText = "", Image buttonImage = null, Color? buttonColor = null, Color? boxColor = null, EventHandler onClick = null)
        {
            this.width = width;
            this.height = height;
            this.Circle = new CircleShape() { Width = width, Height = height, Cursor = Cursors.Hand, EdgeWidth = 3, FillColor = buttonColor ?? this.buttonColor };
            // The pie rectangle starts width/2 above the Pie's top, so for a 100x100 tile the full
            // circle's center sits on the Pie's top edge, which is at y=50 in the circle.
            this.Pie = new PieShape() { TextAlign = ContentAlignment.MiddleCenter, Width = width, Height = height / 2, Top = width / 2, SweepAngle = 180, PieRectangle = new Rectangle(0, -width / 2, width, height), Text = buttonText, FillColor = boxColor ?? this.boxColor };
            // With padding 5 and height 100, the icon spans y=10 to y=40, leaving a 10 px gap
            // above the pie.
            this.Icon = new PictureBox() { SizeMode = PictureBoxSizeMode.Zoom, Width = width, Top = 2 * picturePadding, Height = height / 2 - 4 * picturePadding, BackColor = Color.Transparent };
            // The base colors are kept so DefaultOpen always darkens from the original and never
            // compounds, and DefaultClose can restore them.
            this.PieColor = boxColor ?? this.boxColor;
            this.CircleColor = buttonColor ?? this.buttonColor;
            if (buttonImage != null)
                this.Icon.Image = buttonImage;
            Circle.Controls.Add(Icon);
            Circle.Controls.Add(Pie);
            // fill and close buttons when we hover over the panel
            Circle.MouseEnter += circleShape_MouseEnter;
            // Every child gets the same pair, because moving from the circle onto a child raises
            // the circle's MouseLeave.
            Circle.MouseLeave += circleShape_MouseLeave;
            Pie.MouseLeave += circleShape_MouseLeave;
            Pie.MouseEnter += circleShape_MouseEnter;
            Icon.MouseLeave += circleShape_MouseLeave;
            Icon.MouseEnter += circleShape_MouseEnter;
            // when we hide the panel, lock it in the close state
            Circle.VisibleChanged += circleShape_VisibleChanged;
            // add click handler
            SetClickHandler(onClick);
        }
        private void circleShape_VisibleChanged(object sender, EventArgs e)
        {
            // close when hidden
            if (!Circle.Visible)
            {
                // Whenever the circle becomes hidden, the closed state is applied no matter
                // whether a leave was seen.
                if (MouseLeaveHandler == null)
                    // default action
                    DefaultClose();
                else // call external action
                    MouseLeaveHandler(sender, e);
            }
        }
        // Mouse events
        private void circleShape_MouseLeave(object sender, EventArgs e)
        {
            // The cursor is converted to circle coordinates and is treated as leaving only when it
            // is outside the circle's bounds. Crossing onto the icon or pie therefore does not
            // close the tile. For example, (50,50) stays open, while (1,50) closes because of the
            // 2 px margin on the left and top.
            Point CircleCursor = Circle.PointToClient(Cursor.Position);
            int offset = 2;
            int cx = CircleCursor.X;
            int cy = CircleCursor.Y;
            if (cx < offset || cx >= Circle.Width || cy < offset || cy >= Circle.Height)
            {
                if (MouseLeaveHandler == null)
                    // default action
                    DefaultClose();
                else // call external action
                    MouseLeaveHandler(sender, e);
            }
        }
        private void circleShape_MouseEnter(object sender, EventArgs e)
        {
            // when the cursor enters fill the panel entirely
            if (MouseEnterHandler == null)
                // default action
                DefaultOpen();
            else // call external action
                MouseEnterHandler(sender, e);
        }
        // since we use these states multiple times, we better make a function for it
        // close button
        private void DefaultClose()
        {
            Circle.FillColor = CircleColor;
            Pie.FillColor = PieColor;
        }
        // open button
        private void DefaultOpen()
        {
            // ControlPaint.Dark with 0.1 gives a slightly darker shade of the stored color.
            Circle.FillColor = ControlPaint.Dark(CircleColor, 0.1f);
            Pie.FillColor = ControlPaint.Dark(PieColor, 0.1f);
        }
        // add standard eventhandler to entire panel
        public void SetClickHandler(EventHandler onClick)
        {
            // Each call adds handlers to all three controls and removes none, so calling it twice
            // fires the handler twice.
            if (onClick == null)
                return; // action undefined
            Circle.Click += onClick;
            Pie.Click += onClick;
            Icon.Click += onClick;
        }
    }
}
