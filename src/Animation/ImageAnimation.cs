using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using Alerts;

namespace Animation
{
    /// <summary>
    /// The Main Class for the style based Animations
    /// </summary>
    public class ImageAnimation
    {
        private PictureBox canvas;
        private Image firstPage, secondPage;
        private bool clearContainer;
        private EventHandler doneEventHandler;
        private AnimationStyle animationStyle;
        private System.Windows.Forms.Timer animationTimer;
        /// <summary>
        /// Total Time taken for the animation to complete
        /// </summary>
        public int TOTAL_TIME = 200;
        /// <summary>
        /// ReAssign Value after the Effect has started to pass another delay
        /// </summary>
        public int DELAY_TIME;
        private const int INTERVAL = 20;

        private int lastIteration;
        private int maxIteration;
        private bool hasStopped;
        /// <summary>
        /// Create a animation object that takes control of a picturebox. Then Paint a distorted individual Images on it.
        /// </summary>
        /// <param name="animationContainer">The Picturebox where Images are going to be painted</param>
        /// <param name="style">The Animation Style</param>
        /// <param name="doneEventHandler">Code to Execute after Animation is Complete</param>
        public ImageAnimation(PictureBox animationContainer, Image firstPage, Image secondPage, AnimationStyle style, EventHandler doneEventHandler = null, bool clearContainer = false)
        {
            canvas = animationContainer;

            // Both pages are resized to the PictureBox size, so the styles can treat page size and
            // canvas size as equal.
            firstPage = CustomGraphics.ResizeImage(firstPage, animationContainer.Size, false);
            secondPage = CustomGraphics.ResizeImage(secondPage, animationContainer.Size, false);

            // Only the resized images are kept. Stop disposes firstPage and leaves secondPage on
            // the canvas, so the caller's originals are not used after this point.
            this.firstPage = firstPage;
            this.secondPage = secondPage;
            this.clearContainer = clearContainer;
            this.doneEventHandler = doneEventHandler;
            animationStyle = style;

            animationTimer = new System.Windows.Forms.Timer();
            animationTimer.Tick += AnimationTimer_Tick;
            animationTimer.Interval = INTERVAL;
        }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            // The first tick after a delayed start restores INTERVAL. Clearing DELAY_TIME makes
            // this happen only once.
            if(DELAY_TIME > 0)
            {
                //after set delay, back to the initial interval.
                animationTimer.Interval = INTERVAL;
                DELAY_TIME = 0;
            }

            lastIteration++;

            // The timer is off while Move draws, so ticks cannot pile up.
            animationTimer.Enabled = false;

            animationStyle.Move();

            // The timer is re-enabled before the end check. On the last tick Stop turns it off
            // again and disposes it.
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

            maxIteration = TOTAL_TIME / INTERVAL;

            animationStyle.Start(canvas, firstPage, secondPage, maxIteration, INTERVAL, TOTAL_TIME);

            animationTimer.Enabled = true;
        }
        /// <summary>
        /// Stops the Animation
        /// </summary>
        public void Stop()
        {
            animationTimer.Enabled = false;
            animationTimer.Dispose();
            animationTimer = null;
            lastIteration = 0;
            // The canvas images belong to the container only when clearContainer is set. Otherwise
            // they are left to the caller.
            if (clearContainer && canvas.Image != null)
            {
                canvas.Image.Dispose();
            }
            if (clearContainer && canvas.BackgroundImage != null)
            {
                canvas.BackgroundImage.Dispose();
                canvas.BackgroundImage = null;
            }
            firstPage.Dispose();

            // The canvas ends on the resized second page, which it keeps. That page is therefore
            // not disposed here.
            canvas.Image = secondPage;
            animationStyle.Refresh();

            if (doneEventHandler != null)
            {
                doneEventHandler(canvas, null);
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Set last, after the done handler has run.
            hasStopped = true;
        }

        public bool HasStopped
        {
            get { return hasStopped; }
        }

        public void Pause()
        {
            // After Stop the timer is null, so Pause and Continue do nothing.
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
