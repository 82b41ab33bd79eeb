/*
 * Draws a vertical value axis over a DiagramViewport with SkiaSharp: horizontal grid lines, edge
 * ticks, numeric or custom text labels and a rotated unit title. SetData turns an AxisRange into
 * plotLength (pixels per tick), tickInterval and the viewport's origin Y, and GetData reverses
 * that arithmetic, so a range can round-trip. DrawAxis and DrawLabels walk outward from origin.Y
 * in plotLength steps, above and below at once, until both sides leave the bounds or 10000 steps
 * pass. When CustomLabels is non-empty, lines and labels come from its keys instead of that walk.
 * viewport.IsEnabled switches between labels pinned to the left edge and labels that follow
 * origin.X.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
using Support;
using Alerts;
using Charting;

namespace App.Views
{
    internal class AxisRenderer : AxisBase
    {
        public AxisRenderer(DiagramViewport viewport)
        : base(viewport)
        {
        }

        /// <summary>
        /// Returns without drawing any lines when ShowLabels is false, so grid lines and ticks are
        /// hidden together with the labels.
        /// </summary>
        protected override void DrawAxis(SkiaSharp.SKCanvas canvas)
        {
            if (!ShowLabels)
            {
                return;
            }

            // Custom labels replace the regular walk entirely, and their ticks sit at the label
            // values.
            if (CustomLabels.Count > 0)
            {
                DrawLabeledTicks(canvas);
                return;
            }

            DiagramViewport viewport = plotArea;
            SkiaSharp.SKPoint origin = viewport.Origin;
            SkiaSharp.SKRect bounds = viewport.Bounds;
            SkiaSharp.SKPoint axisTop = new SkiaSharp.SKPoint(origin.X, bounds.Top);
            SkiaSharp.SKPoint axisBottom = new SkiaSharp.SKPoint(origin.X, bounds.Bottom);
            SkiaSharp.SKPaint axisPaint = GetAxisPaint();
            SkiaSharp.SKPaint minorGridPaint = GetMinorGridPaint();
            SkiaSharp.SKPaint gridPaint = GetGridPaint();
            bool inside = true;
            int step = 0;
            // Minor lines need the axis line shown and more than one subdivision; with tickCount 1
            // every step would be a multiple of it and nothing would draw.
            if (showAxisLine && tickCount > 1)
            {
                float spacing = GetTickSpacing();

                inside = true;
                step = 0;
                while (inside && step < 10000)
                {
                    step++;
                    // Every tickCount-th step is skipped, so with tickCount 5 steps 5, 10 and 15
                    // draw no minor line; skipped steps also leave inside unchanged.
                    if (step % tickCount != 0)
                    {
                        SkiaSharp.SKPoint upperStart = new SkiaSharp.SKPoint(bounds.Left, origin.Y - step * spacing);
                        SkiaSharp.SKPoint upperEnd = new SkiaSharp.SKPoint(bounds.Right, origin.Y - step * spacing);
                        SkiaSharp.SKPoint lowerStart = new SkiaSharp.SKPoint(bounds.Left, origin.Y + step * spacing);
                        SkiaSharp.SKPoint lowerEnd = new SkiaSharp.SKPoint(bounds.Right, origin.Y + step * spacing);
                        // Each side is tested on its own because the origin can sit near one edge;
                        // with origin.Y at the bottom, only the upper lines fall inside.
                        if (bounds.Contains(upperStart))
                        {
                            canvas.DrawLine(upperStart, upperEnd, minorGridPaint);
                        }

                        if (bounds.Contains(lowerStart))
                        {
                            canvas.DrawLine(lowerStart, lowerEnd, minorGridPaint);
                        }

                        // The walk stops only once the upper line is above Top and the lower line
                        // is below Bottom.
                        inside = upperStart.Y >= bounds.Top || lowerStart.Y <= bounds.Bottom;
                    }
                }
            }

            // Starting at -1 makes the first pass step 0, the line through the origin itself,
            // which is drawn only when viewport.IsEnabled.
            step = -1;
            inside = true;
            while (inside && step < 10000)
            {
                step++;
                if (step != 0 || viewport.IsEnabled)
                {
                    float offset = (float)step * plotLength;
                    SkiaSharp.SKPoint upperLeft = new SkiaSharp.SKPoint(bounds.Left, origin.Y - offset);
                    SkiaSharp.SKPoint upperRight = new SkiaSharp.SKPoint(bounds.Right, origin.Y - offset);
                    SkiaSharp.SKPoint lowerLeft = new SkiaSharp.SKPoint(bounds.Left, origin.Y + offset);
                    SkiaSharp.SKPoint lowerRight = new SkiaSharp.SKPoint(bounds.Right, origin.Y + offset);
                    if (bounds.Contains(upperLeft))
                    {
                        if (ShowGridLines)
                        {
                            canvas.DrawLine(upperLeft, upperRight, gridPaint);
                        }

                        // Ticks of TickLength point inward from both edges and are drawn even when
                        // ShowGridLines is false.
                        canvas.DrawLine(upperLeft.X, upperLeft.Y, upperLeft.X + TickLength, upperLeft.Y, gridPaint);
                        canvas.DrawLine(upperRight.X, upperRight.Y, upperRight.X - TickLength, upperRight.Y, gridPaint);
                    }

                    // At step 0 the upper and lower lines coincide, so the lower side is skipped
                    // and inside is not updated, which keeps the loop going.
                    if (step != 0)
                    {
                        if (bounds.Contains(lowerLeft))
                        {
                            if (ShowGridLines)
                            {
                                canvas.DrawLine(lowerLeft, lowerRight, gridPaint);
                            }

                            canvas.DrawLine(lowerLeft.X, lowerLeft.Y, lowerLeft.X + TickLength, lowerLeft.Y, gridPaint);
                            canvas.DrawLine(lowerRight.X, lowerRight.Y, lowerRight.X - TickLength, lowerRight.Y, gridPaint);
                        }

                        inside = upperLeft.Y >= bounds.Top || lowerLeft.Y <= bounds.Bottom;
                    }
                }
            }

            // The vertical axis line at origin.X is drawn only when viewport is not enabled and
            // origin.X lies within the bounds.
            if (!viewport.IsEnabled && bounds.Contains(axisTop))
            {
                canvas.DrawLine(axisTop, axisBottom, axisPaint);
            }
        }

        /// <summary>
        /// Draws a grid line and edge ticks at each CustomLabels key, mapping a value to pixels as
        /// origin.Y minus value times Scale.Y: with origin.Y 440 and Scale.Y 30, value 2 lands at
        /// 380. Keys outside the bounds are skipped, and a horizontal line through origin.Y is
        /// added when viewport is not enabled.
        /// </summary>
        protected void DrawLabeledTicks(SkiaSharp.SKCanvas canvas)
        {
            DiagramViewport viewport = plotArea;
            SkiaSharp.SKPoint origin = viewport.Origin;
            SkiaSharp.SKRect bounds = viewport.Bounds;
            SkiaSharp.SKPoint axisLeft = new SkiaSharp.SKPoint(bounds.Left, origin.Y);
            SkiaSharp.SKPoint axisRight = new SkiaSharp.SKPoint(bounds.Right, origin.Y);
            SkiaSharp.SKPaint axisPaint = GetAxisPaint();
            SkiaSharp.SKPaint gridPaint = GetGridPaint();
            foreach (float value in CustomLabels.Keys)
            {
                float tickY = viewport.Origin.Y - value * viewport.Scale.Y;
                SkiaSharp.SKPoint left = new SkiaSharp.SKPoint(bounds.Left, tickY);
                SkiaSharp.SKPoint right = new SkiaSharp.SKPoint(bounds.Right, tickY);
                if (bounds.Contains(left))
                {
                    if (ShowGridLines)
                    {
                        canvas.DrawLine(left, right, gridPaint);
                    }

                    canvas.DrawLine(left.X, left.Y, left.X + TickLength, left.Y, gridPaint);
                    canvas.DrawLine(right.X, right.Y, right.X - TickLength, right.Y, gridPaint);
                }
            }

            if (!viewport.IsEnabled && bounds.Contains(axisLeft))
            {
                canvas.DrawLine(axisLeft, axisRight, axisPaint);
            }
        }

        protected override void DrawLabels(SkiaSharp.SKCanvas canvas)
        {
            if (!ShowLabels)
            {
                return;
            }

            DiagramViewport viewport = plotArea;
            SkiaSharp.SKPoint origin = viewport.Origin;
            SkiaSharp.SKRect bounds = viewport.Bounds;
            // visibleArea is bounds grown by 1 px on every side, so a label whose tick lies
            // exactly on an edge still counts as visible.
            SkiaSharp.SKRect visibleArea = new SkiaSharp.SKRect(bounds.Left - 1f, bounds.Top - 1f, bounds.Width + 1f + bounds.Left, bounds.Height + 1f + bounds.Top);
            // Labels are right-aligned against anchor.X, which is the origin's X normally and the
            // left edge of the bounds when viewport is enabled.
            SkiaSharp.SKPoint anchor = new SkiaSharp.SKPoint(origin.X, bounds.Top);
            if (viewport.IsEnabled)
            {
                anchor = new SkiaSharp.SKPoint(bounds.Left, bounds.Top);
            }

            // labelBounds starts empty at the anchor and ends as the last drawn label's box, its
            // width the widest label so far; its Left places the unit title further down.
            SkiaSharp.SKRect labelBounds = new SkiaSharp.SKRect(anchor.X, anchor.Y, anchor.X, anchor.Y);
            SkiaSharp.SKPaint textPaint = GetLabelPaint();
            bool inside = true;
            int step = 0;
            bool hasCustomLabels = CustomLabels.Count > 0;
            List<float> customValues = CustomLabels.Keys.ToList();
            while (inside && step < 10000)
            {
                step++;
                float offset = (float)step * plotLength;
                SkiaSharp.SKPoint upper = new SkiaSharp.SKPoint(bounds.Left, origin.Y - offset);
                SkiaSharp.SKPoint lower = new SkiaSharp.SKPoint(bounds.Left, origin.Y + offset);
                // With custom labels, step k draws the label for the k-th key, so three keys give
                // steps 1 to 3 and then break; these labels skip the visibleArea test and the
                // lower side.
                if (hasCustomLabels)
                {
                    float value = customValues[step - 1];
                    float tickY = viewport.Origin.Y - value * viewport.Scale.Y;
                    upper = new SkiaSharp.SKPoint(bounds.Left, tickY);
                    string customText = CustomLabels[customValues[step - 1]];
                    SkiaSharp.SKSize customSize = SvgUtilities.MeasureTextWithPadding(customText, labelPaint, 2f, 0f);
                    // X puts the text's right end 2 px left of anchor.X, past the axis stroke, and
                    // adding half the text height to the tick's Y moves the baseline so the text
                    // sits around the tick.
                    SkiaSharp.SKPoint customPosition = new SkiaSharp.SKPoint(anchor.X - customSize.Width - axisStrokeWidth - 2f, upper.Y + customSize.Height / 2f);
                    // When viewport is not enabled, the label is kept from running past the right
                    // edge and from sliding more than 4 px beyond the left edge: with anchor.X 30,
                    // width 20, stroke 1 and bounds.Left 50, X becomes 7 and then rises to 26.
                    if (!viewport.IsEnabled)
                    {
                        customPosition = new SkiaSharp.SKPoint(Math.Min(customPosition.X, bounds.Right - customSize.Width - axisStrokeWidth), customPosition.Y);
                        customPosition = new SkiaSharp.SKPoint(Math.Max(customPosition.X, bounds.Left - customSize.Width - 4f), customPosition.Y);
                    }

                    labelBounds = new SkiaSharp.SKRect(customPosition.X, customPosition.Y, Math.Max(customSize.Width, labelBounds.Width) + customPosition.X, customSize.Height + customPosition.Y);
                    canvas.DrawText(customText, customPosition, textPaint);
                    if (step != customValues.Count)
                    {
                        continue;
                    }

                    break;
                }

                // Regular labels come in pairs, GetLabel(step) above the origin and
                // GetLabel(-step) below it, and this loop never labels step 0.
                if (visibleArea.Contains(upper))
                {
                    string upperText = GetLabel(step);
                    SkiaSharp.SKSize upperSize = SvgUtilities.MeasureTextWithPadding(upperText, labelPaint, 2f, 0f);
                    SkiaSharp.SKPoint upperPosition = new SkiaSharp.SKPoint(anchor.X - upperSize.Width - axisStrokeWidth - 2f, upper.Y + upperSize.Height / 2f);
                    if (!viewport.IsEnabled)
                    {
                        upperPosition = new SkiaSharp.SKPoint(Math.Min(upperPosition.X, bounds.Right - upperSize.Width - axisStrokeWidth), upperPosition.Y);
                        upperPosition = new SkiaSharp.SKPoint(Math.Max(upperPosition.X, bounds.Left - upperSize.Width - 4f), upperPosition.Y);
                    }

                    labelBounds = new SkiaSharp.SKRect(upperPosition.X, upperPosition.Y, Math.Max(upperSize.Width, labelBounds.Width) + upperPosition.X, upperSize.Height + upperPosition.Y);
                    canvas.DrawText(upperText, upperPosition, textPaint);
                }

                if (visibleArea.Contains(lower))
                {
                    string lowerText = GetLabel(-step);
                    SkiaSharp.SKSize lowerSize = SvgUtilities.MeasureTextWithPadding(lowerText, textPaint, 2f, 0f);
                    SkiaSharp.SKPoint lowerPosition = new SkiaSharp.SKPoint(anchor.X - lowerSize.Width - axisStrokeWidth - 2f, lower.Y + lowerSize.Height / 2f);
                    if (!viewport.IsEnabled)
                    {
                        lowerPosition = new SkiaSharp.SKPoint(Math.Min(lowerPosition.X, bounds.Right - lowerSize.Width - axisStrokeWidth), lowerPosition.Y);
                        lowerPosition = new SkiaSharp.SKPoint(Math.Max(lowerPosition.X, bounds.Left - lowerSize.Width - 4f), lowerPosition.Y);
                    }

                    labelBounds = new SkiaSharp.SKRect(lowerPosition.X, lowerPosition.Y, Math.Max(lowerSize.Width, labelBounds.Width) + lowerPosition.X, lowerSize.Height + lowerPosition.Y);
                    canvas.DrawText(lowerText, lowerPosition, textPaint);
                }

                inside = upper.Y >= bounds.Top || lower.Y <= bounds.Bottom;
            }

            // The zeroText string is drawn at the origin only for regular labels with viewport
            // enabled, left of the bounds, and only while its row lies inside them.
            string zeroText = StringTable.GetString51();
            SkiaSharp.SKSize zeroSize = SvgUtilities.MeasureText(zeroText, textPaint);
            if (!hasCustomLabels && viewport.IsEnabled)
            {
                SkiaSharp.SKPoint zeroPosition = new SkiaSharp.SKPoint(viewport.Bounds.Left - axisStrokeWidth - zeroSize.Width - 2f, origin.Y - zeroSize.Height / 2f);
                if (bounds.Contains(new SkiaSharp.SKPoint(anchor.X, zeroPosition.Y)))
                {
                    canvas.DrawText(zeroText, zeroPosition, textPaint);
                }
            }

            // extent is the margin width from GetExtent; when viewport is enabled the title is
            // placed within that margin left of the bounds.
            float extent = GetExtent();
            if (!string.IsNullOrEmpty(unit))
            {
                SkiaSharp.SKPaint titlePaint = GetTitlePaint();
                SkiaSharp.SKSize titleSize = SvgUtilities.MeasureText(unit, titlePaint);
                // The title is rotated -90 degrees about titleCenter, so its width runs
                // vertically; centring at Top + width/2 + 16 makes its span begin 16 px below Top,
                // half a title height left of the widest label.
                SkiaSharp.SKPoint titleCenter = new SkiaSharp.SKPoint(labelBounds.Left - titleSize.Height * 0.5f, bounds.Top + titleSize.Width / 2f + 16f);
                if (viewport.IsEnabled)
                {
                    titleCenter = new SkiaSharp.SKPoint(viewport.Bounds.Left - extent + titleSize.Height / 2f + 8f, viewport.Bounds.Top + viewport.Bounds.Height / 2f);
                }
                else if (!(titleCenter.X - titleSize.Height / 2f < bounds.Left) && titleCenter.X + titleSize.Height / 2f > bounds.Right)
                {
                    // When the title starts inside the left edge but overflows the right edge, it
                    // is moved to 1.5 title heights left of bounds.Right.
                    titleCenter = new SkiaSharp.SKPoint(bounds.Right - titleSize.Height * 1.5f, titleCenter.Y);
                }

                SkiaSharp.SKPoint titleOrigin = new SkiaSharp.SKPoint(titleCenter.X - titleSize.Width / 2f, titleCenter.Y - titleSize.Height / 2f);
                // Save and Restore confine the rotation to the title, so later drawing on the
                // canvas is not rotated.
                canvas.Save();
                canvas.RotateDegrees(-90f, titleCenter.X, titleCenter.Y);
                canvas.DrawText(unit, titleOrigin, titlePaint);
                canvas.Restore();
            }
        }

        /// <summary>
        /// Converts a pixel Y back to an axis value, origin minus position because Y grows
        /// downward: with origin.Y 440, GetIntervalLength 30 and position 380, the result is 2.
        /// </summary>
        public override float GetPosition(float position)
        {
            return (plotArea.Origin.Y - position) / GetIntervalLength();
        }

        /// <summary>
        /// plotLength is the pixel height of one tick and is at least 1, so the drawing walks
        /// always advance: height 300 with 10 ticks gives 30. The origin is then placed so that,
        /// through GetPosition, Bottom maps back to range.Min: Bottom 500, interval 30 and Min -2
        /// give 440.
        /// </summary>
        public override void SetData(AxisRange range)
        {
            unit = range.Label;
            plotLength = Math.Max(1f, plotArea.Bounds.Height / range.ExactTickCount());
            tickInterval = range.Step;
            float originY = plotArea.Bounds.Bottom + GetIntervalLength() * range.Min;
            plotArea.Origin = new SkiaSharp.SKPoint(plotArea.Origin.X, originY);
        }

        /// <summary>
        /// Reverses SetData, replacing all constructor defaults except the first argument. With
        /// origin 440, bottom 500, interval 30, height 300, plotLength 30 and tickInterval 1, Min
        /// is -2 and Max is 300/30*1 - 2 = 8. Min and Max are rounded to 4 decimals away from zero,
        /// and Step to 5 decimals with the default midpoint rule.
        /// </summary>
        public override AxisRange GetData()
        {
            AxisRange range = new AxisRange(StringTable.GetString11(), -2f, 8f, 1f);
            range.Label = unit;
            float min = (plotArea.Origin.Y - plotArea.Bounds.Bottom) / GetIntervalLength();
            range.Min = (float)Math.Round((double)min, 4, MidpointRounding.AwayFromZero);
            float max = plotArea.Bounds.Height / plotLength * tickInterval + min;
            range.Max = (float)Math.Round((double)max, 4, MidpointRounding.AwayFromZero);
            range.Step = (float)Math.Round((double)tickInterval, 5);
            return range;
        }

        /// <summary>
        /// Width reserved beside the plot: the DefaultLabel width in the label paint, a 16 px gap,
        /// and the zeroText height in the title paint for the rotated title.
        /// </summary>
        public override float GetExtent()
        {
            string zeroText = StringTable.GetString51();
            SkiaSharp.SKSize labelSize = SvgUtilities.MeasureText(DefaultLabel, GetLabelPaint());
            SkiaSharp.SKSize titleSize = SvgUtilities.MeasureText(zeroText, GetTitlePaint());
            return 0f + (labelSize.Width + 16f + titleSize.Height);
        }
    }
}
