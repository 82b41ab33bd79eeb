/*
 * Control that fills one pie wedge in FillColor and draws its Text centered and word-wrapped over
 * the whole control. Each paint first makes sure PieRectangle has a size, then draws the wedge and
 * then the text, so the text stays on top. Changing the color, either angle, the rectangle or the
 * size repaints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public class PieShape : Control
{
    private Color _FillColor = Color.Gray;
    /// <summary>
    /// Degrees swept clockwise from StartAngle; with defaults the wedge runs 45 degrees clockwise
    /// from the 3 o'clock direction.
    /// </summary>
    private float _SweepAngle = 45;
    private float _StartAngle;
    /// <summary>
    /// Bounds of the full ellipse the wedge is cut from, in client coordinates.
    /// </summary>
    private Rectangle _PieRectangle;
    private ContentAlignment _TextAlign = ContentAlignment.MiddleCenter;

    public Color FillColor
    {
        get { return _FillColor; }
        set
        {
            // Color.Transparent is ignored and the previous fill kept.
            if (value == Color.Transparent)
            {
                return;
            }
            _FillColor = value;
            Invalidate();
        }
    }

    public float StartAngle
    {
        get { return _StartAngle; }
        set
        {
            _StartAngle = value;
            Invalidate();
        }
    }

    public float SweepAngle
    {
        get { return _SweepAngle; }
        set
        {
            _SweepAngle = value;
            Invalidate();
        }
    }

    public Rectangle PieRectangle
    {
        get { return _PieRectangle; }
        set
        {
            _PieRectangle = value;
            Invalidate();
        }
    }

    public ContentAlignment TextAlign
    {
        get { return _TextAlign; }
        set { _TextAlign = value; }
    }

    public PieShape(Color? fill = null)
    {
        // A null argument keeps the gray default.
        FillColor = fill ?? _FillColor;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        Invalidate();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
        e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
        CheckPieRectangle();
        DrawBackground(e.Graphics);
        DrawText(e.Graphics);
    }

    private void CheckPieRectangle()
    {
        // A zero width means not set. The fallback rectangle starts at the control's own top-left
        // corner in client coordinates and covers its size.
        if (_PieRectangle.Width == 0)
        {
            // The stored fallback has a nonzero width, so later resizes keep this first size until
            // PieRectangle is assigned again.
            _PieRectangle = new Rectangle(Point.Empty, Size);
        }
    }

    private void DrawBackground(Graphics gX)
    {
        SolidBrush cb = new SolidBrush(_FillColor);
        Rectangle gp = _PieRectangle;
        gX.FillPie(cb, gp, _StartAngle, _SweepAngle);
        cb.Dispose();
    }

    private void DrawText(Graphics gX)
    {
        if (Text.Length == 0)
        {
            return;
        }
        Rectangle cr = ClientRectangle;
        // Text is laid out against the whole client area, not PieRectangle, so it does not follow
        // the wedge.
        TextRenderer.DrawText(gX, Text, Font, cr, ForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
    }
}
