/*
 * Shows the SMS template page: a template drop-down with add, edit and delete buttons, a panel
 * with the selected template's sender and text, and a preview panel with the placeholder-filled
 * text and its segment count. Template data comes from the static SmsManager.SmsByName cache,
 * which is reloaded asynchronously when it is empty. Every change goes through a ModalForm whose
 * Save or Delete callback calls SmsManager, refills the drop-down and reports the result. A report
 * dialog lists the available placeholders as HTML, and a bulk-send dialog validates recipient
 * lines and posts one entry per recipient through ServerApi.
 */
using Ionic.WinForms;
using Alerts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Management;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Drawing;
using RestSharp;
using Lib;
using Newtonsoft.Json;
using TestCentre;
using App.Services;
using Charting;
using NiceViews;
using Support;
using Svg.Elements;

namespace App.Views
{
    /// <summary>
    /// Page item whose controls are created lazily on first activation and kept in itemControl
    /// afterwards.
    /// </summary>
    class SmsForm : PageItemBase
    {
        public const string SmsTag = "Sms";
        /// <summary>
        /// Its Text is the template name; every action that reads it first checks that the name is
        /// a key of SmsManager.SmsByName.
        /// </summary>
        ComboBox templateCombo;
        RoundButton addButton, reportButton, bulkSendButton, editButton, deleteButton;
        Panel messagePanel;
        TwoToneBar senderBar;
        Label messageLabel;
        Panel previewPanel;
        TwoToneBar segmentBar;
        Label previewLabel;
        public SmsForm(string name, Image image) : base(name, image) { }

        /// <summary>
        /// Builds the controls once; OnActivated calls it only while itemControl is null, so the
        /// event handlers are attached a single time.
        /// </summary>
        void BuildLayout()
        {
            // The 100 by 50 size is only an initial value; the Resize handler below sizes the two
            // content panels from whatever size the host gives.
            itemControl = new Panel { Width = 100, Height = 50, AutoScroll = true };

            int gap = 16;

            FlowLayoutPanel topRow = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.LeftToRight, Left = 32, Top = gap };
            itemControl.Controls.Add(topRow);

            int buttonHeight = 32;
            // Leaves gap / 2 = 8 pixels to the right of each button in the row.
            Padding buttonMargin = new Padding(0, 0, gap / 2, 0);

            addButton = Charting.ControlFactory.CreateRoundButton(StringTable.GetAddText(), 100, buttonHeight, 0, 0, ThemeColors.AddColor, TestCentre.Properties.Resources.add);
            addButton.Margin = buttonMargin;
            topRow.Controls.Add(addButton);

            reportButton = Charting.ControlFactory.CreateRoundButton(StringTable.GetReportText(), 120, buttonHeight, 0, 0, ThemeColors.ReplyColor, TestCentre.Properties.Resources.reserve);
            reportButton.Margin = buttonMargin;
            reportButton.Click += (sender, args) => { ShowPlaceholderReport(); };
            topRow.Controls.Add(reportButton);

            bulkSendButton = Charting.ControlFactory.CreateRoundButton(StringTable.GetBulkSendText(), 160, buttonHeight, 0, 0, ThemeColors.SendColor, TestCentre.Properties.Resources.send);
            bulkSendButton.Margin = buttonMargin;
            bulkSendButton.Click += (sender, args) => { ShowBulkSendDialog(); };
            topRow.Controls.Add(bulkSendButton);

            FlowLayoutPanel filterRow = new FlowLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, FlowDirection = FlowDirection.LeftToRight, Left = 32, Top = topRow.Bottom + gap };

            DropDownField templateField = Alerts.ControlFactory.CreateDropDownField(StringTable.GetTemplateLabel(), 350, 60, 4);
            templateField.UseThickLine(false);
            templateCombo = templateField.AsComboBox();

            editButton = Charting.ControlFactory.CreateRoundButton(StringTable.GetString117(), 100, buttonHeight, 0, 0, ThemeColors.SendColor, TestCentre.Properties.Resources.edit);
            deleteButton = Charting.ControlFactory.CreateRoundButton(StringTable.GetDeleteText(), 100, buttonHeight, 0, 0, ThemeColors.DeleteColor, TestCentre.Properties.Resources.delete);

            // Moves the edit and delete buttons 10 pixels right of the preceding control and 20
            // pixels down within the filter row.
            Padding filterMargin = new Padding(10, 20, 0, 0);
            editButton.Margin = filterMargin;
            deleteButton.Margin = filterMargin;

            filterRow.Controls.Add(templateField);
            filterRow.Controls.Add(editButton);
            filterRow.Controls.Add(deleteButton);

            itemControl.Controls.Add(filterRow);

            // Gets no size here; its width and height, and the preview panel's Left, are set only
            // in the Resize handler.
            messagePanel = new Panel { BackColor = ThemeColors.PanelBackground };
            senderBar = Charting.ControlFactory.CreateHeaderBar(StringTable.GetSenderLabel(), 250, 40, 30);
            senderBar.Left = gap;
            senderBar.Top = gap;
            messagePanel.Controls.Add(senderBar);
            Label messageCaption = Charting.ControlFactory.CreateCaptionLabel(StringTable.GetMessageLabel(), senderBar.Bottom + gap, gap);
            messagePanel.Controls.Add(messageCaption);
            messageLabel = Charting.ControlFactory.CreateCaptionLabel(StringTable.GetString11(), messageCaption.Bottom, gap);
            messageLabel.TextAlign = ContentAlignment.TopLeft;
            messagePanel.Controls.Add(messageLabel);
            messagePanel.Top = filterRow.Bottom + gap;
            messagePanel.Left = gap;
            itemControl.Controls.Add(messagePanel);

            previewPanel = new Panel { BackColor = ThemeColors.PanelBackground };
            Label previewCaption = Charting.ControlFactory.CreateCaptionLabel(StringTable.GetPreviewLabel(), 0, gap, 0, 0, AppFonts.BaseBoldFont);
            previewPanel.Controls.Add(previewCaption);
            segmentBar = Charting.ControlFactory.CreateHeaderBar(StringTable.GetSegmentsLabel(), 200, 40, 60);
            segmentBar.Left = gap;
            segmentBar.Top = previewCaption.Bottom + gap;
            previewPanel.Controls.Add(segmentBar);
            previewLabel = Charting.ControlFactory.CreateCaptionLabel(StringTable.GetString11(), segmentBar.Bottom + gap, gap);
            previewLabel.TextAlign = ContentAlignment.TopLeft;
            previewPanel.Controls.Add(previewLabel);
            // Shares messagePanel's Top so both panels start on the same line.
            previewPanel.Top = messagePanel.Top;
            itemControl.Controls.Add(previewPanel);

            // Splits the width into two equal panels with gap-wide margins. For a width of 1000
            // with Left 16 and gap 16, halfWidth is (1000 - 32 - 16) / 2 = 476, so messagePanel
            // spans 16 to 492 and previewPanel starts at 508 and ends at 984.
            itemControl.Resize += (sender, args) =>
            {
                messagePanel.Width = 10;
                previewPanel.Width = 10;
                // Both panels reach down to gap pixels above the bottom of itemControl.
                messagePanel.Height = itemControl.Height - messagePanel.Top - gap;
                previewPanel.Height = messagePanel.Height;
                int halfWidth = (itemControl.Width - messagePanel.Left * 2 - gap) / 2;
                messagePanel.Width = halfWidth;
                previewPanel.Width = halfWidth;
                previewPanel.Left = messagePanel.Right + gap;
                messageLabel.Width = halfWidth - 2 * gap;
                messageLabel.Height = messagePanel.Height - messageLabel.Top;
                previewLabel.Width = messageLabel.Width;
                previewLabel.Height = previewPanel.Height - previewLabel.Top;
            };

            // Passes StringTable.GetString11() for all three fields; ShowEditDialog opens in new
            // mode only if that name is null or empty.
            addButton.Click += (sender, args) => { ShowEditDialog(StringTable.GetString11(), StringTable.GetString11(), StringTable.GetString11()); };

            editButton.Click += (sender, args) =>
            {
                string name = templateCombo.Text;
                // A name typed into the combo that is not a cached template does nothing.
                if (string.IsNullOrEmpty(name) || !SmsManager.SmsByName.ContainsKey(name))
                {
                    return;
                }

                SmsTable sms = SmsManager.SmsByName[name];
                ShowEditDialog(sms.Name, sms.Sender, sms.Message);
            };

            // FillTemplateList sets SelectedIndex to 0 after clearing, which raises this event and
            // fills both panels for the first template.
            templateCombo.SelectedIndexChanged += (sender, args) => { ShowSelectedTemplate(); };

            deleteButton.Click += (sender, args) => { ConfirmDelete(); };
        }

        /// <summary>
        /// BuildLayout runs only on the first activation; every activation then refreshes the
        /// template list.
        /// </summary>
        public override void OnActivated()
        {
            if (itemControl == null)
            {
                BuildLayout();
            }
            RefreshMessages();
        }

        public void RefreshMessages()
        {
            // With an empty cache the list is filled later, from OnCacheRefreshed, once the
            // asynchronous reload finishes.
            if (SmsManager.SmsByName.Count == 0)
            {
                ReloadCache();
                return;
            }
            // The list is filled only while the combo is empty, so reactivating the page keeps the
            // current selection.
            if (templateCombo.Items.Count == 0)
            {
                FillTemplateList();
            }
        }

        void ReloadCache()
        {
            SmsManager.RefreshCache(OnCacheRefreshed);
        }

        void FillTemplateList()
        {
            // Clearing first means the items always mirror the current keys of SmsByName, in that
            // dictionary's enumeration order.
            templateCombo.Items.Clear();
            templateCombo.Items.AddRange(SmsManager.SmsByName.Keys.ToArray());
            if (templateCombo.Items.Count > 0)
            {
                templateCombo.SelectedIndex = 0;
            }
        }

        void ShowEditDialog(string name = "", string sender = "", string message = "")
        {
            // An empty name means a new template; when editing, the name field is disabled so the
            // name cannot change.
            bool isNew = string.IsNullOrEmpty(name);

            ModalForm dialog = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);
            dialog.AddTextField(StringTable.GetTemplateNameLabel(), 1f, name, false, StringTable.GetNameKey(), FieldValidator.CreateName(StringTable.GetString336(), false)).Enabled = isNew;

            dialog.AddTextField(StringTable.GetSenderLabel(), 1f, sender, false, StringTable.GetSenderKey(), FieldValidator.CreateRangedText(StringTable.GetSenderLabel(), 3, 14));

            FieldValidator messageValidator = new FieldValidator(StringTable.GetMessageLabel(), false, true);
            messageValidator.AddRule(new LengthValidator(5, 1000, StringTable.GetString11()));
            // The keys passed here (GetNameKey, GetSenderKey, GetString50) must match the keys the
            // Save handler reads from CollectValues.
            TextInputPanel messageInput = dialog.AddTextField(StringTable.GetMessageLabel(), 1f, message, false, StringTable.GetString50(), messageValidator);
            messageInput.Height = 250;
            messageInput.InnerTextBox().Multiline = true;
            messageInput.InnerTextBox().Height = 120;
            messageInput.InnerTextBox().ScrollBars = ScrollBars.Vertical;
            messageInput.InnerTextBox().TextAlign = HorizontalAlignment.Left;

            dialog.AddCancelButton(StringTable.GetString138());

            string title = isNew ? StringTable.GetNewTemplateTitle() : StringTable.GetEditTemplateTitle();

            dialog.Title = title;
            dialog.AnimateOnClose = false;

            dialog.PrependButton(StringTable.GetSaveText(), null, (button, args) =>
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }

                Dictionary<string, string> values = dialog.CollectValues();

                // Disabled while the request is pending so Save cannot be pressed again;
                // re-enabled only on failure so the user can correct and retry.
                dialog.Enabled = false;

                if (isNew)
                {
                    SmsManager.AddSms(values[StringTable.GetNameKey()], values[StringTable.GetSenderKey()], values[StringTable.GetString50()], (result) =>
                    {
                        if (result.IsSuccess())
                        {
                            dialog.Dismiss();
                            // Refilling reselects the first template, not the one just added.
                            FillTemplateList();
                        }
                        else
                        {
                            dialog.Enabled = true;
                        }

                        // Shown for both success and failure with the message from the result.
                        Notifier.ShowNotification(title, result.GetMessage(), null);
                    });
                }
                else
                {
                    // Editing sends a new SmsTable filled by SetProperty from the collected values
                    // rather than changing the cached object.
                    SmsTable sms = new SmsTable();
                    sms.SetProperty(values);
                    SmsManager.UpdateSms(sms, (result) =>
                    {
                        if (result.IsSuccess())
                        {
                            dialog.Dismiss();
                            // The name cannot change while editing, so only the panels for the
                            // current selection are refreshed, not the list.
                            ShowSelectedTemplate();
                        }
                        else
                        {
                            dialog.Enabled = true;
                        }

                        Notifier.ShowNotification(title, result.GetMessage(), null);
                    });
                }

            }, StringTable.GetString11() , StringTable.GetString11());

            // Uses the form hosting itemControl as owner.
            dialog.ShowDialog(itemControl.FindForm());
        }

        void ConfirmDelete()
        {
            // The name is captured before the dialog opens, so the deletion targets the template
            // shown when Delete was pressed.
            string name = templateCombo.Text;

            if (string.IsNullOrEmpty(name) || !SmsManager.SmsByName.ContainsKey(name))
            {
                return;
            }

            ModalForm dialog = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            dialog.AddLabel(StringTable.GetDeletePromptStart() + name + StringTable.GetDeletePromptEnd(), false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11());

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            string title = StringTable.GetDeleteTemplateTitle();
            dialog.Title = title;

            dialog.PrependButton(StringTable.GetDeleteText(), null, (button, args) => {
                // The dialog closes before the request is sent, so a failure is reported only
                // through the notification.
                dialog.Dismiss();

                SmsManager.DeleteSms(name, (result) =>
                {
                    if (result.IsSuccess())
                    {
                        // If no templates remain, FillTemplateList leaves SelectedIndex unset and
                        // the panels keep the deleted template's text.
                        FillTemplateList();
                    }

                    Notifier.ShowNotification(title, result.GetMessage(), null);
                });
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog(itemControl.FindForm());
        }

        void ShowSelectedTemplate()
        {
            string name = templateCombo.Text;

            if (string.IsNullOrEmpty(name) || !SmsManager.SmsByName.ContainsKey(name))
            {
                return;
            }

            SmsTable sms = SmsManager.SmsByName[name];
            messageLabel.Text = sms.Message;
            senderBar.RightText = sms.Sender;
            // The preview fills the template's placeholders with the values the filler resolves,
            // and the segment count is computed on that filled text, not on the raw template.
            TemplateFiller filler = ServiceLocator.GetSmsPlaceholders();
            string filled = filler.FillTemplate(sms.Message, filler.ResolvedValues());
            previewLabel.Text = filled;
            segmentBar.RightText = filler.CountSmsSegments(filled).ToString();
        }

        void ShowPlaceholderReport()
        {
            string style = StringTable.GetReportStyle();
            string separator = StringTable.GetReportCellSeparator();

            TemplateFiller filler = ServiceLocator.GetSmsPlaceholders();

            // The header row and every data row are joined with the same separator string from
            // StringTable.
            string html = StringTable.GetReportHeaderStart() + separator + StringTable.GetPlaceholderHeader() + separator + StringTable.GetDescriptionHeader() + separator + StringTable.GetExampleHeader() + separator + StringTable.GetReportHeaderEnd();

            Dictionary<string, Dictionary<string, string>> templates = filler.Templates();

            int index = 0;

            // Each entry must contain both the description key and the example key; a missing one
            // makes the dictionary indexer throw KeyNotFoundException.
            foreach (string key in templates.Keys)
            {
                // Incremented before use, so rows are numbered from 1.
                index++;
                Dictionary<string, string> info = templates[key];
                string description = info[StringTable.GetDescriptionKey()];
                string example = info[StringTable.GetExampleKey()];

                html += string.Format(StringTable.GetReportRowFormat(), separator, index, separator, key, separator, description, separator, example);
            }

            // The style and the GetString192 string are placed ahead of the accumulated header and
            // rows inside the document wrapper.
            html = StringTable.GetReportDocumentStart() + style + StringTable.GetString192() + html + StringTable.GetReportDocumentEnd();

            WebBrowser browser = Charting.ControlFactory.CreateBrowser(0, 0, 100, 50);
            browser.DocumentText = html;
            browser.IsWebBrowserContextMenuEnabled = true;
            browser.WebBrowserShortcutsEnabled = true;
            browser.ScrollBarsEnabled = true;

            ModalForm dialog = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.LARGE, NiceViews.ModalSize.LARGE);
            dialog.AddControlSized(browser, 1f, 1f, false, StringTable.GetString11());
            dialog.Title = StringTable.GetReportTitle();
            dialog.AddCancelButton(StringTable.GetString217());

            // Shown without an owner form, unlike the edit and delete dialogs.
            dialog.ShowDialog();
        }

        void ShowBulkSendDialog()
        {
            string title = StringTable.GetBulkSendText();

            ModalForm dialog = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);

            dialog.AddLabel(StringTable.GetMessageLabel(), false, ContentAlignment.TopLeft, 0f, 0.5f, false, StringTable.GetString11());

            Label counterLabel = dialog.AddLabel(StringTable.GetCounterText(), false, ContentAlignment.TopLeft, 0f, 0.5f, false, StringTable.GetString11());

            TextBox bodyInput = new TextBox { Multiline = true, MaxLength = 2000, Font = AppFonts.BaseFont, Height = 110 };
            // The counter is recomputed on every keystroke from the trimmed text; the GetString26
            // suffix is appended only when the count is above 1.
            bodyInput.TextChanged += (textSender, args) =>
            {
                TemplateFiller filler = ServiceLocator.GetSmsPlaceholders();
                string body = bodyInput.Text.Trim();
                int segments = filler.CountSmsSegments(body);
                string suffix = segments > 1 ? StringTable.GetString26() : StringTable.GetString11();
                counterLabel.Text = string.Format(StringTable.GetCounterFormat(), segments, suffix);
            };

            dialog.AddControl(bodyInput, 1f, false, StringTable.GetString11());

            dialog.AddLabel(StringTable.GetRecipientsLabel(), false, ContentAlignment.TopLeft, 0f, 1f, false, StringTable.GetString11());

            RichTextBoxEx recipientsInput = new RichTextBoxEx { Multiline = true, MaxLength = 20000, Font = AppFonts.BaseFont, Height = 160, ShowLineNumbers = true };

            FieldValidator recipientValidator = FieldValidator.CreatePhoneNumber(StringTable.GetPhoneLabel(), true);

            dialog.AddControl(recipientsInput, 1f, false, StringTable.GetString11());

            dialog.AddCancelButton(StringTable.GetString138());
            dialog.AnimateOnClose = false;
            string sendText = StringTable.GetSendText();

            dialog.PrependButton(sendText, null, (button, args) =>
            {
                string[] lines = recipientsInput.Lines;
                int count = lines.Length;
                // Lines is empty only when the box has no text at all; blank lines still go to the
                // validator.
                if (count == 0)
                {
                    Charting.ControlFactory.ShowMessageDialog(StringTable.GetNoRecipientsMessage(), title, StringTable.GetString11());
                    return;
                }
                string message = bodyInput.Text.Trim();
                List<Dictionary<string, string>> messages = new List<Dictionary<string, string>>();
                for (int i = 0; i < count; i++)
                {
                    // Each line has every occurrence of the GetString27 string removed before it
                    // is validated and sent.
                    string number = lines[i].Replace(StringTable.GetString27(), StringTable.GetString11());
                    if (!recipientValidator.Validate(number))
                    {
                        // The reported position is 1-based to match the line numbers shown in the
                        // box; an invalid third line is reported as 3. Any invalid line aborts the
                        // whole send before anything is posted.
                        Charting.ControlFactory.ShowMessageDialog(string.Format(StringTable.GetInvalidRecipientFormat(), i + 1) , title, StringTable.GetString11());
                        return;
                    }
                    Dictionary<string, string> item = new Dictionary<string, string>();
                    item[StringTable.GetRecipientKey()] = number;
                    item[StringTable.GetString50()] = message;
                    // Every entry gets the same message text and the same sender value.
                    item[StringTable.GetSenderKey()] = StringTable.GetString11();
                    messages.Add(item);
                }
                dialog.Dismiss();
                ServerApi api = new ServerApi();
                // The status item is removed in the response callback whether or not the post
                // succeeds.
                string statusKey = StatusPanel.GetInstance().AddItem(StringTable.GetSendingStatusText(), TestCentre.Properties.Resources.sms, ItemAlignment.Center);
                api.PostListWithKeyDirect (messages, StringTable.GetString11(), (response) => {
                    StatusPanel.GetInstance().RemoveItem(statusKey);
                    if (response.IsSuccess())
                    {
                        Notifier.ShowNotification(title, response.GetMessageText(), null);
                        return;
                    }
                    // A failure is shown as a message dialog, while success only raises a
                    // notification.
                    Charting.ControlFactory.ShowMessageDialog(response.GetMessageText() , title, StringTable.GetString11());
                    });
            }, StringTable.GetString11(), StringTable.GetString11());

            dialog.ShowDialog();
        }

        public override string GetName()
        {
            return StringTable.GetSmsPageName();
        }

        /// <summary>
        /// Refills the list whatever the result; if the reload left the cache empty, the combo
        /// stays empty and the next activation reloads again.
        /// </summary>
        void OnCacheRefreshed(OperationResult result)
        {
            FillTemplateList();
        }
    }
}
