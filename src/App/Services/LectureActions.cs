/*
 * Runs the lecture dialogs for a parent form: assigning subjects to imported candidates, editing
 * one group's subjects, and deleting or exporting the lectures of one or more groups. Each action
 * shows a modal or a message, writes through LectureRepository or LectureImporter, and on success
 * calls the constructor's done callback so the caller can refresh. Importing takes two steps: the
 * candidate-list ConfirmImport asks for a content code, then ShowSubjectPicker asks for subjects.
 * Failures are shown in a message dialog and do not call done.
 */
namespace App.Services
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Alerts;
    using Support;
    using Svg.Elements;
    using TestCentre;
    using TestCentre.Properties;

    class LectureActions
    {
        /// <summary>
        /// Used as the owner of the delete confirmation and the export dialog.
        /// </summary>
        private Form parentControl;//主窗体
        private Action done;//回调函数
        private ModalForm form;




        public LectureActions(Form form, Action done)
        {
            this.parentControl = form;
            this.done = done;
        }


        // 导入名单
        public void ConfirmImport(List<CandidateTable> data)
        {
            // Only entries that have parts are offered. With none, a message is shown and the
            // method stops, which also keeps items[0] below from being read on an empty list.
            var contents = ServiceLocator.GetApiService().GetEntriesWithParts();
            string toast_title = StringTable.ImportCandidatesTitle();

            if (contents.Count == 0)
            {
                Charting.ControlFactory.ShowMessageDialog(StringTable.NoContentMessage(), toast_title, StringTable.GetString11(), null, null);
                return;
            }

            var viewport = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            List<string> items = contents.Keys.ToList();
            // The first content code is preselected.
            var combobox = viewport.AddComboField(StringTable.ContentFieldCaption(), items, 1f, items[0], false, StringTable.GetString11(), null);

            viewport.Title = toast_title;
            viewport.AddCancelButton(StringTable.GetString138());
            viewport.AnimateOnClose = false;
            // The confirm button reads the chosen code, closes this modal and opens the subject
            // picker for the same candidate list.
            viewport.PrependButton(StringTable.ConfirmText(), null, (sender, e) =>
            {

                string selected_content_code = combobox.Value();
                viewport.Dismiss();
                ShowSubjectPicker(data, selected_content_code);

            }, StringTable.GetString11(), StringTable.GetString11());

            viewport.Show();
        }
        /// <summary>
        /// Precondition: content_code must be a key of Entries() and its protected store must be
        /// loaded, because both are used without checks. The picker lists the store's folder names
        /// and builds the cross product of candidates and checked subjects, so 3 candidates and 2
        /// subjects give 6 lectures.
        /// </summary>
        public void ShowSubjectPicker(List<CandidateTable> regnos, string content_code)
        {

            var contents = ServiceLocator.GetApiService().Entries();
            var content = contents[content_code];

            List<string> localitems = content.ProtectedStore.GetFolderNames();

            var modal = new Charting.CheckListDialog(StringTable.SelectSubjectsTitle(), localitems, subj_checkeds =>
            {
                List<LectureTable> wisdoms = new List<LectureTable>();

                foreach (var an in regnos)
                {
                    foreach (string item in subj_checkeds)
                    {
                        var w = new LectureTable
                        {
                            ContentCode = content_code,
                            Regno = an.Regno,
                            Subject = item
                        };
                        // The code is generated only after ContentCode, Regno and Subject are set,
                        // because CreateLectureCode receives the filled record.
                        w.Code = LectureRepository.CreateLectureCode(w);
                        wisdoms.Add(w);
                    }
                }

                // All new lectures are saved in one call; done runs only on success, and otherwise
                // the result message is shown.
                LectureRepository.AddLecturesWithCallback(wisdoms, r =>
                {
                    if (r.IsSuccess())
                    {
                        done?.Invoke();
                    }
                    else
                    {
                        Charting.ControlFactory.ShowMessageDialog(r.GetMessage(), StringTable.ImportCandidatesTitle(), StringTable.GetString11(), null, null);
                    }
                });



            }, null);

            modal.ItemWeight = 0.5f;
            // At least one subject must be checked, and a select-all option is offered.
            modal.MinSelections = 1;
            modal.ShowSelectAll = true;
            modal.ShowDialog(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);
        }

        // 编辑课程
        public void ShowCandidateEditor(CourseGroup v)
        {
            // Opens a checklist of the entry's folders with the group's current subjects
            // pre-checked and GetUnlockedSubjects passed as LockedOptions, then applies the
            // difference. For example, holding A and B and checking B and C adds C and removes A.
            // If nothing changes, nothing is written.
            string content_code = v.ContentCode;

            var tests = ServiceLocator.GetApiService();

            var contents = ServiceLocator.GetApiService().GetEntriesWithParts();

            string toast_title = StringTable.EditLecturesTitle();


            //试场库不存在
            if (!tests.Entries().ContainsKey(content_code))
            {
                Charting.ControlFactory.ShowMessageDialog(content_code + StringTable.ContentMissingSuffix(), toast_title, StringTable.GetString11(), null, null);
                return;
            }
            // The code must first be an entry at all and then be among the entries with parts,
            // since the folder list is taken from the second map.
            if (!contents.ContainsKey(content_code))
            {
                Charting.ControlFactory.ShowMessageDialog(content_code + StringTable.ContentPartsMissingSuffix(), toast_title, StringTable.GetString11(), null, null);
                return;
            }

            var items = v.GetSubjects();
            List<string> locked_items = v.GetUnlockedSubjects();

            var content = contents[content_code];
            var views = new Charting.CheckListDialog(StringTable.SelectSubjectsTitle(), content.ProtectedStore.GetFolderNames(), subj_checkeds =>
            {
                var to_add = new List<LectureTable>();
                foreach (string subject in subj_checkeds)
                {
                    if (!items.Contains(subject))
                    {
                        var w = new LectureTable
                        {
                            ContentCode = content_code,
                            Regno = v.Regno,
                            Subject = subject
                        };
                        w.Code = LectureRepository.CreateLectureCode(w);
                        to_add.Add(w);
                    }
                }

                var to_remove = new List<LectureTable>();
                foreach (LectureTable lecture in v.Lectures)
                {
                    if (!subj_checkeds.Contains(lecture.Subject))
                    {
                        to_remove.Add(lecture);
                    }
                }

                if (to_remove.Count == 0 && to_add.Count == 0) return;

                // In the background task, removal runs before addition, and the task itself always
                // returns a success result carrying the regno message.
                BackgroundRunner.RunInBackground(() =>
                {
                    if (to_remove.Count > 0)
                    {
                        LectureRepository.RemoveLectureBatch(to_remove);
                    }
                    if (to_add.Count > 0)
                    {
                        LectureRepository.AddLectures(to_add);
                    }
                    return new OperationResult(true, v.Regno + StringTable.LecturesUpdatedSuffix(), null);
                }, result =>
                {
                    if (!result.IsSuccess())
                    {
                        Charting.ControlFactory.ShowMessageDialog(result.GetMessage(), toast_title, StringTable.GetString11(), null, null);
                        return;
                    }
                    // On success, subscribers are notified and then done is called.
                    LectureRepository.NotifySubscribers();
                    done?.Invoke();
                });
            }, null);

            views.ItemWeight = 0.5f;
            views.MinSelections = 1;
            views.ShowSelectAll = true;
            views.LockedOptions = locked_items;
            views.SelectedOptions = items;
            views.ShowDialog(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);

        }

        // 删除课程
        public void ConfirmImport(List<CourseGroup> test_centres)
        {

            // Only lectures from GetLockedLectures are collected, across all the given groups.
            var lectures = new List<LectureTable>();
            foreach (var m in test_centres)
            {
                lectures.AddRange(m.GetLockedLectures());
            }
            string toast_title = StringTable.DeleteLecturesTitle();
            var count = lectures.Count;
            if (count == 0)
            {
                Charting.ControlFactory.ShowMessageDialog(StringTable.NoLecturesToDeleteMessage(), toast_title, StringTable.GetString11(), null, null);
                return;
            }
            // The count goes into the confirmation text. Deletion starts only from the dialog's
            // delete callback; on success a notification shows the result message, subscribers are
            // notified and done is called.
            Charting.ControlFactory.ShowMessageDialog(string.Format(StringTable.DeleteLecturesPromptFormat(), count), toast_title, StringTable.DeleteText(), modal =>
            {
                LectureRepository.DeleteLectures(lectures, result =>
                {
                    if (!result.IsSuccess())
                    {
                        Charting.ControlFactory.ShowMessageDialog(result.GetMessage(), toast_title, StringTable.GetString11(), null, null);
                        return;
                    }
                    Notifier.ShowNotification(toast_title, result.GetMessage(), null);
                    LectureRepository.NotifySubscribers();
                    done?.Invoke();
                });
            }, parentControl);

            return;

        }
        //删除课程
        public void ExportCandidate(CourseGroup test_centre)
        {
            // Wraps one group in a list and sends it through the delete confirmation above.
            ConfirmImport(new List<CourseGroup> { test_centre });
        }
        //导出课程
        public void ConfirmExport(CourseGroup test_centre)
        {
            // Exports one group by wrapping it in a list.
            ExportCandidates(new List<CourseGroup> { test_centre });
        }
        //导出课程
        public void ExportCandidates(List<CourseGroup> test_centres)
        {
            // Collects the locked lectures, asks for an export name and uploads them with
            // LectureImporter.SaveToServer.
            var lectures = new List<LectureTable>();
            foreach (var m in test_centres)
            {
                lectures.AddRange(m.GetLockedLectures());
            }
            var count = lectures.Count;
            string toast_title = StringTable.ExportLecturesTitle();
            if (count == 0)
            {
                Charting.ControlFactory.ShowMessageDialog(StringTable.NoLecturesToExportMessage(), toast_title, StringTable.GetString11(), null, null);
                return;
            }
            // Picks one of two StringTable strings depending on whether count exceeds 1; the
            // prompt format receives count both before and after it.
            var plural = count > 1 ? StringTable.GetString26() : StringTable.GetString11();
            var viewport = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            viewport.AddLabel(string.Format(StringTable.ExportPromptFormat(), count, plural, count), true, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11(), null);
            var pattern_combo = viewport.AddCheckField(StringTable.ExportNameCaption(), 1f, StringTable.GetString11(), false, StringTable.NameKey(), FieldValidator.CreateBoundedText());
            viewport.AddCancelButton(StringTable.GetString138());


            viewport.PrependButton(StringTable.ExportText(), null, (sender, e) =>
            {

                // Invalid input keeps the modal open and sends nothing.
                if (!viewport.ValidateInputs()) return;
                viewport.Dismiss();
                string name = pattern_combo.Value();
                // The status item stays visible during the upload and is removed as soon as the
                // callback arrives, whatever the outcome.
                string status_item = StatusPanel.GetInstance().AddItem(StringTable.ExportingStatus(), Resources.license, Lib.ItemAlignment.Center, null);

                new LectureImporter().SaveToServer(lectures, name, res =>
                {
                    StatusPanel.GetInstance().RemoveItem(status_item);
                    if (!res.IsSuccess())
                    {
                        Charting.ControlFactory.ShowMessageDialog(res.GetMessage(), toast_title, StringTable.GetString11(), null, null);
                        return;
                    }
                    else
                    {
                        Notifier.ShowNotification(toast_title, res.GetMessage(), null);
                        done?.Invoke();
                    }
                });

            }, StringTable.GetString11(), StringTable.GetString11());
            viewport.Title = toast_title;
            viewport.ShowDialog(parentControl);
        }
    }
}
