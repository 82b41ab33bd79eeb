/*
 * Builds ready-to-place Windows Forms chart controls from paired label and value sequences, sized
 * and styled from the shared static fields below. PlotPieChart and PlotDoughnutChart make a bare
 * one-series chart with a legend and value labels. PlotGenChart takes any series type and adds
 * axis titles, colors, a border, a tooltip handler and a right-click menu. Menu items carry their
 * chart in Tag, so the shared static PlotPrint and PlotSaveImage handlers act on whichever chart
 * was clicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Support;
using Alerts;

public static class ChartsClass
{
    /// <summary>
    /// These fields are read only while a chart is built, so assigning a new value affects charts
    /// created afterwards and leaves existing ones unchanged.
    /// </summary>
    public static Font legendFont = new Font(StringTable.GetString13(), 10f, FontStyle.Bold);
    public static Font titleFont = new Font(StringTable.GetString13(), 10f, FontStyle.Bold);
    public static int chartWidth = 200;
    public static int chartHeight = 200;
    public static Padding chartMargin = new Padding(0, 5, 0, 5);
    public static Color chartColor = Color.White;
    public static Color areaColor = Color.White;
    /// <summary>
    /// Only PlotGenChart uses this, as the series color for every chart type except Line.
    /// </summary>
    public static Color lineColor = ColorTranslator.FromHtml(StringTable.GetString14());
    public static Color chartBorderColor = ColorTranslator.FromHtml(StringTable.GetString15());
    public static ChartDashStyle borStyle = ChartDashStyle.Solid;
    public static int borWidth = 1;

    // Pie charts
    public static Chart PlotPieChart(IEnumerable<string> xdata, IEnumerable<double> ydata, string title)
    {
        Chart pieChart = new Chart();
        Series ser = new Series();
        ChartArea chArea = new ChartArea();
        Legend leg = new Legend();

        pieChart.Width = chartWidth;
        pieChart.Height = chartHeight;
        pieChart.Margin = chartMargin;

        // A new Chart starts with empty collections, so after these adds Series[0], ChartAreas[0]
        // and Legends[0] are the objects just created.
        pieChart.Series.Add(ser);
        pieChart.ChartAreas.Add(chArea);
        pieChart.Legends.Add(leg);

        pieChart.Series[0].ChartType = SeriesChartType.Pie;
        // DataBindXY pairs the sequences by position: the n-th string labels the n-th slice and
        // the n-th double sets its size.
        pieChart.Series[0].Points.DataBindXY(xdata, ydata);
        pieChart.Titles.Add(title);
        pieChart.Titles[0].Font = titleFont;
        pieChart.Series[0].IsValueShownAsLabel = true;
        pieChart.Legends[0].Enabled = true;
        pieChart.Legends[0].Font = legendFont;
        pieChart.Visible = true;
        return pieChart;
    }

    // Doughnut charts
    public static Chart PlotDoughnutChart(IEnumerable<string> xdata, IEnumerable<double> ydata, string title)
    {
        Chart dochart = new Chart();
        Series ser = new Series();
        ChartArea chArea = new ChartArea();
        Legend leg = new Legend();

        dochart.Width = chartWidth;
        dochart.Height = chartHeight;
        dochart.Margin = chartMargin;

        dochart.Series.Add(ser);
        dochart.ChartAreas.Add(chArea);
        dochart.Legends.Add(leg);

        dochart.Series[0].ChartType = SeriesChartType.Doughnut;
        dochart.Series[0].Points.DataBindXY(xdata, ydata);
        dochart.Titles.Add(title);
        dochart.Titles[0].Font = titleFont;
        dochart.Series[0].IsValueShownAsLabel = true;
        dochart.Legends[0].Enabled = true;
        dochart.Legends[0].Font = legendFont;
        dochart.Visible = true;
        return dochart;
    }


    /// <summary>
    /// Unlike the pie and doughnut helpers, this configures series and area before adding them and
    /// also applies the border and background fields; empty xlabel and ylabel leave the axis titles
    /// blank.
    /// </summary>
    public static Chart PlotGenChart(IEnumerable<string> xdata, IEnumerable<double> ydata, string title, SeriesChartType chartType, string xlabel = "", string ylabel = "")
    {
        Chart plot = new Chart();
        Series ser = new Series();
        ChartArea chArea = new ChartArea();
        Legend leg = new Legend();

        // Only Line and Area series get orange circular markers with a red rim.
        if (chartType == SeriesChartType.Line || chartType == SeriesChartType.Area)
        {
            ser.MarkerStyle = MarkerStyle.Circle;
            ser.MarkerColor = Color.Orange;
            ser.MarkerSize = 8;
            ser.MarkerBorderWidth = 2;
            ser.MarkerBorderColor = Color.Red;
        }

        ser.ChartType = chartType;
        ser.Points.DataBindXY(xdata, ydata);

        ser.ShadowOffset = 1;
        ser.ShadowColor = Color.Gray;

        if (chartType == SeriesChartType.Line)
        {
            ser.Color = Color.Blue;
        }
        else
        {
            ser.Color = lineColor;
        }

        ser.BorderWidth = 2;
        ser.ToolTip = StringTable.GetString6();

        chArea.BackColor = areaColor;
        chArea.AxisX.Title = xlabel;
        chArea.AxisY.Title = ylabel;
        chArea.AxisX.MajorGrid.Enabled = false;
        chArea.AxisX.MinorGrid.Enabled = false;
        chArea.AxisY.MajorGrid.Enabled = false;
        chArea.AxisY.MinorGrid.Enabled = false;

        chArea.AxisX.TitleFont = legendFont;
        chArea.AxisY.TitleFont = legendFont;

        plot.BackColor = chartColor;
        plot.BorderlineWidth = borWidth;
        plot.BorderlineDashStyle = borStyle;
        plot.BorderlineColor = chartBorderColor;

        plot.Width = chartWidth;
        plot.Height = chartHeight;
        plot.Margin = chartMargin;

        plot.Titles.Add(title);
        plot.Titles[0].Font = titleFont;

        // Legend and value labels are added only for Pie, Doughnut and Funnel; for other types the
        // chart has no legend, so Legends[0] does not exist for them.
        if (chartType.Equals(SeriesChartType.Pie) || chartType.Equals(SeriesChartType.Doughnut) || chartType.Equals(SeriesChartType.Funnel))
        {
            plot.Legends.Add(leg);
            ser.IsValueShownAsLabel = true;
            plot.Legends[0].Enabled = true;
            plot.Legends[0].Font = legendFont;
        }

        plot.Series.Add(ser);
        plot.ChartAreas.Add(chArea);

        // chartToolTip runs each time the chart asks for tooltip text and may replace the text
        // from ser.ToolTip.
        plot.GetToolTipText += chartToolTip;

        ContextMenu mnuContextMenu = new ContextMenu();
        MenuItem menuItem1 = new MenuItem() { Text = StringTable.GetString7() };
        MenuItem menuItem2 = new MenuItem() { Text = StringTable.GetString8() };
        MenuItem menuItem3 = new MenuItem() { Text = StringTable.GetString9() };
        // Tag lets the static handlers find this chart from the clicked item.
        menuItem1.Tag = plot;
        menuItem3.Tag = plot;
        menuItem1.Click += new EventHandler(PlotPrint);
        menuItem3.Click += new EventHandler(PlotSaveImage);
        mnuContextMenu.MenuItems.Add(menuItem1);
        mnuContextMenu.MenuItems.Add(menuItem2);
        mnuContextMenu.MenuItems.Add(menuItem3);

        plot.ContextMenu = mnuContextMenu;

        return plot;
    }

    private static void PlotSaveImage(object sender, EventArgs e)
    {
        // The sender must be a MenuItem whose Tag holds the Chart, as PlotGenChart sets it.
        CustomGraphics.SaveAsImage((Chart) ((MenuItem) sender).Tag, StringTable.GetString10(), true, true);
    }

    private static void chartToolTip(object sender, ToolTipEventArgs e)
    {
        // Null text, or text that after trimming equals the first table string, becomes the second
        // table string; anything else is kept.
        if (e.Text == null || e.Text.Trim() == StringTable.GetString11())
        {
            e.Text = StringTable.GetString12();
        }
    }

    /// <summary>
    /// The true argument makes Chart.Printing show the print dialog before printing.
    /// </summary>
    private static void PlotPrint(object sender, EventArgs e)
    {
        ((Chart) ((MenuItem) sender).Tag).Printing.Print(true);
    }

    private static void chartToolTip1_MouseMove(object sender, MouseEventArgs e)
    {
        Point coord = new Point(e.X, e.Y);
        Chart chart1 = (Chart) sender;
        // The sender must be a Chart with at least one chart area; both cursors follow the mouse
        // pixel position.
        chart1.ChartAreas[0].CursorX.SetCursorPixelPosition(coord, true);
        chart1.ChartAreas[0].CursorY.SetCursorPixelPosition(coord, true);
    }

    private static void chartToolTip1_MouseLeave(object sender, EventArgs e)
    {
        Point coord = new Point(0, 0);
        Chart chart1 = (Chart) sender;
        // Leaving the chart sends both cursors to pixel (0, 0).
        chart1.ChartAreas[0].CursorX.SetCursorPixelPosition(coord, false);
        chart1.ChartAreas[0].CursorY.SetCursorPixelPosition(coord, false);
    }
}
