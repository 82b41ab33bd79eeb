/*
 * Panel that paints a progress bar as a straight thermometer or a ring, then draws its Text on
 * top. OnPaint picks the painter from Shape and runs DrawText last, so text covers the bar. Both
 * painters map Value on the Minimum to Maximum scale onto a length or an angle, and size their
 * strokes from InnerPad, InnerThickness and the line caps, pulling stroke ends inward for anchor
 * caps. Setting Value, resizing or changing Text repaints; other properties show on the next
 * repaint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Support;

public class NiceProgressBar : Panel
{
    /// <summary>
    /// Value equal to Maximum fills the whole thermometer track or a full 360-degree ring.
    /// </summary>
    private int _Maximum = 100;

    private LineCap _StartCap = LineCap.RoundAnchor;
    private LineCap _EndCap = LineCap.Round;
    private Color _FillColor = ColorTranslator.FromHtml(StringTable.GetString4());
    private Color _ProgressLevelColor = ColorTranslator.FromHtml(StringTable.GetString5());
	/// <summary>
	/// Gap in pixels kept between each control edge and the drawing.
	/// </summary>
	private int _InnerPad = 1;
	private int _TextBorder = 2;
	/// <summary>
	/// Defaults to 0; the level stroke is 2 × InnerThickness pixels narrower than the background
	/// stroke, leaving a rim of background around it.
	/// </summary>
	private int _InnerThickness;
	/// <summary>
	/// Ring width in pixels, limited to the ring's radius when drawn.
	/// </summary>
	private int _RingThickness = 20;
	/// <summary>
	/// Width of the line drawn from the ring center to the end of the level arc when HasRingStroke
	/// is true.
	/// </summary>
	private int _RingStrokeThickness = 5;
	private bool _HasRingStroke = true;

    public enum ProgressBarShape : int
	{
		/// <summary>
		/// THERMOMETER is 0, so it is the default Shape.
		/// </summary>
		THERMOMETER = 0,
		RING = 1
    }

    private ProgressBarShape _Shape;
	public int Maximum
    {
        get
        {
            return _Maximum;
        }

        set
        {
            _Maximum = value;
        }
    }

    private int _Minimum = 0;
    public int Minimum
    {
        get
        {
            return _Minimum;
        }

        set
        {
            _Minimum = value;
        }
    }

    private int _Value = 0;
    public int Value
    {
        get
        {
            return _Value;
        }

        set
        {
            _Value = value;
            this.Invalidate();
        }
    }

	public LineCap StartCap
    {
        get
        {
            return _StartCap;
        }

        set
        {
            _StartCap = value;
        }
    }

	public LineCap EndCap
    {
        get
        {
            return _EndCap;
        }

        set
        {
            _EndCap = value;
        }
    }

	public Color ProgressBackColor
    {
        get
        {
            return _FillColor;
        }

        set
        {
            _FillColor = value;
        }
    }

	public Color ProgressLevelColor
    {
        get
        {
            return _ProgressLevelColor;
        }

        set
        {
            _ProgressLevelColor = value;
        }
    }

	public int InnerThickness
    {
        get
        {
            return _InnerThickness;
        }

        set
        {
            _InnerThickness = value;
        }
    }

	public int TextEdgeSize
    {
        get
        {
            return _TextBorder;
        }

        set
        {
            _TextBorder = value;
        }
    }

	public int InnerPad
    {
        get
        {
            return _InnerPad;
        }

        set
        {
            _InnerPad = value;
        }
    }

	/// <summary>
	/// Orientation comes only from the aspect ratio: taller than wide is vertical, and a square
	/// counts as horizontal.
	/// </summary>
	public bool IsVertical
    {
        get
        {
            return this.Height > this.Width;
        }
    }

	public bool IsHorizontal
    {
        get
        {
            return this.Height <= this.Width;
        }
    }

	public int RingThickness
    {
        get
        {
            return _RingThickness;
        }

        set
        {
            _RingThickness = value;
        }
    }

	public int RingStrokeThickness
    {
        get
        {
            return _RingStrokeThickness;
        }

        set
        {
            _RingStrokeThickness = value;
        }
    }

	public ProgressBarShape Shape
    {
        get
        {
            return _Shape;
        }

        set
        {
            _Shape = value;
        }
    }

	public bool HasRingStroke
    {
        get
        {
            return _HasRingStroke;
        }

        set
        {
            _HasRingStroke = value;
        }
    }

	/// <summary>
	/// The painters give these four anchor caps more room than other caps, pulling the stroke end
	/// further inward for them.
	/// </summary>
	private bool IsCurveLineCap()
	{
		return StartCap.Equals(LineCap.ArrowAnchor) || StartCap.Equals(LineCap.DiamondAnchor) || StartCap.Equals(LineCap.RoundAnchor) || StartCap.Equals(LineCap.SquareAnchor);
	}

	private bool IsCurveEndCap()
	{
		return EndCap.Equals(LineCap.ArrowAnchor) || EndCap.Equals(LineCap.DiamondAnchor) || EndCap.Equals(LineCap.RoundAnchor) || EndCap.Equals(LineCap.SquareAnchor);
	}

	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		this.Invalidate();
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		this.Invalidate();
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
		e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

		if (this.Shape.Equals(ProgressBarShape.THERMOMETER))
		{
			PaintThermometerBar(e.Graphics, this.ClientRectangle);
		}
		else
		{
			PaintRingBar(e.Graphics, this.ClientRectangle);
		}

		DrawText(e.Graphics, this.ClientRectangle);
	}

	private void PaintRingBar(Graphics g, Rectangle rect)
	{
		float pad;

		if (IsCurveLineCap() || IsCurveEndCap())
		{
			// With an anchor cap on either end the ring shrinks by pad on each side; RingThickness
			// / 2 is integer division, so 21 gives 10.
			pad = RingThickness / 2 - 2 * InnerThickness;
		}
		else
		{
			pad = 0f;
		}

		float width = rect.Width - 2 * InnerPad - 2.0F * pad;
		float height = rect.Height - 2 * InnerPad - 2.0F * pad;
		// The ring fits the smaller side, so a non-square control gets a centered circle.
		float sizeOfBall = Math.Min(width, height);
		float innerSizeOfBall = sizeOfBall - 2 * InnerThickness;

		float radiusOfBall = sizeOfBall / 2.0F;
		float radiusOfInnerBall = innerSizeOfBall / 2.0F;

		// For a 100 × 100 control with defaults (InnerPad 1, RingThickness 20, InnerThickness 0,
		// RoundAnchor start): pad 10, sizeOfBall 78, radius 39, progSize 20, so the arc path is a
		// circle of radius 29 about (50, 50) and the pen covers radii 19 to 39.
		float progSize = Math.Min(RingThickness, radiusOfBall);
		float innerProgSize = progSize - 2 * InnerThickness;

		float centerX = rect.Width / 2.0F;
		float centerY = rect.Height / 2.0F;

		// Float arithmetic because of 360F; Value 25 on a 0 to 100 scale gives 90 degrees.
		float sweepAngle = 360F * (Value - Minimum) / (Maximum - Minimum);

		// Rectangles are inset by half the pen width because GDI+ centers a pen on its path,
		// keeping the stroke inside the circle of sizeOfBall.
		PointF outerNw = new PointF(centerX - radiusOfBall + progSize / 2.0F, centerY - radiusOfBall + progSize / 2.0F);
		PointF innerNw = new PointF(centerX - radiusOfInnerBall + innerProgSize / 2.0F, centerY - radiusOfInnerBall + innerProgSize / 2.0F);

		SizeF outerSize = new SizeF(sizeOfBall - progSize, sizeOfBall - progSize);
		SizeF innerSize = new SizeF(innerSizeOfBall - innerProgSize, innerSizeOfBall - innerProgSize);

		RectangleF outerRect = new RectangleF(outerNw, outerSize);
		RectangleF innerRect = new RectangleF(innerNw, innerSize);

		Pen outerPen = new Pen(new SolidBrush(_FillColor), progSize);
		outerPen.SetLineCap(StartCap, EndCap, DashCap.Round);

		Pen innerPen = new Pen(new SolidBrush(_ProgressLevelColor), innerProgSize);
		innerPen.SetLineCap(StartCap, EndCap, DashCap.Round);

		g.DrawArc(outerPen, outerRect, 0F, 360F);
		// The level arc starts at -90 degrees, the top, and sweeps clockwise like all GDI+ angles.
		g.DrawArc(innerPen, innerRect, -90.0F, sweepAngle);

		if (HasRingStroke)
		{
			// The angle is measured clockwise from the top: a 90-degree sweep gives sin 1 and cos
			// 0, so the line ends at (centerX + r, centerY), where the arc ends.
			float pointOnCircleX = centerX + radiusOfInnerBall * (float) Math.Sin(sweepAngle / 180 * Math.PI);
			float pointOnCircleY = centerY - radiusOfInnerBall * (float) Math.Cos(sweepAngle / 180 * Math.PI);
			g.DrawLine(new Pen(new SolidBrush(_ProgressLevelColor), RingStrokeThickness), centerX, centerY, pointOnCircleX, pointOnCircleY);
		}

		outerPen.Dispose();
		innerPen.Dispose();
	}

	private void PaintThermometerBar(Graphics g, Rectangle rect)
	{
		int width = rect.Width - 2 * InnerPad; // Width - horizontal padding
		int height = rect.Height - 2 * InnerPad; // Height - vertical padding

		float barWidth = 0;
		float startX = 0;
		float endX = 0;
		float startY = 0;
		float endY = 0;
		float valPos = 0;

		float blapEndPos = 0;
		float blapStartPos = 0;

		float blapSpan = 0;
		float blapStartAngle = 0;
		float blapSweep = 0;

		RectangleF blapEndRect;
		blapEndRect = new RectangleF();

		//recalc values for horizontal width
		if (IsHorizontal)
		{
			// The track stroke is half the padded height, integer division, so 38 gives 19, drawn
			// along the vertical middle.
			barWidth = height / 2;
			blapSpan = barWidth - 2 * InnerThickness;

			// Start Position
			if (IsCurveLineCap())
			{
				// An anchor start cap pulls the start in by a full barWidth, other caps by half.
				startX = InnerPad + barWidth;
			}
			else
			{
				startX = InnerPad + barWidth / 2.0F;
			}

			// End Position
			if (IsCurveEndCap())
			{
				endX = rect.Width - InnerPad - barWidth;
			}
			else if (EndCap.Equals(LineCap.Flat))
			{
				// A flat cap adds nothing past the end point, so the track runs to the padded
				// edge.
				endX = rect.Width - InnerPad;
			}
			else
			{
				endX = rect.Width - InnerPad - barWidth / 2.0F;
			}

			startY = rect.Height / 2;
			endY = startY;

			blapStartPos = startX + blapSpan;
			// For 200 × 40 with defaults (RoundAnchor start, Round end): barWidth 19, startX 20,
			// endX 189.5; Value 50 of 0 to 100 gives valPos 20 + 169.5 × 0.5 = 104.75.
			valPos = startX + (endX - startX) * (Value - Minimum) / (Maximum - Minimum);
			blapEndPos = InnerPad + 2 * InnerThickness + 2.0F * (valPos - startX);

			blapEndRect = new RectangleF(InnerPad + 2 * InnerThickness, InnerPad + 2 * InnerThickness, 2.0F * blapSpan, 2.0F * blapSpan);

			// Small values fill a circular segment of the round start cap, a circle of radius
			// blapSpan about the start point. The chord sits at blapEndPos, moving twice as fast
			// as valPos, and acos of its distance from the center gives the half-angle around 180
			// degrees: Value 5 gives valPos 28.475, blapEndPos 17.95, blapAngle about 83.8.
			float blapAngle = (float) (Math.Acos((startX - blapEndPos) / blapSpan) / Math.PI * 180);

			blapStartAngle = 180 - blapAngle;
			blapSweep = 2.0F * blapAngle;
		}
		else
		{
			// Vertical mirrors this: the level grows upward from startY near the bottom toward
			// endY near the top, so valPos falls as Value rises.
			barWidth = width / 2;
			blapSpan = barWidth - 2 * InnerThickness;

			// Start Position
			if (IsCurveLineCap())
			{
				startY = rect.Height - InnerPad - barWidth;
			}
			else
			{
				startY = rect.Height - InnerPad - barWidth / 2.0F;
			}

			// End Position
			if (IsCurveEndCap())
			{
				endY = InnerPad + barWidth;
			}
			else if (EndCap.Equals(LineCap.Flat))
			{
				endY = InnerPad;
			}
			else
			{
				endY = InnerPad + barWidth / 2.0F;
			}

			startX = rect.Width / 2;
			endX = startX;

			blapStartPos = startY - blapSpan;
			valPos = startY + (endY - startY) * (Value - Minimum) / (Maximum - Minimum);

			blapEndPos = startY + blapSpan + 2.0F * (valPos - startY);
			blapEndRect = new RectangleF(InnerPad + 2 * InnerThickness, startY - blapSpan, 2.0F * blapSpan, 2.0F * blapSpan);
			float blapAngle = (float) (Math.Acos((blapEndPos - startY) / blapSpan) / Math.PI * 180);

			// Here the segment is centered on 90 degrees, the bottom in GDI+'s y-down angles, so
			// it fills upward.
			blapStartAngle = 90 - blapAngle;
			blapSweep = 2.0F * blapAngle;
		}

		Pen bgPen = new Pen(new SolidBrush(_FillColor), barWidth);
		bgPen.SetLineCap(StartCap, EndCap, DashCap.Round);

		Pen barPen = new Pen(new SolidBrush(_ProgressLevelColor), blapSpan);
		barPen.SetLineCap(StartCap, EndCap, DashCap.Round);

		g.DrawLine(bgPen, startX, startY, endX, endY);

		if (valPos > 0)
		{
			// The segment is used only with a RoundAnchor start while the level is within one
			// blapSpan of the start; otherwise a line of width blapSpan runs from the start to
			// valPos.
			if (StartCap == LineCap.RoundAnchor && ((IsHorizontal && valPos < blapStartPos) || (IsVertical && valPos > blapStartPos)))
			{
				GraphicsPath blapPath = new GraphicsPath();
				blapPath.AddArc(blapEndRect, blapStartAngle, blapSweep);
				blapPath.CloseFigure();
				g.FillPath(new SolidBrush(_ProgressLevelColor), blapPath);
			}
			else
			{
				if (IsHorizontal)
				{
					g.DrawLine(barPen, startX, startY, valPos, endY);
				}
				else
				{
					g.DrawLine(barPen, startX, startY, endX, valPos);
				}
			}
		}

		bgPen.Dispose();
		barPen.Dispose();
	}

	private void DrawText(Graphics g, Rectangle rect)
	{
		if (this.Text.Length == 0)
		{
			return;
		}

		FontFamily ff = this.Font.FontFamily;
		FontStyle fs = this.Font.Style;
		// Converts the point size to pixels for AddString: 9 pt at 96 dpi gives 96 × 9 / 72 = 12.
		float rfs = g.DpiY * this.Font.Size / 72.0F;

		StringFormat format = new StringFormat();

		int borderWeight = _TextBorder;

		SizeF size1 = g.MeasureString(Text, Font);

		// Top-left corner that centers the measured text, truncated to whole pixels.
		int centerX = (rect.Width - (int) size1.Width) / 2;
		int centerY = (rect.Height - (int) size1.Height) / 2;

		// With TextEdgeSize 0 the text is drawn plainly, centered by TextRenderer.
		if (_TextBorder == 0)
		{
			TextRenderer.DrawText(g, Text, Font, rect, ForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
			return;
		}

		GraphicsPath gp = new GraphicsPath();
		gp.AddString(Text, ff, (int) fs, rfs, new Point(centerX, centerY), format);

		// The pen is centered on the glyph edges and the later fill covers its inner half, so
		// about half of borderWeight shows as a halo in the track color.
		Pen outline = new Pen(_FillColor, borderWeight);
		g.DrawPath(outline, gp);
		SolidBrush sb = new SolidBrush(this.ForeColor);
		g.FillPath(sb, gp);

		gp.Dispose();
		outline.Dispose();
		sb.Dispose();
	}

    public NiceProgressBar()
    {
    }
}
