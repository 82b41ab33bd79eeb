/*
 * Fetches a list of test entries from a URL, confirms the row count with the user, then validates
 * and imports the entries on a background thread. ShowRunOptions fetches at once when the
 * constructor got a URL, otherwise it first asks for the URL and a stop-on-error flag. The fetch
 * adds a status item whose key is kept in loadingKey. OnServerResponse parses the reply as a JSON
 * array of string maps and hands it to the overload, which shows the confirmation dialog. The
 * failure, cancel and completion paths call DismissProgress to remove the status item.
 */
using Alerts;
using App.Services;
using Charting;
using Lib;
using Newtonsoft.Json;
using NiceViews;
using Support;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TestCentre;
using TestCentre.Properties;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    class RemoteTestLauncher
    {
        string url;
        TestRegistrationService service;
        /// <summary>
        /// Key returned by StatusPanel.AddItem for the connecting item; DismissProgress removes
        /// that item and the Start handler rewrites its text.
        /// </summary>
        string loadingKey;
        /// <summary>
        /// Number of parsed rows, set before the confirmation dialog and read by the progress text
        /// and the background loop.
        /// </summary>
        int count;
        Action success;
        string Title = StringTable.GetString11();
        /// <summary>
        /// Stop-on-error flag: starts true, sets the dialog checkbox and is written back from it on
        /// Continue.
        /// </summary>
        bool isDev = true;
        public RemoteTestLauncher(string url = "", Action success = null)
        {
            this.url = url;
            this.service = new TestRegistrationService();
            this.success = success;
            this.Title = StringTable.GetManualTestTitle();
        }

        public void DismissProgress()
        {
            StatusPanel.GetInstance().RemoveItem(loadingKey);
        }

        public void ShowRunOptions()
        {
            // A preset address starts a fetch straight away, instead of opening the options dialog.
            if (!string.IsNullOrEmpty(url))
            {
                DownloadDataFromServer();
                return;
            }

            ModalForm modal = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            TextInputPanel urlBox = modal.AddTextField(StringTable.GetUrlLabel(), 1f, StringTable.GetString11(), false, StringTable.GetString11(), FieldValidator.CreateUrl(StringTable.GetUrlLabel(), false));
            CheckBox checkbox = ControlFactory.CreateCheckBox(StringTable.GetStopOnErrorLabel(), 30, 0, 0);
            checkbox.Checked = isDev;
            modal.AddControl(checkbox, 1f, false, StringTable.GetString11());
            modal.Title = Title;
            modal.AddCancelButton(StringTable.GetString138());
            modal.AnimateOnClose = false;
            modal.PrependButton(StringTable.GetContinueText(), null, new EventHandler((object sender, EventArgs e) =>
            {
                if (!modal.ValidateInputs())
                {
                    return;
                }
                // The URL and flag are stored only after validation passes, and the dialog is
                // dismissed before the fetch begins.
                this.url = urlBox.DisplayValue();
                this.isDev = checkbox.Checked;
                modal.Dismiss();
                DownloadDataFromServer();
            }), StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog();
        }

        void DownloadDataFromServer()
        {
            // The status item is added before the request, so its key exists for whichever later
            // path removes it.
            this.loadingKey = StatusPanel.GetInstance().AddItem(StringTable.GetConnectingText(), Resources.server_connecting, ItemAlignment.Center, null);

            ServerApi api = new ServerApi();
            api.SendPlainRequest(url, new Action<ApiResponse>(OnServerResponse), StringTable.GetString11());
        }

        void DownloadDataFromServer(List<Dictionary<string, string>> data)
        {
            // Each map becomes a TestTable through SetProperty; an empty list removes the status
            // item, shows the no-data message and stops.
            List<TestTable> tables = new List<TestTable>();
            foreach (var item in data)
            {
                TestTable table = new TestTable();
                table.SetProperty(item);
                tables.Add(table);
            }
            this.count = tables.Count;
            if (this.count == 0)
            {
                DismissProgress();
                ControlFactory.ShowMessageDialog(StringTable.GetNoDataText(), Title, StringTable.GetString11(), null, null);
                return;
            }
            // The second format argument depends on the count: 1 takes one string, 2 or more the
            // other.
            string s = this.count > 1 ? StringTable.GetString26() : StringTable.GetString11();
            ModalForm modal = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
            modal.Title = Title;
            modal.AnimateOnClose = false;
            modal.AddLabel(string.Format(StringTable.GetRowsFoundFormat(), count, s), false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11(), null);
            // Cancel closes the dialog and removes the status item without importing anything.
            modal.AppendButton(StringTable.GetString138(), null, new EventHandler((object sender, EventArgs e) =>
            {
                modal.Dismiss();
                DismissProgress();
            }), StringTable.GetString11(), StringTable.GetString11());
            modal.PrependButton(StringTable.GetStartText(), null, new EventHandler((object sender, EventArgs e) =>
            {
                modal.Dismiss();
                FlowItem progress = StatusPanel.GetInstance().GetItem(loadingKey);
                if (progress != null)
                {
                    progress.Text = string.Format(StringTable.GetProgressFormat(), this.count);
                    progress.Draw();
                }
                BackgroundRunner.RunInBackground<OperationResult>(new Func<OperationResult>(delegate () {
                    List<TestTable> added = new List<TestTable>();
                    for (var i = 0; i < this.count; i++)
                    {
                        TestTable p = tables[i];
                        // Rows are numbered from 1 for validation, so tables[0] is passed as 1.
                        OperationResult r = service.ValidateTestEntry(p, i + 1, true);

                        // With stop-on-error set, the first failure is returned at once and
                        // nothing is imported; otherwise failures are skipped. For 5 rows where
                        // row 2 fails, the first case reports row 2's result and the second
                        // imports the other 4.
                        if (!r.IsSuccess())
                        {
                            if (isDev)
                                return r;
                        }
                        else
                        {
                            added.Add(p);
                        }
                    }
                    // If every row failed, a failure result is returned without calling
                    // ImportTests.
                    if (added.Count == 0)
                    {
                        return new OperationResult(false, StringTable.GetNothingAddedText(), null);
                    }
                    return TestTableRepository.ImportTests(added, true);
                })
                , new Action<OperationResult>(delegate (OperationResult r) {
                    // Runs after the background work: removes the status item, shows the result
                    // message and calls success only when the result succeeded.
                    DismissProgress();
                    ControlFactory.ShowMessageDialog(r.GetMessage(), Title, StringTable.GetString11(), null, null);
                    if (r.IsSuccess())
                        success?.Invoke();
                }));
            }), StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog();
        }

        void OnServerResponse(ApiResponse response)
        {
            if (!response.IsSuccess())
            {
                DismissProgress();
                ControlFactory.ShowMessageDialog(response.GetMessageText(), Title, StringTable.GetString11(), null, null);
                return;
            }
            // The try also covers the overload, so an exception there shows the same no-data
            // message; a JSON null body gives a null list whose foreach throws and lands in the
            // catch as well.
            try
            {
                List<Dictionary<string, string>> data = JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(response.Message());
                DownloadDataFromServer(data);
            }
            catch
            {
                DismissProgress();
                ControlFactory.ShowMessageDialog(StringTable.GetNoDataText(), Title, StringTable.GetString11(), null, null);
            }
        }
    }
}
