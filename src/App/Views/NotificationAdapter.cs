/*
 * Supplies the rows of the notifications list as a PageSource: ItemCount and GetItem build one
 * panel per NotifyTable, and SetNotifications swaps in a new list and refreshes. Each panel shows
 * a category icon, title, body, time, an unread marker and one button per action. Clicking a
 * button dispatches on the action type to navigation, an external launch, a restart, a copy dialog
 * or an info request. Info requests may first collect input in a generated form, then send the
 * JSON of its values and show the reply in a text or HTML popup.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Alerts;
using Charting;
using App.Services;
using Support;
using Svg.Elements;
using TestCentre;
using ControlFactory = Charting.ControlFactory;
using Properties = TestCentre.Properties;

namespace App.Views
{
    class NotificationAdapter : PageSource
    {
        #region CONSTANT
        /// <summary>
        /// Initial row height only; the Resize handler replaces it with the height the laid-out
        /// children need.
        /// </summary>
        const int _ContainerHeight = 70;
        const int _PictureSize = 40;
        /// <summary>
        /// Used as the general gap between elements, not only around the picture.
        /// </summary>
        const int _PictureMargin = 6;

        const int _LabelTitleHeight = 26;

        const int _LabelTimeWidth = 100;

        const int _NewIndicatorSize = 14;

        /// <summary>
        /// Action buttons have a fixed size and sit in one row, each offset by its width plus the
        /// margin.
        /// </summary>
        const int _ActionButtonWidth = 160;
        const int _ActionButtonHeight = 32;
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Holds the list reference passed to SetNotifications, not a copy; GetItem and
        /// ActionButtonClicked both index into it by position.
        /// </summary>
        List<NotifyTable> Messages = new List<NotifyTable>();
        /// <summary>
        /// Ids that get the unread marker. ProcessMessages fills it once, so it keeps its entries
        /// even after the rows are marked read.
        /// </summary>
        List<int> UnreadID = new List<int>();
        #endregion

        #region GENERATOR
        public override int ItemCount()
        {
            // Must match Messages so that every position passed to GetItem is valid.
            return Messages.Count;
        }

        /// <summary>
        /// Builds a fresh panel for the row at position on each call. Children are first placed at
        /// fixed coordinates, and the Resize handler then moves them to their final places.
        /// </summary>
        public override Control GetItem(int position)
        {
            //message
            var msg = Messages[position];

            //datas
            Panel container = new Panel()
            {
                Width = 200,
                Height = _ContainerHeight,
                Margin = new Padding(6, 3, 6, 3),
                BackColor = Color.Beige
            };

            //picture
            PictureBox picture = new PictureBox()
            {
                Width = _PictureSize,
                Height = _PictureSize,
                Left = 6,
                Top = 6,
                SizeMode = PictureBoxSizeMode.Zoom,
            };
            container.Controls.Add(picture);

            //title
            Label labelTitle = ControlFactory.CreateCaptionLabel(msg.Title, _PictureMargin, picture.Right + _PictureMargin, 0, 0, AppFonts.BaseBoldFont);
            labelTitle.Height = _LabelTitleHeight;
            labelTitle.Width = 150;
            labelTitle.ForeColor = ThemeColors.SecondaryBackground;
            labelTitle.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            container.Controls.Add(labelTitle);
           
            //body
            Label labelBody = ControlFactory.CreateCaptionLabel(msg.Body, labelTitle.Bottom + _PictureMargin, labelTitle.Left, 0, 0, AppFonts.BaseFont);
            labelBody.AutoSize = true;
            labelBody.MinimumSize = new Size(0, _LabelTitleHeight);
            labelBody.MaximumSize = new Size(200, 0);
            labelBody.ForeColor = Color.Black;
            labelBody.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            container.Controls.Add(labelBody);

            //time
            Label labelTime = ControlFactory.CreateCaptionLabel(msg.FormattedEntryDate(), picture.Top, labelTitle.Right, 0, 0, AppFonts.BaseFont);
            labelTime.AutoSize = false;
            labelTime.Width = _LabelTimeWidth;
            labelTime.Height = _LabelTitleHeight;
            labelTime.ForeColor = Color.Black;
            labelTime.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            container.Controls.Add(labelTime);

            //isNew
            Label labelIsNew = ControlFactory.CreateCaptionLabel(cst_.Empty, picture.Top + picture.Height + _PictureMargin, _PictureMargin, 0, 0, AppFonts.BaseFont);
            labelIsNew.AutoSize = false;
            labelIsNew.Width = _NewIndicatorSize;
            labelIsNew.Height = _NewIndicatorSize;
            // Sits under the picture at top 6 + 40 + 6 = 52, with left (46 - 14) / 2 = 16.
            labelIsNew.Left = (picture.Right - labelIsNew.Width) / 2;
            labelIsNew.BackColor = ThemeColors.AccentBase;
            // Visibility comes from the UnreadID snapshot, not from the row's read flag, which the
            // loader may already have set to read.
            labelIsNew.Visible = UnreadID.Contains(msg.Id);
            container.Controls.Add(labelIsNew);

            //actions
            List<NotifyItem> actions = msg.GetActions();
            List<NiceViews.RoundButton> actionButtons = new List<NiceViews.RoundButton>();
            // Buttons appear only when there are actions and the deadline has not passed;
            // otherwise actionButtons stays empty and the row ends after the body.
            if (actions.Count > 0 && !msg.HasPastDeadline())
            {
                //add all actions
                int i = 0;
                foreach (var action in actions)
                {
                    var buttonAction = ControlFactory.CreateRoundButton(action.ActionName(),
                        _ActionButtonWidth, _ActionButtonHeight,
                        labelTitle.Left + i*(_ActionButtonWidth + _PictureMargin),
                        labelBody.Bottom + _PictureMargin,
                        ThemeColors.PrimaryBackground, null);
                    buttonAction.ForeColor = Color.Black;
                    // i is declared outside the loop and shared by every closure, so this copy
                    // keeps each button's own index.
                    int tempi = i;
                    buttonAction.Click += delegate { ActionButtonClicked(buttonAction, position, tempi); };
                    container.Controls.Add(buttonAction);
                    actionButtons.Add(buttonAction);
                    i++;
                }
            }

            //icon omni message category
            ZenteVia.NotifyCategory categoryEnum = ZenteVia.NotifyCategory.OTHER;
            try
            {
                // Case-insensitive parse; a null or unknown category throws, the exception is
                // ignored, and the value stays OTHER, which gives the info icon.
                categoryEnum = (ZenteVia.NotifyCategory)Enum.Parse(typeof(ZenteVia.NotifyCategory), msg.Category, true);
            }
            catch { }

            Image categoryIcon = Properties.Resources.ic_info;
            // Each recognised category picks its own icon; the default branch repeats the initial
            // value.
            switch (categoryEnum)
            {
                case ZenteVia.NotifyCategory.YOUTUBE:
                    categoryIcon = Properties.Resources.ic_video;
                    break;
                case ZenteVia.NotifyCategory.PLAYSTORE:
                    categoryIcon = Properties.Resources.ic_google_play_gray;
                    break;
                case ZenteVia.NotifyCategory.LEADERBOARD:
                    categoryIcon = Properties.Resources.ic_leaderboard;
                    break;
                case ZenteVia.NotifyCategory.DOWNLOAD:
                    categoryIcon = Properties.Resources.ic_download;
                    break;
                case ZenteVia.NotifyCategory.UPDATE:
                    categoryIcon = Properties.Resources.update;
                    break;
                case ZenteVia.NotifyCategory.CAMPAIGN:
                    categoryIcon = Properties.Resources.ic_campaign;
                    break;
                case ZenteVia.NotifyCategory.CHATBOT:
                    categoryIcon = Properties.Resources.ic_chat;
                    break;
                case ZenteVia.NotifyCategory.GAME:
                    categoryIcon = Properties.Resources.games;
                    break;
                case ZenteVia.NotifyCategory.SHARE:
                    categoryIcon = Properties.Resources.share;
                    break;
                case ZenteVia.NotifyCategory.CONTENT:
                    categoryIcon = Properties.Resources.content;
                    break;
                case ZenteVia.NotifyCategory.TEST:
                    categoryIcon = Properties.Resources.test_result;
                    break;
                case ZenteVia.NotifyCategory.VIRTUAL_CLASS:
                    categoryIcon = Properties.Resources.lecture;
                    break;
                default:
                    categoryIcon = Properties.Resources.ic_info;
                    break;
            }

            //set
            picture.Image = CustomGraphics.Tint(categoryIcon, ThemeColors.SecondaryBackground);
         
            //event
            container.Resize += delegate
            {
                //guard
                if (container.Tag != null && container.Tag.ToString().Equals(cst_.Dot))
                {
                    // A Resize caused by this handler's own Height change arrives carrying the Dot
                    // marker; it is consumed and cleared here so the layout does not run again
                    // recursively.
                    container.Tag = null;
                    return;
                }

                //calculate width
                int clientWidth = container.ClientSize.Width;

                //re-position and resize title
                labelTitle.Width = clientWidth - _LabelTimeWidth - _PictureMargin - labelTitle.Left;

                //re-position body
                labelBody.MaximumSize = new Size(labelTitle.Width + _LabelTimeWidth, 0);

                //re-position time
                labelTime.Left = clientWidth - _LabelTimeWidth - _PictureMargin - _PictureMargin;

                //re-position action buttons
                int lastPosition = labelBody.Bottom + _PictureMargin;
                // With a client width of 500: title width 500 - 100 - 6 - 52 = 342, body maximum
                // 442, time left 500 - 100 - 12 = 388. All buttons then share one top under the
                // body.
                foreach (var action in actionButtons)
                {
                    action.Top = labelBody.Bottom + _PictureMargin;
                    // Ends as the last button's bottom plus the margin, or the body's bottom plus
                    // the margin when there are no buttons.
                    lastPosition = action.Bottom + _PictureMargin;
                }

                //resize container
                container.Tag = cst_.Dot;
                // Setting Height raises Resize again; the Dot tag set just before marks that event
                // for the guard above.
                container.Height = lastPosition;
                container.Tag = null;
            };

            //return final
            return container;
        }
        #endregion

        #region INTERACTIONS
        /// <summary>
        /// i is the row position and j the action index, both captured when the row was built; they
        /// are looked up in the current Messages list at click time.
        /// </summary>
        private void ActionButtonClicked(NiceViews.RoundButton buttonAction, int i, int j)
        {
            //link
            var action = Messages[i].GetActions()[j];

            //check type
            switch (action.ActionType())
            {
                case ZenteVia.NotifyActionType.INTENT:

                    //guard
                    if (MenuCommandRouter.Dispatch(action.Data()))
                        break;

                    //split
                    var splitIndent = action.Data().Split('/');
                    // Exactly one slash is required: "a/b" navigates with ("a", "b"), while "a" or
                    // "a/b/c" does nothing.
                    if (splitIndent.Length == 2)
                    {
                        //intent
                        Svg.Elements.PageNavigator.NavigateToPage(splitIndent[0], splitIndent[1], true);
                    }
                    break;

                case ZenteVia.NotifyActionType.TOOL:
                    // The router's result is ignored here.
                    MenuCommandRouter.Dispatch(action.Data());
                    break;

                case ZenteVia.NotifyActionType.REDIRECT_URL:
                    // Process.Start hands the data to the shell, which opens it with its default
                    // handler.
                    Process.Start(action.Data());
                    break;

                case ZenteVia.NotifyActionType.PLAYSTORE:

                    // Any exception from the update check or the launch is swallowed.
                    try
                    {
                        var actionValue = action.Data();
                        var url = cst_.Empty;

                        // Empty data means an update check using the form found through the server
                        // status panel; any other value is appended to the store link and opened.
                        if (string.IsNullOrEmpty(actionValue))
                        {
                            //update check
                            UpdateChecker updateChecker = new UpdateChecker(ServerStatusMonitor.GetInstance().GetPanel().GetOuterPanel().FindForm());
                            updateChecker.CheckForUpdates(false);
                        }
                        else
                        {
                            url = bat_.PlaystoreRedirectLink + actionValue;

                            //launch
                            if (!string.IsNullOrEmpty(url))
                            {
                                Process.Start(url);
                            }
                        }
                    }
                    catch
                    {

                    }
                    break;

                case ZenteVia.NotifyActionType.INAPP_URL:
                    Process.Start(action.Data());
                    break;

                case ZenteVia.NotifyActionType.INFO:
                    ProcessForInappInfo(action, buttonAction);
                    break;

                case ZenteVia.NotifyActionType.RESTART:
                    Application.Restart();
                    break;
                case ZenteVia.NotifyActionType.SHARE:
                    ShowPopupCopyAction(action);
                    break;
            }
        }

        /// <summary>
        /// Shows the action data and copies it to the clipboard only when OK is pressed.
        /// </summary>
        private void ShowPopupCopyAction(NotifyItem action)
        {
            
            ModalForm modalDialog = ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.SMALL);
            
            modalDialog.AddLabel(action.Data(), true, System.Drawing.ContentAlignment.TopLeft, 0f, 1f, false, cst_.Empty, null);
            modalDialog.Title = msg_copy.GetMsg();
            modalDialog.AddCancelButton(StringTable.GetString138());
            modalDialog.PrependButton(cst_.ActionTextOk, null, new EventHandler(delegate { Common.CopyToClipboard(action.Data()); modalDialog.Dismiss(); }), cst_.Empty, cst_.Empty);
            modalDialog.ShowDialog();
        }

        private void ProcessForInappInfo(NotifyItem action, NiceViews.RoundButton actionButton)
        {
            // Actions that already carry an info type are shown at once, with no request; all
            // others go through the form path and a request.
            if (action.HasInfoType())
            {
                RenderPopup(action.InfoType(), action.Info());
            }
            else
            {
                //try to get it
                ProcessForKosList(action, actionButton);
            }
        }

        /// <summary>
        /// Parses the action data into form items. With items, a modal collects user input before
        /// sending; without items, the request is sent at once.
        /// </summary>
        private void ProcessForKosList(NotifyItem action, NiceViews.RoundButton actionButton)
        {
            //form object
            FormItemList kono = new FormItemList(action.Data());

            //guard
            if (kono.HasItems())
            {
                //create form
                ModalForm modalLoading;
                modalLoading = ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.MEDIUM);

                //result handler
                foreach (var element in kono.Items())
                {
                    string dataType = element.Type();
                    // Field types are matched exactly; an item of any other type gets no control.
                    if (dataType == StringTable.GetLabelFieldType())
                    {
                        modalLoading.AddLabel(element.Value(), true, System.Drawing.ContentAlignment.TopLeft, 0f, 1f, true, element.Name(), null);
                    }
                    else if (dataType == cst_.Text)
                    {
                        modalLoading.AddTextField(element.Label(), 1f, element.Value(), true, element.Name(), null);
                    }
                    else if (dataType == StringTable.GetOptionFieldType())
                    {
                        modalLoading.AddComboField(element.Label(), element.Options(), 1f, element.Value(), true, element.Name(), null);
                    }
                    else if (dataType == StringTable.GetCheckboxFieldType())
                    {
                        // Convert.ToBoolean accepts only true or false in any case, treats null as
                        // false, and throws on any other text.
                        CheckBox checkbox = new CheckBox() { Font = AppFonts.BaseFont, Width = 100, Height = 30, Text = element.Label(), Checked = Convert.ToBoolean(element.Value()), ForeColor = Color.Black };
                        modalLoading.AddControl(checkbox, 1f, true, element.Name());
                    }
                }

                //form state
                modalLoading.Title = StringTable.GetFormTitle();
                modalLoading.AddCancelButton(StringTable.GetString138());

                //form buttons
                modalLoading.PrependButton(msg_.OKButton, null, new EventHandler(delegate
                {
                    //read form values
                    Dictionary<string, string> datas = modalLoading.CollectValues();

                    //assign
                    foreach (var element in kono.Items())
                    {
                        // Every named item must have a key in the collected values, or the
                        // dictionary indexer throws KeyNotFoundException.
                        if (element.HasName())
                        {
                            element.Value(datas[element.Name()]);
                        }
                    }

                    //construct info
                    ProcessInappInfo(action, kono, actionButton);

                    //close
                    modalLoading.Dismiss();
                }), cst_.Empty, cst_.Empty);

                //show
                modalLoading.ShowDialog();
            }
            else
            {
                ProcessInappInfo(action, kono, actionButton);
            }
        }

        /// <summary>
        /// Serialises the form values to JSON and sends them through the action. The clicked button
        /// stays disabled until the reply callback runs, which blocks repeated requests.
        /// </summary>
        private void ProcessInappInfo(NotifyItem action, FormItemList kono, NiceViews.RoundButton actionButton)
        {
            //payload
            string payload = JsonConvert.SerializeObject(kono.ToDictionary());

            //guard
            actionButton.Enabled = false;

            //try to call it
            action.SendRequest(payload, (delegate 
            {
                //unlock
                actionButton.Enabled = true;

                //check
                if (action.HasInfoType())
                {
                    RenderPopup(action.InfoType(), action.Info());
                    return;
                }

                // With no info type, a non-empty response is shown as plain text; an empty
                // response shows nothing.
                if(action.Response().Length > 0)
                {
                    RenderPopup(action.Response(), cst_.Text);
                }
            }));
        }

        private void RenderPopup(string message, string contentType)
        {
            ModalForm modalDialog = ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);

            // contentType must not be null, because Equals is called on it. Any value other than
            // Text, in any case, is rendered as HTML in a WebBrowser that fills the content
            // height.
            if(contentType.Equals(cst_.Text, StringComparison.OrdinalIgnoreCase))
            {
                modalDialog.AddLabel(message, true, System.Drawing.ContentAlignment.TopLeft, 0f, 1f, false, cst_.Empty, Color.Black);
            }
            else
            {
                WebBrowser web = new WebBrowser() { ScrollBarsEnabled = true, ScriptErrorsSuppressed = true, WebBrowserShortcutsEnabled = false, DocumentText = message, Height = modalDialog.GetContentBounds().Height };
                modalDialog.AddControl(web, 1f, true, cst_.Empty);
            }

            //add buttons
            modalDialog.AddCancelButton(msg_.PopupCloseButton);
            modalDialog.ShowDialog();
        }
        #endregion

        #region SUPPORTIVE
        /// <summary>
        /// Replaces the list by reference, records the unread ids, then calls the inherited
        /// NotifyChanged. ProcessMessages must see the rows before callers mark them read.
        /// </summary>
        public void SetNotifications(List<NotifyTable> messages) {

            //set messages
            this.Messages = messages;

            //run once
            ProcessMessages();

            //done
            NotifyChanged();
        }

        private void ProcessMessages()
        {
            // Fills the snapshot only when it is empty. If the first load has ids 3 and 5 unread,
            // a later load with a new unread id 8 leaves UnreadID as {3, 5}. If the first load had
            // none unread, the next load's unread rows are captured.
            if(UnreadID.Count == 0)
            {
                foreach (var row in Messages)
                {
                    if (!row.IsRead())
                    {
                        UnreadID.Add(row.Id);
                    }
                }
            }
        }
        #endregion
    }
}
