/*
 * Checks a server for newer server and client builds, downloads them with progress shown in the
 * status panel, and hands the client package to an elevated helper process before the app exits.
 * Also builds themed context menus, which the date-range presets and the dropdown panel fill and
 * open. PageNavigator keeps a list of page definitions in step with the sidebar sections it
 * creates, so one index picks both a page and its section, and it swaps the matching item control
 * into the content area. Toast notifications are capped and timed by message length.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Newtonsoft.Json;
using Animation;
using NiceViews;
using Support;
using Alerts;
using Charting;
using App.Services;
using App.Views;
using TestCentre;
using ControlFactory = Charting.ControlFactory;

namespace Svg.Elements
{
    /// <summary>
    /// Update state lives in the four string fields. getVersionData fills them from the server
    /// reply, and the canUpgrade methods and both download paths read them. So every decision and
    /// download depends on the response callback in CheckForUpdates having run first.
    /// </summary>
    internal class UpdateChecker
    {
        /// <summary>
        /// Parent for every dialog this class shows, except the restart notice after a server-only
        /// update, which passes null.
        /// </summary>
        private Form owner;
        private bool isSilent = false;
        /// <summary>
        /// Filled from the SERVER_PLATFORM key. download() fetches the server executable from it,
        /// and canUpgradeServer needs it to be non-empty.
        /// </summary>
        private string clientDownloadUrl = StringTable.GetString11();
        /// <summary>
        /// Filled from CLIENT_PLATFORM and compared against ServerSettings.ClientVersion in
        /// canUpgradeServer.
        /// </summary>
        private string clientVersion = StringTable.GetString11();
        /// <summary>
        /// Filled from SERVER_PLATFORM_DOWNLOAD. downloadFile fetches the install package from it.
        /// </summary>
        private string appDownloadUrl = StringTable.GetString11();
        /// <summary>
        /// Filled from CLIENT_PLATFORM_MIN and compared against ServerSetup.GetShortIdentity in
        /// canUpgradeApp.
        /// </summary>
        private string appVersion = StringTable.GetString11();

        public UpdateChecker(Form owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// With silent set, the progress item, the failure dialog and the "latest version" dialog
        /// are not shown. An offer to update still appears whenever one of the canUpgrade checks is
        /// true.
        /// </summary>
        public void CheckForUpdates(bool silent)
        {
            this.isSilent = silent;
            string caption = "Check_For_Updates";
            string progressId = StringTable.GetString11();
            // The item id is kept so the response callback can remove exactly this progress entry.
            if (!silent) progressId = StatusPanel.GetInstance().AddItem("Checking_For_Updates", TestCentre.Properties.Resources.update, Lib.ItemAlignment.Center, null);

            ServerApi api = new ServerApi();
            // Everything below runs when the reply arrives, and the first step clears the progress
            // item whatever the outcome.
            api.PostEmpty(delegate (ApiResponse response){
                if(!silent) StatusPanel.GetInstance().RemoveItem(progressId);

                if(!response.IsSuccess()) 
                {
                    if(!silent) ControlFactory.ShowMessageDialog(response.GetMessageText(), caption, StringTable.GetString11(), null, owner);
                    return;
                }

                // Any exception while reading "result" or copying its values, for example a
                // missing key or a null value hitting ToString, is reported as "latest version"
                // instead of as an error.
                try
                {
                    var result = response.GetValue<Dictionary<string, object>>("result");
                    getVersionData(result);
                }
                catch
                {
                    if(!silent) ControlFactory.ShowMessageDialog("You_Have_The_Latest_Version", caption, StringTable.GetString11(), null, owner);
                    return;
                }

                // The cases are checked in this order: no upgrade, then both, then server only.
                // Whatever falls through means only the client package is newer.
                if(!canUpgradeServer() && !canUpgradeApp())
                {
                    if(!silent) {
                        ControlFactory.ShowMessageDialog("You_Have_The_Latest_Version", caption, StringTable.GetString11(), null, owner);
                    }

                    return;
                }
                
                if (canUpgradeServer() && canUpgradeApp())
                {
                    // For both upgrades, the server executable is downloaded and copied first.
                    // Only in download()'s completion continuation does the client package
                    // download start, so the two never run at the same time.
                    ControlFactory.ShowMessageDialog("Update_Available_2_" + appVersion + "_3_" + clientVersion + "_4", caption, "Update", delegate (ModalForm modal){
                        download(delegate (){
                            downloadFile();
                        });
                    }, owner);
                    return;
                }

                if(canUpgradeServer())
                {
                    // A server-only update ends with a restart notice once the copied file is in
                    // place. No installer is launched.
                    ControlFactory.ShowMessageDialog("Update_Server_Available_2_" + clientVersion + "_3", caption, "Update", new Action<ModalForm>(delegate(ModalForm modal) {
                        download(delegate (){
                            ControlFactory.ShowMessageDialog("Restart_Required_Message", "Restart_Required", StringTable.GetString11(), null, null);
                        });
                    }), owner);
                    return;
                }

                // At this point canUpgradeApp alone is true. The package is fetched and then
                // offered for restart.
                ControlFactory.ShowMessageDialog("Update_Client_Available_2_" + appVersion + "_3", caption, "Update", new Action<ModalForm>(delegate(ModalForm modal) {
                    downloadFile();
                }), owner);
            });
        }

        /// <summary>
        /// Keys missing from the reply leave the matching field at its earlier value. A null data
        /// argument or a null entry value throws here and is caught by the caller's catch block.
        /// </summary>
        private void getVersionData(Dictionary<string, object> data)
        {
            if (data.ContainsKey("CLIENT_PLATFORM"))
                clientVersion = data["CLIENT_PLATFORM"].ToString();
            if (data.ContainsKey("SERVER_PLATFORM"))
                clientDownloadUrl = data["SERVER_PLATFORM"].ToString();
            if (data.ContainsKey("CLIENT_PLATFORM_MIN"))
                appVersion = data["CLIENT_PLATFORM_MIN"].ToString();
            if (data.ContainsKey("SERVER_PLATFORM_DOWNLOAD"))
                appDownloadUrl = data["SERVER_PLATFORM_DOWNLOAD"].ToString();
        }

        /// <summary>
        /// Returns true only when both the URL and the offered version are non-empty and the
        /// offered version sorts strictly above the installed client version.
        /// </summary>
        private bool canUpgradeServer()
        {
            if (string.IsNullOrEmpty(clientDownloadUrl) || string.IsNullOrEmpty(clientVersion)) return false;
            ServerSettings ss = ServerSettings.GetInstance();

            return compareVersions(this.clientVersion, ss.ClientVersion) > 0;
        }

        /// <summary>
        /// When both strings parse as System.Version, parts are compared numerically, so "1.10"
        /// beats "1.9". Otherwise the strings are compared as text, which puts "1.10" before "1.9".
        /// A single-part value such as "2" does not parse, so it takes the text path.
        /// </summary>
        private static int compareVersions(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb)) return va.CompareTo(vb);
            return a.CompareTo(b);
        }

        /// <summary>
        /// Compares the offered version with the running build's short identity rather than with
        /// ServerSettings.
        /// </summary>
        private bool canUpgradeApp()
        {
            if (string.IsNullOrEmpty(appDownloadUrl) || string.IsNullOrEmpty(appVersion)) return false;
            ServerSettings ss = ServerSettings.GetInstance();
            return compareVersions(this.appVersion, ServerSetup.GetShortIdentity()) > 0;
        }

        /// <summary>
        /// Downloads the server executable to a temporary .exe and shows percentage progress. It
        /// then overwrites the configured client path on a background thread, resets the settings,
        /// and only then runs act. A download error shows a dialog and returns without running act.
        /// </summary>
        private void download(Action act)
        {
            ServerSettings ss = ServerSettings.GetInstance();
            string tempFileName = Path.GetTempFileName();
            // The .exe path sits beside the .tmp file that GetTempFileName creates and shares its
            // base name.
            tempFileName = Path.Combine(Path.GetDirectoryName(tempFileName), Path.GetFileNameWithoutExtension(tempFileName)+ ".exe");
            string s = StatusPanel.GetInstance().AddItem("Downloading", TestCentre.Properties.Resources.downloading_updates, Lib.ItemAlignment.Center, null);
            RestHelper.DownloadFile(clientDownloadUrl, tempFileName, delegate (WebClient w, DownloadProgressChangedEventArgs e){
                // The multiplication happens before the division so integer math keeps precision.
                // For 512000 of 2048000 bytes, 100*512000/2048000 gives 25, while dividing first
                // would give 0.
                long a = ((100L * e.BytesReceived) / e.TotalBytesToReceive);
                // Converts to thousands of bytes, so 2048000 becomes 2048.
                long totalBytesToReceive = e.TotalBytesToReceive / 1000;
                FlowItem pp = StatusPanel.GetInstance().GetItem(s);
                pp.Text = string.Format("Downloading____KB", totalBytesToReceive) + " " + a + "___Done";
                pp.Draw();
            }, delegate (AsyncCompletedEventArgs e){
                // The progress item is removed before the error check, so it disappears on both
                // success and failure.
                StatusPanel.GetInstance().RemoveItem(s);

                if(e.Error != null)
                {
                    ControlFactory.ShowMessageDialog("Installation_download_error", "Downloading", StringTable.GetString11(), null, owner);
                    return;
                }

                // The copy overwrites any existing file, and the temp file is deleted only after
                // the copy succeeds. The second delegate runs after this work.
                BackgroundRunner.RunInBackground(delegate (){
                    File.Copy(tempFileName, ss.GetClientFullPath(), true);
                    File.Delete(tempFileName);
                }, delegate (){
                    // The settings are reset and rebuilt before act runs, so a chained client
                    // download starts after the new server file is in place.
                    ServerSettings.CLIENT_PRODUCT_VERSION = StringTable.GetString11();
                    new ServerSettings(true);
                    if(act != null) act();
                });
            });
        }

        /// <summary>
        /// Same download-with-progress flow as download(), but the package target gets its own
        /// extension and is not copied anywhere. On success the user is offered a restart that
        /// passes the package path on.
        /// </summary>
        private void downloadFile()
        {
            ServerSettings.GetInstance();
            string tempFileName = Path.GetTempFileName();
            tempFileName = Path.Combine(Path.GetDirectoryName(tempFileName), Path.GetFileNameWithoutExtension(tempFileName) + ".install_file_tt");
            string s = StatusPanel.GetInstance().AddItem("Downloading", TestCentre.Properties.Resources.downloading_updates, Lib.ItemAlignment.Center, null);
            RestHelper.DownloadFile(appDownloadUrl, tempFileName, delegate (WebClient w, DownloadProgressChangedEventArgs e){
                long a = ((100L * e.BytesReceived) / e.TotalBytesToReceive);
                long totalBytesToReceive = e.TotalBytesToReceive / 1000;
                FlowItem pp = StatusPanel.GetInstance().GetItem(s);
                pp.Text = string.Format("Downloading____KB", totalBytesToReceive) + " " + a + "___Done";
                pp.Draw();
            }, delegate (AsyncCompletedEventArgs e){
                StatusPanel.GetInstance().RemoveItem(s);

                if(e.Error != null)
                {
                    ControlFactory.ShowMessageDialog("Installation_download_error", "Downloading", StringTable.GetString11(), null, owner);
                    return;
                }

                // The package is not opened here. restart() passes its path to the helper process.
                ControlFactory.ShowMessageDialog("Installation_files_downloaded_message", "Downloading", "Restart", delegate (ModalForm modal){
                    restart(tempFileName);
                }, owner);
            });
        }

        /// <summary>
        /// Packs the install file path, the app paths, the theme colour and identity values into
        /// JSON. It then launches a helper executable copied from the startup folder with elevation
        /// and closes the app.
        /// </summary>
        private void restart(string installFile) {
            string jsonData = JsonConvert.SerializeObject(new Dictionary<string, string> {
                { "INSTALLATION_FILE", installFile }, 
                { "STARTING_APP", Application.StartupPath},
                { "CURRENT_APP", Application.ExecutablePath },
                { "NAV_SELECTED_COLOR", ColorTranslator.ToHtml(ThemeColors.SecondaryBackground) },
                { "LANG_CODE", AppConfig.ServerExePath },
                { "API_KEY", ServerSetup.GetProductIdentity() }
            });

            // Wraps the JSON in the marker at both ends, and any marker text inside the JSON is
            // first rewritten to the _SEP form. For example, {"A":"x"} becomes
            // APP_JSON_DATA{"A":"x"}APP_JSON_DATA.
            jsonData = "APP_JSON_DATA" + jsonData.Replace("APP_JSON_DATA", "APP_JSON_DATA_SEP") + "APP_JSON_DATA";

            string sourceFile = Path.Combine(Application.StartupPath, AppConfig.DefaultStyle);
            string tempFile = Path.GetTempFileName();
            tempFile = Path.Combine(Path.GetDirectoryName(tempFile), Path.GetFileNameWithoutExtension(tempFile) + ".exe");
            // The helper runs from this temp copy rather than from the startup folder, and any
            // existing copy is overwritten.
            File.Copy(sourceFile, tempFile, true);

            ProcessStartInfo psi = new ProcessStartInfo(tempFile, jsonData)
            {
                Verb = "runas"
            };

            // If the user refuses the elevation prompt, Process.Start throws, and Application.Exit
            // below is never reached.
            Process.Start(psi);

            Application.Exit();
        }
    }

    /// <summary>
    /// Wraps a ContextMenuStrip so that every item gets the base font and accent-tinted icons. Tag
    /// is a free slot for callers and is not read here.
    /// </summary>
    internal class ContextMenuBuilder
    {
        private object tag = null;
        private ContextMenuStrip contextMenu = null;

        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        public ContextMenuStrip ContextMenu()
        {
            return contextMenu;
        }

        public ContextMenuBuilder()
        {
            contextMenu = new ContextMenuStrip()
            {
                Cursor = Cursors.Hand,
                Font = AppFonts.BaseFont
            };
        }

        /// <summary>
        /// The icon is tinted, resized to 20x20, and kept at that size by ImageScaling.None. With a
        /// null action, clicking does nothing.
        /// </summary>
        public ToolStripMenuItem AddItem(string text, Image image, Action action, Keys shortcut = Keys.None)
        {
            ToolStripMenuItem cpi = new ToolStripMenuItem(text);
            cpi.Font = AppFonts.BaseFont;
            if (image != null) cpi.Image = CustomGraphics.ResizeImage(CustomGraphics.Tint(image, ThemeColors.AccentBase), new Size(20, 20), true);
            contextMenu.Items.Add(cpi);
            cpi.ImageScaling = ToolStripItemImageScaling.None;

            cpi.Click += delegate (object sender, EventArgs e)
            {
                if (action != null) action();
            };

            return cpi;
        }

        /// <summary>
        /// Each dictionary key becomes a child item in enumeration order, and clicking it passes
        /// that key text to onSelect. onSelect is invoked without a null check, so it must be
        /// non-null before any child is clicked.
        /// </summary>
        public ToolStripMenuItem AddSubmenuItem(string text, Image image, Dictionary<string, Image> children, Action<string> onSelect)
        {
            int padS = 20;
            ToolStripMenuItem cpi = new ToolStripMenuItem(text);
            cpi.Font = AppFonts.BaseFont;
            if(image != null)cpi.Image = CustomGraphics.ResizeImage(CustomGraphics.Tint(image, ThemeColors.AccentBase), new Size(padS, padS), true);

            foreach (string c in children.Keys)
            {
                Image ss = children[c];
                ToolStripMenuItem mi = new ToolStripMenuItem(c);
                if(ss != null) mi.Image = CustomGraphics.ResizeImage(CustomGraphics.Tint(ss, ThemeColors.AccentBase), new Size(padS, padS), true);
                cpi.DropDownItems.Add(mi);

                mi.ImageScaling = ToolStripItemImageScaling.None;

                // Each foreach iteration has its own c, so every child reports its own key rather
                // than the last one.
                mi.Click += delegate (object sender, EventArgs e)
                {
                    onSelect(c);
                };
            }

            // The parent is added to the menu only after all of its children are attached.
            contextMenu.Items.Add(cpi);
            cpi.ImageScaling = ToolStripItemImageScaling.None;

            return cpi;
        }

        public void AddSeparator() {
            contextMenu.Items.Add(new ToolStripSeparator());
        }

        public void ShowAt(Control control, Point location) {
            contextMenu.Show(control, location);
        }

        /// <summary>
        /// With gravity true, the menu opens below the control with left edges aligned. With it
        /// false, the menu is shifted left by its own width, so a 150-pixel-wide menu opens at
        /// x=-150 and its right edge meets the control's left edge.
        /// </summary>
        public void ShowAligned(Control control, bool gravity) {
            Point pt = new Point();
            if (gravity) pt = new Point(0, control.Height);
            else pt = new Point(-contextMenu.Width, control.Height);
            contextMenu.Show(control, pt);
        }
    }

    /// <summary>
    /// Adds five range presets to a menu. Each one sets the label text when a label is given and
    /// calls callback(text, start, end) with integer timestamps, start first.
    /// </summary>
    internal class DateRangeMenu
    {
        public static void AddPresetItems(ContextMenuBuilder menu, Label label, string suffix, Action<string, int, int> callback)
        {
            menu.AddItem("Today", TestCentre.Properties.Resources.today, delegate () {
                String l = "Today__" + suffix;
                if (label != null) label.Text = l;
                // Flooring to a multiple of 86400 gives the day start counted from the timestamp's
                // origin, not local midnight. With now=1000000, start is 950400, and the end is
                // now plus a day: 1086400.
                int s = (int)TimeConverter.PhpNowTimestamp();
                int d = (s / 86400) * 86400;
                s += 86400;
                if(callback != null) callback(l, d, s);
            }, Keys.None);

            menu.AddItem("Yesterday", TestCentre.Properties.Resources.yesterday, delegate () {
                String l = "Yesterday__" + suffix;
                if (label != null) label.Text = l;
                // The cast applies to the timestamp before dividing. With now=1000000, the floor
                // is 950400, so yesterday runs from 864000 to 950400.
                int s = (int)TimeConverter.PhpNowTimestamp() / 86400 * 86400 - 86400;
                int d = s + 86400;

                if (callback != null) callback(l, s, d);
            }, Keys.None);

            menu.AddItem("Last_30_days", TestCentre.Properties.Resources.last30days, delegate () {
                String l = "Last__" + suffix + "_30_days";
                if (label != null) label.Text = l;
                // Thirty days before the current moment, converted through file time. There is no
                // day rounding at either end.
                int d = (int)Common.CSharpToPhPTime(DateTime.Now.Subtract(TimeSpan.FromDays(30)).ToFileTime());
                int s = (int)TimeConverter.PhpNowTimestamp();

                if (callback != null) callback(l, d, s);
            }, Keys.None);

            menu.AddItem("Last_year", TestCentre.Properties.Resources.last_year, delegate () {
                String l = "Last__" + suffix + "_year";
                if (label != null) label.Text = l;
                // Same as the 30-day preset but 365 days back, again without day rounding.
                int d = (int)Common.CSharpToPhPTime(DateTime.Now.Subtract(TimeSpan.FromDays(365)).ToFileTime());
                int s = (int)TimeConverter.PhpNowTimestamp();

                if (callback != null) callback(l, d, s);
            }, Keys.None);

            menu.AddItem("Custom_date", TestCentre.Properties.Resources.custom_date, delegate () {
                // Builds a small modal with two date pickers. The range is computed only when Show
                // is pressed, and the modal is dismissed first.
                ModalForm d = ControlFactory.CreateModal(ModalSize.SMALL, ModalSize.SMALL);
                DateTimePicker startPicker = CreatePicker();
                DateTimePicker endPicker = CreatePicker();
                d.AddLabel("From", false, ContentAlignment.TopLeft, 0, .3f, false, StringTable.GetString11(), null);
                d.AddControl(startPicker, .7f, false, StringTable.GetString11());
                d.AddLabel("To", false, ContentAlignment.TopLeft, 0, .3f, false, StringTable.GetString11(), null);
                d.AddControl(endPicker, .7f, false, StringTable.GetString11());
                d.Title = "Choose_custom_dates";
                d.AddCancelButton(StringTable.GetString138());

                d.PrependButton("Show", null, delegate (object sender, EventArgs e) {
                    d.Dismiss();
                    DateTime dt = startPicker.Value;
                    int start = (int)Common.CSharpToPhPTime(dt.ToFileTime());
                    dt = endPicker.Value;
                    int end = (int)Common.CSharpToPhPTime(dt.ToFileTime());
                    // The start is floored to its day, and the end is pushed to the last second of
                    // its day. For example, an end of 1000000 becomes 950400+86399=1036799.
                    start = (start / 86400) * 86400;
                    end = ((end / 86400) * 86400) + 86399;
                    string l = "Last__" + suffix + "__from_" + startPicker.Value.ToLocalTime().ToString("_Date") + "____to_" + endPicker.Value.ToLocalTime().ToString("_Date");
                    if (label != null) label.Text = l;
                    if (callback != null) callback(l, start, end);
                }, StringTable.GetString11(), StringTable.GetString11());
                d.ShowDialog();
            }, Keys.None);
        }

        private static DateTimePicker CreatePicker()
        {
            DateTimePicker ee = new DateTimePicker();
            ee.Font = AppFonts.BaseFont;
            return ee;
        }
    }

    /// <summary>
    /// A fixed-height panel with a round toggle button at the left, a selection label beside it and
    /// optional buttons at the right. Clicking the toggle opens the builder's menu below the
    /// button, and callers fill that menu through MenuBuilder().
    /// </summary>
    internal class DropdownPanel
    {
        private Panel panel = null;
        private RoundButton toggleButton = null;
        private Label selectedLabel = null;
        private ContextMenuBuilder menuBuilder = null;

        public Panel Panel()
        {
            return panel;
        }

        public RoundButton ToggleButton()
        {
            return toggleButton;
        }

        public Label SelectedLabel()
        {
            return selectedLabel;
        }

        public ContextMenuBuilder MenuBuilder()
        {
            return menuBuilder;
        }

        private List<RoundButton> buttons = new List<RoundButton>();

        public DropdownPanel()
        {
            BuildLayout();
        }

        /// <summary>
        /// The button sits 8 pixels from the left at the top. The label starts 8 pixels after the
        /// button's right edge, and the panel height is the button's bottom plus 8.
        /// </summary>
        private void BuildLayout() {
            panel = new Panel() {
                Width = 100,
                Height = 40
            };

            int s = 8;
            int top = 0;

            toggleButton = ControlFactory.CreateRoundButton(StringTable.GetString11(), 40, 32, 0, 0, ThemeColors.ReplyColor, TestCentre.Properties.Resources.arrow_down1);
            toggleButton.ImagePad = 4;
            toggleButton.ImageAlign = ContentAlignment.MiddleCenter;
            toggleButton.Text = StringTable.GetString11();
            toggleButton.AnchorTextToImage = true;
            toggleButton.Top = top;
            toggleButton.Left = s;
            panel.Controls.Add(toggleButton);

            selectedLabel = new Label(){
                Font = AppFonts.BaseFont,
                TextAlign = ContentAlignment.MiddleLeft,
                Height = toggleButton.Height,
                Left = toggleButton.Right + s,
                Top = toggleButton.Top,
                Width = 100,
                ForeColor = ThemeColors.DefaultText,
                Text = StringTable.GetString11()
            };

            panel.Controls.Add(selectedLabel);

            menuBuilder = new ContextMenuBuilder();
            panel.Height = toggleButton.Bottom + s;
            toggleButton.Click += OnToggleClick;
        }

        /// <summary>
        /// Only the vertical position is set here. Horizontal placement comes from SetWidth, so
        /// SetWidth must run after buttons are added. BringToFront keeps buttons above the label
        /// they may overlap.
        /// </summary>
        public void AddButton(RoundButton button) {
            buttons.Add(button);
            button.Top = 0;
            panel.Controls.Add(button);
            button.BringToFront();
        }

        /// <summary>
        /// val is a right edge in parent coordinates, which is why panel.Left is subtracted.
        /// Buttons are laid out right to left in the order added: at width 400 with widths 40 and
        /// 30, their left edges are 352 and then 314.
        /// </summary>
        public void SetWidth(int val)
        {
            val -= panel.Left;
            panel.Width = val;
            selectedLabel.Width = val - selectedLabel.Left - 8;

            int r = val;
            foreach (var button in buttons)
            {
                button.Left = r - button.Width - 8;
                r = button.Left;
            }
        }

        private void OnToggleClick(object sender, EventArgs e)
        {
            menuBuilder.ShowAt(toggleButton, new Point(0, toggleButton.Height));
        }
    }

    /// <summary>
    /// pages[i] and sectionGroup.Sections[i] always describe the same page, because AddPage appends
    /// to both. The static instance is whichever navigator was constructed last.
    /// </summary>
    internal class PageNavigator
    {
        private static PageNavigator instance;
        private Control headerHost = null;
        private Control contentHost = null;
        private List<PageDefinition> pages = null;
        private PageDefinition currentPage = null;
        private SectionGroup sectionGroup = null;
        private AnimationStyle animation = null;

        public PageNavigator(Control headerHost, Control contentHost)
        {
            this.headerHost = headerHost;
            this.contentHost = contentHost;

            pages = new List<PageDefinition>();

            sectionGroup = new SectionGroup();
            // Several sections can be open at once. ShowItem picks its page from the group's
            // active section index.
            sectionGroup.AllowMultipleOpen = true;
            headerHost.Controls.Add(sectionGroup.GetPanel());

            instance = this;
        }

        /// <summary>
        /// Item buttons are created in item index order, so a button's index matches the page's
        /// item index. Their expanded height is fixed from the header width at this moment: a
        /// 220-pixel header gives 200.
        /// </summary>
        public void AddPage(PageDefinition page) {
            pages.Add(page);

            ArrowTextButton ss = new ArrowTextButton(page.Title, page.Icon);
            ss.ExpandedHeight = headerHost.Width - 20;

            Section tp = new Section(ss);
            for(int i=0;i<page.ItemCount; i++)
            {
                TintedImageButton tfi = new TintedImageButton(page.GetItemTitle(i), page.GetItemIcon(i), OnItemClick);
                tfi.ExpandedHeight = headerHost.Width - 20;
                tp.AddItem(tfi);
            }

            sectionGroup.AddSection(tp);
        }

        private void OnItemClick(object sender, EventArgs e) {
            TintedImageButton tfi = sender as TintedImageButton;
            ShowItem(tfi);
        }

        /// <summary>
        /// Matches against GetTitle(), not the Title property, trimming only the input and ignoring
        /// case. It returns -1 when nothing matches, and a null str throws.
        /// </summary>
        public int IndexOfPage(string str) {
            int i = 0;
            foreach (PageDefinition ss in pages)
            {
                if (ss.GetTitle().Equals(str.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }

                i++;
            }

            return -1;
        }

        /// <summary>
        /// An unknown page returns quietly. The item index is passed on to SelectItem without being
        /// checked.
        /// </summary>
        public void NavigateTo(string ss, string str, bool expand=false) {
            int ii = IndexOfPage(ss);
            if (ii < 0) return;
            int ib = pages[ii].IndexOfItem(str);

            SelectItem(ii, ib, expand);
        }

        /// <summary>
        /// With expand set, a collapsed section is opened before its item's OnSelect runs.
        /// </summary>
        public void SelectItem(int ii, int ib, bool expand=false) {
            Section tp = sectionGroup.Sections[ii];
            if(expand && !tp.IsExpanded) tp.Toggle();
            tp.GetItem(ib).OnSelect();
        }
        
        /// <summary>
        /// The status label is updated before the item control is requested, so a null control
        /// still leaves the new status text. The first page shown is placed directly without
        /// activation callbacks. Later switches animate: the first delegate deactivates on the
        /// previous page and activates on the new one, and the second calls OnItemShown.
        /// </summary>
        public void ShowItem(TintedImageButton tfi) {
            int pgId = sectionGroup.GetActiveSectionIndex();
            PageDefinition qs = pages[pgId];

            string msg = qs.Title + ": " + tfi.Caption;

            ServerStatusMonitor.GetInstance().StatusLabel.Text = msg;
            ServerStatusMonitor.GetInstance().StatusLabel.Draw();
            
            Control targ = qs.CreateItemControl(tfi.GetIndex());
            if (targ == null) return;

            // The new control is sized to fill the content host exactly.
            targ.Width = contentHost.Width;
            targ.Height = contentHost.Height;
            targ.Top = 0;
            targ.Left = 0;

            if (currentPage == null)
            {
                contentHost.Controls.Clear();
                contentHost.Controls.Add(targ);
                this.currentPage = qs;
            }
            else
            {
                // A style holds one run's canvas and frames: a run that ends disposes its last
                // frame, so a page switch within another's run needs its own style.
                animation = new PageSlide(AnimationStyle.SlideDirection.LeftToRight, AnimationStyle.SlidePath.Diagonal, false);
                ControlAnimation aab = new ControlAnimation(contentHost, targ, this.animation, delegate (object sender, EventArgs e) {
                    if(currentPage != null)
                        currentPage.OnItemDeactivated(tfi.GetIndex());
                    this.currentPage = qs;
                    qs.OnItemActivated(tfi.GetIndex());
                }, delegate(object sender, EventArgs e) {
                    qs.OnItemShown(tfi.GetIndex());
                });
                aab.Start();
            }
        }

        public Form FindHostForm()
        {
            return headerHost.FindForm();
        }

        public static PageNavigator GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Swallows every exception, including the case where no navigator has been constructed yet
        /// and GetInstance returns null.
        /// </summary>
        public static void NavigateToPage(string mod, string page, bool expand = false)
        {
            try
            {
                GetInstance().NavigateTo(mod, page, expand);
            }
            catch { }
        }
    }
		
		/// <summary>
		/// Base for a page's items. The label and icon feed the sidebar buttons, and GetName is the
		/// key that IndexOfItem matches. The activation hooks do nothing unless a subclass
		/// overrides them.
		/// </summary>
		internal abstract class PageItemBase
		{
			protected Control itemControl = null;
			private string label = StringTable.GetString11();
			private System.Drawing.Image icon = null;
		
			public abstract string GetName();
		
			public Control ItemControl()
			{
				return itemControl;
			}

			public string Label
			{
				get { return label; }
				set { label = value; }
			}

			public System.Drawing.Image Icon
			{
				get { return icon; }
				set { icon = value; }
			}

			public PageItemBase(string text, System.Drawing.Image image)
			{
				Label = text;
				Icon = image;
			}
			
			public virtual void OnActivated()
			{}
			
			public virtual void OnDeactivated()
			{}
		}
	
	
		/// <summary>
		/// A page's items list order defines the item indexes that the navigator buttons and
		/// CreateItemControl use. Title feeds the sidebar header, while GetTitle is what
		/// IndexOfPage matches.
		/// </summary>
		internal abstract class PageDefinition
		{
			protected const int DefaultSpacing = 10;
		
			protected System.Collections.Generic.List<PageItemBase> items = new System.Collections.Generic.List<PageItemBase>();
			protected string title = StringTable.GetString11();
			protected System.Drawing.Image image = null;
		
			public abstract Control CreateItemControl(int index);
		
			public abstract string GetTitle();
		
			public string Title
			{
				get { return title; }
			}

			public System.Drawing.Image Icon
			{
				get { return image; }
			}

			public int ItemCount
			{
				get { return items.Count; }
			}

			public PageDefinition(string title, System.Drawing.Image image)
			{
				this.title = title;
				this.image = image;
			}
			
			/// <summary>
			/// An index outside the items list throws ArgumentOutOfRangeException.
			/// </summary>
			public string GetItemTitle(int index)
			{
				return items[index].Label;
			}
			
			public System.Drawing.Image GetItemIcon(int index)
			{
				return items[index].Icon;
			}
			
			public virtual void OnItemDeactivated(int a)
			{}
			
			public virtual void OnItemShown(int a)
			{}
			
			public virtual void OnItemActivated(int a)
			{}
			
			/// <summary>
			/// Matches GetName() rather than Label, trimming the input and ignoring case, and
			/// returns -1 when there is no match.
			/// </summary>
			public virtual int IndexOfItem(string str)
			{
				int i = 0;
				foreach (PageItemBase ss in items)
				{
					if (ss.GetName().Equals(str.Trim(), StringComparison.OrdinalIgnoreCase))
					{
						return i;
					}
					
					i++;
				}
				
				return -1;
			}
		}

		internal class Notifier
		{
			public static void ShowNotification(string title, string message, System.Drawing.Image image = null)
			{
				// Drops the notification silently when three or more toasts are already active.
				if (ToastManager.GetInstance(400, Lib.ItemAlignment.Right).GetActiveCount() > 2) return;

				// Allows one second per 15 characters, clamped to 6–20 seconds. A 150-character
				// message shows for 10000 ms, a 30-character one for 6000 ms and a 600-character
				// one for 20000 ms. A null message throws here.
				int duration = message.Length / 15;
				duration = Math.Max(6, Math.Min(20, duration)) * 1000;

				PopupOptions options = new PopupOptions();
				options.WithTitle(title).WithMessage(message);
				// With no image given, the application logo is used.
				options.WithImage(image == null ? AppConfig.LogoImage : image).WithDuration(duration);
				ToastManager.GetInstance(400, Lib.ItemAlignment.Right).Show(options);
			}
		}
	}
