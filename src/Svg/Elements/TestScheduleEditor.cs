/*
 * Drives the dialogs a desktop window uses to create, edit, license, delete, notify and post
 * candidate tests, and saves each change through TestTableRepository or a posting service.
 * Creating or fully editing tests takes two modal steps: showConfigDialog picks a content code and
 * a subject count, then showSpecialConfigDialog builds one row per subject, and its OK button
 * calls submitForm. These steps share state in instance fields: the chosen count and code, the
 * candidates or pending tests being edited, and the dialog controls that submitForm reads back.
 * Each change ends in onUpdateListResult, which clears the status item, reports the outcome and
 * runs the window's callback only on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using TestCentre;
using TestCentre.Properties;
using NiceViews;
using Lib;
using Support;
using Alerts;
using Charting;
using App.Services;
using CandidateRepository = App.Services.CandidateRepository;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    class TestScheduleEditor
    {
        /// <summary>
        /// Number of subject rows the second dialog builds. It is also the array length submitForm
        /// uses, so it must not change between building the dialog and submitting it.
        /// </summary>
        private int speicalTestStudentQuantity;
        /// <summary>
        /// Key into the map from GetAllLinks that selects the scheme supplying subject, season and
        /// question choices. It is also stored as the ContentCode of the tests that are saved.
        /// </summary>
        private string speicalTestContentCode;
        /// <summary>
        /// Candidates who get a new test each when the dialog flow is in create mode.
        /// </summary>
        private List<CandidateTable> candidateList;
        /// <summary>
        /// Pending tests that submitForm overwrites when isUpdateTest is true.
        /// EditTests(List&lt;TestTable&gt;) fills it with only the pending members of its input.
        /// </summary>
        private List<TestTable> testList;

        /// <summary>
        /// Owner window that every modal dialog is shown against.
        /// </summary>
        private Form win;
        /// <summary>
        /// Runs after a save succeeds and after the poster services finish. It may be null, so it
        /// is invoked with ?. where this class calls it.
        /// </summary>
        private Action callback;

        /// <summary>
        /// Second-step dialog kept so submitForm can look up the per-row controls by name after the
        /// OK handler has dismissed it.
        /// </summary>
        private ModalForm vc;
        private ComboBox dlgContentCode;
        private TextBox dlgBatchNo;
        /// <summary>
        /// Pair from dateFormArr: index 0 supplies only the date and index 1 supplies only the time
        /// of day.
        /// </summary>
        private DateTimePicker[] dlgStartDateList;
        private DateTimePicker[] dlgDeadlineList;
        private ComboBox dlgAccreditation;
        private CheckBox dlgShuffleQuestion;
        private CheckBox dlgShuffleOption;
        private DateTimePicker dlgDuration;
        /// <summary>
        /// First pending test in update mode, used to prefill both dialogs. It is null in create
        /// mode, and that is how the dialogs tell the two modes apart.
        /// </summary>
        private TestTable targetSingleTest;
        /// <summary>
        /// Switches submitForm between updating testList and creating one test per candidate.
        /// </summary>
        private bool isUpdateTest;

        /// <summary>
        /// Title used for dialogs and status items in the create or edit flow. Each EditTests
        /// overload overwrites it before it is used.
        /// </summary>
        private string action = StringTable.GetString11();

        /// <summary>
        /// Stores only the owner window and the success callback, so one editor can serve several
        /// operations in turn.
        /// </summary>
        public TestScheduleEditor(Form win, Action callback)
        {
            this.win = win;
            this.callback = callback;
        }

        /// <summary>
        /// Wraps a single candidate in a list so it goes through the same create path as a bulk
        /// selection.
        /// </summary>
        public void ScheduleForCandidate(CandidateTable candidate, int specialTestStudentQuantity = 0, string speicalContentCode = "")
        {
            EditTests(new List<CandidateTable> { candidate }, specialTestStudentQuantity, speicalContentCode);
        }

        /// <summary>
        /// Starts the create flow for the given candidates. It clears update state left by an
        /// earlier edit so submitForm creates new tests instead of overwriting old ones. A positive
        /// quantity together with a non-empty content code skips the first dialog; otherwise the
        /// user picks both in showConfigDialog.
        /// </summary>
        public void EditTests(List<CandidateTable> candidateList, int specialTestStudentQuantity = 0, string speicalContentCode = "")
        {
            // Stored before the HasEntries check, so the field may be replaced even when the flow
            // returns early.
            this.candidateList = candidateList;
            // Reset because the same editor instance may have run an update flow before, which
            // would leave these fields pointing at old tests.
            targetSingleTest = null;
            isUpdateTest = false;
            action = StringTable.GetString2131();

            if (!ServiceLocator.GetApiService().HasEntries())
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1832(), action, StringTable.GetString11(), null, null);
                return;
            }

            // Both values are required to skip step one. For example, quantity 3 with an empty
            // code still opens showConfigDialog.
            if (specialTestStudentQuantity > 0 && !string.IsNullOrEmpty(speicalContentCode))
            {
                this.speicalTestStudentQuantity = specialTestStudentQuantity;
                this.speicalTestContentCode = speicalContentCode;
                showSpecialConfigDialog();
                return;
            }

            showConfigDialog();
        }

        /// <summary>
        /// Starts the edit flow for existing tests. Only pending tests are kept, and each empty
        /// result shows its own message and stops. The first pending test prefills the dialogs, and
        /// every kept test receives the same settings on submit.
        /// </summary>
        public void EditTests(List<TestTable> testList, int specialTestStudentQuantity = 0, string speicalContentCode = "")
        {
            action = StringTable.GetString2132();

            if (testList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2130(), action, StringTable.GetString11(), null, null);
                return;
            }

            // Filters to pending tests, because only they are edited. Non-pending tests in the
            // selection are left untouched.
            List<TestTable> tmpTestList = new List<TestTable>();
            foreach (TestTable test in testList)
            {
                if (test.IsPending())
                {
                    tmpTestList.Add(test);
                }
            }

            if (tmpTestList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2133(), action, StringTable.GetString11(), null, null);
                return;
            }

            // Assigned before the HasEntries check and before isUpdateTest is set, so submitForm
            // only reaches these tests after every check has passed.
            this.testList = tmpTestList;

            if (!ServiceLocator.GetApiService().HasEntries())
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1832(), action, StringTable.GetString11(), null, null);
                return;
            }

            isUpdateTest = true;
            // The first pending test supplies the defaults shown in both dialogs, even when
            // several tests are selected.
            targetSingleTest = this.testList[0];

            if (specialTestStudentQuantity > 0 && !string.IsNullOrEmpty(speicalContentCode))
            {
                this.speicalTestStudentQuantity = specialTestStudentQuantity;
                this.speicalTestContentCode = speicalContentCode;
                showSpecialConfigDialog();
                return;
            }
            showConfigDialog();
        }

        /// <summary>
        /// First step: chooses the content code and how many subject rows to build. Its button does
        /// not save anything. It stores the two choices in the shared fields and opens the detailed
        /// dialog after a 500 ms delay through BackgroundRunner, so the first modal can close
        /// before the second one opens.
        /// </summary>
        void showConfigDialog()
        {
            TestRegistrationService registration = TestRegistrationService.GetInstance();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);

            // available contents
            List<string> contentCodeList = ServiceLocator.GetApiService().GetAllLinks().Keys.ToList();
            // Indexing [0] needs the link map to have at least one key. Both EditTests overloads
            // reach this only after HasEntries returned true.
            string selectedContentCode = contentCodeList[0];
            int questionQuantity = 1;

            // In update mode the test's own content code is preselected only if it is still
            // offered. The subject count preselected is the number of subjects in the test; for
            // example, a test with 3 subjects preselects 3.
            if (targetSingleTest != null)
            {
                if (contentCodeList.Contains(targetSingleTest.ContentCode))
                    selectedContentCode = targetSingleTest.ContentCode;
                questionQuantity = targetSingleTest.SubjectList().Length;
            }

            DropDownField contentField = dialog.AddComboField(StringTable.GetString1494(), contentCodeList, 1f, selectedContentCode, false, StringTable.GetString11(), null);
            dlgContentCode = contentField.AsComboBox();
            DropDownField countBox = dialog.AddComboField(StringTable.GetString2134(), registration.GetSubjectOptions(), 1f, questionQuantity.ToString(), false, StringTable.GetString11(), null);
            dialog.Title = action; // heading

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1424(), null, (s, e) =>
            {
                dialog.Dismiss();
                // The chosen count becomes the number of subject rows in showSpecialConfigDialog,
                // and the combo text becomes the key into the link map there.
                int count = Convert.ToInt32(countBox.Value());
                speicalTestStudentQuantity = count;
                speicalTestContentCode = dlgContentCode.Text;
                BackgroundRunner.RunInBackground(new Action(showSpecialConfigDialog), 500);
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Second step: builds one subject/season/question row per speicalTestStudentQuantity, plus
        /// duration, shuffle, batch, accreditation and date controls. In update mode it then
        /// overwrites the defaults from targetSingleTest. The OK handler rejects repeated subjects,
        /// failed validation and a zero duration, then dismisses the dialog and calls submitForm.
        /// </summary>
        void showSpecialConfigDialog()
        {
            TestRegistrationService registration = TestRegistrationService.GetInstance();
            Dictionary<string, Subject2> contentMap = ServiceLocator.GetApiService().GetAllLinks();
            // The dictionary indexer throws KeyNotFoundException if speicalTestContentCode is not
            // a key of the current link map.
            Subject2 scheme = contentMap[speicalTestContentCode];
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);

            List<DropDownField> containerList = new List<DropDownField>();

            // Kept in a field because submitForm runs after the handler has returned and must
            // still reach the row controls by name.
            vc = dialog;

            // One validator instance is shared by every question field, so all rows follow the
            // same case-insensitive regex rule.
            FieldValidator questionValidator = new FieldValidator(StringTable.GetString2135(), false, true);
            questionValidator.CaseSensitive = false;
            questionValidator.AddRule(new RegexValidator(StringTable.GetString2136(), StringTable.GetString11()));

            // Each row's controls are named with a fixed prefix plus the row index.
            // dialog.GetControl and submitForm rebuild the same names to find them, so the
            // prefixes and the index must stay in step.
            for (int i = 0; i < speicalTestStudentQuantity; i++)
            {
                DropDownField subjectField = dialog.AddComboField(StringTable.GetString1641(), new List<string>(), 0.5f, StringTable.GetString11(), false, StringTable.GetString1158() + i, null);
                containerList.Add(subjectField);

                DropDownField seasonField = dialog.AddComboField(StringTable.GetString1825(), new List<string>(), 0.25f, StringTable.GetString11(), false, StringTable.GetString1034() + i, null);
                DropDownField questionField = dialog.AddComboField(StringTable.GetString1793(), new List<string>(), 0.25f, StringTable.GetString11(), false, StringTable.GetString1229() + i, questionValidator);
                // DropDown style lets the user type a value as well as choose one of the count
                // labels. The typed text is what submitForm later trims and uppercases.
                questionField.AsComboBox().DropDownStyle = ComboBoxStyle.DropDown;

                // When a subject is picked, its season and question lists are reloaded from the
                // scheme, the first season is selected, and the question text is set to the
                // subject's DefaultCount. The row's error caption is also cleared.
                subjectField.AsComboBox().SelectedIndexChanged += (s, e) =>
                {
                    string subjectName = subjectField.AsComboBox().Text;
                    // Returns early when the combo text is empty, so no scheme lookup is done for
                    // an empty subject name.
                    if (string.IsNullOrEmpty(subjectName))
                        return;

                    seasonField.AsComboBox().Items.Clear();
                    seasonField.AsComboBox().Items.AddRange(scheme.FindQuestion(subjectName).FileIds);

                    seasonField.AsComboBox().SelectedIndex = 0;

                    questionField.AsComboBox().Items.Clear();
                    questionField.AsComboBox().Items.AddRange(scheme.FindQuestion(subjectName).GetQuestionCountLabels());
                    questionField.AsComboBox().Text = scheme.FindQuestion(subjectName).DefaultCount.ToString();

                    subjectField.Caption(StringTable.GetString11());
                    subjectField.HasError(false);
                };
            }

            // Fills the subject combos only after their handlers are attached. Setting
            // SelectedIndex to 0 after Items.Clear moves the index from -1, which raises
            // SelectedIndexChanged and seeds every row's season and question from the first
            // subject code.
            foreach (DropDownField container in containerList)
            {
                container.AsComboBox().Items.Clear();
                container.AsComboBox().Items.AddRange(scheme.QuestionCodes);
                container.AsComboBox().SelectedIndex = 0;
            }

            // The duration is entered as a time of day. It starts from 3600 seconds and is read
            // back as TimeOfDay.TotalSeconds, so a picker showing 01:30:00 gives 5400.
            dlgDuration = ControlFactory.CreateWideDatePicker(100, 0, 0);
            dlgDuration.Format = DateTimePickerFormat.Custom;
            dlgDuration.CustomFormat = StringTable.GetString227();
            dlgDuration.Value = TimeConverter.SecondsToDateTime(3600);
            dlgDuration.ShowUpDown = true;
            ControlHost durationHost = dialog.AddHostedField(StringTable.GetString2137(), dlgDuration, 0.5f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            dlgDuration.ValueChanged += (s, e) =>
            {
                // A duration of zero seconds marks the field as an error and shows a caption. The
                // OK handler checks the same condition again before it submits.
                durationHost.HasError((int)dlgDuration.Value.TimeOfDay.TotalSeconds == 0);
                if (durationHost.HasError())
                {
                    durationHost.Caption(StringTable.GetString2789());
                    return;
                }
                durationHost.Caption(StringTable.GetString11());
            };

            LineLabel tmp = ControlFactory.CreateLineLabel(StringTable.GetString1412(), 100, 0, 0);
            dialog.AddControl(tmp, 1f, false, StringTable.GetString11());

            dlgShuffleQuestion = ControlFactory.CreateCheckBox(StringTable.GetString2138(), 30, 0, 0);
            dlgShuffleOption = ControlFactory.CreateCheckBox(StringTable.GetString2139(), 30, 0, 0);

            // Both shuffle options default to on for new tests. In update mode they are
            // overwritten below from the test's 0/1 flags.
            dlgShuffleQuestion.Checked = true;
            dlgShuffleOption.Checked = true;

            dialog.AddControl(dlgShuffleQuestion, 0.5f, false, StringTable.GetString11());
            dialog.AddControl(dlgShuffleOption, 0.5f, false, StringTable.GetString11());

            // The batch number defaults to the current year as text and is checked by the Regno
            // validator.
            dlgBatchNo = dialog.AddTextField(StringTable.GetString1790(), 0.5f, DateTime.Now.Year.ToString(), false, StringTable.GetString1836(), FieldValidator.CreateRegno(StringTable.GetString1790(), true)).InnerTextBox();
            dlgAccreditation = dialog.AddComboField(StringTable.GetString2140(), registration.GetAccreditationOptions(), 0.5f, StringTable.GetString11(), false, StringTable.GetString11(), null).AsComboBox();
            dlgAccreditation.SelectedIndex = 0;

            // The start date defaults to the picker's value moved back one day, and the deadline
            // to it moved forward 365 days. Each call also adds its own label and two pickers to
            // the dialog.
            dlgStartDateList = dateFormArr(StringTable.GetString1386(), dialog, -1);
            dlgDeadlineList = dateFormArr(StringTable.GetString1808(), dialog, 365);

            dialog.AddLabel(StringTable.GetString27(), false, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11(), null);

            // Prefills from the first pending test. Start and deadline are copied only when they
            // are positive, so a test stored with 0 keeps the defaults above.
            if (targetSingleTest != null)
            {
                dlgShuffleQuestion.Checked = targetSingleTest.ShuffleQuestion == 1;
                dlgShuffleOption.Checked = targetSingleTest.ShuffleOption == 1;
                dlgBatchNo.Text = targetSingleTest.BatchNo;
                dlgAccreditation.Text = targetSingleTest.Accreditation;
                dlgDuration.Value = TimeConverter.SecondsToDateTime(targetSingleTest.Duration);
                if (targetSingleTest.StartDate > 0)
                {
                    DateTime startDate = TimeConverter.GetDateTime(targetSingleTest.StartDate);
                    // The date picker gets the date part and the time picker gets the full value.
                    // toPhpTime takes only the date from the first and only the time of day from
                    // the second.
                    dlgStartDateList[0].Value = startDate.Date;
                    dlgStartDateList[1].Value = startDate;
                }
                if (targetSingleTest.Deadline > 0)
                {
                    DateTime deadline = TimeConverter.GetDateTime(targetSingleTest.Deadline);
                    dlgDeadlineList[0].Value = deadline.Date;
                    dlgDeadlineList[1].Value = deadline;
                }
            }

            dialog.Title = action;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1434(), null, (s, e) =>
            {
                // Subjects must be distinct across rows. For rows A, B, A, the third row is marked
                // and the handler returns before any other validation. Each accepted row's caption
                // is reset so an error from an earlier click does not remain.
                List<string> selectedSubjects = new List<string>();
                for (int i = 0; i < speicalTestStudentQuantity; i++)
                {
                    DropDownField subjectField = (DropDownField)dialog.GetControl(StringTable.GetString1158() + i);
                    string subject = subjectField.Value();
                    if (selectedSubjects.Contains(subject))
                    {
                        subjectField.Caption(StringTable.GetString2790());
                        subjectField.HasError(true);
                        return;
                    }
                    selectedSubjects.Add(subject);
                    subjectField.Caption(StringTable.GetString11());
                    subjectField.HasError(false);
                }
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                // Returns without a message, relying on the caption that the ValueChanged handler
                // shows for a zero duration.
                if ((int)dlgDuration.Value.TimeOfDay.TotalSeconds == 0)
                {
                    return;
                }
                dialog.Dismiss();
                submitForm();
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Joins the date part of dateArr[0] with the time of day of dateArr[1]. For example, day D
        /// from the first picker and 14:30 from the second give D 14:30. The result goes through
        /// ToFileTime, which counts 100-ns ticks since 1601 UTC from local time, then through
        /// CSharpToPhPTime, and is narrowed to int.
        /// </summary>
        int toPhpTime(DateTimePicker[] dateArr)
        {
            DateTime combinedDate = dateArr[0].Value.Date + dateArr[1].Value.TimeOfDay;
            long time = (long)combinedDate.ToFileTime();
            return (int)TimeConverter.CSharpToPhPTime(time);
        }

        /// <summary>
        /// Builds one template TestTable from the dialog values, then either applies it to every
        /// pending test in testList or creates one new test per candidate. Either way the
        /// repository saves the whole list in one call, and onUpdateListResult receives its result.
        /// It must run after showSpecialConfigDialog, whose controls it reads through the dlg
        /// fields and vc.
        /// </summary>
        void submitForm()
        {

            TestTable testForm = new TestTable();
            testForm.ContentCode = speicalTestContentCode;
            testForm.ShuffleQuestion = dlgShuffleQuestion.Checked ? 1 : 0;
            testForm.ShuffleOption = dlgShuffleOption.Checked ? 1 : 0;
            testForm.Duration = (int)dlgDuration.Value.TimeOfDay.TotalSeconds;
            testForm.BatchNo = dlgBatchNo.Text;
            testForm.Accreditation = dlgAccreditation.Text;
            // Every saved test, whether new or updated, is set back to the pending status with a
            // fresh update time.
            testForm.Status = TestTable.PENDING_STATUS;
            testForm.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
            testForm.StartDate = toPhpTime(dlgStartDateList);
            testForm.Deadline = toPhpTime(dlgDeadlineList);

            // Per-row values are collected in row order and joined with the same separator, so
            // position i in Subjects, Seasons and QuestionNumbers refers to the same row.
            string[] subjectArr = new string[speicalTestStudentQuantity];
            string[] seasonArr = new string[speicalTestStudentQuantity];
            string[] questionNumberArr = new string[speicalTestStudentQuantity];
            for (int i = 0; i < speicalTestStudentQuantity; i++)
            {
                ComboBox subjectField = ((DropDownField)vc.GetControl(StringTable.GetString1158() + i)).AsComboBox();
                ComboBox seasonField = ((DropDownField)vc.GetControl(StringTable.GetString1034() + i)).AsComboBox();
                ComboBox questionNumberField = ((DropDownField)vc.GetControl(StringTable.GetString1229() + i)).AsComboBox();
                subjectArr[i] = subjectField.Text;
                seasonArr[i] = seasonField.Text;
                // Typed question values are normalised, so " 10 " is stored as "10" and lowercase
                // letters become uppercase.
                questionNumberArr[i] = questionNumberField.Text.Trim().ToUpper();
            }

            testForm.Subjects = string.Join(StringTable.GetString33(), subjectArr);
            testForm.Seasons = string.Join(StringTable.GetString33(), seasonArr);
            testForm.QuestionNumbers = string.Join(StringTable.GetString33(), questionNumberArr);

            // The returned key identifies the status item, which onUpdateListResult removes when
            // the save finishes.
            string waitingTip = StatusPanel.GetInstance().AddItem(action, Resources.test_result, ItemAlignment.Center, null);

            Action<OperationResult> calBk = (res) => onUpdateListResult(waitingTip, action, res);
            if (isUpdateTest)
            {
                // Update mode copies the template into each selected pending test, so a bulk edit
                // gives all of them the same content, subjects and schedule.
                foreach (TestTable test in testList)
                {
                    test.UpdateWith(testForm);
                }
                TestTableRepository.UpdateTests(testList, calBk);
                return;
            }

            List<TestTable> newTestList = new List<TestTable>();
            foreach (CandidateTable candidate in candidateList)
            {
                // Create mode gives each candidate its own test, with a random code, the
                // candidate's Regno and the current entry time, before applying the shared
                // template.
                TestTable test = new TestTable();
                test.Code = TestRegistrationService.GenerateRandomCode();
                test.Regno = candidate.Regno;
                test.EntryDate = (int)TimeConverter.PhpNowTimestamp();

                test.UpdateWith(testForm);

                newTestList.Add(test);
            }
            TestTableRepository.AddNewTests(newTestList, calBk);

        }

        /// <summary>
        /// Adds a label, a date picker and a time-only picker to vc and returns them as {date,
        /// time} for toPhpTime. interval moves the date picker's current value by that many days;
        /// for example -1 gives the day before and 365 a year later.
        /// </summary>
        private DateTimePicker[] dateFormArr(string title, ModalForm vc, int interval)
        {
            DateTimePicker datePicker = ControlFactory.CreateWideDatePicker(100, 0, 0);
            datePicker.Value = datePicker.Value.AddDays(interval);
            DateTimePicker timePicker = ControlFactory.CreateWideDatePicker(100, 0, 0);
            timePicker.Format = DateTimePickerFormat.Time;
            timePicker.Text = StringTable.GetString240();
            timePicker.ShowUpDown = true;

            vc.AddLabel(title, false, ContentAlignment.TopLeft, 0f, 0.246f, false, StringTable.GetString11(), null);

            vc.AddControl(datePicker, 0.5f, false, StringTable.GetString11());
            vc.AddControl(timePicker, 0.25f, false, StringTable.GetString11());

            return new DateTimePicker[] { datePicker, timePicker };
        }

        /// <summary>
        /// Shared completion handler for repository and licensing calls. It always removes the
        /// waiting status item. A failure shows the result message in a dialog and skips the
        /// callback; a success shows a notification and then runs the callback.
        /// </summary>
        void onUpdateListResult(string waitingTip, string title, OperationResult res)
        {
            StatusPanel.GetInstance().RemoveItem(waitingTip);
            if (!res.IsSuccess())
            {
                ControlFactory.ShowMessageDialog(res.GetMessage(), title, StringTable.GetString11(), null, null);
                return;
            }
            Notifier.ShowNotification(title, res.GetMessage(), null);
            callback?.Invoke();
        }

        /// <summary>
        /// Sets one accreditation value on every pending test in the selection. The choice is
        /// preselected from the first test passed in, whether or not that test is pending.
        /// </summary>
        public void ChangeAccreditation(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString2141();
            List<TestTable> targetList = new List<TestTable>();
            foreach (TestTable test in testList)
            {
                if (test.IsPending())
                {
                    targetList.Add(test);
                }
            }

            if (targetList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2133(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            List<string> aclList = TestRegistrationService.GetInstance().GetAccreditationOptions();
            ComboBox accreditationBox = dialog.AddComboField(StringTable.GetString2140(), aclList, 1f, testList[0].Accreditation, false, StringTable.GetString11(), null).AsComboBox();

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString2142(), null, (s, e) =>
            {
                // The text is read before Dismiss. The in-memory tests are changed before
                // UpdateTests runs, so they hold the new value whatever the save returns.
                string newAcc = accreditationBox.Text;
                dialog.Dismiss();
                foreach (TestTable test in targetList)
                {
                    test.Accreditation = newAcc;
                }
                string waitingTip = StatusPanel.GetInstance().AddItem(StringTable.GetString2791(), null, ItemAlignment.Center, null);
                TestTableRepository.UpdateTests(targetList, (res) => onUpdateListResult(waitingTip, dialogTitle, res));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = StringTable.GetString2141();

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Deletes only the selected tests for which CanDelete is true. The count in the
        /// confirmation text is the filtered count, so the user sees how many will actually be
        /// removed.
        /// </summary>
        public void ConfirmDelete(List<TestTable> testList)
        {
            List<TestTable> targetList = new List<TestTable>();
            foreach (TestTable test in testList)
            {
                if (test.CanDelete())
                {
                    targetList.Add(test);
                }
            }

            string dialogTitle = StringTable.GetString2143();

            if (targetList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2144(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(string.Format(StringTable.GetString2145(), targetList.Count), false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11(), null);
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1840(), null, (s, e) =>
            {
                dialog.Dismiss();
                string waitingTip = StatusPanel.GetInstance().AddItem(StringTable.GetString2791(), null, ItemAlignment.Center, null);
                TestTableRepository.RemoveTests(targetList, (res) => onUpdateListResult(waitingTip, dialogTitle, res));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle; // heading

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Applies one validated batch number to every test passed in, with no status filter, and
        /// saves them in one UpdateTests call.
        /// </summary>
        public void ChangeBatchNo(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString1841();

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            TestRegistrationService.GetInstance().GetAccreditationOptions();
            TextInputPanel batchNoInput = dialog.AddTextField(StringTable.GetString1790(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), FieldValidator.CreateRegno(StringTable.GetString1790(), false));

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1842(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                string batchNo = batchNoInput.DisplayValue();
                dialog.Dismiss();
                foreach (TestTable test in testList)
                {
                    test.BatchNo = batchNo;
                }
                string waitingTip = StatusPanel.GetInstance().AddItem(StringTable.GetString2791(), null, ItemAlignment.Center, null);
                TestTableRepository.UpdateTests(testList, (res) => onUpdateListResult(waitingTip, dialogTitle, res));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle; // heading

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Reschedules pending tests to a single start and deadline. The pickers default to the
        /// current value and one day later, and the shared dlg date fields are reused so toPhpTime
        /// can read them.
        /// </summary>
        public void ChangeSchedule(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString2146();
            List<TestTable> targetList = new List<TestTable>();
            foreach (TestTable test in testList)
            {
                if (test.IsPending())
                {
                    targetList.Add(test);
                }
            }

            if (targetList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2147(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.SMALL);
            dlgStartDateList = dateFormArr(StringTable.GetString1386(), dialog, 0);
            dlgDeadlineList = dateFormArr(StringTable.GetString1808(), dialog, 1);

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1842(), null, (s, e) =>
            {
                dialog.Dismiss();
                foreach (TestTable test in targetList)
                {
                    // Each pending test gets the same start and deadline, since both are computed
                    // from the same pickers in one pass.
                    test.UpdateDate = (int)TimeConverter.PhpNowTimestamp();
                    test.StartDate = toPhpTime(dlgStartDateList);
                    test.Deadline = toPhpTime(dlgDeadlineList);
                }
                string waitingTip = StatusPanel.GetInstance().AddItem(StringTable.GetString2791(), null, ItemAlignment.Center, null);
                TestTableRepository.UpdateTests(targetList, (res) => onUpdateListResult(waitingTip, dialogTitle, res));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle; // heading

            dialog.ShowDialog(win);

        }

        /// <summary>
        /// Sets one duration for all pending tests in the selection. The picker starts from the
        /// first pending test's duration and is read back in seconds of time of day.
        /// </summary>
        public void ChangeDuration(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString2148();
            List<TestTable> targetList = new List<TestTable>();
            foreach (TestTable test in testList)
            {
                if (test.IsPending())
                {
                    targetList.Add(test);
                }
            }

            if (targetList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2133(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            dlgDuration = ControlFactory.CreateWideDatePicker(100, 0, 0);
            dlgDuration.Format = DateTimePickerFormat.Custom;
            dlgDuration.CustomFormat = StringTable.GetString227();
            dlgDuration.Value = TimeConverter.SecondsToDateTime(targetList[0].Duration);
            dlgDuration.ShowUpDown = true;
            dialog.AddHostedField(StringTable.GetString2137(), dlgDuration, 1f, StringTable.GetString11(), false, StringTable.GetString11(), null);

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1842(), null, (s, e) =>
            {
                int duration = (int)dlgDuration.Value.TimeOfDay.TotalSeconds;
                dialog.Dismiss();
                foreach (TestTable test in targetList)
                {
                    test.Duration = duration;
                }
                string waitingTip = StatusPanel.GetInstance().AddItem(StringTable.GetString2791(), null, ItemAlignment.Center, null);
                TestTableRepository.UpdateTests(targetList, (res) => onUpdateListResult(waitingTip, dialogTitle, res));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle; // heading

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Collects every unlicensed test and adds up their subject counts for the confirmation
        /// text. For example, two tests with 3 and 2 subjects give testQuantity 2 and
        /// questionQuantity 5, and each count selects the plural suffix when it is above 1. The
        /// entered licence value is sent with the batch to SubmitTestBatch.
        /// </summary>
        public void ConfirmLicensing(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString2149();
            List<TestTable> targetList = new List<TestTable>();
            int questionQuantity = 0;

            foreach (TestTable test in testList)
            {
                if (test.IsLicensed()) continue;
                targetList.Add(test);
                questionQuantity += test.SubjectList().Length;
            }

            if (targetList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2150(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }

            int testQuantity = targetList.Count;
            string testQuantityNoun = testQuantity > 1 ? StringTable.GetString26() : StringTable.GetString11();
            string questionQuantityNoun = questionQuantity > 1 ? StringTable.GetString26() : StringTable.GetString11();

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(string.Format(StringTable.GetString2151(), testQuantity, testQuantityNoun, questionQuantity, questionQuantityNoun, questionQuantity), true, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), null);
            PasswordInputPanel licenseInput = dialog.AddCheckField(StringTable.GetString1432(), 1f, StringTable.GetString11(), false, StringTable.GetString1433(), FieldValidator.CreateBoundedText());
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.PrependButton(StringTable.GetString1679(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                dialog.Dismiss();
                string license = licenseInput.Value();
                string waitingTip = StatusPanel.GetInstance().AddItem(StringTable.GetString2149(), Resources.license, ItemAlignment.Center, null);
                // A new TestRegistrationService instance is created here, unlike the GetInstance
                // calls elsewhere in this class.
                TestRegistrationService registration = new TestRegistrationService();
                registration.SubmitTestBatch(targetList, license, (res) => onUpdateListResult(waitingTip, dialogTitle, res));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.Title = dialogTitle; // heading

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Keeps tests whose candidate has a phone, lets the user pick an SMS template with a live
        /// preview, and passes the filtered tests to SendSmsToCandidates. If no templates exist, it
        /// offers navigation to another page instead.
        /// </summary>
        public void SendSms(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString1418();
            List<TestTable> targetList = new List<TestTable>();
            foreach (TestTable test in testList)
            {
                // The indexer is used without ContainsKey, so every test's Regno must be a key of
                // CandidatesByRegno or a KeyNotFoundException is thrown.
                if (CandidateRepository.CandidatesByRegno[test.Regno].HasPhone())
                {
                    targetList.Add(test);
                }
            }

            if (targetList.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2152(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }

            // Template names come from the keys of SmsManager.SmsByName. The same names are used
            // later to look up the chosen template.
            List<string> messageTypeList = SmsManager.SmsByName.Keys.ToList();
            if (messageTypeList.Count == 0)
            {
                ModalForm noticeDialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
                noticeDialog.AddLabel(StringTable.GetString1420(), false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11(), null);
                noticeDialog.AddCancelButton(StringTable.GetString138());
                noticeDialog.Title = dialogTitle;
                noticeDialog.PrependButton(StringTable.GetString1421(), null, (s, e) =>
                {
                    noticeDialog.Dismiss();
                    PageNavigator.GetInstance().NavigateTo(StringTable.GetString974(), StringTable.GetString2334(), true);
                }, StringTable.GetString11(), StringTable.GetString11());
                noticeDialog.ShowDialog(win);
                return;
            }

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.LARGE);
            CheckBox onlyLicensedBox = ControlFactory.CreateCheckBox(StringTable.GetString2153(), 30, 0, 0);
            dialog.AddControl(onlyLicensedBox, 0.5f, false, StringTable.GetString11());
            CheckBox onlyPendingBox = ControlFactory.CreateCheckBox(StringTable.GetString2154(), 30, 0, 0);
            dialog.AddControl(onlyPendingBox, 0.5f, false, StringTable.GetString11());
            DropDownField templateBox = dialog.AddComboField(StringTable.GetString1422(), messageTypeList, 1f, messageTypeList[0], false, StringTable.GetString11(), null);

            templateBox.UseThickLine(false);
            templateBox.Height = 70;

            dialog.AddLabel(StringTable.GetString1423(), false, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), null).Font = AppFonts.BaseBoldFont;
            Label previewLabel = dialog.AddLabel(StringTable.GetString11(), true, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11(), null);

            // demo
            TemplateFiller formatter = ServiceLocator.GetSmsPlaceholders();
            // The preview fills the template using the first eligible test and its candidate, plus
            // settings from ServerSettings(true). It shows one sample only, not every recipient's
            // message.
            TestTable demoPaper = targetList[0];
            Dictionary<string, string> demoDictionary = new Dictionary<string, string>();
            formatter.PopulateServerSettings(demoDictionary, new ServerSettings(true));
            formatter.PopulateCandidate(demoDictionary, CandidateRepository.CandidatesByRegno[demoPaper.Regno]);
            formatter.PopulateTest(demoDictionary, demoPaper);

            // Reruns whenever the selected template changes and once immediately, so the preview
            // is filled when the dialog opens.
            Action refreshPreview = () =>
            {
                if (string.IsNullOrEmpty(templateBox.Value()))
                    return;
                SmsTable messageTable = SmsManager.SmsByName[templateBox.Value()];
                previewLabel.Text = formatter.FillTemplate(messageTable.Message, demoDictionary);
            };
            templateBox.AsComboBox().SelectedIndexChanged += (s, e) => refreshPreview?.Invoke();
            refreshPreview?.Invoke();

            dialog.Title = dialogTitle; // heading
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            dialog.PrependButton(StringTable.GetString1424(), null, (s, e) =>
            {
                // The checkbox and template values are captured before Dismiss, then used to
                // narrow the list. Ticking both keeps only tests that are licensed and still
                // pending.
                bool excludeUnlicensedTest = onlyLicensedBox.Checked;
                bool limitToNotYetTestedOnly = onlyPendingBox.Checked;
                string messageKey = templateBox.Value();

                dialog.Dismiss();

                List<TestTable> filteredTestList = new List<TestTable>();
                foreach (TestTable test in targetList)
                {
                    if (excludeUnlicensedTest && !test.IsLicensed())
                        continue;
                    if (limitToNotYetTestedOnly && !test.IsPending())
                        continue;

                    filteredTestList.Add(test);
                }

                SendSmsToCandidates(filteredTestList, SmsManager.SmsByName[messageKey]);
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Builds one message per test whose candidate has a phone. Each message is a dictionary
        /// holding the phone, the filled text and the template sender, and the SMS segments are
        /// counted. After confirmation it posts the whole list in one call. Nothing is shown or
        /// sent when ServerSettings reports an inactive account.
        /// </summary>
        public void SendSmsToCandidates(List<TestTable> testList, SmsTable messageTable)
        {
            List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();

            int candidateQuantity = 0;
            int segmentQuantity = 0;

            TemplateFiller formatter = ServiceLocator.GetSmsPlaceholders();
            string dialogTitle = StringTable.GetString1418();
            ServerSettings settings = new ServerSettings(true);
            // An inactive account ends the method with a dialog whose button navigates to another
            // page. No message is built.
            if (!settings.IsAccountActive())
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString1425(), dialogTitle, StringTable.GetString1421(), (d) => PageNavigator.GetInstance().NavigateTo(StringTable.GetString1679(), StringTable.GetString2333(), true), null);
                return;
            }

            foreach (TestTable test in testList)
            {
                // Candidates are looked up by indexer, so a Regno missing from CandidatesByRegno
                // throws here. Candidates without a phone are skipped and not counted.
                CandidateTable candidate = CandidateRepository.CandidatesByRegno[test.Regno];
                if (!candidate.HasPhone()) continue;

                Dictionary<string, string> dict = new Dictionary<string, string>();
                formatter.PopulateServerSettings(dict, settings);
                formatter.PopulateCandidate(dict, candidate);
                formatter.PopulateTest(dict, test);

                Dictionary<string, string> mapping = new Dictionary<string, string>();
                mapping[StringTable.GetString1426()] = candidate.Phone;
                string message = formatter.FillTemplate(messageTable.Message, dict);
                mapping[StringTable.GetString50()] = message;
                mapping[StringTable.GetString1427()] = messageTable.Sender;
                messages.Add(mapping);

                // The totals feed the confirmation text. For example, three candidates whose
                // messages take 1, 2 and 1 segments give candidateQuantity 3 and segmentQuantity
                // 4.
                int segments = formatter.CountSmsSegments(message);
                candidateQuantity += 1;
                segmentQuantity += segments;
            }

            // This can happen when every test in the list belongs to a candidate without a phone,
            // for example a filtered list from SendSms that ended up empty.
            if (candidateQuantity == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2152(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }

            string candidateQuantityNoun = candidateQuantity > 1 ? StringTable.GetString26() : StringTable.GetString11();
            string segmentQuantityNoun = segmentQuantity > 1 ? StringTable.GetString26() : StringTable.GetString11();

            ModalForm dialog = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);

            List<string> recipientOptions = new List<string> { StringTable.GetString1428(), StringTable.GetString1429() };

            dialog.AddLabel(string.Format(StringTable.GetString1851(), candidateQuantity, candidateQuantityNoun, segmentQuantity, segmentQuantityNoun, segmentQuantity), true, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), null);

            DropDownField recipientBox = dialog.AddComboField(StringTable.GetString1431(), recipientOptions, 1f, recipientOptions[0], false, StringTable.GetString11(), null);
            recipientBox.UseThickLine(false);
            PasswordInputPanel sendDateInput = dialog.AddCheckField(StringTable.GetString1432(), 1f, StringTable.GetString11(), false, StringTable.GetString1433(), FieldValidator.CreateBoundedText());

            // heading
            dialog.Title = dialogTitle;
            dialog.AddCancelButton(StringTable.GetString138());
            // Confirm
            dialog.PrependButton(StringTable.GetString1434(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                dialog.Dismiss();
                ServerApi api = new ServerApi();
                string waitingTip = StatusPanel.GetInstance().AddItem(dialogTitle, Resources.sms, ItemAlignment.Center, null);
                // Index 0 of the recipient options sends through PostListWithKeyDirect and any
                // other index through PostListWithKey. Both receive the check field's value as the
                // second argument.
                int selectedIndex = recipientBox.AsComboBox().SelectedIndex;
                // Removes the waiting status item before reporting, so it goes away on success and
                // on failure alike.
                Action<ApiResponse> onSent = (response) =>
                {
                    StatusPanel.GetInstance().RemoveItem(waitingTip);
                    if (response.IsSuccess())
                    {
                        Notifier.ShowNotification(dialogTitle, response.GetMessageText(), null);
                        return;
                    }
                    ControlFactory.ShowMessageDialog(response.GetMessageText(), dialogTitle, StringTable.GetString11(), null, null);
                };
                if (selectedIndex == 0)
                {
                    api.PostListWithKeyDirect(messages, sendDateInput.Value(), onSent);
                    return;
                }
                api.PostListWithKey(messages, sendDateInput.Value(), onSent);
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Looks up the candidate whose Regno is entered, loads their tests with LoadTests(regno,
        /// true), sets LastDeviceCode on each and saves them. The repository result message is
        /// shown in a dialog for both success and failure.
        /// </summary>
        public void ShowInfoDialog()
        {
            string dialogTitle = StringTable.GetString1962();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(StringTable.GetString2155(), true, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11(), null);
            TextInputPanel codeInput = dialog.AddTextField(StringTable.GetString1789(), 1f, StringTable.GetString11(), false, StringTable.GetString1789(), FieldValidator.CreateRegno(StringTable.GetString1405(), false));
            dialog.Title = dialogTitle;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            dialog.PrependButton(StringTable.GetString1424(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                string regno = codeInput.DisplayValue();
                dialog.Dismiss();
                // An unknown Regno is reported before SubmissionStore is touched.
                if (!CandidateRepository.CandidatesByRegno.ContainsKey(regno))
                {
                    ControlFactory.ShowMessageDialog(StringTable.GetString1629(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                SubmissionStore store = new SubmissionStore();
                List<TestTable> tests = store.LoadTests(regno, true);
                if (tests.Count == 0)
                {
                    ControlFactory.ShowMessageDialog(StringTable.GetString2792(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                foreach (TestTable test in tests)
                {
                    test.LastDeviceCode = StringTable.GetString11();
                }
                TestTableRepository.UpdateTests(tests, (res) => ControlFactory.ShowMessageDialog(res.GetMessage(), dialogTitle, StringTable.GetString11(), null, null));
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Looks up a candidate's tests with LoadTests(regno, false) and submits the first one
        /// through SubmissionStore.SubmitTest, but only when IsOngoing is true. Success and failure
        /// both end in a message dialog that includes the Regno.
        /// </summary>
        public void ShowNoticeDialog()
        {
            string dialogTitle = StringTable.GetString1448();
            ModalForm dialog = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(StringTable.GetString2156(), true, ContentAlignment.TopLeft, 0f, 1f, true, StringTable.GetString11(), null);
            TextInputPanel codeInput = dialog.AddTextField(StringTable.GetString1789(), 1f, StringTable.GetString11(), false, StringTable.GetString1789(), FieldValidator.CreateRegno(StringTable.GetString1405(), false));
            dialog.Title = dialogTitle;
            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            dialog.PrependButton(StringTable.GetString1970(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                string regno = codeInput.DisplayValue();
                dialog.Dismiss();
                if (!CandidateRepository.CandidatesByRegno.ContainsKey(regno))
                {
                    ControlFactory.ShowMessageDialog(StringTable.GetString1629(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                SubmissionStore store = new SubmissionStore();
                List<TestTable> tests = store.LoadTests(regno, false);
                if (tests.Count == 0)
                {
                    ControlFactory.ShowMessageDialog(StringTable.GetString2792(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                // Only the first loaded test is checked and submitted. Any further tests returned
                // for the candidate are ignored here.
                TestTable test = tests[0];
                if (!test.IsOngoing())
                {
                    ControlFactory.ShowMessageDialog(StringTable.GetString1447(), dialogTitle, StringTable.GetString11(), null, null);
                    return;
                }
                try
                {
                    store.SubmitTest(test, StringTable.GetString2386());
                    ControlFactory.ShowMessageDialog(StringTable.GetString2793() + regno, dialogTitle, StringTable.GetString11(), null, null);
                }
                catch (Exception ex)
                {
                    string message = ex.Message;
                    // The inner exception message is appended when one exists, so errors that
                    // SubmitTest wraps still show their cause.
                    if (ex.InnerException != null)
                    {
                        message = message + StringTable.GetString79() + ex.InnerException.Message;
                    }
                    ControlFactory.ShowMessageDialog(StringTable.GetString2794() + regno + StringTable.GetString2795() + message, dialogTitle, StringTable.GetString11(), null, null);
                }
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog(win);
        }

        /// <summary>
        /// Collects the distinct candidates who own at least one test that is pending, not posted
        /// online, has a valid licence, and has a known Regno. After confirmation it hands them to
        /// CandidatePoster.StartPosting with the window callback.
        /// </summary>
        public void SubmitOfflineResults(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString2157();
            List<CandidateTable> candidates = new List<CandidateTable>();
            foreach (TestTable test in testList)
            {
                if (test.IsPending() && !test.IsPostedOnline() && TestTableRepository.IsLicenseValid(test) && CandidateRepository.CandidatesByRegno.ContainsKey(test.Regno))
                {
                    CandidateTable candidate = CandidateRepository.CandidatesByRegno[test.Regno];
                    // Candidates are de-duplicated with List.Contains, so three qualifying tests
                    // belonging to two candidates post two candidates.
                    if (!candidates.Contains(candidate))
                    {
                        candidates.Add(candidate);
                    }
                }
            }

            if (candidates.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2158(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }
            int candidateQuantity = candidates.Count;

            string candidateQuantityNoun = candidateQuantity > 1 ? StringTable.GetString26() : StringTable.GetString11();
            ControlFactory.ShowMessageDialog(string.Format(StringTable.GetString2159(), candidateQuantity, candidateQuantityNoun, candidateQuantityNoun, candidateQuantityNoun, candidateQuantityNoun), dialogTitle, StringTable.GetString1424(), (d) =>
            {
                CandidatePoster poster = new CandidatePoster();
                poster.StartPosting(candidates, callback);
            }, win);
        }

        /// <summary>
        /// Maps each known candidate to one pending test that has already been posted online. After
        /// confirmation it passes the map to CandidatePoster.SubmitResults with the window
        /// callback.
        /// </summary>
        public void ConfirmOnlineResults(List<TestTable> testList)
        {
            string dialogTitle = StringTable.GetString2114();
            Dictionary<CandidateTable, TestTable> candidateTestMap = new Dictionary<CandidateTable, TestTable>();
            foreach (TestTable test in testList)
            {
                if (test.IsPending() && test.IsPostedOnline() && CandidateRepository.CandidatesByRegno.ContainsKey(test.Regno))
                {
                    CandidateTable candidate = CandidateRepository.CandidatesByRegno[test.Regno];
                    // Only the first qualifying test per candidate is kept. Later tests of the
                    // same candidate in the selection are not added to the map.
                    if (!candidateTestMap.ContainsKey(candidate))
                        candidateTestMap[candidate] = test;
                }
            }

            if (candidateTestMap.Count == 0)
            {
                ControlFactory.ShowMessageDialog(StringTable.GetString2160(), dialogTitle, StringTable.GetString11(), null, null);
                return;
            }

            int candidateQuantity = candidateTestMap.Count;

            string candidateQuantityNoun = candidateQuantity > 1 ? StringTable.GetString26() : StringTable.GetString11();

            ControlFactory.ShowMessageDialog(string.Format(StringTable.GetString2161(), candidateQuantity, candidateQuantityNoun, candidateQuantityNoun, candidateQuantityNoun), dialogTitle, StringTable.GetString1424(), (d) =>
            {
                CandidatePoster poster = new CandidatePoster();
                poster.SubmitResults(candidateTestMap, callback);
            }, win);
        }
    }
}
