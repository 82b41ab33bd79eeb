/*
 * Draws the zero set of a two-variable function, the points where Function(x, y) equals 0, as an
 * implicit curve. Draw picks depth limits from the viewport's pixel area. Subdivide then splits
 * the axis rectangle into a quadtree and refines only cells whose corner values change sign.
 * EmitCellSegments turns each finished cell into zero, one or two screen-space segments by
 * marching squares, and these are stroked one by one; when shading is on, DrawShading snaps and
 * chains them into polylines to fill one side. GetBounds9 runs a similar refinement through
 * FindBounds or FindBoundsAlternating to box the curve, and Subdivide reads the depth fields ehk
 * and ehl that Draw writes, so Draw must set them first.
 */
using static System.Math;
using System;
using System.Collections.Generic;
using System.Linq;
using Charting;
using SkiaSharp;
using static Alerts.SvgUtilities;
using Welnora.Graph;

namespace App.Views
{
    partial class FunctionSeries2 : SeriesRenderer
    {
        /// <summary>
        /// The function whose zero set is drawn; Draw returns without drawing anything while it is
        /// null.
        /// </summary>
        Func<float, float, float> ehh;
        /// <summary>
        /// ehi and ehj back MinDepth and MaxDepth; ehk is the depth down to which every cell is
        /// split and ehl the deepest refinement depth, both recomputed by Draw on each call and
        /// read by Subdivide.
        /// </summary>
        int ehi, ehj, ehk, ehl;
        public Func<float, float, float> Function
        {
            get { return ehh; }
            set { ehh = value; }
        }
        /// <summary>
        /// Cap on the uniform split depth: Draw uses the smaller of this and two thirds of its
        /// computed maximum depth.
        /// </summary>
        public int MinDepth
        {
            get { return ehi; }
            set { ehi = value; }
        }
        /// <summary>
        /// Cap on refinement depth; Draw never lets ehl exceed it.
        /// </summary>
        public int MaxDepth
        {
            get { return ehj; }
            set { ehj = value; }
        }

        /// <summary>
        /// Both constructors start with MinDepth 6 and MaxDepth 8 and set the working depths to the
        /// same values, which Draw overwrites before they are used.
        /// </summary>
        public FunctionSeries2()
        {
            ehi = 6;
            ehj = 8;
            ehk = 6;
            ehl = 8;
        }
        public FunctionSeries2(Func<float, float, float> a)
        {
            ehi = 6;
            ehj = 8;
            ehk = 6;
            ehl = 8;
            this.Function = a;
        }

        /// <summary>
        /// Returns a fresh empty list; this series builds its segments inside Draw instead.
        /// </summary>
        protected override List<List<SKPoint>> BuildSegments(AxisRange a)
        {
            return new List<List<SKPoint>>();
        }

        /// <summary>
        /// Searches a box with x from a.Min to a.Max and y from -p to p for cells where the
        /// function changes sign, and returns the rectangle around them in graph units. Example:
        /// range -3..4 gives p = 5 * 4 = 20, so y spans -20..20, and since 20 is not above 100 the
        /// two alternating passes run.
        /// </summary>
        public override SKRect GetBounds9(AxisRange a)
        {
            // Kept as left, top, right, bottom, where top is the smallest y; the values start
            // inverted so the first recorded cell replaces all four.
            float[] i = new float[] { float.MaxValue, float.MaxValue, float.MinValue, float.MinValue };

            float g = a.Min;
            float m = a.Max;

            float p = 5 * Max(Abs(a.Max), Abs(a.Min));
            float u = -p;

            // Large ranges use FindBounds, which splits uniformly to depth 4 (256 cells) and
            // refines crossings to depth 7; smaller ranges use the alternating search with depths
            // 6 and 8.
            if (p > 100)
            {
                this.FindBounds(g, u, m - g, p - u, 0, 4, 7, i);
            }
            else
            {
                // The true pass follows the top-left and bottom-right quadrants at each level and
                // the false pass the other two, both widening the same array.
                this.FindBoundsAlternating(g, u, m - g, p - u, true, 0, 6, 8, i);
                this.FindBoundsAlternating(g, u, m - g, p - u, false, 0, 6, 8, i);
            }

            // handles cases where there are not enough points inside the screen
            if (i[1] > 5.6713724e+37f || i[1] == i[3])
            {
                // The fallback keeps the x range and spans -10..10 in y, so range 0..5 gives (0,
                // -10, 5, 10).
                i = new float[] { g, -10, m, 10 };
            }
            return new SKRect(i[0], i[1], i[2], i[3]);
        }
        /// <summary>
        /// True unless the value is infinite or NaN.
        /// </summary>
        static bool IsFinite(float a)
        {
            return !(float.IsInfinity(a) || float.IsNaN(a));
        }

        protected override void Draw(SKCanvas a, DiagramViewport e, GridAxis g, AxisRenderer m)
        {
            if (this.Function == null) return;

            var l = GetPaint();

            // Maximum depth is log base 4 of the viewport's pixel area, rounded and at least 5:
            // for 800 x 600, log4(480000) is about 9.44, giving 9, then MaxDepth 8 caps it. The
            // uniform depth becomes min(8 * 2 / 3, 6) = 5 with integer division, so 4^5 = 1024
            // cells are sampled before sign-driven refinement.
            ehl = Max(5, Convert.ToInt32(Round(Log(e.Bounds.Width * e.Bounds.Height) / Log(4))));
            ehl = Min(MaxDepth, ehl);
            ehk = Min(ehl * 2 / 3, MinDepth);

            // The x range comes from the grid axis data and the y range from the axis renderer
            // data; Subdivide starts at their minimum corner.
            var v = g.GetData();
            var w = m.GetData();

            float x = v.Min;
            float y = v.Max;
            float z = w.Min;
            float o = w.Max;

            var p = new List<SKPoint[]>();
            this.Subdivide(x, z, y - x, o - z, 0, p, e);

            var  path = new SKPath();

            // Each segment is its own MoveTo/LineTo pair, so the stroke joins nothing; chaining
            // happens only in DrawShading.
            foreach (var i in p)
            {
                path.MoveTo(i[0]);
                path.LineTo(i[1]);
            }

            // Shading runs before the stroke so the curve sits on top of the fill; it snaps and
            // reorders p in place, after the stroke path was already built from the unsnapped
            // points.
            if (!ShadeDirection.Equals(GraphShadeDirection.None))
            {
                this.DrawShading(a, p, e);
            }

            a.DrawPath(path, l);
        }

        /// <summary>
        /// Fills one side of the curve in the viewport with the stroke color at FillAlpha. Which
        /// side is filled depends on ShadeDirection together with xform.IsActive: one pairing fills
        /// toward the viewport bottom, the other toward the top.
        /// </summary>
        void DrawShading(SKCanvas o, List<SKPoint[]> isoLines, DiagramViewport xform)
        {
            var paths = ConnectSegments(isoLines);

            var path = new SKPath();
            // Set when any polyline closes; it then switches both branches from extending to the
            // viewport edge to filling by loops.
            bool closed = false;
            foreach (var p in paths)
            {
                // Single-point chains cannot form a contour and are skipped.
                if (p.Count > 1)
                {
                    path.MoveTo(p[0]);
                    for (int i = 1; i < p.Count; i++)
                    {
                        path.LineTo(p[i]);
                    }
                    // close the path if the distance between the first and last point is less than 6 pixels
                    if (SKPoint.Distance(p[0], p.Last()) < 6)
                    {
                        path.Close();
                        closed = true;
                    }
                }
            }
            var a = strokeColor.WithAlpha((byte)FillAlpha);
            var paint = new SKPaint()
            {
                Color = a,
                Style = SKPaintStyle.Fill,
                IsAntialias = true
            };

            var b = xform.Bounds;

            var gsd = ShadeDirection;
            if (gsd.Equals(GraphShadeDirection.LessThan) && xform.IsActive ||
                gsd.Equals(GraphShadeDirection.GreaterThan) && !xform.IsActive)
            {
                // Closed loops fill their inside by the winding rule; otherwise the current, last
                // contour is extended to the bottom-right and bottom-left corners and closed back
                // to its own start, filling the area below it.
                if (closed)
                {
                    path.FillType = SKPathFillType.Winding;
                }
                else
                {
                    path.LineTo(b.Right, b.Bottom);
                    path.LineTo(b.Left, b.Bottom);
                    path.Close();
                }
                o.DrawPath(path, paint);
            }
            else if (gsd.Equals(GraphShadeDirection.GreaterThan) && xform.IsActive ||
                    (gsd.Equals(GraphShadeDirection.LessThan) && !xform.IsActive))
            {
                // Adding the viewport rectangle and filling even-odd paints everything outside the
                // loops; an open path is instead closed through the top corners.
                if (closed)
                {
                    var path2 = new SKPath();
                    path2.AddRect(xform.Bounds);
                    path2.AddPath(path);
                    path2.FillType = SKPathFillType.EvenOdd;
                    o.DrawPath(path2, paint);
                }
                else
                {
                    path.LineTo(b.Right, b.Top);
                    path.LineTo(b.Left, b.Top);
                    path.Close();
                    o.DrawPath(path, paint);
                }
            }
        }

        /// <summary>
        /// Splits a rectangle at its center into four quarters ordered top-left, top-right,
        /// bottom-left, bottom-right in SKRect terms, the order Subdivide visits.
        /// </summary>
        protected SKRect[] SplitQuadrants(SKRect a)
        {
            var k = a.Left;
            var l = a.Top;
            var r = a.Right;
            var b = a.Bottom;
            var m = a.MidX;
            var y = a.MidY;
            return new[]{
                new SKRect(k,l,m,y),
                new SKRect(m,l,r,y),
                new SKRect(k,y,m,b),
                new SKRect(m,y,r,b)
            };
        }

        /// <summary>
        /// True when some but not all four corners of the cell at (a, e) with size g by m are
        /// negative, using the same mask as CornerValues; masks 0 and 15 give false.
        /// </summary>
        protected bool CellCrossesZero(float a, float e, float g, float m)
        {
            var h = a + g; // right
            var i = e + m; // bottom

            var tl = this.Function(a, e);
            var tr = this.Function(h, e);
            var br = this.Function(h, i);
            var tb = this.Function(a, i);
            var gh = 0;
            if (tl < 0) gh |= 1;
            if (tr < 0) gh |= 2;
            if (br < 0) gh |= 4;
            if (tb < 0) gh |= 8;

            return gh > 0 && gh < 15;
        }

        /// <summary>
        /// Evaluates the four corners and returns them with a sign mask as a fifth element: bit 1
        /// for (a, e), 2 for (a+g, e), 4 for (a+g, e+m), 8 for (a, e+m), each set when the value is
        /// below zero. A NaN fails the test and counts as non-negative; the mask 0..15 is exact as
        /// a float and callers cast it back to int.
        /// </summary>
        protected float[] CornerValues(float a, float e, float g, float m)
        {
            var h = a + g; // right
            var i = e + m; // bottom

            var tl = this.Function(a, e);
            var tr = this.Function(h, e);
            var br = this.Function(h, i);
            var tb = this.Function(a, i);
            var gh = 0;
            if (tl < 0) gh |= 1;
            if (tr < 0) gh |= 2;
            if (br < 0) gh |= 4;
            if (tb < 0) gh |= 8;
            return new float[] { tl, tr, br, tb, gh };
        }

        /// <summary>
        /// Recursive quadtree in graph units that adds segments to k. While depth is below ehk
        /// every cell is split into four halves; after that a cell is split only while its corners
        /// disagree in sign and depth is under ehl. Every other cell goes to EmitCellSegments,
        /// which adds nothing for masks 0 and 15, so cells with all corners on one side are not
        /// examined further.
        /// </summary>
        protected void Subdivide(float x, float y, float w, float h, int depth,
            List<SKPoint[]> k, DiagramViewport xform)
        {
            if (depth < ehk)
            {
                w /= 2;
                h /= 2;
                this.Subdivide(x, y, w, h, depth + 1, k, xform);
                this.Subdivide(x + w, y, w, h, depth + 1, k, xform);
                this.Subdivide(x, y + h, w, h, depth + 1, k, xform);
                this.Subdivide(x + w, y + h, w, h, depth + 1, k, xform);
                return;
            }

            var n = CornerValues(x, y, w, h);
            var n1 = (int)n[4];

            // The emit test below is the exact complement of this one, so each cell is either
            // split or emitted, never both.
            if ((n1 != 0 && n1 != 15) && !(depth >= ehl))
            {
                w /= 2;
                h /= 2;
                this.Subdivide(x, y, w, h, depth + 1, k, xform);
                this.Subdivide(x + w, y, w, h, depth + 1, k, xform);
                this.Subdivide(x, y + h, w, h, depth + 1, k, xform);
                this.Subdivide(x + w, y + h, w, h, depth + 1, k, xform);
            }

            if ((n1 == 0 || n1 == 15) || depth >= ehl)
            {
                this.EmitCellSegments(x, y, w, h, n, k, xform);
            }
        }

        /// <summary>
        /// Same descent as Subdivide with explicit depths: a full split until min, then only
        /// sign-changing cells are split until max. Each sign-changing cell at max widens outBounds
        /// to include it, and the array passed in is both updated and returned.
        /// </summary>
        protected float[] FindBounds(float x, float y, float w, float h, int depth,
            int min, int max, float[] outBounds)
        {
            if (depth < min)
            {
                w /= 2;
                h /= 2;
                this.FindBounds(x, y, w, h, depth + 1, min, max, outBounds);
                this.FindBounds(x + w, y, w, h, depth + 1, min, max, outBounds);
                this.FindBounds(x, y + h, w, h, depth + 1, min, max, outBounds);
                this.FindBounds(x + w, y + h, w, h, depth + 1, min, max, outBounds);
                return outBounds;
            }

            var n = CornerValues(x, y, w, h);
            var n1 = (int)n[4];

            if (n1 != 0 && n1 != 15)
            {
                if (depth >= max)
                {
                    var l = Min(x, outBounds[0]);
                    var t = Min(y, outBounds[1]);
                    var r = Max(x + w, outBounds[2]);
                    var b = Max(y + h, outBounds[3]);
                    outBounds[0] = l;
                    outBounds[1] = t;
                    outBounds[2] = r;
                    outBounds[3] = b;
                }
                else
                {
                    w /= 2;
                    h /= 2;
                    this.FindBounds(x, y, w, h, depth + 1, min, max, outBounds);
                    this.FindBounds(x + w, y, w, h, depth + 1, min, max, outBounds);
                    this.FindBounds(x, y + h, w, h, depth + 1, min, max, outBounds);
                    this.FindBounds(x + w, y + h, w, h, depth + 1,  min,  max, outBounds);
                }
            }
            return outBounds;
        }

        /// <summary>
        /// Halves both sides like FindBounds but recurses into only two quadrants on one diagonal
        /// chosen by a: true takes top-left and bottom-right, false the other two. The uniform
        /// stage therefore reaches 2^min cells, 64 for min 6, rather than 4^min.
        /// </summary>
        protected float[] FindBoundsAlternating(float x, float y, float w, float h, bool a, int depth,
            int min, int max, float[] outBounds)
        {
            if (depth < min)
            {
                h /= 2;
                w /= 2;
                this.FindBoundsAlternating(x + (a ? 0 : w), y, w, h, a, depth + 1, min, max, outBounds);
                this.FindBoundsAlternating(x + (a ? w : 0), y + h, w, h, a, depth + 1, min, max, outBounds);
            }
            else
            {
                var n = (int)CornerValues(x, y, w, h)[4];

                if (n != 0 && n != 15)
                {
                    if (depth >= max)
                    {
                        var l = Min(x, outBounds[0]);
                        var t = Min(y, outBounds[1]);
                        var r = Max(x + w, outBounds[2]);
                        var b = Max(y + h, outBounds[3]);
                        outBounds[0] = l;
                        outBounds[1] = t;
                        outBounds[2] = r;
                        outBounds[3] = b;
                    }
                    else
                    {
                        h /= 2;
                        w /= 2;
                        this.FindBoundsAlternating(x + (a ? 0 : w), y, w, h, a, depth + 1, min, max, outBounds);
                        this.FindBoundsAlternating(x + (a ? w : 0), y + h, w, h, a, depth + 1, min, max, outBounds);
                    }
                }
            }
            return outBounds;
        }


        /// <summary>
        /// Marching squares on one cell using the corner values and mask from CornerValues. A mask
        /// and its complement (1 and 14, 2 and 13, and so on) share one segment, because swapping
        /// every sign leaves the crossing points unchanged. Masks 5 and 10 have diagonal corners
        /// negative and add two segments with a fixed pairing, and all endpoints are mapped to
        /// screen space before they are stored.
        /// </summary>
        protected void EmitCellSegments(float x, float y, float w, float h, float[] l,
            List<SKPoint[]> k, DiagramViewport xform)
        {
            float r = x + w;
            float b = y + h;

            float tl = l[0], tr = l[1], br = l[2], tb = l[3];
            int i = (int)l[4];
            // xLeft and xRight are the crossing x on the y and b edges; yTop and yBottom are the
            // crossing y on the x and r edges.
            float xLeft = this.Interpolate(x, r, tl, tr);
            float xRight = this.Interpolate(x, r, tb, br);

            float yTop = this.Interpolate(y, b, tl, tb);
            float yBottom = this.Interpolate(y, b, tr, br);

            switch (i)
            {
                case 0:
                case 15:
                    break;

                // Only the (x, y) corner is negative, so the segment cuts that corner from the x
                // edge to the y edge.
                case 1:
                case 14:
                    k.Add(new[] { this.ToScreen(xform, x, yTop), this.ToScreen(xform, xLeft, y) });
                    break;

                case 2:
                case 13:
                    k.Add(new[] { this.ToScreen(xform, xLeft, y), this.ToScreen(xform, r, yBottom) });
                    break;

                case 3:
                case 12:
                    k.Add(new[] { this.ToScreen(xform, r, yBottom), this.ToScreen(xform, x, yTop) });
                    break;

                case 4:
                case 11:
                    k.Add(new[] { this.ToScreen(xform, r, yBottom), this.ToScreen(xform, xRight, b) });
                    break;

                case 5:
                    // With (x, y) and (r, b) negative, the b-edge crossing joins the x-edge
                    // crossing and the y-edge crossing joins the r-edge crossing.
                    this.AddTwoSegments(k, xform, xRight, b, x, yTop, xLeft, y, r, yBottom);
                    break;

                case 6:
                case 9:
                    k.Add(new[] { this.ToScreen(xform, xRight, b), this.ToScreen(xform, xLeft, y) });
                    break;

                case 7:
                case 8:
                    k.Add(new[] { this.ToScreen(xform, xRight, b), this.ToScreen(xform, x, yTop) });
                    break;

                case 10:
                    this.AddTwoSegments(k, xform, x, yTop, xLeft, y, r, yBottom, xRight, b);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Linear zero crossing between position a with value g and position e with value m, which
        /// rearranges to (a*m - e*g) / (m - g). Example: a 0, e 2, g -1, m 3 gives 2 - 3 * 2 / 4 =
        /// 0.5. A zero, NaN or infinite difference returns the midpoint instead.
        /// </summary>
        protected float Interpolate(float a, float e, float g, float m)
        {
            var d = m - g;
            if (float.IsInfinity(d) | float.IsNaN(d) || d == 0)
            {
                return (a + e) / 2;
            }
            else
                return e - m * (e - a) / d;
        }

        /// <summary>
        /// Adds two segments, (tr, bb) to (tl, lt) and (bl, lb) to (tl2, br), each point mapped to
        /// screen space.
        /// </summary>
        void AddTwoSegments(List<SKPoint[]> lines, DiagramViewport xform, float tr, float bb,
            float tl, float lt, float bl, float lb, float tl2, float br)
        {
            lines.Add(new[] { this.ToScreen(xform, tr, bb), this.ToScreen(xform, tl, lt) });
            lines.Add(new[] { this.ToScreen(xform, bl, lb), this.ToScreen(xform, tl2, br) });
        }

        /// <summary>
        /// Maps graph units to pixels: x is scaled and shifted from the origin, and y is subtracted
        /// so that larger values go up on screen. Example: origin (400, 300) and scale (50, 50)
        /// send (2, 1) to (500, 250).
        /// </summary>
        SKPoint ToScreen(DiagramViewport xform, float x, float y)
        {
            var xo = xform.Origin.X;
            var ex = xform.Scale.X;
            var yo = xform.Origin.Y;
            var ey = xform.Scale.Y;
            float xs = x * ex + xo;
            float ys = yo - y*ey;
            var xy = new SKPoint(xs, ys);
            return xy;
        }

        /// <summary>
        /// When showPoints is set, draws a hoverPaint disc of diameter pointSize + borderWidth at
        /// screen point (x, y), with a fillPaint disc of diameter pointSize on top. The marker is
        /// skipped unless its whole bounding square lies inside the viewport.
        /// </summary>
        protected void DrawPointMarker(float x, float y, SKCanvas ae, DiagramViewport bf)
        {
            if (showPoints)
            {
                var a = fillPaint;
                var b = hoverPaint;
                var z0 = x - (pointSize + borderWidth) / 2;
                var z1 = y - (pointSize + borderWidth) / 2;
                var z2 = new SKRect(z0, z1, pointSize + borderWidth + z0, pointSize + borderWidth + z1);
                if (bf.Bounds.Contains(z2))
                {
                    ae.DrawCircle(x, y, (pointSize + borderWidth) / 2, b);
                    ae.DrawCircle(x, y, pointSize / 2, a);
                }
            }
        }
        /// <summary>
        /// Chains segments into polylines by linking shared endpoints in an adjacency map, then
        /// walking it depth first from each unvisited point.
        /// </summary>
        static List<List<SKPoint>> ConnectSegments(List<SKPoint[]> lines)
        {
            // Each endpoint is snapped to an even integer pixel toward zero, so 13.7 becomes 12
            // and -3.2 becomes -2, letting ends computed separately by neighboring cells meet as
            // equal keys. The arrays in the caller's list are replaced, and the sort below
            // reorders that same list.
            for (int i = 0; i < lines.Count; i++)
            {
                SKPoint[] line = new SKPoint[lines[i].Length];
                for (int j = 0; j < lines[i].Length; j++)
                {
                    SKPoint p = lines[i][j];
                    line[j] = new SKPoint((int)(2 * (int)(p.X / 2)),
                        (int)(2 * (int)(p.Y / 2)));
                }
                lines[i] = line;
            }
            // 按照线段的第一个点的横坐标从小到大排序
            lines.Sort((a, b) =>
            {
                float x1 = a[0].X;
                float x2 = b[0].X;
                return x1.CompareTo(x2);
            });

            var res = new List<List<SKPoint>>();
            // Each segment adds both of its ends to each other's neighbor lists, so a point gets
            // one entry per segment touching it, repeats included.
            var graph = new Dictionary<SKPoint, List<SKPoint>>();
            foreach (var line in lines)
            {
                if (!graph.ContainsKey(line[0]))
                {
                    graph[line[0]] = new List<SKPoint>();
                }
                if (!graph.ContainsKey(line[1]))
                {
                    graph[line[1]] = new List<SKPoint>();
                }
                graph[line[0]].Add(line[1]);
                graph[line[1]].Add(line[0]);
            }

            var visited = new HashSet<SKPoint>();
            // Chain ends (points with one neighbour) are tried first, so an open chain is walked
            // from one end and its points come out in order along the line.
            foreach (var p in graph.Keys.OrderBy(k => graph[k].Count != 1))
            {
                if (!visited.Contains(p))
                {
                    var path = new List<SKPoint>();
                    dfs(p, graph, visited, path);
                    res.Add(path);
                }
            }
            return res;
        }

        /// <summary>
        /// Marks p and appends it, then recurses into each unvisited neighbor. Along a simple chain
        /// this lists the points in order; at a branch, one branch's points follow the end of
        /// another without a segment between them. Recursion depth grows with the length of the
        /// chain.
        /// </summary>
        static void dfs(SKPoint p, Dictionary<SKPoint, List<SKPoint>> graph,
            HashSet<SKPoint> visited, List<SKPoint> path)
        {
            visited.Add(p);
            path.Add(p);
            foreach (var q in graph[p])
            {
                if (!visited.Contains(q))
                {
                    dfs(q, graph, visited, path);
                }
            }
        }
    }
}
