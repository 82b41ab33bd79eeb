/*
 * Defines two result cards that sit in a SummaryCard body, each with a top strip holding a
 * drop-down and a print button, and an auto-sized flow panel below it for the output. Changing the
 * drop-down selection rebuilds the output through a ReportBuilder and a ResultChartData made from
 * the same QuizSession. Each view keeps two delegates: act, run by the print button, and act1,
 * rerun after every ResizeCard so that a shown browser re-fits the new width. ResizeCard pins the
 * output panel to the body width before act1 runs, so browser widths follow the card.
 */
using Alerts;
using Charting;
using App.Services;
using NiceViews;
using Support;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ReportBuilder = Charting.ReportBuilder;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    /// <summary>
    /// Offers a fixed list of outputs: an answer report, a data table, or one chart per series in
    /// five chart types. The print button either prints the shown browser or saves all charts as
    /// one image.
    /// </summary>
    class ChartReportView : SummaryCard
    {
        ComboBox cbi;
        RoundButton shw;
        Panel pnl;

        FlowLayoutPanel resultPanel;

        /// <summary>
        /// Print-button action; the selection handler clears it, and each render sets it again.
        /// </summary>
        Action act;
        /// <summary>
        /// Re-fit action run on resize; only a browser report sets it, so charts keep the layout
        /// they were given.
        /// </summary>
        Action act1;

        /// <summary>
        /// Shared with reportBuilder so that tables, reports and charts all read the same series
        /// data.
        /// </summary>
        ResultChartData chartData;
        ReportBuilder reportBuilder;
        /// <summary>
        /// Title handed to the answer report; the constructor overwrites this initial value with
        /// _param.
        /// </summary>
        private string param = StringTable.GetString11();

        public ChartReportView(QuizSession session, string _param) : base(session, StringTable.qgh())
        {
            param = _param;
            Body.FlowDirection = FlowDirection.TopDown;
            chartData = new ResultChartData(session);
            reportBuilder = new ReportBuilder(session, chartData);

            int space = 10;
            Padding pad = new Padding(0,0,0,space);

            // Prepare the panel and the flow panel
            pnl = new Panel() {
                Margin = pad
            };

            // Grows and shrinks with its content, while ResizeCard fixes its width through
            // MinimumSize and MaximumSize.
            resultPanel = new FlowLayoutPanel() {
                FlowDirection = FlowDirection.LeftToRight,
                Margin = pad,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };

            // Prepare the contents
            cbi = ControlFactory.CreateDropDown(150, 0, 0, null);

            // The drop-down sits inside a labelled dialog button, and that wrapper is what gets
            // positioned in the strip.
            var lbl = ControlFactory.CreateDialogButton(cbi, StringTable.qgi(), 300, 40, 0);
            lbl.Top = space;
            lbl.Left = 10;
            pnl.Controls.Add(lbl);

            // Placed right of the wrapper at first; ResizeCard later moves it to the right edge of
            // the strip.
            shw = ControlFactory.CreateRoundButton(StringTable.GetString7(), 100, 40, lbl.Right, space, null, ReportResources.PrintIcon);

            pnl.Controls.Add(shw);

            // Strip height is the lower of the two bottoms plus the gap: with both controls 40
            // high at Top 10, that is 10 + 40 + 10 = 60.
            pnl.Height = Math.Max(lbl.Bottom, shw.Bottom) + space;

            // Item texts double as dispatch keys: the selection handler compares the chosen text
            // against these same StringTable values.
            cbi.Items.Add(StringTable.qgj());
            cbi.Items.Add(StringTable.qgk());
            cbi.Items.Add(StringTable.qgl());
            cbi.Items.Add(StringTable.qgm());
            cbi.Items.Add(StringTable.qgn());
            cbi.Items.Add(StringTable.qgo());
            cbi.Items.Add(StringTable.qgp());

            // Add the controls
            cbi.SelectedIndexChanged += Cbi_SelectedIndexChanged;
            Body.Controls.Add(pnl);
            Body.Controls.Add(resultPanel);

            shw.Click += Shw_Click;
            // The handler is already attached, so setting index 0 here renders the first option,
            // the answer report.
            cbi.SelectedIndex = 0;
        }

        /// <summary>
        /// Clears the old output and both actions before rendering, so neither action points at a
        /// removed browser. An index of -1, meaning no selection, renders nothing.
        /// </summary>
        private void Cbi_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbi.SelectedIndex < 0)
                return;

            string s = cbi.Text;
            act1 = null;
            resultPanel.Controls.Clear();
            act = null;

            // Branch order differs from item order: qgm shows bar charts and qgl shows column
            // charts.
            if (s == StringTable.qgj())
                ShowReport(reportBuilder.BuildAnswerReport(param, true));
            else if (s == StringTable.qgk())
                ShowReport(reportBuilder.BuildDataTable());
            else if (s == StringTable.qgm())
                ShowCharts(SeriesChartType.Bar);
            else if (s == StringTable.qgl())
                ShowCharts(SeriesChartType.Column);
            else if (s == StringTable.qgn())
                ShowCharts(SeriesChartType.Pie);
            else if (s == StringTable.qgo())
                ShowCharts(SeriesChartType.Doughnut);
            else if (s == StringTable.qgp())
                ShowCharts(SeriesChartType.Funnel);
        }

        /// <summary>
        /// Adds a new browser for the HTML and lets ResizeHandler fit it once loading completes.
        /// act1 first widens the browser to the output panel's maximum width and then runs the same
        /// handler by hand; it runs here and again on each resize. act opens the browser's own
        /// print dialog.
        /// </summary>
        private void ShowReport(string html)
        {
            WebBrowser wbr = ControlFactory.CreateBrowser(0, 0, 100, 50);
            wbr.Margin = new Padding(0);
            resultPanel.Controls.Add(wbr);
            wbr.DocumentCompleted += ResizeHandler.WebBrowser_DocumentCompleted;
            wbr.DocumentText = html;
            act1 = () =>
            {
                wbr.Width = resultPanel.MaximumSize.Width;
                ResizeHandler.WebBrowser_DocumentCompleted(wbr, null);
            };
            act = () => wbr.ShowPrintDialog();
            act1?.Invoke();
        }

        private void ShowCharts(SeriesChartType chartType)
        {
            // Pie, doughnut and funnel are flagged as circular for MathChart.Plot; bar and column
            // are not.
            bool isCircular = false;
            if (chartType == SeriesChartType.Pie || chartType == SeriesChartType.Doughnut || chartType == SeriesChartType.Funnel)
                isCircular = true;

            // The loop counts DisplayLines, so SeriesNames, SeriesRows and SeriesValues need at
            // least as many entries. Each series gets its own 400x300 panel, and the panels flow
            // left to right and wrap at the output panel's maximum width.
            int count = chartData.DisplayLines.Length;
            for (int index = 0; index < count; index++)
            {
                string name = chartData.SeriesNames[index];
                string line = chartData.DisplayLines[index];
                string[] labels = chartData.SeriesRows[index];
                double[] values = chartData.SeriesValues[index];

                Panel chartPanel = new Panel() { Width = 400, Height = 300 };
                resultPanel.Controls.Add(chartPanel);

                MathChart chart = new MathChart();
                chart.chartBorderColor = Color.White;
                chart.Plot(chartPanel, labels, values, chartType, line, StringTable.GetString11(), name, StringTable.GetString11(), true, isCircular, false, ChartDashStyle.Solid);
            }

            // Printing saves the whole output panel, every chart included, as one image; act1
            // stays null from the handler.
            act = SaveChartsImage;
        }

        /// <summary>
        /// Fits the strip and the output panel to Body.MinimumSize.Width, and right-aligns the
        /// print button 20 pixels in: an 800-wide strip and a 100-wide button give Left 680.
        /// MinimumSize is cleared before MaximumSize changes so the previously pinned width cannot
        /// conflict with it. Then the minimum is set equal to the maximum, which fixes the width,
        /// while the zero height leaves the height free.
        /// </summary>
        public override void ResizeCard(Size _params)
        {
            base.ResizeCard(_params);
            pnl.Width = Body.MinimumSize.Width;
            shw.Left = (pnl.Width - shw.Width) - 20;
            resultPanel.MinimumSize = new Size(0, 0);
            resultPanel.MaximumSize = new Size(Body.MinimumSize.Width, 0);
            resultPanel.MinimumSize = resultPanel.MaximumSize;
            act1?.Invoke();
        }

        /// <summary>
        /// Runs whichever action the last render set, and does nothing while none is set.
        /// </summary>
        private void Shw_Click(object sender, EventArgs e)
        {
            act?.Invoke();
        }

        private void SaveChartsImage()
        {
            CustomGraphics.SaveAsImage(resultPanel, StringTable.phl(), true, true);
        }
    }

    /// <summary>
    /// Shows one topic report at a time, for the topics the session has answered, in a single
    /// browser that is reused across selections.
    /// </summary>
    class SummaryReportView : SummaryCard
    {
        ComboBox cbv;
        RoundButton shw;
        Panel pnl;

        FlowLayoutPanel resultPanel;

        Action act;
        Action act1;

        ResultChartData chartData;
        ReportBuilder reportBuilder;

        public SummaryReportView(QuizSession session) : base(session, StringTable.qgq())
        {
            Body.FlowDirection = FlowDirection.TopDown;
            chartData = new ResultChartData(session);
            reportBuilder = new ReportBuilder(session, chartData);

            int space = 10;
            Padding pad = new Padding(0,0,0,space);

            // Prepare the panel and the flow panel
            pnl = new Panel() {
                Margin = pad
            };

            resultPanel = new FlowLayoutPanel() {
                FlowDirection = FlowDirection.LeftToRight,
                Margin = pad,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(0)
            };

            // Prepare the contents
            cbv = ControlFactory.CreateDropDown(150, 0, 0, null);
            
            var lbl = ControlFactory.CreateDialogButton(cbv, StringTable.pgk(), 300, 40, 0);
            lbl.Top = space;
            lbl.Left = 10;
            pnl.Controls.Add(lbl);

            shw = ControlFactory.CreateRoundButton(StringTable.GetString7(), 100, 40, lbl.Right, space, null, ReportResources.PrintIcon);

            pnl.Controls.Add(shw);

            pnl.Height = Math.Max(lbl.Bottom, shw.Bottom) + space;

            // Needs at least one answered key, because ComboBox throws ArgumentOutOfRangeException
            // when SelectedIndex is set to 0 on an empty list.
            cbv.Items.AddRange(session.GetAnsweredKeys().ToArray());

            // Add the controls
            cbv.SelectedIndexChanged += Cbv_SelectedIndexChanged;
            Body.Controls.Add(pnl);
            Body.Controls.Add(resultPanel);

            shw.Click += Shw_Click;
            
            wbr = ControlFactory.CreateBrowser(0, 0, 100, 50);
            wbr.Margin = new Padding(0);
            resultPanel.Controls.Add(wbr);
            wbr.DocumentCompleted += ResizeHandler.WebBrowser_DocumentCompleted;
            // Action takes no parameters, so these bind to the parameterless overloads below: act1
            // re-fits the browser and act opens its print dialog. Both stay set for the life of
            // the view.
            act1 = Cbv_SelectedIndexChanged;
            act = Shw_Click;
            // Fires the event handler, which loads the first topic's report; act1 then fits the
            // browser.
            cbv.SelectedIndex = 0;
            act1?.Invoke();
        }

        /// <summary>
        /// Created once in the constructor; each selection replaces only its DocumentText.
        /// </summary>
        WebBrowser wbr;

        /// <summary>
        /// Builds the report for the selected topic text and reloads the browser, whose
        /// DocumentCompleted hook then resizes it.
        /// </summary>
        private void Cbv_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbv.SelectedIndex < 0)
                return;

            string s = cbv.Text;
            
            wbr.DocumentText = reportBuilder.BuildTopicReport(s, true);
        }

        /// <summary>
        /// Same layout steps as ChartReportView.ResizeCard, then re-fits the single browser.
        /// </summary>
        public override void ResizeCard(Size _params)
        {
            base.ResizeCard(_params);
            pnl.Width = Body.MinimumSize.Width;
            shw.Left = (pnl.Width - shw.Width) - 20;
            resultPanel.MinimumSize = new Size(0, 0);
            resultPanel.MaximumSize = new Size(Body.MinimumSize.Width, 0);
            resultPanel.MinimumSize = resultPanel.MaximumSize;
            act1?.Invoke();
        }

        private void Shw_Click(object sender, EventArgs e)
        {
            act?.Invoke();
        }

        /// <summary>
        /// Widens the browser to the output panel's maximum width and runs the fit handler without
        /// waiting for a load.
        /// </summary>
        private void Cbv_SelectedIndexChanged()
        {
            wbr.Width = resultPanel.MaximumSize.Width;
            ResizeHandler.WebBrowser_DocumentCompleted(wbr, null);
        }

        private void Shw_Click()
        {
            wbr.ShowPrintDialog();
        }
    }
   
}
