/*
 * Opens one non-modal notifications window that lists messages through a PageNavigator backed by a
 * NotificationAdapter, with a button that clears all messages after a confirmation prompt. A
 * static flag blocks a second window until the first one closes. While the window is open, it
 * subscribes to NotifyService under the title string, so each change reloads the list.
 * LoadMessages hands the rows to the adapter first and only then marks unread rows as read and
 * saves them, so the adapter can record which rows were new before their flags change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NiceViews;
using Charting;
using Alerts;
using App.Views;
using Support;
using TestCentre;
using ControlFactory = Charting.ControlFactory;
using Properties = TestCentre.Properties;

namespace App.Services
{
    class NotificationDialogs
    {
        /**
         * STATE
         **/
        static bool FLAG_POPUP_DISPLAYED = false;

        /**
         * PUBLIC FUNCTIONS
         **/
        public static void ShowNotifications(Form handlerForm)
        {
            //guard
            if (FLAG_POPUP_DISPLAYED) return;
            FLAG_POPUP_DISPLAYED = true;

            //form
            ModalForm form = ControlFactory.CreateModal(ModalSize.LARGE, ModalSize.LARGE);

            //create view
            PageNavigator navigator = new PageNavigator();
            NotificationAdapter controller = new NotificationAdapter();
            navigator.Source = controller;

            //assign into popup
            form.AddControlSized(navigator, 1f, 1f, true, cst_.Empty);

            //clear message button
            RoundButton clearMessageButton = ControlFactory.CreateRoundButton(msg_.PopupClear, 140, 40, 0, 0, ThemeColors.DeleteColor, Properties.Resources.delete);
            clearMessageButton.Click += delegate { ClearMessageCenter(); };
            form.AddAlignedButton(clearMessageButton, Lib.ItemAlignment.Left);

            //button
            form.AddCancelButton(msg_.PopupCloseButton);
            form.Title = StringTable.GetNotificationsTitle();

            //done
            form.FormClosed += delegate
            {
                // Uses the same title key as the Subscribe call below, so the two pair up.
                NotifyService.Unsubscribe(StringTable.GetNotificationsTitle());
                FLAG_POPUP_DISPLAYED = false;
            };

            //reload list whenever notifications change
            NotifyService.Subscribe(StringTable.GetNotificationsTitle(), (delegate { LoadMessages(controller); }));

            //show
            RefreshMessages(controller);
            // Show with an owner, unlike ShowDialog, does not block; the flag stays set until the
            // form closes.
            form.Show(handlerForm);
        }

        /**
         * SUPPORTIVE
         **/
        private static void ClearMessageCenter()
        {
            //confirm
            ModalForm modalConfirm = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            modalConfirm.AddLabel(StringTable.GetClearConfirmMessage(), false, System.Drawing.ContentAlignment.MiddleCenter, 1f, 1f, false, cst_.Empty, Color.Black);
            modalConfirm.Title = StringTable.GetClearConfirmTitle();
            modalConfirm.AddCancelButton(StringTable.GetString138());
            // OK clears every notification with no completion callback and closes the prompt;
            // Cancel leaves the notifications untouched.
            modalConfirm.PrependButton(msg_.OKButton, null, new EventHandler(delegate
            {
                //delete all
                NotifyService.ClearNotifications(null);
                modalConfirm.Dismiss();
            }), cst_.Empty, cst_.Empty);
            modalConfirm.ShowDialog();
        }

        private static void RefreshMessages(NotificationAdapter controller)
        {
            //initial load
            LoadMessages(controller);

            //sync with server
            ServerApi api = new ServerApi();
            // The response is ignored here; the list is filled by the LoadMessages call above.
            api.PostEmpty(delegate (ApiResponse response) { });
        }

        private static void LoadMessages(NotificationAdapter controller)
        {
            //select
            NotifyService.LoadNotifications((delegate (List<NotifyTable> list_)
            {
                //bind
                controller.SetNotifications(list_);

                //set as read
                List<NotifyTable> forUpdated = new List<NotifyTable>();
                // The rows were bound to the adapter just above while still unread, so its unread
                // snapshot is taken before these flags change. Only rows that actually change are
                // collected, and nothing is saved when none do.
                foreach (var message in list_)
                {
                    //update read flag
                    if (!message.IsRead())
                    {
                        message.Read = 1;
                        forUpdated.Add(message);
                    }
                }

                //update
                if (forUpdated.Count > 0)
                {
                    NotifyService.SaveNotifications(forUpdated, null);
                }
            }));
        }
    }
}
