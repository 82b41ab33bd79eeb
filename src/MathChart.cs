/*
 * Wraps a Windows Forms Chart so callers can draw x/y data as series and then restyle it from a
 * right-click menu. Plot builds a fresh Chart with one series, one chart area, one legend and one
 * title, and docks it into the caller's control. Plot must run before Add or any menu action,
 * because those read ChartAreas[0] and Titles[0]. Add appends more series and widens the x range
 * and tick step kept in lastTickMin, lastTickMax and lastAxisXInterval. Dialog OK buttons call
 * back through private setters that update both the live chart and the matching public field, so
 * later areas and clones reuse the choice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Collections;
using System.Reflection;
using Support;
using Alerts;

/// <summary>
/// Provides visualization of two-dimensional autonomic data in form of series. 
/// </summary>
public class MathChart
{
    /// <summary>
    /// Visualized chart object using Windows Forms.
    /// </summary>
    public Chart chartObject = new Chart();


    /// <summary>
    /// Pixel size applied in SetChartProperties; with the default Fill dock, the parent control's
    /// size governs the layout instead.
    /// </summary>
    public int chartWidth = 500;
    public int chartHeight = 300;
    public DockStyle chartDockStyle = DockStyle.Fill;


    /// <summary>
    /// Space outside the chart control, on the top and bottom only.
    /// </summary>
    public Padding chartMargin = new Padding(0, 5, 0, 5);


    public Color chartColor = Color.White;
    /// <summary>
    /// Border colour is parsed from an HTML colour string held in the string table.
    /// </summary>
    public Color chartBorderColor = ColorTranslator.FromHtml(StringTable.GetString157());
    public ChartDashStyle borderStyle = ChartDashStyle.Solid;

    /// <summary>
    /// Width of the border line drawn round the whole chart control, applied in SetChartProperties.
    /// </summary>
    public int borderWidth = 5;



    /// <summary>
    /// Fonts are built once per instance and handed to each new title or axis; the menu dialogs
    /// replace them with new Font objects.
    /// </summary>
    public Font titleFont = new Font(StringTable.GetString69(), 11, FontStyle.Regular);


    public Color areaColor = Color.White;
    public Color areaTextColor = Color.Black;
    public Color gridColor = Color.Black;

    public Font xlabelFont = new Font(StringTable.GetString69(), 10, FontStyle.Regular);
    public Font ylabelFont = new Font(StringTable.GetString69(), 10, FontStyle.Regular);

    /// <summary>
    /// These four flags switch the grids of every chart area that ChartArea1 builds, and they seed
    /// the grid dialog's checkboxes.
    /// </summary>
    public bool showMajorXGrid = true;
    public bool showMinorXGrid = false;

    public bool showMajorYGrid = true;
    public bool showMinorYGrid = false;
    /// <summary>
    /// Rebuilt each time SetChartProperties runs; the click handlers close it before acting.
    /// </summary>
    public ContextMenuStrip cmenu;


    /// <summary>
    /// Decimal places kept when Chart_MouseDown rounds a clicked coordinate.
    /// </summary>
    public int MAX_DECIMAL_PLACE = 4;
    /// <summary>
    /// Largest x tick step used so far in the current chart; ChartArea1 never lets the step fall
    /// below it, and Chart resets it to zero for each new plot.
    /// </summary>
    public double lastAxisXInterval = 0;


    /// <summary>
    /// Static, so every MathChart shares it: in zoomable mode the visible x range is split into
    /// this many steps, e.g. a range of 0 to 25 gives 2.5 before rounding.
    /// </summary>
    public static double DIVISION_ON_AXIS_X = 10;
    /// <summary>
    /// Digit count passed with the zoomable tick step to MathOperation.SigFigure.
    /// </summary>
    public static int SIG_FIGURE = 2;





    public int seriesBorderWidth = 2;
    /// <summary>
    /// Applied as ShadowOffset to every series built by Series.
    /// </summary>
    public int seriesShawodOffSet = 1;
    public Color seriesShadowColor = Color.Gray;
    /// <summary>
    /// Fallback colour for Series when no colour is passed; the series-colour menu entry also
    /// updates it.
    /// </summary>
    public Color seriesColor = Color.Blue;



    public Color markerColor = Color.Orange;
    public Color markerBorderColor = Color.Red;
    /// <summary>
    /// Marker settings are applied only to Line and Area series, and only when addMarker is true.
    /// </summary>
    public MarkerStyle markerStyle = MarkerStyle.Circle;



    /// <summary>
    /// Union of the x ranges seen by ChartArea1 in zoomable mode; equal values, such as both zero
    /// after Chart resets them, mean no range is stored yet.
    /// </summary>
    public double lastTickMin = 0, lastTickMax = 0;
    public Font legendFont = new Font(StringTable.GetString69(), 9, FontStyle.Bold);
    public bool showLegend = true;
    /// <summary>
    /// Counter read by NextColor; Chart does not reset it, so colours keep cycling across plots
    /// made by the same instance.
    /// </summary>
    public int usedColorNumber = 0;
    /// <summary>
    /// Host control that the chart is docked into; SetChartProperties needs it set before it runs.
    /// </summary>
    private Control plotArea;
    private IEnumerable<string> xLabels;
    private IEnumerable<double> yValues;
    private SeriesChartType plotType;
    private string chartTitle;
    private string xLabelText;
    private string yLabelText;
    private bool showMarkers;

    /// <summary>
    /// Each private setter below writes to the live chart's first title or chart area and to the
    /// matching public field. The field keeps the value for later areas, clones and dialogs.
    /// Indexing [0] throws on a chart that has no title or area yet, so these setters are only
    /// usable after Plot.
    /// </summary>
    private string title { set { chartObject.Titles[0].Text = value; chartTitle = value; } }
    private Font titlefont { set { chartObject.Titles[0].Font = value; titleFont = value; } }

    private string xLabel { set { chartObject.ChartAreas[0].AxisX.Title = value; xLabelText = value; } }
    private Font xlabelfont { set { chartObject.ChartAreas[0].AxisX.TitleFont = value; xlabelFont = value; } }

    private string yLabel { set { chartObject.ChartAreas[0].AxisY.Title = value; yLabelText = value; } }
    private Font ylabelfont { set { chartObject.ChartAreas[0].AxisY.TitleFont = value; ylabelFont = value; } }

    /// <summary>
    /// One colour covers axis titles, tick labels, axis lines and the chart title.
    /// </summary>
    private Color areatextcolor
    {
        set
        {
            // Chained assignment: the value flows right to left into every target, ending in the
            // areaTextColor field.
            chartObject.ChartAreas[0].AxisX.TitleForeColor =
            chartObject.ChartAreas[0].AxisY.TitleForeColor =
            chartObject.ChartAreas[0].AxisX.LabelStyle.ForeColor =
            chartObject.ChartAreas[0].AxisY.LabelStyle.ForeColor =
            chartObject.ChartAreas[0].AxisX.LineColor =
            chartObject.ChartAreas[0].AxisY.LineColor =
            chartObject.Titles[0].ForeColor =
            areaTextColor = value;
        }
    }
    /// <summary>
    /// Grid lines, tick marks and interlace colour are all set to one colour together.
    /// </summary>
    private Color gridcolor
    {
        set
        {
            chartObject.ChartAreas[0].AxisX.MinorGrid.LineColor =
            chartObject.ChartAreas[0].AxisX.MajorGrid.LineColor =
            chartObject.ChartAreas[0].AxisY.MinorGrid.LineColor =
            chartObject.ChartAreas[0].AxisY.MajorGrid.LineColor =
            chartObject.ChartAreas[0].AxisX.MinorTickMark.LineColor =
            chartObject.ChartAreas[0].AxisX.MajorTickMark.LineColor =
            chartObject.ChartAreas[0].AxisY.MinorTickMark.LineColor =
            chartObject.ChartAreas[0].AxisY.MajorTickMark.LineColor =
            chartObject.ChartAreas[0].AxisX.InterlacedColor =
            chartObject.ChartAreas[0].AxisY.InterlacedColor =
            gridColor = value;
        }
    }
    /// <summary>
    /// Recolours every existing series, including those that NextColor coloured, and becomes the
    /// default for later series built without a colour.
    /// </summary>
    private Color serieColor
    {
        set
        {
            var trial = chartObject.Series.Count;
            for (int i = 0; i < trial; i++)
            {
                chartObject.Series[i].Color = value;
            }
            seriesColor = value;
        }
    }
    /// <summary>
    /// Sets both the outer chart and the plotting area background, and keeps chartColor and
    /// areaColor equal.
    /// </summary>
    private Color chartbgcolor
    {
        set
        {
            chartObject.BackColor = value;
            chartObject.ChartAreas[0].BackColor = value;
            chartColor = areaColor = value;
        }
    }



    /// <summary>
    /// This setter writes the X minor grid and showMinorXGrid.
    /// </summary>
    private bool showxMajorGrid
    {
        set { chartObject.ChartAreas[0].AxisX.MinorGrid.Enabled = value; showMinorXGrid = value; }
    }
    /// <summary>
    /// This setter writes the X major grid and showMajorXGrid.
    /// </summary>
    private bool showxMinorGrid
    {
        set { chartObject.ChartAreas[0].AxisX.MajorGrid.Enabled = value; showMajorXGrid = value; }
    }
    /// <summary>
    /// This setter writes the Y minor grid and showMinorYGrid.
    /// </summary>
    private bool showyMajorGrid
    {
        set { chartObject.ChartAreas[0].AxisY.MinorGrid.Enabled = value; showMinorYGrid = value; }
    }
    /// <summary>
    /// This setter writes the Y major grid and showMajorYGrid.
    /// </summary>
    private bool showyMinorGrid
    {
        set { chartObject.ChartAreas[0].AxisY.MajorGrid.Enabled = value; showMajorYGrid = value; }
    }
    /// <summary>
    /// Shows or hides the first legend and remembers the choice for Legend1.
    /// </summary>
    private bool showlegend
    {
        set { chartObject.Legends[0].Enabled = value; showLegend = value; }
    }


    /// <summary>
    /// Plot one-dimensional data in a visualized chart; xdata as double type. 
    /// </summary>
    public void Plot(Control parentPlotArea, IEnumerable<double> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string title = "Chart", string xlabel = "x", string ylabel = "Frequency", string legendTitle = "", bool addMarker = true, bool enableLegend = true, bool addMinorTick = false, ChartDashStyle chartStyle = ChartDashStyle.Solid)
    {
        // State is stored before Chart runs, because Chart calls SetChartProperties, which docks
        // the chart into plotArea.
        plotArea = parentPlotArea;
        yValues = ydata;
        plotType = chartType;
        chartTitle = title;
        xLabelText = xlabel;
        yLabelText = ylabel;

        // Chart replaces chartObject, so series added before this call are not carried over.
        Chart(xdata, ydata, chartType, title, xlabel, ylabel, legendTitle, addMarker, enableLegend, addMinorTick, chartStyle);
        // Clearing first removes whatever the host showed before, including an earlier chart.
        plotArea.Controls.Clear();
        plotArea.Controls.Add(chartObject);
    }


    /// <summary>
    /// Plot one-dimensional data in a visualized chart; xdata as string type. 
    /// </summary>
    public void Plot(Control parentPlotArea, IEnumerable<string> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string title = "Chart", string xlabel = "x", string ylabel = "Frequency", string legendTitle = "", bool addMarker = true, bool enableLegend = true, bool addMinorTick = false, ChartDashStyle chartStyle = ChartDashStyle.Solid)
    {
        // Categorical x values: Chart builds the area in non-zoomable mode, so the tick step comes
        // from the point count alone.
        plotArea = parentPlotArea;
        xLabels = xdata;
        yValues = ydata;
        plotType = chartType;
        chartTitle = title;
        xLabelText = xlabel;
        yLabelText = ylabel;
        showMarkers = addMarker;


        Chart(xdata, ydata, chartType, title, xlabel, ylabel, legendTitle, addMarker, enableLegend, addMinorTick, chartStyle);
        plotArea.Controls.Clear();
        plotArea.Controls.Add(chartObject);
    }


    /// <summary>
    /// Add as multiple array series an replotted. 
    /// </summary>
    public void Add(IEnumerable<double[]> xdata, IEnumerable<double[]> ydata, double YLimit, SeriesChartType chartType = SeriesChartType.Range, string legendTitle = "", bool addMarker = true, bool enableLegend = true, Color? color = null, int borderWidth = 2, int shadowWidth = 1, ChartDashStyle chartStyle = ChartDashStyle.Solid, int opacity = 127)
    {
        // One colour serves every series in this call; when none is given, a single NextColor call
        // picks it.
        Color c = color ?? NextColor();
        // Arrays are paired by position, so ydata needs at least as many arrays as xdata; each x
        // array must be non-empty, because Min and Max throw on an empty sequence.
        var c1 = xdata.Count();

        for (int j = 0; j < c1; j++)
        {
            double[] dataX = xdata.ElementAt(j);
            double[] dataY = ydata.ElementAt(j);

            // YLimit becomes the second Y value of every point, so with the default Range type
            // each point spans from its y value to the limit, tinted with the given opacity.
            var serie = Series(dataX, dataY, chartType, legendTitle, addMarker, enableLegend, c, chartStyle, YLimit, opacity);
            serie.BorderWidth = borderWidth;
            serie.ShadowOffset = shadowWidth;
            chartObject.Series.Add(serie);
            // Each array widens the shared x range and may coarsen the tick step.
            ChartArea1(chartObject.ChartAreas[0], dataX.Count(), true, dataX.Min(), dataX.Max());
        }
    }


    /// <summary>
    /// Add series into chart preplotted chart. 
    /// </summary>
    /// <param name="xdata">x-values for the series points in double type.</param>
    /// <param name="ydata">y-values for the series points in double type.</param>
    /// <param name="chartType">series type for the chart.</param>
    /// <param name="legendTitle">legend title for the series.</param>
    /// <param name="addMarker">whether to show point marker.</param>
    /// <param name="enableLegend">whether to show the actual plot as legend in the chart.</param>
    /// <param name="color">line color for the chart.</param>
    /// <param name="chartStyle">line style for the chart.</param>
    public void Add(IEnumerable<double> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string legendTitle = "", bool addMarker = true, bool enableLegend = true, Color? color = null, int borderWidth = 2, int shadowWidth = 1, ChartDashStyle chartStyle = ChartDashStyle.Solid, double? YLimit = null, int opacity = 127)
    {

        // Requires an earlier Plot, since ChartAreas[0] is read below.
        Color c = color ?? NextColor();
        // Series is given a solid style here; the requested chartStyle, width and shadow are then
        // set on the result and override the defaults Series applied.
        var serie = Series(xdata, ydata, chartType, legendTitle, addMarker, enableLegend, c, ChartDashStyle.Solid, YLimit, opacity);
        serie.BorderWidth = borderWidth;
        serie.ShadowOffset = shadowWidth;
        serie.BorderDashStyle = chartStyle;
        chartObject.Series.Add(serie);

        // The x range becomes the union of this series and earlier ones; xdata must not be empty.
        ChartArea1(chartObject.ChartAreas[0], xdata.Count(), true, xdata.Min(), xdata.Max());
    }


    /// <summary>
    /// Add series into chart preplotted chart. 
    /// </summary>
    /// <param name="xdata">x-values for the series points in string type.</param>
    /// <param name="ydata">y-values for the series points in double type.</param>
    /// <param name="chartType">chart type for the series.</param>
    /// <param name="legendTitle">Name of the series.</param>
    /// <param name="addMarker">whether to show point marker.</param>
    /// <param name="enableLegend">whether to show the actual plot as legend in the chart.</param>
    public void Add(IEnumerable<string> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string legendTitle = "", bool addMarker = true, bool enableLegend = true, Color? color = null, int opacity = 127)
    {

        // Series applies the default border width, shadow and solid style to this categorical
        // series.
        Color c = color ?? NextColor();
        var serie = Series(xdata, ydata, chartType, legendTitle, addMarker, enableLegend, c);

        chartObject.Series.Add(serie);

        // Non-zoomable: the step comes from the point count only, e.g. 40 labels give ceil(40 /
        // 15) = 3.
        ChartArea1(chartObject.ChartAreas[0], xdata.Count(), false, 0, 0);
    }


    /// <summary>
    /// Set the initial chart settings right after the chart object is created. 
    /// </summary>
    public void SetChartProperties()
    {
        // Every appearance value comes from the public fields, so a field changed before Plot
        // shapes the next chart.
        chartObject.BackColor = chartColor;
        chartObject.BorderlineWidth = borderWidth;
        chartObject.BorderlineDashStyle = borderStyle;

        chartObject.BorderlineColor = chartBorderColor;

        chartObject.Width = chartWidth;
        chartObject.Height = chartHeight;
        chartObject.Margin = chartMargin;


        // plotArea must already be set; the host's controls are replaced by this chart.
        plotArea.Controls.Clear();
        plotArea.Controls.Add(chartObject);
        chartObject.Dock = chartDockStyle;


        chartObject.Palette = ChartColorPalette.BrightPastel;


        // Lets Chart_GetToolTipText supply text for empty tooltips.
        chartObject.GetToolTipText += new EventHandler<ToolTipEventArgs>(Chart_GetToolTipText);



        // Cmenu_ItemClicked matches the top-level entries by their lowercased text.
        cmenu = new ContextMenuStrip();
        cmenu.Items.Add(StringTable.GetString7());
        cmenu.Items.Add(StringTable.GetString8());

        cmenu.Items.Add(StringTable.GetString9());
        cmenu.Items.Add(StringTable.GetString8());
        cmenu.Items.Add(StringTable.GetString116());
        cmenu.Items.Add(StringTable.GetString8());
        cmenu.Items.Add(StringTable.GetString117());
        // The seventh top-level entry hosts a nine-entry submenu; GeneralSubmenu_Clicked
        // identifies those entries by position, so the order of the adds below must match the
        // order of its branches.
        ToolStripMenuItem cmenu2 = cmenu.Items[6] as ToolStripMenuItem;
        cmenu2.DropDownItems.Add(StringTable.GetString118());
        cmenu2.DropDownItems.Add(StringTable.GetString119());
        cmenu2.DropDownItems.Add(StringTable.GetString120());
        cmenu2.DropDownItems.Add(StringTable.GetString121());
        cmenu2.DropDownItems.Add(StringTable.GetString122());
        cmenu2.DropDownItems.Add(StringTable.GetString123());
        cmenu2.DropDownItems.Add(StringTable.GetString124());
        cmenu2.DropDownItems.Add(StringTable.GetString125());
        cmenu2.DropDownItems.Add(StringTable.GetString126());
        cmenu2.DropDownItemClicked += GeneralSubmenu_Clicked;

        cmenu.ItemClicked += Cmenu_ItemClicked;
        chartObject.ContextMenuStrip = cmenu;
    }


    private void Chart_MouseDown(object sender, MouseEventArgs e)
    {

        // Converts the clicked pixel position into axis values.
        Axis ax = chartObject.ChartAreas[0].AxisX;
        Axis ay = chartObject.ChartAreas[0].AxisY;
        double x = ax.PixelPositionToValue(e.X);
        double y = ay.PixelPositionToValue(e.Y);

        // Rounding applies only to magnitudes above 1, so 0.000012345 keeps full precision while
        // 12.345678 becomes 12.3457 with the default 4 places.
        if (Math.Abs(x) > 1)
        {
            x = Math.Round(x, MAX_DECIMAL_PLACE);
        }
        if (Math.Abs(y) > 1)
        {
            y = Math.Round(y, MAX_DECIMAL_PLACE);
        }
    }


    private Chart Chart(IEnumerable<double> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string title = "Chart", string xlabel = "x", string ylabel = "Frequency", string legendTitle = "", bool addMarker = true, bool enableLegend = true, bool addMinorTick = false, ChartDashStyle chartStyle = ChartDashStyle.Solid)
    {
        // Each plot builds a new Chart and resets the tick memory, so the range and step of the
        // previous plot do not carry over.
        chartObject = new Chart();
        var serie = Series(xdata, ydata, chartType, legendTitle, addMarker, enableLegend, null, chartStyle);
        lastTickMin = lastTickMax = 0;
        lastAxisXInterval = 0;
        // Zoomable area: the x axis is pinned to the data's min and max, so xdata must be
        // non-empty.
        var chartArea = ChartArea1(xdata.Count(), xlabel, ylabel, addMinorTick, true, xdata.Min(), xdata.Max());
        var titel = Legend1();


        // Title font and colour come from the public fields, so choices made in the menu carry
        // into the next plot.
        chartObject.Titles.Add(title);
        chartObject.Titles[0].Font = titleFont;
        chartObject.Titles[0].ForeColor = areaTextColor;

        chartObject.Series.Add(serie);
        chartObject.ChartAreas.Add(chartArea);
        chartObject.Legends.Add(titel);


        // Needs plotArea, which Plot stores before calling here.
        SetChartProperties();
        return chartObject;
    }


    private Chart Chart(IEnumerable<string> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string title = "Chart", string xlabel = "x", string ylabel = "Frequency", string legendTitle = "", bool addMarker = true, bool enableLegend = true, bool addMinorTick = false, ChartDashStyle chartStyle = ChartDashStyle.Solid)
    {
        chartObject = new Chart();
        var serie = Series(xdata, ydata, chartType, legendTitle, addMarker, enableLegend, null, chartStyle);
        lastTickMin = lastTickMax = 0;
        lastAxisXInterval = 0;
        // Non-zoomable area: the step is the point count divided by 15 and rounded up, and the
        // axis limits are left to the chart.
        var chartArea = ChartArea1(xdata.Count(), xlabel, ylabel, addMinorTick);
        var titel = Legend1();


        chartObject.Titles.Add(title);
        chartObject.Titles[0].Font = titleFont;
        chartObject.Titles[0].ForeColor = areaTextColor;

        chartObject.Series.Add(serie);
        chartObject.ChartAreas.Add(chartArea);
        chartObject.Legends.Add(titel);


        SetChartProperties();
        return chartObject;
    }


    private Legend Legend1()
    {
        // Legend visibility and font come from the public fields.
        var titel = new Legend() { Enabled = showLegend, Font = legendFont };
        return titel;
    }


    /// <summary>
    /// Copies the appearance fields onto a new chart area, then hands off to the interval overload.
    /// </summary>
    private ChartArea ChartArea1(int xlength, string xlabel = "x", string ylabel = "Frequency", bool showMinorGrid = false, bool zoomable = false, double min = 0, double max = 0)
    {
        ChartArea chartArea = new ChartArea();
        chartArea.BackColor = areaColor;               //area back color
        chartArea.AxisX.Title = xlabel;                 //xlable
        chartArea.AxisY.Title = ylabel;                 //ylable


        chartArea.AxisX.MajorGrid.Enabled = showMajorXGrid;                     //grid setting
        chartArea.AxisX.MinorGrid.Enabled = showMinorXGrid;                     //grid setting
        chartArea.AxisY.MajorGrid.Enabled = showMajorYGrid;                     //grid setting
        chartArea.AxisY.MinorGrid.Enabled = showMinorYGrid;                     //grid setting


        chartArea.AxisX.TitleFont = xlabelFont;                 //xlable font
        chartArea.AxisY.TitleFont = ylabelFont;                 //ylable font

        chartArea.AxisX.TitleForeColor = areaTextColor;             //xlabel text color
        chartArea.AxisY.TitleForeColor = areaTextColor;             //ylabel text color
        chartArea.AxisX.LineColor = areaTextColor;                  //axis color
        chartArea.AxisY.LineColor = areaTextColor;                  //axis color
        // Here the interlace colour follows the text colour; the gridcolor setter later sets it to
        // the grid colour instead.
        chartArea.AxisX.InterlacedColor = areaTextColor;
        chartArea.AxisY.InterlacedColor = areaTextColor;

        chartArea.AxisX.MajorTickMark.LineColor = gridColor;         //major & minor tick color
        chartArea.AxisX.MinorTickMark.LineColor = gridColor;         //major & minor tick color
        chartArea.AxisY.MajorTickMark.LineColor = gridColor;         //major & minor tick color
        chartArea.AxisY.MinorTickMark.LineColor = gridColor;         //major & minor tick color

        chartArea.AxisX.LabelStyle.ForeColor = areaTextColor;    //axis scale color
        chartArea.AxisY.LabelStyle.ForeColor = areaTextColor;    //axis scale color


        chartArea.AxisX.MinorGrid.LineColor = gridColor;             //grid color
        chartArea.AxisX.MajorGrid.LineColor = gridColor;             //grid color
        chartArea.AxisY.MinorGrid.LineColor = gridColor;             //grid color
        chartArea.AxisY.MajorGrid.LineColor = gridColor;             //grid color


        // Grid lines are always dotted.
        chartArea.AxisX.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
        chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dot;
        chartArea.AxisY.MinorGrid.LineDashStyle = ChartDashStyle.Dot;
        chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dot;

        ChartArea1(chartArea, xlength, zoomable, min, max);
        return chartArea;
    }


    /// <summary>
    /// Sets the x-axis step. In non-zoomable mode the step is 1 for up to 15 points and ceil(count
    /// / 15) above that, so 16 points give 2 and 31 give 3. In zoomable mode the axis is pinned to
    /// the data range merged with earlier ranges, and the step is a tenth of that width.
    /// </summary>
    private void ChartArea1(ChartArea chartArea, int xlength, bool zoomable, double min, double max)
    {
        double interval_calc = 1;
        int max_grid_interval = 15;

        if (!zoomable)
        {
            if (xlength > max_grid_interval)
            {
                interval_calc = Convert.ToInt32(Math.Ceiling(xlength * 1.0 / (1.0 * max_grid_interval)));
            }
        }
        else
        {
            // Equal min and max, as from a single point or a constant x series, fall back to the
            // axis's current limits.
            if (min == max)
            {
                min = chartArea.AxisX.Minimum;
                max = chartArea.AxisX.Maximum;
            }

            // Merging example: plotting 0..10 and then 5..20 leaves the axis at 0..20.
            if (lastTickMin != lastTickMax)
            {
                min = Math.Min(min, lastTickMin);
                max = Math.Max(max, lastTickMax);
            }

            chartArea.AxisX.Minimum = min;
            chartArea.AxisX.Maximum = max;

            lastTickMin = min;
            lastTickMax = max;

            // Examples: 0..20 gives 2; 0..25 gives 2.5, which Math.Round's default to-even
            // rounding turns into 2; 0..3 gives 0.3, which stays fractional.
            interval_calc = (max - min) / DIVISION_ON_AXIS_X;

            if (interval_calc > 0.5)
            {
                interval_calc = Math.Round(interval_calc);
            }

            interval_calc = MathOperation.SigFigure(interval_calc, SIG_FIGURE);
        }

        // The interval can only grow across calls. A later series with a finer spacing keeps the
        // coarser step already in use, so labels never get denser within one chart.
        interval_calc = Math.Max(interval_calc, lastAxisXInterval);
        lastAxisXInterval = interval_calc;

        // Axis, label, grid and tick steps are kept identical, so labels line up with the grid
        // lines.
        chartArea.AxisX.Interval = interval_calc;
        chartArea.AxisX.LabelStyle.Interval = interval_calc;
        chartArea.AxisX.MajorGrid.Interval = interval_calc;
        chartArea.AxisX.MajorTickMark.Interval = interval_calc;
    }


    /// <summary>
    /// Builds one series from numeric x values; color falls back to seriesColor.
    /// </summary>
    private Series Series(IEnumerable<double> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string legendTitle = "", bool addMarker = true, bool enableLegend = true, Color? color = null, ChartDashStyle chartStyle = ChartDashStyle.Solid, double? YLimit = null, int opacity = 127)
    {
        Series series1 = new Series();
        Color c = color ?? seriesColor;
        series1.Color = c;
        series1.BorderWidth = seriesBorderWidth;

        series1.ChartType = chartType;


        // Without YLimit the points bind directly, with one Y value each.
        if (!YLimit.HasValue)
        {
            series1.Points.DataBindXY(xdata, ydata);
        }
        else
        {
            // With YLimit every point carries two Y values, its y and the limit; ydata must be at
            // least as long as xdata, or ElementAt throws.
            int count = xdata.Count();
            double limit = Convert.ToDouble(YLimit);

            series1.YValuesPerPoint = 2;
            for (int i = 0; i < count; i++)
            {
                series1.Points.AddXY(xdata.ElementAt(i), ydata.ElementAt(i), limit);
                // An alpha of 127 out of 255 draws each point about half transparent, while the
                // series colour itself stays opaque.
                series1.Points[i].Color = Color.FromArgb(opacity, c);
            }
        }


        series1.ShadowOffset = seriesShawodOffSet;
        series1.ShadowColor = seriesShadowColor;


        series1.ToolTip = StringTable.GetString6();
        series1.LegendText = legendTitle;
        series1.IsVisibleInLegend = enableLegend;
        series1.IsValueShownAsLabel = false;


        // Markers are set only for Line and Area charts.
        if (addMarker && (chartType == SeriesChartType.Line || chartType == SeriesChartType.Area))
        {
            series1.MarkerStyle = markerStyle;
            series1.MarkerColor = markerColor;
            series1.MarkerSize = 8;
            series1.MarkerBorderWidth = 2;
            series1.MarkerBorderColor = markerBorderColor;
        }

        series1.BorderDashStyle = chartStyle;

        return series1;
    }


    /// <summary>
    /// Categorical version: x strings are bound as point labels with one Y each, and there is no
    /// YLimit or per-point opacity.
    /// </summary>
    private Series Series(IEnumerable<string> xdata, IEnumerable<double> ydata, SeriesChartType chartType, string legendTitle = "", bool addMarker = true, bool enableLegend = true, Color? color = null, ChartDashStyle chartStyle = ChartDashStyle.Solid)
    {
        Series series = new Series();
        Color c = color ?? seriesColor;


        series.ChartType = chartType;
        // DataBindXY pairs the labels and values by position.
        series.Points.DataBindXY(xdata, ydata);
        series.ShadowOffset = seriesShawodOffSet;
        series.ShadowColor = seriesShadowColor;
        series.Color = c;
        series.BorderWidth = seriesBorderWidth;


        series.ToolTip = StringTable.GetString6();
        series.LegendText = legendTitle;
        series.IsVisibleInLegend = enableLegend;
        series.IsValueShownAsLabel = false;

        if (addMarker && (chartType == SeriesChartType.Line || chartType == SeriesChartType.Area))
        {
            series.MarkerStyle = markerStyle;
            series.MarkerColor = markerColor;
            series.MarkerSize = 8;
            series.MarkerBorderWidth = 2;
            series.MarkerBorderColor = markerBorderColor;
        }

        series.BorderDashStyle = chartStyle;

        return series;
    }


    /// <summary>
    /// The clicked text is lowercased before it is compared, so only lowercase table strings can
    /// match.
    /// </summary>
    private void Cmenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
        if (e.ClickedItem.Text.ToLower() == StringTable.GetString95())
        {
            cmenu.Close();
            // Passing true shows the print dialog before printing.
            chartObject.Printing.Print(true);
        }
        else if (e.ClickedItem.Text.ToLower() == StringTable.GetString127())
        {
            cmenu.Close();
            CustomGraphics.SaveAsImage(chartObject, StringTable.GetString128(), true, true);
        }
        else if (e.ClickedItem.Text.ToLower() == StringTable.GetString129())
        {
            cmenu.Close();
            // Opens a copy of the chart in a separate maximised window.
            CloneForm();
        }
    }


    private void CloneForm()
    {
        // Maximised window with a filling panel that Clone docks a new chart into.
        Form clonedForm = new Form()
        {
            StartPosition = FormStartPosition.CenterScreen,
            WindowState = FormWindowState.Maximized,
        };

        Panel plot_panel = new Panel()
        {
            Dock = DockStyle.Fill
        };

        clonedForm.Controls.Add(plot_panel);
        Clone(plot_panel);
        clonedForm.Icon = null;
        // When the window closes, its controls are cleared.
        clonedForm.FormClosing += CloneForm_Closed;
        clonedForm.Show();
    }


    /// <summary>
    /// Cycles through 13 colours. The counter rises before it is used as an index, so the first
    /// call returns Red, the twelfth MintCream, and the thirteenth wraps to Blue.
    /// </summary>
    private Color NextColor()
    {
        usedColorNumber++;
        Color[] c = new Color[] { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Violet, Color.Brown, Color.Crimson, Color.Magenta, Color.Gold, Color.Yellow, Color.Pink, Color.Navy, Color.MintCream };
        return c[usedColorNumber % c.Length];
    }


    /// <summary>
    /// Builds a second MathChart shown in parentPlotPanel, filled from this chart's areas, series,
    /// legends and titles.
    /// </summary>
    public MathChart Clone(Control parentPlotPanel)
    {
        string[] nonTransferedProperties = new string[] { StringTable.GetString130(), StringTable.GetString131() };
        // Reflection covers public instance properties only; a property is skipped unless it can
        // be read and written, and it is also skipped when its name is one of the excluded table
        // strings.
        PropertyInfo[] info_pArray = typeof(MathChart).GetProperties(BindingFlags.Public | BindingFlags.Instance);

        MathChart mChart = Activator.CreateInstance<MathChart>();

        foreach (var info in info_pArray)
        {
            if (!info.Name.Equals(StringTable.GetString103()) && info.CanWrite && info.CanRead && !nonTransferedProperties.Contains(info.Name))
            {
                info.SetValue(mChart, info.GetValue(chartObject, null), null);
            }
        }

        // These colours are public fields, which the property loop does not reach, and
        // SetChartProperties and the dialogs read them.
        mChart.chartColor = chartColor;
        mChart.areaColor = areaColor;
        mChart.seriesColor = seriesColor;
        mChart.areaTextColor = areaTextColor;



        // A new Chart is created and then filled from this chart's collections in turn.
        mChart.chartObject = new Chart();
        mChart.plotArea = parentPlotPanel;

        var trial = chartObject.Series.Count;
        var trialArea = chartObject.ChartAreas.Count;
        var trialLegend = chartObject.Legends.Count;


        for (int i = 0; i < trialArea; i++)
        {
            var t = chartObject.ChartAreas[i];
            mChart.chartObject.ChartAreas.Add(t);
        }

        for (int i = 0; i < trial; i++)
        {
            var s = chartObject.Series[i];
            mChart.chartObject.Series.Add(s);
        }

        for (int i = 0; i < trialLegend; i++)
        {
            var s = chartObject.Legends[i];
            mChart.chartObject.Legends.Add(s);
        }

        var trialTitle = chartObject.Titles.Count;
        for (int i = 0; i < trialTitle; i++)
        {
            // chartTitle ends up holding the text of the last title.
            mChart.chartTitle = chartObject.Titles[i].Text;
            mChart.chartObject.Titles.Add(chartObject.Titles[i]);
        }


        // Applies the appearance fields and docks the new chart into parentPlotPanel.
        mChart.SetChartProperties();
        return mChart;
    }


    /// <summary>
    /// Empties the closing form of its controls.
    /// </summary>
    public void CloneForm_Closed(object sender, EventArgs e)
    {
        ((Form)sender).Controls.Clear();
    }


    /// <summary>
    /// A tooltip that is null, or that trims to a particular table string, is replaced with a fixed
    /// fallback text.
    /// </summary>
    public void Chart_GetToolTipText(object sender, ToolTipEventArgs e)
    {
        if (e.Text == null || e.Text.Trim() == StringTable.GetString11())
        {
            e.Text = StringTable.GetString132();
        }
    }


    /// <summary>
    /// The clicked entry's text is compared with the submenu entries in order, so the branch
    /// follows the positions set in SetChartProperties; if two entries share a text, the earlier
    /// branch wins.
    /// </summary>
    private void GeneralSubmenu_Clicked(object sender, ToolStripItemClickedEventArgs e)
    {
        cmenu.Close();
        var s = sender as ToolStripMenuItem;
        // A new dialog is made for each click; its OK button calls back into one of the
        // itemClipboard handlers.
        var frmck = new AlertDialog(null);


        string titleText = StringTable.GetString133();


        // Entries 0 to 2 edit the title, x label or y label. Each shows a text box preset with the
        // current text and a size combo (TAG key 1) preset with the current font size. The final
        // string argument is the mode that itemClipboard_Click compares.
        if (e.ClickedItem.Text == s.DropDownItems[0].Text)
        {
            var input = new AlertDialog.InputType[] { AlertDialog.InputType.TEXT, AlertDialog.InputType.COMBO };
            var value = new string[] { chartObject.Titles[0].Text, titleText };
            var TAG = new Dictionary<int, string>() { { 1, chartObject.Titles[0].Font.Size.ToString() } };
            frmck.ShowInputs(new string[] { StringTable.GetString134(), StringTable.GetString135() }, input, StringTable.GetString136(), value, StringTable.GetString137(), StringTable.GetString138(), itemClipboard_Click, null, StringTable.GetString139(), TAG);                    //title
        }
        else if (e.ClickedItem.Text == s.DropDownItems[1].Text)
        {
            var input = new AlertDialog.InputType[] { AlertDialog.InputType.TEXT, AlertDialog.InputType.COMBO };
            var value = new string[] { chartObject.ChartAreas[0].AxisX.Title, titleText };
            var TAG = new Dictionary<int, string>() { { 1, chartObject.ChartAreas[0].AxisX.TitleFont.Size.ToString() } };
            frmck.ShowInputs(new string[] { StringTable.GetString140(), StringTable.GetString135() }, input, StringTable.GetString141(), value, StringTable.GetString137(), StringTable.GetString138(), itemClipboard_Click, null, StringTable.GetString142(), TAG);                    //xlable
        }
        else if (e.ClickedItem.Text == s.DropDownItems[2].Text)
        {
            var input = new AlertDialog.InputType[] { AlertDialog.InputType.TEXT, AlertDialog.InputType.COMBO };
            var value = new string[] { chartObject.ChartAreas[0].AxisY.Title, titleText };
            var TAG = new Dictionary<int, string>() { { 1, chartObject.ChartAreas[0].AxisY.TitleFont.Size.ToString() } };
            frmck.ShowInputs(new string[] { StringTable.GetString143(), StringTable.GetString135() }, input, StringTable.GetString144(), value, StringTable.GetString137(), StringTable.GetString138(), itemClipboard_Click, null, StringTable.GetString145(), TAG);               //ylable
        }
        else if (e.ClickedItem.Text == s.DropDownItems[3].Text)
        {
            // The chosen colour is applied only on OK; cancelling leaves all colours unchanged.
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                areatextcolor = cd.Color;
            }
        }
        else if (e.ClickedItem.Text == s.DropDownItems[4].Text)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                serieColor = cd.Color;
            }
        }
        else if (e.ClickedItem.Text == s.DropDownItems[5].Text)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                chartbgcolor = cd.Color;
            }
        }
        else if (e.ClickedItem.Text == s.DropDownItems[6].Text)
        {
            // Four checkboxes, seeded in order from the minor X, major X, minor Y and major Y
            // flags; itemClipboard_Click2 reads them back in the same order.
            var input = new AlertDialog.InputType[] { AlertDialog.InputType.CHECK,AlertDialog.InputType.CHECK,AlertDialog.InputType.CHECK,AlertDialog.InputType.CHECK, };
            var value = new string[] { StringTable.GetString146(), StringTable.GetString147(), StringTable.GetString148(), StringTable.GetString149() };
            var TAG = new Dictionary<int, string>() { { 0, showMinorXGrid.ToString() },{ 1, showMajorXGrid.ToString()},{ 2, showMinorYGrid.ToString()},{ 3, showMajorYGrid.ToString()}};
            frmck.ShowInputs(new string[] { StringTable.GetString11(), StringTable.GetString11(), StringTable.GetString11(), StringTable.GetString11() }, input, StringTable.GetString150(), value, StringTable.GetString137(), StringTable.GetString138(), itemClipboard_Click2, null,null,TAG);
        }
        else if (e.ClickedItem.Text == s.DropDownItems[7].Text)
        {
            ColorDialog cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
               gridcolor = cd.Color;
            }
        }
        else if (e.ClickedItem.Text == s.DropDownItems[8].Text)
        {
            // One legend checkbox is followed by a text box for each series, labelled from 1 and
            // preset with that series' legend text.
            var trial = chartObject.Series.Count;

            var input = new List<AlertDialog.InputType>() { AlertDialog.InputType.CHECK };
            var value = new List<string>() { StringTable.GetString151() };

            var TAG = new Dictionary<int, string>() {{0, showLegend.ToString() }};
            var label = new List<string>() { StringTable.GetString11() };
            for (int i = 0; i < trial; i++)
            {
                var k = i + 1;
                label.Add(StringTable.GetString152() + k.ToString() + StringTable.GetString153());
                input.Add(AlertDialog.InputType.TEXT);
                value.Add(chartObject.Series[i].LegendText);
            }
            frmck.ShowInputs(label.ToArray(), input.ToArray(), StringTable.GetString154(), value.ToArray(), StringTable.GetString137(), StringTable.GetString138(), itemClipboard_Click3, null, null, TAG);
        }
    }


    /// <summary>
    /// Applies the text box to the label chosen by the mode string, then applies the size.
    /// </summary>
    private void itemClipboard_Click(object sender, EventArgs e)
    {

        var tag = ((Button)sender).Tag as Dictionary<string, object>;
        var tag1 = tag[StringTable.GetString155()] as object[];
        var t1 = tag1[0] as TextBox;
        var t2 = tag1[1] as ComboBox;
        var mode = tag[StringTable.GetString156()].ToString();
        int ttsize = 0;
        // TryParse leaves 0 for empty or non-numeric text, so only the text changes in that case.
        int.TryParse(t2.Text, out ttsize);

        if (mode == StringTable.GetString142())
        {
            xLabel = t1.Text;
        }
        else if (mode == StringTable.GetString145())
        {
            yLabel = t1.Text;
        }
        else if (mode == StringTable.GetString139())
        {
            title = t1.Text;
        }

        if (ttsize > 0)
        {
            // The new font takes the title's family for all three targets; e.g. "14" gives a
            // 14-point font in the title's family.
            Font f = new Font(titleFont.FontFamily, Convert.ToInt32(t2.Text));
            if (mode == StringTable.GetString142())
            {
                xlabelfont = f;
            }
            else if (mode == StringTable.GetString145())
            {
                ylabelfont = f;
            }
            else if (mode == StringTable.GetString139())
            {
                titlefont = f;
            }
        }
    }


    /// <summary>
    /// The four checkboxes arrive in the same order in which GeneralSubmenu_Clicked seeded them.
    /// </summary>
    private void itemClipboard_Click2(object sender, EventArgs e)
    {

        var tag = ((Button)sender).Tag as Dictionary<string, object>;
        var tag1 = tag[StringTable.GetString155()] as object[];

        CheckBox MajorXGrid = tag1[0] as CheckBox;
        CheckBox MinorXGrid = tag1[1] as CheckBox;
        CheckBox MajorYGrid = tag1[2] as CheckBox;
        CheckBox MinorYGrid = tag1[3] as CheckBox;

        // Checkbox 0 was seeded from showMinorXGrid and goes to showxMajorGrid, whose setter
        // writes the minor X grid, so each checkbox reads and writes the same grid.
        showxMajorGrid = MajorXGrid.Checked;
        showxMinorGrid = MinorXGrid.Checked;
        showyMajorGrid = MajorYGrid.Checked;
        showyMinorGrid = MinorYGrid.Checked;
    }

    /// <summary>
    /// Control 0 is the legend checkbox; controls 1 to n are the legend text boxes, mapped by
    /// position to Series[0] to Series[n-1].
    /// </summary>
    private void itemClipboard_Click3(object sender, EventArgs e)
    {
        var tag = ((Button)sender).Tag as Dictionary<string, object>;
        var tag1 = tag[StringTable.GetString155()] as object[];


        CheckBox n1 = tag1[0] as CheckBox;
        showlegend = n1.Checked;

        var trial=tag1.Count();

        if (trial > 1)
        {

            // Relies on the series count staying the same since the dialog opened; e.g. three
            // series give four controls and loop indices 0 to 2.
            for (int i = 0; i < trial-1; i++)
            {
                var c = tag1[i + 1] as TextBox;
                chartObject.Series[i].LegendText = c.Text;

            }
        }
    }
}
