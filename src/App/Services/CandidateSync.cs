using System;
using System.Collections.Generic;
using Alerts;
using Lib;
using Newtonsoft.Json;
using NiceViews;
using Support;
using Svg.Elements;
using TestCentre;
using TestCentre.Properties;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    /// <summary>
    /// Fetches candidate records from a server address and imports them the way a spreadsheet
    /// import does: every record is validated first and the first invalid one stops the import.
    /// </summary>
    class CandidateSync
    {
        string url;
        Action success;
        string loadingKey;
        string Title = StringTable.GetString11();

        public CandidateSync(string url = "", Action success = null)
        {
            this.url = url;
            this.success = success;
            this.Title = StringTable.owo();
        }

        public void ShowConnectDialog()
        {
            ModalForm modal = ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.SMALL);
            TextInputPanel urlBox = modal.AddTextField(StringTable.GetUrlLabel(), 1f, url, false, StringTable.GetString11(), FieldValidator.CreateUrl(StringTable.GetUrlLabel(), false));
            modal.Title = Title;
            modal.AddCancelButton(StringTable.GetString138());
            modal.AnimateOnClose = false;
            modal.PrependButton(StringTable.GetContinueText(), null, (sender, e) =>
            {
                if (!modal.ValidateInputs())
                {
                    return;
                }
                this.url = urlBox.DisplayValue();
                modal.Dismiss();
                loadingKey = StatusPanel.GetInstance().AddItem(StringTable.GetConnectingText(), Resources.server_connecting, ItemAlignment.Center, null);
                new ServerApi().SendPlainRequest(url, OnServerResponse, StringTable.GetString11());
            }, StringTable.GetString11(), StringTable.GetString11());
            modal.ShowDialog();
        }

        void OnServerResponse(ApiResponse response)
        {
            List<CandidateTable> candidates = new List<CandidateTable>();
            if (response.IsSuccess())
            {
                try
                {
                    foreach (var item in JsonConvert.DeserializeObject<List<Dictionary<string, string>>>(response.Message()))
                    {
                        CandidateTable candidate = new CandidateTable();
                        candidate.SetProperty(item);
                        candidates.Add(candidate);
                    }
                }
                catch
                {
                    candidates.Clear();
                }
            }
            OperationResult checkedRows = response.IsSuccess() ? ServiceLocator.GetSyncService().ImportCandidates(candidates, null) : new OperationResult(false, response.GetMessageText(), null);
            if (!checkedRows.IsSuccess())
            {
                OnImported(checkedRows);
                return;
            }
            CandidateRepository.AddCandidatesAsync((List<CandidateTable>)checkedRows.GetPayload(), OnImported);
        }

        void OnImported(OperationResult result)
        {
            StatusPanel.GetInstance().RemoveItem(loadingKey);
            ControlFactory.ShowMessageDialog(result.GetMessage(), Title, StringTable.GetString11(), null, null);
            if (result.IsSuccess())
            {
                success?.Invoke();
            }
        }
    }
}
