/*
 * Edits the test settings in a scrolling page of drop-down and text fields and writes them back
 * through ServerSettings. The first OnActivated builds the fields, and every activation then
 * reloads their values, so LoadValues depends on AddControls having run first. Each drop-down
 * carries a key in its Tag; when its selection changes, HandleIndexChanged looks that key and the
 * shown text up in a message map parsed from a JSON resource and shows the match as the field's
 * caption. Saving validates the two numeric fields, maps each selection back to a setting value
 * and saves asynchronously, reporting success or failure from the callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Alerts;
using Newtonsoft.Json;
using NiceViews;
using Support;
using Svg.Elements;
using TestCentre;
using TestCentre.Properties;
using ControlFactory = Charting.ControlFactory;
using Message = TestCentre.Properties.Resources;
using Panel = System.Windows.Forms.Panel;

// ReSharper disable once CheckNamespace
namespace App.Views
{
    /// <summary>
    /// Settings tab. Controls are created on first OnActivated, and values are re-read from
    /// ServerSettings on every load.
    /// </summary>
    class SettingsPanel : PageItemBase
    {
        public const string SettingsTabName = "Settings";
        
        /// <summary>
        /// Flow panel holding every field; its width is kept equal to the page width so the fields
        /// wrap into rows.
        /// </summary>
        FlowLayoutPanel P1;

        DropDownField TestAllowLogout;
        DropDownField TestIncludeUserColumn;
        DropDownField TestCalculator;
        DropDownField TestQuickView;
        DropDownField TestFullScreen;
        DropDownField TestMode;
        DropDownField TestObtainableMarkType;
        TextInputPanel TestObtainableMark;
        TextInputPanel TestNegativeMark;
        DropDownField TestMinTimeToSubmit;
        DropDownField TestSnapCandidate;
        DropDownField TestDetectMalpractice;
        DropDownField TestEnableCorrectionDownload;

        /// <summary>
        /// Caption texts keyed first by setting key, then by option text or by the Tooltip key;
        /// filled from the JSON resource when the controls are built.
        /// </summary>
        Dictionary<string, Dictionary<string,string>> TestSettingMessages;

        RoundButton SaveBtn;

        public SettingsPanel(string H, Image I) : base(H, I)
        {
        }

        void AddControls()
        {
            // The map is parsed before any field is built, because the numeric fields' captions
            // and the delay options below are read from it.
            TestSettingMessages = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(Message.test_settings_messages);

            // itemControl also serves as the built-once flag that OnActivated checks; the 100 by
            // 50 size is only a starting size, since the Resize handler below follows whatever
            // size the panel gets.
            itemControl = new Panel
            {
                Width = 100,
                Height = 50,
                AutoScroll = true
            };

            P1 = new FlowLayoutPanel
            {
                FlowDirection = FlowDirection.LeftToRight,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Padding = new Padding(16)
            };

            itemControl.Controls.Add(P1);

            const int pad = 8;

            // Width of a whole field and of its drop-down part, in pixels, passed to every field
            // factory call below.
            const int input = 500; //px
            const int combo = 88; //px

            Padding margin = new Padding(pad);

            TestAllowLogout = Alerts.ControlFactory.CreateDropDownField(StringTable.AllowLogout(), input, combo, 4);
            TestAllowLogout.Margin = margin;
            TestAllowLogout.AsComboBox().Tag = StringTable.AllowLogoutKey();
            P1.Controls.Add(TestAllowLogout);
            // Items are in No, Yes order, so index 0 means false and index 1 means true;
            // LoadValues and the save handler rely on this order for every two-option field.
            TestAllowLogout.AsComboBox().Items.AddRange(new object[] {StringTable.No(), StringTable.Yes()});
            TestAllowLogout.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestIncludeUserColumn = Alerts.ControlFactory.CreateDropDownField(StringTable.WriteRegno(), input, combo, 4);
            TestIncludeUserColumn.Margin = margin;
            TestIncludeUserColumn.AsComboBox().Tag = StringTable.WriteRegnoKey();
            P1.Controls.Add(TestIncludeUserColumn);
            TestIncludeUserColumn.AsComboBox().Items.AddRange(new object[] {StringTable.WriteRegnoNo(), StringTable.WriteRegnoYes()});
            TestIncludeUserColumn.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestCalculator = Alerts.ControlFactory.CreateDropDownField(StringTable.TestCalculator(), input, combo, 4);
            TestCalculator.Margin = margin;
            TestCalculator.AsComboBox().Tag = StringTable.CalculatorKey();
            P1.Controls.Add(TestCalculator);
            // Three-option fields are saved and loaded by text rather than by index, so their
            // stored values are the option texts.
            TestCalculator.AsComboBox().Items.AddRange(new object[] {StringTable.DefaultOption(), StringTable.SimpleCalculator(), StringTable.ScientificCalculator()});
            TestCalculator.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestQuickView = Alerts.ControlFactory.CreateDropDownField(StringTable.TestQuickView(), input, combo, 4);
            TestQuickView.Margin = margin;
            TestQuickView.AsComboBox().Tag = StringTable.QuickViewKey();
            P1.Controls.Add(TestQuickView);
            TestQuickView.AsComboBox().Items.AddRange(new object[] {StringTable.QuickViewNone(), StringTable.QuickViewTopics(), StringTable.QuickViewLevels()});
            TestQuickView.AsComboBox().SelectedIndexChanged += HandleIndexChanged;
            
            TestFullScreen = Alerts.ControlFactory.CreateDropDownField(StringTable.InitialWindowState(), input, combo, 4);
            TestFullScreen.Margin = margin;
            TestFullScreen.AsComboBox().Tag = StringTable.FullScreenKey();
            P1.Controls.Add(TestFullScreen);
            TestFullScreen.AsComboBox().Items.AddRange(new object[] {StringTable.No(), StringTable.Yes()});
            TestFullScreen.AsComboBox().SelectedIndexChanged += HandleIndexChanged;
            
            TestMode = Alerts.ControlFactory.CreateDropDownField(StringTable.DisplayMode(), input, combo, 4);
            TestMode.Margin = margin;
            TestMode.AsComboBox().Tag = StringTable.ModeKey();
            P1.Controls.Add(TestMode);
            TestMode.AsComboBox().Items.AddRange(new object[] {StringTable.SingleQuestion(), StringTable.MultipleQuestion(), StringTable.PreviewMode()});
            TestMode.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            // The obtainable mark is a free text field that its validator limits to 0 to 10000; it
            // has no drop-down, so its caption is the fixed tooltip from the message map.
            TestObtainableMark = Alerts.ControlFactory.CreateOptionField(StringTable.ObtainableMark(), input, combo, 4);
            TestObtainableMark.Margin = margin;
            P1.Controls.Add(TestObtainableMark);
            FieldValidator TM = new FieldValidator(StringTable.ObtainableMark(), false, true);
            TM.AddRule(new RangeValidator(0, 10000, StringTable.GetString11()));
            TestObtainableMark.ValueValidator(TM);
            TestObtainableMark.Caption(TestSettingMessages[StringTable.ObtainableMarkKey()][StringTable.Tooltip()]);

            TestObtainableMarkType = Alerts.ControlFactory.CreateDropDownField(StringTable.ObtainableMarkType(), input, combo, 4);
            TestObtainableMarkType.Margin = margin;
            // This drop-down uses the obtainable mark's key, so its captions come from the same
            // message group as the mark field's tooltip.
            TestObtainableMarkType.AsComboBox().Tag = StringTable.ObtainableMarkKey();
            P1.Controls.Add(TestObtainableMarkType);
            TestObtainableMarkType.AsComboBox().Items.AddRange(new object[] {StringTable.DefaultOption(), StringTable.AverageMark(), StringTable.LatestMark()});
            TestObtainableMarkType.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestNegativeMark = Alerts.ControlFactory.CreateOptionField(StringTable.PenaltyPercentage(), input, combo, 4);
            TestNegativeMark.Margin = margin;
            P1.Controls.Add(TestNegativeMark);
            FieldValidator TA = new FieldValidator(StringTable.PenaltyPercentage(), false, true);
            // The penalty percentage accepts values from 0 to 100.
            TA.AddRule(new RangeValidator(0, 100, StringTable.GetString11()));
            TestNegativeMark.ValueValidator(TA);
            TestNegativeMark.Caption(TestSettingMessages[StringTable.NegativeMarkKey()][StringTable.Tooltip()]);


            TestMinTimeToSubmit = Alerts.ControlFactory.CreateDropDownField(StringTable.DelayTime(), input, combo, 4);
            TestMinTimeToSubmit.Margin = margin;
            TestMinTimeToSubmit.AsComboBox().Tag = StringTable.DelayTimeKey();
            P1.Controls.Add(TestMinTimeToSubmit);
            // Options are the keys of the delay-time message group in their JSON order, and each
            // option's caption is its own value in that group. Position matters here: the save
            // handler stores index times 25, and LoadValues divides by 25.
            TestMinTimeToSubmit.AsComboBox().Items.AddRange(TestSettingMessages[StringTable.DelayTimeKey()].Keys.ToArray());
            TestMinTimeToSubmit.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestSnapCandidate = Alerts.ControlFactory.CreateDropDownField(StringTable.SnapCandidate(), input, combo, 4);
            TestSnapCandidate.Margin = margin;
            TestSnapCandidate.AsComboBox().Tag = StringTable.SnapCandidateKey();
            P1.Controls.Add(TestSnapCandidate);
            TestSnapCandidate.AsComboBox().Items.AddRange(new object[] {StringTable.SnapCandidateNo(), StringTable.SnapCandidateYes()});
            TestSnapCandidate.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestDetectMalpractice = Alerts.ControlFactory.CreateDropDownField(StringTable.DetectMalpractice(), input, combo, 4);
            TestDetectMalpractice.Margin = margin;
            TestDetectMalpractice.AsComboBox().Tag = StringTable.DetectMalpracticeKey();
            P1.Controls.Add(TestDetectMalpractice);
            TestDetectMalpractice.AsComboBox().Items.AddRange(new object[] {StringTable.DetectMalpracticeNo(), StringTable.DetectMalpracticeYes()});
            TestDetectMalpractice.AsComboBox().SelectedIndexChanged += HandleIndexChanged;

            TestEnableCorrectionDownload = Alerts.ControlFactory.CreateDropDownField(StringTable.DownloadBooklet(), input, combo, 4);
            TestEnableCorrectionDownload.Margin = margin;
            TestEnableCorrectionDownload.AsComboBox().Tag = StringTable.DownloadBookletKey();
            P1.Controls.Add(TestEnableCorrectionDownload);
            TestEnableCorrectionDownload.AsComboBox().Items.AddRange(new object[] {StringTable.No(), StringTable.Yes()});
            TestEnableCorrectionDownload.AsComboBox().SelectedIndexChanged += HandleIndexChanged;
            
            SaveBtn = ControlFactory.CreateRoundButton(StringTable.SaveLabel(), 100, 32, 0, 0, null, Resources.save);

            // A right margin as wide as a whole field keeps the save button on a row of its own
            // until the first resize sets the real margin.
            SaveBtn.Margin = new Padding(margin.Left, margin.Top, input, margin.Bottom);

            P1.Controls.Add(SaveBtn);

            SaveBtn.Click += HandleSaveButtonClick;

            // On every resize, the flow width is set to the page width so the fields rewrap into
            // as many per row as fit.
            itemControl.Resize += delegate
            {
                // Clearing the limit first means the assignment below always counts as a change,
                // even when the width is the same as before.
                P1.MaximumSize = new Size(0, 0);

                P1.MaximumSize = new Size(itemControl.Width, 0);

                // The right margin fills the rest of the row so the button wraps alone: with a
                // 1000-wide page, a 100-wide button and a margin of 8, it is 1000 - 200 - 16 =
                // 784.
                SaveBtn.Margin = new Padding(margin.Left, margin.Top, itemControl.Width - SaveBtn.Width * 2 - margin.Left * 2, margin.Bottom);
                Alerts.ControlFactory.KeepWrappedHeight(P1);
            };
            // Mono sets up the scroll bars only for a panel that has its window (the page is sized
            // before it is shown), and draws them only over fields whose windows came first.
            itemControl.HandleCreated += delegate { itemControl.BeginInvoke((Action)itemControl.PerformLayout); };
        }

        /// <summary>
        /// Shows the caption for the newly selected option. Nothing changes when the Tag has no
        /// message group or the shown text has no entry in it, so such an option leaves the
        /// previous caption in place.
        /// </summary>
        void HandleIndexChanged(object sender, EventArgs e)
        {
            ComboBox C = sender as ComboBox;

            string Tag = C.Tag.ToString();

            if (!TestSettingMessages.ContainsKey(Tag))
            {
                return;
            }

            string message = C.Text;

            // The combo box must sit directly inside its DropDownField for the caption to be set
            // on that field.
            DropDownField parent = C.Parent as DropDownField;

            if (!TestSettingMessages[Tag].ContainsKey(message))
            {
                return;
            }

            parent.Caption(TestSettingMessages[Tag][message]);
        }

        /// <summary>
        /// Saves only when both numeric fields pass their validators; otherwise it returns without
        /// saving.
        /// </summary>
        void HandleSaveButtonClick(object sender, EventArgs e)
        {
            if (!TestObtainableMark.Validate() || !TestNegativeMark.Validate())
            {
                return;
            }

            // Two-option fields store SelectedIndex == 1 as true, so no selection (-1) counts as
            // false. A delay at index 2 is saved as 2 * 25 = 50.
            ServerSettings S = new ServerSettings(true)
            {
                TestAllowLogout = TestAllowLogout.AsComboBox().SelectedIndex == 1,
                TestIncludeUserColumn = TestIncludeUserColumn.AsComboBox().SelectedIndex == 1,
                TestCalculator = TestCalculator.Value(),
                TestQuickView = TestQuickView.Value(),
                TestFullScreen = TestFullScreen.AsComboBox().SelectedIndex == 1,
                TestMode = TestMode.Value(),
                TestObtainableMark = Convert.ToInt32(TestObtainableMark.Value()),
                TestObtainableMarkType = TestObtainableMarkType.Value(),
                TestNegativeMark = Convert.ToDouble(TestNegativeMark.Value()),
                TestMinTimeToSubmit = TestMinTimeToSubmit.AsComboBox().SelectedIndex * 25,
                TestSnapCandidate = TestSnapCandidate.AsComboBox().SelectedIndex == 1,
                TestDetectMalpractice = TestDetectMalpractice.AsComboBox().SelectedIndex == 1,
                TestEnableCorrectionDownload =  TestEnableCorrectionDownload.AsComboBox().SelectedIndex == 1
            };
            
            // The callback receives the save result: true shows a notification, and false shows an
            // error dialog.
            S.SaveAsync(delegate(bool B)
            {
                if (B)
                {
                    Notifier.ShowNotification(StringTable.SaveLabel(), StringTable.GetString53(), null);
                    return;
                }

                ControlFactory.ShowMessageDialog(StringTable.ErrorSettings(), StringTable.SaveLabel(), StringTable.GetString11(), null, null);
            });
        }
        
        /// <summary>
        /// Builds the fields on the first call only, then reloads values on every call so the page
        /// shows the stored settings each time it is activated.
        /// </summary>
        public override void OnActivated()
        {
            if (itemControl == null)
            {
                AddControls();
            }
            
            LoadValues(); 
        }
        
        /// <summary>
        /// Copies the stored settings into the fields; it must run after AddControls. Booleans
        /// become index 0 or 1 through Convert.ToInt32, and text-valued fields are set by their
        /// text.
        /// </summary>
        public void LoadValues() 
        {
            ServerSettings S = new ServerSettings(true);

            // Setting a selection raises SelectedIndexChanged when the index changes, so
            // HandleIndexChanged also refreshes each caption as the values load.
            TestAllowLogout.AsComboBox().SelectedIndex = Convert.ToInt32(S.TestAllowLogout);
            TestIncludeUserColumn.AsComboBox().SelectedIndex = Convert.ToInt32(S.TestIncludeUserColumn);
            TestCalculator.AsComboBox().Text = S.TestCalculator;
            TestQuickView.AsComboBox().Text = S.TestQuickView;
            TestFullScreen.AsComboBox().SelectedIndex = Convert.ToInt32(S.TestFullScreen);
            TestMode.AsComboBox().Text = S.TestMode;
            TestObtainableMark.InnerTextBox().Text = S.TestObtainableMark.ToString();
            TestObtainableMarkType.AsComboBox().Text = S.TestObtainableMarkType;
            TestNegativeMark.InnerTextBox().Text = S.TestNegativeMark.ToString();
            // Integer division maps a stored 50 to index 2; a stored 60 would also give index 2
            // and be saved back as 50.
            TestMinTimeToSubmit.AsComboBox().SelectedIndex = S.TestMinTimeToSubmit / 25;
            TestSnapCandidate.AsComboBox().SelectedIndex = Convert.ToInt32(S.TestSnapCandidate);
            TestDetectMalpractice.AsComboBox().SelectedIndex = Convert.ToInt32(S.TestDetectMalpractice);
            TestEnableCorrectionDownload.AsComboBox().SelectedIndex = Convert.ToInt32(S.TestEnableCorrectionDownload);
        }

        public override string GetName()
        {
            return StringTable.TestSettings();
        }
    }
}
