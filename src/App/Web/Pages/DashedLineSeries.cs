using App.Views;

using Charting;

using SkiaSharp;

using System.Collections.Generic;

namespace App.Web.Pages
{
  /// <summary>
  /// Represents a graph shape that is a line path.
  /// </summary>
  /// <seealso cref="App.Views.PointSeries" />
  internal class DashedLineSeries : PointSeries
  {
    /// <summary>
    /// Gets or sets the colour of the path line.
    /// </summary>
    /// <value>
    /// The colour of the line.
    /// </value>
    public SKColor LineColor { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the horizontal lines are enabled for this path.
    /// </summary>
    /// <value>
    ///   <c>true</c> if enabled; otherwise, <c>false</c>.
    /// </value>
    public bool UseStepping { get; set; }

    /// <summary>
    /// Gets or sets the marker dash properties. Must be an array with two values or
    /// less.
    /// </summary>
    /// <value>
    /// The marker dash.
    /// </value>
    public float[] DashPattern { get; set; }

    /// <summary>
    /// Gets or sets the stroke cap style of the points in the line.
    /// </summary>
    /// <value>
    /// The marker stroke cap.
    /// </value>
    public SKStrokeCap StrokeCap { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="DashedLineSeries"/> class.
    /// </summary>
    public DashedLineSeries()
    {
      LineColor = SKColor.Empty;
      UseStepping = true;
      StrokeCap = SKStrokeCap.Round;
      points = new List<SKPoint>();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DashedLineSeries"/> class.
    /// </summary>
    /// <param name="coords">The coordinates.</param>
    public DashedLineSeries(List<SKPoint> coords)
    {
      LineColor = SKColor.Empty;
      UseStepping = true;
      StrokeCap = SKStrokeCap.Round;
      points = coords;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DashedLineSeries"/> class.
    /// </summary>
    /// <param name="x">The x-coordinates.</param>
    /// <param name="y">The y-coordinates.</param>
    public DashedLineSeries(IEnumerable<float> x, IEnumerable<float> y) : base(x, y)
    {
      LineColor = SKColor.Empty;
      UseStepping = true;
      StrokeCap = SKStrokeCap.Round;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DashedLineSeries" /> class.
    /// </summary>
    /// <param name="x">The x-coordinates.</param>
    /// <param name="y">The y-coordinates.</param>
    public DashedLineSeries(IEnumerable<double> x, IEnumerable<double> y) : base(x, y)
    {
      LineColor = SKColor.Empty;
      UseStepping = true;
      StrokeCap = SKStrokeCap.Round;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DashedLineSeries"/> class.
    /// </summary>
    /// <param name="dataset">The dataset.</param>
    public DashedLineSeries(List<float> dataset) : base(dataset)
    {
      LineColor = SKColor.Empty;
      UseStepping = true;
      StrokeCap = SKStrokeCap.Round;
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
      SKPaint verticalLinePaint = GetPaint();
      SKPaint pathLinePaint = new SKPaint();
      pathLinePaint.Style = SKPaintStyle.Stroke;
      // An empty LineColor means the series falls back to the shared stroke colour for the stepped
      // lines.
      pathLinePaint.Color = LineColor.Equals(SKColor.Empty) ? strokeColor : LineColor;
      pathLinePaint.StrokeWidth = strokeWidth;
      if (DashPattern != null)
      {
        // A one-value pattern is widened to equal dash and gap, e.g. {4} becomes {4, 4}, because
        // CreateDash needs an even-length interval array; the property itself is replaced.
        if (DashPattern.Length == 1)
        {
          DashPattern = new[] { DashPattern[0], DashPattern[0] };
        }
        pathLinePaint.PathEffect = SKPathEffect.CreateDash(DashPattern, 0f);
      }
      pathLinePaint.StrokeCap = strokeCap;

      // Segments are built for the current x range, and points from every segment are joined into
      // one continuous run below.
      List<List<SKPoint>> points = BuildSegments(xAxis.GetData());

      int numberOfPoints = 0;
      SKPoint lastPoint = new SKPoint();
      SKPoint firstPoint = new SKPoint();
      // Points whose screen x differs by no more than this are treated as the same column and
      // extend the current vertical run.
      float TOLERANCE = 0.001f;

      foreach (List<SKPoint> pointFragment in points)
      {
        foreach (SKPoint graphPoint in pointFragment)
        {
          float x = graphPoint.X;
          float y = graphPoint.Y;

          float renderedX = x * drawingArea.Scale.X + drawingArea.Origin.X;
          float renderedY = drawingArea.Origin.Y - y * drawingArea.Scale.Y;
          SKPoint renderedPoint = new SKPoint(renderedX, renderedY);

          if (numberOfPoints > 0)
          {
            // A new x column ends the vertical run: that run is drawn first, then a horizontal
            // step at the previous height leads to the new x.
            if (System.Math.Abs(renderedX - lastPoint.X) > TOLERANCE)
            {
              canvas.DrawLine(firstPoint, lastPoint, verticalLinePaint);
              // The step ends at the old y so the horizontal line stays level, e.g. from (10, 50)
              // to (20, 50) when the next point is (20, 30).
              renderedPoint = new SKPoint(renderedX, lastPoint.Y);
              if (UseStepping)
              {
                canvas.DrawLine(lastPoint, renderedPoint, pathLinePaint);
              }
              // The next vertical run starts at the step's end, so it joins the horizontal line to
              // the new point's height.
              firstPoint = renderedPoint;
              renderedPoint = new SKPoint(renderedX, renderedY);
            }
          }
          else
          {
            firstPoint = renderedPoint;
          }
          lastPoint = new SKPoint(renderedX, renderedY);
          numberOfPoints++;
        }
      }
      // With only one point there is no run to close, so nothing is drawn; a zero-length line is
      // avoided.
      if (numberOfPoints > 1)
      {
        canvas.DrawLine(firstPoint, lastPoint, verticalLinePaint);
      }
    }
  }
}
