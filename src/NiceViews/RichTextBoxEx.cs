using System;
using System.Drawing;
using System.Windows.Forms;

namespace NiceViews
{
    /// <summary>
    /// Rich text box that can number its lines in a strip along its left edge.
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        private const int GutterWidth = 36;
        private readonly Control gutter;
        private bool showLineNumbers;

        public RichTextBoxEx()
        {
            gutter = new Control { Dock = DockStyle.Left, Width = GutterWidth, BackColor = Color.WhiteSmoke, Visible = false };
            gutter.Paint += OnGutterPaint;
            Controls.Add(gutter);
            TextChanged += (s, e) => gutter.Invalidate();
            VScroll += (s, e) => gutter.Invalidate();
            Resize += (s, e) => gutter.Invalidate();
        }

        public bool ShowLineNumbers
        {
            get { return showLineNumbers; }
            set
            {
                showLineNumbers = value;
                gutter.Visible = value;
                // The text starts right of the strip; the indent covers text typed later too.
                SelectAll();
                SelectionIndent = value ? GutterWidth + 4 : 0;
                Select(TextLength, 0);
            }
        }

        private void OnGutterPaint(object sender, PaintEventArgs e)
        {
            int count = Math.Max(1, Lines.Length);
            for (int i = 0; i < count; i++)
            {
                int index = GetFirstCharIndexFromLine(i);
                int top = index < 0 ? i * Font.Height : GetPositionFromCharIndex(index).Y;
                if (top > gutter.Height) break;
                if (top + Font.Height < 0) continue;
                TextRenderer.DrawText(e.Graphics, (i + 1).ToString(), Font, new Rectangle(0, top, GutterWidth - 4, Font.Height), Color.Gray, TextFormatFlags.Right);
            }
        }
    }
}
