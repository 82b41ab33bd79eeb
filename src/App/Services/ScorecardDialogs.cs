/*
 * Shows scorecard reports in modal browser dialogs, composes and sends bulk SMS results, posts
 * report data to a URL, and exports reports to PDF files in a chosen folder. Each entry point
 * takes ScorecardTable rows, looks up the candidate by Regno in CandidateRepository, and either
 * decrypts the stored report through ScorecardService or loads a saved record by code. The SMS
 * flow has two steps: ComposeSmsForCandidates filters and previews, then hands its chosen bounds
 * and template to SendSmsBatch, which builds one message per candidate before asking how to send.
 * Network results come back through callbacks that clear the StatusPanel entry and then report
 * success or failure.
 */
using Alerts;
using Charting;
using Lib;
using Microsoft.WindowsAPICodePack.Dialogs;
using Newtonsoft.Json;
using NiceViews;
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TestCentre;
using TestCentre.Properties;
using PageNavigator = Svg.Elements.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    class ScorecardDialogs
    {
        /// <summary>
        /// Owner for every modal dialog; it may be null when the caller passes no form.
        /// </summary>
        Form ownerForm;
        /// <summary>
        /// Passed to each PdfExportJob as its progress or completion callback; it may be null.
        /// </summary>
        Action onUpdate;
        /// <summary>
        /// Per-instance service used by the dialog methods; the export lambdas use
        /// ScorecardService.GetInstance() instead.
        /// </summary>
        ScorecardService grouper;

        public ScorecardDialogs(Form form = null, Action updateUi = null)
        {
            ownerForm = form;
            onUpdate = updateUi;
            grouper = new ScorecardService();
        }
        public void ShowReport(ScorecardTable correction)
        {
            // The report is decrypted from the scorecard itself, unlike ShowReportByCode, which
            // loads a saved record by code.
            ReportSummary report = grouper.DecryptReport(correction);
            CandidateTable candidate = CandidateRepository.CandidatesByRegno[correction.Regno];
            ModalForm modal = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            
            WebBrowser browser = ControlFactory.CreateBrowser(0,0, 100,50); browser.ScrollBarsEnabled = true;
            modal.AddControlSized(browser, 1,1,false,StringTable.GetString11());
            browser.DocumentText = report.BuildReport();
            modal.Title = StringTable.GetString1770() + candidate.Name;
            // The print button opens the browser's own print dialog for the HTML already loaded
            // into it.
            modal.PrependButton(StringTable.GetString7(), null, (a,b) =>
            {
                browser.ShowPrintDialog();
            },StringTable.GetString11(), StringTable.GetString11());
            modal.AddCancelButton(StringTable.GetString217());
            modal.ShowDialog(ownerForm);
        }
        public void ShowReportByCode(ScorecardTable correction)
        {
            // A null result means no stored record exists for this code, so an error dialog is
            // shown and no report modal is built.
            ReportSession report = grouper.LoadRecord(correction.Code);
            if(report == null)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1771(), StringTable.GetString1772(), StringTable.GetString11(), null, null);
                return;
            }

            WebBrowser browser = ControlFactory.CreateBrowser(0,0, 100,50); browser.ScrollBarsEnabled = true;
            ModalForm modal = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            string content = report.BuildReport();
            modal.AddControlSized(browser, 1, 1, false, StringTable.GetString11());
            browser.DocumentText = content;
            modal.Title = StringTable.GetString1772();
            modal.AddCancelButton(StringTable.GetString217());
            modal.PrependButton(StringTable.GetString7(), null, (a, b) =>
            {
                browser.ShowPrintDialog();
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog(ownerForm);
        }
        /// <summary>
        /// Results bulk sender
        /// </summary>
        public void ComposeSmsForCandidates(List<ScorecardTable> selections)
        {
            string title = StringTable.GetString1417();
            List<string> msgs = new List<string>();
            List<ScorecardTable> newSel = new List<ScorecardTable>();
            foreach(ScorecardTable corr in selections)
            {
                // Only scorecards whose candidate has a phone and whose result was submitted stay
                // eligible for sending.
                if(CandidateRepository.CandidatesByRegno[corr.Regno].HasPhone() 
                    && corr.HasSubmitted())
                {                    
                    msgs.Add(corr.Code);
                    newSel.Add(corr);
                }
            }
            // The parameter is reassigned locally, so the caller's list is left unchanged; later
            // steps see only the filtered rows.
            selections = newSel;
            if (selections.Count == 0){
                ControlFactory
                    .ShowMessageDialog(
                    StringTable.GetString1773(),
                    title, 
                    StringTable.GetString11(),
                    null,
                    null
                );
                return;
            }
            // Template names come from the keys of SmsManager.SmsByName; with none, the user is
            // offered a jump to another page instead of the compose form.
            List<string> times = SmsManager.SmsByName.Keys.ToList();
            if(times.Count == 0)
            {
                ModalForm errMesage = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
                errMesage.AddLabel(StringTable.GetString1419(), false, ContentAlignment.MiddleCenter,1,1, false, StringTable.GetString11(), null);
                errMesage.AddCancelButton(StringTable.GetString138());
                errMesage.Title = title;
                errMesage.PrependButton(StringTable.GetString1420(), null, (a, b) => {
                    errMesage.Dismiss();
                    PageNavigator.GetInstance()
                        .NavigateTo(StringTable.GetString973(), StringTable.GetString2333(), true);
                }, StringTable.GetString11(), StringTable.GetString11());
                errMesage.ShowDialog(ownerForm);
                return;
            }

            ModalForm mesiji = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
            // One validator with a minimum of 0 is shared by both bound fields, so neither bound
            // may be negative.
            FieldValidator ctype = new FieldValidator(StringTable.GetString1605(), false,true);
            ctype.AddRule(new MinimumValidator(0d, StringTable.GetString11()));
            TextInputPanel cuf = mesiji.AddTextField(StringTable.GetString1775(), 0.5f,
                StringTable.GetString51(), false, StringTable.GetString11(),ctype);
            TextInputPanel ctus = mesiji.AddTextField(StringTable.GetString1776(), 0.5f,
                StringTable.GetString51(), false,StringTable.GetString11(),ctype);
            // The first template name is preselected; the empty check above guarantees times[0]
            // exists.
            DropDownField share = mesiji.AddComboField(StringTable.GetString1421(), times, 1f,times[0], false, StringTable.GetString11(), null);
            share.UseThickLine(false);
            share.Height = 70;
            mesiji.AddLabel(StringTable.GetString1422(),false, ContentAlignment.TopLeft,0,1,false,StringTable.GetString11(), null).Font = AppFonts.BaseBoldFont;
            Label preview = mesiji.AddLabel(StringTable.GetString11(), true, ContentAlignment.TopLeft, 0, 1, true, StringTable.GetString11(), null);
            
            var engine = ServiceLocator.GetSmsPlaceholders();
            // The preview is rendered from the first eligible scorecard only, so it shows one
            // candidate's text, not every recipient's.
            ScorecardTable lord = selections[0];
            var atune = grouper.DecryptReport(lord);
            var druids = CandidateRepository.CandidatesByRegno[lord.Regno];
            // Placeholder values are filled once here and reused on every template change; only
            // the template text varies.
            Dictionary<string, string> someGods = new Dictionary<string, string>();
            engine.PopulateServerSettings(someGods, new ServerSettings(true));
            engine.PopulateCandidate(someGods, druids);
            engine.PopulateScorecard(someGods, lord);
            engine.PopulateSummary(someGods, atune);

            Action updatePreview = () =>
            {
                // Skips rendering when no template is selected, so the dictionary lookup below is
                // never made with an empty key.
                if (string.IsNullOrEmpty(share.Value()))
                    return;
                string key = share.Value();
                var message = SmsManager.SmsByName[key];
                string r = engine.FillTemplate(message.Message, someGods);
                preview.Text = r;
            };
            share.AsComboBox().SelectedIndexChanged += (a, b) => updatePreview?.Invoke();
            // Called once right away so the preview shows the preselected template before the user
            // changes the choice.
            updatePreview?.Invoke();

            mesiji.Title = title;
            mesiji.AddCancelButton(StringTable.GetString138());
            mesiji.AnimateOnClose = false;
            mesiji.PrependButton(StringTable.GetString1423(), null, (a, b) =>
            {
                if (!mesiji.ValidateInputs())
                    return;

                var getNumber = share.Value();

                // The two bounds are parsed only after validation passes. They become
                // SendSmsBatch's minScore and maxScore, where 0 means that side is unbounded.
                double minval = Convert.ToDouble(
                    cuf.DisplayValue());
                double maxval = Convert.ToDouble(
                    ctus.DisplayValue());
                // The compose dialog is dismissed before SendSmsBatch opens its own confirmation
                // dialog.
                mesiji.Dismiss();
                SendSmsBatch(selections, minval, maxval, SmsManager.SmsByName[getNumber]);
                
            }, StringTable.GetString11(), StringTable.GetString11());
            mesiji.ShowDialog(ownerForm);
        }

        public void SendSmsBatch(List<ScorecardTable> selections, double minScore, double maxScore, SmsTable sms)
        {
            List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();
            int recipients = 0;
            int segments = 0;
            TemplateFiller engine = ServiceLocator.GetSmsPlaceholders();
            string title = StringTable.GetString1417();
            ServerSettings settings = new ServerSettings(true);
            // The account check runs before any scorecard is decrypted; if it fails, the user is
            // offered navigation and nothing is built.
            if (!settings.IsAccountActive())
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1424(), title, StringTable.GetString1420(), closed =>
                {
                    PageNavigator.GetInstance()
                        .NavigateTo(StringTable.GetString1678(), StringTable.GetString2332(), true);
                }, null);
                return;
            }

            foreach (ScorecardTable scorecard in selections)
            {
                ReportSummary summary = grouper.DecryptReport(scorecard);
                // A bound of 0 turns that side off, and equality passes. For example, with min 40
                // and max 0, a score of 40 is kept, 39.5 is skipped, and no upper limit applies.
                if (minScore > 0d && summary.Score() < minScore)
                    continue;
                if (maxScore > 0d && summary.Score() > maxScore)
                    continue;

                CandidateTable candidate = CandidateRepository.CandidatesByRegno[scorecard.Regno];
                // A fresh dictionary per candidate keeps placeholder values from leaking between
                // recipients.
                Dictionary<string, string> values = new Dictionary<string, string>();
                engine.PopulateServerSettings(values, settings);
                engine.PopulateCandidate(values, candidate);
                engine.PopulateScorecard(values, scorecard);
                engine.PopulateSummary(values, summary);

                string text = engine.FillTemplate(sms.Message, values);
                // Each message is a dictionary with three keys: the candidate's phone, the filled
                // text and the template's sender.
                messages.Add(new Dictionary<string, string>
                {
                    [StringTable.GetString1425()] = candidate.Phone,
                    [StringTable.GetString50()] = text,
                    [StringTable.GetString1426()] = sms.Sender
                });
                recipients++;
                // Segment counts are summed over all messages. For example, texts of 1 and 2
                // segments give 3, which the confirmation label reports.
                segments += engine.CountSmsSegments(text);
            }

            // The score filter can reject every scorecard, so this check is separate from the
            // eligibility check in ComposeSmsForCandidates.
            if (recipients == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1418(), title, StringTable.GetString11(), null, null);
                return;
            }

            // Each suffix is chosen only when its count is above 1, so a count of exactly 1 uses
            // the singular wording.
            string recipientPlural = recipients > 1 ? StringTable.GetString26() : StringTable.GetString11();
            string segmentPlural = segments > 1 ? StringTable.GetString26() : StringTable.GetString11();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            List<string> modes = new List<string> { StringTable.GetString1427(), StringTable.GetString1428() };
            dialog.AddLabel(string.Format(
                  StringTable.GetString1429(),
                  recipients,
                  recipientPlural,
                  segments,
                  segmentPlural,
                  segments,
                  modes[1]
                ), true, ContentAlignment.TopLeft, 0, 1, false, StringTable.GetString11(), null);
            // The selector's index picks the API call below: index 0 goes to
            // PostListWithKeyDirect, and any other index goes to PostListWithKey.
            DropDownField modeSelector = dialog.AddComboField(StringTable.GetString1430(), modes, 1f, modes[0], false, StringTable.GetString11(), null);
            modeSelector.UseThickLine(false);
            // The value typed here is sent as the key argument of whichever post call is chosen.
            PasswordInputPanel messageField = dialog.AddCheckField(StringTable.GetString1431(), 1f, StringTable.GetString11(), false, StringTable.GetString1432(), FieldValidator.CreateBoundedText());
            dialog.Title = title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1433(), null, (a, b) =>
            {
                if (!dialog.ValidateInputs())
                    return;
                dialog.Dismiss();

                ServerApi api = new ServerApi();
                // The status item's returned path is captured so the callback can remove that
                // exact entry when the response arrives.
                string reportPath = StatusPanel.GetInstance().AddItem(title, Resources.sms, ItemAlignment.Center, null);
                int mode = modeSelector.AsComboBox().SelectedIndex;
                // Shows a notification on success and a message dialog on failure; in both cases
                // the status item is removed first.
                Action<ApiResponse> onSent = (response) =>
                {
                    StatusPanel.GetInstance().RemoveItem(reportPath);
                    if (response.IsSuccess())
                    {
                        Notifier.ShowNotification(title, response.GetMessageText(), null);
                        return;
                    }
                    ControlFactory.ShowMessageDialog(response.GetMessageText(), title, StringTable.GetString11(), null, null);
                };
                // The messages list was built before the dialog opened and is captured by this
                // handler, so it is not rebuilt on send.
                if (mode == 0)
                {
                    api.PostListWithKeyDirect(messages, messageField.Value(), onSent);
                    return;
                }
                api.PostListWithKey(messages, messageField.Value(), onSent);
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(ownerForm);
        }

        /// <summary>
        /// Marks Bulk sender
        /// </summary>
        public void PrintReports(List<ScorecardTable> selections)
        {
            string title = StringTable.GetString1782();
            // An empty selection is rejected before the dialog opens, so the confirmation always
            // reports at least one item.
            if(selections.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1783(), title, StringTable.GetString11(), null, null);
                return;
            }
            int itemCount = selections.Count;
            string plural = itemCount > 1 ? StringTable.GetString26() : StringTable.GetString11();
            ModalForm modal = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            modal.AddLabel(string.Format(
                  StringTable.GetString1784(),
                  itemCount,
                  plural
                ), true, ContentAlignment.MiddleCenter, 0, 1, true, StringTable.GetString11(), null);           
                  // The URL entered here becomes the request target passed to
                  // SendPlainRequestDirect.
                  TextInputPanel chk = modal.AddTextField(StringTable.GetString1435(), 1, StringTable.GetString11(), false, StringTable.GetString11(), FieldValidator.CreateUrl(StringTable.GetString1435(), false));
            CheckBox box = ControlFactory.CreateCheckBox(StringTable.GetString1785(), 30, 0, 0);
            // Checked by default; its state is passed to ToDictionary as summaryOnly for every
            // selected report.
            box.Checked = true;
            modal.AddControl(box, 1.0f, false, StringTable.GetString11());
            modal.Title = title;
            modal.AddCancelButton(StringTable.GetString138());
            modal.AnimateOnClose = false;
            modal.PrependButton(StringTable.GetString1433(), null, (a, b) =>
            {
                if (!modal.ValidateInputs())
                    return;
                string msg = chk.DisplayValue();
                bool summaryOnly = box.Checked;
                ///----Context
                List<Dictionary<string, object>> acontext = new List<Dictionary<string, object>>();

                foreach (ScorecardTable corrx in selections)
                {
                    // Each report is turned into a dictionary, and the scorecard code is added
                    // under its own key so the receiver can match entries to scorecards.
                    Dictionary<string, object> lister = grouper.DecryptReport(corrx).ToDictionary(summaryOnly);
                    lister[StringTable.GetString1045()] = corrx.Code;
                    acontext.Add(lister);
                }
                 ///Context gen
                modal.Dismiss();

                string reportPath = StatusPanel.GetInstance().AddItem(title, Resources.link, ItemAlignment.Center, null);
                ServerApi api = new ServerApi();
                // The whole list goes as one JSON array in a single request, and the response text
                // is shown in a dialog owned by ownerForm.
                api.SendPlainRequestDirect(msg, (r) => {
                        StatusPanel.GetInstance().RemoveItem(reportPath);
                        ControlFactory
                        .ShowMessageDialog(r.GetMessageText(),
                            title,
                            StringTable.GetString11(),
                            null,
                            ownerForm);
                    }, JsonConvert.SerializeObject(acontext));

            }, StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog(ownerForm);
        }

        public void PickFolderAndExport(List<ScorecardTable> exams)
        {
            CommonOpenFileDialog fd = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                Title = StringTable.GetString1786()
            };

            // Export starts only when a folder is confirmed; a cancelled picker does nothing.
            if (fd.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string location = fd.FileName;
                ExportReportsAsync(exams, location);
            }
        }

        public void ExportReportsAsync(List<ScorecardTable> exams, string path)
        {
            // PdfExportJob calls this function once per index from 0 to Count - 1; each call
            // returns the HTML content and target file path for that item.
            PdfExportJob cr = new PdfExportJob(exams.Count, (reiu) =>
            {

                var grouper = ScorecardService.GetInstance();
                ScorecardTable exam = exams[reiu];

                // A scorecard whose code has no stored record makes LoadRecord return null, and
                // that item then uses the report decrypted from the scorecard.
                ReportSession record = grouper.LoadRecord(exam.Code);
                string content = record != null ? record.BuildReport() : grouper.DecryptReport(exam).BuildReport();

                var cand = CandidateRepository.CandidatesByRegno[exam.Regno];
                // The file number is 1-based: index 0 is formatted with 1, index 4 with 5.
                string file = Path.Combine(path ,string.Format(StringTable.GetString2624(), cand.Name, reiu + 1));
                return new Dictionary<string, string>
                {
                    [StringTable.GetString2625()] = content,
                    [StringTable.GetString2626()] = file
                };
            }, path, onUpdate);
           cr.RunExportAsync();
        }

        public void PickFolderAndPrint(List<ScorecardTable> selections)
        {
            CommonOpenFileDialog fd = new CommonOpenFileDialog
            {
                IsFolderPicker = true,
                Title = StringTable.GetString1786()
            };

            // Printing starts only when a folder is confirmed; a cancelled picker does nothing.
            if (fd.ShowDialog() == CommonFileDialogResult.Ok)
            {
                string location = fd.FileName;
                PrintReportsAsync(selections, location);
            }
        }

        public void PrintReportsAsync(List<ScorecardTable> exams, string path)
        {
           // Works like ExportReportsAsync, except each item always uses the report decrypted from
           // the scorecard and never a stored record.
           new PdfExportJob(exams.Count, (reiu)=>
            {
                var grouper = ScorecardService.GetInstance();
                ScorecardTable exam = exams[reiu];

                string content = grouper.DecryptReport(exam).BuildReport();
                var cand = CandidateRepository.CandidatesByRegno[exam.Regno];
                string file = Path.Combine(path, string.Format(StringTable.GetString2624(),cand.Name,reiu + 1));
                return new Dictionary<string, string>
                {
                    [StringTable.GetString2625()] = content,
                    [StringTable.GetString2626()] = file
                };
            }, path, onUpdate)
            .RunExportAsync();
        }
    }
}
