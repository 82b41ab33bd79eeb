/*
 * Shows a window of statistic cards for one course group, with a drop-down of the group's
 * subjects, a scrolling card area and a save button. Changing the drop-down looks up the group's
 * content entry and the folder named by the chosen text, then starts an asynchronous summary
 * build. StatisticsFinishedEventHandler stores the result, and the parameterless save_btn_Click
 * rebuilds the cards from it. If the entry, its protected store or the folder is missing,
 * ShowStatistics hides the cards and shows a centred message instead. BuildForm must run first,
 * because it creates every control the handlers touch.
 */
namespace App.Services
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SkiaSharp;
    using Alerts;
    using Support;
    using Svg.Elements;
    using TestCentre.Properties;

    class ContentStatsForm
    {
        /// <summary>
        /// Supplies the window title (Regno and Name), the drop-down items (GetSubjects), the
        /// content code checked on each selection and the Key passed to the summary build.
        /// </summary>
        private CourseGroup test_centre;

        public ContentStatsForm(CourseGroup testCentre)
        {
            test_centre = testCentre;
        }

        /// <summary>
        /// These are starting values only: BuildForm replaces form_width, form_height and
        /// item_width from the screen size. item_spacing stays 16 and sets card padding, corner
        /// radius and the flow panel's left inset.
        /// </summary>
        int form_width = 600, form_height = 400, item_width = 200, item_spacing = 16;
        private string item_family;
        private Form form;
        private DropDownField content_code_selector;
        private FlowLayoutPanel flow_layout_panel;
        private Label label_prompt;
        private NiceViews.RoundButton save_btn;

        public void BuildForm()
        {

            string form_text = test_centre.Regno + StringTable.TitleSeparator() + test_centre.Name + StringTable.StatsTitleSuffix();
            // On a 1920 by 1080 screen the form is 1280 by 810, and each card is 1280 / 2 - 16 * 3
            // = 592 wide, a little under half the form.
            form_width = ScreenMetrics.GetScreenWidth() * 2 / 3;
            form_height = ScreenMetrics.GetScreenHeight() * 3 / 4;
            item_width = form_width / 2 - item_spacing * 3;

            form = new Form
            {
                Text = form_text,
                StartPosition = FormStartPosition.CenterScreen,
                Width = form_width,
                Height = form_height,
                FormBorderStyle = FormBorderStyle.FixedSingle,
                MinimizeBox = false,
                MaximizeBox = false,
                Icon = AppConfig.GetLogoIcon(),
                BackColor = Color.White,
            };

            int margin = 8;
            content_code_selector = Alerts.ControlFactory.CreateDropDownField(StringTable.ContentPickerCaption(), 300, 80, 4);
            var coll = content_code_selector.AsComboBox().Items;
            // The items are the subjects as objects; the change handler later reads the combo's
            // Text, so a subject's string form becomes the folder name that is looked up.
            object[] _item = test_centre.GetSubjects().ToArray();
            coll.AddRange(_item);
            content_code_selector.Left = margin;
            content_code_selector.Top = margin;
            form.Controls.Add(content_code_selector);

            save_btn = Charting.ControlFactory.CreateRoundButton(StringTable.SaveText(), 120, 40, margin, 0, ThemeColors.SendColor, Resources.save);
            // Pins the button to the bottom of the client area. The viewport height below is
            // computed from this Top, so the button must be placed first.
            save_btn.Top = form.ClientSize.Height - save_btn.Height - margin;
            form.Controls.Add(save_btn);

            // The viewport fills the band between the drop-down and the save button; AutoScroll
            // lets the auto-sized flow panel inside it grow taller than the band.
            var viewport = new Panel
            {
                Width = form.ClientSize.Width,
                Top = content_code_selector.Bottom + margin / 2,
                AutoScroll = true,
            };
            viewport.Height = save_btn.Top - viewport.Top - margin;
            form.Controls.Add(viewport);

            // MaximumSize caps only the width (height 0 means no cap), so cards wrap into rows and
            // the panel grows downward inside the scrolling viewport. The cap is the viewport
            // width less 24 and item_spacing.
            flow_layout_panel = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                MaximumSize = new System.Drawing.Size(viewport.Width - 24 - item_spacing, 0),
                Left = item_spacing,
            };
            viewport.Controls.Add(flow_layout_panel);

            // The message label covers the middle of the viewport, is centred vertically by the
            // next line and stays hidden until ShowStatistics shows it.
            label_prompt = Charting.ControlFactory.CreateCaptionLabel(StringTable.GetString11(), margin, margin, viewport.Width - margin * 2, viewport.Height / 2, AppFonts.LargeFont);
            label_prompt.Top = (viewport.Height - label_prompt.Height) / 2;
            label_prompt.TextAlign = ContentAlignment.MiddleCenter;
            viewport.Controls.Add(label_prompt);
            label_prompt.Visible = false;

            // The handler is attached before SelectedIndex is set to 0, so that selection starts
            // the first summary load as the form is built.
            content_code_selector.AsComboBox().SelectedIndexChanged += content_code_selector_SelectedIndexChanged;
            content_code_selector.AsComboBox().SelectedIndex = 0;


            // Clicks reach the (object, EventArgs) overload, which saves the card panel as an
            // image. The parameterless overload that rebuilds the cards is not called from here.
            save_btn.Click += save_btn_Click;

            form.Show();
        }

        /// <summary>
        /// sender is the selected subject text. Three checks run in order: the API service has an
        /// entry for the group's content code, that entry's protected store is loaded, and the
        /// store holds a folder named sender. The first check that fails shows its message and
        /// returns.
        /// </summary>
        void content_code_selector_SelectedIndexChanged(string sender)
        {
            var tests = ServiceLocator.GetApiService();
            if (!tests.ContainsEntry(test_centre.ContentCode))
            {
                ShowStatistics(StringTable.ContentMissingMessage());
                return;
            }

            var contents = tests.Entries();
            var content = contents[test_centre.ContentCode];
            if (content.ProtectedStore == null)
            {
                ShowStatistics(StringTable.ContentNotLoadedMessage());
                return;
            }

            var course_type = content.ProtectedStore.FindFolder(sender);
            if (course_type == null)
            {
                ShowStatistics(StringTable.FolderMissingMessage());
                return;
            }

            // The selector stays disabled until StatisticsFinishedEventHandler re-enables it, so
            // no other subject can be picked while a build is running.
            content_code_selector.Enabled = false;
            LectureActivityRepository.BuildSummaryAsync(test_centre.Key, course_type, StatisticsFinishedEventHandler);



        }

        /// <summary>
        /// Rebuilds every card from the stored summary. Each card takes a caption, a detail text, a
        /// note, a ring fraction from 0 to 1 and the text drawn inside the ring. The question,
        /// correct, total-time and average-time cards are always added; the others depend on their
        /// denominators.
        /// </summary>
        void save_btn_Click()
        {

            // Returns while no summary has arrived yet.
            if (statistics == null) return;

            label_prompt.Visible = false;
            float achieve_ratio = 0.5f;

            // Clears the old cards first so repeated summaries do not stack up.
            flow_layout_panel.Controls.Clear();

            // The question card's ring uses QuestionCount / 100, so 45 questions fill the ring to
            // 45 out of 100.
            flow_layout_panel.Controls.Add(GetTestItem(StringTable.QuestionCountCaption(), statistics.QuestionCount + StringTable.ValueSuffix(), StringTable.QuestionCountNote(), statistics.QuestionCount / 100f, statistics.QuestionCount + StringTable.ValueSuffix()));

            // With 18 correct out of 24 retries the ratio is 0.75. The ring text becomes 75 plus
            // the suffix, and the detail is 18, the separator string, then 24.
            float correct_ratio = (statistics.CorrectCount * 1f) / statistics.RetryCount;
            string correct_string = ((int)(100 * correct_ratio)) + StringTable.ValueSuffix();
            string correct_detail = statistics.CorrectCount + StringTable.GetString17() + statistics.RetryCount;
            flow_layout_panel.Controls.Add(GetTestItem(StringTable.CorrectCaption(), correct_detail, StringTable.CorrectNote(), correct_ratio, correct_string));

            // The partial card appears only when SkippedCount is positive; the wrong and
            // unanswered cards appear only when MarkedCount is positive.
            if (statistics.SkippedCount > 0)
            {
                // Partial answers follow the same pattern. 3 of 8 gives 0.375, and the int cast
                // truncates 37.5 to 37 instead of rounding.
                float ratio = (statistics.PartialCount * 1f) / statistics.SkippedCount;
                string achieve_string = ((int)(100 * ratio)) + StringTable.ValueSuffix();
                string detail = statistics.PartialCount + StringTable.GetString17() + statistics.SkippedCount;
                flow_layout_panel.Controls.Add(GetTestItem(StringTable.PartialCaption(), detail, StringTable.PartialNote(), ratio, achieve_string));
            }

            if (statistics.MarkedCount > 0)
            {
                // The wrong-answer share is measured against MarkedCount.
                float ratio = (statistics.WrongCount * 1f) / statistics.MarkedCount;
                string achieve_string = ((int)(100 * ratio)) + StringTable.ValueSuffix();
                string detail = statistics.WrongCount + StringTable.GetString17() + statistics.MarkedCount;
                flow_layout_panel.Controls.Add(GetTestItem(StringTable.WrongCaption(), detail, StringTable.WrongNote(), ratio, achieve_string));
            }

            if (statistics.MarkedCount > 0)
            {
                // Unanswered questions share the same MarkedCount denominator as wrong answers.
                float ratio = (statistics.UnansweredCount * 1f) / statistics.MarkedCount;
                string achieve_string = ((int)(100 * ratio)) + StringTable.ValueSuffix();
                string detail = statistics.UnansweredCount + StringTable.GetString17() + statistics.MarkedCount;
                flow_layout_panel.Controls.Add(GetTestItem(StringTable.UnansweredCaption(), detail, StringTable.UnansweredNote(), ratio, achieve_string));
            }

            // The hint card needs a RevisitCount of at least 2, not just a positive one.
            if (statistics.RevisitCount > 1)
            {
                float ratio = (statistics.HintCount * 1f) / statistics.RevisitCount;
                string achieve_string = ((int)(100 * ratio)) + StringTable.ValueSuffix();
                string detail = statistics.HintCount + StringTable.GetString17() + statistics.RevisitCount;
                flow_layout_panel.Controls.Add(GetTestItem(StringTable.HintCaption(), detail, StringTable.HintNote(), ratio, achieve_string));
            }

            if (statistics.Percentage > 1d)
            {
                // The ratio is ElapsedSeconds over Percentage, capped at 1. 90 seconds against 120
                // gives 0.75, while 150 seconds stays at 1. The detail shows the elapsed time
                // itself through Tohms.
                float ratio = Math.Min(1f, (float)(statistics.ElapsedSeconds * 1f / statistics.Percentage));
                string achieve_string = ((int)(100 * ratio)) + StringTable.ValueSuffix();
                string detail = TimeConverter.Tohms(statistics.ElapsedSeconds);
                flow_layout_panel.Controls.Add(GetTestItem(StringTable.ElapsedCaption(), detail, StringTable.ElapsedNote(), ratio, achieve_string));
            }

            // Passes 1f, which becomes a full ring value of 100.
            flow_layout_panel.Controls.Add(GetTestItem(StringTable.TotalTimeCaption(), TimeConverter.Tohms(statistics.TotalSeconds), StringTable.TotalTimeNote(), 1f, TimeConverter.ToCountDownHMS((long)statistics.TotalSeconds)));
            // The average card's ring is AverageSeconds as a share of TotalSeconds. Both time
            // cards put Tohms text in the detail and ToCountDownHMS of the seconds, truncated to
            // long, in the ring.
            flow_layout_panel.Controls.Add(GetTestItem(StringTable.AverageTimeCaption(), TimeConverter.Tohms(statistics.AverageSeconds), StringTable.AverageTimeNote(), (statistics.AverageSeconds * 1f) / statistics.TotalSeconds, TimeConverter.ToCountDownHMS((long)statistics.AverageSeconds)));


            // Shows the cards again in case ShowStatistics hid them earlier.
            flow_layout_panel.Visible = true;
        }

        /// <summary>
        /// Puts a message in place of the cards: the flow panel is hidden and the centred label
        /// carries the text.
        /// </summary>
        void ShowStatistics(string prompt)
        {
            flow_layout_panel.Visible = false;
            label_prompt.Text = prompt;
            label_prompt.Visible = true;
        }

        /// <summary>
        /// Builds one card: a caption, a detail tag below it and a note on the left, plus a 120
        /// pixel ring on the right. The ring's value is pct * 100 truncated on a 0 to 100 scale, so
        /// pct 0.75 gives 75.
        /// </summary>
        Control GetTestItem(string caption, string detail, string imgname, float pct, string caption_outer)
        {
            var item = new RoundedImagePanel();
            item.CornerRadius = item_spacing;
            item.BackColor = Color.WhiteSmoke;
            item.BorderWidth = 0;
            var label_caption = Charting.ControlFactory.CreateCaptionLabel(caption, item_spacing, item_spacing, 100, 40, AppFonts.BaseBoldFont);
            label_caption.AutoSize = true;
            label_caption.ForeColor = ThemeColors.SecondaryBackground;
            item.Controls.Add(label_caption);
            var label_detail = Charting.ControlFactory.CreateTag(detail, Color.White, AppFonts.BaseBoldFont);
            label_detail.Left = item_spacing;
            label_detail.Top = label_caption.Bottom + item_spacing / 2;
            item.Controls.Add(label_detail);



            // Top is the detail tag's bottom and left is the spacing, so the note sits below the
            // detail tag.
            var label_img = Charting.ControlFactory.CreateCaptionLabel(imgname, label_detail.Bottom + item_spacing / 2, item_spacing, 100, 60, AppFonts.BaseFont);
            label_img.AutoSize = true;
            label_img.AutoEllipsis = false;
            item.Controls.Add(label_img);
            int wh = 120;
            var progress = new NiceProgressBar
            {
                Width = wh,
                Height = wh,
                Top = item_spacing,
                Font = AppFonts.BaseBoldFont,
                TextEdgeSize = 0,
                HasRingStroke = false,
                ForeColor = ThemeColors.DefaultText,
                ProgressBackColor = ThemeColors.ShadowColor,
                ProgressLevelColor = ThemeColors.SecondaryBackground,
                Shape = NiceProgressBar.ProgressBarShape.RING,
                RingThickness = 10,
                Minimum = 0,
                Maximum = 100,
                Value = (int)(pct * 100),
                Text = caption_outer,
            };
            item.Controls.Add(progress);
            // 120 plus two spacings of 16 makes each card 152 high.
            item.Height = wh + item_spacing * 2;

            // Placement depends on the card width, so it happens on Resize. The handler is
            // registered before the Width assignment below, so that assignment places the ring; at
            // width 592 the ring's Left is 592 - 120 - 16 = 456.
            item.Resize += (sender, e) =>
            {
                int begin = item.Width;
                progress.Left = begin - progress.Width - item_spacing;
                // Limits the note's width to the gap left of the ring, with no height limit, so
                // the auto-sized note wraps instead of running under the ring.
                label_img.MaximumSize = new Size(progress.Left - label_img.Left - item_spacing, 0);
            };



            // Gives every child added so far the card's WhiteSmoke background, so the labels and
            // ring blend into the card.
            foreach (Control control in item.Controls)
            {
                control.BackColor = item.BackColor;

            }


            item.Width = item_width;
            return item;
        }



        /// <summary>
        /// Forwards the combo's change event, passing the combo's current Text as the subject name.
        /// </summary>
        void content_code_selector_SelectedIndexChanged(object sender, EventArgs e)
        {
            content_code_selector_SelectedIndexChanged(content_code_selector.AsComboBox().Text);
        }



        /// <summary>
        /// Saves only the flow panel of cards, not the whole form, as an image named by
        /// StatsImageName.
        /// </summary>
        void save_btn_Click(object sender, EventArgs e)
        {
            CustomGraphics.SaveAsImage(flow_layout_panel, StringTable.StatsImageName(), true, true);
        }


        /// <summary>
        /// Runs when the asynchronous summary completes. It re-enables the selector, keeps the
        /// result for later rebuilds and then draws the cards.
        /// </summary>
        void StatisticsFinishedEventHandler(Charting.ResultStatistics statistics)
        {
            content_code_selector.Enabled = true;
            this.statistics = statistics;
            save_btn_Click();
        }

        /// <summary>
        /// Stays null until the first summary arrives.
        /// </summary>
        Charting.ResultStatistics statistics;
    }
}
