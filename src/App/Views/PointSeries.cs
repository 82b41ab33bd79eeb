/*
 * Holds a list of chart points and hands it to the base series renderer as a single segment.
 * Constructors and the Add methods build the list from coordinate pairs, from single values
 * indexed by position, or from dictionaries sorted by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Charting;
using SkiaSharp;

namespace App.Views
{
    partial class PointSeries : SeriesRenderer
    {
        /// <summary>
        /// The live list: Points and BuildSegments hand it out without copying, so callers see
        /// later additions until ResetPoints swaps in a new list.
        /// </summary>
        protected List<SKPoint> points;

        public List<SKPoint> Points
        {
            get { return points; }
        }

        public PointSeries()
        {
            points = new List<SKPoint>();
            points = new List<SKPoint>();
        }
        /// <summary>
        /// Keeps the caller's list itself, so changes made through either reference are shared.
        /// </summary>
        public PointSeries(List<SKPoint> a)
        {
            points = new List<SKPoint>();
            points = a;
        }
        /// <summary>
        /// Pairs values by index; the count comes from a, so a shorter e throws
        /// IndexOutOfRangeException. a is enumerated twice, once for Count and once for ToArray.
        /// </summary>
        public PointSeries(IEnumerable<float> a, IEnumerable<float> e)
        {
            points = new List<SKPoint>();
            int g = a.Count();
            points = new List<SKPoint>();
            float[] m = a.ToArray(); 
            float[] p = e.ToArray();
            for (int u = 0; u < g; u++)
            {
                points.Add(new SKPoint(m[u], p[u]));
            }
        }
        public PointSeries(IEnumerable<double> a, IEnumerable<double> e)
        {
            points = new List<SKPoint>();
            int g = a.Count();
            points = new List<SKPoint>();
            double[] m = a.ToArray();
            double[] p = e.ToArray();
            for (int u = 0; u < g; u++)
            {
                points.Add(new SKPoint((float)m[u], (float)p[u]));
            }
        }
        /// <summary>
        /// Uses each value's position as x: 5, 7 gives (0, 5) and (1, 7).
        /// </summary>
        public PointSeries(IEnumerable<float> a)
        {
            points = new List<SKPoint>();
            int g = a.Count();
            points = new List<SKPoint>();
            float[] m = a.ToArray();
            for (int u = 0; u < g; u++)
            {
                points.Add(new SKPoint(u, m[u]));
            }
        }
        public PointSeries(Dictionary<double, int> a)
        {
            points = new List<SKPoint>();
            Add9(a);
        }

        public void Add5(float a, float e)
        {
            points.Add(new SKPoint(a, e));

        }
        public void Add7(SKPoint a)
        {
            points.Add(a);
        }
        public void Add8(List<SKPoint> a)
        {
            points.AddRange(a);
        }
        /// <summary>
        /// Adds entries in ascending key order so x runs left to right: {2: 4, 1: 3} gives (1, 3)
        /// then (2, 4).
        /// </summary>
        public void Add9(Dictionary<double, int> a)
        {
            var ks = a.Keys.ToList();
            ks.Sort();
            foreach (var k in ks)
            {
                var v = a[k];
                Add5((float)k, v);
            }
            
        }
        public void Add9(Dictionary<double, double> a)
        {
            var ks = a.Keys.ToList();
            ks.Sort();
            foreach (var k in ks)
            {
                var v = (float)a[k];
                Add5((float)k, v);
            }
        }
        public void Add6(SKPoint[] a)
        {
            points.AddRange(a);
        }

        public List<float> GetXValues()
        {
            var fa = new List<float>();
            foreach (var a in points)
            {
                fa.Add(a.X);
            }
            return fa;
        }

        public List<float> GetYValues()
        {
            var fa = new List<float>();
            foreach (var a in points)
            {
                fa.Add(a.Y);
            }
            return fa;
        }

        /// <summary>
        /// Returns the points list itself as the only segment.
        /// </summary>
        protected override List<List<SKPoint>> BuildSegments(AxisRange a)
        {
            return new List<List<SKPoint>>()
            { points };
        }

        /// <summary>
        /// Replaces rather than clears the list, so a list obtained earlier keeps its old points.
        /// </summary>
        public void ResetPoints()
        {
            points = new List<SKPoint>();
        }
    }

}
