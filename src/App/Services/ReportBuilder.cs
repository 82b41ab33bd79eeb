/*
 * Builds the HTML for test reports and a score analysis, and draws a clickable summary card.
 * ReportBuilder's static methods join strings: BuildTestReport calls BuildTestSection for each
 * section, and BuildTestSection calls BuildQuestionHtml for each item. All of them read the shared
 * static title and heading-size properties. ResultAnalysis2 asks the user for a minimum score,
 * then builds a statistics table and a histogram in a background runner and shows the result in a
 * printable browser dialog. InfoCard lays out an icon, a title and key/value rows on one panel,
 * and every click on the card runs a single callback.
 */
using System;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using Alerts;

namespace App.Services {
    class ReportBuilder {
        /// <summary>
        /// Goes into the row class attribute in BuildTestReport, the table caption and header in
        /// BuildTestSection, and the heading in WrapInPage, so changing it changes all of them.
        /// </summary>
        public static string ReportTitle2 { get; set; } = "\r\n\r\n";
        public static int TitleFontSize2 { get; set; } = 12;
        public static int BodyFontSize2 { get; set; } = 10;
        /// <summary>
        /// BuildTestSection prints this number as text before the title, and WrapInPage uses it as
        /// the heading tag number, so the default 16 produces h16 tags.
        /// </summary>
        public static int HeadingFontSize2 { get; set; } = 16;

        /// <summary>
        /// Adds one section block per key of Sections, in that dictionary's enumeration order.
        /// </summary>
        public static string BuildTestReport(Charting.ExamSession session, string subject) {
            string sect = "";
            //adding subsections
            foreach (string sc in session.Sections.Keys) {
                // Passing false leaves out the per-section header, so the session code and subject
                // appear only once, in the outer h3/h4.
                sect += BuildTestSection(session, sc, subject, false);
            }

            return
             "<div class='row " +
             ReportTitle2 + "'><h3>" + session.Code + "</h3><h4>" +
             subject +
             "</h4>" + sect + "</div>";
        }

        /// <summary>
        /// Emits one table whose first row starts with the subject name and is followed by one
        /// group of rows per question, then a closing "Scored Questions" row. It throws if subsect
        /// is missing from Sections.
        /// </summary>
        public static string BuildTestSection(Charting.ExamSession section, string subsect, string subject, bool withHeader = false) {
            // Throws if subsect is not a key of Sections.
            Charting.Quiz testResult = section.Sections[subsect];
            // Runs before GetCorrectCount, GetPartialCount and GetTotalAttempts are read further
            // down.
            testResult.RecalculateTotals();
            string categories = "<tr><th>" + testResult.SubjectName + "</th>";
            int itemCount;
            {
                itemCount = testResult.GetItemCount();
                for (int x = 0; x < itemCount; x++) {
                    // Question numbers are 1-based for display: the item at index 0 is labelled
                    // "Q1 of N".
                    categories += BuildQuestionHtml(testResult.GetItems()[x], x + 1, itemCount);
                }
            }

            // The attempts total is turned into a string before TimeConverter.Tohms formats it,
            // and the result fills the last cell of the score row.
            string responseTime = TimeConverter.Tohms(testResult.GetTotalAttempts().ToString());
            string scoredQuestions = "<tr><th>Scored Questions</th>";
            string tdBounds = "</td><td>";
            // With correct 7, partial 2 and time T, the cells after the header come out as: empty,
            // empty, 7, empty, 2, empty, T. This row is appended after all the question rows.
            string scoreData = string.Format("{0}<td>{1}{2}{3}{4}{5}{6}{7}{8}{9}</td></tr>",
               new object[] { scoredQuestions, tdBounds, tdBounds, testResult.GetCorrectCount(), tdBounds, tdBounds,
               testResult.GetPartialCount(), tdBounds, tdBounds, responseTime });
            //merge scored qns row to categories
            categories += "</td>" + scoreData;
            // The caption reads, for example, "16 Score Table - " followed by ReportTitle2.
            string resultsTable = string.Format(
             "<div><table border='1' class='result-table' width='100%'><caption>{0} Score Table - {1}</caption>{2}</table></div>",
             HeadingFontSize2, ReportTitle2, categories);
            if (withHeader) {
                // Puts an h3 (heading size and title) and an h4 (session code and subject) ahead
                // of the table.
                resultsTable = string.Format("<div class='row'><h3>{0} - {1}</h3> <h4>{2} - {3}</h4> </div>{4}",
                 new object[] { HeadingFontSize2, ReportTitle2, section.Code, subject, resultsTable });
            }

            return resultsTable;
        }

        /// <summary>
        /// Here x is the 1-based position and total is the item count. OptionCount picks one of
        /// three layouts: a lettered list for more than one option, the single option plus the
        /// response for exactly one, or the answer text plus the response otherwise. Each literal
        /// backslash-par sequence is removed from the text and options.
        /// </summary>
        public static string BuildQuestionHtml(Charting.Question2 item, int x, int total) {
            string question = string.Format(
              "<tr><td>Q{0} of {1}</td></tr>", x, total
            );

            question += item.Text.Replace("\\par", "");

            if (item.OptionCount > 1) {
                string options = "";
                for (int y = 0; y < item.OptionCount; y++) {
                    options += "<li>" +
                     item.Options[y].Replace("\\par", "")
                     + "</li>";
                }

                question += "<tr><td><ul>" + options + "</ul></td></tr>";
                // Letters come from 64 plus a 1-based index: 1 gives "A", 3 gives "C", and 0 would
                // give "@".
                var userAnswer = char.ConvertFromUtf32(64 + item.GetCorrectIndex());
                var correctAnswer = "N/A";
                // An answer number of zero or less shows "N/A" instead of a letter.
                if (item.GetAnswerNumber() > 0) {
                    correctAnswer = char.ConvertFromUtf32(64 + item.GetAnswerNumber());
                }

                question += "<tr><td>User Answer: " + userAnswer + "</td><td>Correct Answer: " + correctAnswer +
                 "</td></tr>";
            } else if (item.OptionCount == 1) {
                // A single option is shown as plain text, not as a list item.
                question += "<tr><td>" + item.Options[0].Replace("\\par", "") + "</td></tr>";
                question += "<tr><td>Result: " + item.GetResponse() + "</td></tr>";
            } else {
                // Zero (or negative) OptionCount reaches this branch and shows CorrectAnswer.
                question += "<tr><td>Answer: " + item.CorrectAnswer + "</td></tr>";
                question += "<tr><td>Result: " + item.GetResponse() + "</td></tr>";
            }

            return question;
        }


        /// <summary>
        /// Follows the same three-way layout as BuildQuestionHtml but reads from the statistics
        /// record, leaves backslash-par sequences in place and shows no correct-answer letter. It
        /// then adds the code, HRP and LRP rows, plus feedback for multi-option records.
        /// </summary>
        public static string BuildResultHtml(Svg.Elements.ItemStatistics itemStats) {
            string question = "<tr><td>Q" + itemStats.DisplayName() + "</td></tr>";
            question += itemStats.Record.Text;

            if (itemStats.Record.OptionCount > 1) {
                string options = "";
                for (int y = 0; y < itemStats.Record.OptionCount; y++) {
                    options += "<li>" + itemStats.Record.Options[y] + "</li>";
                }

                question += "<tr><td><ul>" + options + "</ul></td></tr>";
                // Uses the same mapping as BuildQuestionHtml: index 1 becomes "A".
                var userAnswer = char.ConvertFromUtf32(64 + itemStats.Record.GetCorrectIndex());
                question += "<tr><td>User Answer: " + userAnswer + "</td></tr>";
            } else if (itemStats.Record.OptionCount == 1) {
                question += "<tr><td>" + itemStats.Record.Options[0] + "</td></tr>";
            } else {
                question += "<tr><td>Answer: " + itemStats.Record.CorrectAnswer + "</td></tr>";
            }

            question += string.Format(
              "<tr><td>Question Code: {0}</td></tr>", itemStats.Code
            );

            // With Flagged 12 and Total 40 the row reads "HRP: 12 (40)", followed by PassRate
            // formatted by Common.FormatValue with 3.
            question += string.Format(
              "<tr><td>HRP: {0} ({1}) [{2}]</td></tr>",
              itemStats.Flagged, itemStats.Total, Common.FormatValue(itemStats.PassRate(), 3)
            );

            question += string.Format(
              "<tr><td>LRP: {0} ({1}) [{2}]</td></tr>",
              itemStats.AboveHalf, itemStats.Total, Common.FormatValue(itemStats.AboveHalfRate(), 3)
            );

            // Feedback depends on IsMultiOption, not on OptionCount, so it is decided separately
            // from the layout above.
            if (itemStats.Record.IsMultiOption()) {
                question += "<tr><td>Feedback: " + itemStats.FormatAnswerCounts() + "</td></tr>";
            }

            return question;
        }

        /// <summary>
        /// Writes two tables: one of performance-level codes against their frequencies, and one of
        /// summary statistics.
        /// </summary>
        public static string BuildStatisticsText(ResultAccumulator report) {
            var reportString = new System.Text.StringBuilder();
            reportString.AppendLine("<div class='row'>");
            reportString.AppendLine("<h4>Test Code: " + report.GetDisplayName() + "</h4>");
            reportString.AppendLine(report.GetSummary().ToHtml());
            reportString.AppendLine("<table border=1 class='result-table' width='100%'>");
            reportString.AppendLine("<tbody>");
            var performanceBand = report.Statistics;
            reportString.AppendLine("<tr>");
            reportString.AppendLine("<th>PL Code</th>");
            // Frequencies() is walked twice, once for codes and once for values, so a code lines
            // up with its frequency only if both calls enumerate in the same order.
            foreach (var pL in performanceBand.Frequencies()) {
                reportString.AppendLine(string.Format("<td>{0}</td>", pL.Key));
            }

            reportString.AppendLine("</tr>");
            reportString.AppendLine("<tr>");
            reportString.AppendLine("<th>PL Frequency</th>");
            foreach (var pLFrequency in performanceBand.Frequencies()) {
                reportString.AppendLine(string.Format("<td>{0}</td>", pLFrequency.Value));
            }

            reportString.AppendLine("</tr>");
            reportString.AppendLine("</table>");
            reportString.AppendLine("<table border =1 class='result-table' width='100%'>");
            reportString.AppendLine("<tbody>");
            reportString.AppendLine("<tr>");
            reportString.AppendLine("<th>Count</th>");
            reportString.AppendLine("<th>Mean</th>");
            reportString.AppendLine("<th>Median</th>");
            reportString.AppendLine("<th>Mode</th>");
            reportString.AppendLine("<th>Q1</th>");
            reportString.AppendLine("<th>Q3</th>");
            reportString.AppendLine("</tr>");
            reportString.AppendLine("<tr>");
            // Count, Mean, Median, Q1 and Q3 use default ToString formatting, while modes are
            // fixed to two decimals.
            reportString.AppendLine(string.Format("<td>{0}</td>", performanceBand.Count()));
            reportString.AppendLine(string.Format("<td>{0}</td>", performanceBand.Mean()));
            reportString.AppendLine(string.Format("<td>{0}</td>", performanceBand.Median()));
            // Modes 3 and 4.5 give "3.00, 4.50", and an empty mode list gives "None".
            var modes = performanceBand.Modes().Count > 0 ? string.Join(", ",
               performanceBand.Modes().Select(mode => mode.ToString("F2"))) : "None";
            reportString.AppendLine("<td>" + modes + "</td>");
            reportString.AppendLine(string.Format("<td>{0}</td>", performanceBand.Q1()));
            reportString.AppendLine(string.Format("<td>{0}</td>", performanceBand.Q3()));
            reportString.AppendLine("</tr>");
            reportString.AppendLine("</table>");
            reportString.AppendLine("</div>");
            return reportString.ToString();
        }


        /// <summary>
        /// Puts the content under a heading whose tag number is HeadingFontSize2 and whose text is
        /// ReportTitle2.
        /// </summary>
        public static string WrapInPage(string content) {
            return "<div class='row'><h" + HeadingFontSize2 + ">" + ReportTitle2 + "</h" + HeadingFontSize2 + "><div>" + content + "</div></div>";
        }
    }

    class ResultAnalysis2 {
        private System.Collections.Generic.List<TestCentre.ResultTable> results;
        /// <summary>
        /// Starts at 0 and is set only by RunAnalysis, so calling BuildAnalysisHtml directly uses 0
        /// or the last confirmed value.
        /// </summary>
        double threshold;
        private string subject = "";
        private string title = "";

        /// <summary>
        /// Keeps the caller's list reference. The title is used for dialogs, the status item and
        /// the report heading.
        /// </summary>
        public ResultAnalysis2(
           System.Collections.Generic.List<TestCentre.ResultTable> resultList, string subjectName,
           string analysisTitle = ""
       ) {
            results = resultList;
            subject = subjectName;
            title = analysisTitle;
        }

        /// <summary>
        /// Returns an empty string when fewer than two scores survive decoding and filtering, and
        /// RunAnalysis treats that as "not enough results".
        /// </summary>
        public string BuildAnalysisHtml() {
            var process = new SubmissionStore();

            var scores = new System.Collections.Generic.List<double>();
            foreach (var resultTable in results) {
                var contributor = process.DecodeResult(resultTable);
                // Result tables that fail to decode to a contributor are skipped.
                if (contributor == null) {
                    continue;
                }

                // An empty subject analyses each contributor's current score. Otherwise only
                // contributors that have that subject key contribute, and their subject's
                // AdjustedTime is used.
                if (string.IsNullOrEmpty(subject)) {
                    // Keeps scores greater than or equal to the threshold: with 50, a score of 50
                    // stays and 49.9 is dropped.
                    if (!(contributor.GetCurrentScore() < threshold)) {
                        scores.Add(contributor.GetCurrentScore());
                    }
                } else if (contributor.GetQuestionKeys().Contains(subject)) {
                    var subjectResult = contributor.GetQuestions()[subject];
                    if (!(subjectResult.AdjustedTime() < threshold)) {
                        scores.Add(subjectResult.AdjustedTime());
                    }
                }
            }

            // Checked again after filtering, because decoding and the threshold can drop results
            // that ShowAnalysis already counted.
            if (scores.Count < 2) {
                return "";
            }

            scores.Sort();
            var statistics = new DescriptiveStatistics(scores, 3);

            var headers = new System.Collections.Generic.List<string>();
            headers.Add(Support.StringTable.GetString336());
            headers.Add("Value");
            var rows = new System.Collections.Generic.List<string>();
            var mat = new System.Collections.Generic.List<string>();
            // rows and mat are parallel lists, so each label must be added with its value at the
            // same index. The first row, labelled "Descriptive Statistic", holds the count.
            rows.Add("Descriptive Statistic");
            mat.Add(statistics.Count().ToString());
            rows.Add("Mean");
            mat.Add(statistics.Mean().ToString("N2"));
            rows.Add("Median");
            mat.Add(statistics.Median().ToString("N2"));
            rows.Add("Mode");
            // Only LastMode is shown here, even when the data has several modes.
            mat.Add(statistics.LastMode().ToString("N2"));
            rows.Add("Variance");
            mat.Add(statistics.Variance().ToString("N2"));
            rows.Add("Standard Deviation");
            mat.Add(statistics.StdDev().ToString("N2"));
            var ret = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>>();
            // The dictionary keys are the same two strings used as headers.
            ret[Support.StringTable.GetString336()] = rows;
            ret["Value"] = mat;
            var htmlTable = Charting.HtmlTemplates.BuildHtmlTable(headers, ret, false);
            htmlTable = "<div class='row'>" + htmlTable + "</div>";

            var attemptHistogram = new Charting.GraphPlotter();
            attemptHistogram.AddHistogram(scores, 10);
            attemptHistogram.Model().XAxis.Unit = subject + " Score";
            attemptHistogram.Model().YAxis.Unit = "Frequency";
            // The plot is fitted and rendered at 800 by 400, then embedded in the img tag as a
            // base64 string.
            var rect = attemptHistogram.Model().FitContent(800f, 400f, 0.8f);
            var bitmap = Alerts.DrawingConversions.ToBitmap(attemptHistogram.Model().RenderBitmap(rect, 800, 400, 1f));
            var histogram = "<div;><img src=\"" + CustomGraphics.Image2Base64String(bitmap, true) + "\" /></div>";

            // Places the histogram ahead of the table and passes the title, wrapped in a div, as
            // the second argument.
            var html = Charting.HtmlTemplates.WrapLink(string.Concat(
                    histogram, htmlTable), Charting.HtmlTemplates.WrapInDiv(title)
              );

            return html;
        }

        private void PromptThreshold(System.Action<double> onConfirm) {
            var form = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            form.Title = title;
            var status = new Alerts.FieldValidator("Analysis", false, true);
            status.AddRule(new Svg.Elements.MinimumValidator(0d, ""));
            var inputBox = form.AddTextField("Minimum Score", 1f, Support.StringTable.GetString51(), false, "", status).InnerTextBox();
            form.AddCancelButton(Support.StringTable.GetString138());
            form.AnimateOnClose = false;
            form.PrependButton("Analyze", null, (eobj, eargs) => {
                if (!form.ValidateInputs()) {
                    return;
                }

                var activeThreshold = System.Convert.ToDouble(inputBox.Text.Trim());

                // Dismissing first closes the prompt before the analysis begins.
                form.Dismiss();

                onConfirm?.Invoke(activeThreshold);
            }, "", "");

            form.ShowDialog();
        }

        /// <summary>
        /// Fewer than two raw results stop here, before the user is asked for a threshold.
        /// </summary>
        public void ShowAnalysis() {
            if (results.Count < 2) {
                Charting.ControlFactory.ShowMessageDialog("Not enough results for analysis", title, "", null, null);
                return;
            }

            PromptThreshold((activeThreshold) => {
                RunAnalysis(activeThreshold);
            });
        }

        private void RunAnalysis(double activeThreshold) {
            // Must be set before the background work, because BuildAnalysisHtml reads the field
            // rather than taking a parameter.
            threshold = activeThreshold;
            string progressItem = Svg.Elements.StatusPanel.GetInstance().AddItem(title,
                TestCentre.Properties.Resources.analyze, Lib.ItemAlignment.Center, null);

            // The first delegate produces the HTML and the second receives it. The second removes
            // the status item before showing either the message or the report.
            Alerts.BackgroundRunner.RunInBackground<string>(() => {
                return BuildAnalysisHtml();
            }, (answer) => {
                Svg.Elements.StatusPanel.GetInstance().RemoveItem(progressItem);

                if (string.IsNullOrEmpty(answer)) {
                    Charting.ControlFactory.ShowMessageDialog("Not enough results for analysis", title, "", null, null);
                    return;
                }

                // The browser control shows the generated HTML, and the prepended button opens its
                // print dialog.
                var webBrowser = Charting.ControlFactory.CreateBrowser(0, 0, 100, 50);
                webBrowser.ScrollBarsEnabled = true;
                webBrowser.WebBrowserShortcutsEnabled = true;
                webBrowser.DocumentText = answer;
                var printForm = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.LARGE, NiceViews.ModalSize.LARGE);
                printForm.AddControlSized(webBrowser, 1f, 1f, false, "");
                printForm.Title = title;
                printForm.AddCancelButton(Support.StringTable.GetString217());
                printForm.PrependButton(Support.StringTable.GetString7(), null, (eobj, eargs) => {
                    webBrowser.ShowPrintDialog();
                }, "", "");
                printForm.ShowDialog();
            });
        }
    }

    /// <summary>
    /// A card 500 wide with an initial height of 100. The constructor builds it, and SetDetails
    /// later replaces the rows and resets the height.
    /// </summary>
    class InfoCard {
        public const int CardWidth = 500;
        public const int CardHeight = 100;
        System.Windows.Forms.Panel _panel;

        public System.Windows.Forms.Panel CardPanel {
            get { return _panel; }
            set { _panel = value; }
        }

        string title;
        System.Drawing.Image icon;
        System.Drawing.Color color;
        System.Windows.Forms.FlowLayoutPanel details;
        System.Action onClick;

        public InfoCard(string cardTitle, System.Drawing.Image cardIcon, System.Drawing.Color cardColor, System.Action onCardClick) {
            title = cardTitle;
            icon = cardIcon;
            color = cardColor;
            onClick = onCardClick;
            BuildCard();
        }

        /// <summary>
        /// With margin 8 the 32-pixel icon sits at (8,8), so iconBox.Right is 40 and 48 is passed
        /// to the title label.
        /// </summary>
        void BuildCard() {
            int margin = 8;
            CardPanel =
              new Panel { Width = CardWidth, Height = CardHeight,
               BackColor = CustomGraphics.LinearChangeColorTone(color, 0.9f),
               Margin = new Padding(margin), Cursor = Cursors.Hand };
            CardPanel.Click += OnCardClicked;
            int iconSize = 32;
            PictureBox iconBox = new PictureBox {
                Image = CustomGraphics.Tint(icon, color),
                SizeMode = PictureBoxSizeMode.Zoom, Width = iconSize, Height = iconSize,
                Left = margin, Top = margin
            };
            CardPanel.Controls.Add(iconBox);

            var titleLabel = Charting.ControlFactory.CreateCaptionLabel(title, margin, margin + iconBox.Right, 0, 0, AppFonts.BaseBoldFont);
            titleLabel.Height = iconSize;
            titleLabel.ForeColor = color;
            CardPanel.Controls.Add(titleLabel);

            // The details panel starts 8 below whichever is lower, the title or the icon.
            var detailsTop = Math.Max(titleLabel.Bottom, iconBox.Bottom);

            details = new System.Windows.Forms.FlowLayoutPanel {
                FlowDirection = System.Windows.Forms.FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink,
                Left = margin,
                Top = detailsTop + margin, MaximumSize = new System.Drawing.Size(CardWidth - 2 * margin, 0)
            };
            CardPanel.Controls.Add(details);

            // Each child's Click is wired to the callback. This covers only the three controls
            // added so far, so SetDetails wires its rows separately.
            foreach (var ctrl in CardPanel.Controls) {
                ((Control)ctrl).Click += OnChildClicked;
            }
        }


        /// <summary>
        /// Clears the old rows and adds one row per key, in the dictionary's enumeration order. It
        /// returns and applies the larger of minHeight and details.Bottom + 16: if details ends at
        /// 156, 172 is under the default 200, so the card becomes 200 high.
        /// </summary>
        public int SetDetails(System.Collections.Generic.Dictionary<string, string> values, int minHeight = 200) {
            int margin = 8;
            details.Controls.Clear();
            int rowHeight = 32;

            // Leaves a 4-pixel gap under each row.
            Padding
             rowMargin = new Padding(0, 0, 0, margin / 2);

            foreach (var key in values.Keys) {
                string value = values[key];

                // Rows are 484 wide, matching the details panel's width cap.
                var panel = new Panel {
                    Width = CardWidth - margin * 2, Height = rowHeight,
                    Margin = rowMargin
                };

                Label keyLabel = Charting.ControlFactory.CreateCaptionLabel(key, 0, 0, 0, rowHeight, null);
                panel.Controls.Add(keyLabel);

                var valueTag = Charting.ControlFactory.CreateTag(value, System.Drawing.Color.White, null);
                // Right-aligns the value tag within the row by subtracting its width from the row
                // width.
                valueTag.Left = panel.Width - valueTag.Width;
                panel.Controls.Add(valueTag);
                details.Controls.Add(panel);
                panel.Click += OnRowClicked;
                // The row's labels are wired too, so a click on any part of a row reaches the
                // callback.
                foreach (var ctrl in panel.Controls) {
                    ((Control)ctrl).Click += OnRowChildClicked;
                }
            }

            int cardHeight = Math.Max(minHeight, details.Bottom + margin * 2);
            CardPanel.Height = cardHeight;
            return cardHeight;
        }

        /// <summary>
        /// All four handlers do the same thing, and a null callback makes a click do nothing.
        /// </summary>
        void OnCardClicked(object sender, System.EventArgs e) {
            onClick?.Invoke();
        }

        void OnChildClicked(object sender, System.EventArgs e) {
            onClick?.Invoke();
        }

        void OnRowClicked(object sender, System.EventArgs e) {
            onClick?.Invoke();
        }

        void OnRowChildClicked(object sender, System.EventArgs e) {
            onClick?.Invoke();

        }
    }
}
