/*
 * Draws a toolbar-style button by hand on a plain Control, using four colors for the normal, hover
 * and selected states. BuildControl creates the control, hooks up the click, paint and mouse
 * handlers, and paints once at once. Every drawing path goes through draw(), which paints the
 * state color, then a left bar when bfx is set, then the icon and the text. The mouse handlers and
 * SetSelected only change currentColor. The mouse handlers redraw straight away, but a SetSelected
 * change shows only after RedrawButton or the next Paint.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using d;
using b;

namespace Responders
{
  internal class IconButton : bv
  {
    /// <summary>
    /// Set once by the static constructor: the icon's left offset is 42, the gap between icon and
    /// text is 10, and the selected bar is 8 wide.
    /// </summary>
    static int imageXPos;
    static int imagePadding;
    static int barWidth;

    string buttonText;
    Image icon;
    Color currentColor;
    Color textColor;
    Color accentColor;
    Color selectedColor;
    Color normalColor;
    Color hoverColor;

    public IconButton(string text, Image image, EventHandler click) : base()
    {
      textColor = ButtonColors.jvb;
      accentColor = ButtonColors.jvc;

      buttonText = text;
      // The icon is prepared once here, so draw() can read its Width and Height on every paint
      // without rebuilding it.
      icon = GraphicsHelper.alx(GraphicsHelper.alx(image, textColor),
          new Size(24, 24), true);

      bfz = click;

      selectedColor = ButtonColors.jva;
      normalColor = ButtonColors.juz;
      hoverColor = ButtonColors.juy;

      currentColor = normalColor; // default state
    }

    public override Control BuildControl()
    {
      Control cm = new Control()
      {
        Width = bga,
        Height = bgb,
        Cursor = Cursors.Hand,
        Margin = new Padding(0),
        Padding = new Padding(0)
      };

      cm.Click += new EventHandler(handleClick);
      cm.Paint += new PaintEventHandler(handlePaint);
      cm.MouseEnter += new EventHandler(handleMouseEnter);
      cm.MouseLeave += new EventHandler(handleMouseLeave);
      // Paints at once on a Graphics from CreateGraphics. Later repaints arrive through
      // handlePaint with the Graphics that the Paint event provides.
      Graphics g = cm.CreateGraphics();

      draw(g);
      g.Dispose();
      return cm;
    }

    void handleMouseLeave(object sender, EventArgs e)
    {
      // While bfx is set, hover is ignored, so the selected color and bar stay in place.
      if (bfx) return;
      currentColor = normalColor;
      // Draws at once on a new Graphics, which is disposed after drawing.
      using (Graphics g = ((Control)sender).CreateGraphics()) draw(g);
    }

    void handleMouseEnter(object sender, EventArgs e)
    {
      if (bfx) return;
      currentColor = hoverColor;
      using (Graphics g = ((Control)sender).CreateGraphics()) draw(g);
    }

    void handleClick(object sender, EventArgs e)
    {
      __nc5cb5352b02412a2fb74f71c();
    }

    /// <summary>
    /// draw does not dispose the Graphics it receives; the caller owns it.
    /// </summary>
    void draw(Graphics g)
    {
      g.SmoothingMode = SmoothingMode.HighQuality;
      g.InterpolationMode = InterpolationMode.HighQualityBicubic;
      // fill rectangle according to state, i.e., selected, hovered or normal
      SolidBrush brush = new SolidBrush(this.currentColor);
      // The fill starts at y = -1 and is one pixel taller than bgb, so it also covers the row
      // above the control's top edge.
      g.FillRectangle(brush, new RectangleF(0, -1, this.bga, this.bgb + 1));
      brush.Dispose();
      if (bfx)
      {
        // if selected draw a bar on the left
        SolidBrush sbr = new SolidBrush(ButtonColors.jvd);
        g.FillRectangle(sbr, new RectangleF(0, 0, barWidth, bgb));
        sbr.Dispose();
      }

      // draw image
      Image mg = icon;
      // The icon is centred vertically. For example, with bgb = 40 and a 24-pixel-high icon, hf =
      // (40 - 24) / 2 = 8.
      int hf = (bgb - mg.Height) / 2;
      g.DrawImage(mg, new PointF(imageXPos, hf));

      // draw text
      int leftAfterPicture = imageXPos + mg.Width + imagePadding;
      Rectangle rc = new Rectangle(leftAfterPicture, 0, bga - leftAfterPicture, bgb);
      TextRenderer.DrawText(g, this.buttonText, ButtonFonts.irc, rc, textColor, Color.Transparent,
          TextFormatFlags.VerticalCenter);
    }

    public override void RedrawButton()
    {
      // With bfw null there is nothing to draw on. Otherwise Invalidate queues a Paint, and the
      // direct draw below shows the new state at once.
      if (bfw == null) return;
      bfw.Invalidate();
      Graphics g = bfw.CreateGraphics();

      draw(g);
      g.Dispose();
    }

    public override void SetSelected(bool option)
    {
      // Only the flag and color change here. Call RedrawButton to make the change visible.
      this.bfx = option;
      if (option)
      {
        currentColor = selectedColor;
      }
      else
      {
        currentColor = normalColor;
      }
    }

    static IconButton()
    {
      imageXPos = 42;
      imagePadding = 10;
      barWidth = 8;
    }

    void handlePaint(object sender, PaintEventArgs e)
    {
      draw(e.Graphics);
    }
  }
}
