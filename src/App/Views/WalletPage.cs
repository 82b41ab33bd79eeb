/*
 * Shows the wallet's transactions in a paged list, with a filter menu and buttons that buy or
 * transfer tips on each priced server. Every filter resets the shared filterState through
 * FilterByDefault, sets the keys it needs and calls UpdateBalanceSource. That method loads the
 * product catalog when it holds no items and otherwise filters the cached items straight away.
 * Controls are built lazily on the first activation. BuildLayout must run before any reload, since
 * filterState stays empty until then and UpdateBalanceSource returns early on an empty state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using App.Services;
using Charting;
using Support;
using Svg.Elements;
using PageNavigator = Alerts.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    class WalletPage : PageItemBase
    {
        public const string BuyCode = "Buy";

        PageNavigator pageNavigator;
        DropdownPanel pageSelector;
        ItemPanelList balanceList;
        NiceViews.RoundButton buyButton, transferButton, refreshButton;
        ContextMenuBuilder buyServerButtons, transferServerButtons;
        /// <summary>
        /// Holds five keys once FilterByDefault has run: server name, transaction type, start and
        /// end timestamps, and the label text; it is empty only before BuildLayout.
        /// </summary>
        Dictionary<string, object> filterState = new Dictionary<string, object> ();

        public WalletPage(string name, Image icon) : base(name, icon)
        {

        }

        /// <summary>
        /// Builds the controls and the menus for choosing a server. It ends by setting the default
        /// "recent" filter without loading anything; the first load happens in OnActivated through
        /// Reload.
        /// </summary>
        public void BuildLayout()
        {
            int margin = 8;
            // First assignment of itemControl, which OnActivated's null check relies on so that
            // the layout is built only once.
            itemControl = new Panel() { Width = 100, Height = 50 };

            FlowLayoutPanel buttonGroup = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, 
                AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(margin) };

            Padding buttonPadding = new Padding(margin);
            int height = 32;
            buyButton = ControlFactory.CreateRoundButton(StringTable.BuyMore(), 100, height, 0, 0, ThemeColors.SendColor, TestCentre.Properties.Resources.buy);
            transferButton = ControlFactory.CreateRoundButton(StringTable.SendMoney(), 120, height, 0, 0, ThemeColors.AddColor, TestCentre.Properties.Resources.transfer);
            buyButton.Margin = transferButton.Margin = buttonPadding;
            buttonGroup.Controls.Add(buyButton);
            buttonGroup.Controls.Add(transferButton);

            itemControl.Controls.Add(buttonGroup);

            refreshButton = ControlFactory.CreateRoundButton(StringTable.RefreshList(), 120, height,
                0, 0, null, TestCentre.Properties.Resources.refresh);
            pageSelector = new DropdownPanel();

            pageSelector.Panel().Top = buttonGroup.Bottom;
            pageSelector.Panel().Left = margin;

            pageSelector.MenuBuilder().AddItem(StringTable.PrevSessions(), TestCentre.Properties.Resources.recent, FilterByRecent, Keys.None);
            pageSelector.MenuBuilder().AddItem(StringTable.LicenseSessions(), TestCentre.Properties.Resources.license, FilterByLicense, Keys.None);
            pageSelector.MenuBuilder().AddItem(StringTable.LedgerSessions(), TestCentre.Properties.Resources.ledger, FilterByLedger, Keys.None);

            DateRangeMenu.AddPresetItems(pageSelector.MenuBuilder(), null,
                StringTable.BalanceHistory(), FilterCustom);
            pageSelector.MenuBuilder().AddItem(StringTable.CustomFilter(), TestCentre.Properties.Resources.custom_date, FilterByRange, Keys.None);
            pageSelector.AddButton(refreshButton);
            // Clearing the catalog makes UpdateBalanceSource load from scratch, and with
            // setDefault false that load shows a status item and an error dialog on failure.
            refreshButton.Click += delegate
            {
                ProductCatalog.GetInstance().Items().Clear();
                UpdateBalanceSource();
            };

            itemControl.Controls.Add(pageSelector.Panel());

            balanceList = new ItemPanelList();
            pageNavigator = new PageNavigator() { Width = 100, Height = 50, Top = pageSelector.Panel().Bottom + 4, Left = margin };
            pageNavigator.ItemDirection = FlowDirection.LeftToRight;
            pageNavigator.PageSize = 10;
            pageNavigator.Source = balanceList;
            itemControl.Controls.Add(pageNavigator);
            // Keeps the navigator filling the space to the right of and below its fixed origin,
            // leaving the margin on the right.
            itemControl.Resize += new EventHandler(delegate
            {
                pageNavigator.Width = itemControl.Width - pageNavigator.Left - margin;
                pageNavigator.Height = itemControl.Height - pageNavigator.Top;
                pageSelector.SetWidth(itemControl.Width);
            });

            // prepare to popup buttons for choosing server to buy tips
            buyServerButtons = new ContextMenuBuilder();
            transferServerButtons = new ContextMenuBuilder();

            // Each foreach iteration has its own serverName, so each menu item opens dialogs for
            // its own server. A new TransferDialogs is made per click, owned by the page's form,
            // with Reload as its callback.
            foreach (string serverName in ServiceLocator.GetPriceTemplate().GetItemCodes())
            {
                buyServerButtons.AddItem(serverName + StringTable.PostFix(), TestCentre.Properties.Resources.buy, delegate
                {
                    (new TransferDialogs(itemControl.FindForm(), Reload))
                    .OpenBuy(serverName);
                }, Keys.None);
                transferServerButtons.AddItem(serverName + StringTable.PostFix(), TestCentre.Properties.Resources.transfer, delegate
                {
                    (new TransferDialogs(itemControl.FindForm(), Reload))
                    .OpenTransfer(serverName);
                }, Keys.None);
            }

            buyButton.Click += delegate
            {
                buyServerButtons.ShowAt(buyButton, new Point(0, buyButton.Height));
            };
            transferButton.Click += delegate
            {
                transferServerButtons.ShowAt(transferButton, new Point(0, transferButton.Height));
            };

            FilterByDefault(StringTable.RecentFilter());
        }

        /// <summary>
        /// Reload runs on every activation, not only the first, so the list is refreshed each time
        /// the page is shown.
        /// </summary>
        public override void OnActivated()
        {
            if(itemControl == null)
            {
                BuildLayout();
            }
            Reload();
        }

        /// <summary>
        /// setDefault true loads silently: no status item and no error dialog on failure.
        /// </summary>
        public void Reload()
        {
            UpdateBalanceSource(true);
        }

        /// <summary>
        /// With setDefault false, a load shows a status item while it runs and an error dialog if
        /// it fails. The filter values are copied into locals before any load starts, so the
        /// callback filters with the state at call time even if a later filter changes filterState.
        /// </summary>
        void UpdateBalanceSource(bool setDefault = false)
        {
            if(filterState.Count == 0)
            {
                return;
            }

            // convert
            ProductCatalog catalog = ProductCatalog.GetInstance();
            string serverName = filterState[StringTable.ServerName()].ToString();
            string transactionType = filterState[StringTable.TransactionType()].ToString();
            int fromTime = Convert.ToInt32(filterState[StringTable.StartTimestamp()]);
            int toTime = Convert.ToInt32(filterState[StringTable.EndTimestamp()]);
            string message = filterState[StringTable.GetString139()].ToString();

            // An empty catalog is treated as not loaded; otherwise the cached items are filtered
            // with no server call.
            if(catalog.Items().Count == 0)
            {
                // load
                string loadingControl = StringTable.GetString11();
                if (!setDefault)
                {
                    loadingControl = StatusPanel.GetInstance().AddItem(StringTable.RefreshServerGroup(),
                        TestCentre.Properties.Resources.server_connecting, Lib.ItemAlignment.Center, null);
                }
                catalog.Load(delegate (bool success, string reason)
                {
                    if (!setDefault)
                    {
                        StatusPanel.GetInstance().RemoveItem(loadingControl);
                    }

                    // The label and list are set even when the load failed, from whatever Find
                    // returns for the catalog's current items.
                    pageSelector.SelectedLabel().Text = message;

                    balanceList.SetItems(catalog.Find(serverName, transactionType, fromTime, toTime));

                    if (!success && !setDefault) // failed and custom call
                    {
                        ControlFactory.ShowMessageDialog(reason, StringTable.Retry(), StringTable.GetString11(), null, null);
                    }
                });
                return;
            }

            pageSelector.SelectedLabel().Text = message;

            balanceList.SetItems(catalog.Find(serverName, transactionType, fromTime, toTime));
        }

        /// <summary>
        /// Resets the five keys, with server name and type at StringTable.GetString11() and both
        /// timestamps at 0. Returns the same dictionary instance, so filterState and the result are
        /// interchangeable.
        /// </summary>
        Dictionary<string, object> FilterByDefault(string message = "")
        {
            filterState.Clear();
            filterState[StringTable.ServerName()] = StringTable.GetString11();
            filterState[StringTable.TransactionType()] = StringTable.GetString11();
            filterState[StringTable.StartTimestamp()] = 0;
            filterState[StringTable.EndTimestamp()] = 0;
            filterState[StringTable.GetString139()] = message;
            return filterState;
        }

        void FilterByRecent()
        {
            filterState = FilterByDefault(StringTable.RecentFilter());
            UpdateBalanceSource();
        }

        private void FilterByLicense()
        {
            ModalForm window = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL,
                                                          NiceViews.ModalSize.SMALL);

            // Preselecting options[0] needs GetItemCodes to return at least one code, or indexing
            // throws IndexOutOfRangeException.
            string[] options = ServiceLocator.GetPriceTemplate().GetItemCodes();
            var servers = window.AddComboField(StringTable.SelectTipJarLocation(), options.ToList(), 1f,
                options[0], false, StringTable.GetString11(), null).Input;

            window.Title = StringTable.LicenseSessions();
            window.AddCancelButton(StringTable.GetString138());
            window.PrependButton(StringTable.CustomProceed(), null, delegate
            {
                window.Dismiss();

                string serverName = servers.Text;
                FilterByDefault(StringTable.ServerFilterLabel() + serverName + StringTable.FilterLabelEnd());
                // Set after FilterByDefault, which would otherwise overwrite it; the combo text is
                // read when Proceed is clicked.
                filterState[StringTable.ServerName()] = serverName;
                UpdateBalanceSource();
            }, StringTable.GetString11(), StringTable.GetString11());

            window.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Same flow as FilterByLicense, but it filters on a direction from
        /// Transaction.GetDirections instead of a server.
        /// </summary>
        void FilterByLedger()
        {
            ModalForm window = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL,
                                                          NiceViews.ModalSize.SMALL);

            List<string> options = Transaction.GetDirections();
            var depositOption = window.AddComboField(StringTable.DepositOption(), options, 1f,
                options[0], false, StringTable.GetString11(), null).Input;

            window.Title = StringTable.LedgerSessions();
            window.AddCancelButton(StringTable.GetString138());
            window.PrependButton(StringTable.CustomProceed(), null, delegate
            {
                window.Dismiss();

                string transactionType = depositOption.Text;
                FilterByDefault(StringTable.TypeFilterLabel() + transactionType + StringTable.FilterLabelEnd());
                filterState[StringTable.TransactionType()] = transactionType;
                UpdateBalanceSource();
            }, StringTable.GetString11(), StringTable.GetString11());

            window.ShowDialog(itemControl.FindForm());
        }

        /// <summary>
        /// Used by the preset date menu items; only the time range changes, and server and type
        /// keep their default values.
        /// </summary>
        void FilterCustom(string message, int startTime, int endTime)
        {
            FilterByDefault(message);

            filterState[StringTable.StartTimestamp()] = startTime;
            filterState[StringTable.EndTimestamp()] = endTime;
            UpdateBalanceSource();
        }

        void FilterByRange()
        {
            ModalForm window = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);

            string[] options = ServiceLocator.GetPriceTemplate().GetItemCodes();
            var servers = window.AddComboField(StringTable.SelectTipJarLocation(), options.ToList(), 1f,
                                     options[0], false, StringTable.GetString11(), null).Input;

            List<string> typeOptions = Transaction.GetDirections();
            var typeBox = window.AddComboField(StringTable.DepositOption(), typeOptions, 1f,
                                     typeOptions[0], false, StringTable.GetString11(), null).Input;

            DateTimePicker[] datePickers = ControlFactory.AddDateRangeRows(window);

            window.Title = StringTable.CustomFilter();
            window.AddCancelButton(StringTable.GetString138());
            window.PrependButton(StringTable.CustomProceed(), null, delegate
            {
                window.Dismiss();

                // Each picker value goes through Windows file time into CSharpToPhPTime, and the
                // result is cast to int.
                int fromTime = (int)Common.CSharpToPhPTime(datePickers[0].Value.ToFileTime());
                int toTime = (int)Common.CSharpToPhPTime(datePickers[1].Value.ToFileTime());
                // Integer division snaps both values down to a multiple of 86400, and the end then
                // gets 86399 added, so whole 86400-second blocks are covered: an input of 100000
                // gives 86400 as the start and 172799 as the end.
                fromTime = fromTime / 86400 * 86400;
                toTime = toTime / 86400 * 86400 + 86399;

                FilterByDefault(StringTable.CustomRangeLabel());

                // All four filter keys are set after FilterByDefault, so this filter combines
                // server, direction and range.
                filterState[StringTable.ServerName()] = servers.Text;
                filterState[StringTable.TransactionType()] = typeBox.Text;
                filterState[StringTable.StartTimestamp()] = fromTime;
                filterState[StringTable.EndTimestamp()] = toTime;
                UpdateBalanceSource();
            }, StringTable.GetString11(), StringTable.GetString11());

            window.ShowDialog(itemControl.FindForm());
        }

        public override string GetName()
        {
            // Returns the same text as the buy button's label.
            return StringTable.BuyMore();
        }
    }
}
