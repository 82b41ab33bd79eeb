using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using System.Timers;

namespace Animation
{
    /// <summary>
    /// The Main Class for the Screen Based Animations
    /// </summary>
    public class ScreenSlide
    {
        private Control animationContainer;
        private EventHandler doneEventHandler;
        private SlideStyle animationStyle;
        private Point startPoint;
        private Point stopPoint;
        private System.Windows.Forms.Timer animationTimer;
        /// <summary>
        /// Total Time taken for the animation to complete
        /// </summary>
        public int TOTAL_TIME = 300;
        /// <summary>
        /// ReAssign Value after the Effect has started to pass another delay
        /// </summary>
        public int DELAY_TIME;
        private const int INTERVAL = 20;

        private int lastIteration, maxIteration;
        private bool hasStopped;

        /// <summary>
        /// This Animation Slides Screen from point A to point B
        /// </summary>
        /// <param name="animationContainer">Animation Container</param>
        /// <param name="startPoint">Start Coordinates</param>
        /// <param name="endPoint">End Coordinates</param>
        /// <param name="style">Which Screen Slide: LINIEAR | BEZIER</param>
        /// <param name="doneEventHandler">Event to Occur After Slide Effect</param>
        public ScreenSlide(Control animationContainer, Point startPoint, Point endPoint,SlideStyle style, EventHandler doneEventHandler = null)
        {
            this.animationContainer = animationContainer;

            this.doneEventHandler = doneEventHandler;
            animationStyle = style;

            this.startPoint = startPoint;
            this.stopPoint = endPoint;

            animationTimer = new System.Windows.Forms.Timer();
            animationTimer.Tick += AnimationTimer_Tick;
        }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            if (DELAY_TIME > 0)
            {
                //after set delay, back to the initial interval.
                animationTimer.Interval = INTERVAL;
                DELAY_TIME = 0;
            }

            // This counter, not the style's own counter, decides when Stop is called.
            lastIteration++;

            // The timer is off while the control moves, so ticks do not queue up.
            animationTimer.Enabled = false;

            animationStyle.Move();

            animationTimer.Enabled = true;

            if (lastIteration >= maxIteration)
            {
                Stop();
            }
        }
        /// <summary>
        /// Starts the Animation
        /// </summary>
        public void Start()
        {
            animationTimer.Interval = (DELAY_TIME > 0) ? DELAY_TIME : INTERVAL;

            // The control is placed at the start even when no slide follows.
            animationContainer.Left = startPoint.X;
            animationContainer.Top = startPoint.Y;

            // When the start and end are the same, the slide ends at once. Stop still runs the
            // done handler.
            if(SlideStyle.EuclideanDistance(startPoint, stopPoint) == 0)
            {
                //automatically stop animation. it is pointing to the same point
                Stop();
                return;
            }

            // This is computed only after the check above, so a zero-length slide never sets up
            // steps.
            maxIteration = TOTAL_TIME / INTERVAL;

            animationStyle.Start(animationContainer, startPoint, stopPoint, maxIteration, INTERVAL, TOTAL_TIME);

            animationTimer.Enabled = true;
        }
        /// <summary>
        /// Stops the Animation
        /// </summary>
        public void Stop()
        {
            // The control is snapped to the exact end point, because positions from the steps are
            // truncated to whole pixels.
            animationContainer.Left = stopPoint.X;
            animationContainer.Top = stopPoint.Y;
            animationTimer.Enabled = false;
            animationTimer.Dispose();
            // With the timer gone, Start cannot be called again on this object.
            animationTimer = null;

            lastIteration = 0;
            animationStyle.Refresh();

            if (doneEventHandler != null)
            {
                doneEventHandler(animationContainer, null);
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
            hasStopped = true;
        }

        public bool HasStopped
        {
            get { return hasStopped; }
        }

        public void Pause()
        {
            if (animationTimer == null)
            {
                return;
            }
            animationTimer.Enabled = false;
        }

        public void Continue()
        {
            if (animationTimer == null)
            {
                return;
            }
            animationTimer.Enabled = true;
        }
    }
}
