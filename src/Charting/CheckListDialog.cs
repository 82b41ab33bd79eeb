/*
 * Shows a modal list of check boxes built from Options, then hands the confirmed choice to
 * OnConfirm or reports a cancel through OnCancel. Locked options are ticked and disabled, and
 * SelectedOptions holds the boxes ticked on open. When the user confirms, SelectedOptions is
 * rebuilt and checked against the minimum, maximum and exact counts. If a limit fails, the dialog
 * closes and ShowMessage opens a notice whose retry button reopens ShowDialog with the rejected
 * choice still ticked.
 */
using Alerts;
using Support;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Charting
{
    /**
     * Dialog that lets the user tick options from a list, with limits on how many may be chosen.
     */
    internal class CheckListDialog
    {
        /// <summary>
        /// Invoked only when the confirmed selection passes every limit. It receives the same list
        /// object that SelectedOptions then holds.
        /// </summary>
        private Action<List<string>> onConfirm;
        public Action<List<string>> OnConfirm { get => onConfirm; set => onConfirm = value; }

        private Action onCancel;
        public Action OnCancel { get => onCancel; set => onCancel = value; }

        private List<string> options = new List<string>();
        public List<string> Options { get => options; set => options = value; }

        /// <summary>
        /// Every entry here is put at the front of the confirmed selection and counts toward the
        /// limits, even if it is not among Options.
        /// </summary>
        private List<string> lockedOptions = new List<string>();

        /**
         * Options that are always selected and cannot be unticked.
         */
        public List<string> LockedOptions
        {
            get { return lockedOptions; }
            set { lockedOptions = value; }
        }

        private List<string> selectedOptions = new List<string>();

        /**
         * Options ticked when the dialog opens, and the confirmed selection afterwards.
         */
        public List<string> SelectedOptions
        {
            get { return selectedOptions; }
            set { selectedOptions = value; }
        }

        /// <summary>
        /// A value of zero or below turns the minimum check off, and zero is the default.
        /// </summary>
        private int minSelections;

        public int MinSelections
        {
            get { return minSelections; }
            set { minSelections = value; }
        }

        /// <summary>
        /// Like MinSelections, zero or below turns the maximum check off.
        /// </summary>
        private int maxSelections;

        public int MaxSelections
        {
            get { return maxSelections; }
            set { maxSelections = value; }
        }

        public int ExactSelections
        {
            get { return exactSelections; }
            set { exactSelections = value; }
        }

        public bool ShowSelectAll
        {
            get { return showSelectAll; }
            set { showSelectAll = value; }
        }

        /**
         * Gets the width share of each option
         */
        public float ItemWeight
        {
            get { return itemWeight; }
            set { itemWeight = value; }
        }

        /**
         * Gets the header text
         */
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /**
         * Gets the unit named in the selection messages
         */
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        /**
         * Gets the font color
         */
        public Color ItemColor
        {
            get { return itemColor; }
            set { itemColor = value; }
        }

        /**
         * Gets the text font
         */
        public Font ItemFont
        {
            get { return itemFont; }
            set { itemFont = value; }
        }

        /// <summary>
        /// The default of -1 turns the exact check off, as does any value of zero or below. An
        /// itemWeight of 0.333 gives each option about a third of the row width in AddControl.
        /// </summary>
        int exactSelections = -1;
        bool showSelectAll = false;
        float itemWeight = 0.333f;
        string title = StringTable.GetString11(), unit = StringTable.DefaultUnit();
        Color itemColor = Color.Black;
        Font itemFont = new Font(StringTable.GetString239(), 14, FontStyle.Regular);

        public CheckListDialog(string title, List<string> options, Action<List<string>> onConfirm, Action onCancel)
        {
            Title = title;
            Options = options;
            OnConfirm = onConfirm;
            OnCancel = onCancel;
        }

        /**
         * Shows the options as check boxes and checks the selection against the limits.
         */
        public void ShowDialog(
            NiceViews.ModalSize widthSize = NiceViews.ModalSize.MEDIUM,
            NiceViews.ModalSize heightSize = NiceViews.ModalSize.MEDIUM
        )
        {

            var dialog = ControlFactory.CreateModal(widthSize, heightSize);

            int optionCount = Options.Count;
            var checkBoxes = new CheckBox[optionCount];
            // Every check box, including the select-all box, gets this fixed height.
            int height = 30;

            if(ShowSelectAll)
            {
                var cb = new CheckBox
                {
                    Text = StringTable.SelectAllText(),
                    Font = ItemFont,
                    ForeColor = ItemColor,
                    Height = height
                };

                dialog.AddControl(cb, 0.5f);

                // The handler reads checkBoxes only when the box is clicked, and by then the loop
                // below has filled the array. It sets every box, disabled locked boxes included,
                // but confirm re-adds LockedOptions whatever their boxes show.
                cb.CheckedChanged += delegate
                {
                    foreach(var chk in checkBoxes)
                    {
                        chk.Checked = cb.Checked;
                    }
                };

                var line = new NiceViews.LineLabel
                {
                    LineThickness = 1,
                    Height = 1,
                    LineColor = Color.Gray
                };

                dialog.AddControl(line, 1f);
            }

            for(int k = 0; k < optionCount; k++)
            {
                string subject = Options[k];

                var cb = new CheckBox
                {
                    Text = subject,
                    Font = ItemFont,
                    ForeColor = ItemColor,
                    Height = height
                };

                dialog.AddControl(cb, ItemWeight, false);
                // An option that is both locked and selected ends up ticked and disabled, because
                // the locked state is applied first.
                if(LockedOptions.Contains(subject))
                {
                    cb.Checked = true;
                    cb.Enabled = false; // cannot change
                }

                if(SelectedOptions.Contains(subject))
                {
                    cb.Checked = true;
                }

                checkBoxes[k] = cb;
            }

            dialog.Title = Title;

            // Cancel reports through OnCancel and dismisses the dialog without touching
            // SelectedOptions.
            dialog.AppendButton(StringTable.GetString138(), null, delegate
            {
                OnCancel?.Invoke();
                dialog.Dismiss();
            });

            dialog.PrependButton(StringTable.ConfirmText(), null, delegate
            {
                // The list is replaced rather than cleared, so locked entries come first and
                // ticked entries follow in Options order. For example, with locked [A], options
                // [A, B, C] and B ticked, the result is [A, B], because the box for A is skipped
                // as already present.
                SelectedOptions = new List<string>();
                SelectedOptions.AddRange(LockedOptions); // priority first

                for(int k = 0; k < optionCount; k++)
                {
                    if(checkBoxes[k].Checked)
                    {
                        string v = Options[k];
                        if(!LockedOptions.Contains(v))
                        {
                            SelectedOptions.Add(v);
                        }
                    }
                }

                // Limits are checked in the order minimum, maximum, exact, and only the first one
                // that fails is reported. For example, with MinSelections 2, MaxSelections 3 and
                // four boxes ticked, the maximum message is shown.
                int count = SelectedOptions.Count;
                if(MinSelections > 0 && count < MinSelections)
                {
                    // The dialog is closed before the message appears. SelectedOptions already
                    // holds the rejected choice, so a retry reopens the dialog with those boxes
                    // still ticked.
                    dialog.Close();
                    ShowMessage(StringTable.MinSelectionsMessage() + MinSelections + StringTable.GetString27() + Unit);
                    return;
                }

                if(MaxSelections > 0 && count > MaxSelections)
                {
                    dialog.Close();
                    ShowMessage(StringTable.MaxSelectionsMessage() + MaxSelections + StringTable.GetString27() + Unit);
                    return;
                }

                if(ExactSelections > 0 && count != ExactSelections)
                {
                    dialog.Close();
                    ShowMessage(StringTable.ExactSelectionsMessage() + ExactSelections + StringTable.GetString27() + Unit);
                    return;
                }
                OnConfirm?.Invoke(SelectedOptions);
                dialog.Dismiss();
            });

            dialog.AnimateOnClose = false;
            dialog.ShowDialog();
        }

        /**
         * Shows a message about the selection limits, with a button to choose again.
         */
        private void ShowMessage(string message)
        {

            // The message's own cancel button calls OnCancel, so leaving from here counts as
            // cancelling the whole selection.
            var dialog = ControlFactory.CreateModal(NiceViews.ModalSize.SMALL, NiceViews.ModalSize.MEDIUM);
            dialog.AddLabel(message, false, ContentAlignment.MiddleCenter)
                  .ForeColor = ItemColor;

            dialog.Title = Title;

            dialog.AppendButton(StringTable.GetString138(), null, new EventHandler((sender, e) =>
            {
                OnCancel?.Invoke();
                dialog.Dismiss();
            }));

            dialog.PrependButton(StringTable.RetryText(), null, new EventHandler((sender, e) =>
            {
                // The message is dismissed first. A 200 ms sleep runs through BackgroundRunner,
                // and the dialog is then reopened by the second action.
                dialog.Dismiss();

                BackgroundRunner.RunInBackground(new Action(() =>
                {
                    Thread.Sleep(200);
                }), new Action(() =>
                {
                    // The dialog always reopens at MEDIUM by MEDIUM size, whatever sizes the first
                    // ShowDialog call used.
                    ShowDialog(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.MEDIUM);
                }));
            }));

            dialog.AnimateOnShow = false;
            dialog.AnimateOnClose = false;

            // The message is shown only after a 200 ms background sleep, with animations turned
            // off above, so it appears once the closed dialog has gone.
            BackgroundRunner.RunInBackground(new Action(() =>
            {
                Thread.Sleep(200);
            }), new Action(() =>
            {
                dialog.Show();
            }));
        }
    }
}
