/*
 * Shows short-lived popup notifications. PopupOptions is a chainable set of popup settings: title,
 * message, image, colour, a tag, a callback, and a display time of 5000 ms unless changed.
 * PopupWindow turns one options object into a borderless topmost form sized to its message, slides
 * it in from off screen with ShowAt, and starts the display timer only once the form has arrived.
 * On timeout or on any click, Dismiss slides it back out, frees the form, timer and pen, runs the
 * options callback with the tag if a click closed it, and reports its index through onClosed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Alerts
{
    class PopupOptions
    {
        private string title = Support.StringTable.GetString11();
        private string message = Support.StringTable.GetString11();
        private int duration = 5000;
        private bool closable = true;
        private Image image;
        private Color color = Color.Empty;
        private object tag;
        private Action<object> callback;

        public PopupOptions()
        {
        }

        public PopupOptions(string title, string message)
        {
            this.title = title;
            this.message = message;
        }

        public string GetTitle() => title;
        public string GetMessage() => message;
        public int GetDuration() => duration;
        public bool IsClosable() => closable;
        public Image GetImage() => image;
        public Color GetColor() => color;
        public object GetTag() => tag;
        public Action<object> GetCallback() => callback;

        public PopupOptions WithTitle(string title)
        {
            this.title = title;
            return this;
        }

        public PopupOptions WithMessage(string message)
        {
            this.message = message;
            return this;
        }

        public PopupOptions WithDuration(int duration)
        {
            this.duration = duration;
            return this;
        }

        public PopupOptions WithClosable(bool closable)
        {
            this.closable = closable;
            return this;
        }

        public PopupOptions WithImage(Image image)
        {
            this.image = image;
            return this;
        }

        public PopupOptions WithColor(Color color)
        {
            this.color = color;
            return this;
        }

        public PopupOptions WithTag(object tag)
        {
            this.tag = tag;
            return this;
        }

        public PopupOptions WithCallback(Action<object> callback)
        {
            this.callback = callback;
            return this;
        }

        public bool HasColor()
        {
            // Color.Empty is the default, so a colour counts as set only after WithColor has been
            // given something other than Color.Empty.
            return color != Color.Empty;
        }
    }

    class PopupWindow
    {
        /// <summary>
        /// Passed back through onClosed so the owner can tell which popup finished.
        /// </summary>
        private int index;

        private PopupOptions options;
        private int width;
        private int minHeight;
        private int maxHeight;
        private int height;
        private Font font;

        private int imageSize = 40;
        private int titleHeight = 20;

        private int messageHeight;

        private int padding = 4;

        private Color backColor = Color.White;

        Animation.SlideStyle animationStyle;

        private System.Windows.Forms.Timer timer;

        private System.Windows.Forms.Form form;

        // Callback for when the window is closed by the user or timeout
        private Action<int> onClosed;

        private Pen borderPen;
        private bool inAnimation;
        /// <summary>
        /// Off-screen position chosen by ShowAt. It is both the start of the slide-in and the end
        /// of the slide-out, so Dismiss relies on ShowAt having run first.
        /// </summary>
        private Point toPoint;

        public PopupWindow(int index, PopupOptions options, Font font, int width, int minHeight, int maxHeight, Action<int> onClosed)
        {
            this.index = index;
            this.options = options;
            this.font = font;
            this.width = width;
            this.minHeight = minHeight;
            this.maxHeight = maxHeight;
            this.onClosed = onClosed;
            // Measures the message at the width of the text column: the window width minus the
            // image and three paddings (left, between, right), e.g. 300 − 12 − 40 = 248. This
            // matches the label width set in createToast.
            messageHeight = CustomGraphics.TextSize(options.GetMessage(), font, new Size(width - 3 * padding - imageSize, 0)).Height;
            int preferredHeight = messageHeight + titleHeight + padding * 2;
            // Clamps the height to the range [minHeight, maxHeight]; if the two cross, minHeight
            // wins. Example: measured 90, min 60, max 100 gives preferred 90 + 20 + 8 = 118, so
            // the height is 100.
            height = Math.Max(minHeight, Math.Min(maxHeight, preferredHeight));
            // The message label then takes all the height that is left (100 − 28 = 72 in the
            // example). Text that no longer fits is cut off by AutoEllipsis.
            messageHeight = height - titleHeight - padding * 2;
            backColor = CustomGraphics.LinearChangeColorTone(options.GetColor(), 0.85f);

            createToast();
            animationStyle = new Animation.StraitSlide();
        }

        public int GetHeight()
        {
            return height;
        }

        /// <summary>
        /// Constructs the message window to show
        /// </summary>
        private void createToast()
        {
            borderPen = new Pen(Color.DarkGray, 2f);

            form = new Form
            {
                Width = width,
                Height = height,
                BackColor = backColor,
                FormBorderStyle = FormBorderStyle.None,
                ShowIcon = false,
                ShowInTaskbar = false,
                TopMost = true
            };
            form.Paint += form_Paint;

            PictureBox picture = new PictureBox
            {
                Width = imageSize,
                Height = imageSize,
                Top = padding,
                Left = padding,
                SizeMode = PictureBoxSizeMode.Zoom
            };
            // Without an image the picture box stays empty but still reserves its 40-pixel column.
            if (options.GetImage() != null)
                picture.Image = options.GetImage();
            form.Controls.Add(picture);

            Label label = new Label
            {
                Width = width - 2 * padding - picture.Right,
                Height = titleHeight,
                Top = padding,
                Left = picture.Right + padding,
                Font = new Font(font, FontStyle.Bold),
                ForeColor = options.GetColor(),
                TextAlign = ContentAlignment.MiddleLeft,
                Text = options.GetTitle(),
                AutoEllipsis = true
            };
            form.Controls.Add(label);

            Label messageLabel = new Label
            {
                Width = width - 2 * padding - picture.Right,
                Height = messageHeight,
                Top = label.Bottom,
                Left = picture.Right + padding,
                Font = font,
                ForeColor = Color.Black,
                TextAlign = ContentAlignment.TopLeft,
                Text = options.GetMessage(),
                AutoEllipsis = true
            };

            form.Controls.Add(messageLabel);

            // Clicks on child controls are not passed to the form, so each control is wired to the
            // same close handler.
            form.Click += closeClick;
            picture.Click += closeClick;
            label.Click += closeClick;
            messageLabel.Click += closeClick;
            // Make sure to dispose of timer when form is closed
            form.FormClosed += formClosed;

            // The timer is not started here; delays starts it once the slide-in finishes, so the
            // duration counts from arrival. A WinForms Timer rejects an Interval of zero or less.
            timer = new System.Windows.Forms.Timer
            {
                Interval = options.GetDuration()
            };
            timer.Tick += tickAlert;
        }

        /// <summary>
        /// Perform proper close animation of closing the window
        /// </summary>
        /// <param name="fireCallback">Whether the options' callback is invoked once closed</param>
        public void Dismiss(bool fireCallback)
        {
            // Do not do anything if already in animation
            if (inAnimation)
                return;
            // The inAnimation check above turns repeat calls into no-ops, such as a click during
            // the slide-out. Stopping the timer here ends the countdown when a click closes the
            // popup early.
            timer.Stop();

            inAnimation = true;
            // Slides from wherever the form is now back to toPoint; the handler below runs once it
            // gets there.
            Animation.ScreenSlide animationMove = new Animation.ScreenSlide(
                form,
                form.Location,
                toPoint,
                animationStyle,
                (sender, e) =>
                {
                    // The form is disposed before either callback runs. The options callback runs
                    // only when fireCallback is true (clicks pass true, tickAlert passes false),
                    // and onClosed runs last.
                    ReleaseResources();
                    if (fireCallback)
                        options.GetCallback()?.Invoke(options.GetTag());

                    // callback to close it from parent's list.
                    onClosed?.Invoke(index);
                });
            animationMove.Start();
        }

        /// <summary>
        /// Perform cleanup of timer, pen and form
        /// </summary>
        public void ReleaseResources()
        {
            if (form != null)
            {
                form.TopMost = false;
                form.Dispose();
            }
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
            }
            if (borderPen != null)
                borderPen.Dispose();
        }

        /// <summary>
        /// Show the message window
        /// </summary>
        /// <param name="p"></param>
        public void ShowAt(Point p)
        {
            // p is the window's bottom-left corner at rest, so its resting top-left is height
            // pixels above p.
            Point fromPoint = new Point(p.X, p.Y - height);
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;

            int middle = screen.Width / 2;
            int tailPos = fromPoint.X + width / 2;
            // Picks the side the window enters from and leaves by. Example on a 1920-wide working
            // area with width 300: X = 810 centres the window at 960, so it uses (810, −height −
            // 10) above the screen. X = 50 uses (−310, Y) off the left edge. X = 1500 uses (1930,
            // Y) off the right edge.
            if (Math.Abs(middle - tailPos) < 20)
            {
                toPoint = new Point(middle - width / 2, -height - 10);
            }
            else if (fromPoint.X < 100)
            {
                toPoint = new Point(-width - 10, fromPoint.Y);
            }
            else
            {
                toPoint = new Point(screen.Width + 10, fromPoint.Y);
            }
            // Shown before the slide starts. ScreenSlide moves it from toPoint to fromPoint and
            // then calls delays.
            form.Show();

            Animation.ScreenSlide animationMove = new Animation.ScreenSlide(
                form,
                toPoint,
                fromPoint,
                animationStyle,
                delays);
            animationMove.Start();
        }

        private void form_Paint(object sender, PaintEventArgs e)
        {
            var self = sender as Control;
            // Draws a 2-pixel dark gray frame around the client area.
            if (borderPen != null)
                e.Graphics.DrawRectangle(borderPen, self.ClientRectangle);
        }

        private void closeClick(object sender, EventArgs e)
        {
            Dismiss(true);
        }

        private void formClosed(object sender, FormClosedEventArgs e)
        {
            // Disposes the timer when the form closes; ReleaseResources may dispose it again,
            // which a component allows.
            if (timer != null)
                timer.Dispose();
        }

        /// <summary>
        /// Start the timeout once the window has slid in
        /// </summary>
        private void delays(object sender, EventArgs e)
        {
            timer.Start();
        }

        /// <summary>
        /// Timer event handle for close of window.
        /// </summary>
        private void tickAlert(object sender, EventArgs e)
        {
            // Stopped first so the timeout acts only once. A timeout dismisses the popup without
            // running the options callback.
            timer.Stop();
            Dismiss(false);
        }
    }
}
