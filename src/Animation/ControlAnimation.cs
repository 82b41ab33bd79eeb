using System;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using Alerts;

namespace Animation
{
    /// <summary>
    /// The Main Class for the Container Base Animations
    /// </summary>
    public class ControlAnimation
    {
        /// <summary>
        /// The container whose look is captured and whose children are replaced by the child.
        /// </summary>
        private Control parent;
        private Control child;
        private PictureBox canvas;
        private EventHandler doneEventHandler;
        private EventHandler startEventHandler;
        private AnimationStyle animationStyle;
        private Image pageImage;
        private Image buffer;
        private System.Windows.Forms.Timer animationTimer;
        /// <summary>
        /// Total Time taken for the animation to complete
        /// </summary>
        public int TOTAL_TIME = 200;
        /// <summary>
        /// ReAssign Value after the Effect has started to pass another delay
        /// </summary>
        public int DELAY_TIME;
        /// <summary>
        /// Milliseconds between ticks after any delay.
        /// </summary>
        private const int INTERVAL = 20;

        private int lastIteration;
        private int maxIteration;
        /// <summary>
        /// Create a animation object that takes control of a parent container. Then moves a child container onto it
        /// </summary>
        /// <param name="parentContainer">The Base Control containing all images</param>
        /// <param name="childContainer">The Child Control that would slide on top of parent</param>
        /// <param name="style">The Animation Style</param>
        /// <param name="doneEventHandler">Code to Execute after Animation is Complete</param>
        public ControlAnimation(Control parentContainer, Control childContainer, AnimationStyle style, EventHandler doneEventHandler = null, EventHandler startEventHandler = null)
        {
            parent = parentContainer;
            child = childContainer;

            this.doneEventHandler = doneEventHandler;
            this.startEventHandler = startEventHandler;
            animationStyle = style;

            // Snapshot of the parent as it looks now, taken before its children are swapped. This
            // is the page that animates away.
            pageImage = CustomGraphics.ExtractImage(parentContainer);

            canvas = new PictureBox();

            canvas.Width = parentContainer.Width;
            canvas.Height = parentContainer.Height;
            canvas.Top = parentContainer.Top;
            canvas.Left = parentContainer.Left;
            canvas.SizeMode = PictureBoxSizeMode.Normal;
            canvas.BackgroundImageLayout = ImageLayout.None;
            // The canvas gets its own copy, so the snapshot stays whole for the style and can be
            // disposed on its own in Stop.
            canvas.Image = pageImage.Clone() as Image;

            // The canvas sits beside the parent in the same container at the same bounds. Brought
            // to front, it hides the parent while the parent's children are replaced underneath.
            parentContainer.Parent.Controls.Add(canvas);
            canvas.BringToFront();

            // Every existing child of the parent is removed here, leaving only the new child.
            parentContainer.Controls.Clear();
            parentContainer.Controls.Add(childContainer);

            // Runs before the second snapshot, so anything the handler changes on the child shows
            // in the page that is revealed.
            if(startEventHandler != null)
            {
                startEventHandler(this, null);
            }

            // Snapshot of the parent holding the new child. This is the second page passed to the
            // style.
            buffer = CustomGraphics.ExtractImage(parentContainer);            
            animationTimer = new System.Windows.Forms.Timer();
            animationTimer.Tick += AnimationTimer_Tick;
        }

        private void AnimationTimer_Tick(object sender, EventArgs e)
        {
            // Only the first tick after a delayed start sees DELAY_TIME above zero. Clearing it
            // restores the normal interval for the rest of the run.
            if(DELAY_TIME > 0)
            {
                //after set delay, back to the initial interval.
                animationTimer.Interval = INTERVAL;
                DELAY_TIME = 0;
            }

            lastIteration++;

            // The timer is off while the frame is drawn, so a slow Move cannot queue more ticks
            // behind it.
            animationTimer.Enabled = false;

            animationStyle.Move();

            // The last tick calls Stop and never turns the timer back on.
            if (lastIteration >= maxIteration)
            {
                Stop();
            }
            else
            {
                animationTimer.Enabled = true;
            }
        }
        /// <summary>
        /// Starts the Animation
        /// </summary>
        public void Start()
        {
            animationTimer.Interval = (DELAY_TIME > 0) ? DELAY_TIME : INTERVAL;

            // Integer division: 200 / 20 = 10 ticks.
            maxIteration = TOTAL_TIME / INTERVAL;

            // Raised again in case other controls were brought forward after construction.
            canvas.BringToFront();

            animationStyle.Start(canvas, pageImage, buffer, maxIteration, INTERVAL, TOTAL_TIME);

            animationTimer.Enabled = true;
        }
        /// <summary>
        /// Stops the Animation
        /// </summary>
        public void Stop()
        {
            animationTimer.Enabled = false;
            // The timer is disposed and set to null, so this object cannot be started again after
            // Stop.
            animationTimer.Dispose();
            animationTimer = null;
            lastIteration = 0;
            if (canvas.Image != null)
            {
                canvas.Image.Dispose();
            }
            if (canvas.BackgroundImage != null)
            {
                canvas.BackgroundImage.Dispose();
            }
            // Removing the canvas uncovers the parent, which now shows the child.
            canvas.Dispose();           
            pageImage.Dispose();
            buffer.Dispose();
            animationStyle.Refresh();

            if (doneEventHandler != null)
            {
                // The sender is the parent container, not this object.
                doneEventHandler(parent, null);
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

    }
}
