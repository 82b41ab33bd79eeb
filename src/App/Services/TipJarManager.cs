/*
 * Models a wallet transaction read from a keyed dictionary and runs the modal dialogs for buying
 * tips on a named server and for transferring them from it. Transaction turns raw values into
 * typed properties and offers predicates and formatting built on StringTable values. Its
 * GetDirections list supplies the same two values that IsCredit and IsDebit compare against.
 * TransferDialogs first checks that the account is active, then sets a per-server amount validator
 * before adding the amount field. It posts the collected fields with the server name added and
 * sends the response to a link dialog, a notification or a retry dialog that can show the hidden
 * form again.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Alerts;
using Charting;
using Support;
using Svg.Elements;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
    /// <summary>
    /// One ledger entry; the parameterless constructor leaves every string property at
    /// StringTable.GetString11() and both integers at zero.
    /// </summary>
    internal class Transaction
    {
        public const string CreditKind = "CREDIT";
        public const string DebitKind = "DEBIT";
        public const string UserTransferKind = "USER_TRANSFER";
        public const string OnlinePaymentKind = "ONLINE_PAYMENT";
        public const string OnlineSaleKind = "ONLINE_SALE";
        public const string UsageKind = "USAGE";
        public const string AdminKind = "ADMIN";

        public string Reference { get; set; } = StringTable.GetString11();
        public int Amount { get; set; } = 0;
        public string Currency { get; set; } = StringTable.GetString11();
        public string Counterparty { get; set; } = StringTable.GetString11();
        public string Note { get; set; } = StringTable.GetString11();
        public string Category { get; set; } = StringTable.GetString11();
        public string Description { get; set; } = StringTable.GetString11();
        public string Owner { get; set; } = StringTable.GetString11();
        public int Timestamp { get; set; } = 0;
        public Transaction()
        {
        }

        /// <summary>
        /// Reads each property from its own key. A missing key throws KeyNotFoundException, a null
        /// value throws on ToString, and Amount and Timestamp must convert to int or
        /// Convert.ToInt32 throws. Reference comes from the ServerName key, and Currency comes from
        /// the TransactionType key, which holds the value that IsCredit and IsDebit test.
        /// </summary>
        public Transaction(Dictionary<string, object> data)
        {
            Reference = data[StringTable.ServerName()].ToString();
            Amount = Convert.ToInt32(data[StringTable.AmountKey()]);
            Currency = data[StringTable.TransactionType()].ToString();
            Counterparty = data[StringTable.CounterpartyKey()].ToString();
            Note = data[StringTable.NoteKey()].ToString();
            Category = data[StringTable.CategoryKey()].ToString();
            Description = data[StringTable.DescriptionKey()].ToString();
            Owner = data[StringTable.OwnerKey()].ToString();
            Timestamp = Convert.ToInt32(data[StringTable.TimestampKey()]);
        }

        public bool IsCredit()
        {
            return Currency.Equals(StringTable.CreditFilter());
        }

        public bool IsDebit()
        {
            return Currency.Equals(StringTable.DebitFilter());
        }

        public bool IsCategoryOne()
        {
            return Category.Equals(StringTable.CategoryOne());
        }

        public bool IsCategoryTwo()
        {
            return Category.Equals(StringTable.CategoryTwo());
        }

        public bool IsCategoryThree()
        {
            return Category.Equals(StringTable.CategoryThree());
        }

        public bool IsCategoryFour()
        {
            return Category.Equals(StringTable.CategoryFour());
        }

        /// <summary>
        /// Credits keep their sign, and every other Currency value, debit or not, is negated: an
        /// Amount of 50 gives 50 for a credit and -50 otherwise.
        /// </summary>
        public int SignedAmount()
        {
            return Amount * (IsCredit() ? 1 : -1);
        }

        public bool IsSameCategoryAsThree()
        {
            return Category.Equals(StringTable.CategoryThree());
        }

        public DateTime GetDateTime()
        {
            return TimeConverter.GetDateTime(Timestamp);
        }

        /// <summary>
        /// Unlike GetDateTime, converts to local time before formatting, so the text follows the
        /// machine's time zone.
        /// </summary>
        public string FormatTimestamp()
        {
            DateTime date = TimeConverter.GetDateTime(Timestamp);
            return date.ToLocalTime().ToString(StringTable.DateTimeFormatLong());
        }

        /// <summary>
        /// Picks one of two prefix strings by IsDebit and passes it, the unsigned Amount and
        /// Reference to DescriptionTemplate as arguments 0, 1 and 2.
        /// </summary>
        public string Describe()
        {
            string minus = IsDebit() ? StringTable.GetString8() : StringTable.GetString11();
            return string.Format(StringTable.DescriptionTemplate(), minus, Amount, Reference);
        }

        /// <summary>
        /// Builds a new list on each call with the credit value first; WalletPage uses index 0 as
        /// the preselected combo entry.
        /// </summary>
        public static List<string> GetDirections()
        {
            return new List<string>()
            {
                StringTable.CreditFilter(),
                StringTable.DebitFilter(),
            };
        }
    }

    internal partial class TransferDialogs
    {
        private Form mainForm;
        Action refreshList;
        /// <summary>
        /// Validator handed to the amount field; SetPriceFilter rebuilds it with the current
        /// server's range before each dialog adds that field.
        /// </summary>
        FieldValidator buyDialog;
        /// <summary>
        /// Starts at a fixed 2 to 10000000 range and is replaced by SetPriceFilter before any
        /// amount field is built.
        /// </summary>
        RangeValidator filter;
        /// <summary>
        /// Checked at the start of OpenBuy and OpenTransfer; an inactive account stops either
        /// dialog before any form is built.
        /// </summary>
        TestCentre.ServerSettings appServerSettings;

        public TransferDialogs(Form f = null, Action action = null)
        {
            filter = new RangeValidator(2.0, 10000000.0, StringTable.GetString11());
            mainForm = f;
            refreshList = action;
            buyDialog = new FieldValidator(StringTable.CommandOffersList(), false, true);
            appServerSettings = new TestCentre.ServerSettings(true);
        }

        void SetPriceFilter(string serverName)
        {
            // The price is in hundredths, so it becomes a multiplier, and the amount is bounded so
            // that amount times multiplier stays between 500 and 10000000, with floors of 1 and
            // 100. A price of 250 gives a multiplier of 2.5, a minimum of ceil(500/2.5)=200 and a
            // maximum of ceil(10000000/2.5)=4000000. A price of 100000 gives 1000, a minimum of
            // ceil(0.5)=1 and a maximum of 10000. The price must be positive, because a zero
            // multiplier makes both quotients infinite and Convert.ToInt32 throws
            // OverflowException.
            double multiplier = ServiceLocator.GetPriceTemplate().GetPrice(serverName) / 100d;
            int minBuy = Math.Max(1, Convert.ToInt32(Math.Ceiling(500d / multiplier)));
            int maxBuy = Math.Max(100, Convert.ToInt32(Math.Ceiling(10000000d / multiplier)));
            filter = new RangeValidator(minBuy, maxBuy, StringTable.GetString11());
            // buyDialog is replaced on each call, so only this server's range rule applies to the
            // amount field added after this call.
            buyDialog = new FieldValidator(StringTable.CommandOffersList(), false, true);
            buyDialog.AddRule(filter);
        }

        public void OpenBuy(string serverName)
        {
            string title = StringTable.UnableToBuy() + serverName + StringTable.PostFix();

            if (!appServerSettings.IsAccountActive())
            {
                ControlFactory.ShowMessageDialog(title, StringTable.UnableToListedField(), StringTable.GetString11(), null, null);
                return;
            }

            ModalForm k = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            k.Title = title;

            // Must run before AddTextField, which receives the buyDialog built here.
            SetPriceFilter(serverName);
            TextInputPanel priceInputs = k.AddTextField(StringTable.CommandOffersList(), 1f, StringTable.GetString11(), false,
                         StringTable.AmountKey(), buyDialog);

            TwoToneBar buy = ControlFactory.CreateHeaderBar(StringTable.ProceedToCheckout(), 100, 40, 40);
            k.AddControl(buy, 0.6f, false, StringTable.GetString11());
            RoundedLabel costPanel = ControlFactory.CreateTag(StringTable.GetString27(), ThemeColors.PanelHighlight, null);
            costPanel.Height = buy.Height;
            k.AddControl(costPanel, 0.4f, false, StringTable.GetString11());
            costPanel.Text = StringTable.GetString11();

            PriceTemplate tipJar = ServiceLocator.GetPriceTemplate();

            // Recomputes the quote on every edit. Both labels are cleared first, so an invalid or
            // unparsable entry leaves them blank instead of showing the last valid quote.
            priceInputs.InnerTextBox().TextChanged += new EventHandler(delegate
            {
                buy.RightText = StringTable.GetString11();
                costPanel.Text = StringTable.GetString11();

                if (priceInputs.HasError())
                {
                    return;
                }

                int buyTimesAmount = 0;
                if (int.TryParse(priceInputs.DisplayValue(), out buyTimesAmount))
                {
                    // The discounted price comes back in hundredths, so 1234 shows as 12.34; the
                    // discount percent is put into CostTemplate as an integer.
                    double calc = tipJar.GetDiscountedPrice(serverName, buyTimesAmount) / 100d;
                    int tipAmount = tipJar.GetDiscountPercent(serverName, buyTimesAmount);
                    buy.RightText = StringTable.InstantBuy() + calc.ToString(StringTable.CurrencyReadFormat());
                    costPanel.Text = string.Format(StringTable.CostTemplate(), tipAmount);
                }
            });

            k.AnimateOnClose = false;
            k.AddCancelButton(StringTable.GetString138());
            k.PrependButton(StringTable.Proceed(), null, new EventHandler(delegate
            {
                if (!k.ValidateInputs())
                {
                    return;
                }
                // Hidden rather than dismissed, so ShowTransaction's Try again button can show the
                // same form again.
                k.Hide();

                // AddItem returns a key that the response callback passes to RemoveItem, so the
                // status entry is removed whatever the outcome.
                string progressText = StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.buy,
                    Lib.ItemAlignment.Center, null);

                Dictionary<string, string> buyFields = k.CollectValues();
                // The server name is not a form field, so it is added under the ServerName key
                // after collection and overwrites any collected value with that key.
                buyFields[StringTable.ServerName()] = serverName;

                ServerApi calls = new ServerApi();
                calls.PostNotification(buyFields, delegate (ApiResponse response)
                {
                    StatusPanel.GetInstance().RemoveItem(progressText);
                    if (response.IsSuccess())
                    {
                        k.Dismiss();

                        // A success response must carry a Data dictionary with a Url entry, which
                        // ShowExternalLink reads.
                        Dictionary<string, string> data = response.GetValue<Dictionary<string, string>>(StringTable.Data());
                        ShowExternalLink(response.GetMessageText(), data);
                        return;
                    }

                    // Non-persistent failures get extra contact text appended and msgFlag 0;
                    // persistent ones show only the server message, with msgFlag 1.
                    if (!response.IsPersistent())
                    {
                        ShowTransaction(title, string.Concat(response.GetMessageText(), StringTable.ExceptionInformUs(),
                            ServerSetup.ReplaceTokens(StringTable.RequestTransactions())), k, 0);
                        return;
                    }

                    ShowTransaction(title, response.GetMessageText(), k, 1);
                });
            }), StringTable.GetString11(), StringTable.GetString11());
            k.ShowDialog(mainForm);
        }

        /// <summary>
        /// Same flow as OpenBuy but with no live pricing. The form adds an email field and a memo
        /// check field and posts through PostStringsPaired. Success shows a notification, and every
        /// failure goes to the retry dialog with msgFlag 1.
        /// </summary>
        public void OpenTransfer(string serverName)
        {
            string title = StringTable.TransferTipsFrom() + serverName + StringTable.PostFix();

            if (!appServerSettings.IsAccountActive())
            {
                ControlFactory.ShowMessageDialog(title, 
                                         StringTable.UnableToListedField(), StringTable.GetString11(), null, null);
                return;
            }

            ModalForm k = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            // As in OpenBuy, the filter is set before the amount field is added, so the field
            // gets this server's validator.
            SetPriceFilter(serverName);
            k.Title = title;
            k.AddTextField(StringTable.CommandOffersList(), 1f, StringTable.GetString11(), false,
                         StringTable.AmountKey(), buyDialog);
            k.AddTextField(StringTable.EmailToTransfer(), 1f, StringTable.GetString11(), false, StringTable.Email(),
                         FieldValidator.CreateEmailAddress(StringTable.ExampleEmail(), false));
            k.AddCheckField(StringTable.TransferMemo(), 1f, StringTable.GetString11(), false, StringTable.Memo(),
                         FieldValidator.CreateBoundedText());

            k.AnimateOnClose = false;
            k.AddCancelButton(StringTable.GetString138());
            k.PrependButton(StringTable.Proceed(), null, new EventHandler(delegate
            {
                if (!k.ValidateInputs())
                {
                    return;
                }
                k.Hide();

                string progressText = StatusPanel.GetInstance().AddItem(title, TestCentre.Properties.Resources.transfer,
                    Lib.ItemAlignment.Center, null);

                Dictionary<string, string> buyFields = k.CollectValues();
                buyFields[StringTable.ServerName()] = serverName;

                ServerApi calls = new ServerApi();
                calls.PostStringsPaired(buyFields, delegate (ApiResponse response)
                {
                    StatusPanel.GetInstance().RemoveItem(progressText);

                    if (response.IsSuccess())
                    {
                        k.Dismiss();
                        Notifier.ShowNotification(title, response.GetMessageText(), null);
                        return;
                    }

                    ShowTransaction(title, response.GetMessageText(), k, 1);
                });
            }), StringTable.GetString11(), StringTable.GetString11());
            k.ShowDialog(mainForm);
        }

        private void ShowExternalLink(string message, Dictionary<string, string> data)
        {
            // Throws KeyNotFoundException if data has no Url key.
            string link = data[StringTable.Url()];
            ModalForm w = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.SMALL);
            w.AddLabel(message, false, ContentAlignment.MiddleCenter, 1f, 1f, false, StringTable.GetString11(), null);
            w.PrependButton(StringTable.Proceed(), null, new EventHandler(delegate
            {
                w.Dismiss();
                Uri uri;
                // The link is opened only when it parses as an absolute http or https URI; any
                // other value just closes the dialog.
                if (Uri.TryCreate(link, UriKind.Absolute, out uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
            }), StringTable.GetString11(), StringTable.GetString11());
            w.ShowDialog(mainForm);
        }

        public void ShowEmptyDialog()
        {
            ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
        }

        private void ShowTransaction(string header, string message, ModalForm window, int msgFlag = 1)
        {
            // window is the hidden request form, and Try again closes this dialog and shows that
            // form again under the same owner. msgFlag chooses the second and fourth AddLabel
            // arguments: 0 passes true and 0, and 1 passes false and 1.
            ModalForm w = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            w.AddLabel(message, msgFlag == 0, ContentAlignment.MiddleCenter, msgFlag, 1f, false, StringTable.GetString11(), null);
            w.Title = header;
            w.AddCancelButton(StringTable.GetString217());
            w.AnimateOnShow = false;
            w.AnimateOnClose = false;
            w.PrependButton(StringTable.TryAgain(), null, new EventHandler(delegate
            {
                w.Dismiss();
                window.ShowDialog(mainForm);
            }), StringTable.GetString11(), StringTable.GetString11());
            w.ShowDialog(mainForm);
        }
    }
}
