/*
 * Shows test results as fixed-size card panels and builds a per-candidate statistics summary.
 * ResultsListView answers its paging container through ItemCount and GetItem, building each card
 * on demand from the list given to SetResults. Each card's arrow button stores that card's result
 * in SelectedTestResult and then opens one shared context menu whose handlers act on that field.
 * ResultAggregator loads scorecard records for a list of registration numbers and groups the items
 * of records owned by one candidate by item name. It then turns the groups into a page of
 * statistics text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using App.Services;
using Charting;
using NiceViews;
using Support;
using Svg.Elements;
using TestCentre;
using TestCentre.Properties;
using ControlFactory = Charting.ControlFactory;
using CandidateRepository = App.Services.CandidateRepository;
using Label = System.Windows.Forms.Label;
using Message = TestCentre.Properties.Resources;
using Panel = System.Windows.Forms.Panel;

// ReSharper disable once CheckNamespace
namespace App.Views
{
    /// <summary>
    /// Paged source of result cards; a card is built only when GetItem asks for its index, and
    /// nothing is cached between calls.
    /// </summary>
    class ResultsListView : PageSource
    {
        const int panelWidth = 450;
        const int panelHeight = 240;

        ContextMenuBuilder ResultAction;

        /// <summary>
        /// Result the context menu acts on; a card's button sets it just before the menu opens, and
        /// it is null until the first click.
        /// </summary>
        ResultTable SelectedTestResult;

        List<ResultTable> TestResults = new List<ResultTable>();

        public ResultsListView()
        {
            // Menu items are added once here, and their handlers read SelectedTestResult when an
            // item is clicked rather than when it is added, so one menu serves every card.
            ResultAction = new ContextMenuBuilder();

            ResultActions actions = new ResultActions(null, null);

            ResultAction.AddItem(StringTable.DetailedResult(), Resources.test_result, delegate { actions.ShowCandidateCard(SelectedTestResult); }, Keys.None);

            ResultAction.AddItem(StringTable.CorrectionPad(), Resources.correction, delegate { actions.ShowWebPreview(SelectedTestResult); }, Keys.None);

            // The SMS and email actions take a list, so the single selected result is wrapped in a
            // one-element list.
            ResultAction.AddItem(StringTable.SendSms(), Resources.sms, delegate { actions.SendSms(new List<ResultTable> { SelectedTestResult }); }, Keys.None);

            ResultAction.AddItem(StringTable.SendEmail(), Resources.send_email, delegate { actions.SendEmails(new List<ResultTable> { SelectedTestResult }); }, Keys.None);

            ResultAction.AddItem(StringTable.VerifyPhoto(), Resources.webcam, delegate { VerifyCandidatePhoto(); }, Keys.None);
        }

        public override int ItemCount() => TestResults.Count;

        /// <summary>
        /// Builds a new 450 by 240 panel for the result at index: a top-down flow of label fields,
        /// a number tag at the top left, an optional malpractice tag at the top centre and an
        /// action button at the top right. index must lie between 0 and ItemCount() - 1.
        /// </summary>
        public override Control GetItem(int index)
        {
            Panel P = new Panel
            {
                Width = panelWidth,
                Height = panelHeight,
                BackColor = ThemeColors.PanelBackground
            };

            FlowLayoutPanel F = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(8)
            };

            P.Controls.Add(F);

            const int pad = 8;

            SubmissionStore store = new SubmissionStore();

            ResultTable T = TestResults[index];
            // Looks up the card's candidate by the result's registration number, so that Regno
            // must be present in the repository's map.
            CandidateTable C = CandidateRepository.CandidatesByRegno[T.Regno];
            QuizSession R = store.DecodeResult(T);

            // The score line reads as the current score, a separator string, then the maximum
            // score.
            Control Score = GetLabelField(StringTable.ScoreLabel(), R.GetCurrentScoreInt() + StringTable.GetString17() + R.GetMaxScoreInt(), true);
            Control RegNos = GetLabelField(StringTable.RegNumber(), C.Regno);
            Control CandidateName = GetLabelField(StringTable.GetString336(), C.Name);
            // Question keys and correct counts are each joined with the same separator string into
            // a single line.
            Control CandidateQuestions = GetLabelField(StringTable.QuestionsLabel(), string.Join(StringTable.GetString272(), R.GetQuestionKeys()));
            Control CandidateCorrect = GetLabelField(StringTable.CorrectCountsLabel(), string.Join<int>(StringTable.GetString272(), R.GetCorrectCounts()));

            // EntryDate is converted by TimeConverter and then shown in local time using the
            // table's date format.
            DateTime DT = TimeConverter.GetDateTime(T.EntryDate);

            Control Examined = GetLabelField(StringTable.DateExamined(), DT.ToLocalTime().ToString(StringTable.DateFormat()));

            F.Controls.Add(Score);
            F.Controls.Add(RegNos);
            F.Controls.Add(CandidateName);
            F.Controls.Add(CandidateQuestions);
            F.Controls.Add(CandidateCorrect);
            F.Controls.Add(Examined);

            // Cards are numbered from 1, so index 0 shows as item 1.
            RoundedLabel R1 = ControlFactory.CreateTag(StringTable.ItemNumber() + (index + 1), null, null);
            R1.Left = pad;
            R1.Top = pad;

            P.Controls.Add(R1);

            // The malpractice tag appears only for a positive count; a count of 0 shows no tag.
            if (T.MalpracticeCount > 0)
            {
                RoundedLabel R2 = ControlFactory.CreateTag(StringTable.MalpracticeCount() + T.MalpracticeCount, ThemeColors.GridLine, null);
                // Centres the tag across the panel: with the 450-wide panel and a 100-wide tag,
                // Left is (450 - 100) / 2 = 175.
                R2.Left = (P.Width - R2.Width) / 2;
                R2.Top = pad;

                P.Controls.Add(R2);
            }

            RoundButton R3 = ControlFactory.CreateRoundButton(StringTable.GetString11(), 40, 32, 0, 0, ThemeColors.AddColor, Resources.arrow_down1);
            R3.ImageAlign = ContentAlignment.MiddleCenter;
            R3.Top = pad;
            // Right-aligns the button inside the padding: if it is 40 wide, Left is 450 - 40 - 8 =
            // 402.
            R3.Left = P.Width - R3.Width - pad;

            P.Controls.Add(R3);

            // The fields start 4 pixels below whichever of the number tag and the button reaches
            // lower, so the flow does not run into them.
            F.Top = Math.Max(R3.Bottom, R1.Bottom) + 4;

            // The handler captures this card's T, so each card's button selects its own result
            // before the shared menu opens.
            R3.Click += delegate
            {
                SelectedTestResult = T;

                // Offsets x by the button width minus the menu width, which lines the menu's right
                // edge up with the button's right edge; the menu's top sits at the button's
                // bottom.
                ResultAction.ShowAt(R3, new Point(R3.Width - ResultAction.ContextMenu().Width, R3.Height));
            };

            return P;
        }

        /// <summary>
        /// Builds one caption label reading header, separator, value; EmphMsg switches it to the
        /// bold font.
        /// </summary>
        Control GetLabelField(string H, string F, bool EmphMsg = false)
        {
            Padding p = new Padding(4);

            Label L = ControlFactory.CreateCaptionLabel(H + StringTable.GetString83() + F, 0, 0, 0, 0, EmphMsg ? AppFonts.BaseBoldFont : AppFonts.BaseFont);

            L.Margin = p;
            L.AutoSize = true;
            // Caps the label at 450 - 4 * 2 - 50 = 392 pixels wide and 40 high; AutoEllipsis then
            // cuts longer text with an ellipsis instead of widening the card.
            L.MaximumSize = new Size(panelWidth - p.Left * 2 - 50, 40);
            L.AutoEllipsis = true;

            return L;
        }

        public void SetResults(List<ResultTable> T)
        {
            // This empties the old list object before it is replaced (unless the same list is passed
            // back), so anyone still holding it from GetResults sees it become empty.
            if (!ReferenceEquals(TestResults, T))
            {
                TestResults.Clear();
            }

            TestResults = T;

            NotifyChanged();
        }

        /// <summary>
        /// Returns the live list, not a copy, so changes made through it show up in ItemCount and
        /// GetItem.
        /// </summary>
        public List<ResultTable> GetResults()
        {
            return TestResults;
        }

        /// <summary>
        /// Opens the captured images for the result chosen from the menu; when there are none on
        /// file, it shows a message and stops.
        /// </summary>
        void VerifyCandidatePhoto()
        {
            List<string> CorrectionImages = ImageStore.ListFiles(SelectedTestResult.Regno, SelectedTestResult.TestCode);

            if (CorrectionImages.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoCapturesMessage(), StringTable.VerifyPhoto(), StringTable.GetString11(), null, null);
                return;
            }

            // The candidate is looked up only after images are found, to put the name on the
            // viewer.
            CandidateTable C = CandidateRepository.CandidatesByRegno[SelectedTestResult.Regno];

            ImageSlideshowForm I = new ImageSlideshowForm(CorrectionImages, C.Name);

            I.ShowViewer(Form.ActiveForm);
        }
    }
}

namespace App.Services
{
    /// <summary>
    /// Groups report items by name for the candidate Regno across the records listed in Regnos, and
    /// renders the groups as summary text.
    /// </summary>
    class ResultAggregator
    {
        readonly string Regno;

        readonly string Name;

        readonly List<string> Regnos;

        /// <summary>
        /// Maps each item name to the accumulator that gathers every item of that name.
        /// </summary>
        Dictionary<string, ResultAccumulator> entries = new Dictionary<string, ResultAccumulator>();

        public Dictionary<string, ResultAccumulator> Entries
        {
            get { return entries; }
            set { entries = value; }
        }

        public ResultAggregator(string Regno, string Name, List<string> Regnos)
        {
            this.Regno = Regno;

            this.Name = Name;

            this.Regnos = Regnos;
        }

        /// <summary>
        /// Clears Entries and rebuilds it from scratch. Each registration number's record is
        /// loaded, missing records are skipped, and only records whose owner equals Regno add
        /// items. The first item with a given name creates its accumulator, and later items with
        /// that name are added to it.
        /// </summary>
        public Dictionary<string, ResultAccumulator> BuildEntries()
        {
            Entries.Clear();

            ScorecardService a = new ScorecardService();

            foreach (string R in Regnos)
            {
                ReportSession D = a.LoadRecord(R);

                if (D == null)
                {
                    continue;
                }

                if (D.Owner().Equals(Regno))
                {
                    foreach (ReportItem H in D.Items())
                    {
                        if (Entries.ContainsKey(H.Name()))
                        {
                            Entries[H.Name()].Add(H);
                        }
                        else
                        {
                            Entries[H.Name()] = new ResultAccumulator(H);
                        }
                    }

                    // Statistics of every group are recomputed after each matching record, so once
                    // the loop ends they reflect all matching records.
                    foreach (ResultAccumulator S in Entries.Values)
                    {
                        S.ComputeStatistics();
                    }
                }
            }

            return Entries;
        }

        /// <summary>
        /// Returns the statistics of all groups as one page of text, building Entries first if it
        /// is empty. A direction of 0 keeps the dictionary's order; because the comparison is
        /// multiplied by direction, a positive value sorts by score ascending and a negative one
        /// descending.
        /// </summary>
        public string BuildSummary(int direction)
        {
            if (Entries.Count == 0)
            {
                BuildEntries();
            }

            // Still being empty after the build means no matching record had items, so the base
            // string is returned without the page wrapper.
            if (Entries.Count == 0)
            {
                return StringTable.GetString11();
            }

            string summary = StringTable.GetString11();

            List<ResultAccumulator> sorted = Entries.Values.ToList();

            if (direction != 0)
            {
                // Example: with direction -1 and scores 3 and 7, CompareTo gives -1, and -1 times
                // -1 is 1, so 7 sorts first.
                sorted.Sort((x, y) => direction * x.GetSummary().Score().CompareTo(y.GetSummary().Score()));
            }

            foreach (ResultAccumulator S in sorted)
            {
                summary += ReportBuilder.BuildStatisticsText(S);
            }

            // The concatenated text of all groups is wrapped once, after the loop.
            summary = ReportBuilder.WrapInPage(summary);

            return summary;
        }
    }
}
