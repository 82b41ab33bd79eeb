/*
 * Draws a horizontal row of interlocking chevrons, one for each segment. Each colour in StepColors
 * owns SegmentsPerStep consecutive segments. StepStates marks each segment as filled with its
 * step's colour or left in UnfilledColor. CurrentIndex picks one segment whose outline is drawn in
 * CurrentColor. Painting goes from OnPaint to ApplyHighQuality and then to PaintSteps, which gets
 * the depth of each tip from ChevronAngle and the control height. The setters only store values,
 * so a caller must invalidate the control to see a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace Alerts
{
    class ChevronStepBar : Control
    {
        /// <summary>
        /// Step colours; their count times SegmentsPerStep sets how many chevrons are drawn.
        /// </summary>
        private readonly List<Color> colorAnswerList = new List<Color>();
        public List<Color> StepColors { get { return colorAnswerList; } }
        
        /// <summary>
        /// Holds one flag for each segment, not for each step; any index past its end is painted as
        /// unfilled.
        /// </summary>
        private readonly List<bool> answerResults = new List<bool>();
        public List<bool> StepStates { get { return answerResults; } }
        
        private Color outerBorderColor = Color.Gray;
        public Color UnfilledColor { get { return outerBorderColor; } set { outerBorderColor = value; } }
        
        private Color answerBorderSelected = Color.DarkBlue;
        public Color BorderColor { get { return answerBorderSelected; } set { answerBorderSelected = value; } }
        
        private Color answerBorderUnselected = Color.White;
        public Color CurrentColor { get { return answerBorderUnselected; } set { answerBorderUnselected = value; } }
        
        private float angle = 90.0f;
        public float ChevronAngle { get { return angle; } set { angle = value; } }
        
        /// <summary>
        /// -1 matches no segment, so no chevron gets the highlighted outline until an index is set.
        /// </summary>
        private int currentQuestion = -1;
        public int CurrentIndex { get { return currentQuestion; } set { currentQuestion = value; } }
        
        private int borderSize = 2;
        public int OutlineWidth { get { return borderSize; } set { borderSize = value; } }
        
        private int triangleHeight = 5;
        public int SegmentsPerStep { get { return triangleHeight; } set { triangleHeight = value; } }

        public ChevronStepBar()
        {
            // ResizeRedraw repaints the whole bar on resize, because every chevron's width depends
            // on Width; the double-buffer flags keep the many fills from flickering.
            this.SetStyle(ControlStyles.UserPaint |
                          ControlStyles.ResizeRedraw |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Selects the first segment and clears every segment flag, keeping the list's length
        /// unchanged.
        /// </summary>
        public void ResetSteps()
        {
            CurrentIndex = 0;
            for (var i = 0; i < this.StepStates.Count; i++)
            {
                this.StepStates[i] = false;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            ApplyHighQuality(e.Graphics);
            PaintSteps(e.Graphics);
        }

        protected void PaintSteps(Graphics graphics)
        {
            var num_Answers = StepColors.Count * SegmentsPerStep;
            if (num_Answers == 0)
                return;

            int border_Thickness = 2;  // Adjust this value to control border thickness
            // Tip depth from the half-angle: Height 24 and ChevronAngle 90 give 0.5 * (24 - 4) /
            // tan(45°) = 10 pixels. An angle of 0 makes this infinite, which drives the width
            // below to negative infinity, and the method returns.
            float triangle_Height = 0.5f * (Height - 2 * border_Thickness) / (float)Math.Tan(ChevronAngle / 2 * Math.PI / 180);
            // The last tip needs room past the final body, so its depth is taken off before
            // dividing: Width 214 with 10 segments gives (210 - 10) / 10 = 20 pixels each.
            float triangle_Width = ((Width - 2 * border_Thickness) - triangle_Height) / num_Answers;
            if (triangle_Width < 2)
                return;

            var selectedTrianglePoints = new List<PointF>(); // Store selected triangle points

            for (var ii = 0; ii < num_Answers; ii++)
            {
                // Integer division maps a segment to its step: with 5 segments per step, segment 7
                // takes StepColors[1].
                var answerBrush = (this.StepStates.Count > ii ? this.StepStates[ii] : false) ? StepColors[ii / SegmentsPerStep] : UnfilledColor;

                var borderBrush = (ii == CurrentIndex) ? CurrentColor : BorderColor;

                // Draw Triangle Fill and border
                var triangle = new GraphicsPath();

                var points = new List<PointF>();
                // The six points are top-left, top-right, the tip at mid height, bottom-right,
                // bottom-left and a notch pushed in by the tip depth. Each notch therefore fits
                // the previous chevron's tip, and neighbours share their edges.
                points.Add(new PointF(border_Thickness + ii * triangle_Width, (float)border_Thickness));
                points.Add(new PointF(border_Thickness + (ii + 1) * triangle_Width, (float)border_Thickness));
                points.Add(new PointF(border_Thickness + (ii + 1) * triangle_Width + triangle_Height, Height / 2f));
                points.Add(new PointF(border_Thickness + (ii + 1) * triangle_Width, (float)(Height - border_Thickness)));
                points.Add(new PointF(border_Thickness + ii * triangle_Width, (float)(Height - border_Thickness)));
                points.Add(new PointF(border_Thickness + ii * triangle_Width + triangle_Height, Height / 2f));

                if (ii == CurrentIndex)
                {
                    // Keeps the point list itself so the outline can be redrawn after the loop.
                    selectedTrianglePoints = points; // Store selected triangle points
                }

                triangle.AddPolygon(points.ToArray());

                var triangleBrush = new SolidBrush(answerBrush);
                var trianglePen = new Pen(borderBrush);

                graphics.FillPath(triangleBrush, triangle);
                graphics.DrawPath(trianglePen, triangle);

                triangle.Dispose();
                triangleBrush.Dispose();
                trianglePen.Dispose();
            }

            // Draw the selected triangle border last
            if (selectedTrianglePoints.Count > 0)
            {
                // Each later chevron strokes the shared edge in BorderColor over the highlighted
                // one, so that outline is stroked again once all segments are done. The list stays
                // empty when CurrentIndex is outside 0 to the segment count minus one.
                var selectedTriangle = new GraphicsPath();
                selectedTriangle.AddPolygon(selectedTrianglePoints.ToArray());
                var pen = new Pen(CurrentColor);
                graphics.DrawPath(pen, selectedTriangle);

                selectedTriangle.Dispose();
                pen.Dispose();
            }
        }

        private static void ApplyHighQuality(Graphics graphics)
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;
            graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graphics.CompositingQuality = CompositingQuality.HighQuality;
            graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
        }
    }
}
