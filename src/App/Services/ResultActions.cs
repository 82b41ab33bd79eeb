/*
 * Runs the user actions on a set of exam results: showing one candidate's card, previewing a
 * test's HTML report, sending SMS and email to candidates, posting result data as JSON to a URL
 * the user types in, and exporting one report file per result to a folder. Each action decodes
 * ResultTable rows through SubmissionStore and looks up the candidate by Regno in
 * CandidateRepository. It then builds a ModalForm whose button handler reads the inputs and hands
 * the work to ServerApi or PdfExportJob. The SMS path runs in order SendSms, ComposeSms,
 * SendSmsBatch, and any stage can stop early with a message. Each server call adds a StatusPanel
 * item before the request and removes it in the response callback.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Alerts;
using Charting;
using NiceViews;
using Support;
using Svg.Elements;
using TestCentre;
using PageNavigator = Svg.Elements.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    /// <summary>
    /// One instance can serve many actions. Each public method opens its own dialogs and does not
    /// depend on what another call did earlier.
    /// </summary>
    internal class ResultActions
    {
        /// <summary>
        /// Owner passed to every ShowDialog call so the modals stay over the calling form. It may
        /// be null, since the constructor defaults it.
        /// </summary>
        private Form ownerForm;
        /// <summary>
        /// Passed only to the PdfExportJob instances built in ExportPages and ExportFiles. It is
        /// not invoked anywhere in this class.
        /// </summary>
        private System.Action onCompleted;
        /// <summary>
        /// Shared decoder used by ShowCandidateCard, ShowWebPreview, PrintResults and both export
        /// methods. ComposeSms, SendSmsBatch and SendEmails create their own local SubmissionStore
        /// instead.
        /// </summary>
        private SubmissionStore submissionStore;

        public ResultActions(Form frm = null, System.Action callback = null)
        {
            ownerForm = frm;
            onCompleted = callback;
            submissionStore = new SubmissionStore();
        }

        /// <summary>
        /// Shows one result in a large modal, with a SummaryPanel built from the decoded session
        /// and the candidate's photo encoded as a Base64 string.
        /// </summary>
        public void ShowCandidateCard(ResultTable res)
        {
            QuizSession r = submissionStore.DecodeResult(res);
            CandidateTable dr = CandidateRepository.CandidatesByRegno[res.Regno];
            // If the sync service returns no photo path, the bundled user resource image is
            // encoded instead. This way the card has an image in both cases.
            string imgSrc = ServiceLocator.GetSyncService().GetPhotoPath(dr);
            string imageStr = StringTable.GetString11();
            if (string.IsNullOrEmpty(imgSrc))
                imageStr = CustomGraphics.Image2Base64String(TestCentre.Properties.Resources.user, true);
            else
                imageStr = CustomGraphics.Image2Base64String(imgSrc, true);

            SummaryPanel al = new SummaryPanel(r, imageStr);

            ModalForm frm = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);
            frm.AddControlSized(al.Container, 1f, 1f, false, StringTable.GetString11());
            frm.Title = StringTable.CandidateCardTitle() + dr.Name;
            frm.ShowDialog(ownerForm);
        }

        public void ShowWebPreview(ResultTable res)
        {
            // Loads the whole session for the test code, not the single result. The candidate is
            // picked later by passing res.Regno to the report builder.
            ExamSession report = submissionStore.LoadSession(res.TestCode);

            // With no stored session there is nothing to render, so the user gets a message and no
            // browser dialog is built.
            if (report == null)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoReportMessage(), StringTable.PreviewTitle(), StringTable.GetString11(), null, null);
                return;
            }

            WebBrowser browser = ControlFactory.CreateBrowser(0, 0, 100, 50);
            browser.Height = 400;
            // The DocumentCompleted handler is attached before any DocumentText is set. The first
            // page load therefore also raises it.
            browser.DocumentCompleted += ResizeHandler.WebBrowser_DocumentCompleted;
            browser.ScrollBarsEnabled = true;

            ModalForm frm = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.FULL);
            List<string> types = report.SectionKeys;
            // The dropdown lists the session's section keys and starts on the first. This requires
            // SectionKeys to hold at least one entry, because types[0] is read here and again for
            // the first render.
            ComboBox cb = frm.AddComboField(StringTable.TemplateCaption(), types, 1f, types[0], false, StringTable.GetString11(), null).AsComboBox();

            string html = ReportBuilder.BuildTestSection(report, types[0], res.Regno, true);

            frm.AddControl(browser, 1f, false, StringTable.GetString11());
            browser.DocumentText = html;
            // Each change of section rebuilds the HTML for the chosen key and the same Regno,
            // replacing the browser content in place.
            cb.SelectedIndexChanged += (s, e) => browser.DocumentText = ReportBuilder.BuildTestSection(report, cb.Text, res.Regno, true);

            frm.Title = StringTable.PreviewTitle();
            frm.AddCancelButton(StringTable.GetString217());
            // PrependButton puts the print action before the cancel button added just above. It
            // opens the browser's own print dialog for the page being shown.
            frm.PrependButton(StringTable.GetString7(), null, (s, e) => { browser.ShowPrintDialog(); }, StringTable.GetString11(), StringTable.GetString11());

            frm.ShowDialog(ownerForm);
        }

        /// <summary>
        /// First SMS stage. It keeps only results whose candidate has a phone number and fetches
        /// their TestTable rows, then passes both to ComposeSms.
        /// </summary>
        public void SendSms(List<ResultTable> allResTables)
        {
            string title = StringTable.SmsTitle();

            List<string> allTestCodes = new List<string>();
            List<ResultTable> validResTables = new List<ResultTable>();
            foreach (var resTable in allResTables)
            {
                if (CandidateRepository.CandidatesByRegno[resTable.Regno].HasPhone())
                {
                    // Test codes are added once per kept result, so several results for one test
                    // put that code in the list more than once.
                    allTestCodes.Add(resTable.TestCode);
                    validResTables.Add(resTable);
                }
            }

            // When no candidate has a phone, the user is told and the test query is skipped.
            if (validResTables.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoPhoneMessage(), title, StringTable.GetString11(), null, null);
                return;
            }

            string progress = StatusPanel.GetInstance().AddItem(StringTable.LoadingTestsStatus(), TestCentre.Properties.Resources.sms, Lib.ItemAlignment.Center, null);
            // The query runs asynchronously. The status item added above stays visible until this
            // callback removes it, whether the query succeeded or failed.
            TestTableRepository.QueryByCodes(allTestCodes, (result) =>
            {
                StatusPanel.GetInstance().RemoveItem(progress);

                if (result.IsSuccess())
                {
                    List<TestTable> tests = (List<TestTable>)result.GetPayload();
                    Dictionary<string, TestTable> dict = new Dictionary<string, TestTable>();
                    // The code-to-test map lets later stages find each result's test directly. If
                    // a code appears twice in the payload, the later row replaces the earlier one.
                    foreach (TestTable v in tests)
                        dict[v.Code] = v;

                    ComposeSms(validResTables, dict);
                    return;
                }

                ControlFactory.ShowMessageDialog(StringTable.LoadTestsFailedMessage(), title, StringTable.GetString11(), null, null);
            });
        }

        /// <summary>
        /// Second SMS stage. The user picks a template and optional score limits, and sees a
        /// preview filled from the first result. The chosen values are then passed to SendSmsBatch.
        /// </summary>
        public void ComposeSms(List<ResultTable> allResTables, Dictionary<string, TestTable> allTestTables)
        {
            string msg = StringTable.SmsTitle();
            // The same empty check as in SendSms, repeated because this method is public and can
            // be called directly.
            if (allResTables.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoPhoneMessage(), msg, StringTable.GetString11(), null, null);
                return;
            }

            // Find sms template
            List<string> allSmsTitles = SmsManager.SmsByName.Keys.ToList();
            // With no SMS templates defined there is nothing to send. A small dialog offers a
            // button that closes it and opens the SMS templates section of the settings page.
            if (allSmsTitles.Count == 0)
            {
                // Show SMS setting dialog
                ModalForm goToSmsTemplateSettings = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
                goToSmsTemplateSettings.AddLabel(StringTable.NoSmsTemplateMessage(), false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11(), null);
                goToSmsTemplateSettings.AddCancelButton(StringTable.GetString138());
                goToSmsTemplateSettings.Title = msg;
                goToSmsTemplateSettings.PrependButton(StringTable.SmsSettingsButton(), null, (s, e) =>
                {
                    goToSmsTemplateSettings.Dismiss();

                    PageNavigator.GetInstance().NavigateTo(StringTable.SettingsPage(), StringTable.SmsTemplatesSection(), true);
                }, StringTable.GetString11(), StringTable.GetString11());
                goToSmsTemplateSettings.ShowDialog(ownerForm);
                return;
            }

            ModalForm dlg = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);

            // Score limits
            FieldValidator scoreValidator = new FieldValidator(StringTable.ScoreFieldLabel(), false, true);
            // Both score fields share this validator, which rejects values below 0. A value of 0
            // later means no limit on that side, as handled in SendSmsBatch.
            scoreValidator.AddRule(new MinimumValidator(0d, StringTable.GetString11()));
            TextInputPanel minimumBox = dlg.AddTextField(StringTable.MinimumScoreCaption(), 0.5f, StringTable.GetString51(), false, StringTable.GetString11(), scoreValidator);
            TextInputPanel maximumBox = dlg.AddTextField(StringTable.MaximumScoreCaption(), 0.5f, StringTable.GetString51(), false, StringTable.GetString11(), scoreValidator);

            // Populate combobox contain sms templates
            DropDownField templateSelector = dlg.AddComboField(StringTable.SmsTemplateCaption(), allSmsTitles, 1f, allSmsTitles[0], false, StringTable.GetString11(), null);
            templateSelector.UseThickLine(false);
            templateSelector.Height = 70;

            // SMS text preview
            dlg.AddLabel(StringTable.SmsPreviewCaption(), false, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), null).Font = AppFonts.BaseBoldFont;
            Label previewLabel = dlg.AddLabel(StringTable.GetString11(), true, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11(), null);

            // Populate additional infos to process
            SubmissionStore store = new SubmissionStore();
            TemplateFiller templates = ServiceLocator.GetSmsPlaceholders();
            // The preview tokens come only from the first result, its candidate and its test.
            // Other recipients' messages may differ once filled in SendSmsBatch.
            ResultTable first = allResTables[0];
            QuizSession tr = store.DecodeResult(first);
            CandidateTable dr = CandidateRepository.CandidatesByRegno[first.Regno];
            TestTable tb = allTestTables[first.TestCode];

            Dictionary<string, string> tokens = new Dictionary<string, string>();
            // Tokens are filled in order: server settings, candidate, test, then result. A later
            // Populate call writing a key that is already present would replace the earlier value.
            templates.PopulateServerSettings(tokens, new ServerSettings(true));
            templates.PopulateCandidate(tokens, dr);
            templates.PopulateTest(tokens, tb);
            templates.PopulateResult(tokens, tr);

            System.Action previewSms = () =>
            {
                // Guards against an empty dropdown value so the dictionary lookup below is not
                // tried with a blank key.
                if (string.IsNullOrEmpty(templateSelector.Value()))
                    return;

                SmsTable sms = SmsManager.SmsByName[templateSelector.Value()];
                string imp = templates.FillTemplate(sms.Message, tokens);
                previewLabel.Text = imp;
            };

            templateSelector.AsComboBox().SelectedIndexChanged += (s, e) => previewSms?.Invoke();
            // Called once right away so the preview is filled before the user changes the
            // template.
            previewSms?.Invoke();

            dlg.Title = msg;
            dlg.AddCancelButton(StringTable.GetString138());
            dlg.AnimateOnClose = false;
            dlg.PrependButton(StringTable.NextButton(), null, (s, e) =>
            {
                // If validation fails, the dialog stays open and nothing is read or sent.
                if (!dlg.ValidateInputs())
                    return;

                string eSmsTitle = templateSelector.Value();
                double min = Convert.ToDouble(minimumBox.DisplayValue());
                double max = Convert.ToDouble(maximumBox.DisplayValue());
                // The dialog is dismissed before the next stage so that SendSmsBatch can open its
                // own confirmation modal.
                dlg.Dismiss();

                this.SendSmsBatch(allResTables, allTestTables, min, max, SmsManager.SmsByName[eSmsTitle]);
            }, StringTable.GetString11(), StringTable.GetString11());

            dlg.ShowDialog(ownerForm);
        }

        /// <summary>
        /// Final SMS stage. It checks the SMS account, builds one message per result inside the
        /// score range, and asks for channel and password before posting the batch.
        /// </summary>
        public void SendSmsBatch(List<ResultTable> allResTables, Dictionary<string, TestTable> allTestTables, double min, double max, SmsTable eSms)
        {
            List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();
            int totalSms = 0;
            int totalWords = 0;
            TemplateFiller templates = ServiceLocator.GetSmsPlaceholders();
            string title = StringTable.SmsTitle();

            // Check if user has credit to use sms server
            ServerSettings serverSettings = new ServerSettings(true);
            // An inactive account stops the batch before any message is built. The dialog's button
            // opens the credit section of the account page.
            if (!serverSettings.IsAccountActive())
            {
                ControlFactory.ShowMessageDialog(StringTable.AccountInactiveMessage(), title, StringTable.SmsSettingsButton(), (form) => PageNavigator.GetInstance().NavigateTo(StringTable.AccountPage(), StringTable.CreditSection(), true), null);
                return;
            }

            // Populate infos
            SubmissionStore store = new SubmissionStore();
            foreach (ResultTable res in allResTables)
            {
                QuizSession t = store.DecodeResult(res);

                // Limits apply only when above 0. For example, with min 50 and max 0, a score of
                // 40 is skipped while 90 and 100 are kept.
                if (min > 0 && t.GetCurrentScore() < min)
                    continue;
                if (max > 0 && t.GetCurrentScore() > max)
                    continue;

                TestTable test = allTestTables[res.TestCode];
                CandidateTable dr = CandidateRepository.CandidatesByRegno[res.Regno];
                Dictionary<string, string> prm = new Dictionary<string, string>();
                // Tokens are rebuilt for each recipient, unlike the single preview set in
                // ComposeSms. This time they use the already checked serverSettings instance.
                templates.PopulateServerSettings(prm, serverSettings);
                templates.PopulateCandidate(prm, dr);
                templates.PopulateTest(prm, test);
                templates.PopulateResult(prm, t);

                // Each message is a small key map of phone, text and sender. The whole list is
                // posted as-is by ServerApi.
                Dictionary<string, string> values = new Dictionary<string, string>();
                values[StringTable.PhoneKey()] = dr.Phone;
                string msg = templates.FillTemplate(eSms.Message, prm);
                values[StringTable.GetString50()] = msg;
                values[StringTable.SenderKey()] = eSms.Sender;
                messages.Add(values);

                // totalSms counts recipients, while totalWords adds up the segment count of each
                // filled message. For example, two messages of 1 and 3 segments give totalSms 2
                // and totalWords 4.
                int ctw = templates.CountSmsSegments(msg);
                ++totalSms;
                totalWords += ctw;
            }

            // Every result may fall outside the score range. In that case the user is told and no
            // confirmation dialog appears.
            if (totalSms == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoRecipientsMessage(), title, StringTable.GetString11(), null, null);
                return;
            }

            // The suffix from GetString26 is chosen only when the count is above one, so the
            // summary reads in singular or plural.
            string unitSms = totalSms > 1 ? StringTable.GetString26() : StringTable.GetString11();
            string unitWords = totalWords > 1 ? StringTable.GetString26() : StringTable.GetString11();

            // Ask user to send these Sms
            ModalForm dlg = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            List<string> types = new List<string> { StringTable.FirstChannelName(), StringTable.SecondChannelName() };
            // The summary format gets the segment total twice plus the second channel's name as
            // extra arguments.
            dlg.AddLabel(string.Format(StringTable.SmsSummaryFormat(), totalSms, unitSms, totalWords, unitWords, totalWords, types[1]), true, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), null);
            DropDownField channelBox = dlg.AddComboField(StringTable.ChannelCaption(), types, 1f, types[0], false, StringTable.GetString11(), null);
            channelBox.UseThickLine(false);
            PasswordInputPanel passwordBox = dlg.AddCheckField(StringTable.PasswordCaption(), 1f, StringTable.GetString11(), false, StringTable.PasswordHint(), FieldValidator.CreateBoundedText());
            dlg.Title = title;
            dlg.AddCancelButton(StringTable.GetString138());
            // The message list was built before this dialog opened. Pressing send only validates,
            // closes the dialog and posts that list.
            dlg.PrependButton(StringTable.SendButton(), null, (s, e) =>
            {
                if (!dlg.ValidateInputs())
                    return;

                dlg.Dismiss();

                ServerApi api = new ServerApi();
                string progress = StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.sms, Lib.ItemAlignment.Center, null);
                // Index 0 of the channel dropdown selects PostListWithKeyDirect. Any other index
                // selects PostListWithKey. Both get the typed password and the same callback.
                bool useFirstChannel = channelBox.AsComboBox().SelectedIndex == 0;

                System.Action<ApiResponse> sendSmsCallback = (response) =>
                {
                    StatusPanel.GetInstance().RemoveItem(progress);

                    // On success, the server's message text is shown as a notification. On
                    // failure, the same text is shown in a modal dialog.
                    if (response.IsSuccess())
                        Notifier.ShowNotification(title, response.GetMessageText(), null);
                    else
                        ControlFactory.ShowMessageDialog(response.GetMessageText(), title, StringTable.GetString11(), null, null);
                };

                if (useFirstChannel)
                    api.PostListWithKeyDirect(messages, passwordBox.Value(), sendSmsCallback);
                else
                    api.PostListWithKey(messages, passwordBox.Value(), sendSmsCallback);
            }, StringTable.GetString11(), StringTable.GetString11());

            dlg.ShowDialog(ownerForm);
        }

        /// <summary>
        /// Sends one report email to each result's candidate who has an email address, after asking
        /// for a subject and whether to include details.
        /// </summary>
        public void SendEmails(List<ResultTable> allResTables)
        {
            string title = StringTable.EmailTitle();

            List<ResultTable> validResTables = new List<ResultTable>();
            foreach (var resTable in allResTables)
            {
                if (CandidateRepository.CandidatesByRegno[resTable.Regno].HasEmail())
                    validResTables.Add(resTable);
            }

            // When no candidate has an email address, the user is told and no dialog opens.
            if (validResTables.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoEmailMessage(), title, StringTable.GetString11(), null, null);
                return;
            }

            int total = validResTables.Count;
            string unit = total > 1 ? StringTable.GetString26() : StringTable.GetString11();

            // Ask use to send these email
            ModalForm dlg = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            dlg.AddLabel(string.Format(StringTable.EmailSummaryFormat(), unit, total, unit), true, ContentAlignment.MiddleCenter, 0f, 1f, true, StringTable.GetString11(), null);
            CheckBox includeDetailsBox = ControlFactory.CreateCheckBox(StringTable.IncludeDetailsCaption(), 30, 0, 0);
            dlg.AddControl(includeDetailsBox, 1f, false, StringTable.GetString11());
            FieldValidator subjectValidator = new FieldValidator(StringTable.SubjectCaption(), false, true);
            // The subject must be between 5 and 100 characters, which ValidateInputs checks before
            // any mail is built.
            subjectValidator.AddRule(new LengthValidator(5, 100, StringTable.GetString11()));
            TextInputPanel subjectBox = dlg.AddTextField(StringTable.SubjectCaption(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), subjectValidator);
            dlg.Title = title;
            dlg.AddCancelButton(StringTable.GetString138());
            dlg.PrependButton(StringTable.SendButton(), null, (s, e) =>
            {
                if (!dlg.ValidateInputs())
                    return;

                // Mails are built inside the handler so that they use the checkbox and subject
                // values at the moment of sending. The dialog is dismissed only after all bodies
                // are built.
                List<Dictionary<string, string>> mails = new List<Dictionary<string, string>>();
                SubmissionStore store = new SubmissionStore();
                string subject = subjectBox.DisplayValue();
                foreach (ResultTable res in validResTables)
                {
                    CandidateTable dr = CandidateRepository.CandidatesByRegno[res.Regno];
                    // No chart data is passed here. The body comes from BuildFullReport, and the
                    // checkbox decides whether details are included.
                    Charting.ReportBuilder report = new Charting.ReportBuilder(store.DecodeResult(res), null);
                    Dictionary<string, string> values = new Dictionary<string, string>();
                    values[StringTable.EmailKey()] = dr.Email;
                    values[StringTable.BodyKey()] = report.BuildFullReport(includeDetailsBox.Checked, StringTable.GetString11());
                    values[StringTable.SubjectKey()] = subject;
                    mails.Add(values);
                }

                dlg.Dismiss();

                string progress = StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.send_email, Lib.ItemAlignment.Center, null);
                ServerApi api = new ServerApi();
                api.PostList(mails, (response) =>
                {
                    StatusPanel.GetInstance().RemoveItem(progress);

                    if (response.IsSuccess())
                        Notifier.ShowNotification(title, response.GetMessageText(), null);
                    else
                        ControlFactory.ShowMessageDialog(response.GetMessageText(), title, StringTable.GetString11(), null, null);
                });
            }, StringTable.GetString11(), StringTable.GetString11());

            dlg.ShowDialog(ownerForm);
        }

        /// <summary>
        /// Posts the decoded results as one JSON array to a URL the user enters. Each entry can
        /// include the candidate's photo.
        /// </summary>
        public void PrintResults(List<ResultTable> allResTables)
        {
            string title = StringTable.UploadTitle();

            // An empty list is rejected up front, so no request is ever sent with an empty array.
            if (allResTables.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.NoResultsMessage(), title, StringTable.GetString11(), null, null);
                return;
            }

            int total = allResTables.Count;
            string unit = total > 1 ? StringTable.GetString26() : StringTable.GetString11();

            ModalForm dlg = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            dlg.AddLabel(string.Format(StringTable.UploadSummaryFormat(), total, unit), true, ContentAlignment.MiddleCenter, 0f, 1f, true, StringTable.GetString11(), null);
            // The URL field uses a URL validator, so the send handler reads the value only after
            // it passes.
            TextInputPanel urlBox = dlg.AddTextField(StringTable.ServerUrlCaption(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), FieldValidator.CreateUrl(StringTable.ServerUrlCaption(), false));

            CheckBox uploadPhotoBox = ControlFactory.CreateCheckBox(StringTable.UploadPhotoCaption(), 30, 0, 0);
            // The photo upload box starts checked. Its state is read only when send is pressed and
            // is passed to ToStateDictionary for each result.
            uploadPhotoBox.Checked = true;
            dlg.AddControl(uploadPhotoBox, 1f, false, StringTable.GetString11());

            dlg.Title = title;
            dlg.AddCancelButton(StringTable.GetString138());
            dlg.AnimateOnClose = false;
            dlg.PrependButton(StringTable.SendButton(), null, (s, e) =>
            {
                if (!dlg.ValidateInputs())
                    return;

                string url = urlBox.DisplayValue();
                bool uploadPhoto = uploadPhotoBox.Checked;
                List<Dictionary<string, object>> data = new List<Dictionary<string, object>>();

                foreach (ResultTable res in allResTables)
                {
                    Dictionary<string, object> values = submissionStore.DecodeResult(res).ToStateDictionary(uploadPhoto);
                    // The test code is added to each state dictionary under its own key, so each
                    // JSON entry names its test.
                    values[StringTable.TestCodeKey()] = res.TestCode;

                    data.Add(values);
                }

                dlg.Dismiss();

                string progress = StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.link, Lib.ItemAlignment.Center, null);
                ServerApi api = new ServerApi();
                // The request body is the Newtonsoft serialization of the dictionary list. The
                // server's reply text is shown in a modal owned by ownerForm, whether the request
                // succeeded or not.
                api.SendPlainRequestDirect(url, (response) =>
                {
                    StatusPanel.GetInstance().RemoveItem(progress);
                    ControlFactory.ShowMessageDialog(response.GetMessageText(), title, StringTable.GetString11(), null, ownerForm);
                }, JsonConvert.SerializeObject(data));
            }, StringTable.GetString11(), StringTable.GetString11());

            dlg.ShowDialog(ownerForm);
        }

        public void ExportPagesToFolder(List<ResultTable> allResTables)
        {
            // Asks for a target folder and exports only when the user confirms with OK. Cancelling
            // does nothing.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = StringTable.ChooseFolderDescription();
            dlg.ShowNewFolderButton = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string directory = dlg.SelectedPath;

                ExportPages(allResTables, directory);
            }
        }

        /// <summary>
        /// Queues an export of one file per result. PdfExportJob calls the lambda with each index
        /// from 0 to Count - 1 and receives a source and an output path.
        /// </summary>
        public void ExportPages(List<ResultTable> allResTables, string directory)
        {
            PdfExportJob pr = new PdfExportJob(allResTables.Count, i =>
            {
                ResultTable res = allResTables[i];

                // The source is the test's full session report rendered for this Regno, loaded
                // again for each index.
                string source = ReportBuilder.BuildTestReport(submissionStore.LoadSession(res.TestCode), res.Regno);
                CandidateTable dr = CandidateRepository.CandidatesByRegno[res.Regno];
                // The file name takes the candidate's name and the 1-based position. For example,
                // index 0 gives number 1, so two candidates with the same name still get different
                // files.
                string output = Path.Combine(directory, string.Format(StringTable.FileNameFormat(), dr.Name, i + 1));

                return new Dictionary<string, string>
                {
                    { StringTable.SourceKey(), source },
                    { StringTable.OutputKey(), output }
                };
            }, directory, this.onCompleted);

            // The export runs asynchronously, and this method returns at once. onCompleted goes to
            // the job, which decides when to call it.
            pr.RunExportAsync();
        }

        public void ExportFilesToFolder(List<ResultTable> allResTables)
        {
            // The same folder prompt as ExportPagesToFolder, but it leads to the per-result report
            // export.
            FolderBrowserDialog dlg = new FolderBrowserDialog();
            dlg.Description = StringTable.ChooseFolderDescription();
            dlg.ShowNewFolderButton = true;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                string directory = dlg.SelectedPath;

                ExportFiles(allResTables, directory);
            }
        }

        /// <summary>
        /// Like ExportPages, but each source is a full single-result report with charts and photo,
        /// wrapped as a page.
        /// </summary>
        public void ExportFiles(List<ResultTable> allResTables, string directory)
        {
            PdfExportJob pr = new PdfExportJob(allResTables.Count, i =>
            {
                ResultTable res = allResTables[i];
                submissionStore.LoadSession(res.TestCode);
                QuizSession r = submissionStore.DecodeResult(res);

                CandidateTable dr = CandidateRepository.CandidatesByRegno[res.Regno];
                string imgSrc = ServiceLocator.GetSyncService().GetPhotoPath(dr);
                // Unlike ShowCandidateCard, a missing photo path uses the GetString11 string
                // instead of the bundled image.
                string imageStr = string.IsNullOrEmpty(imgSrc) ? StringTable.GetString11() : CustomGraphics.Image2Base64String(imgSrc, true);

                ResultChartData al = new ResultChartData(r);
                Charting.ReportBuilder ar = new Charting.ReportBuilder(r, al);
                // Details are always included here (true), unlike SendEmails, where the checkbox
                // decides. The chart data built just above is passed into the report.
                string source = ar.BuildFullReport(true, imageStr);
                source = ReportBuilder.WrapInPage(source);

                // Output names follow the same pattern as ExportPages: candidate name plus the
                // 1-based index.
                string output = Path.Combine(directory, string.Format(StringTable.FileNameFormat(), dr.Name, i + 1));

                return new Dictionary<string, string>
                {
                    { StringTable.SourceKey(), source },
                    { StringTable.OutputKey(), output },
                };
            }, directory, this.onCompleted);

            pr.RunExportAsync();
        }
    }
}
