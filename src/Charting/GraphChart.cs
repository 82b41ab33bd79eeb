/*
 * Builds a chart on a DiagramPanel from equations, inequalities and point lists, and renders it to
 * a bitmap. ApplyRangeSpec splits a semicolon-separated spec into range, label and expression
 * commands. Each expression goes through AddExpression and AddSeries, which picks one of three
 * AddMathEquation overloads to add a constant marker, a one-variable function or a two-variable
 * implicit function to the panel's items. Axis ranges come from AddYRange and AddXRange, which
 * write to the XAxis and the YAxis respectively, as do the label setters. The variables dictionary
 * supplies known symbol values both to the safety checks and to the evaluation closures.
 */
using App.Views;
using App.Web.Pages;
using Welnora.Graph;
using Welnora.Mathsolver;
using SkiaSharp;
using Support;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Charting
{
    /// <summary>
    /// Each equation in Series is drawn with the palette color at its index in that list.
    /// </summary>
    internal class GraphChart
    {
        #region 图表参数

        /// <summary>
        /// 公式列表
        /// </summary>
        private List<Equation> equations = new List<Equation>();

        /// <summary>
        /// 图表定义
        /// </summary>
        private DiagramPanel panel = new DiagramPanel();

        /// <summary>
        /// 线条粗细
        /// </summary>
        private float lineWidth = 2f;

        /// <summary>
        /// 虚线长度
        /// </summary>
        private float dashLength = 6f;

        /// <summary>
        /// 符号列表
        /// </summary>
        private Dictionary<string, double> variables = new Dictionary<string, double>();

        #endregion

        public List<Equation> Series
        {
            get { return equations; }
        }

        public DiagramPanel PlotArea
        {
            get { return panel; }
        }

        public float LineWidth
        {
            get { return lineWidth; }
        }

        public float DashLength
        {
            get { return dashLength; }
        }

        public Dictionary<string, double> Variables
        {
            get { return variables; }
        }

        /// <summary>
        /// The constructor applies InitializeChart, so every chart starts with a 1000 by 800
        /// viewport, both axes at -6 to 6 with step 2, and no grid lines.
        /// </summary>
        public GraphChart()
        {
            InitializeChart();
        }

        /// <summary>
        /// 初始化Chart
        /// </summary>
        private void InitializeChart()
        {
            this.PlotArea.Viewport.Bounds = new SKRect(0f, 0f, 1000f, 800f);
            this.PlotArea.ApplyTheme(true);
            this.PlotArea.YAxis.SetData(new AxisRange(StringTable.GetString11(), -6f, 6f, 2f));
            this.PlotArea.XAxis.SetData(new AxisRange(StringTable.GetString11(), -6f, 6f, 2f));
            this.PlotArea.YAxis.ShowGridLines = false;
            this.PlotArea.XAxis.ShowGridLines = false;
            this.PlotArea.Viewport.IsEnabled = true;
        }

        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="fontfamily">字体名称</param>
        /// <param name="fontsize">字体大小</param>
        /// <param name="axisfontsize">粗体字体大小</param>
        public void SetFonts(string fontfamily, int fontsize = 16, int axisfontsize = 18)
        {
            this.PlotArea.Viewport.LabelFont = SKTypeface.FromFamilyName(fontfamily, SKFontStyle.Normal);
            this.PlotArea.Viewport.LabelSize = fontsize;
            this.PlotArea.Viewport.TitleFont = SKTypeface.FromFamilyName(fontfamily, SKFontStyle.Bold);
            this.PlotArea.Viewport.TitleSize = axisfontsize;
        }

        /// <summary>
        /// 设置X轴坐标
        /// </summary>
        /// <param name="rangestart">最小值</param>
        /// <param name="rangeend">最大值</param>
        /// <param name="steps">刻度数</param>
        public void AddYRange(float rangestart, float rangeend, float steps = 10.0f)
        {
            // A step count below 1 falls back to 10 before any division happens in
            // CreateNiceRange.
            if (steps < 1)
            {
                steps = 10;
            }
            // Only the rounded step from CreateNiceRange is kept, because Min and Max are
            // overwritten with the exact inputs; 0 to 37 with 10 steps ends as 0 to 37 with step
            // 4.
            AxisRange item = AxisRange.CreateNiceRange(rangestart, rangeend, steps, true);
            item.Min = rangestart;
            item.Max = rangeend;
            // The label is copied from the XAxis Unit as it stands at the time of this call.
            item.Label = this.PlotArea.XAxis.Unit;
            this.PlotArea.XAxis.SetData(item);
        }

        /// <summary>
        /// 设置Y轴坐标
        /// </summary>
        /// <param name="rangestart">最小值</param>
        /// <param name="rangeend">最大值</param>
        /// <param name="steps">刻度数</param>
        public void AddXRange(float rangestart, float rangeend, float steps = 10.0f)
        {
            // Mirror of AddYRange, except that it sets the YAxis and copies the YAxis Unit.
            if (steps < 1)
            {
                steps = 10;
            }
            AxisRange item = AxisRange.CreateNiceRange(rangestart, rangeend, steps, true);
            item.Min = rangestart;
            item.Max = rangeend;
            item.Label = this.PlotArea.YAxis.Unit;
            this.PlotArea.YAxis.SetData(item);
        }

        /// <summary>
        /// 设置X轴名称
        /// </summary>
        /// <param name="name"></param>
        public void AddYLabel(string name)
        {
            this.PlotArea.XAxis.Unit = name;
        }

        /// <summary>
        /// 设置Y轴名称
        /// </summary>
        /// <param name="name"></param>
        public void AddXLabel(string name)
        {
            this.PlotArea.YAxis.Unit = name;
        }

        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="name"></param>
        public void SetTitle(string name)
        {
            this.PlotArea.Caption = name;
        }

        /// <summary>
        /// 自动Y轴
        /// </summary>
        /// <param name="scaley">倍数</param>
        /// <param name="zoomscale"></param>
        /// <param name="steps"></param>
        public void FitVertical(float scaley = 1f, float zoomscale = float.MaxValue, float steps = 10f)
        {
            SKRect realRange = PlotArea.ItemBounds();
            float num = realRange.Top;
            float num2 = realRange.Bottom;
            // A scale that is non-positive or exactly 1 leaves the bounds unchanged; otherwise
            // both ends move outward by half the extra span, so 0 to 10 with scaley 1.2 becomes -1
            // to 11.
            if (scaley > 0f && scaley != 1f)
            {
                float a = num2 - num;
                float num3 = (scaley * a - a) / 2f;
                num -= num3;
                num2 += num3;
            }
            // The vertical bounds go to AddXRange, which sets the YAxis.
            AddXRange(num, num2, steps);
        }

        /// <summary>
        /// 自动X轴
        /// </summary>
        /// <param name="scalex">倍数</param>
        /// <param name="zoomscale"></param>
        /// <param name="steps"></param>
        public void FitHorizontal(float scalex = 1f, float zoomscale = float.MaxValue, float steps = 10f)
        {
            SKRect realRange = PlotArea.ItemBounds();
            float left = realRange.Left;
            float right = realRange.Right;
            if (scalex > 0f && scalex != 1f)
            {
                float num = right - left;
                float num2 = (scalex * num - num) / 2f;
                left -= num2;
                right += num2;
            }
            // The horizontal bounds go to AddYRange, which sets the XAxis.
            AddYRange(left, right, steps);
        }

        /// <summary>
        /// 添加表达式
        /// </summary>
        /// <param name="mathjs">表达式</param>
        public void ApplyRangeSpec(string mathjs)
        {
            // Commands are separated by semicolons, and each piece is trimmed and skipped if
            // empty.
            string[] array = mathjs.Split(';');
            float num = float.MaxValue;
            float num2 = float.MinValue;
            string axisYName = StringTable.GetString11();
            string axisXName = StringTable.GetString11();
            string graphTitle = StringTable.GetString11();
            Regex regex = new Regex(StringTable.odz(), RegexOptions.IgnoreCase);
            Regex regex2 = new Regex(StringTable.oea(), RegexOptions.IgnoreCase);
            Regex regex3 = new Regex(StringTable.oeb(), RegexOptions.IgnoreCase);
            foreach (string text in array)
            {
                string text2 = text.Trim();
                if (!string.IsNullOrEmpty(text2))
                {
                    // The range pattern is tried first, then the label pattern; anything matching
                    // neither is treated as an expression.
                    Match match = regex2.Match(text2);
                    //若为设置范围的命令
                    if (match.Success)
                    {
                        // Several range commands merge into one span, from the smallest start to
                        // the largest end.
                        num = Math.Min(num, Convert.ToSingle(match.Groups[1].Value));
                        num2 = Math.Max(num2, Convert.ToSingle(match.Groups[2].Value));
                    }
                    else
                    {
                        Match match2 = regex3.Match(text2);
                        //若为设置标题的命令
                        if (match2.Success)
                        {
                            string value = match2.Groups[1].Value;
                            string value2 = match2.Groups[2].Value;
                            // The label key is compared without regard to case against three
                            // StringTable names, and a key matching none of them is dropped.
                            if (value.Equals(StringTable.GetString142(), StringComparison.OrdinalIgnoreCase))
                            {
                                axisYName = value2;
                            }
                            else if (value.Equals(StringTable.GetString145(), StringComparison.OrdinalIgnoreCase))
                            {
                                axisXName = value2;
                            }
                            else if (value.Equals(StringTable.GetString139(), StringComparison.OrdinalIgnoreCase))
                            {
                                graphTitle = value2;
                            }
                        }
                        else
                        {
                            text2 = regex.Replace(text2, StringTable.oec());
                            AddExpression(text2);
                        }
                    }
                }
            }
            // The range is applied only if some range command set num below its float.MaxValue
            // sentinel, and it is applied before the labels are set.
            if (num < float.MaxValue)
            {
                AddYRange(num, num2, 10f);
            }
            // Each label or title is applied only if it is not null or empty.
            if (!string.IsNullOrEmpty(axisYName))
            {
                AddYLabel(axisYName);
            }
            if (!string.IsNullOrEmpty(axisXName))
            {
                AddXLabel(axisXName);
            }
            if (!string.IsNullOrEmpty(graphTitle))
            {
                SetTitle(graphTitle);
            }
        }

        /// <summary>
        /// 添加表达式对象
        /// </summary>
        /// <param name="v"></param>
        public void AddSeries(Equation v)
        {
            // Count is read before Add, so index equals the new equation's position in Series and
            // selects its palette color.
            int count = this.equations.Count;
            this.equations.Add(v);
            App.Views.Expression2 mathEquation = null;
            v.NormalizeToZero();
            // Cases are checked in order and only the first match adds a plot item; an equation
            // matching none of them stays in Series with nothing drawn.
            if (v.IsSingleExpression() && v.IsVariableDefined())
            {
                mathEquation = v.Left;
                AddMathEquation(mathEquation, count, v.GetEquality());
                return;
            }
            if (v.IsTrivialEquation())
            {
                // In the trivial case, the side opposite the StringTable.nxp variable is plotted
                // through the label overload, which may draw a constant marker.
                mathEquation = v.GetOtherSide(StringTable.nxp());
                AddMathEquation(StringTable.nxp(), mathEquation, count);
                return;
            }
            if (v.IsVariableDefined())
            {
                mathEquation = v.GetOtherSide(StringTable.nxq());
                AddMathEquation(mathEquation, count, v.GetEquality());
                return;
            }
            // An equation with both variables is drawn as an implicit function of two variables.
            if (v.HasBothVariables())
            {
                AddMathEquation(v, count);
            }
        }

        /// <summary>
        /// 添加数学表达式
        /// </summary>
        /// <param name="mathjs">表达式</param>
        public void AddExpression(string mathjs)
        {
            // The expression text is rewritten by a regex before parsing and is then split into
            // the two sides of an Equation.
            mathjs = Regex.Replace(mathjs, StringTable.oed(), StringTable.obz(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            Expression2 mathParser = new Expression2(mathjs);
            Equation v = mathParser.SplitOperands();
            AddSeries(v);
        }

        /// <summary>
        /// 添加数学表达式
        /// </summary>
        /// <param name="label">标签</param>
        /// <param name="equation">表达式</param>
        /// <param name="index">下标</param>
        private void AddMathEquation(string label, App.Views.Expression2 equation, int index)
        {
            // flag stays true, meaning the equation is a constant, when it has no variables, or
            // when the label variable is absent and every variable has a value in variables.
            List<string> list = equation.GetVariableNames();
            bool flag = true;
            if (list.Count > 0)
            {
                if (list.Contains(label))
                {
                    flag = false;
                }
                else
                {
                    foreach (string item in list)
                    {
                        if (!this.variables.ContainsKey(item))
                        {
                            flag = false;
                            break;
                        }
                    }
                }
            }
            if (flag)
            {
                // A constant is evaluated once, with the current variables, into a
                // ShadedMarkerSeries at that value.
                ShadedMarkerSeries line = new ShadedMarkerSeries((float)equation.Evaluate(this.variables));
                line.StrokeColor = PaletteColors.GetPaletteColor(index);
                line.StrokeWidth = this.lineWidth;
                line.ShowPoints = false;
                this.PlotArea.Items.Add(line);
                line.Label = label + StringTable.GetString162() + equation.ToString();
            }
            else
            {
                // The non-constant branch adds a FunctionSeries with only its color and label set
                // and no Function assigned.
                FunctionSeries func = new FunctionSeries();
                func.StrokeColor = PaletteColors.GetPaletteColor(index);
                this.PlotArea.Items.Add(func);
                func.Label = label + StringTable.GetString162() + equation.ToString();
            }
        }

        private void AddMathEquation(App.Views.Expression2 equation, int index, MathEquality op)
        {
            //安全性
            string testvar = StringTable.GetString11();
            List<string> list = equation.GetVariableNames();
            bool safetyflag = true;
            // With one variable it is the plotted one; with several, the StringTable.nxp variable
            // must be present and all others known; with none, testvar keeps its initial
            // StringTable value.
            if (list.Count == 1)
            {
                testvar = list[0];
            }
            else if (list.Count > 1)
            {
                testvar = StringTable.nxp();
                if (!list.Contains(testvar))
                {
                    safetyflag = false;
                }
                else
                {
                    foreach (string s in list)
                    {
                        if (!s.Equals(testvar) && !this.variables.ContainsKey(s))
                        {
                            safetyflag = false;
                            break;
                        }
                    }
                }
            }
            // Even when the variables pass, the series gets a Function only if every term of the
            // equation is reduced.
            safetyflag = safetyflag && equation.AllTermsReduced();
            //添加到图表
            FunctionSeries func = new FunctionSeries();
            if (safetyflag)
            {
                // The closure evaluates against this copy, so variables changed after this call do
                // not affect the plot; each call overwrites testvar in the copy with the sampled
                // x.
                var basicdic = new Dictionary<string, double>(this.variables);
                float Mathfun(float x)
                {
                    basicdic[testvar] = x;
                    //将处理后的公式计算并返回
                    return (float)equation.Evaluate(basicdic);
                }

                func.Function = Mathfun;
            }
            func.StrokeColor = PaletteColors.GetPaletteColor(index);
            func.StrokeWidth = this.lineWidth;
            func.ShowPoints = false;
            // Strict inequalities are dashed, while Equal and the non-strict forms stay solid.
            if (op == MathEquality.GreaterThan || op == MathEquality.LessThan)
            {
                func.DashPattern = new float[] { this.dashLength, this.dashLength };
            }
            // Greater-than inequalities shade one side and less-than the other; Equal gets no
            // shading.
            if (op == MathEquality.GreaterThan || op == MathEquality.GreaterThanOrEqual)
            {
                func.ShadeDirection = GraphShadeDirection.GreaterThan;
            }
            else if (op == MathEquality.LessThan || op == MathEquality.LessThanOrEqual)
            {
                func.ShadeDirection = GraphShadeDirection.LessThan;
            }
            this.PlotArea.Items.Add(func);
            func.Label = StringTable.oee() + equation.ToString();
        }

        /// <summary>
        /// 添加参数方程
        /// </summary>
        /// <param name="v"></param>
        /// <param name="index"></param>
        private void AddMathEquation(Equation v, int index)
        {
            //安全性
            string xvar = StringTable.nxp();
            string yvar = StringTable.nxq();
            List<string> vars = v.GetVariables();
            //目前至多放心判定参数方程为2变量下查看是否合法
            bool safetyflag = true;
            // Both StringTable.nxp and StringTable.nxq must be present, and any other variable
            // must have a value in variables.
            if (!vars.Contains(xvar) || !vars.Contains(yvar))
            {
                safetyflag = false;
            }
            foreach (string s in vars)
            {
                if (!s.Equals(xvar) && !s.Equals(yvar) && !this.variables.ContainsKey(s))
                {
                    safetyflag = false;
                }
            }
            // Both sides must have all terms reduced before a Function is attached.
            safetyflag = safetyflag && v.Left.AllTermsReduced() && v.Right.AllTermsReduced();
            //添加到图表
            FunctionSeries2 func = new FunctionSeries2();
            if (safetyflag)
            {
                var basicdic = new Dictionary<string, double>(this.variables);
                float Mathfun(float x, float y)
                {
                    basicdic[xvar] = x;
                    basicdic[yvar] = y;
                    //将处理后的公式计算并返回
                    return (float)(v.Left.Evaluate(basicdic) - v.Right.Evaluate(basicdic));
                }

                func.Function = Mathfun;
            }
            func.StrokeColor = PaletteColors.GetPaletteColor(index);
            func.StrokeWidth = this.lineWidth;
            func.ShowPoints = false;
            // The dash and shading rules are the same as in the one-variable overload, taken from
            // the equation's own relation.
            MathEquality op = v.GetEquality();
            if (op.Equals(MathEquality.GreaterThan) || op.Equals(MathEquality.LessThan))
            {
                func.DashPattern = new float[] { this.dashLength, this.dashLength };
            }
            if (op.Equals(MathEquality.GreaterThan) || op.Equals(MathEquality.GreaterThanOrEqual))
            {
                func.ShadeDirection = GraphShadeDirection.GreaterThan;
            }
            else if (op.Equals(MathEquality.LessThan) || op.Equals(MathEquality.LessThanOrEqual))
            {
                func.ShadeDirection = GraphShadeDirection.LessThan;
            }
            this.PlotArea.Items.Add(func);
            func.Label = v.ToString();
        }

        public PointSeries PlotValues(List<double> values)
        {
            List<double> list = new List<double>();
            for (int i = 0; i < values.Count; i++)
            {
                // X positions are 1 to n in list order, so values [5, 7] are plotted at (1, 5) and
                // (2, 7).
                list.Add((double)(i + 1));
            }
            return PlotPoints(list, values);
        }

        /// <summary>
        /// 添加一系列值，并自动调节坐标范围
        /// </summary>
        /// <param name="indexs">下标值</param>
        /// <param name="values">变量值</param>
        /// <returns></returns>
        public PointSeries PlotPoints(List<double> indexs, List<double> values)
        {
            PointSeries series = new PointSeries();
            // The loop runs over indexs, so values needs at least as many elements; with empty
            // lists the Min calls below throw InvalidOperationException.
            int num = indexs.Count;
            for (int i = 0; i < num; i++)
            {
                series.Add5((float)indexs[i], (float)values[i]);
            }
            this.panel.Items.Add(series);
            // The index span goes to the XAxis through AddYRange with 10 steps, and the value span
            // goes to the YAxis through AddXRange with 6 steps.
            AddYRange((float)indexs.Min(), (float)indexs.Max(), 10f);
            AddXRange((float)values.Min(), (float)values.Max(), 6f);
            return series;
        }

        /// <summary>
        /// 转换为图像
        /// </summary>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public SKBitmap RenderBitmap(int width, int height)
        {
            // Bounds are fitted to the requested pixel size with a 0.8 factor before the bitmap is
            // drawn at scale 1.
            SKRect bounds = this.panel.FitContent((float)width, (float)height, 0.8f);
            return this.panel.RenderBitmap(bounds, width, height, 1f);
        }
    }
}
