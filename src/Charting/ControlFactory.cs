/*
 * Builds themed WinForms controls and dialogs with shared fonts, colors and sizes, and hands them
 * back ready for the caller to place. Most builders stand alone, but some compose others:
 * CreateBrowserPanel uses CreateExpandablePanel, whose toggle keeps its content in Tag for
 * ToggleExpandPanel to show or hide, and the dialog helpers start from CreateModal. Controls that
 * carry text are sized by measuring that text in their font and adding fixed padding. Shared state
 * is limited to static colors, a panel margin and one tooltip used by every expand toggle.
 */
using Alerts;
using App.Services;
using Lib;
using NiceViews;
using Support;
using Svg.Elements;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Charting
{
    class ControlFactory
    {
        /// <summary>
        /// DefaultLineWidth is passed to AddLabel in ShowMessageDialog. MinimumLineWidth is the
        /// one-pixel thickness of divider and separator lines.
        /// </summary>
        public const int DefaultLineWidth = 1;
        public const int DefaultRowHeight = 25;
        public const int MinimumLineWidth = 1;
        const int SmallSpacing = 4;
        const int MediumSpacing = 10;
        const int LabelSpacing = 15;
        /// <summary>
        /// Sets both the expand toggle's size and the browser's left margin, so browser content
        /// starts to the right of the toggle icon.
        /// </summary>
        const int ToggleIconSize = 20;
        const int CaptionOffset = 20;
        const int ItemSpacing = 7;
        const int LargeSpacing = 10;
        /// <summary>
        /// Zero serves as the default position and, in CreateCaptionLabel, as the signal to measure
        /// a width or height from the text.
        /// </summary>
        const int NoOffset = 0;
        public static LineLabel CreateLineLabel(string text, int width, int top = NoOffset, int left = NoOffset)
        {
            return new LineLabel()
            {
                Font = AppFonts.BaseBoldFont,
                ForeColor = ThemeColors.ShadowColor,
                LineColor = ThemeColors.AccentBase,
                Text = text,
                Width = width,
                Height = DefaultRowHeight,
                Left = left,
                Top = top
            };
        }

        /// <summary>
        /// Width is the larger of minWidth and the measured text plus 10, so text measuring 60 with
        /// minWidth 40 gives 70. Radius is half the height, which fully rounds the ends. The text
        /// color is picked from the fill color for contrast, and any image is tinted with that same
        /// text color.
        /// </summary>
        public static RoundButton CreateRoundButton(string text, int minWidth = NoOffset, int height = 40, int left = NoOffset, int top = NoOffset, Color? color = null, Image image = null)
        {
            Color fillColor = color ?? AppConfig.AccentColor;
            int buttonHeight = height;
            int width = Math.Max(minWidth, TextRenderer.MeasureText(text, AppFonts.BaseFont).Width + 10);
            var button = new RoundButton()
            {
                Left = left,
                Top = top,
                Height = buttonHeight,
                Radius = buttonHeight / 2,
                Width = width,
                Text = text,
                FillColor = fillColor,
                Font = AppFonts.BaseFont,
                ForeColor = CustomGraphics.ForeColorFromBackColor(fillColor),
                Cursor = Cursors.Hand,
                TextAlign = System.Drawing.ContentAlignment.MiddleCenter,
                ImageAlign = System.Drawing.ContentAlignment.MiddleLeft,
                ImagePad = 6,
                TextPad = 2,
                AnchorTextToImage = false
            };
            if (image != null)
            {
                button.Image = CustomGraphics.Tint(image, button.ForeColor);
            }
            return button;
        }

        /// <summary>
        /// Measures the text with a Graphics from the new button and adds 10 to each dimension,
        /// keeping the larger of that and each minimum. A 52.4 by 17.8 measurement rounds to 52 and
        /// 18, giving 62 by 28 unless a minimum is larger.
        /// </summary>
        public static System.Windows.Forms.Button CreateButton(string text, int minWidth = NoOffset, int minHeight = NoOffset, int top = NoOffset, int left = NoOffset)
        {
            var font = AppFonts.BaseFont;
            var button = new Button()
            {
                Text = text,
                Cursor = Cursors.Hand,
                Top = top,
                Left = left,
                FlatStyle = FlatStyle.Popup,
                BackColor = ButtonColor,
                ForeColor = Color.White,
                Font = font
            };
            var size = button.CreateGraphics().MeasureString(text, AppFonts.BaseFont);
            var textWidth = Convert.ToInt32(size.Width) + 10;
            var textHeight = Convert.ToInt32(size.Height) + 10;
            minWidth = Math.Max(minWidth, textWidth);
            minHeight = Math.Max(minHeight, textHeight);
            button.Width = minWidth;
            button.Height = minHeight;
            return button;
        }

        /// <summary>
        /// AutoSize is off so the computed size stays fixed. Only a dimension passed as zero is
        /// measured: width becomes text width plus 15 and height becomes text height plus 4. A
        /// nonzero argument is kept as given.
        /// </summary>
        public static System.Windows.Forms.Label CreateCaptionLabel(string text, int top = NoOffset, int left = NoOffset, int width = NoOffset, int height = NoOffset, System.Drawing.Font font = null)
        {
            font = OrDefaultFont(font);
            var label = new Label()
            {
                Text = text,
                Top = top,
                Left = left,
                AutoSize = false,
                Font = font,
                ForeColor = ThemeColors.DefaultText,
                TextAlign = ContentAlignment.MiddleLeft
            };
            // Measuring is skipped entirely when both sizes are supplied; with width 0 and height
            // 30 only the width is measured.
            if (width == NoOffset || height == NoOffset)
            {
                var size = label.CreateGraphics().MeasureString(text, font);
                width = width == NoOffset ? Convert.ToInt32(size.Width) + 15 : width;
                height = height == NoOffset ? Convert.ToInt32(size.Height) + 4 : height;
            }
            label.Width = width;
            label.Height = height;
            return label;
        }

        /// <summary>
        /// Uses the same plus-15 padding as CreateCaptionLabel, so a label resized after its text
        /// changes matches labels built there. Height is left alone.
        /// </summary>
        public static void FitLabelWidth(Label label)
        {
            var size = label.CreateGraphics().MeasureString(label.Text, label.Font);
            var width = Convert.ToInt32(size.Width) + 15;
            label.Width = width;
        }

        private static Font OrDefaultFont(Font font)
        {
            if (font == null)
            {
                font = AppFonts.BaseFont;
            }
            return font;
        }

        /// <summary>
        /// DropDownList limits the box to its items, so no free text can be typed.
        /// </summary>
        public static System.Windows.Forms.ComboBox CreateDropDown(int width, int top = NoOffset, int left = NoOffset, System.Drawing.Font font = null)
        {
            font = OrDefaultFont(font);
            return new ComboBox()
            {
                Width = width,
                Top = top,
                Left = left,
                Font = font,
                DropDownStyle = ComboBoxStyle.DropDownList,
                Margin = new Padding(0)
            };
        }

        /// <summary>
        /// Lays out a 25-high panel with the caption centered and a one-pixel line on each side.
        /// Width 400 with a 100-wide caption gives lineWidth 150: the left line spans 0 to 150, the
        /// caption 150 to 250, and the right line runs from the caption's right edge to 400.
        /// </summary>
        public static Panel CreateDividerHeader(string text, int width, int top = NoOffset, int left = NoOffset)
        {
            int height = 25;
            // The left of 25 given here is replaced below once lineWidth is known; only the
            // measured size is used.
            var caption = CreateCaptionLabel(text, NoOffset, 25, NoOffset, NoOffset, AppFonts.BaseFont);
            caption.TextAlign = ContentAlignment.MiddleCenter;
            caption.ForeColor = HeaderTextColor;
            int lineWidth = (width - caption.Width) / 2;
            // Places the lines at the caption's vertical middle, so a 21-high caption puts them at
            // 9.
            int lineTop = caption.Height / 2 - MinimumLineWidth;
            caption.Left = lineWidth;
            caption.Top = NoOffset;
            var panel = new Panel()
            {
                Width = width,
                Height = height,
                Top = top,
                Left = left
            };
            var leftLine = new Label()
            {
                Height = MinimumLineWidth,
                BackColor = SeparatorColor,
                Width = lineWidth,
                Left = NoOffset,
                Top = lineTop
            };
            var rightLine = new Label()
            {
                Height = MinimumLineWidth,
                BackColor = SeparatorColor,
                Width = lineWidth,
                Left = caption.Right,
                Top = lineTop
            };
            panel.Controls.Add(caption);
            panel.Controls.Add(leftLine);
            panel.Controls.Add(rightLine);
            return panel;
        }

        public static Label CreateSeparatorLine(int width, int top = NoOffset, int left = NoOffset, Color? color = null)
        {
            Color lineColor = color ?? SeparatorColor;
            return new Label()
            {
                Height = MinimumLineWidth,
                BackColor = lineColor,
                Width = width,
                Left = left,
                Top = top
            };
        }

        /// <summary>
        /// ShowUpDown swaps the calendar drop-down for a spinner; the format and initial text come
        /// from StringTable.
        /// </summary>
        public static System.Windows.Forms.DateTimePicker CreateDatePicker(int width = NoOffset, int top = NoOffset, int left = NoOffset)
        {
            return new DateTimePicker()
            {
                Width = width,
                Left = left,
                Top = top,
                Font = AppFonts.BaseFont,
                Format = DateTimePickerFormat.Custom,
                CustomFormat = StringTable.GetString227(),
                ShowUpDown = true,
                Text = StringTable.GetString240()
            };
        }

        /// <summary>
        /// Stacks a collapsible header above a WebBrowser in a top-down, auto-sizing panel. The
        /// browser is returned through the out parameter for the caller to load, and the header's
        /// toggle hides or shows it. The ResizeHandler handlers are wired here for panel resize and
        /// document completion.
        /// </summary>
        public static FlowLayoutPanel CreateBrowserPanel(string title, out System.Windows.Forms.WebBrowser browser, System.Windows.Forms.Label extra = null, bool visible = true, int top = NoOffset)
        {
            var panel = new FlowLayoutPanel()
            {
                Left = NoOffset,
                Top = top,
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Visible = visible,
                Margin = PanelMargin
            };
            panel.Resize += ResizeHandler.StretchLastMinWidth_Resize;
            browser = new System.Windows.Forms.WebBrowser()
            {
                AllowWebBrowserDrop = false,
                Margin = new System.Windows.Forms.Padding(ToggleIconSize, NoOffset, NoOffset, NoOffset),
                Left = NoOffset,
                ScrollBarsEnabled = false,
                ScriptErrorsSuppressed = true,
                WebBrowserShortcutsEnabled = false,
                IsWebBrowserContextMenuEnabled = false,
                Height = 30
            };
            // The header is added before the browser so it sits above it in the top-down flow; the
            // browser is not placed inside the header.
            var header = CreateExpandablePanel(title, browser, extra);
            panel.Controls.Add(header);
            browser.DocumentCompleted += ResizeHandler.WebBrowser_DocumentCompleted;

            panel.Controls.Add(browser);
            return panel;
        }

        /// <summary>
        /// Builds only the header row, left to right: toggle icon, bold title and optional extra
        /// label. The content is stored in the toggle's Tag and is not added to this panel, so the
        /// caller must place it. The down arrow and expanded tooltip assume the content starts
        /// visible.
        /// </summary>
        public static System.Windows.Forms.FlowLayoutPanel CreateExpandablePanel(string title, Control content, System.Windows.Forms.Label extra = null)
        {
            var panel = new System.Windows.Forms.FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink
            };
            var toggle = new PictureBox()
            {
                SizeMode = PictureBoxSizeMode.Zoom,
                Width = ToggleIconSize,
                Height = ToggleIconSize,
                Cursor = Cursors.Hand
            };
            HintToolTip.SetToolTip(toggle, StringTable.GetExpandedToolTip());
            toggle.Image = TestCentre.Properties.Resources.arrow_down;
            var titleLabel = new Label()
            {
                Text = title,
                AutoSize = true,
                Font = AppFonts.BaseBoldFont,
                ForeColor = System.Drawing.Color.Black
            };
            toggle.Click += ToggleExpandPanel;
            panel.Controls.Add(toggle);
            panel.Controls.Add(titleLabel);
            // ToggleExpandPanel reads this Tag on each click to find what to show or hide.
            toggle.Tag = content;
            if (extra != null)
            {
                panel.Controls.Add(extra);
            }
            return panel;
        }

        /// <summary>
        /// Expects sender to be a PictureBox whose Tag is the Control to toggle; otherwise a cast
        /// yields null and a NullReferenceException follows. Flips the content's visibility, then
        /// shows the down arrow and expanded tooltip if the content just became visible, or the
        /// right arrow and collapsed tooltip if it was hidden.
        /// </summary>
        public static void ToggleExpandPanel(object sender, EventArgs e)
        {
            var content = (sender as Control).Tag as Control;
            bool wasVisible = content.Visible;
            content.Visible = !wasVisible;
            var toggle = sender as PictureBox;
            if (!wasVisible)
            {
                toggle.Image = TestCentre.Properties.Resources.arrow_down;
                HintToolTip.SetToolTip(toggle, StringTable.GetExpandedToolTip());
            }
            else
            {
                toggle.Image = TestCentre.Properties.Resources.arrow_right;
                HintToolTip.SetToolTip(toggle, StringTable.GetCollapsedToolTip());
            }
        }

        /// <summary>
        /// Image-and-text button that is SecondaryBackground at rest and AccentBase when active.
        /// Draw runs last so the rendering reflects every property set before it. This is the only
        /// item builder here that sets ItemHeight, at 36.
        /// </summary>
        public static ImageTextButton CreateAlignedItem(string text, System.Drawing.Image image, ItemAlignment alignment, string toolTip = "", int size = 26)
        {
            var item = new ImageTextButton(text, image, size);
            item.NormalBackColor = ThemeColors.SecondaryBackground;
            item.ActiveBackColor = ThemeColors.AccentBase;
            item.NormalForeColor = Color.WhiteSmoke;
            item.ActiveForeColor = Color.White;
            item.Font = AppFonts.BaseBoldFont;
            item.Alignment = alignment;
            item.ToolTipText = toolTip;
            item.ItemHeight = 36;
            item.Draw();
            return item;
        }

        /// <summary>
        /// Same setup as CreateAlignedItem, with the rest and active backgrounds swapped and no
        /// ItemHeight set.
        /// </summary>
        public static ImageTextHoverButton CreateAlternateItem(string text, System.Drawing.Image image, ItemAlignment alignment, string toolTip = "", int size = 26)
        {
            var item = new ImageTextHoverButton(text, image, size);
            item.NormalBackColor = ThemeColors.AccentBase;
            item.ActiveBackColor = ThemeColors.SecondaryBackground;
            item.NormalForeColor = Color.WhiteSmoke;
            item.ActiveForeColor = Color.White;
            item.Font = AppFonts.BaseBoldFont;
            item.Alignment = alignment;
            item.ToolTipText = toolTip;
            item.Draw();
            return item;
        }

        /// <summary>
        /// Uses the same color scheme as CreateAlternateItem on a ToggleSwitch, which takes no
        /// image.
        /// </summary>
        public static ToggleSwitch CreateCompactItem(string text, ItemAlignment alignment, string toolTip = "", int size = 26)
        {
            var item = new ToggleSwitch(text, size);
            item.NormalBackColor = ThemeColors.AccentBase;
            item.ActiveBackColor = ThemeColors.SecondaryBackground;
            item.NormalForeColor = Color.WhiteSmoke;
            item.ActiveForeColor = Color.White;
            item.Font = AppFonts.BaseBoldFont;
            item.Alignment = alignment;
            item.ToolTipText = toolTip;
            item.Draw();
            return item;
        }

        /// <summary>
        /// Every dialog helper here starts from this, so all dialogs share the base font, header
        /// and panel colors, and the app icon.
        /// </summary>
        public static ModalForm CreateModal(ModalSize width = ModalSize.MEDIUM, ModalSize height = ModalSize.MEDIUM)
        {
            var modal = new ModalForm()
            {
                Font = AppFonts.BaseFont
            };
            modal.WidthSize = width;
            modal.HeightSize = height;
            modal.AccentColor = ThemeColors.HeaderBackground;
            modal.PanelColor = ThemeColors.InfoColor;
            modal.Icon = AppConfig.LogoIcon;
            return modal;
        }

        /// <summary>
        /// Wraps target in a FilledTextBox 36 high with corner radius 10; fillPercent is passed
        /// through unchanged.
        /// </summary>
        public static FilledTextBox CreateDialogButton(Control target, string text, int width, int fillPercent, int left = NoOffset)
        {
            var box = new FilledTextBox(target);
            box.FillPercent = fillPercent;
            box.Text = text;
            box.Font = AppFonts.BaseFont;
            box.ForeColor = Color.Black;
            box.Width = width;
            box.Height = 36;
            box.CornerRadius = 10;
            box.FillColor = ThemeColors.FooterColor;
            box.Margin = new System.Windows.Forms.Padding(4);
            box.Left = left;
            return box;
        }

        /// <summary>
        /// Builds the Regex once, so an invalid pattern throws here at attach time rather than
        /// while typing. IsMatch succeeds if any part of the text matches, so an unanchored \d
        /// accepts "a1"; checking the whole text takes ^ and $ in the pattern.
        /// </summary>
        public static void AttachInputValidator(TextInputPanel panel, string pattern, string errorText = "Invalid Input")
        {
            var regex = new Regex(pattern);
            // The check runs on TextChanged, after the change reaches the box, so it tests the
            // current text.
            panel.InnerTextBox().TextChanged += (sender, args) =>
            {
                var text = panel.InnerTextBox().Text;
                if (!regex.IsMatch(text))
                {
                    panel.HasError(true);
                    panel.Caption(errorText);
                    return;
                }
                // A valid entry clears the error and replaces the caption, so an earlier error
                // text does not remain.
                panel.HasError(false);
                panel.Caption(StringTable.GetString11());
            };
        }

        /// <summary>
        /// The callback receives the clicked item's Text, so callers compare it against the same
        /// StringTable texts used to build the items. A null onSelect is ignored.
        /// </summary>
        public static System.Windows.Forms.ContextMenuStrip CreateImportMenu(Action<string> onSelect)
        {
            var menu = new System.Windows.Forms.ContextMenuStrip()
            {
                Items =
                {
                    {
                        StringTable.GetImportExcelText(),
                        TestCentre.Properties.Resources.xls_import
                    },
                    {
                        StringTable.GetImportCsvText(),
                        TestCentre.Properties.Resources.csv_import
                    },
                    {
                        StringTable.GetImportLinkText(),
                        TestCentre.Properties.Resources.link
                    }
                }
            };
            menu.ItemClicked += (sender, args) =>
            {
                onSelect?.Invoke(args.ClickedItem.Text);
            };
            menu.Cursor = Cursors.Hand;
            return menu;
        }

        /// <summary>
        /// Shows a small modal message with a cancel button. A confirm button is added through
        /// PrependButton only when buttonText is non-empty; it dismisses the dialog and then calls
        /// onConfirm with it. Close animation is off when onConfirm is supplied. ShowDialog blocks
        /// until the dialog closes, using owner as parent when one is given.
        /// </summary>
        public static void ShowMessageDialog(string message, string title, string buttonText = "", Action<ModalForm> onConfirm = null, Form owner = null)
        {
            var dialog = CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(message, false, System.Drawing.ContentAlignment.MiddleCenter, DefaultLineWidth, 1f, false, StringTable.GetString11(), null);
            dialog.AddCancelButton(StringTable.GetString217());
            if (!string.IsNullOrEmpty(buttonText))
            {
                dialog.PrependButton(buttonText, null, (sender, args) =>
                {
                    dialog.Dismiss();
                    onConfirm?.Invoke(dialog);
                }, StringTable.GetString11(), StringTable.GetString11());
            }
            dialog.Title = title;
            dialog.AnimateOnShow = true;
            dialog.AnimateOnClose = onConfirm == null;
            if (owner != null)
            {
                dialog.ShowDialog(owner);
                return;
            }
            dialog.ShowDialog();
        }

        /// <summary>
        /// Unlike CreateDatePicker, keeps the default format and the calendar drop-down.
        /// </summary>
        public static System.Windows.Forms.DateTimePicker CreateWideDatePicker(int width = 100, int left = NoOffset, int top = NoOffset)
        {
            return new DateTimePicker()
            {
                Font = AppFonts.BaseFont,
                Width = width,
                Left = left,
                Top = top
            };
        }

        /// <summary>
        /// Text color follows the theme's default text color.
        /// </summary>
        public static CheckBox CreateCheckBox(string text, int width = 30, int left = NoOffset, int top = NoOffset)
        {
            return new CheckBox()
            {
                Text = text,
                Width = width,
                Left = left,
                Top = top,
                Font = AppFonts.BaseFont,
                ForeColor = ThemeColors.DefaultText
            };
        }

        /// <summary>
        /// Read-only grid with no row adding, deleting or column reordering. It has a fixed 32-high
        /// header row, columns sized to all cells, and rows alternating WhiteSmoke and White.
        /// </summary>
        public static DataGridView CreateGrid(int width = 200, int height = 400)
        {
            return new DataGridView()
            {
                Width = width,
                Height = height,
                Font = AppFonts.BaseFont,
                BorderStyle = BorderStyle.None,
                ColumnHeadersHeight = 32,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                BackgroundColor = System.Drawing.Color.White,
                AllowUserToDeleteRows = false,
                AllowUserToAddRows = false,
                AllowUserToOrderColumns = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                ReadOnly = true,
                ForeColor = Color.Black,
                RowsDefaultCellStyle =
                {
                    BackColor = Color.WhiteSmoke
                },
                AlternatingRowsDefaultCellStyle =
                {
                    BackColor = Color.White
                },
                ColumnHeadersDefaultCellStyle =
                {
                    Font = AppFonts.BaseBoldFont,
                    ForeColor = Color.Black
                }
            };
        }

        /// <summary>
        /// Same settings as CreateGrid, applied to a DataGridViewEx.
        /// </summary>
        public static DataGridViewEx CreateExtendedGrid(int width = 200, int height = 400)
        {
            return new DataGridViewEx()
            {
                Width = width,
                Height = height,
                Font = AppFonts.BaseFont,
                BorderStyle = BorderStyle.None,
                ColumnHeadersHeight = 32,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing,
                BackgroundColor = System.Drawing.Color.White,
                AllowUserToDeleteRows = false,
                AllowUserToAddRows = false,
                AllowUserToOrderColumns = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
                ReadOnly = true,
                ForeColor = Color.Black,
                RowsDefaultCellStyle =
                {
                    BackColor = Color.WhiteSmoke
                },
                AlternatingRowsDefaultCellStyle =
                {
                    BackColor = Color.White
                },
                ColumnHeadersDefaultCellStyle =
                {
                    Font = AppFonts.BaseBoldFont,
                    ForeColor = Color.Black
                }
            };
        }

        /// <summary>
        /// Tints each image with AccentBase and resizes it to 28 by 28. ImageScaling None keeps
        /// that size, and it is set on items without images too.
        /// </summary>
        public static void TintMenuIcons(ContextMenuStrip menu)
        {
            foreach (ToolStripItem item in menu.Items)
            {
                if (item.Image != null)
                {
                    item.Image = CustomGraphics.ResizeImage(CustomGraphics.Tint(item.Image, ThemeColors.AccentBase), new Size(28, 28), true);
                }
                item.ImageScaling = ToolStripItemImageScaling.None;
            }
        }

        /// <summary>
        /// CornerRadius is a quarter of the height, so 40 gives 10. Percent is passed to the bar
        /// unchanged.
        /// </summary>
        public static TwoToneBar CreateHeaderBar(string text, int width = 400, int height = 40, int percent = 30)
        {
            var bar = new TwoToneBar();
            bar.LeftText = text;
            bar.Width = width;
            bar.Height = height;
            bar.LeftColor = ThemeColors.FooterColor;
            bar.LeftTextColor = Color.Black;
            bar.RightColor = ThemeColors.BaseBackground;
            bar.RightTextColor = Color.Black;
            bar.Percent = percent;
            bar.Font = AppFonts.BaseFont;
            bar.CornerRadius = height / 4;
            return bar;
        }

        /// <summary>
        /// Only the font is set, so size, position and format are the control's defaults.
        /// </summary>
        public static System.Windows.Forms.DateTimePicker CreateBlankDatePicker()
        {
            return new DateTimePicker()
            {
                Font = AppFonts.BaseFont
            };
        }

        /// <summary>
        /// Builds a small dialog with from and to pickers but does not show it. Apply dismisses it
        /// and passes onApply a description plus the range in two forms.
        /// </summary>
        public static ModalForm CreateDateRangeDialog(string subject, Action<string, int, int, long, long> onApply)
        {
            var dialog = CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            var fromPicker = CreateBlankDatePicker();
            var toPicker = CreateBlankDatePicker();
            dialog.AddLabel(StringTable.GetFromDateLabel(), false, System.Drawing.ContentAlignment.TopLeft, NoOffset, 0.3f, false, StringTable.GetString11(), null);
            dialog.AddControl(fromPicker, 0.7f, false, StringTable.GetString11());
            dialog.AddLabel(StringTable.GetToDateLabel(), false, System.Drawing.ContentAlignment.TopLeft, NoOffset, 0.3f, false, StringTable.GetString11(), null);
            dialog.AddControl(toPicker, 0.7f, false, StringTable.GetString11());
            dialog.Title = StringTable.GetDateRangeTitle();
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetApplyText(), null, (sender, args) =>
            {
                dialog.Dismiss();
                // Each picked value goes from FILETIME through Common.CSharpToPhPTime and is cut
                // to int.
                int from = (int)Common.CSharpToPhPTime(fromPicker.Value.ToFileTime());
                int to = (int)Common.CSharpToPhPTime(toPicker.Value.ToFileTime());
                // From is rounded down to a multiple of 86400, and to is extended to the last
                // second of its 86400 block, so both end days are fully covered. For example,
                // 1700050000 becomes 1700006400 as a start, or 1700092799 as an end.
                from = from / 86400 * 86400;
                to = to / 86400 * 86400 + 86399;
                // Both dates are formatted as local time with StringTable's date format, joined by
                // fixed StringTable texts.
                string description = StringTable.GetRangePrefix() + subject + StringTable.GetRangeInfix() + fromPicker.Value.ToLocalTime().ToString(StringTable.GetRangeDateFormat()) + StringTable.GetRangeSeparator() + toPicker.Value.ToLocalTime().ToString(StringTable.GetRangeDateFormat());
                // The last two arguments are the raw FILETIME values, not rounded to day
                // boundaries.
                onApply?.Invoke(description, from, to, fromPicker.Value.ToFileTime(), toPicker.Value.ToFileTime());
            }, StringTable.GetString11(), StringTable.GetString11());
            return dialog;
        }

        /// <summary>
        /// Adds the same from and to rows as CreateDateRangeDialog to an existing dialog, without
        /// buttons. Index 0 is the from picker and index 1 the to picker.
        /// </summary>
        public static System.Windows.Forms.DateTimePicker[] AddDateRangeRows(ModalForm dialog)
        {
            var fromPicker = CreateBlankDatePicker();
            var toPicker = CreateBlankDatePicker();
            dialog.AddLabel(StringTable.GetFromDateLabel(), false, System.Drawing.ContentAlignment.TopLeft, NoOffset, 0.3f, false, StringTable.GetString11(), null);
            dialog.AddControl(fromPicker, 0.7f, false, StringTable.GetString11());
            dialog.AddLabel(StringTable.GetToDateLabel(), false, System.Drawing.ContentAlignment.TopLeft, NoOffset, 0.3f, false, StringTable.GetString11(), null);
            dialog.AddControl(toPicker, 0.7f, false, StringTable.GetString11());
            return new System.Windows.Forms.DateTimePicker[] { fromPicker, toPicker };
        }

        /// <summary>
        /// Same browser restrictions as CreateBrowserPanel, with explicit position and size and no
        /// event handlers.
        /// </summary>
        public static System.Windows.Forms.WebBrowser CreateBrowser(int left = NoOffset, int top = NoOffset, int width = 100, int height = 50)
        {
            return new System.Windows.Forms.WebBrowser()
            {
                Left = left,
                Top = top,
                Height = height,
                Width = width,
                AllowWebBrowserDrop = false,
                ScrollBarsEnabled = false,
                ScriptErrorsSuppressed = true,
                WebBrowserShortcutsEnabled = false,
                IsWebBrowserContextMenuEnabled = false
            };
        }

        /// <summary>
        /// Width is text width plus twice the text height, about one height of padding per side,
        /// and height is text height plus 8. A 50 by 16 text gives 82 by 24. Text color is picked
        /// from the fill for contrast.
        /// </summary>
        public static RoundedLabel CreateTag(string text, Color? backColor = default, System.Drawing.Font font = null)
        {
            font = font == null ? AppFonts.BaseFont : font;
            Color fillColor = backColor ?? ThemeColors.PanelHighlight;
            Color foreColor = CustomGraphics.ForeColorFromBackColor(fillColor);
            SizeF size = CustomGraphics.TextSize(text, font, 0, 0);
            var tag = new RoundedLabel()
            {
                Text = text,
                ForeColor = foreColor
            };
            tag.FillColor = fillColor;
            tag.Font = font;
            tag.Width = Convert.ToInt32(size.Width + size.Height * 2f);
            tag.Height = Convert.ToInt32(size.Height) + 8;
            tag.TextAlign = ContentAlignment.MiddleCenter;
            return tag;
        }

        /// <summary>
        /// A 32-high round button, so radius 16, at least 40 wide, with its image centered.
        /// Position is set afterwards because the factory call passes zero offsets.
        /// </summary>
        public static RoundButton CreateImageButton(int left = NoOffset, int top = NoOffset)
        {
            RoundButton button = CreateRoundButton(StringTable.GetString11(), 40, 32, NoOffset, NoOffset, ThemeColors.AddColor, TestCentre.Properties.Resources.arrow_down1);
            button.ImageAlign = ContentAlignment.MiddleCenter;
            button.Left = left;
            button.Top = top;
            return button;
        }

        /// <summary>
        /// One tooltip instance serves every toggle built here; each toggle gets its own text
        /// through SetToolTip.
        /// </summary>
        public static ToolTip HintToolTip = new ToolTip()
        {
            IsBalloon = true
        };
        /// <summary>
        /// Static initializers run before the class is first used, so both HTML colors are read
        /// from StringTable once.
        /// </summary>
        static Color ButtonColor = System.Drawing.ColorTranslator.FromHtml(StringTable.GetButtonColorHtml());
        static Color ButtonTextColor = Color.White;
        /// <summary>
        /// Caption color for CreateDividerHeader.
        /// </summary>
        static Color HeaderTextColor = Color.FromArgb(255, 192, 255, 255);
        /// <summary>
        /// Default color for divider and separator lines; public so callers can match it.
        /// </summary>
        public static Color SeparatorColor = System.Drawing.ColorTranslator.FromHtml(StringTable.GetSeparatorColorHtml());
        /// <summary>
        /// Margin for the panel built by CreateBrowserPanel: 20 left and right, 5 on top.
        /// </summary>
        static System.Windows.Forms.Padding PanelMargin = new System.Windows.Forms.Padding(20, 5, 20, 0);
    }
}
