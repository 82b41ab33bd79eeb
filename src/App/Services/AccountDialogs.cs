/*
 * Drives the account dialogs as a chain of modal forms. Each Show method builds a form whose
 * action button validates the inputs, hides the form, shows a status-panel item while a ServerApi
 * post runs, then removes that item. On success the form is dismissed and the flow either opens
 * the next form or stores the returned account data in ServerSettings. Creating leads to the
 * details form, and email entry leads to the edit form. On failure ShowErrorDialog lets the user
 * reopen the still-hidden form. Every dialog an instance opens shares the owner form and optional
 * callback given to the constructor.
 */
using Lib;
using NiceViews;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TestCentre;
using TestCentre.Properties;

namespace App.Services
{
    internal class AccountDialogs
    {


        /// <summary>
        /// Owner passed to every ShowDialog call, including when a form is reopened after an error;
        /// the constructor default allows null.
        /// </summary>
        private Form ownerForm = null;
        /// <summary>
        /// Run after a successful details, link or edit post; because it is called with the
        /// null-conditional operator, a null callback is simply skipped.
        /// </summary>
        private Action callBackAction = null;
        public AccountDialogs(Form form = null, Action callBackAction = null)
        {
            ownerForm = form;
            this.callBackAction = callBackAction;
        }

        /// <summary>
        /// First step of account creation: on success the posted values and the server's message go
        /// to ShowAccountDetailsDialog, which adds one more field and posts again.
        /// </summary>
        public void ShowCreateAccountDialog()
        {
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            dialog.AddTextField(Support.StringTable.GetString336(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString659(), Alerts.FieldValidator.CreateName(Support.StringTable.GetString336(), false));
            dialog.AddTextField(Support.StringTable.GetString1405(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString1695(), Alerts.FieldValidator.CreateEmailAddress(Support.StringTable.GetString1405(), false));
            dialog.AddCheckField(Support.StringTable.GetString383(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString1432(), Alerts.FieldValidator.CreateBoundedText());
            dialog.AnimateOnClose = false;
            dialog.Title = Support.StringTable.GetString1696();
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.GetString1420(), null, (s, e) =>
            {
                // Invalid input leaves the form open and nothing is posted.
                if (!dialog.ValidateInputs()) return;
                // Hide, not Dismiss: the form instance stays alive so ShowErrorDialog can show it
                // again with the entered values still in place.
                dialog.Hide();
                // The returned key is the only handle for removing this status item, so the result
                // callback captures it.
                string loaderkey = Svg.Elements.StatusPanel.GetInstance().AddItem(Support.StringTable.GetString1696(), Resources.creating, ItemAlignment.Center);

                Dictionary<string, string> data = dialog.CollectValues();
                ServerApi manager = new ServerApi();
                manager.PostObject(data, result =>
                {
                    // Removed before the result is checked, so the status item disappears on both
                    // success and failure.
                    Svg.Elements.StatusPanel.GetInstance().RemoveItem(loaderkey);
                    if (result.IsSuccess())
                    {
                        dialog.Dismiss();
                        // The same dictionary that was posted is passed on;
                        // ShowAccountDetailsDialog writes one more entry into it before posting it
                        // again.
                        this.ShowAccountDetailsDialog(data, result.GetMessageText());
                    }
                    else
                    {
                        // The failed form is passed along so the error dialog's retry button can
                        // reopen it.
                        this.ShowErrorDialog(Support.StringTable.GetString1696(), result.GetMessageText(), dialog);
                    }
                });
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());

            dialog.ShowDialog(ownerForm);
        }

        /// <summary>
        /// a_SData is changed in place: the value from this form's text field is added to it before
        /// posting. A null or empty message falls back to a string-table default.
        /// </summary>
        public void ShowAccountDetailsDialog(Dictionary<string, string> a_SData, string a_SMsg = "")
        {
            if(string.IsNullOrEmpty(a_SMsg))
            {
                a_SMsg = Support.StringTable.GetString1697();
            }

            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(a_SMsg, true, ContentAlignment.MiddleLeft, 0, 1, true, Support.StringTable.GetString11());
            // Validator for the single text field; its LengthValidator rule takes 4 and 20 as
            // length bounds, so a three-character entry fails ValidateInputs and no post starts.
            Alerts.FieldValidator wgtTestOutput = new Alerts.FieldValidator(Support.StringTable.GetString1698());
            wgtTestOutput.AddRule(new Svg.Elements.LengthValidator(4, 20, Support.StringTable.GetString11()));
            dialog.AddTextField(Support.StringTable.GetString1698(), 1F, Support.StringTable.GetString11(), true, Support.StringTable.GetString1699(), wgtTestOutput);
            dialog.Title = Support.StringTable.GetString1700();
            dialog.AddCancelButton(Support.StringTable.GetString217());
            dialog.AnimateOnShow = false;
            dialog.AnimateOnClose = false;
            dialog.PrependButton(Support.StringTable.GetString1423(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs()) return;
                dialog.Hide();
                string loaderkey = Svg.Elements.StatusPanel.GetInstance().AddItem(Support.StringTable.GetString1700(), Resources.validate, ItemAlignment.Center);

                Dictionary<string, string> values = dialog.CollectValues();
                // The key read from CollectValues is the one given when the text field above was
                // added, so the two must change together or the lookup throws
                // KeyNotFoundException. Indexer assignment overwrites an existing entry instead of
                // failing on a duplicate.
                a_SData[Support.StringTable.GetString1699()] = values[Support.StringTable.GetString1699()];
                ServerApi manager = new ServerApi();
                manager.PostObject(a_SData, result =>
                {
                    Svg.Elements.StatusPanel.GetInstance().RemoveItem(loaderkey);
                    if (result.IsSuccess())
                    {
                        dialog.Dismiss();
                        Svg.Elements.Notifier.ShowNotification(Support.StringTable.GetString1700(), result.GetMessageText());

                        // The server result carries the account data under a string-table key;
                        // ServerSettings receives that dictionary as returned.
                        Dictionary<string, string> setupDict = result.GetValue<Dictionary<string, string>>(Support.StringTable.GetString1012());
                       TestCentre.ServerSettings serverSettings = new TestCentre.ServerSettings(true);
                       serverSettings.SetAccountData(setupDict);


                       // The callback runs inside the save callback, so the caller reacts only
                       // after saving finishes, whatever the saved flag reports.
                       serverSettings.SaveAsync(saved => { callBackAction?.Invoke(); });
                    }
                    else
                    {
                        this.ShowErrorDialog(Support.StringTable.GetString1700(), result.GetMessageText(), dialog);
                    }
                });
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.ShowDialog(ownerForm);
        }


        /// <summary>
        /// The link flow needs only one post: on success it stores account data the same way the
        /// details dialog does, with no second form.
        /// </summary>
        public void ShowLinkAccountDialog()
        {
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.MEDIUM);
            dialog.AddTextField(Support.StringTable.GetString1405(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString1695(), Alerts.FieldValidator.CreateEmailAddress(Support.StringTable.GetString1405(), false));
            dialog.AddCheckField(Support.StringTable.GetString383(), 1f, Support.StringTable.GetString11(), false, Support.StringTable.GetString1432(), Alerts.FieldValidator.CreateBoundedText());
            dialog.AnimateOnClose = false;
            dialog.Title = Support.StringTable.GetString1701();
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.GetString1423(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs()) return;
                dialog.Hide();
                string loaderkey = Svg.Elements.StatusPanel.GetInstance().AddItem(Support.StringTable.GetString1701(), Resources.link, ItemAlignment.Center);

                Dictionary<string, string> data = dialog.CollectValues();
                ServerApi manager = new ServerApi();
                // Uses PostObjectDirect rather than PostObject; the result is handled the same way
                // as in the other flows.
                manager.PostObjectDirect(data, result =>
                {
                    Svg.Elements.StatusPanel.GetInstance().RemoveItem(loaderkey);
                    if (result.IsSuccess())
                    {
                        dialog.Dismiss();
                        Svg.Elements.Notifier.ShowNotification(Support.StringTable.GetString2590(), result.GetMessageText());

                         Dictionary<string, string> setupDict = result.GetValue<Dictionary<string, string>>(Support.StringTable.GetString1012());
                       TestCentre.ServerSettings serverSettings = new TestCentre.ServerSettings(true);
                       serverSettings.SetAccountData(setupDict);

                       serverSettings.SaveAsync(saved => { callBackAction?.Invoke(); });




                    }
                    else
                    {
                        this.ShowErrorDialog(Support.StringTable.GetString1701(), result.GetMessageText(), dialog);
                    }
                });
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());

            dialog.ShowDialog(ownerForm);
        }


        /// <summary>
        /// a_Sval pre-fills the single email field; on success the collected values go to
        /// ShowEditAccountDialog so the edit post can reuse that entry.
        /// </summary>
        public void ShowEmailEntryDialog(string a_Sval = "")
        {
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.MEDIUM, ModalSize.SMALL);
            dialog.AddTextField(Support.StringTable.GetString1405(), 1f, a_Sval, false, Support.StringTable.GetString1695(), Alerts.FieldValidator.CreateEmailAddress(Support.StringTable.GetString1405(), false));
            dialog.AnimateOnClose = false;
            dialog.Title = Support.StringTable.GetString1702();
            dialog.AddCancelButton(Support.StringTable.GetString138());
            dialog.PrependButton(Support.StringTable.GetString1423(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs()) return;
                dialog.Hide();
                string loaderkey = Svg.Elements.StatusPanel.GetInstance().AddItem(Support.StringTable.GetString1702(), Resources.password_reset, ItemAlignment.Center);

                Dictionary<string, string> data = dialog.CollectValues();
                ServerApi manager = new ServerApi();
                manager.PostStringsLinked(data, result =>
                {
                    Svg.Elements.StatusPanel.GetInstance().RemoveItem(loaderkey);
                    if (result.IsSuccess())
                    {
                        dialog.Dismiss();
                        this.ShowEditAccountDialog(data, result.GetMessageText());
                    }
                    else
                    {
                        this.ShowErrorDialog(Support.StringTable.GetString1702(), result.GetMessageText(), dialog);
                    }
                });
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());

            dialog.ShowDialog(ownerForm);
        }

        /// <summary>
        /// Second step after ShowEmailEntryDialog. a_SData must hold the entry read when the button
        /// is pressed, or the indexer throws KeyNotFoundException at that point.
        /// </summary>
        public void ShowEditAccountDialog(Dictionary<string, string> a_SData, string a_SMsg = "")
        {
            if (string.IsNullOrEmpty(a_SMsg))
            {
                a_SMsg = Support.StringTable.GetString1697();
            }

            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(a_SMsg, true, ContentAlignment.MiddleLeft, 0, 1, true, Support.StringTable.GetString11());
            Alerts.FieldValidator wgtTestOutput = new Alerts.FieldValidator(Support.StringTable.GetString1698());
            wgtTestOutput.AddRule(new Svg.Elements.LengthValidator(4, 20, Support.StringTable.GetString11()));
            dialog.AddTextField(Support.StringTable.GetString1698(), 1F, Support.StringTable.GetString11(), true, Support.StringTable.GetString1699(), wgtTestOutput);
            dialog.AddCheckField(Support.StringTable.GetString383(), 1F, Support.StringTable.GetString11(), false, Support.StringTable.GetString1432(), Alerts.FieldValidator.CreateBoundedText());
            dialog.Title = Support.StringTable.GetString1703();
            dialog.AddCancelButton(Support.StringTable.GetString217());
            dialog.AnimateOnShow = false;
            dialog.AnimateOnClose = false;
            dialog.PrependButton(Support.StringTable.GetString1423(), null, (s, e) =>
            {
                if (!dialog.ValidateInputs()) return;
                dialog.Hide();
                string loaderkey = Svg.Elements.StatusPanel.GetInstance().AddItem(Support.StringTable.GetString1703(), Resources.validate, ItemAlignment.Center);

                Dictionary<string, string> values = dialog.CollectValues();
                // Copies the earlier dialog's value into this form's values, overwriting any entry
                // with that key, so the server receives it with the new text and check fields.
                values[Support.StringTable.GetString1695()] = a_SData[Support.StringTable.GetString1695()];
                ServerApi manager = new ServerApi();
                manager.PostStringsLinked(values, result =>
                {
                    Svg.Elements.StatusPanel.GetInstance().RemoveItem(loaderkey);
                    if (result.IsSuccess())
                    {
                        dialog.Dismiss();
                        Svg.Elements.Notifier.ShowNotification(Support.StringTable.GetString1703(), result.GetMessageText());
                        // Unlike the details and link flows, nothing is written to ServerSettings
                        // here; only the callback runs.
                        callBackAction?.Invoke();
                    }
                    else
                    {
                        this.ShowErrorDialog(Support.StringTable.GetString1703(), result.GetMessageText(), dialog);
                    }
                });
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.ShowDialog(ownerForm);
        }



        /// <summary>
        /// a_SMsg becomes the title and a_SAlertType the label text, so callers pass the flow's
        /// title first and the server's message second.
        /// </summary>
        private void ShowErrorDialog(string a_SMsg, string a_SAlertType, Alerts.ModalForm a_Dlg_)
        {
            Alerts.ModalForm dialog = Charting.ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.MEDIUM);
            dialog.AddLabel(a_SAlertType, false, ContentAlignment.MiddleCenter, 1, 1, false, Support.StringTable.GetString11());
            dialog.Title = a_SMsg;
            dialog.AddCancelButton(Support.StringTable.GetString217());
            dialog.AnimateOnShow = false;
            dialog.AnimateOnClose = false;
            // Retry closes this error form and shows the hidden original again, with its entered
            // values intact. Cancel only closes this form, leaving the original hidden.
            dialog.PrependButton(Support.StringTable.GetString1704(), null, (s, e) =>
            {
                dialog.Dismiss();
                a_Dlg_.ShowDialog(ownerForm);
            }, Support.StringTable.GetString11(), Support.StringTable.GetString11());
            dialog.ShowDialog(ownerForm);
        }

    }
}
