/*
 * Assembles the session summary view: a white, scrolling container holding a top-down flow of
 * cards. The cards are a score card, a chart card and, when at least one answered key exists, a
 * summary report card. Each card's Body is added to the flow. After that, every resize of the
 * container passes its size on to all cards through ResizeCards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ZenteVia;
using Support;
using App.Views;

namespace Charting
{
    class SummaryPanel
    {
        private QuizSession session;
        private Panel container;
        private FlowLayoutPanel cardsPanel;
        private List<SummaryCard> cards;

        #region Constants
        /// <summary>
        /// Header height used by every card layout, both for the header panel and to centre its
        /// icon.
        /// </summary>
        public const int CardHeight = 40;//summary height
        #endregion

        #region Properties
        public Panel Container { get { return this.container; } set { this.container = value; } }
        #endregion

        #region Constructor
        public SummaryPanel(QuizSession session, string testType)
        {
            this.session = session;
            this.testType = testType;
            this.BuildLayout();
        }
        #endregion

        #region Method
        private void BuildLayout()
        {
            this.Container = new Panel() { Width = 100, Height = 100, AutoScroll = true, BackColor = Color.White };

            this.cardsPanel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
            this.Container.Controls.Add(this.cardsPanel);

            this.cards = new List<SummaryCard>();
            this.cards.Add(new ScoreCard(this.session));
            this.cards.Add(new ChartReportView(this.session, this.testType));
            // The report card is added only when the session has at least one answered key.
            if (this.session.GetAnsweredKeys().Count > 0) { this.cards.Add(new SummaryReportView(this.session)); }

            foreach (SummaryCard puppet in this.cards) { this.cardsPanel.Controls.Add(puppet.Body); }

            // The resize handler is attached after all cards are built, so each resize reaches the
            // complete list.
            this.Container.Resize += new EventHandler(this.OnContainerResize);
        }

        public void ResizeCards(Size size)
        {
            this.Container.Width = size.Width;//do not modify height
            // Cards get 20 pixels less than the container width, so 800 becomes 780; the height is
            // passed through unchanged.
            Size sectionSize = new Size(size.Width - 20, size.Height);
            foreach (SummaryCard p in this.cards) { p.ResizeCard(sectionSize); }
        }
        #endregion

        private string testType = StringTable.GetString11();
        /// <summary>
        /// CreateLayout reads this when it builds each header, so a change affects only headers
        /// built afterwards.
        /// </summary>
        public static Color BackgroundColor = Color.Beige;
        private void OnContainerResize(object sender, EventArgs e)
        {
            this.ResizeCards(new Size(this.Container.Width, this.Container.Height));
        }
    }

}
