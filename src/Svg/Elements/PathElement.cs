/*
 * Turns an SVG-style path data string into Skia geometry in two stages. ParseData normalizes the
 * numbers in Style.PathData, splits the text into command letters with their numbers, and stores
 * one segment per command instance in pathDataArr; the constructor runs it once. GetPath replays
 * those segments into a new SKPath. It tracks the current point, the start of the current subpath
 * and the last control point, so relative, smooth and closing commands resolve correctly, and it
 * turns arcs into Skia arcs through an endpoint-to-center calculation. GetPath also stores the
 * final current point, which GetCurrentPoint and GetTransformedPoint return, so those reflect the
 * most recent GetPath call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using System.Globalization;
using SkiaSharp;
using Alerts;
using Support;

namespace Svg.Elements
{
    class PathElement: SvgElement2
    {
        /// <summary>
        /// Parsed segments in source order. Each key is a command letter, and each value holds
        /// exactly that command's parameter count, or no values for a parameterless command.
        /// </summary>
        private List<KeyValuePair<String, float[]>> pathDataArr;

        /// <summary>
        /// Current point recorded by GetPath; it stays at (0,0) until GetPath has run.
        /// </summary>
        private SKPoint ptprenow;

        public PathElement(ElementRegistry _doc, XElement _element, SvgElement2 _parrent, int _index): base(_doc, _element, _parrent,  _index)
        {
            this.ElementName = StringTable.PathTagName();
            this.ParseData(null);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller that modifies it changes what
        /// GetPath draws.
        /// </summary>
        public List<KeyValuePair<String, float[]>> GetSegments()
        {
            return this.pathDataArr;
        }

        /// <summary>
        /// An optional _pathData is written through SetAttribute before parsing; with null or empty
        /// input the existing Style.PathData is parsed again. Style.PathData is first rewritten in
        /// place: every NumberPattern match is parsed with the invariant culture and re-emitted
        /// with NumberFormat, and a match that does not parse throws FormatException. The previous
        /// segment list is then discarded.
        /// </summary>
        public void ParseData(String _pathData = null)
        {
            if (!String.IsNullOrEmpty(_pathData))
            {
                this.SetAttribute(StringTable.PathDataAttribute(), _pathData);
            }
            //纠正参数值
            this.Style.PathData = Regex.Replace(this.Style.PathData, StringTable.NumberPattern(), new MatchEvaluator((m)=> { return Convert.ToSingle(m.Value, CultureInfo.InvariantCulture).ToString(StringTable.NumberFormat(), CultureInfo.InvariantCulture); }), RegexOptions.IgnoreCase);
            //提取命令和参数
            this.pathDataArr = new List<KeyValuePair<String, float[]>>();
            
            // Group 1 of each match is the command letter and group 2 is its raw parameter text;
            // matching ignores case.
            Regex rgx = new Regex(StringTable.PathCommandPattern(),RegexOptions.IgnoreCase);
            // Two StringTable substitutions are applied to a copy of the data before matching, so
            // Style.PathData keeps the normalized text.
            foreach (Match match in rgx.Matches(this.Style.PathData.Replace(StringTable.GetString8(), StringTable.GetString64()).Replace(StringTable.GetString185(), StringTable.NegativeNumberSeparator())))
            {
                
                String cmd = match.Groups[1].Value;
                String pntstr = match.Groups[2].Value.Trim();
                // A parameterless command yields one segment with an empty array and bypasses
                // ToPathPointObj.
                if (pntstr.Length == 0)
                {
                    this.pathDataArr.Add(new KeyValuePair<String, float[]>(cmd, new float[] { }));
                    continue;
                }
                List<float> ptls = new List<float>();
                // Any failure while splitting or converting is rethrown as a plain Exception
                // carrying InvalidPointListMessage.
                try
                {
                    ptls = this.ToPointArr(pntstr).Select((p)=> { return (float)Convert.ToSingle(p, CultureInfo.InvariantCulture); }).ToList();
                }catch(Exception e)
                {
                    throw new Exception(StringTable.InvalidPointListMessage());
                }
                
                // One command letter may expand into several segments when its numbers repeat.
                this.pathDataArr.AddRange(this.ToPathPointObj(cmd, ptls));
            }
        }

        /// <summary>
        /// Splits on commas and spaces and drops empty pieces. A token matching the GetString59
        /// pattern is cut at every '.': for a token a.b.c the output is a + S + b and then S + c,
        /// where S is GetString55, so one token can yield several numbers. A matching token without
        /// any '.' yields nothing.
        /// </summary>
        private String[] ToPointArr(String _pntstr)
        {
            String[] pntarr = _pntstr.Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries);
            List<String> pntlist = new List<String>();
            Regex rgx = new Regex(StringTable.GetString59());
            foreach (String str in pntarr)
            {
                if (str.Length == 0)
                {
                    continue;
                }
                if (rgx.IsMatch(str))
                {
                    String[] strarr = str.Split('.');
                    for(int i = 1; i < strarr.Length; i++)
                    {
                        if (i == 1)
                        {
                            pntlist.Add(strarr[0] + StringTable.GetString55() + strarr[1]);
                        }
                        else
                        {
                            pntlist.Add(StringTable.GetString55() + strarr[i]);
                        }
                    }
                }
                else
                {
                    pntlist.Add(str); 
                }

            }
            return pntlist.ToArray();
        }

        /// <summary>
        /// Returns the count of numbers one instance of a command consumes, ignoring case. Unknown
        /// letters return 0.
        /// </summary>
        private int tgetCmdParamCount(String _cmd)
        {
            switch (_cmd.ToLower())
            {
                case "m": return 2;
                case "z": return 0;
                case "l": return 2;
                case "h": return 1;
                case "v": return 1;
                case "q": return 4;
                case "c": return 6;
                case "s": return 4;
                case "t": return 2;
                case "a": return 7;
            }
            return 0;
        }

        /// <summary>
        /// Chops the number list into groups of the command's parameter count, and drops leftover
        /// numbers that do not fill a group: L with 1 2 3 yields one segment (1,2). A count of 0
        /// with numbers present makes plen / cmdlen throw DivideByZeroException.
        /// </summary>
        private List<KeyValuePair<String, float[]>> ToPathPointObj(String _cmd, List<float> ptls)
        {
            List<KeyValuePair<String, float[]>> list = new List<KeyValuePair<String, float[]>>();
            int cmdlen = this.tgetCmdParamCount(_cmd);
            int plen = ptls.Count;
            // True for upper-case, absolute commands; it chooses which replacement letter the
            // trailing pairs receive.
            Boolean needTransC = !char.IsLower(_cmd[0]);
            //当moveto出现在数据后段时，转为之后的参数的lineto
            if (_cmd.ToLower().Equals(StringTable.GetString60()) && plen > cmdlen)
            {
                // Example: M 1 2 3 4 5 6 gives M(1,2), followed by two 2-number segments (3,4) and
                // (5,6) under the replacement letter.
                list.Add(new KeyValuePair<string, float[]>(_cmd, ptls.GetRange(0, cmdlen).ToArray()));
                ptls = ptls.GetRange(cmdlen, plen - cmdlen);
                _cmd = needTransC? StringTable.GetString62() : StringTable.GetString61() ;
                plen = ptls.Count;
                cmdlen = 2;
            }

            for (int i = 0; i < plen / cmdlen; ++i)
            {
                float[] pnts = ptls.GetRange(i * cmdlen, cmdlen).ToArray();
                list.Add(new KeyValuePair<string, float[]>(_cmd, pnts));
            }
            return list;
        }

        public override SKPath GetPath()
        {
            // nextX/nextY hold the absolute current point, MoveToXpre/MoveToYpre hold the start of
            // the current subpath, and controlX2/controlY2 hold the last control point that S and
            // T reflect.
            SKPath path = new SKPath();
            float MoveToXpre = 0;
            float MoveToYpre = 0;
            float nextX = 0;
            float nextY = 0;
            float preX = 0;
            float preY = 0;
            float controlX1 = 0;
            float controlY1 = 0;
            float controlX2 = 0;
            float controlY2 = 0;
            // cmd holds the previous command, so a smooth curve can check what came before it.
            String cmd = StringTable.GetString11();
            foreach (KeyValuePair<String,float[]> pdata in this.pathDataArr)
            {
                String thisCmd = pdata.Key;
                // S reflects only a previous cubic control and T only a previous quadratic one.
                // Otherwise the stored control is reset to the current point, so the reflection
                // 2*next - control equals the current point itself.
                if ((thisCmd.ToUpper().Equals("S") && !(cmd.ToUpper().Equals("C") || cmd.ToUpper().Equals("S"))) || (thisCmd.ToUpper().Equals("T") && !(cmd.ToUpper().Equals("Q") || cmd.ToUpper().Equals("T"))))
                {
                    controlX2 = nextX; controlY2 = nextY;
                }
                cmd = thisCmd;
                float[] point = pdata.Value;
                // Set before each segment, so after the loop it still holds the start point of the
                // last segment until the check after the loop replaces it.
                this.ptprenow = new SKPoint(nextX, nextY);
                // Matching is case-sensitive; any other key adds nothing to the path but still
                // becomes cmd.
                switch (thisCmd)
                {
                    case "M":
                        MoveToXpre = point[0]; MoveToYpre = point[1];
                        nextX = MoveToXpre;
                        nextY = MoveToYpre;
                        path.MoveTo(point[0], point[1]);
                        break;
                    case "m":
                        MoveToXpre = point[0] + nextX; MoveToYpre = point[1] + nextY;
                        nextX = MoveToXpre;
                        nextY = MoveToYpre;
                        // Absolute, since after a close the path's last point is not the current point.
                        path.MoveTo(MoveToXpre, MoveToYpre);
                        break;
                    // Closing returns the current point to the subpath start, so a following
                    // relative command is measured from there.
                    case "Z":
                        nextX = MoveToXpre;
                        nextY = MoveToYpre;
                        path.Close();
                        break;
                    case "z":
                        nextX = MoveToXpre;
                        nextY = MoveToYpre;
                        path.Close();
                        break;
                    case "L":
                        preX = point[0]; preY = point[1];
                        nextX = preX;
                        nextY = preY;
                        path.LineTo(point[0], point[1]);
                        break;
                    case "l":
                        preX = point[0] + nextX; preY = point[1] + nextY;
                        nextX = preX;
                        nextY = preY;
                        path.RLineTo(point[0], point[1]);
                        break;
                    // Only x changes; the line uses the tracked current y.
                    case "H":
                        preX = point[0];
                        nextX = preX;
                        path.LineTo(point[0], nextY);
                        break;
                    case "h":
                        preX = point[0] + nextX;
                        nextX = preX;
                        path.RLineTo(point[0], 0);
                        break;
                    case "V":
                        preY = point[0];
                        nextY = preY;
                        path.LineTo(nextX, point[0]);
                        break;
                    case "v":
                        preY = point[0] + nextY;
                        nextY = preY;
                        path.RLineTo(0, point[0]);
                        break;
                    case "Q":
                        // Both control slots receive the single control point, so a following T
                        // reflects it.
                        controlX1 = point[0]; controlY1 = point[1]; controlX2 = controlX1; controlY2 = controlY1; preX = point[2]; preY = point[3];
                        nextX = preX;
                        nextY = preY;
                        path.QuadTo(point[0], point[1], point[2], point[3]);
                        break;
                    case "q":
                        controlX1 = point[0] + nextX; controlY1 = point[1] + nextY; controlX2 = controlX1; controlY2 = controlY1; preX = point[2] + nextX; preY = point[3] + nextY;
                        nextX = preX;
                        nextY = preY;
                        path.RQuadTo(point[0], point[1], point[2], point[3]);
                        break;
                    case "C":
                        controlX1 = point[0]; controlY1 = point[1]; controlX2 = point[2]; controlY2 = point[3]; preX = point[4]; preY = point[5];
                        nextX = preX;
                        nextY = preY;
                        path.CubicTo(point[0], point[1], point[2], point[3], point[4], point[5]);
                        break;
                    case "c":
                        controlX1 = point[0] + nextX; controlY1 = point[1] + nextY; controlX2 = point[2] + nextX; controlY2 = point[3] + nextY; preX = point[4] + nextX; preY = point[5] + nextY;
                        nextX = preX;
                        nextY = preY;
                        path.RCubicTo(point[0], point[1], point[2], point[3], point[4], point[5]);
                        break;
                    case "S":
                        // The first control is the previous second control mirrored through the
                        // current point: current point (10,10) and previous control (8,6) give
                        // (12,14).
                        controlX1 = 2 * nextX - controlX2; controlY1 = 2 * nextY - controlY2; controlX2 = point[0]; controlY2 = point[1]; preX = point[2]; preY = point[3];
                        nextX = preX;
                        nextY = preY;
                        path.CubicTo(controlX1, controlY1, point[0], point[1], point[2], point[3]);
                        break;
                    case "s":
                        // The controls are computed in absolute terms, and the first is turned
                        // back into an offset by subtracting nextX/nextY. For that reason the
                        // current point may only be updated after the call.
                        controlX1 = 2 * nextX - controlX2; controlY1 = 2 * nextY - controlY2; controlX2 = point[0] + nextX; controlY2 = point[1] + nextY; preX = point[2] + nextX; preY = point[3] + nextY;
                        path.RCubicTo(controlX1 - nextX, controlY1 - nextY, point[0], point[1], point[2], point[3]);
                        nextX = preX;
                        nextY = preY;
                        break;
                    case "T":
                        // The reflected control is stored in both slots, so a chain of T commands
                        // keeps reflecting the latest control.
                        controlX1 = (2 * nextX) - controlX2; controlY1 = (2 * nextY) - controlY2; controlX2 = controlX1; controlY2 = controlY1; preX = point[0]; preY = point[1];
                        nextX = preX;
                        nextY = preY;
                        path.QuadTo(controlX1, controlY1, point[0], point[1]);
                        break;
                    case "t":
                        controlX1 = (2 * nextX) - controlX2; controlY1 = (2 * nextY) - controlY2; controlX2 = controlX1; controlY2 = controlY1; preX = point[0] + nextX; preY = point[1] + nextY;
                        path.RQuadTo(controlX1 - nextX, controlY1 - nextY, point[0], point[1]);
                        nextX = preX;
                        nextY = preY;
                        break;
                    case "A":
                        // The flags stay floats and are compared with 0 and 1 in transArc; the arc
                        // is drawn between absolute endpoints.
                        float rx = point[0], ry = point[1], angle = point[2], flagbig = point[3], flagsweep = point[4];
                        preX = point[5]; preY = point[6];
                        this.toArc(path, nextX, nextY, preX, preY, rx, ry, angle, flagbig, flagsweep);
                        nextX = preX;
                        nextY = preY;
                        break;
                    case "a":
                        // Reuses the locals declared under A, since all switch sections share one
                        // scope.
                        rx = point[0]; ry = point[1]; angle = point[2]; flagbig = point[3]; flagsweep = point[4];
                        preX = point[5] + nextX; preY = point[6] + nextY;
                        this.toArc(path, nextX, nextY, preX, preY, rx, ry, angle, flagbig, flagsweep);
                        nextX = preX;
                        nextY = preY;
                        break;
                }
            }
            // After a trailing close, the stored point stays the point held before the close ran:
            // M0 0 L10 0 Z leaves (10,0).
            if (!cmd.Equals(StringTable.ClosePathCommand(), StringComparison.OrdinalIgnoreCase)){
                this.ptprenow = new SKPoint(nextX, nextY);
            }
            // Without a fill rule, the path keeps Skia's default fill type.
            if (this.Style.HasFillRule())
            {
                path.FillType = this.Style.GetFillType();
            }
            
            return path;
        }

        /// <summary>
        /// ArcTo with forceMoveTo false joins the current point to the arc start with a line. A
        /// rotated arc is instead built in a separate path and rotated by angle degrees around the
        /// oval's center, which is the computed arc center. It is then appended with Extend, so its
        /// leading move also becomes a line.
        /// </summary>
        private void toArc(SKPath _path,float x1, float y1, float x2, float y2, float rx, float ry, float angle, float flagbig, float flagsweep)
        {
            float[] transedArray = PathElement.transArc(x1, y1, x2, y2, rx, ry, angle, flagbig, flagsweep);
            float cx = transedArray[0], cy = transedArray[1], sA = transedArray[2], eA = transedArray[3];
            rx = transedArray[4]; ry = transedArray[5];
            SKRect rect = new SKRect(cx - rx, cy - ry, rx + cx, ry + cy);
            if (angle == 0)
            {
                _path.ArcTo(rect, sA, eA, false);
            }
            else
            {
                SKPath path = new SKPath();
                path.ArcTo(rect, sA, eA, false);
                SKMatrix matrix = SKMatrix.CreateRotationDegrees(angle, rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
                path.Transform(matrix);
                _path.AddPath(path, SKPathAddMode.Extend);
            }
                
        }

        /// <summary>
        /// Converts an endpoint arc to center form. It returns the center x and y, the start angle
        /// and sweep in degrees, and the radii, enlarged if needed. The half-difference of the
        /// endpoints is first rotated by -angle into the ellipse's own axes.
        /// </summary>
        private static float[] transArc(float x1, float y1, float x2, float y2, float rx, float ry, float angle, float flagbig, float flagsweep)
        {
            double cosa = Math.PI * angle / 180;
            double x = (x1 - x2) * 0.5f * Math.Cos(cosa) + (y1 - y2) * 0.5f * Math.Sin(cosa);
            double y = -(x1 - x2) * 0.5f * Math.Sin(cosa) + (y1 - y2) * 0.5f * Math.Cos(cosa);
            // A sum above 1 means the radii are too small to reach both endpoints, so both are
            // scaled by sqrt(sum): endpoints (0,0) and (10,0) with rx = ry = 2 give x = -5, sum =
            // 6.25 and radii of 5. A zero radius or coincident endpoints cause a division by zero
            // and produce non-finite values.
            double sum = x * x / (rx * rx) + y * y / (ry * ry);
            if (sum > 1)
            {
                rx = (float)(Math.Sqrt(sum) * rx);//x轴半径补偿
                ry = (float)(Math.Sqrt(sum) * ry);//y轴半径补偿
            }
            // The floor keeps the square root real when rounding makes the radicand zero or
            // slightly negative. In the example above the radicand is 0, m1 is about 0.0003, and
            // the center lands at about (5,0).
            double m1 = Math.Sqrt(Math.Max(0.0000001,(rx*rx*ry*ry-rx*rx*y*y-ry*ry*x*x)/(rx*rx*y*y+ry*ry*x*x)));
            double _cx = m1 * rx * y / ry;
            double _cy = -m1 * ry * x / rx;
            // Equal large-arc and sweep flags pick the other of the two possible centers.
            if (flagbig == flagsweep)
            {
                _cx = -_cx;
                _cy = -_cy;
            }
            double cx = _cx * Math.Cos(cosa) - _cy * Math.Sin(cosa) + (x1 + x2) * 0.5;
            double cy = _cx * Math.Sin(cosa) + _cy * Math.Cos(cosa) + (y1 + y2) * 0.5;
            // theta1 is the start angle on the unit circle, and _theta2 is the signed sweep from
            // the start vector to the end vector. Both are then converted with Atan2(ry*sin,
            // rx*cos) into angles of the scaled ellipse.
            double theta1 = getAngle(new double[] { 1, 0 }, new double[] { (x - _cx) / rx, (y - _cy) / ry });
            double _theta2 = getAngle(new double[] { (x - _cx) / rx, (y - _cy) / ry }, new double[] { (-x - _cx) / rx, (-y - _cy) / ry });
            double theta2 = theta1;
            theta1 = Math.Atan2(ry * Math.Sin(theta1), rx * Math.Cos(theta1));
            _theta2 = Math.Atan2(ry * Math.Sin(_theta2 + theta2), rx * Math.Cos(_theta2 + theta2)) - theta1;
            // The sweep flag fixes the direction: a computed sweep of +90 degrees with flag 0
            // becomes -270 degrees, and -90 with flag 1 becomes +270.
            if (flagsweep == 0 && _theta2 > 0)
            {
                _theta2 -= (Math.PI * 2);
            }
            else if (flagsweep == 1 && _theta2 < 0)
            {
                _theta2 += (Math.PI * 2);
            }
            return new float[] { (float)cx, (float)cy, (float)(theta1 * 180 / Math.PI), (float)(_theta2 * 180 / Math.PI), rx, ry };
        }

        /// <summary>
        /// Returns the signed angle in radians from a to b. The magnitude comes from the clamped
        /// dot product, which keeps Acos in range despite rounding, and the sign comes from the
        /// cross product. Collinear vectors have a cross product of 0, so the result is 0 even when
        /// they point in opposite directions.
        /// </summary>
        private static double getAngle(double[] a, double[] b)
        {
            double x1 = a[0], y1 = a[1];
            double x2 = b[0], y2 = b[1];
            double m1 = Math.Sqrt(x1 * x1 + y1 * y1);
            double m2 = Math.Sqrt(x2 * x2 + y2 * y2);
            double m3 = x1 * x2 + y1 * y2;
            return Math.Sign(x1 * y2 - y1 * x2) * Math.Acos(Math.Max(-1, Math.Min(1, m3 / (m1 * m2))));
        }

        public override void RenderContent(SKCanvas _canv, SKPaint _paint)
        {
            this.RenderGeometry(_canv, _paint);
        }

        public SKPoint GetCurrentPoint()
        {
            return this.ptprenow;
        }

        /// <summary>
        /// Maps the point stored by GetPath through the computed transform; with no computed style
        /// or an identity transform, the raw point is returned.
        /// </summary>
        public SKPoint GetTransformedPoint()
        {
            if (this.ComputedStyle == null || this.ComputedStyle.Transform.IsIdentity)
            {
                return this.ptprenow;
            }
            return this.ComputedStyle.Transform.MapPoint(this.ptprenow);
        }
    }
}
