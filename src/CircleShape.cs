/*
 * Draws a round control: an ellipse filling the control in FillColor, an optional inset outline,
 * an optional image and centered text, painted in that order with antialiasing. Changing
 * FillColor, EdgeColor or the size invalidates the control.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Alerts;

public class CircleShape : Control
{
    Image _image;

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
    private Color _FillColor = Color.Gray;

    /// <summary>
    /// Color.Empty, the default, means no outline is drawn.
    /// </summary>
    private Color _EdgeColor = Color.Empty;
    public Color EdgeColor
    {
        get { return _EdgeColor; }
        set
        {
            _EdgeColor = value;
            Invalidate();
        }
    }

    private int _EdgeWidth = 2;
    public int EdgeWidth
    {
        get { return _EdgeWidth; }
        // No repaint is requested, so a new width shows on the next repaint.
        set { _EdgeWidth = value; }
    }

    public CircleShape(Color? fill = null)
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

        Draw(e.Graphics);
    }

    private void Draw(Graphics gX)
    {
        SolidBrush cb = new SolidBrush(_FillColor);
        // One pixel smaller than the control so the right and bottom edges of the ellipse stay
        // inside the client area.
        Rectangle gp = new Rectangle(new Point(0, 0), new Size(Width - 1, Height - 1));
        gX.FillEllipse(cb, gp);
        cb.Dispose();
        if (_EdgeColor != Color.Empty)
        {
            Pen edgePen = new Pen(_EdgeColor, _EdgeWidth);
            // Inset keeps the whole stroke inside the ellipse bounds instead of centered on them.
            edgePen.Alignment = PenAlignment.Inset;
            gX.DrawEllipse(edgePen, gp);
            edgePen.Dispose();
        }
        if (_image != null)
        {
            CustomGraphics.InsertImage(gX, _image, gp);
        }

        //text
        if (Text.Length > 0)
        {
            TextRenderer.DrawText(gX, Text, Font, gp, ForeColor, Color.Transparent, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
