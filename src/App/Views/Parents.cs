/*
 * Builds the settings page and its server panel. The panel creates its controls once, on first
 * activation, then fills them from a settings cache and from a fresh ServerSettings object in each
 * handler. From the panel the user can change the refresh interval, replace the logo, and download
 * or upload the client program. An upload goes from a file dialog to a product-name check and a
 * confirmation dialog, then to ServerCallbackState.OnConfirm, which copies the file in the
 * background before refreshing the panel and showing a notice. SettingsPage2 holds the three pages
 * and activates one before returning its control.
 */
using NiceViews;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Alerts;
using App.Services;
using Charting;
using Support;
using Svg.Elements;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace App.Views
{
    class ServerSettingsPanel : PageItemBase
    {
        public const String ServerEntryPoint = "Server";
        /// <summary>
        /// Each key is a setting key; RefreshValues looks the key up in SettingsCache and writes
        /// the found value as that bar's right text.
        /// </summary>
        Dictionary<string, TwoToneBar> headerBars = new Dictionary<string, TwoToneBar>();
        FlowLayoutPanel flowPanel;
        RoundButton editButton;
        ComboBox refreshIntervalBox;
        PictureBox logoPicture;
        TwoToneBar clientBar;
        RoundButton downloadButton, uploadButton;
        public ServerSettingsPanel(string name, Image icon) : base(name, icon) { }
        /// <summary>
        /// Called only from OnActivated while itemControl is null, so it runs once per panel. It
        /// must run before RefreshValues, which uses refreshIntervalBox and clientBar set here.
        /// </summary>
        void BuildControls()
        {
            // The flow panel grows and shrinks to fit its content, so this outer panel's
            // AutoScroll shows scrollbars once the content outgrows it.
            itemControl = new Panel() { Width = 100, Height = 50, AutoScroll = true };
            flowPanel = new FlowLayoutPanel() { FlowDirection = FlowDirection.TopDown, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Padding = new Padding(16) };
            itemControl.Controls.Add(flowPanel);
            int spacing = 8;
            int barWidth = 600;
            int barHeight = 40;
            int captionSize = 25;
            // Captions are set now; the right-hand values come later from RefreshValues.
            headerBars[StringTable.SettingKey1()] = ControlFactory.CreateHeaderBar(StringTable.SettingLabel1(), barWidth, barHeight, captionSize);
            headerBars[StringTable.SettingKey2()] = ControlFactory.CreateHeaderBar(StringTable.SettingLabel2(), barWidth, barHeight, captionSize);
            headerBars[StringTable.SettingKey3()] = ControlFactory.CreateHeaderBar(StringTable.SettingLabel3(), barWidth, barHeight, captionSize);
            headerBars[StringTable.SettingKey4()] = ControlFactory.CreateHeaderBar(StringTable.SettingLabel4(), barWidth, barHeight, captionSize);
            // The same margin of 8 on every side is shared by most controls below, which keeps
            // their spacing even.
            Padding margin = new Padding(spacing);
            foreach (TwoToneBar bar in headerBars.Values)
            {
                bar.Margin = margin;
                flowPanel.Controls.Add(bar);
            }
            editButton = ControlFactory.CreateRoundButton(StringTable.GetString117(), 100, 32, 0, 0, null, TestCentre.Properties.Resources.edit);
            editButton.Margin = margin;
            flowPanel.Controls.Add(editButton);
            editButton.Click += OnEditClick;
            refreshIntervalBox = ControlFactory.CreateDropDown(200, 0, 0, null);
            refreshIntervalBox.Items.AddRange(new object[] { StringTable.IntervalOption1(), StringTable.GetString161(), StringTable.IntervalOption3(), StringTable.IntervalOption4(), StringTable.IntervalOption5(), StringTable.IntervalOption6(), StringTable.IntervalOption7(), StringTable.IntervalOption8(), StringTable.IntervalOption9(), StringTable.IntervalOption10(), StringTable.IntervalOption11(), StringTable.IntervalOption12() });
            // A starting selection only; RefreshValues overwrites the text with the saved
            // interval.
            refreshIntervalBox.SelectedIndex = 3;
            FilledTextBox intervalHolder = ControlFactory.CreateDialogButton(refreshIntervalBox, StringTable.RefreshIntervalLabel(), barWidth, 40, 0);
            intervalHolder.Margin = margin;
            flowPanel.Controls.Add(intervalHolder);
            // The handler is attached after SelectedIndex is set, so this initial selection does
            // not trigger a save.
            refreshIntervalBox.SelectedIndexChanged += OnRefreshIntervalChanged;
            logoPicture = new PictureBox() { Width = 200, Height = 200, SizeMode = PictureBoxSizeMode.Zoom, Margin = margin };
            // Each ServerSettings here is a new object; the panel keeps none, so every handler
            // rereads the settings.
            ServerSettings settings = new ServerSettings(true);
            logoPicture.Image = CustomGraphics.ImageFromFile(settings.GetLogoFullPath());
            flowPanel.Controls.Add(logoPicture);
            RoundButton logoButton = ControlFactory.CreateRoundButton(StringTable.ChangeLogoText(), 120, 32, 0, 0, null, TestCentre.Properties.Resources.edit);
            logoButton.Margin = margin;
            flowPanel.Controls.Add(logoButton);
            logoButton.Click += OnChangeLogoClick;
            clientBar = ControlFactory.CreateHeaderBar(settings.ClientProductName, barWidth, barHeight, 60);
            clientBar.RightText = StringTable.ClientVersionPrefix() + settings.ClientVersion;
            // The larger top margin of 40 sets the client section apart from the logo controls
            // above it.
            clientBar.Margin = new Padding(margin.Left, 40, margin.Right, margin.Bottom);
            flowPanel.Controls.Add(clientBar);
            FlowLayoutPanel clientButtons = new FlowLayoutPanel() { FlowDirection = FlowDirection.LeftToRight, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Margin = margin };
            downloadButton = ControlFactory.CreateRoundButton(StringTable.DownloadClientText(), 120, 32, 0, 0, null, TestCentre.Properties.Resources.downloading_updates);
            downloadButton.Margin = new Padding(0, 0, 10, 0);
            clientButtons.Controls.Add(downloadButton);
            uploadButton = ControlFactory.CreateRoundButton(StringTable.UploadClientTitle(), 120, 32, 0, 0, null, TestCentre.Properties.Resources.upload);
            clientButtons.Controls.Add(uploadButton);
            flowPanel.Controls.Add(clientButtons);
            downloadButton.Click += OnDownloadClick;
            uploadButton.Click += OnUploadClick;
        }
        /// <summary>
        /// Creates a 200-wide drop-down with the given options and wraps it in a labelled holder of
        /// the given width. It appends the holder to flowPanel, so BuildControls must have run
        /// first, and it returns the box so the caller can attach handlers.
        /// </summary>
        ComboBox AddComboBox( string label, string[] options, int width, Padding margin )
        {
            ComboBox box = ControlFactory.CreateDropDown(200, 0, 0, null);
            box.Items.AddRange(options);
            FilledTextBox holder = ControlFactory.CreateDialogButton(box, label, width, 40, 0);
            holder.Margin = margin;
            flowPanel.Controls.Add(holder);
            return box;
        }
        /// <summary>
        /// Replaces the server logo with a chosen image, saves it as PNG at the logo path, and
        /// updates both this panel and the status monitor's logo label.
        /// </summary>
        void OnChangeLogoClick(object sender, EventArgs e)
        {
            Image image = CustomGraphics.PromptAndFetchImage();
            // A cancelled prompt, or an image with zero width, leaves the logo unchanged.
            if (image == null || image.Size.Width == 0 ) return;
            int maxSize = 800;
            // For example, a 1600x400 or a 900x900 image is resized to fit an 800x800 box, while a
            // 600x600 image is saved as it is.
            if (image.Width > maxSize || image.Height > maxSize)
                image = CustomGraphics.ResizeImage(image, new Size(maxSize, maxSize), true);
            ServerSettings settings = new ServerSettings(true);
            string logoPath = settings.GetLogoFullPath();
            // The current logo is loaded before the file is overwritten, so the catch block can
            // write it back if saving or updating the display throws.
            Image previous = CustomGraphics.ImageFromFile(logoPath);
            try
            {
                image.Save(logoPath, System.Drawing.Imaging.ImageFormat.Png);
                logoPicture.Image = image;
                ServerStatusMonitor.GetInstance().LogoLabel().Image = image;
                ServerStatusMonitor.GetInstance().LogoLabel().Draw();
            }
            catch
            {
                previous.Save(logoPath, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Only the old image is disposed; the new one stays in use by logoPicture and the logo
            // label.
            previous.Dispose();
        }
        void OnRefreshIntervalChanged(object sender, EventArgs e)
        {
            ServerSettings settings = new ServerSettings(true);
            // Every interval option's text must be a whole number, because Convert.ToInt32 throws
            // FormatException on any other text.
            settings.RefreshInterval = Convert.ToInt32(refreshIntervalBox.Text);
            settings.SaveAsync(null);
        }
        public override void OnActivated()
        {
            // Controls are built lazily on the first activation; every activation reloads the
            // values.
            if (itemControl == null) BuildControls();
            RefreshValues();
        }
        public void RefreshValues()
        {
            foreach (string key in headerBars.Keys)
            {
                TwoToneBar bar = headerBars[key];
                TestCentre.SettingsTable setting = SettingsCache.FindSetting(key);
                // A key missing from the cache leaves that bar's earlier text in place.
                if (setting != null)
                    bar.RightText = setting.Value;
            }
            ServerSettings settings = new ServerSettings(true);
            refreshIntervalBox.Text = settings.RefreshInterval.ToString();
            // This rereads the version, so it changes after a client upload that changed the
            // stored version.
            clientBar.RightText = StringTable.ClientVersionPrefix() + settings.ClientVersion;
        }
        void DownloadClient()
        {
            ClientFileSaver.SaveClient();
        }
        /// <summary>
        /// Carries the paths and owner from UploadClient to the confirmation callback, which runs
        /// after the dialog has closed.
        /// </summary>
        sealed class ServerCallbackState
        {
            public ServerSettingsPanel owner;
            public string sourcePath;
            public string targetPath;
            /// <summary>
            /// An optional copy routine; if it is null, OnConfirm stores CopyClient here on first
            /// use.
            /// </summary>
            public Func<bool> copyClient;
            public void OnConfirm( ModalForm form )
            {
                // A status entry is shown while the copy runs, and the completion callback removes
                // it whether or not the copy succeeded.
                string statusItem = StatusPanel.GetInstance().AddItem(StringTable.CopyingClientStatus(), null, Lib.ItemAlignment.Center, null);
                BackgroundRunner.RunInBackground<bool>(copyClient ?? (copyClient = CopyClient), delegate (bool copied)
                {
                    StatusPanel.GetInstance().RemoveItem(statusItem);
                    if (copied)
                    {
                        // Refreshes the owner so the client bar shows the version stored after the
                        // copy.
                        owner.RefreshValues();
                        Notifier.ShowNotification(StringTable.UploadClientTitle(), StringTable.ClientUpdatedMessage(), null);
                    }
                    else
                    {
                        Notifier.ShowNotification(StringTable.UploadClientTitle(), StringTable.ClientUpdateFailedMessage(), null);
                    }
                });
            }
            /// <summary>
            /// Overwrites the target file with the chosen file and sets the static client version
            /// from the string table. Any exception makes it return false instead of propagating.
            /// </summary>
            public bool CopyClient()
            {
                try
                {
                    System.IO.File.Copy(sourcePath, targetPath, true);
                    ServerSettings.CLIENT_PRODUCT_VERSION = StringTable.GetString11();
                    return true;
                }
                catch { }
                return false;
            }
        }
        /// <summary>
        /// Lets the user pick a client file. A file whose product name does not match the expected
        /// one gets a message and nothing more; otherwise a confirmation dialog shows the current
        /// and new versions and calls state.OnConfirm to do the copy.
        /// </summary>
        void UploadClient()
        {
            ServerCallbackState state = new ServerCallbackState() { owner = this };
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = StringTable.ClientFileFilter();
            dialog.Title = StringTable.ClientFileDialogTitle();
            DialogResult result = dialog.ShowDialog();
            // Both OK and Yes count as acceptance; any other result ends the upload silently.
            if (result == DialogResult.OK || result == DialogResult.Yes)
            {
                ServerSettings settings = new ServerSettings(true);
                state.targetPath = settings.GetClientFullPath();
                state.sourcePath = dialog.FileName;
                System.Diagnostics.FileVersionInfo version = System.Diagnostics.FileVersionInfo.GetVersionInfo(state.sourcePath);
                // The product name is compared without regard to case, so a name that differs only
                // in letter case still passes.
                if (!string.Equals(version.ProductName, StringTable.ExpectedClientProduct(), StringComparison.OrdinalIgnoreCase))
                {
                    ControlFactory.ShowMessageDialog(StringTable.InvalidClientFileMessage(), StringTable.UploadClientTitle(), StringTable.GetString11(), null, null);
                    return;
                }
                ControlFactory.ShowMessageDialog(StringTable.ReplaceClientPrompt1() + settings.ClientVersion + StringTable.ReplaceClientPrompt2() + version.ProductVersion + StringTable.ReplaceClientPrompt3(), StringTable.UploadClientTitle(), StringTable.UploadClientTitle(), state.OnConfirm, null);
            }
        }
        public override string GetName()
        {
            return StringTable.ServerPageTitle();
        }
        void OnEditClick(object sender, EventArgs e)
        {
            // The dialog calls OnSettingsClosed with whether the settings were saved.
            ServerSetup.ShowSettingsDialog(OnSettingsClosed);
        }

        void OnSettingsClosed(bool saved)
        {
            // Values are reloaded only after a save; closing without saving leaves the panel as it
            // was.
            if (saved)
                RefreshValues();
        }
        void OnDownloadClick(object sender, EventArgs e)
        {
            DownloadClient();
        }
        void OnUploadClick(object sender, EventArgs e)
        {
            UploadClient();
        }
    }
    /// <summary>
    /// Groups the server, SMS and help pages, at indexes 0, 1 and 2, under one settings title.
    /// </summary>
    class SettingsPage2 : PageDefinition
    {
        public const String SettingsPageName = "Settings";
        public SettingsPage2() : base(StringTable.SettingsTitle(), TestCentre.Properties.Resources.settings)
        {
            items.Add(new ServerSettingsPanel(StringTable.ServerPageTitle(), TestCentre.Properties.Resources.server));
            items.Add(new SmsForm(StringTable.SmsPageTitle(), TestCentre.Properties.Resources.sms));
            items.Add(new HelpPage(StringTable.HelpPageTitle(), TestCentre.Properties.Resources.help));
        }
        public override string GetTitle()
        {
            return StringTable.SettingsTitle();
        }
        /// <summary>
        /// An index below the item count activates that item and returns its control. Any larger
        /// index, such as 3, gets an empty placeholder panel.
        /// </summary>
        public override Control CreateItemControl(int index)
        {
            if (items.Count > index)
            {
                // Activation comes first because ServerSettingsPanel creates its itemControl
                // inside OnActivated, so the control must exist before it is fetched.
                items[index].OnActivated();
                return items[index].ItemControl();
            }
            return new Panel() { BackColor = Color.BlanchedAlmond };
        }

    }
}
