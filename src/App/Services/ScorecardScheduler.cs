/*
 * Runs the modal dialogs that create, update, delete, renumber, reschedule, approve and message
 * scorecards, and that reset one candidate's scorecards to pending. Each public entry point first
 * filters its input to the items the action applies to. If none remain, it shows a message and
 * stops. Otherwise it builds a ModalForm whose confirm handler is a local function that captures
 * the dialog and the filtered list. Most confirm handlers dismiss the dialog and add a StatusPanel
 * progress item. They then start a service call whose completion callback removes that item and
 * shows an error dialog or a notification, and on success invokes the owner's callback. The
 * create/update path keeps its state in instance fields, so a CreateScorecards overload must set
 * Candidates or Scorecards, template, UpdateCase and Title before CreateManagementInterface builds
 * the form that SubmitScorecards later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using NiceViews;
using Lib;
using Support;
using Alerts;
using Charting;
using Svg.Elements;
using TestCentre;
using TestCentre.Properties;
using PageNavigator = Svg.Elements.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    /// <summary>
    /// One instance is tied to an owner form, over which every dialog is shown, and to a refresh
    /// callback. Fields persist between calls, so each entry point resets what it depends on.
    /// </summary>
    internal class ScorecardScheduler
    {
        /// <summary>
        /// The content code now chosen in the create/update form. OnSubjectChanged reads it to find
        /// the subject's seasons, so it must always match the content dropdown.
        /// </summary>
        private String selectedContentCode;
        private String selectedSubject;
        /// <summary>
        /// Each array is [date picker, time picker] as returned by CreateDatePickingGroup. The
        /// create/update form and the reschedule dialog both assign these fields, so whichever
        /// dialog was built last owns them.
        /// </summary>
        private DateTimePicker[] StartDateInputs, DeadlineInputs;
        /// <summary>
        /// Null when creating. When updating, it holds the first pending scorecard and is used only
        /// to prefill the batch number and any positive start and deadline times.
        /// </summary>
        private ScorecardTable template;
        /// <summary>
        /// Replaced by each CreateScorecards overload and reused as the title of the form, its
        /// message dialogs, the progress item and the notification.
        /// </summary>
        private String Title = StringTable.GetString11();
        /// <summary>
        /// Makes SubmitScorecards update the existing Scorecards when true, or build new scorecards
        /// from Candidates when false.
        /// </summary>
        private bool UpdateCase;

        /// <summary>
        /// Filled only by the candidate overload; Scorecards is filled only by the scorecard
        /// overload and ends up holding just the pending subset.
        /// </summary>
        private List<CandidateTable> Candidates;
        private List<ScorecardTable> Scorecards;
        /// <summary>
        /// The create/update form only. Every other dialog uses a local variable of the same name,
        /// which its local handlers capture.
        /// </summary>
        private ModalForm dialog;
        private Form parent;
        /// <summary>
        /// Invoked after a successful save, delete, batch change, reschedule or approval, but not
        /// after sending SMS or a lookup reset.
        /// </summary>
        private Action success;

        /// <summary>
        /// Maps each content code to its Subject2 entry. It is reloaded every time the form is
        /// built, and the dropdown handlers index into it.
        /// </summary>
        private Dictionary<string, Subject2> contentsByCode;
        private ComboBox contentCodeDropDown;
        private ComboBox subjectDropDown;
        private ComboBox seasonDropDown;
        private TextBox batchNo;

        /// <summary>
        /// Stores the owner form and the refresh callback; nothing is loaded until an entry point
        /// runs.
        /// </summary>
        public ScorecardScheduler(Form owner, Action callback)
        {
            parent = owner;
            success = callback;
        }
        /// <summary>
        /// Wraps one candidate in a list so that the single and multi-candidate cases share one
        /// path.
        /// </summary>
        public void CreateScorecard(CandidateTable candidate) { CreateScorecards(new List<CandidateTable> { candidate }); }
        /// <summary>
        /// Creation path: clearing template and UpdateCase stops state left by an earlier update
        /// run from prefilling the form or switching SubmitScorecards into update mode.
        /// </summary>
        public void CreateScorecards(List<CandidateTable> candidates)
        {
            Candidates = candidates;
            template = null;
            UpdateCase = false;
            Title = StringTable.sms_management_report();

            // With no entries in the API service store, only a connection-trouble message is shown
            // and no form opens.
            if (!ServiceLocator.GetApiService().HasEntries())
            {
                ControlFactory.ShowMessageDialog(StringTable.account_connection_trouble(), Title, StringTable.GetString11(), null, null);
                return;
            }
            CreateManagementInterface();
        }

        /// <summary>
        /// Update path. For example, if 5 scorecards are selected and 2 are pending, the form edits
        /// only those 2, prefilled from the first of them. An empty list, or a list with nothing
        /// pending, stops with a message.
        /// </summary>
        public void CreateScorecards(List<ScorecardTable> Scorecards)
        {
            this.Scorecards = Scorecards;
            Title = StringTable.sms_management_status();
            if (Scorecards.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.scorecard_unavailable(), Title, StringTable.GetString11(), null, null);
                return;
            }

            List<ScorecardTable> tempScorecards = new List<ScorecardTable>();
            // Keeps only the pending scorecards; the others are never touched by this path.
            foreach(ScorecardTable scorecard in Scorecards) if(scorecard.IsPending()) tempScorecards.Add(scorecard);

            if (tempScorecards.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.scorecard_pending_unavailable(), Title, StringTable.GetString11(), null, null);
                return;
            }
            // The field is narrowed to the pending subset, so SubmitScorecards later updates only
            // those.
            this.Scorecards = tempScorecards;
            if (!ServiceLocator.GetApiService().HasEntries())
            {
                ControlFactory.ShowMessageDialog(StringTable.account_connection_trouble(), Title, StringTable.GetString11(), null, null);
                return;
            }
            // Set only after every check has passed, together with template, just before the
            // shared form is built.
            UpdateCase = true;
            template = this.Scorecards[0];
            CreateManagementInterface();
        }
        private void CreateManagementInterface()
        {
            ScorecardService.GetInstance();
            ContentStore store = ServiceLocator.GetApiService();
            // The content entries drive all three dropdowns; if there are none, the form is not
            // shown at all.
            contentsByCode = store.GetSecondaryLinks();
            if (contentsByCode.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.content_schedule_unavailable(), Title, StringTable.GetString11(), null, null);
                return;
            }
            dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
            // Codes are sorted so that the alphabetically first one is preselected. For example,
            // codes B2 and A1 give the order A1, B2, and A1 is selected.
            List<String> contentCodes = contentsByCode.Keys.ToList();
            contentCodes.Sort();
            selectedContentCode = contentCodes[0];
            contentCodeDropDown = dialog.AddComboField(StringTable.content_code(), contentCodes, 1F, selectedContentCode, false, StringTable.GetString11(), null).AsComboBox();
            contentCodeDropDown.SelectedIndexChanged += new EventHandler(OnContentChanged);

            // Subjects of the preselected content are also sorted, and the first one is chosen;
            // its FileIds feed the season dropdown.
            List<String> subjects = contentsByCode[selectedContentCode].QuestionCodes.ToList();
            subjects.Sort();
            selectedSubject = subjects[0];
            subjectDropDown = dialog.AddComboField(StringTable.subject(), subjects, 0.5F, selectedSubject, false, StringTable.GetString11(), null).AsComboBox();
            subjectDropDown.SelectedIndexChanged += new EventHandler(OnSubjectChanged);

            // Seasons are taken in FileIds order without sorting, and the first one is
            // preselected.
            List<String> seasons = contentsByCode[selectedContentCode].FindQuestion(selectedSubject).FileIds.ToList();

            seasonDropDown = dialog.AddComboField(StringTable.season(), seasons, 0.5F, seasons[0], false, StringTable.GetString11(), null).AsComboBox();
            LineLabel lblBatch = ControlFactory.CreateLineLabel(StringTable.batch_hyphen(), 100, 0, 0);
            dialog.AddControl(lblBatch, 1F, false, StringTable.GetString11());
            // The batch number defaults to the current year as text; in the update case the
            // template's batch number replaces it below.
            batchNo = dialog.AddTextField(StringTable.code(), 1F, DateTime.Now.Year.ToString(), false, StringTable.auto_generated(), FieldValidator.CreateRegno(StringTable.code(), true)).InnerTextBox();
            // Start defaults to one day before today and the deadline to 365 days after today. The
            // time part comes from CreateDatePickingGroup.
            StartDateInputs = CreateDatePickingGroup(StringTable.start_date_caps(), dialog, -1);
            DeadlineInputs = CreateDatePickingGroup(StringTable.deadline(), dialog, 365);
            dialog.AddLabel(StringTable.GetString27(), false, System.Drawing.ContentAlignment.TopLeft, 0F, 1F, true, StringTable.GetString11(), null);

            // Prefill happens only in the update case. A start or deadline of zero or less keeps
            // the default pickers.
            if (template != null)
            {
                batchNo.Text = template.BatchNo;
                if (template.StartDate > 0)
                {
                    // The date picker gets the day at midnight and the time picker the full value.
                    // GetTimeFromPickers later rebuilds the moment from the date part of the first
                    // and the time of day of the second.
                    DateTime dt = TimeConverter.GetDateTime(template.StartDate);
                    StartDateInputs[0].Value = dt.Date;
                    StartDateInputs[1].Value = dt;
                }
                if (template.Deadline > 0)
                {
                    DateTime dt = TimeConverter.GetDateTime(template.Deadline);
                    DeadlineInputs[0].Value = dt.Date;
                    DeadlineInputs[1].Value = dt;
                }
            }
            dialog.Title = Title;
            dialog.AddCancelButton(StringTable.GetString138());
            // Save runs OnSaveClicked; the cancel button is added first and the save button is
            // prepended to it.
            dialog.PrependButton(StringTable.save(), null, new EventHandler(OnSaveClicked), StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);
        }

        /// <summary>
        /// Updating selectedContentCode before the subject list is replaced means any subject
        /// change handled afterwards resolves against the new content's entry.
        /// </summary>
        void OnContentChanged(object sender, EventArgs e)
        {
            selectedContentCode = ((ComboBox)sender).Text;
            subjectDropDown.Items.Clear();
            List<string> subjects = contentsByCode[selectedContentCode].QuestionCodes.ToList();
            subjects.Sort();
            subjectDropDown.Items.AddRange(subjects.ToArray());
            subjectDropDown.Text = subjects[0];
        }

        /// <summary>
        /// Refreshes the season list from the newly chosen subject under the current content code,
        /// and preselects that subject's first FileId.
        /// </summary>
        void OnSubjectChanged(object sender, EventArgs e)
        {
            selectedSubject = ((ComboBox)sender).Text;
            List<string> seasons = contentsByCode[selectedContentCode].FindQuestion(selectedSubject).FileIds.ToList();
            seasonDropDown.Items.Clear();
            seasonDropDown.Items.AddRange(seasons.ToArray());
            seasonDropDown.Text = seasons[0];
        }

        /// <summary>
        /// Failed validation leaves the form open for correction. Otherwise the form is dismissed
        /// before the submit starts.
        /// </summary>
        void OnSaveClicked(object sender, EventArgs e)
        {
            if (!dialog.ValidateInputs()) return;
            dialog.Dismiss();
            SubmitScorecards();
        }

        /// <summary>
        /// Builds one template scorecard from the current form values: pending status, update time
        /// now, and start and deadline from the pickers. It then copies that template into every
        /// target scorecard with UpdateWith.
        /// </summary>
        private void SubmitScorecards()
        {
            ScorecardTable newScorecardTemplate = new ScorecardTable();
            newScorecardTemplate.ContentCode = contentCodeDropDown.Text;
            newScorecardTemplate.Subject = subjectDropDown.Text;
            newScorecardTemplate.Season = seasonDropDown.Text;
            newScorecardTemplate.BatchNo = batchNo.Text;

            newScorecardTemplate.Status = TestTable.PENDING_STATUS;
            // Times are stored as int values from TimeConverter; the same conversion is used for
            // UpdateDate, EntryDate and the picker times.
            newScorecardTemplate.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
            newScorecardTemplate.StartDate = GetTimeFromPickers(StartDateInputs);
            newScorecardTemplate.Deadline = GetTimeFromPickers(DeadlineInputs);
            
            // The progress handle is captured by OnSaveCompleted so that the same item is removed
            // when the call finishes.
            string progressHandle = StatusPanel.GetInstance().AddItem(Title, Resources.test_result, ItemAlignment.Center, null);
            Action<OperationResult> handler = OnSaveCompleted;

            if (UpdateCase)
            {
                // Update case: every pending scorecard receives the template's fields, and all of
                // them go to RunForCodes in one call.
                foreach (ScorecardTable scorecard in Scorecards) scorecard.UpdateWith(newScorecardTemplate);
                ScorecardService2.RunForCodes(Scorecards, handler);
            }
            else
            {
                // Create case: one new scorecard per candidate, each with its own random code, the
                // candidate's regno and an entry time of now, plus the shared template fields. For
                // example, 3 candidates give 3 scorecards that share content, subject, season,
                // batch and dates but have distinct codes.
                List<ScorecardTable> scorecards = new List<ScorecardTable>();
                foreach (CandidateTable candidate in Candidates)
                {
                    ScorecardTable scorecard = new ScorecardTable();
                    scorecard.Code = ScorecardService.CreateRandomCode();
                    scorecard.Regno = candidate.Regno;
                    scorecard.EntryDate = (int)TimeConverter.PhpNowTimestamp();
                    scorecard.UpdateWith(newScorecardTemplate);
                    scorecards.Add(scorecard);
                }
                ScorecardService2.AddScorecards(scorecards, handler);
            }

            // Removes the progress item whatever the result. A failure shows the service message
            // and stops; a success shows it as a notification and then runs the owner's callback.
            void OnSaveCompleted(OperationResult response)
            {
                StatusPanel.GetInstance().RemoveItem(progressHandle);
                if (!response.IsSuccess())
                {
                    ControlFactory.ShowMessageDialog(response.GetMessage(), Title, StringTable.GetString11(), null, null);
                    return;
                }
                Notifier.ShowNotification(Title, response.GetMessage(), null);
                success?.Invoke();
            }
        }

        /// <summary>
        /// Adds a label, a date picker and a time picker to the page, in that order; their widths
        /// of 0.246, 0.5 and 0.25 add up to just under 1. The date picker's initial value moves by
        /// dayShift days, for example -1 for yesterday or 365 for a year ahead. The time picker
        /// starts from a string-table text and uses up/down spinning instead of a calendar.
        /// </summary>
        private DateTimePicker[] CreateDatePickingGroup(string title, ModalForm page, int dayShift)
        {
            DateTimePicker pick_date = ControlFactory.CreateWideDatePicker(100, 0, 0);
            pick_date.Value = pick_date.Value.AddDays(dayShift);
            DateTimePicker pick_time = ControlFactory.CreateWideDatePicker(100, 0, 0);
            pick_time.Format = DateTimePickerFormat.Time;
            pick_time.Text = StringTable.GetString240();
            pick_time.ShowUpDown = true;
            page.AddLabel(title, false, System.Drawing.ContentAlignment.TopLeft, 0F, 0.246F, false, StringTable.GetString11(), null);
            page.AddControl(pick_date, 0.5F, false, StringTable.GetString11());
            page.AddControl(pick_time, 0.25F, false, StringTable.GetString11());
            return new DateTimePicker[] { pick_date, pick_time };
        }

        /// <summary>
        /// Joins the date part of the first picker and the time of day of the second. For example,
        /// day D at any time plus 14:30 gives D at 14:30. ToFileTime turns that local time into UTC
        /// file-time ticks, which TimeConverter converts and which is then cast to int.
        /// </summary>
        private int GetTimeFromPickers(DateTimePicker[] pickers)
        {
            DateTime date = pickers[0].Value.Date + pickers[1].Value.TimeOfDay;
            return (int)TimeConverter.CSharpToPhPTime(date.ToFileTime());
        }

        /// <summary>
        /// Only scorecards that CanDelete are offered for deletion, and the warning text is
        /// formatted with how many there are.
        /// </summary>
        public void ConfirmDelete(List<ScorecardTable> scorecards)
        {
            List<ScorecardTable> selectedScorecards = new List<ScorecardTable>();
            foreach(ScorecardTable scorecard in scorecards) if (scorecard.CanDelete()) selectedScorecards.Add(scorecard);
            string dialogTitle = StringTable.scorecard_delete();
            if (selectedScorecards.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.scorecard_cant_be_deleted(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(String.Format(StringTable.scorecard_removal_warning(), selectedScorecards.Count), false, System.Drawing.ContentAlignment.MiddleCenter, 1F, 1F, false, StringTable.GetString11(), null);
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.delete(), null, new EventHandler(OnDeleteConfirmed), StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle;
            dialog.ShowDialog(parent);

            // The dialog has no input fields, so it is dismissed without validation before the
            // delete call starts.
            void OnDeleteConfirmed(object sender, EventArgs e)
            {
                dialog.Dismiss();
                string progressHandle = StatusPanel.GetInstance().AddItem(StringTable.please_wait(), null, ItemAlignment.Center, null);
                ScorecardService2.RunDeleteScorecards(selectedScorecards, OnDeleteCompleted);

                // Follows the same completion pattern as saving, but uses the delete dialog's
                // title.
                void OnDeleteCompleted(OperationResult response)
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (!response.IsSuccess())
                    {
                        ControlFactory.ShowMessageDialog(response.GetMessage(), dialogTitle, StringTable.GetString11(), null, null);
                        return;
                    }
                    Notifier.ShowNotification(dialogTitle, response.GetMessage(), null);
                    success?.Invoke();
                }
            }
        }

        /// <summary>
        /// Applies one batch number to every scorecard passed in, with no status filtering, then
        /// saves them all through RunForCodes.
        /// </summary>
        public void ShowBatchNumberDialog(List<ScorecardTable> scorecards)
        {
            string dialogTitle = StringTable.batch_number_update();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            TextInputPanel batchNoGenerator = dialog.AddTextField(StringTable.code(), 1F, StringTable.GetString11(), false, StringTable.GetString11(), FieldValidator.CreateRegno(StringTable.code(), false));
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.update(), null, new EventHandler(OnBatchConfirmed), StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle;
            dialog.ShowDialog(parent);

            void OnBatchConfirmed(object sender, EventArgs e)
            {
                // The value is read only after validation succeeds, and before the dialog is
                // dismissed.
                if (!dialog.ValidateInputs()) return;
                string batch = batchNoGenerator.DisplayValue();
                dialog.Dismiss();
                // The scorecard objects are changed in memory before the save call, so callers
                // holding them see the new batch number even if the save then fails.
                foreach (ScorecardTable scorecard in scorecards) scorecard.BatchNo = batch;
                string progressHandle = StatusPanel.GetInstance().AddItem(StringTable.please_wait(), null, ItemAlignment.Center, null);
                ScorecardService2.RunForCodes(scorecards, OnBatchCompleted);

                void OnBatchCompleted(OperationResult response)
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (!response.IsSuccess())
                    {
                        ControlFactory.ShowMessageDialog(response.GetMessage(), dialogTitle, StringTable.GetString11(), null, null);
                        return;
                    }
                    Notifier.ShowNotification(dialogTitle, response.GetMessage(), null);
                    success?.Invoke();
                }
            }
        }

        /// <summary>
        /// Reschedules only pending scorecards. Building the pickers overwrites the shared
        /// StartDateInputs and DeadlineInputs fields, this time defaulting to today and tomorrow.
        /// </summary>
        public void ShowRescheduleDialog(List<ScorecardTable> scorecards)
        {
            string dialogTitle = StringTable.scorecard_reschedule();
            List<ScorecardTable> pendingScorecards = new List<ScorecardTable>();
            foreach (ScorecardTable scorecard in scorecards) if (scorecard.IsPending()) pendingScorecards.Add(scorecard);
            if (pendingScorecards.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.reschedule_pending_unavailable(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.SMALL);
            StartDateInputs = CreateDatePickingGroup(StringTable.start_date_caps(), dialog, 0);
            DeadlineInputs = CreateDatePickingGroup(StringTable.deadline(), dialog, 1);
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.update(), null, new EventHandler(OnRescheduleConfirmed), StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle;
            dialog.ShowDialog(parent);

            void OnRescheduleConfirmed(object sender, EventArgs e)
            {
                dialog.Dismiss();
                // Every pending scorecard gets the same start and deadline from the pickers and an
                // update time of now. No validation runs first, because the dialog has only
                // pickers.
                foreach (ScorecardTable scorecard in pendingScorecards)
                {
                    scorecard.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    scorecard.StartDate = GetTimeFromPickers(StartDateInputs);
                    scorecard.Deadline = GetTimeFromPickers(DeadlineInputs);
                }
                string progressHandle = StatusPanel.GetInstance().AddItem(StringTable.please_wait(), null, ItemAlignment.Center, null);
                ScorecardService2.RunForCodes(pendingScorecards, OnRescheduleCompleted);

                void OnRescheduleCompleted(OperationResult response)
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (!response.IsSuccess())
                    {
                        ControlFactory.ShowMessageDialog(response.GetMessage(), dialogTitle, StringTable.GetString11(), null, null);
                        return;
                    }
                    Notifier.ShowNotification(dialogTitle, response.GetMessage(), null);
                    success?.Invoke();
                }
            }
        }

        /// <summary>
        /// Approval applies only to unlicensed scorecards. The account password typed here goes
        /// with them to UploadScorecards.
        /// </summary>
        public void ShowLicenseDialog(List<ScorecardTable> scorecards)
        {
            string dialogTitle = StringTable.scorecard_approval();
            List<ScorecardTable> unlicensedScorecards = new List<ScorecardTable>();
            int cLen;
            string prefixS;
            foreach (ScorecardTable scorecard in scorecards) if (!scorecard.IsLicensed()) unlicensedScorecards.Add(scorecard);
            if (unlicensedScorecards.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.manage_unlicensed(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            cLen = unlicensedScorecards.Count;
            // A different string-table entry is passed to the message when more than one scorecard
            // is involved. The count itself is passed twice to the format.
            prefixS = cLen > 1 ? StringTable.GetString26() : StringTable.GetString11();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(String.Format(StringTable.manage_approving(), cLen, prefixS, cLen), true, System.Drawing.ContentAlignment.TopLeft, 0F, 1F, false, StringTable.GetString11(), null);
            // The password field's value is read in OnLicenseConfirmed after validation and passed
            // straight to the upload call.
            PasswordInputPanel licenseDialogHandle = dialog.AddCheckField(StringTable.account_password(), 1F, StringTable.GetString11(), false, StringTable.password_hint(), FieldValidator.CreateBoundedText());
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.approve_action(), null, new EventHandler(OnLicenseConfirmed), StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle;
            dialog.ShowDialog(parent);

            void OnLicenseConfirmed(object sender, EventArgs e)
            {
                if (!dialog.ValidateInputs()) return;
                dialog.Dismiss();
                string password = licenseDialogHandle.Value();
                string progressHandle = StatusPanel.GetInstance().AddItem(StringTable.scorecard_approval(), Resources.license, ItemAlignment.Center, null);
                // A new ScorecardService instance performs the upload; completion reports through
                // OnLicenseCompleted like the other actions.
                ScorecardService service = new ScorecardService();
                service.UploadScorecards(unlicensedScorecards, password, OnLicenseCompleted);

                void OnLicenseCompleted(OperationResult response)
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (!response.IsSuccess())
                    {
                        ControlFactory.ShowMessageDialog(response.GetMessage(), dialogTitle, StringTable.GetString11(), null, null);
                        return;
                    }
                    Notifier.ShowNotification(dialogTitle, response.GetMessage(), null);
                    success?.Invoke();
                }
            }
        }

        /// <summary>
        /// Composes one SMS template for the selected scorecards. Only scorecards whose candidate,
        /// looked up by regno, has a phone are kept, and an empty result stops with a message.
        /// </summary>
        public void ShowSmsComposer(List<ScorecardTable> scorecards)
        {
            string title = StringTable.candidate_status_check();
            List<ScorecardTable> candidateScorecards = new List<ScorecardTable>();
            foreach (ScorecardTable scorecard in scorecards)
            {
                if (CandidateRepository.CandidatesByRegno[scorecard.Regno].HasPhone()) candidateScorecards.Add(scorecard);
            }

            if (candidateScorecards.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.candidate_phone_unavailable(), title, StringTable.GetString11(), null, null);
                return;
            }

            // Template names come from the keys of SmsManager.SmsByName. The selected name is
            // later used as the key to fetch the template.
            List<string> names = SmsManager.SmsByName.Keys.ToList();

            // With no templates, the user is offered navigation to the SMS messages page instead
            // of the composer.
            if (names.Count == 0)
            {
                ModalForm pageD = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
                pageD.AddLabel(StringTable.check_messages(), false, System.Drawing.ContentAlignment.MiddleCenter, 1F, 1F, false, StringTable.GetString11(), null);
                pageD.AddCancelButton(StringTable.GetString138());
                pageD.Title = title;
                pageD.PrependButton(StringTable.view_messages(), null, new EventHandler(OnAcknowledged), StringTable.GetString11(), StringTable.GetString11());
                pageD.ShowDialog(parent);

                void OnAcknowledged(object sender, EventArgs e)
                {
                    pageD.Dismiss();
                    PageNavigator.GetInstance().NavigateTo(StringTable.sms_messages(), StringTable.sms_page_key(), true);
                }
                return;
            }

            // The two checkboxes do nothing until send time, when they narrow the recipients in
            // OnSendClicked.
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
            CheckBox pendingOnlyBox = ControlFactory.CreateCheckBox(StringTable.scorecard_licensed(), 30, 0, 0);
            dialog.AddControl(pendingOnlyBox, 0.5F, false, StringTable.GetString11());
            CheckBox licensedOnlyBox = ControlFactory.CreateCheckBox(StringTable.scorecard_pending(), 30, 0, 0);
            dialog.AddControl(licensedOnlyBox, 0.5F, false, StringTable.GetString11());
            DropDownField templateSelector = dialog.AddComboField(StringTable.sms_message_template(), names, 1F, names[0], false, StringTable.GetString11(), null);
            templateSelector.UseThickLine(false);
            templateSelector.Height = 70;

            dialog.AddLabel(StringTable.description(), false, System.Drawing.ContentAlignment.TopLeft, 0F, 1F, false, StringTable.GetString11(), null).Font = AppFonts.BaseBoldFont;
            Label previewLabel = dialog.AddLabel(StringTable.GetString11(), true, System.Drawing.ContentAlignment.TopLeft, 0F, 1F, true, StringTable.GetString11(), null);
            // The preview is filled with server settings plus the first candidate scorecard's
            // candidate and scorecard values. These values are built once, and only the template
            // changes between refreshes.
            TemplateFiller messageBuilder = ServiceLocator.GetSmsPlaceholders();
            ScorecardTable first = candidateScorecards[0];
            Dictionary<string, string> messageValues = new Dictionary<string, string>();
            messageBuilder.PopulateServerSettings(messageValues, new ServerSettings(true));
            messageBuilder.PopulateCandidate(messageValues, CandidateRepository.CandidatesByRegno[first.Regno]);
            messageBuilder.PopulateScorecard(messageValues, first);
            // The preview refresh runs once now, so the preselected template shows at once, and
            // again on every template change.
            Action refreshAction = new Action(RefreshPreview);
            templateSelector.AsComboBox().SelectedIndexChanged += new EventHandler(OnTemplateChanged);
            refreshAction?.Invoke();

            dialog.Title = title;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            dialog.PrependButton(StringTable.calculate(), null, new EventHandler(OnSendClicked), StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);

            void RefreshPreview()
            {
                // With no template chosen, the preview keeps its previous text.
                if (String.IsNullOrEmpty(templateSelector.Value())) return;
                SmsTable indexValue = SmsManager.SmsByName[templateSelector.Value()];
                string msgOutput = messageBuilder.FillTemplate(indexValue.Message, messageValues);
                previewLabel.Text = msgOutput;
            }
            void OnTemplateChanged(object o, EventArgs x) { refreshAction?.Invoke(); }

            // Checkbox states and the template key are read before the dialog is dismissed. As the
            // code stands, pendingOnlyBox set requires IsLicensed and licensedOnlyBox set requires
            // IsPending. With both set, only licensed pending cards pass; with neither set, all
            // cards pass.
            void OnSendClicked(object sender, EventArgs e)
            {
                bool checkLength = pendingOnlyBox.Checked;
                bool checkPending = licensedOnlyBox.Checked;
                string msgKey = templateSelector.Value();
                dialog.Dismiss();
                List<ScorecardTable> filteredCards = new List<ScorecardTable>();
                foreach (ScorecardTable scorecard in candidateScorecards)
                {
                    if(checkLength && !scorecard.IsLicensed()) continue;
                    if (checkPending && !scorecard.IsPending()) continue;
                    filteredCards.Add(scorecard);
                }
                // If the filters remove every card, SendSms ends with the phone-unavailable
                // message, because no recipient is counted.
                SendSms(filteredCards, SmsManager.SmsByName[msgKey]);
            }
        }
        /// <summary>
        /// Builds one request per scorecard whose candidate has a phone, holding the phone, the
        /// filled message and the template sender. It also counts recipients and SMS segments. For
        /// example, 3 recipients with 2-segment messages give validSclen 3 and charLen 6 for the
        /// confirmation text.
        /// </summary>
        public void SendSms(List<ScorecardTable> scorecards, SmsTable template)
        {
            List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();
            int validSclen = 0;
            int charLen = 0;
            TemplateFiller cache = ServiceLocator.GetSmsPlaceholders();
            string dialogTitle = StringTable.candidate_status_check();
            ServerSettings settings = new ServerSettings(true);
            // An inactive account stops everything before any message is built, and the dialog's
            // button leads to the account page.
            if (!settings.IsAccountActive())
            {
                ControlFactory.ShowMessageDialog(StringTable.account_need_activation(), dialogTitle, StringTable.view_messages(), delegate (ModalForm action) { PageNavigator.GetInstance().NavigateTo(StringTable.approve_action(), StringTable.account_page_key(), true); }, null);
                return;
            }
            string prefixS, charPostFix;

            foreach (ScorecardTable scorecard in scorecards)
            {
                CandidateTable cand = CandidateRepository.CandidatesByRegno[scorecard.Regno];
                if (cand.HasPhone())
                {
                    // Token values are rebuilt for each scorecard so that every message carries
                    // its own candidate's and scorecard's values.
                    Dictionary<string, string> tokenData = new Dictionary<string, string>();
                    cache.PopulateServerSettings(tokenData, settings);
                    cache.PopulateCandidate(tokenData, cand);
                    cache.PopulateScorecard(tokenData, scorecard);

                    Dictionary<string, string> param = new Dictionary<string, string>();
                    param[StringTable.phone()] = cand.Phone;
                    string processed = cache.FillTemplate(template.Message, tokenData);
                    param[StringTable.GetString50()] = processed;
                    param[StringTable.sender()] = template.Sender;
                    messages.Add(param);
                    int levc = cache.CountSmsSegments(processed);
                    validSclen++;
                    charLen += levc;

                }
            }
            if (validSclen == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.candidate_phone_unavailable(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            // Each count chooses a different string-table entry when it is greater than 1, for
            // recipients and segments separately.
            prefixS = validSclen > 1 ? StringTable.GetString26() : StringTable.GetString11();
            charPostFix = charLen > 1 ? StringTable.GetString26() : StringTable.GetString11();

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            // The arguments are the recipient count, its suffix, the segment count, its suffix and
            // the segment count again.
            dialog.AddLabel(String.Format(StringTable.identify_messages_report(), validSclen, prefixS, charLen, charPostFix, charLen), true, System.Drawing.ContentAlignment.TopLeft, 0F, 1F, false, StringTable.GetString11(), null);
            PasswordInputPanel templateSelector = dialog.AddCheckField(StringTable.account_password(), 1F, StringTable.GetString11(), false, StringTable.password_hint(), FieldValidator.CreateBoundedText());
            dialog.Title = dialogTitle;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.save(), null, new EventHandler(OnSendConfirmed), StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);

            void OnSendConfirmed(object sender, EventArgs e)
            {
                if (!dialog.ValidateInputs()) return;
                dialog.Dismiss();
                ServerApi api = new ServerApi();
                string progressHandle = StatusPanel.GetInstance().AddItem(dialogTitle, Resources.sms, ItemAlignment.Center, null);
                // Sends the whole list in one call with the typed password. A success only shows a
                // notification and does not run the owner's callback.
                api.PostListWithKey(messages, templateSelector.Value(), OnSmsSendCompleted);

                void OnSmsSendCompleted(ApiResponse results)
                {
                    StatusPanel.GetInstance().RemoveItem(progressHandle);
                    if (results.IsSuccess())
                    {
                        Notifier.ShowNotification(dialogTitle, results.GetMessageText(), null);
                        return;
                    }
                    ControlFactory.ShowMessageDialog(results.GetMessageText(), dialogTitle, StringTable.GetString11(), null, null);
                }
            }
        }

        /// <summary>
        /// Asks for a registration number, checks that the candidate is known, loads that
        /// candidate's scorecards with LoadScorecards(regno, true), sets every one to pending and
        /// saves them.
        /// </summary>
        public void ShowBatchLookupDialog()
        {
            string dialogTitle = StringTable.scorecard_reset();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(StringTable.scorecard_reset_info(), true, System.Drawing.ContentAlignment.TopLeft, 0F, 1F, true, StringTable.GetString11(), null);
            TextInputPanel batchNoBox = dialog.AddTextField(StringTable.regno(), 1F, StringTable.GetString11(), false, StringTable.regno(), FieldValidator.CreateRegno(StringTable.registration_number(), false));
            dialog.Title = dialogTitle;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            dialog.PrependButton(StringTable.calculate(), null, new EventHandler(OnLookupClicked), StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(parent);

            void OnLookupClicked(object sender, EventArgs e)
            {
                if (!dialog.ValidateInputs()) return;
                // The value is read after validation and before the dismiss; an unknown regno
                // stops with a not-found message.
                string regno = batchNoBox.DisplayValue();
                dialog.Dismiss();
                if (!CandidateRepository.CandidatesByRegno.ContainsKey(regno))
                {
                    ControlFactory.ShowMessageDialog(StringTable.candidate_not_found(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                ScorecardService service = new ScorecardService();
                List<ScorecardTable> found = service.LoadScorecards(regno, true);
                if (found.Count == 0)
                {
                    ControlFactory.ShowMessageDialog(StringTable.scorecard_none_found(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                // Every loaded scorecard is forced back to pending status, whatever its current
                // status.
                foreach (ScorecardTable scorecard in found) scorecard.Status = TestTable.PENDING_STATUS;
                ScorecardService2.RunForCodes(found, OnLookupCompleted);
            }

            // Shows the service message in a dialog on both success and failure. No progress item
            // was added for this call, and the owner's callback is not run.
            void OnLookupCompleted(OperationResult response)
            {
                ControlFactory.ShowMessageDialog(response.GetMessage(), dialogTitle, StringTable.GetString11(), null, null);
            }
        }
    }

}
