/*
 * Builds and refreshes a page showing account status and per-item quantities. Controls are created
 * once, on the first OnActivated, and every activation then calls RefreshStatus, which rereads
 * ServerSettings and ProductCatalog into the bars. The three account buttons open AccountDialogs
 * flows. The create and link flows receive a callback that refreshes this page, and the refresh
 * button reloads the catalog before redrawing.
 */
using Lib;
using NiceViews;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TestCentre;
using TestCentre.Properties;

namespace App.Views
{
    internal class AccountPanel : Svg.Elements.PageItemBase
    {
        public const string AccountTabName = "Account";

        public AccountPanel(string a_sName, Image a_IcIcon) : base(a_sName, a_IcIcon)
        {
        }


        RoundButton btnCreateAccount;
        RoundButton btnLinkAccount;
        RoundButton btnResetPassword;
        Label lblAccountStatus;

        Alerts.TwoToneBar barAccountName;
        Alerts.TwoToneBar barAccountEmail;
        RoundButton btnRefresh;


        /// <summary>
        /// InitializeControls fills this with one bar per item code. RefreshStatus looks bars up by
        /// the codes the price template returns at that moment, so a code missing at initialization
        /// would throw KeyNotFoundException there.
        /// </summary>
        Dictionary<string, Alerts.TwoToneBar> quantityBars = new Dictionary<string, Alerts.TwoToneBar>();
        public void InitializeControls()
        {
            // itemControl doubles as the built flag: OnActivated builds the controls only while it
            // is null.
            itemControl = new Panel()
            {
                Width = 100,
                Height = 50,
                AutoScroll = true,
            };

            int iMargin = 8;

            FlowLayoutPanel flp = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(iMargin),
            };

            Padding buttonMargin = new Padding(iMargin);
            // Each top button is 160 + 24 = 184 px wide.
            int iTextPadding = 24;
            int iButtonHeight = 32;

            btnCreateAccount = Charting.ControlFactory.CreateRoundButton(Support.StringTable.GetString2591(), 160 + iTextPadding, iButtonHeight, 0, 0, App.Services.ThemeColors.SendColor, Resources.add);

            btnLinkAccount = Charting.ControlFactory.CreateRoundButton(Support.StringTable.GetString2590(), 160 + iTextPadding, iButtonHeight, 0, 0, App.Services.ThemeColors.AddColor, Resources.connect);
            btnResetPassword = Charting.ControlFactory.CreateRoundButton(Support.StringTable.GetString1702(), 160 + iTextPadding, iButtonHeight, 0, 0, App.Services.ThemeColors.ReplyColor, Resources.password_reset);

            btnCreateAccount.Margin = buttonMargin;
            btnLinkAccount.Margin = buttonMargin;
            btnResetPassword.Margin = buttonMargin;

            flp.Controls.Add(btnCreateAccount);
            flp.Controls.Add(btnLinkAccount);
            flp.Controls.Add(btnResetPassword);

            itemControl.Controls.Add(flp);


            // Shared left edge for the status label, caption and all bars: 2 * 8 = 16 px.
            int iLabelMaxLeft = (2 * iMargin);
            lblAccountStatus = Charting.ControlFactory.CreateCaptionLabel(Support.StringTable.GetString1424(), flp.Bottom + iMargin, iLabelMaxLeft, 150, 40, App.Services.AppFonts.BaseBoldFont);

            lblAccountStatus.TextAlign = ContentAlignment.MiddleLeft;
            itemControl.Controls.Add(lblAccountStatus);

            int iTextboxMaxWidth = 500;

            barAccountName = Charting.ControlFactory.CreateHeaderBar(Support.StringTable.GetString336(), iTextboxMaxWidth, 40, 20);
            barAccountName.Top = lblAccountStatus.Bottom + iMargin;
            barAccountName.Left = iLabelMaxLeft;
            itemControl.Controls.Add(barAccountName);

            barAccountEmail = Charting.ControlFactory.CreateHeaderBar(Support.StringTable.GetString1405(), iTextboxMaxWidth, 40, 20);
            barAccountEmail.Top = barAccountName.Bottom + iMargin;
            barAccountEmail.Left = iLabelMaxLeft;
            itemControl.Controls.Add(barAccountEmail);

            Label lblMaintLIc = Charting.ControlFactory.CreateCaptionLabel(Support.StringTable.GetString2592(), barAccountEmail.Bottom + (2 * iMargin), iLabelMaxLeft, 150, 40, App.Services.AppFonts.BaseBoldFont);
            lblMaintLIc.TextAlign = ContentAlignment.MiddleLeft;
            itemControl.Controls.Add(lblMaintLIc);

            int iBtnWidth = 120;
            btnRefresh = Charting.ControlFactory.CreateRoundButton(Support.StringTable.GetString2593(), iBtnWidth, iButtonHeight, 0, 0, App.Services.ThemeColors.SendColor, Resources.refresh);
            // Right-aligns the button with the bars: at a 120 px width it sits at 500 - 120 + 16 =
            // 396, so its right edge is 516, the same as a bar's 16 + 500.
            btnRefresh.Left = iTextboxMaxWidth - btnRefresh.Width + iLabelMaxLeft;
            btnRefresh.Top = lblMaintLIc.Top;
            itemControl.Controls.Add(btnRefresh);

            string[] sLicenses = App.Services.ServiceLocator.GetPriceTemplate().GetItemCodes();

            int iLastBottom = lblMaintLIc.Bottom;
            // Bars stack downward: each top is the previous bar's bottom plus the 8 px margin,
            // starting under the caption label.
            foreach (var s_key in sLicenses)
            {
                Alerts.TwoToneBar wgtInput = Charting.ControlFactory.CreateHeaderBar(s_key, iTextboxMaxWidth, 40, 20);
                wgtInput.Top = iLastBottom + iMargin;
                wgtInput.Left = iLabelMaxLeft;
                itemControl.Controls.Add(wgtInput);
                iLastBottom = wgtInput.Bottom;
                quantityBars[s_key] = wgtInput;
            }











            //Events

            btnCreateAccount.Click += OnCreateAccountClicked;
            btnLinkAccount.Click += OnLinkAccountClicked;
            btnResetPassword.Click += OnResetPasswordClicked;
            btnRefresh.Click += OnRefreshClicked;


        }
        public override void OnActivated()
        {

            if (itemControl == null)
            {
                InitializeControls();
            }

            // Runs on every activation, so the page reflects settings that changed while it was
            // hidden.
            RefreshStatus();
           
            
        }

        /// <summary>
        /// Needs InitializeControls to have run, since the bars and label are null before that. A
        /// new ServerSettings is constructed on each call, not cached.
        /// </summary>
        public void RefreshStatus()
        {
            TestCentre.ServerSettings serverSettings = new TestCentre.ServerSettings(true);


            barAccountName.RightText = serverSettings.AccountName;
            barAccountEmail.RightText = serverSettings.AccountEmail;

            if (serverSettings.IsAccountActive())
            {
                lblAccountStatus.Text = Support.StringTable.GetString2594();
            }
            else
            {
                lblAccountStatus.Text = Support.StringTable.GetString1424();
            }

            App.Services.ProductCatalog instance = App.Services.ProductCatalog.GetInstance();
           

            foreach (var s_key in App.Services.ServiceLocator.GetPriceTemplate().GetItemCodes())
            {
                var input = quantityBars[s_key];
                // Quantities() must contain every item code or the lookup throws; each value is
                // formatted with a string-table format string.
                input.RightText = instance.Quantities()[s_key].ToString(Support.StringTable.GetString1510());
                input.Invalidate();
            }
        }

        public override string GetName()
        {

            return  Support.StringTable.GetString2332();
      
        }

        private void OnCreateAccountClicked(object a_OSender, EventArgs e)
        {
            // FindForm supplies the window hosting this panel as owner for every dialog in the
            // flow.
            App.Services.AccountDialogs modalHelper = new App.Services.AccountDialogs(itemControl.FindForm(), OnAccountCreated);
            modalHelper.ShowCreateAccountDialog();
        }

        private void OnAccountCreated()
        {
            RefreshStatus();
        }

        private void OnLinkAccountClicked(object a_OSender, EventArgs e)
        {
            App.Services.AccountDialogs modalHelper = new App.Services.AccountDialogs(itemControl.FindForm(), OnAccountLinked);
            modalHelper.ShowLinkAccountDialog();
        }

        private void OnAccountLinked()
        {
            RefreshStatus();
        }

        private void OnResetPasswordClicked(object a_OSender, EventArgs e)
        {
            TestCentre.ServerSettings serverSettings = new TestCentre.ServerSettings(true);

            // Null callback: a successful password edit does not refresh this page. The email
            // field is pre-filled from stored settings.
            App.Services.AccountDialogs modalHelper = new App.Services.AccountDialogs(itemControl.FindForm(), null);
            modalHelper.ShowEmailEntryDialog(serverSettings.AccountEmail);
        }

        private void OnRefreshClicked(object a_OSender, EventArgs e)
        {
            string loaderkey = Svg.Elements.StatusPanel.GetInstance().AddItem(Support.StringTable.GetString2595(), Resources.refresh, ItemAlignment.Center);
            // Stays disabled until Load reports back, so the button cannot start a second load
            // meanwhile.
            btnRefresh.Enabled = false;
            // On success the page is redrawn from the reloaded catalog; on failure the message is
            // shown in a dialog and the bars keep their previous values.
            App.Services.ProductCatalog.GetInstance().Load((bool a_BIsSuccess, string a_SMsg) =>
            {
                btnRefresh.Enabled = true;
                Svg.Elements.StatusPanel.GetInstance().RemoveItem(loaderkey);
                if (a_BIsSuccess)
                {
                    RefreshStatus();
                    Svg.Elements.Notifier.ShowNotification(Support.StringTable.GetString2332(), a_SMsg);
                }
                else
                {
                    Charting.ControlFactory.ShowMessageDialog(a_SMsg, Support.StringTable.GetString2332(), Support.StringTable.GetString11());
                }

            });
        }


    }
}
