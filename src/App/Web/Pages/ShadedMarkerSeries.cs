using App.Views;

using Charting;

using SkiaSharp;

using System;
using System.Collections.Generic;

namespace App.Web.Pages
{
  /// <summary>
  /// Represents a graph shape that is a vertical line.
  /// </summary>
  /// <seealso cref="App.Views.SeriesRenderer" />
  internal class ShadedMarkerSeries : SeriesRenderer
  {
    /// <summary>
    /// Gets or sets the x-value of the line.
    /// </summary>
    /// <value>
    /// The x-value.
    /// </value>
    public float XValue { get; set; }

    /// <summary>
    /// Gets or sets the function that returns the y-values of the line.
    /// </summary>
    /// <value>
    /// The plot function.
    /// </value>
    public Func<float, float, float[]> ValueTransform { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShadedMarkerSeries"/> class.
    /// </summary>
    /// <param name="x">The x.</param>
    public ShadedMarkerSeries(float x)
    {
      XValue = x;
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="ShadedMarkerSeries" /> class.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="plot">The plot.</param>
    public ShadedMarkerSeries(float x, Func<float, float, float[]> plot)
    {
      XValue = x;
      ValueTransform = plot;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ShadedMarkerSeries"/> class.
    /// </summary>
    /// <param name="x">The x.</param>
    /// <param name="yDown">The y down.</param>
    /// <param name="yUp">The y up.</param>
    public ShadedMarkerSeries(float x, float yDown, float yUp)
    {
      XValue = x;
      // Fixed limits ignore the axis range passed in, so the marker spans the same y values at any
      // zoom.
      ValueTransform = (min, max) => new[] { yDown, yUp };
    }

    /// <summary>
    /// Creates the point segments; this shape has none.
    /// </summary>
    /// <param name="range">The range.</param>
    /// <returns></returns>
    protected override List<List<SKPoint>> BuildSegments(AxisRange range)
    {
      return new List<List<SKPoint>>();
    }

    /// <summary>
    /// Renders the specified canvas.
    /// </summary>
    /// <param name="canvas">The canvas.</param>
    /// <param name="drawingArea">The drawing area.</param>
    /// <param name="xAxis">The x axis.</param>
    /// <param name="yAxis">The y axis.</param>
    protected override void Draw(SKCanvas canvas, DiagramViewport drawingArea, GridAxis xAxis, AxisRenderer yAxis)
    {
      AxisRange xRange = xAxis.GetData();

      float d = strokeWidth;
      // A marker outside the x range by more than one stroke width is skipped; within that margin
      // it is still drawn so a line at the edge is not clipped away.
      if (XValue - xRange.Min < -d || xRange.Max - XValue < -d)
      {
        return;
      }

      AxisRange dataRange = yAxis.GetData();
      // Without a transform the marker spans the full visible y range.
      float[] yValues = new float[] { dataRange.Min, dataRange.Max };
      if (ValueTransform != null)
      {
        // The transform receives the y-axis minimum and maximum and must return at least two
        // values, since indices 0 and 1 are read below.
        yValues = ValueTransform(dataRange.Min, dataRange.Max);
      }

      float renderedX = XValue * drawingArea.Scale.X + drawingArea.Origin.X;
      for (int i = 0; i < yValues.Length; i++)
      {
        // The y values are turned into screen coordinates in place with the same flipped-y mapping
        // used for the x position.
        yValues[i] = drawingArea.Origin.Y - yValues[i] * drawingArea.Scale.Y;
      }

      if (ShowPoints)
      {
        SKPaint linePaint = fillPaint;
        SKPaint borderPaint = hoverPaint;
        // Only the first two values get end markers; extra values from the transform are ignored.
        for (int i = 0; i < 2; i++)
        {
          float yValue = yValues[i];
          float left = renderedX - (pointSize + borderWidth) / 2.0f;
          float top = yValue - (pointSize + borderWidth) / 2.0f;
          SKRect newRect = new SKRect
          (
            left,
            top,
            pointSize + borderWidth + left,
            pointSize + borderWidth + top
          );
          // An end marker is drawn only when its whole circle, border included, fits inside the
          // drawing area.
          if (drawingArea.Bounds.Contains(newRect))
          {
            // The larger border circle goes first so the smaller fill circle sits on top of it.
            canvas.DrawCircle(renderedX, yValue, (pointSize + borderWidth) / 2.0f, borderPaint);
            canvas.DrawCircle(renderedX, yValue, pointSize / 2.0f, linePaint);
          }
        }
      }

      if (!ShadeDirection.Equals(Welnora.Graph.GraphShadeDirection.None))
      {
        // Shading is drawn before the line so the line stays visible over the shaded area.
        this.DrawShade(canvas, new SKPoint(renderedX, yValues[0]), new SKPoint(renderedX, yValues[1]), strokeColor, drawingArea);
      }

      if (ShowLines)
      {
        SKPaint borderLinePaint = GetPaint();
        canvas.DrawLine(new SKPoint(renderedX, yValues[0]), new SKPoint(renderedX, yValues[1]), borderLinePaint);
      }
    }

    /// <summary>
    /// Draws the shading.
    /// </summary>
    /// <param name="canvas">The canvas.</param>
    /// <param name="top">The top.</param>
    /// <param name="bottom">The bottom.</param>
    /// <param name="colour">The colour.</param>
    /// <param name="drawingArea">Drawing area</param>
    protected void DrawShade(SKCanvas canvas, SKPoint top, SKPoint bottom, SKColor colour, DiagramViewport drawingArea)
    {
      SKRect bounds = drawingArea.Bounds;

      SKColor fillColour = colour.WithAlpha((byte)FillAlpha);

      SKPaint shadePaint = new SKPaint
      {
        Color = fillColour,
        Style = SKPaintStyle.Fill,
        IsAntialias = true
      };

      SKPath lowerShadePath = new SKPath();
      lowerShadePath.MoveTo(top);
      lowerShadePath.LineTo(bottom);

      // The side is mirrored by IsActive: LessThan shades to the left when active and to the right
      // when not; GreaterThan is the reverse.
      if (ShadeDirection.Equals(Welnora.Graph.GraphShadeDirection.LessThan) && drawingArea.IsActive || 
          ShadeDirection.Equals(Welnora.Graph.GraphShadeDirection.GreaterThan) && !drawingArea.IsActive)
      {
        // The shape runs from the marker line to the left edge at top then bottom; Close joins it
        // back to the start.
        lowerShadePath.LineTo(bounds.Left, bounds.Top);
        lowerShadePath.LineTo(bounds.Left, bounds.Bottom);
      }
      else if (ShadeDirection.Equals(Welnora.Graph.GraphShadeDirection.GreaterThan) && drawingArea.IsActive || 
          ShadeDirection.Equals(Welnora.Graph.GraphShadeDirection.LessThan) && !drawingArea.IsActive)
      {
        lowerShadePath.LineTo(bounds.Right, bounds.Top);
        lowerShadePath.LineTo(bounds.Right, bounds.Bottom);
      }
      else
      {
        // Any other direction shades nothing and draws no path.
        return;
      }

      lowerShadePath.Close();

      canvas.DrawPath(lowerShadePath, shadePaint);
    }
  }
}
