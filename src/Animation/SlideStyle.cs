/*
 * Moves a WinForms control from one point to another over a fixed time. A driver calls Start with
 * the points, step count, interval and total time, then calls Move on each tick until HasEnded.
 * SlideStyle keeps the counters, elapsed time and distance, while StraitSlide adds the direction
 * components and places the control along the straight line using AnimationStyle's eased curve, so
 * it arrives when the elapsed time reaches the total.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Animation
{
    public class SlideStyle
    {
        protected Control container;
        protected int maxIteration;
        protected int lastIteration;
        protected int interval;
        protected int elaspedTime;
        protected int totalTime;
        protected double totalDistance;
        protected double acceleration;
        protected double initialVelocity;

        protected Point startPoint;
        protected Point endPoint;
        protected Point currentPoint;

        public SlideStyle()
        {
            
        }

        public virtual void Start(Control container, Point startPoint, Point endPoint, int maxIter, int interval, int totalTime)
        {
            this.container = container;
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.maxIteration = maxIter;
            lastIteration = 0;
            this.interval = interval;
            this.totalTime = totalTime;

            totalDistance = EuclideanDistance(startPoint, endPoint);
            currentPoint = startPoint;

            // The control jumps to the start point immediately, before any tick.
            container.Left = startPoint.X;
            container.Top = startPoint.Y;

            elaspedTime = 0;
        }

        public static float EuclideanDistance(Point p1, Point p2)
        {
            return (float)Math.Sqrt(Math.Pow(p1.X - p2.X, 2) + Math.Pow(p1.Y - p2.Y, 2));
        }

        public virtual void Move()
        {
            if (HasEnded())
            {
                return;
            }

            lastIteration++;
            elaspedTime += interval;
        }

        /// <summary>
        /// Zeroing maxIteration makes HasEnded true until the next Start.
        /// </summary>
        public void Refresh()
        {
            lastIteration = 0;
            maxIteration = 0;
            elaspedTime = 0;
            acceleration = 0;
            initialVelocity = 0;
        }

        public bool HasEnded()
        {
            return lastIteration >= maxIteration;
        }
    }

    public class StraitSlide : SlideStyle
    {
        private double cosTheta;
        private double sinTheta;

        public StraitSlide() : base()
        {

        }

        public override void Start(Control container, Point startPoint, Point endPoint, int maxIter, int interval, int totalTime)
        {
            base.Start(container, startPoint, endPoint, maxIter, interval, totalTime);

            totalDistance = EuclideanDistance(startPoint, endPoint);
            acceleration = AnimationStyle.ComputeAcceleration(totalDistance, totalTime);
            initialVelocity = AnimationStyle.ComputeInitialVelocity(totalDistance, totalTime);

            //cosTheta
            double horDen = endPoint.X - startPoint.X;
            double verDen = endPoint.Y - startPoint.Y;

            // These are the unit direction components. From (0,0) to (30,40) the distance is 50,
            // cos is 0.6 and sin is 0.8.
            sinTheta = verDen / totalDistance;
            cosTheta = horDen / totalDistance;

        }

        public override void Move()
        {
            base.Move();

            double curDis = AnimationStyle.CurrentDistance(initialVelocity, acceleration, elaspedTime);

            // Position is recomputed from startPoint on each tick rather than accumulated, so
            // truncation to int never builds up. At 150 ms of a 300 ms run on the example above,
            // curDis is 37.5 and the control sits at (22, 30).
            double currX = startPoint.X + curDis * cosTheta;
            double currY = startPoint.Y + curDis * sinTheta;

            container.Left = (int)currX;
            container.Top = (int)currY;
        }
    }
}
