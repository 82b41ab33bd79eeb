/*
 * Frame-by-frame page transitions drawn into a PictureBox. A driver calls Start once with both
 * page images, the step count, the tick interval and the total time, then calls Move on each tick
 * until HasEnded is true, and calls Refresh when done. The base class keeps the iteration count
 * and elapsed time, and each subclass overrides Start to precompute its geometry and Move to
 * advance the base counters and render the current frame. The eased styles use
 * ComputeAcceleration, ComputeInitialVelocity and CurrentDistance so that motion slows to a stop
 * exactly at the total time.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using Alerts;

namespace Animation
{
    //Styles applicable for simple animation class
    public class AnimationStyle
    {
        /// <summary>
        /// Vertical and Horizontal slide along one canvas axis. Every other value, Diagonal
        /// included, falls to PageSlide's default branch and moves along the canvas diagonal.
        /// </summary>
        public enum SlidePath { Vertical, Horizontal, Diagonal };
        /// <summary>
        /// Direction values for the constructors' direction argument.
        /// </summary>
        public static class SlideDirection { public const int LeftToRight = 1; }

        protected PictureBox canvas;
        protected Image firstPage;
        protected Image secondPage;
        protected int maxIteration;
        /// <summary>
        /// Counts the Move calls that advanced. HasEnded compares it with maxIteration.
        /// </summary>
        protected int lastIteration;
        protected int totalTime;
        /// <summary>
        /// Milliseconds since Start, increased by interval on each advancing Move. This value, not
        /// lastIteration, feeds CurrentDistance.
        /// </summary>
        protected int elaspedTime;
        protected int interval;

        /// <summary>
        /// Frame buffer the style owns between Move calls. Refresh releases it.
        /// </summary>
        protected Image tempImage;

        /// <summary>
        /// Always -1 or 1 once constructed. Subclasses multiply distances by it or branch on its
        /// sign.
        /// </summary>
        protected int direction;

        public int Direction
        {
            // Any negative value maps to -1, and zero or any positive value maps to 1, so
            // SlideDirection.LeftToRight gives 1.
            set { direction = value < 0 ? -1 : 1; }
        }

        public AnimationStyle(int direction)
        {
            Direction = direction;
        }

        /// <summary>
        /// Must run before Move. It stores the canvas and pages and resets both counters, so a
        /// style object can be restarted with new pages. Overrides call it first because they read
        /// the fields it sets.
        /// </summary>
        public virtual void Start(PictureBox canvas, Image page1, Image page2, int maxIter, int interval, int totalTime)
        {
            this.canvas = canvas;
            this.firstPage = page1;
            this.secondPage = page2;
            this.maxIteration = maxIter;
            this.interval = interval;
            this.totalTime = totalTime;
            elaspedTime = 0;
            lastIteration = 0;
        }

        public bool HasEnded()
        {
            // With maxIteration zero or less, the animation counts as ended from the start.
            return lastIteration >= maxIteration;
        }

        public virtual void Move()
        {
            // Once ended, the counters stop changing, so subclass overrides that draw after
            // base.Move repeat the last frame.
            if (HasEnded())
            {
                return;
            }

            lastIteration++;
            elaspedTime += interval;
        }

        /// <summary>
        /// Gives the acceleration of a motion that covers distance in the given time and stops
        /// exactly at the end. Milliseconds are converted to seconds first. Example: 90 over 200 ms
        /// gives t = 0.2 s and -2*90/0.04 = -4500.
        /// </summary>
        public static double ComputeAcceleration(double distance, double time, bool inMiliSecond = true)
        {
            if (inMiliSecond)
            {
                time = time / 1000;
            }

            return (-2 * distance) / Math.Pow(time, 2);
        }

        /// <summary>
        /// Pairs with ComputeAcceleration. For 90 over 200 ms the result is 180/0.2 = 900 per
        /// second, and the velocity falls linearly to zero at the total time.
        /// </summary>
        public static double ComputeInitialVelocity(double distance, double time, bool inMiliSecond = true)
        {
            if (inMiliSecond)
            {
                time = time / 1000;
            }

            return (2 * distance) / time;
        }

        //normal ds = ut +at^2/2

        public static double CurrentDistance(double u, double a, double time, bool inMiliSecond = true)
        {
            if (inMiliSecond)
            {
                time /= 1000;
            }

            // With u = 900 and a = -4500 from the pair above, this yields 67.5 at 100 ms and
            // exactly 90 at 200 ms. Past the total time the parabola falls back, and Math.Max
            // keeps the value from dropping below zero.
            return Math.Max(0, u * time + 0.5d * a * time * time);
        }

        public void Refresh()
        {
            elaspedTime = 0;
            lastIteration = 0;

            // The temporary frame is taken off the canvas, disposed and the field cleared, so
            // subclasses start from a fresh frame.
            if (tempImage != null)
            {
                // The canvas is detached only while it still shows this frame, so an image
                // assigned to it later is left alone.
                if (canvas.Image == tempImage)
                {
                    canvas.Image = null;
                }
                tempImage.Dispose();
                tempImage = null;
            }
        }

        /// <summary>
        /// Disposes the image without clearing the reference. Callers assign a new Image right
        /// after.
        /// </summary>
        protected void ClearCanvasImage()
        {
            if (canvas.Image != null)
            {
                canvas.Image.Dispose();
            }
        }

        protected void ClearCanvasBackImage()
        {
            if (canvas.BackgroundImage != null)
            {
                canvas.BackgroundImage.Dispose();
            }
        }

    }

    /// <summary>
    /// Rotates the first page over a clone of the second page, from 0 up to 90 degrees signed by
    /// direction, slowing to a stop at the total time.
    /// </summary>
    public class PageRotate : AnimationStyle
    {
        private double angle = 90;
        double acceleration;
        double initVelocity;

        public PageRotate(int direction) : base(direction)
        {

        }

        public override void Start(PictureBox canvas, Image page1, Image page2, int maxIter, int interval, int totalTime)
        {
            base.Start(canvas, page1, page2, maxIter, interval, totalTime);
            // Precomputes the easing curve for the 90-degree sweep. For example, 400 ms gives t =
            // 0.4 s, u = 450 and a = -1125.
            acceleration = ComputeAcceleration(angle, totalTime);
            initVelocity = ComputeInitialVelocity(angle, totalTime);
        }

        private double CurrentAngle()
        {
            return CurrentDistance(initVelocity, acceleration, elaspedTime);
        }

        public override void Move()
        {
            base.Move();

            // A negative direction turns through the same angle the other way.
            double theta = direction * CurrentAngle();

            // Each frame is a new clone, so the previous frame and the canvas image are disposed
            // before they are replaced.
            if (tempImage != null)
            {
                tempImage.Dispose();
                canvas.Image.Dispose();
            }

            // The second page serves as the backdrop, and firstPage is drawn over it through
            // RotateGraphics with theta and the point (0, 0).
            tempImage = secondPage.Clone() as Image;

            Graphics tempImageGraph = Graphics.FromImage(tempImage);//FromImage supports System.Drawing doing thing in memory without resource calls

            CustomGraphics.RotateGraphics(tempImageGraph, firstPage, (float)theta, new Point(0, 0));

            canvas.Image = tempImage;

            // Only the Graphics is released here. tempImage stays alive as the canvas image until
            // the next Move or Refresh.
            tempImageGraph.Dispose();
        }
    }

    /// <summary>
    /// Turns the first page like a sheet to reveal the second. CustomGraphics receives a growing
    /// slice width together with the arc length and flip angle fixed at Start.
    /// </summary>
    public class PageFlip : AnimationStyle
    {
        Color blankColor = Color.Gray;
        float angleT;
        float skew, arcLength;
        bool useBlank;

        public PageFlip(int direction, bool backPageBlank = false, Color? blankColor = null) : base(direction)
        {
            // A null blankColor keeps the gray default.
            this.blankColor = blankColor != null ? (Color)blankColor : this.blankColor;
            useBlank = backPageBlank;
        }

        public override void Start(PictureBox canvas, Image page1, Image page2, int maxIter, int interval, int totalTime)
        {
            base.Start(canvas, page1, page2, maxIter, interval, totalTime);

            // The fold travels the full page width when the back is blank and half of it
            // otherwise, so a 400 px page gives 400 or 200.
            arcLength = useBlank ? secondPage.Width : secondPage.Width / 2f;

            // Dividing by maxIteration + 1 keeps the last slice short of the arc. For example, 200
            // over 10 steps gives a skew of 200/11 ≈ 18.2 and a final slice of about 181.8.
            skew = arcLength / (maxIteration + 1);

            angleT = ComputeFlipAngle();
        }

        public override void Move()
        {
            base.Move();

            // Grows linearly with the step count, unlike the eased styles, because it ignores
            // elapsed time.
            float intervalSlice = lastIteration * skew;

            //Clear Canvas Image
            if (canvas.Image != null)
            {
                canvas.Image.Dispose();
            }

            if (useBlank)
            {
                // The sign of direction becomes the final boolean argument for both renderers.
                canvas.Image = CustomGraphics.FlipBlankBackPage(firstPage, secondPage, blankColor, intervalSlice, arcLength, angleT, direction < 0);
            }
            else
            {
                canvas.Image = CustomGraphics.FlipColumnPage(firstPage, secondPage, intervalSlice, arcLength, angleT, direction < 0 );
            }
        }

        /// <summary>
        /// Solves iteratively for the flip angle until the absolute change
        /// is less than 0.0001 and returns it in degrees
        /// </summary>
        /// <returns></returns>
        private float ComputeFlipAngle()
        {
            // Applies Newton's method to f(θ) = θ - α - α·h/(w·tanθ) with α = π/4, whose
            // derivative is 1 + α·h/(w·sin²θ). The root therefore depends only on the ratio h/w.
            float w = arcLength;
            float h = secondPage.Height;
            double err = 0.0001d;

            float analogTheta = Convert.ToSingle((45 * Math.PI) / 180d);
            // The first guess is 0.1 rad above 45 degrees.
            float theta = analogTheta + 0.1f;

            // After 30 steps the current estimate is returned even if the change has not dropped
            // below the tolerance.
            int maxIter = 30, iter = 0;

            while (iter < maxIter)
            {
                iter++;
                float function = theta - analogTheta - (analogTheta * h) / (w * (float)Math.Tan(theta));
                float derivative = 1 + (analogTheta * h) / (w * (float)Math.Pow(Math.Sin(theta), 2));

                float nTheta = theta - function / derivative;

                float diff = theta - nTheta;

                theta = nTheta;

                //Absolute(Change) < err
                if (Math.Abs(diff) < err)
                {
                    break;
                }
            }

            return (theta * 180) / (float)Math.PI;
        }
    }

    /// <summary>
    /// Scales one page toward the canvas center while the other page shows behind it. With
    /// swapBoth, it also grows that other page at the same time.
    /// </summary>
    public class PageSquareOut : AnimationStyle
    {
        /// <summary>
        /// Starting size in pixels of the shorter side of the growing image.
        /// </summary>
        private int minX = 10;

        private int gainX = 10; //slice width
        private int gainY = 10; //slice height

        private int currWidth; //current width
        private int currHeight; //current height

        private bool swapBoth;

        public PageSquareOut(int direction, bool swapBoth = false) : base(direction)
        {
            this.swapBoth = swapBoth;
        }

        public override void Start(PictureBox canvas, Image page1, Image page2, int maxIter, int interval, int totalTime)
        {
            base.Start(canvas, page1, page2, maxIter, interval, totalTime);

            int width = canvas.Width;
            int height = canvas.Height;

            if (width > height)
            {
                // For a 400×300 canvas and maxIter 10: gainY = (300-10)/10 = 29, gainX =
                // 400*29/300 = 38, currHeight = 10 and currWidth = 13. The integer division keeps
                // roughly the canvas aspect ratio.
                gainY = (height - minX) / maxIter;                 // Rate of change of the height of the PictureBox

                gainX = (width * gainY) / height;              // Rate of change of the width of the PictureBox

                currHeight = minX; 		       // The height of the PictureBox to start with

                currWidth = (width * currHeight) / height;        // The width of the PictureBox to start with
            }
            else
            {
                // Portrait or square canvases use the width as the driving side instead.
                gainX = (width - minX) / maxIter;                    // Rate of change of the width of the PictureBox

                gainY = (height * gainX) / width;               // Rate of change of the height of the PictureBox

                currWidth = minX;                      // The width of the PictureBox to start with

                currHeight = (height * currWidth) / width;     // The height of the PictureBox to start with
            }

            // Centered layouts keep every resized image on the canvas center, so shrinking and
            // growing happen around that point.
            canvas.SizeMode = PictureBoxSizeMode.CenterImage;
            canvas.BackgroundImageLayout = ImageLayout.Center;

            // Going forward reveals the second page behind a shrinking first page. Going backward
            // keeps the first page behind a growing second page.
            if (direction >= 0)
            {
                canvas.BackgroundImage = secondPage.Clone() as Image;
            }
            else
            {
                canvas.BackgroundImage = firstPage.Clone() as Image;
            }
        }

        public override void Move()
        {
            base.Move();

            // Shrinking size at step k. With the example gains and a 400×300 page, step 10 gives
            // 20×10.
            int newImageWidth = firstPage.Width - gainX * lastIteration;
            int newImageHeight = firstPage.Height - gainY * lastIteration;

            // Growing size is 13+38k by 10+29k, which reaches 393×300 at step 10 because the
            // integer gains were truncated.
            int newCurrWidth = (currWidth + gainX * lastIteration);
            int newCurrHeight = (currHeight + gainY * lastIteration);

            // The previous frame is disposed before each new one is assigned.
            ClearCanvasImage();

            if (direction >= 0)
            {
                canvas.Image = CustomGraphics.ResizeImage(firstPage, new Size(newImageWidth, newImageHeight), true);
                if (swapBoth)
                {
                    ClearCanvasBackImage();

                    canvas.BackgroundImage = CustomGraphics.ResizeImage(secondPage, new Size(newCurrWidth, newCurrHeight), true);
                }
            }
            else
            {
                canvas.Image = CustomGraphics.ResizeImage(secondPage, new Size(newCurrWidth, newCurrHeight), true);
                if (swapBoth)
                {
                    ClearCanvasBackImage();

                    canvas.BackgroundImage = CustomGraphics.ResizeImage(firstPage, new Size(newImageWidth, newImageHeight), true);
                }
            }
        }
    }

    /// <summary>
    /// Slides one page off the canvas along a path while the other page stays underneath or, with
    /// swapBoth, slides in right behind it. The distance follows the eased curve.
    /// </summary>
    public class PageSlide : AnimationStyle
    {
        double speed;
        double gain;
        /// <summary>
        /// After Start, this holds the number of pixels the page travels.
        /// </summary>
        double angle = 90;
        double cosT;
        double sinT;
        SlidePath path;
        bool swapBoth;

        public PageSlide(int direction, SlidePath slidePath, bool swapBoth = false) : base(direction)
        {
            path = slidePath;
            this.swapBoth = swapBoth;
        }

        public override void Start(PictureBox canvas, Image page1, Image page2, int maxIter, int interval, int totalTime)
        {
            base.Start(canvas, page1, page2, maxIter, interval, totalTime);

            int width = canvas.Width;
            int height = canvas.Height;

            // Travel is the canvas height, the canvas width, or the diagonal length, depending on
            // path.
            switch (path)
            {
                case SlidePath.Vertical:
                    angle = height;
                    break;
                case SlidePath.Horizontal:
                    angle = width;
                    break;
                default:
                    angle = Math.Sqrt(width * width + height * height);
                    break;
            }
           
            gain = AnimationStyle.ComputeAcceleration(angle, totalTime);
            speed = AnimationStyle.ComputeInitialVelocity(angle, totalTime);

            // θ = atan(width/height), so sinT = width/diagonal and cosT = height/diagonal. A
            // 400×300 canvas gives sinT 0.8 and cosT 0.6, so a distance of 500 lands at (400,
            // 300).
            double theta = Math.Atan((double)width / height);
            sinT = Math.Sin(theta);
            cosT = Math.Cos(theta);
        }

        private double CurrentDistance()
        {
            return CurrentDistance(speed, gain, elaspedTime);
        }

        public override void Move()
        {
            //Move one page overlap the other
            base.Move();
            //Compute the scale point address
            double distance = direction * CurrentDistance();

            //Draw pages on Temparory Canvas tempImage
            if (tempImage != null)
            {
                tempImage.Dispose();
            }

            // Each frame gets a fresh bitmap of the page size, and the old one is disposed first.
            tempImage = new Bitmap(firstPage.Width, firstPage.Height);
            Graphics tempImageGraph = Graphics.FromImage(tempImage);

            Point firstAddress = new Point(0, 0);
            Point secondAddress = new Point(0, 0);

            Size size = new Size(firstPage.Width, firstPage.Height);

            switch (path)
            {
                case SlidePath.Horizontal:
                    if (direction >= 0)
                    {
                        // Going forward, the first page is pushed along by distance. With
                        // swapBoth, the second page follows one full travel length behind, so
                        // width 400 and distance 150 place it at -250.
                        firstAddress = new Point((int)distance, 0);

                        if (swapBoth)
                        {
                            secondAddress = new Point((int)distance - (int)angle, 0);
                        }
                        
                    }
                    else {
                        // Going backward, distance is negative, so the second page starts one
                        // travel length away and closes in. Width 400 and distance -150 place it
                        // at 250, and without swapBoth the first page stays at 0.
                        secondAddress = new Point((int)angle + (int)distance, 0);
                        if (swapBoth)
                        {
                            firstAddress = new Point((int)distance, 0);
                        }
                    }
                    break;
                case SlidePath.Vertical:
                    if (direction >= 0)
                    {
                        firstAddress = new Point(0, (int)distance);

                        if (swapBoth)
                        {
                            secondAddress = new Point(0, (int)distance - (int)angle);
                        }
                        
                    }
                    else {
                        secondAddress = new Point(0, (int)angle + (int)distance);
                        if (swapBoth)
                        {
                            firstAddress = new Point(0, (int)distance);
                        }
                        
                    }
                    break;
                default:
                    if (direction >= 0)
                    {
                        // Diagonal offsets split the distance into x by sinT and y by cosT.
                        firstAddress = new Point((int)(distance * sinT), (int)(distance * cosT));

                        if (swapBoth)
                        {
                            double d_dis = (distance - angle);

                            secondAddress = new Point((int)(d_dis * sinT), (int)(d_dis * cosT));
                        }
                        
                    }
                    else
                    {
                        double db_dis = angle + distance;
                        secondAddress = new Point((int)(db_dis * sinT), (int)(db_dis * cosT));
                        if (swapBoth)
                        {
                            firstAddress = new Point((int)(distance * sinT), (int)(distance * cosT));
                        }
                        
                    }
                    break;
            }

            Rectangle firstRect = new Rectangle(firstAddress, size);
            Rectangle secondRect = new Rectangle(secondAddress, size);

            // Draw order decides the overlap. The page that covers the other is painted last: the
            // first page going forward, the second page going backward.
            if (direction >= 0)
            {
                CustomGraphics.InsertImage(tempImageGraph, secondPage, secondRect);
                CustomGraphics.InsertImage(tempImageGraph, firstPage, firstRect);
                
            }
            else
            {
                CustomGraphics.InsertImage(tempImageGraph, firstPage, firstRect);
                CustomGraphics.InsertImage(tempImageGraph, secondPage, secondRect);
            }

            
            //Dispose Allocated Resources
            tempImageGraph.Dispose();

            canvas.Image = tempImage;
        }
    }
}
