/*
 * Lets the user choose a content code, subject and season taken from a set of results, then builds
 * and shows an HTML summary report. ShowAnalysis loads the tests for the result codes
 * asynchronously and indexes them into subjectSeason and contents. ShowAnalyzeDialog fills linked
 * combo boxes from that index. Analyze filters the tests by the chosen subject and season, renders
 * the report on a worker thread, and shows it in a browser modal that can be printed.
 */
using App.Texts;
using Alerts;
using Charting;
using Lib;
using NiceViews;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Services {
    internal class ResultAnalysis {

        private List<ResultTable> results;
        private Form owner;
        /// <summary>
        /// Content code → subject → distinct seasons, rebuilt each time tests are loaded.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<string>>> subjectSeason = new Dictionary<string, Dictionary<string, List<string>>>();
        /// <summary>
        /// Content code → loaded tests; Analyze uses it to find the tests matching the chosen
        /// subject and season.
        /// </summary>
        private Dictionary<string, List<TestTable>> contents = new Dictionary<string, List<TestTable>>();

        public ResultAnalysis(List<ResultTable> results, Form owner = null) {
            this.results = results;
            this.owner = owner;
        }

        /// <summary>
        /// An empty result list shows a dialog and queries nothing.
        /// </summary>
        public void ShowAnalysis() {
            if(results.Count == 0){
                ControlFactory.ShowMessageDialog(ResultTexts.no_results_to_analyze, ResultTexts.analyze_results_title, ResultTexts.empty, null, null);
                return;
            }
            string progressToken = StatusPanel.GetInstance().AddItem(ResultTexts.analyze_results_title, TestCentre.Properties.Resources.analyze, ItemAlignment.Center, null);

            var codes = new List<string>();
            contents.Clear();
            foreach (var result in results) {
                codes.Add(result.TestCode);
            }
            // The query reports asynchronously; OnLoadTests removes the status item whether it
            // succeeded or failed.
            TestTableRepository.QueryByCodes(codes, OnLoadTests);

            void OnLoadTests(OperationResult result) {
                StatusPanel.GetInstance().RemoveItem(progressToken);
                if (!result.IsSuccess()) {
                    ControlFactory.ShowMessageDialog(result.GetMessage(), ResultTexts.analyze_results_title, ResultTexts.empty, null, null);
                    return;
                }
                List<TestTable> tests = (List<TestTable>)result.GetPayload();
                subjectSeason.Clear();
                contents.Clear();
                foreach (var test in tests) {
                    var body = test.ContentCode;
                    // Both maps get an entry for a new content code together, so their keys stay
                    // in step.
                    if (!subjectSeason.ContainsKey(body)) {
                        subjectSeason[body] = new Dictionary<string, List<string>>();
                        contents[body] = new List<TestTable>();
                    }
                    var map = subjectSeason[body];
                    contents[body].Add(test);
                    var subjects = test.SubjectList();
                    var seasons = test.SeasonList();
                    // Subjects and seasons are paired by position; for example, subjects [A, B]
                    // with seasons [S1, S1] yield A:[S1] and B:[S1].
                    for (int i = 0; i < subjects.Length; i +=1 ) {
                        var subject = subjects[i];
                        var season = seasons[i];
                        if (!map.ContainsKey(subject)) {
                            map[subject] = new List<string>();
                        }
                        if(!map[subject].Contains(season)){
                            map[subject].Add(season);
                        }
                    }
                }
                ShowAnalyzeDialog();
            }
        }

        private void ShowAnalyzeDialog(){
            var contentCodes = subjectSeason.Keys.ToList();
            // Sorted alphabetically; the first code is preselected in the combo box below.
            contentCodes.Sort();

            ModalForm modal = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
            modal.Title = ResultTexts.analyze_results_title;
            ComboBox contentCode = modal.AddComboField(ResultTexts.content_code, contentCodes, 1, contentCodes[0], false, ResultTexts.empty, null).AsComboBox();
            ComboBox subjectCode = modal.AddComboField(ResultTexts.subject, new List<string>(), 1, ResultTexts.empty, false, ResultTexts.empty, null).AsComboBox();
            ComboBox seasonCode = modal.AddComboField(ResultTexts.season, new List<string>(), 1, ResultTexts.empty, false, ResultTexts.empty, null).AsComboBox();
            List<string> groups = new List<string>() { ResultTexts.summary_and_details, ResultTexts.summary_only};
            ComboBox group = modal.AddComboField(ResultTexts.group_result_by, groups, 1, groups[0], false, ResultTexts.empty, null).AsComboBox();


            // Refills the subject list for the selected content code and selects the first entry.
            // Clearing the items resets the selection, so setting index 0 raises the subject
            // handler, which in turn refills the seasons.
            Action updateSubject = () => {
                if(contentCode.SelectedIndex < 0) {
                    return;
                }
                var subjectCodes = subjectSeason[contentCode.Text].Keys.ToList();
                subjectCodes.Sort();
                subjectCode.Items.Clear();
                subjectCode.Items.AddRange(subjectCodes.ToArray());
                subjectCode.SelectedIndex = 0;
            };
            contentCode.SelectedIndexChanged += (s,e)=>updateSubject();
            subjectCode.SelectedIndexChanged += (s, e) => {
                if (subjectCode.SelectedIndex < 0) {
                    return;
                }
                var seasonCodes = subjectSeason[contentCode.Text][subjectCode.Text];
                // Sorts the stored season list in place inside subjectSeason.
                seasonCodes.Sort();
                seasonCode.Items.Clear();
                seasonCode.Items.AddRange(seasonCodes.ToArray());
                seasonCode.SelectedIndex = 0;
            };
            // Called after both handlers are attached, so the subject and season lists are filled
            // before the dialog opens.
            updateSubject();
            modal.AnimateOnClose = false;
            modal.AddCancelButton(ResultTexts.cancel);
            modal.PrependButton(ResultTexts.ok, null, (s,e) => {
                string content = contentCode.Text;
                string subject = subjectCode.Text;
                string season = seasonCode.Text;
                // The selections are read before Dismiss; choosing the first grouping option
                // (summary and details) passes streamed as true.
                modal.Dismiss();
                Analyze(content, subject, season, group.SelectedIndex == 0);
            }, ResultTexts.empty, ResultTexts.empty);
            modal.ShowDialog(owner);
        }

        /// <summary>
        /// A test qualifies when its subject list contains subject and its season list contains
        /// season; the two lists are checked separately, not by position.
        /// </summary>
        private async void Analyze(string contentCode, string subject, string season, bool streamed){
            var codes = new List<string>();
            foreach(var test in contents[contentCode]) {
                if (test.SubjectList().Contains(subject) && test.SeasonList().Contains(season)) {
                    codes.Add(test.Code);
                }
            }

            var analyzer = new ResultSummaryBuilder(subject, season, codes);
            string progressToken = StatusPanel.GetInstance().AddItem(ResultTexts.analyze_results_title, TestCentre.Properties.Resources.analyze, ItemAlignment.Center, null);
            // The report is rendered off the UI thread; a null or empty result shows an error
            // dialog instead of the report.
            var html = await Task.Run(()=>analyzer.RenderSummary(streamed));
            StatusPanel.GetInstance().RemoveItem(progressToken);

            if (string.IsNullOrEmpty(html)) {
                ControlFactory.ShowMessageDialog(ResultTexts.unable_generate_report, ResultTexts.analyze_results_title, ResultTexts.empty, null, null);
                return;
            }
            var modal = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            modal.Title = ResultTexts.species_report + contentCode + ResultTexts.table_divider + subject + ResultTexts.table_divider + season;
            var browser = ControlFactory.CreateBrowser(0, 0, 100, 50);
            browser.ScrollBarsEnabled = true;
            modal.AddControlSized(browser, 1, 1, false, ResultTexts.empty);
            // The HTML is assigned after the browser has been added to the modal; the Print button
            // opens the browser's own print dialog.
            browser.DocumentText = html;
            modal.AddCancelButton(ResultTexts.close);
            modal.PrependButton(ResultTexts.print, null, (s, e) => browser.ShowPrintDialog(), ResultTexts.empty, ResultTexts.empty);
            modal.ShowDialog(owner);
        }
    }
}
