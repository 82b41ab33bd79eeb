/*
 * Shows a borderless modal dialog whose form background is made see-through, so only a drawn
 * surface (modalFrom) and its children appear. The surface is sized from a fraction of the screen
 * working area, or from custom pixel sizes. Content controls registered through the Add methods
 * are kept by name. Footer buttons are kept in an ordered list with an alignment. Neither is shown
 * until a resize runs the layout: that layout fills a scrolling content panel between header and
 * footer, and builds left, center and right button rows in the footer. One timer drives both the
 * fade-in on load and the fade-out on Dismiss, which closes the form when opacity reaches zero.
 */
namespace Alerts
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Lib;
    using NiceViews;
    using Support;
    using Svg.Elements;

    /// <summary>
    /// The form's BackColor equals its TransparencyKey, so the form itself is invisible and
    /// everything visible is drawn by modalFrom and the controls placed on it.
    /// </summary>
    class ModalForm : Form
    {
        /// <summary>
        /// Fractions of the working-area dimension used by ScaleForSize; for example, MEDIUM on a
        /// 1920-pixel-wide working area gives 960.
        /// </summary>
        private const float tinyScale = 0.15f;
        private const float smallScale = 0.3f;
        private const float mediumScale = 0.5f;
        private const float largeScale = 0.75f;
        private const float fullScale = 1f;

        /// <summary>
        /// Size classes for each axis; CUSTOM makes ComputeWidth and ComputeHeight return
        /// modalWidth and modalHeight as given, with no scaling.
        /// </summary>
        private NiceViews.ModalSize width = ModalSize.MEDIUM;
        private NiceViews.ModalSize height = ModalSize.MEDIUM;
        public static System.Drawing.Icon AppIcon;
        /// <summary>
        /// Pixel sizes read only when the matching size class is CUSTOM.
        /// </summary>
        private int modalWidth = 0;
        private int modalHeight = 0;
        /// <summary>
        /// The surface that fills the whole modal; panel2 and the footer button rows are added as
        /// its children, and its click handler is wired to Dismiss.
        /// </summary>
        private RoundedCloseButton modalFrom;
        /// <summary>
        /// Accent color, applied as modalFrom's background and as the background of the footer
        /// button rows.
        /// </summary>
        private Color modalColor = ColorTranslator.FromHtml(StringTable.GetString251());
        private Color textColor = Color.White;

        private const string primaryColor = "#0478B2";
        private const string white = "#ffffff";
        private const string lightBG = "#F5F5F5";
        private const string black = "#000000";

        /// <summary>
        /// Width given to GenerateButton by PrependButton and AppendButton, which fix the height at
        /// 40.
        /// </summary>
        private const int buttonWidth = 100;

        private int horizontalMargin = 20;
        /// <summary>
        /// Spacing unit: half of it is the margin around content controls and footer buttons, and
        /// ComputeContentWidth subtracts one and a half of it from the modal width.
        /// </summary>
        private int padding = 20;
        private string displayText = StringTable.GetString11();
        private bool captionBar = true;
        /// <summary>
        /// Header and footer heights that GetContentBounds subtracts unless compactTop or
        /// compactBottom substitutes padding.
        /// </summary>
        private int captionHeight = 50;
        private int bottomBarHeight = 60;
        private bool compactTop = false;
        private bool compactBottom = false;
        private bool fadeIn = true;
        private bool flashClose = true;
        /// <summary>
        /// Total fade time in milliseconds; the tick interval is this divided by flashInterval, so
        /// 150 gives 5 ms ticks over 30 steps.
        /// </summary>
        private int slideinTime = 150;
        private System.Windows.Forms.Timer flashTimer;
        private int flashInterval = 30;
        /// <summary>
        /// Opacity step per tick, in units of 1/flashInterval: +1 fades in, -1 fades out, and a
        /// negative value makes the tick handler close the form.
        /// </summary>
        private int flashValue = 1;

        /// <summary>
        /// Used as both BackColor and TransparencyKey, so pixels of this color show through.
        /// </summary>
        private Color transColor = ColorTranslator.FromHtml(StringTable.GetString252());
        private Color bannerColor = Color.Lime;
        private double bannerWidth = 0.3;
        /// <summary>
        /// Scrolling panel placed at GetContentBounds; it hosts flowbuttonContainer.
        /// </summary>
        private Panel panel2;
        private Color bottBarCollor = ColorTranslator.FromHtml(StringTable.GetString253());
        /// <summary>
        /// Holds the registered content controls; its maximum width is the content width, so a
        /// wider row wraps.
        /// </summary>
        private FlowLayoutPanel flowbuttonContainer;
        /// <summary>
        /// Registered content controls keyed by unique name; used by layout, GetControl,
        /// CollectValues and ValidateInputs.
        /// </summary>
        private Dictionary<string, Control> addedControls = new Dictionary<string, Control>();
        /// <summary>
        /// Footer controls with their alignment; list order sets their order within each row, and
        /// PrependButton inserts at the front.
        /// </summary>
        private List<KeyValuePair<ItemAlignment, Control>> addedAlignControls = new List<KeyValuePair<ItemAlignment, Control>>();

        public ModalSize WidthSize
        {
            get { return width; }
            set { width = value; }
        }

        public ModalSize HeightSize
        {
            get { return height; }
            set { height = value; }
        }

        public int CustomWidth
        {
            get { return modalWidth; }
            set { modalWidth = value; }
        }

        public int CustomHeight
        {
            get { return modalHeight; }
            set { modalHeight = value; }
        }

        /// <summary>
        /// The setter pushes the color to modalFrom at once; RightLebelResize applies it again on
        /// every resize.
        /// </summary>
        public Color AccentColor
        {
            get { return modalColor; }
            set
            {
                modalColor = value;
                modalFrom.BackgroundColor(value);
            }
        }

        public Color TextColor
        {
            get { return textColor; }
            set
            {
                textColor = value;
                modalFrom.ForeColor = value;
            }
        }

        /// <summary>
        /// Stores the value and forwards it to modalFrom.CornerRadius.
        /// </summary>
        public int HorizontalMargin
        {
            get { return horizontalMargin; }
            set
            {
                horizontalMargin = value;
                modalFrom.CornerRadius(value);
            }
        }

        /// <summary>
        /// The same value is the padding used throughout layout and is also passed to
        /// modalFrom.IconOffset.
        /// </summary>
        public int ContentMargin
        {
            get { return padding; }
            set
            {
                padding = value;
                modalFrom.IconOffset(value);
            }
        }

        /// <summary>
        /// Backed only by modalFrom.BorderWidth, which GetContentBounds uses as the inset on both
        /// left and right of the content area.
        /// </summary>
        public int TitleInset
        {
            get { return modalFrom.BorderWidth(); }
            set { modalFrom.BorderWidth(value); }
        }

        public Color TitleColor
        {
            get { return modalFrom.BorderColor(); }
            set { modalFrom.BorderColor(value); }
        }

        public string Title
        {
            get { return displayText; }
            set
            {
                displayText = value;
                this.modalFrom.Text = value;
            }
        }

        /// <summary>
        /// Stores the flag and passes it to modalFrom.DragEnabled.
        /// </summary>
        public bool ShowHeader
        {
            get { return captionBar; }
            set
            {
                captionBar = value;
                modalFrom.DragEnabled(value);
            }
        }

        public int HeaderHeight
        {
            get { return captionHeight; }
            set
            {
                captionHeight = value;
                modalFrom.HeaderHeight(value);
            }
        }

        public int FooterHeight
        {
            get { return bottomBarHeight; }
            set { bottomBarHeight = value; }
        }

        /// <summary>
        /// Besides shrinking the top of the content area to padding, this passes the flag to
        /// modalFrom.IsHidden.
        /// </summary>
        public bool CompactTop
        {
            get { return compactTop; }
            set
            {
                compactTop = value;
                modalFrom.IsHidden(value);
            }
        }

        /// <summary>
        /// Only affects GetContentBounds, where the footer height is replaced by padding.
        /// </summary>
        public bool CompactBottom
        {
            get { return compactBottom; }
            set { compactBottom = value; }
        }

        public bool AnimateOnShow
        {
            get { return fadeIn; }
            set { fadeIn = value; }
        }

        public bool AnimateOnClose
        {
            get { return flashClose; }
            set { flashClose = value; }
        }

        public int AnimationDuration
        {
            get { return slideinTime; }
            set { slideinTime = value; }
        }

        public Color IndicatorColor
        {
            get { return bannerColor; }
            set { bannerColor = value; }
        }

        public double DimAmount
        {
            get { return bannerWidth; }
            set { bannerWidth = value; }
        }

        /// <summary>
        /// Stores the color and applies it to the content panel at once.
        /// </summary>
        public Color PanelColor
        {
            get { return bottBarCollor; }
            set
            {
                bottBarCollor = value;
                panel2.BackColor = value;
            }
        }

        /// <summary>
        /// The transparency key is set before AllowTransparency is enabled. panel2 and the flow
        /// panel are created here but are attached only by the first layout pass. Setting Font at
        /// the end raises OnFontChanged, which replaces the bold title font set a few lines earlier
        /// with one built on the new font.
        /// </summary>
        public ModalForm()
        {
            TransparencyKey = transColor;
            BackColor = transColor;

            modalFrom = new RoundedCloseButton();
            modalFrom.Font = new Font(this.Font, FontStyle.Bold);
            modalFrom.Text = displayText;
            this.Controls.Add(modalFrom);

            AllowTransparency = true;
            this.WindowState = FormWindowState.Normal;
            this.FormBorderStyle = FormBorderStyle.None;

            modalFrom.AddClicked(new EventHandler(CloseBtnClose_Click));

            panel2 = new Panel
            {

                BackColor = bottBarCollor,
                AutoScroll = true,
            };

            // Left is overwritten with padding / 2 on each layout pass.
            flowbuttonContainer = new FlowLayoutPanel()
            {
                Left = padding,
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };

            flashTimer = new System.Windows.Forms.Timer();
            flashTimer.Tick += flashTimer_Tick;

            this.Font = new Font(StringTable.GetString239(), 12f, FontStyle.Regular);
            ShowInTaskbar = true;

        }

        /// <summary>
        /// Moves opacity by flashValue/flashInterval per tick, clamped to [0,1]. From 0 with step
        /// +1/30, it reaches 1 after about 30 ticks; the clamp absorbs overshoot, so an end value
        /// of exactly 1 or 0 is always reached. Reaching either end stops the timer, and only a
        /// fade-out (negative step) then closes the form.
        /// </summary>
        void flashTimer_Tick(object sender, EventArgs e)
        {
            this.Opacity = Math.Max(0, Math.Min(1, this.Opacity + ((double)flashValue / (double)flashInterval)));
            if (this.Opacity == 1 || this.Opacity == 0)
            {
                flashTimer.Enabled = false;
                if (flashValue < 0)//a negative step means the form is fading out
                    Close();
            }
        }

        /// <summary>
        /// The timer is disposed before the base closing logic runs, so no tick fires after the
        /// form starts closing.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            this.flashTimer.Dispose();
            base.OnFormClosing(e);
        }

        private void CloseBtnClose_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// While any fade is running, in either direction, calls are ignored, so repeated clicks do
        /// not restart the fade-out. This also drops a Dismiss made during the fade-in. With
        /// AnimateOnClose the timer fades the form out and its tick handler closes it; otherwise
        /// the form is closed and disposed at once.
        /// </summary>
        public void Dismiss()
        {
            if (flashTimer.Enabled) return;

            if (flashClose)
            {
                flashTimer.Interval = Math.Max(1, slideinTime / flashInterval);
                flashValue = -1;
                flashTimer.Enabled = true;
            }
            else
            {
                Close();
                this.Dispose();
            }
        }

        /// <summary>
        /// Measured against the working area of the screen that currently holds the form; for
        /// example, SMALL on a 1920 width gives 576.
        /// </summary>
        public int ComputeWidth()
        {

            if (width.Equals(ModalSize.CUSTOM))
            {
                return modalWidth;
            }
            Size oSize = Screen.FromControl(this).WorkingArea.Size;

            return ScaleForSize(this.width, oSize.Width);
        }

        public int ComputeHeight()
        {

            if (height.Equals(ModalSize.CUSTOM))
            {
                return modalHeight;
            }
            Size oSize = Screen.FromControl(this).WorkingArea.Size;
            return ScaleForSize(height, oSize.Height);
        }

        /// <summary>
        /// width available for the content of the modal
        /// </summary>
        /// <returns></returns>
        public int ComputeContentWidth()
        {
            // Subtracts one and a half paddings with integer division: a width of 960 and padding
            // of 20 give 960 - 20 - 10 = 930.
            return ComputeWidth() - this.padding - this.padding / 2;

        }

        /// <summary>
        /// panel holding the controls added to the modal
        /// </summary>
        /// <returns></returns>
        public Control GetButtonFlow()
        {
            return flowbuttonContainer;
        }

        /// <summary>
        /// scales a screen dimension by the percentage of the given size
        /// </summary>
        /// <param name="size"></param>
        /// <param name="scrinSize"></param>
        /// <returns></returns>
        public static int ScaleForSize(NiceViews.ModalSize size, int scrinSize)
        {
            float percentage = 1f;
            switch (size)
            {
                case ModalSize.TINY:
                    percentage = tinyScale;
                    break;
                case ModalSize.SMALL:
                    percentage = smallScale;
                    break;
                case ModalSize.MEDIUM:
                    percentage = mediumScale;
                    break;
                case ModalSize.LARGE:
                    percentage = largeScale;
                    break;
                case ModalSize.FULL:
                    percentage = fullScale;
                    break;

            }
            return Convert.ToInt32(scrinSize * percentage);
        }

        /// <summary>
        /// A full-width strip of captionHeight at the top of the modal.
        /// </summary>
        public Rectangle GetHeaderBounds()
        {
            int borderWidth = ComputeWidth();
            int borderHeight = ComputeHeight();

            return new Rectangle(0, 0, borderWidth, captionHeight);
        }

        /// <summary>
        /// The bottom strip of the modal: a height of 540 and a footer of 60 give top 480, height
        /// 60.
        /// </summary>
        public Rectangle GetFooterBounds()
        {
            int borderWidth = ComputeWidth();
            int borderHeight = ComputeHeight();

            return new Rectangle(0, borderHeight - bottomBarHeight, borderWidth, bottomBarHeight);
        }

        /// <summary>
        /// area of the modal between header and footer where the controls are shown
        /// </summary>
        /// <returns></returns>
        public Rectangle GetContentBounds()
        {
            int borderWidth = ComputeWidth();
            int borderHeight = ComputeHeight();

            int captionTop_HeaderB = compactTop ? padding : captionHeight;

            int captionBottomBarHeight = compactBottom ? borderHeight - captionTop_HeaderB - padding : borderHeight - captionTop_HeaderB - bottomBarHeight;

            return new Rectangle(modalFrom.BorderWidth(), captionTop_HeaderB, borderWidth - modalFrom.BorderWidth() * 2, captionBottomBarHeight);
        }

        /// <summary>
        /// Setting ClientSize can raise OnResize, which runs the full layout. Centering uses only
        /// the working-area size. Opacity is set to 0 before the form becomes visible, so the
        /// fade-in starts from invisible. The window text falls back to a StringTable value when
        /// Title is empty.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Size oSize = Screen.FromControl(this).WorkingArea.Size;

            int width = ComputeWidth();
            int height = ComputeHeight();

            ClientSize = new Size(width, height);
            //center the window on the screen
            Top = (oSize.Height - height) / 2;
            Left = (oSize.Width - width) / 2;
            this.RightLebelResize();
            if (fadeIn)
            {
                flashTimer.Interval = Math.Max(1, slideinTime / flashInterval);
                this.Opacity = 0;
                flashValue = 1;
                flashTimer.Enabled = true;
            }

            base.Visible = true;
            base.BringToFront();

            if (AppIcon != null)
                Icon = AppIcon;

            this.Text = string.IsNullOrEmpty(Title) ? StringTable.GetString11() : Title;
            base.OnLoad(e);


        }

        /// <summary>
        /// The base runs first, then the surface is resized, then content and footer are laid out
        /// against the new size.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            RightLebelResize();
            this.RighttBottomBarResize();
        }


        /// <summary>
        /// Sizes the surface to the computed modal size and centers it in the client area; after
        /// OnLoad the client size equals the modal size, so the offsets are 0. Colors are reapplied
        /// each time.
        /// </summary>
        private void RightLebelResize()
        {
            int width = ComputeWidth();
            int height = ComputeHeight();
            modalFrom.Width = width;
            modalFrom.Height = height;

            modalFrom.Left = (ClientSize.Width - width) / 2;

            modalFrom.Top = (this.ClientRectangle.Height - height) / 2;

            modalFrom.BackgroundColor(modalColor);

            modalFrom.ForeColor = textColor;

            modalFrom.Invalidate();


        }

        /// <summary>
        /// Places the content panel at the content bounds, caps the flow width at the content
        /// width, and refills the flow from addedControls. The flow is cleared first, so it holds
        /// exactly the registered controls after each pass, whenever they were added. The footer
        /// rows are built last.
        /// </summary>
        private void RighttBottomBarResize()
        {
            Rectangle svctvttAvvttBox = GetContentBounds();

            panel2.Location = svctvttAvvttBox.Location;
            panel2.Size = svctvttAvvttBox.Size;
            flowbuttonContainer.Left = padding / 2;
            flowbuttonContainer.MaximumSize = new Size(ComputeContentWidth(), 0);
            modalFrom.Controls.Add(panel2);

            panel2.Controls.Add(flowbuttonContainer);


            flowbuttonContainer.Controls.Clear();
            foreach (Control c in addedControls.Values)
            {
                flowbuttonContainer.Controls.Add(c);
            }
            ControlFactory.KeepWrappedHeight(flowbuttonContainer);

            CreateHorizontal();

        }


        /// <summary>
        /// Builds three new rows per call. The left and center rows flow left to right; the right
        /// row flows right to left, so the first right-aligned entry in the list sits at the far
        /// right. Any alignment other than Left or Center goes to the right row. Only non-empty
        /// rows are added to the surface.
        /// </summary>
        private void CreateHorizontal()
        {
            Rectangle bottomBarRect = GetFooterBounds();

            FlowLayoutPanel leftButtonContainer = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                BackColor = modalColor
            };

            FlowLayoutPanel centerButtonContainer = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                BackColor = modalColor
            };

            FlowLayoutPanel rightButtonContainer = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.RightToLeft,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                BackColor = modalColor
            };


            foreach (var item in addedAlignControls)
            {
                Control ctr = item.Value;
                // Gives every footer control a horizontal margin of half the padding on each side
                // and no vertical margin.
                ctr.Margin = new Padding(padding /2, 0, padding/2, 0 );

                if (item.Key.Equals(Lib.ItemAlignment.Left))
                {
                    leftButtonContainer.Controls.Add(ctr);
                }
                else if (item.Key.Equals(Lib.ItemAlignment.Center))
                {
                    centerButtonContainer.Controls.Add(ctr);
                }
                else
                {
                    rightButtonContainer.Controls.Add(ctr);

                }

            }


            if (leftButtonContainer.Controls.Count > 0)
            {
                modalFrom.Controls.Add(leftButtonContainer);
                // Centers the row vertically in the footer: a footer top of 480, height 60 and row
                // height 40 give 480 + 10 = 490.
                leftButtonContainer.Top = (bottomBarRect.Top + (bottomBarRect.Height - leftButtonContainer.ClientRectangle.Height) / 2);
                leftButtonContainer.Left = bottomBarRect.Left + padding/2;
            }

            if (centerButtonContainer.Controls.Count > 0)
            {
                modalFrom.Controls.Add(centerButtonContainer);
                centerButtonContainer.Top = (bottomBarRect.Top + (bottomBarRect.Height - centerButtonContainer.ClientRectangle.Height) / 2);
                centerButtonContainer.Left = bottomBarRect.Left + (bottomBarRect.Width - centerButtonContainer.ClientRectangle.Width) / 2;
            }

            if (rightButtonContainer.Controls.Count > 0)
            {
                modalFrom.Controls.Add(rightButtonContainer);
                rightButtonContainer.Top = (bottomBarRect.Top + (bottomBarRect.Height - rightButtonContainer.ClientSize.Height) / 2);
                // Right-aligns the row with a half-padding inset: footer left 0, width 960,
                // padding 20 and row width 220 give 960 - 10 - 220 = 730.
                rightButtonContainer.Left = (bottomBarRect.Left + bottomBarRect.Width -padding/2- rightButtonContainer.ClientSize.Width);
            }

        }

        /// <summary>
        /// Passing 0 as the height fraction leaves the control's own height untouched.
        /// </summary>
        public string AddControl(Control control, float widthPercentage = 1, bool dock_up = false, string name = "")
        {
            return AddControlSized(control, widthPercentage, 0, dock_up, name);
        }


        /// <summary>
        /// Registers a control for the content area; it appears on the next layout pass. An empty
        /// name becomes the type name plus a suffix plus the first free integer: if suffixes 0 and
        /// 1 are taken, 2 is used. A duplicate explicit name throws. Sizes are taken from the
        /// current modal size at the time of the call.
        /// </summary>
        public string AddControlSized(Control control, float widthPercentage, float heightPercentage, bool dock_up = false, string name = "")
        {
            if (String.IsNullOrEmpty(name))
            {
                name = control.GetType().Name + StringTable.GetString254();
                int i = 0;
                for (; addedControls.ContainsKey(name + i.ToString()); i++) ;
                name += i.ToString();

            }

            if (addedControls.ContainsKey(name))
            {
                throw new System.Exception(StringTable.GetString255());
            }

            int borderWidth = ComputeContentWidth();
            if (widthPercentage > 0)
            {
                // Width is the content width times the fraction minus half the padding: 930 × 0.5
                // = 465, minus 10, gives 455.
                control.Width = (Convert.ToInt32(((borderWidth) * widthPercentage))) - (padding / 2);


            }
            if (heightPercentage > 0)
            {
                Rectangle centerRect = GetContentBounds();
                // Height is the content height times the fraction minus a full padding: 430 × 0.5
                // - 20 = 195.
                int newHeight = (Convert.ToInt32((centerRect.Height) * heightPercentage)) - (padding);
                control.Height = newHeight;
            }

            int marginLeft = (padding / 2);
            int marginTop = (padding / 2);
            Padding margin = new Padding(marginLeft, marginTop, 0, 0);

            // The right margin takes up the rest of the content width, so the flow panel wraps the
            // next control onto a new line: 930 - 455 - 10 leaves a right margin of 465.
            if (dock_up)
            {
                margin = new Padding(margin.Left, margin.Top, (borderWidth - control.ClientRectangle.Width - margin.Left), 0);

            }
            control.Margin = margin;

            control.Name = name;
            addedControls[name] = control;

            return name;
        }

        /// <summary>
        /// The name returned by AddControl is dropped, so without an explicit name the key used by
        /// GetControl and CollectValues is the generated one.
        /// </summary>
        public TextInputPanel AddTextField(string placeholder, float widthPercentage = 1, string text = "", bool sdock_up = false, string name = "", FieldValidator validator = null)
        {
            TextInputPanel txb = ControlFactory.CreateOptionField(placeholder, 260, 80, 4);
            txb.ValueValidator(validator);
            txb.Input.Text = text;
            AddControl(txb, widthPercentage, sdock_up, name);
            return txb;
        }
        /// <summary>
        /// The dropdown's input is cast to ComboBox; null options add no items, and the text is set
        /// after the items are added.
        /// </summary>
        public DropDownField AddComboField(string placeholder, List<string> options, float widthPercentage = 1, string text = "", bool sdock_up = false, string name = "", FieldValidator validator = null)
        {
            DropDownField comboBox = ControlFactory.CreateDropDownField(placeholder, 260, 80, 4);
            comboBox.ValueValidator(validator);

            ComboBox ctl = comboBox.Input as ComboBox;

            if (options != null)
                ctl.Items.AddRange(options.ToArray());

            ctl.Text = text;
            AddControl(comboBox, widthPercentage, sdock_up, name);
            return comboBox;
        }
        public ControlHost AddHostedField(string placeholder, Control ctrl, float widthPercentage = 1, string text = "", bool sdock_up = false, string name = "", FieldValidator validator = null)
        {
            ControlHost date = ControlFactory.CreateControlHost(placeholder, 260, 80, 4);
            date.SetHostedControl(ctrl);
            date.ValueValidator(validator);
            AddControl(date, widthPercentage, sdock_up, name);
            return date;
        }
        /// <summary>
        /// Builds a PasswordInputPanel and pre-fills its PasswordBox with the given text.
        /// </summary>
        public PasswordInputPanel AddCheckField(string placeholder, float widthPercentage = 1, string text = "", bool sdock_up = false, string name = "", FieldValidator validator = null)
        {
            PasswordInputPanel txb = ControlFactory.CreateInputField(placeholder, 260, 80, 4);
            txb.ValueValidator(validator);
            txb.PasswordBox().Text = text;
            AddControl(txb, widthPercentage, sdock_up, name);
            return txb;
        }

        /// <summary>
        /// minHeight is a fraction of the content height, applied only when autosize is off: 0.25 ×
        /// 430 = 107.5, which rounds to 108, minus padding 20 gives 88. Text is black unless tColor
        /// is given.
        /// </summary>
        public Label AddLabel(string text, bool autosize = false, ContentAlignment alignment = ContentAlignment.TopLeft, float minHeight = 0, float widthPercentage = 1, bool sdock_up = false, string name = "", Color? tColor = null)
        {
            Color tc = tColor ?? Color.Black;
            Label tb = new Label()
            {
                Font = Font,
                TextAlign = alignment,
                Text = text,
                AutoSize = autosize,
                ForeColor = tc
            };
            int borderHeight = GetContentBounds().Height;
            if (!autosize && minHeight > 0)
            {
                tb.Height = Convert.ToInt32(minHeight* borderHeight) - (padding);
            }
            AddControl(tb, widthPercentage, sdock_up, name);
            return tb;
        }

        /// <summary>
        /// Keeps the surface's title font as the bold form of the current form font.
        /// </summary>
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            this.modalFrom.Font = new Font(this.Font, FontStyle.Bold);
        }



        /// <summary>
        /// Appends the button with the caller's alignment and no restyling; it is placed on the
        /// next layout pass.
        /// </summary>
        public void AddAlignedButton(NiceViews.RoundButton btn, ItemAlignment alignment)
        {
            this.addedAlignControls.Add(new KeyValuePair<ItemAlignment, Control>(alignment, btn));

        }
        /// <summary>
        /// Inserting at the front of the right-aligned list puts this button at the far right of
        /// the right row, because that row flows right to left. Empty color strings fall back to
        /// StringTable values parsed by ColorTranslator.FromHtml.
        /// </summary>
        public RoundButton PrependButton(string text, Image image = null, EventHandler h = null, string bgColor = "", string txtColor = "")
        {

            NiceViews.RoundButton btn = this.GenerateButton(text, image, buttonWidth, 40);
            btn.FillColor = ColorTranslator.FromHtml(string.IsNullOrEmpty(bgColor) ? StringTable.GetString256() : bgColor);
            btn.ForeColor = ColorTranslator.FromHtml(string.IsNullOrEmpty(txtColor) ? StringTable.GetString257() : txtColor);
            if (h != null) btn.Click += h;

            addedAlignControls.Insert(0, new KeyValuePair<ItemAlignment, Control>(ItemAlignment.Right, btn));
            return btn;
        }

        /// <summary>
        /// Appended entries go after earlier right-aligned ones, so each new button sits to the
        /// left of those already in the right row.
        /// </summary>
        public RoundButton AppendButton(string text, Image image = null, EventHandler h = null, string bgColor = "", string txtColor = "")
        {

            NiceViews.RoundButton btn = this.GenerateButton(text, image, buttonWidth, 40);
            btn.FillColor = ColorTranslator.FromHtml(string.IsNullOrEmpty(bgColor) ? StringTable.GetString258() : bgColor);
            btn.ForeColor = ColorTranslator.FromHtml(string.IsNullOrEmpty(txtColor) ? StringTable.GetString259() : txtColor);
            if (h != null) btn.Click += h;

            addedAlignControls.Add(new KeyValuePair<ItemAlignment, Control>(ItemAlignment.Right, btn));
            return btn;
        }
        /// <summary>
        /// The handler routes through Dismiss, so the close animation and the ignore-while-fading
        /// rule apply.
        /// </summary>
        public RoundButton AddCancelButton(string name = "Cancel")
        {
            return AppendButton(name, null, new EventHandler(Close_Click), StringTable.GetString11(), StringTable.GetString11());
        }

        /// <summary>
        /// The corner radius is a quarter of the height: 40 gives 10.
        /// </summary>
        private RoundButton GenerateButton(string text, Image image, int width = 150, int height = 40)
        {
            return new NiceViews.RoundButton
            {
                Text = text,
                Image = image,
                Width = width,
                Height = height,
                ImageAlign = ContentAlignment.MiddleLeft,
                FillColor = Color.Blue,

                ForeColor = Color.White,
                Cursor = System.Windows.Forms.Cursors.Hand,
                Font = this.Font,
                Radius = height / 4

            };

        }

        /// <summary>
        /// Returns null for a name that was never registered.
        /// </summary>
        public Control GetControl(string id)
        {

            if (addedControls.ContainsKey(id))
            {
                return addedControls[id];

            }
            return null;
        }

        /// <summary>
        /// enables or disables the aligned buttons of the modal
        /// </summary>
        /// <param name="value"></param>
        public void SetControlsEnabled(bool value)
        {
            foreach (var item in addedAlignControls)
            {
                Control ctr = item.Value;
                ctr.Enabled = value;
            }

        }
        /// <summary>
        /// Every registered control produces one entry under its name: input panels give
        /// DisplayValue(), check boxes give "True" or "False" from bool.ToString, and anything
        /// else, labels included, gives its Text.
        /// </summary>
        public Dictionary<string, string> CollectValues()
        {
            Dictionary<string, string> formData = new Dictionary<string, string>();
            foreach (string item in addedControls.Keys)
            {
                Control ctrl = addedControls[item];
                if (ctrl is BaseInputPanel)
                {
                    formData[item] = (ctrl as BaseInputPanel).DisplayValue();
                }

                else if (ctrl is CheckBox)
                {
                    formData[item] = (ctrl as CheckBox).Checked.ToString();
                }

                else
                {
                    formData[item] = ctrl.Text;
                }

            }

            return formData;
        }


        /// <summary>
        /// Validation does not stop at the first failure; every BaseInputPanel runs Validate, and
        /// the result is false if any of them fails.
        /// </summary>
        public bool ValidateInputs()
        {
            bool valid = true;

            foreach (string item in addedControls.Keys)
            {
                Control ctrl = addedControls[item];
                if (ctrl is BaseInputPanel && !(ctrl as BaseInputPanel).Validate())
                {
                    valid = false;
                }

            }

            return valid;
        }
        /// <summary>
        /// Handler for AddCancelButton.
        /// </summary>
        private void Close_Click(object sender, EventArgs e)
        {
            Dismiss();
        }

    }
}
