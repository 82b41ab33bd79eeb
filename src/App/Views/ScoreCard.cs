/*
 * Builds a summary card with two ring gauges side by side, one for the session score and one for
 * the time. Each gauge has a caption above it and a detail line below it. The base constructor
 * creates the content panel before the body of this constructor runs, so BuildContent can fill it
 * straight away. Each AddGauge call puts a title label, a ring progress bar and a detail label
 * into a fixed-width panel, then appends that panel to the left-to-right content flow.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

using ZenteVia;
using App.Services;
using Charting;
using Support;

namespace App.Views
{
    class ScoreCard : SummaryCard
    {
        /// <summary>
        /// Width of each gauge column; the title, the ring and the detail label all use it, so they
        /// line up in the column.
        /// </summary>
        private const int CircleWidth = 200;
        private const int CircleHeight = 200;
        private const int CircleSpacing = 10;

        public ScoreCard(QuizSession session) : base(session, StringTable.qgg()) { this.BuildContent(); }

        private void BuildContent()
        {
            this.content.FlowDirection = FlowDirection.LeftToRight;
            // The detail text joins the current and maximum score with a separator string, while
            // the ring shows the score as a percentage.
            this.AddGauge(StringTable.onm(), this.session.GetCurrentScoreInt() + StringTable.GetString17() + this.session.GetMaxScoreInt(), this.session.GetScorePercentInt());
            // The second gauge shows the total time as a countdown in hours, minutes and seconds,
            // and fills the ring by the time percentage.
            this.AddGauge(StringTable.onh(), TimeConverter.ToCountDownHMS(this.session.GetTotalSeconds()), this.session.GetTimePercentInt());
        }

        private void AddGauge(string caption, string detail, int percent) {
            // Only horizontal margins are set, which keeps 20 pixels between two adjacent gauges
            // in the flow.
            Padding circleMargin = new Padding(10, 0, 10, 0);

            Panel circle = new Panel() { Margin = circleMargin };

            Label title = ControlFactory.CreateCaptionLabel(caption, 0, 0, 0, 0, AppFonts.BaseBoldFont);
            title.TextAlign = ContentAlignment.MiddleCenter;
            title.Width = ScoreCard.CircleWidth;
            circle.Controls.Add(title);

            // The bar runs from 0 to 100, so percent is expected to fall in that range. The same
            // number is shown as the ring's text, followed by a suffix string.
            NiceProgressBar pc = new NiceProgressBar()
            {
                Width = ScoreCard.CircleWidth,
                Height = ScoreCard.CircleHeight,
                Font = new Font(AppFonts.BaseFont.FontFamily, 28, FontStyle.Bold),
                TextEdgeSize = 0,
                HasRingStroke = false,
                ForeColor = ThemeColors.DefaultText,

                ProgressBackColor = ThemeColors.ShadowColor,
                ProgressLevelColor = ThemeColors.AddColor,

                Shape = NiceProgressBar.ProgressBarShape.RING,
                Minimum = 0,
                Maximum = 100,
                Value = percent,
                Text = percent.ToString() + StringTable.nwb()
            };
            circle.Controls.Add(pc);

            Label diff = ControlFactory.CreateCaptionLabel(detail, 0, 0, 0, 0, AppFonts.BaseBoldFont);
            diff.TextAlign = ContentAlignment.MiddleCenter;
            diff.Width = ScoreCard.CircleWidth;
            circle.Controls.Add(diff);

            // Stacking runs only after all three children have been added, so it arranges the
            // complete set.
            ResizeHandler.StackVertically(circle, false);

            this.content.Controls.Add(circle);

            // The panel height is read from the detail label's bottom edge after stacking, so the
            // panel ends wherever that call placed the label.
            circle.Height = diff.Bottom;
            circle.Width = ScoreCard.CircleWidth;
        }
    }
}
