/*
 * Base class for collapsible report cards. The constructor stores the session and title, then
 * builds a vertical layout made of a header strip and a content flow panel for subclasses to fill.
 * BuildCard runs inside the base constructor, so the header and content already exist when any
 * derived constructor body runs. CreateLayout is static and returns the two inner panels through
 * out parameters. ResizeCard fits both panels to a given width.
 */
using System.Drawing;
using System.Windows.Forms;

using ZenteVia;
using Support;
using App.Services;

namespace Charting
{
    abstract class SummaryCard
    {
        protected QuizSession session;
        protected string title = StringTable.GetString11();

        protected Panel header;
        protected FlowLayoutPanel content;
        private FlowLayoutPanel body;

        #region Properties
        public FlowLayoutPanel Body { get { return this.body; } set { this.body = value; } }
        #endregion

        #region Constructor
        public SummaryCard(QuizSession session, string title)
        {
            this.session = session;
            this.title = title;
            this.BuildCard();
        }
        #endregion

        #region Methods
        protected void BuildCard() {
            // The out parameters write directly into the header and content fields, so both are
            // set as soon as this call returns.
            this.Body = CreateLayout(this.title, out this.header, out this.content);
        }
        public static FlowLayoutPanel CreateLayout(string caption, out Panel titlePanel, out FlowLayoutPanel contentPanel)
        {
            int sideMargin = 8;

            // The outer panel grows and shrinks with its children, so collapsing the content
            // shrinks the whole card.
            FlowLayoutPanel panel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = new Padding(0, sideMargin, 0, 0) };
            titlePanel = new Panel() { Width = 100, Height = SummaryPanel.CardHeight, BackColor = SummaryPanel.BackgroundColor };

            // Top centres the 32-pixel icon in the header: with CardHeight 40 it is (40 - 32) / 2
            // = 4.
            PictureBox key = new PictureBox() { Width = 32, Height = 32, Image = ReportResources.ArrowDownIcon, SizeMode = PictureBoxSizeMode.Zoom, Top = (SummaryPanel.CardHeight - 32) / 2, Left = sideMargin, Cursor = Cursors.Hand };
            titlePanel.Controls.Add(key);

            // The caption starts one side margin to the right of the icon's right edge and has the
            // icon's 32-pixel height.
            Label value = ControlFactory.CreateCaptionLabel(caption, 0, key.Right + sideMargin, 0, 32, AppFonts.BaseBoldFont);
            value.TextAlign = ContentAlignment.MiddleLeft;
            titlePanel.Controls.Add(value);
            panel.Controls.Add(titlePanel);

            FlowLayoutPanel section = new FlowLayoutPanel() { Margin = new Padding(0, sideMargin, 0, sideMargin), AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            contentPanel = section;
            panel.Controls.Add(section);


            // The handler captures this card's own section and icon, so a click collapses or
            // expands only this card and switches the arrow between its down and right images.
            key.Click += (sender, args) =>
            {
                section.Visible = !section.Visible;
                key.Image = section.Visible ? ReportResources.ArrowDownIcon : ReportResources.ArrowRightIcon;
            };

            return panel;
        }

        public virtual void ResizeCard(Size size)
        {
            // The header's horizontal margins are subtracted first; a 500-pixel width with left
            // and right margins of 3 leaves 494.
            size = new Size(size.Width - this.header.Margin.Left - this.header.Margin.Right, size.Height);
            this.header.Width = size.Width;

            // The minimum size is cleared before the maximum is set, so an earlier, wider minimum
            // cannot clash with a narrower maximum. A maximum height of 0 leaves the height
            // unbounded, so the content is capped in width but can still grow down past its
            // 50-pixel minimum.
            this.content.MinimumSize = new Size(0, 0); 
            Size titlePanelSize = new Size(size.Width, 50);
            this.content.MaximumSize = new Size(size.Width, 0);
            this.content.MinimumSize = titlePanelSize;
        }
        #endregion
    }
}
