/*
 * Draws placeholder text in its own colour directly over an empty text box, because the native
 * control repaints its own area and erases it. Text changes and mouse capture changes redraw at
 * once. Focus, mouse enter and leave, and visibility changes arm a 10 ms timer so the drawing
 * happens after the native repaint.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace NiceViews
{
    public class TextBoxWithPlaceholder : TextBox
    {
        private string placeholder = Support.StringTable.GetString11();
        private Color placeholderForecolor = Color.Gray;
        private Timer timer;

        public string Placeholder
        {
            get => placeholder;
            set { placeholder = value; Repaint(); }
        }
        public Color PlaceholderForecolor { get => placeholderForecolor; set { placeholderForecolor = value; Repaint(); } }

        public TextBoxWithPlaceholder()
        {
            // Starts disabled; only the event handlers below enable it.
            timer = new Timer { Interval = 10, Enabled = false };
            timer.Tick += Repaint;
        }

        private void Repaint(object sender, EventArgs e)
        {
            // Disabling the timer first makes it fire once for each event that armed it.
            timer.Enabled = false;
            Repaint();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Repaint();
        }
                
        protected override void OnMouseCaptureChanged(EventArgs e)
        {
            base.OnMouseCaptureChanged(e);
            Repaint();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            timer.Enabled = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            timer.Enabled = true;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            timer.Enabled = true;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            timer.Enabled = true;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            timer.Enabled = true;
        }

        private void Repaint()
        {
            // Nothing is drawn when the placeholder is empty or the box has text, so the native
            // rendering is left as it is.
            if (placeholder.Length == 0 || Text.Length > 0)
                return;
            using (Graphics g = CreateGraphics())
                TextRenderer.DrawText(g, placeholder, Font, ClientRectangle, placeholderForecolor, Color.Transparent, TextFormatFlags.VerticalCenter);
        }
    }
}
