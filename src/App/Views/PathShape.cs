using Charting;

using SkiaSharp;


using Support;

namespace App.Views
{
  /// <summary>
  /// Represents a graph shape that is a filled path with an outline.
  /// </summary>
  internal class PathShape : DiagramItem
  {
    /// <summary>
    /// Gets or sets the outline colour.
    /// </summary>
    /// <value>
    /// The colour of the outline.
    /// </value>
    public SKColor StrokeColor { get; set; }

    /// <summary>
    /// Gets or sets the fill colour.
    /// </summary>
    /// <value>
    /// The fill colour.
    /// </value>
    public SKColor FillColor { get; set; }

    /// <summary>
    /// Gets or sets the outline stroke width.
    /// </summary>
    /// <value>
    /// The outline stroke width.
    /// </value>
    public float StrokeWidth { get; set; }

    /// <summary>
    /// Gets or sets the path.
    /// </summary>
    /// <value>
    /// The path.
    /// </value>
    public SKPath Path { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="PathShape"/> class.
    /// </summary>
    public PathShape()
    {
      FillColor = SKColor.Parse(StringTable.GetAxisColor());
      StrokeColor = SKColors.Black;
      StrokeWidth = 1.0f;
      Path = new SKPath();
    }

    /// <summary>
    /// Gets the outline paint.
    /// </summary>
    private SKPaint AppliedOutlinePaint
    {
      get
      {
        // Returning null tells callers to skip the outline entirely, so an empty stroke colour or
        // a zero or negative width draws only the fill.
        if (StrokeColor.Equals(SKColor.Empty) || StrokeWidth <= 0.0f) { return null; }
        // The paint is a shared field, so its colour and width are overwritten on every call
        // rather than allocated per draw.
        SKPaint p = outlinePaint;
        p.Color = StrokeColor;
        p.StrokeWidth = StrokeWidth;
        return p;
      }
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
      SKPaint fillPaint = this.fillPaint;
      fillPaint.Color = FillColor;
      SKPaint outlinePaint = AppliedOutlinePaint;

      // The y scale is negated because data y grows upward while canvas y grows downward; data (x,
      // y) maps to (Origin.X + x·Scale.X, Origin.Y − y·Scale.Y).
      SKMatrix scaleTranslationMatrix = SKMatrix.CreateScaleTranslation
      (
        drawingArea.Scale.X,
        -drawingArea.Scale.Y,
        drawingArea.Origin.X,
        drawingArea.Origin.Y
      );
      // Transform changes a path in place, so a copy is transformed and the stored points stay in
      // data space for the next draw.
      using (SKPath screenPath = new SKPath(Path))
      {
        screenPath.Transform(scaleTranslationMatrix);
        // The fill is drawn before the outline so the outline stays visible over the filled area.
        canvas.DrawPath(screenPath, fillPaint);
        if (outlinePaint != null)
        {
          canvas.DrawPath(screenPath, outlinePaint);
        }
      }
    }

    /// <summary>
    /// Renders the specified canvas.
    /// </summary>
    /// <param name="canvas">The canvas.</param>
    /// <param name="drawingArea">The drawing area.</param>
    public override void Draw(SKCanvas canvas, SKRect drawingArea)
    {
      SKPaint fillPaint = this.fillPaint;
      fillPaint.Color = FillColor;
      SKPaint outlinePaint = AppliedOutlinePaint;

      // Bounds drawing paints the whole rectangle with the series colours, and adds the outline
      // only when a usable outline paint exists.
      canvas.DrawRect(drawingArea, fillPaint);
      if (outlinePaint != null)
      {
        canvas.DrawRect(drawingArea, outlinePaint);
      }
    }

    /// <summary>
    /// Gets the bottom right point of the shape.
    /// </summary>
    /// <param name="plotRange">The plot range.</param>
    /// <returns></returns>
    public override SKPoint GetMaxPoint(AxisRange plotRange)
    {
      // Transforming by the identity matrix leaves the path's points unchanged.
      Path.Transform(SKMatrix.Identity);
      SKRect bounds = GetBounds9(plotRange);
      return new SKPoint(bounds.Right, bounds.Bottom);
    }

    /// <summary>
    /// Gets the top left point of the shape.
    /// </summary>
    /// <param name="plotRange">The plot range.</param>
    /// <returns></returns>
    public override SKPoint GetMinPoint(AxisRange plotRange)
    {
      Path.Transform(SKMatrix.Identity);
      SKRect bounds = GetBounds9(plotRange);
      return new SKPoint(bounds.Left, bounds.Top);
    }

    /// <summary>
    /// Gets the bounds.
    /// </summary>
    /// <param name="plotRange">The plot range.</param>
    /// <returns></returns>
    public override SKRect GetBounds9(AxisRange plotRange)
    {
      Path.Transform(SKMatrix.Identity);
      // GetBounds reports false for an empty path; an all-zero rectangle is returned then instead
      // of undefined bounds.
      if (Path.GetBounds(out SKRect bounds))
      {
        return bounds;
      }
      return new SKRect();
    }
  }
}
