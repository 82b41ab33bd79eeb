/*
 * Main window of the test centre. The constructor places the server status strip under the menu,
 * with the page list and content area below it and a status panel at the bottom. It registers the
 * pages with a PageNavigator, builds the tutorial menu from an embedded JSON resource, styles the
 * top menus, and wires up server, notification and remoting hooks. Form1_Load picks the starting
 * page, switches the servers on, and opens settings on a first run. Form1_Resize keeps every panel
 * fitted to the client area, and Form1_FormClosing disconnects the hubs and stops the servers.
 * Most menu handlers hand off to static helpers for templates, backups and client downloads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using Newtonsoft.Json;
using Support;
using Alerts;
using Charting;
using App.Services;
using Svg.Elements;
using App.Views;
using PageNavigator = Svg.Elements.PageNavigator;
using ControlFactory = Charting.ControlFactory;

namespace TestCentre
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Set to the most recently constructed Form1 so other code can reach the window. It stays
        /// null until the constructor runs.
        /// </summary>
        public static Form1 FormInstance = null;


        ServerStatusMonitor serverStatusMonitor = null;
        PageNavigator pageNavigator = null;

        HomeScreen homeScreen = null;
        ContentSection contentSection = null;
        CandidateModule candidateModule = null;
        TestsTab testsTab = null;
        ScorecardPage2 scorecardPage = null;
        LectureMenuTab lectureMenuTab = null;
        DevicePage devicePage = null;
        LicensePage licensePage = null;
        SettingsPage2 settingsPage = null;

        public Form1()
        {
            // Must come first, because every line below uses controls that InitializeComponent
            // creates.
            InitializeComponent();

            FormInstance = this;

            AlertDialog.SetIcon(AppConfig.GetLogoImage());
            this.Icon = AppConfig.GetLogoIcon();

            serverStatusMonitor = ServerStatusMonitor.GetInstance();
            // The strip panel takes the height of the monitor's panel, and both panels below are
            // then moved to the strip's bottom edge. These assignments only give a gap-free layout
            // in this order.
            this.ToolStripPanel2.Controls.Add(serverStatusMonitor.GetPanel().GetOuterPanel());
            this.ToolStripPanel2.Height = serverStatusMonitor.GetPanel().GetOuterPanel().Height;
            this.ToolStripPanel2.Top = this.menuStrip1.Bottom;
            this.MainSplitContainer_Panel1.Top = this.ToolStripPanel2.Bottom;
            this.MainSplitContainer.Top = this.ToolStripPanel2.Bottom;
            this.MainSplitContainer_Panel1.BackColor = ThemeColors.SelectionBackground;
            this.MainSplitContainer_Panel1.AutoScroll = true;
            // The navigator is handed the left list panel and the right content panel, and the
            // pages are added to it just below.
            this.pageNavigator = new PageNavigator(this.MainSplitContainer_Panel1, this.MainSplitContainer);

            this.homeScreen = new HomeScreen();
            this.contentSection = new ContentSection();
            this.candidateModule = new CandidateModule();
            this.testsTab = new TestsTab();
            this.scorecardPage = new ScorecardPage2();
            this.lectureMenuTab = new LectureMenuTab();
            this.devicePage = new DevicePage();
            this.licensePage = new LicensePage();
            this.settingsPage = new SettingsPage2();

            pageNavigator.AddPage(homeScreen);
            pageNavigator.AddPage(contentSection);
            pageNavigator.AddPage(candidateModule);
            pageNavigator.AddPage(testsTab);
            pageNavigator.AddPage(scorecardPage);
            pageNavigator.AddPage(lectureMenuTab);
            pageNavigator.AddPage(devicePage);
            pageNavigator.AddPage(licensePage);
            pageNavigator.AddPage(settingsPage);

            // The status panel is added here without a position. Form1_Resize sizes it and pins it
            // to the bottom edge.
            this.Controls.Add(StatusPanel.GetInstance().Panel().GetOuterPanel());

            // Each outer key of the tutorials JSON becomes a submenu under Tutorial. Each inner
            // key becomes an item in that submenu, and its value is stored in the item's Tag for
            // TutorialClickHandler. For example, {"Basics": {"Intro": "x"}} yields Tutorial >
            // Basics > Intro with Tag "x".
            var dict = Newtonsoft.Json.JsonConvert.
                DeserializeObject<Dictionary<string, Dictionary<string, string>>>(Properties.Resources.tutorials);

            foreach (string key in dict.Keys)
            {
                var innerdict = dict[key];

                var tool = new ToolStripMenuItem(key);

                foreach (string innerkey in innerdict.Keys)
                {
                    string innervalue = innerdict[innerkey];
                    var item = tool.DropDownItems.Add(innerkey);
                    item.Tag = innervalue;
                    item.Click += new EventHandler(TutorialClickHandler);
                }

                this.HelpHelpToolStripMenuItem.DropDownItems.Add(tool);
            }

            ServerManager.GetInstance();

            // ServerStatusChanged runs whenever the monitor reports a new state.
            ServerStatusMonitor.GetInstance().StateChanged += new Action<bool>(ServerStatusChanged);
            this.menuStrip1.BackColor = ThemeColors.SecondaryBackground;
            this.menuStrip1.Cursor = Cursors.Hand;

            // At this point the strip holds only the five items from the designer, all of them
            // ToolStripMenuItem, so the cast never yields null. Opening a drop-down turns its text
            // black, and closing it restores the theme colour.
            foreach (var item in this.menuStrip1.Items)
            {
                var menu = (item as ToolStripMenuItem);
                menu.ForeColor = ThemeColors.SecondaryForeground;
                menu.Font = AppFonts.BaseFont;
                menu.DropDownOpened += new EventHandler(Menu_DropDownOpened);
                menu.DropDownClosed += new EventHandler(Menu_DropDownClosed);
            }


            Text = ServerSetup.GetProductIdentity();

            this.serverStatusMonitor.NotificationItem().Clicked += new EventHandler(NotificationItem_Click);
            RemotingHost.RegisterRequestChannel(RemotingHost.GetDefaultPort());
            SettingsCache.SetLastLaunchTime();
            // The notification count is refreshed from both the remote and the local notification
            // channel. Form1_FormClosing disconnects both.
            ProgressHub.Subscribe(StringTable.GetNotificationChannel(), new Action(serverStatusMonitor.SubscribeNotificationCount));
            ProgressHub.SubscribeLocal(StringTable.GetNotificationChannel(), new Action(serverStatusMonitor.SubscribeNotificationCount));
        }

        private void ShowNotifications()
        {
            NotificationDialogs.ShowNotifications(this);
        }

        private void NotificationItem_Click(object sender, EventArgs e)
        {
            ShowNotifications();
        }

        /// <summary>
        /// Skips items whose Tag is null or empty. Otherwise it passes the Tag text to
        /// Process.Start, which opens it with the shell.
        /// </summary>
        private void TutorialClickHandler(object sender, EventArgs e)
        {
            var item = sender as ToolStripItem;

            if (item.Tag == null || string.IsNullOrEmpty(item.Tag.ToString()))
                return;

            Process.Start(item.Tag.ToString());
        }
        private void Menu_DropDownOpened(object sender, EventArgs e)
        {
            (sender as ToolStripItem).ForeColor = Color.Black;
        }
        private void Menu_DropDownClosed(object sender, EventArgs e)
        {
            (sender as ToolStripItem).ForeColor = ThemeColors.SecondaryForeground;
        }

        /// <summary>
        /// Only a true state starts the server host. A false state does nothing here, and the host
        /// is stopped in Form1_FormClosing.
        /// </summary>
        private void ServerStatusChanged(bool status)
        {
            if (status)
            {
                ServerHost.GetInstance().Start();
            }
        }

        /// <summary>
        /// Both lower panels fill the height left between their top and the status panel. For
        /// example, a client height of 485, a top of 71 and a status height of 20 leave 394. The
        /// content panel also stretches to the right edge, and the status panel spans the full
        /// width along the bottom.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            var rc = StatusPanel.GetInstance();
            var height = rc.Panel().GetOuterPanel().Height;

            this.MainSplitContainer_Panel1.Height = ClientSize.Height - MainSplitContainer_Panel1.Top - height;
            this.MainSplitContainer.Height = ClientSize.Height - MainSplitContainer.Top - height;
            this.MainSplitContainer.Width = ClientSize.Width - this.MainSplitContainer.Left;
            this.ToolStripPanel2.Width = ClientSize.Width;
            rc.Panel().GetOuterPanel().Width = ClientSize.Width;
            rc.Panel().GetOuterPanel().Top = ClientSize.Height - height;

            ResizeHandler.StretchAllWidth_Resize(this.ToolStripPanel2, null);
            ResizeHandler.StretchAllHeight_Resize(this.MainSplitContainer, null);
            ResizeHandler.StretchAllWidth_Resize(this.MainSplitContainer, null);
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Called before the toggle below, so a page is already selected when the servers
            // start.
            PageNavigator.GetInstance().SelectItem(0, 0, true);

            // Switches the servers on once the form is shown: the toggle starts off, and its click
            // handler starts the database and the web server.
            serverStatusMonitor.ServerToggle().Toggle();

            // On a first run, the settings dialog opens after the servers have been switched on.
            if (AppConfig.FirstRun)
            {
                ServerSetup.ShowSettingsDialog(null);
            }
        }

        private void ExitTestCentreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void MainMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
                    
        }

        /// <summary>
        /// Disconnects both hubs before stopping the server host and shutting down the server
        /// manager. The close is never cancelled.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            ProgressHub.Disconnect();
            ProgressHub.DisconnectLocal();
            ServerHost.GetInstance().Stop();
            ServerManager.GetInstance().Shutdown();
        }

        private void MainSplitContainer_Paint(object sender, PaintEventArgs e)
        {

        }

        private void MainSplitContainer_Panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void ToolStripPanel2_Paint(object sender, PaintEventArgs e)
        {

        }

        private void CandidatesExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveCandidatesExcelTemplate();
        }

        private void CandidatesCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveCandidatesCsvTemplate();
        }

        private void TestExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveTestExcelTemplate();
        }

        private void TestCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveTestCsvTemplate();
        }

        private void ScheduleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates a new editor with a null second argument on each click. The notice item uses
            // the same kind of editor but opens its notice dialog instead.
            var editor = new TestScheduleEditor(this, null);
            editor.ShowInfoDialog();
        }

        private void BackupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupManager.ShowBackupDialog(this);
        }

        private void RestoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupManager.ShowRestoreDialog(this);
        }

        private void ClearDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupManager.ShowClearDialog(this);
        }

        private void CheckForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var updateChecker = new UpdateChecker(this);
            updateChecker.CheckForUpdates(false);
        }

        private void SaveClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientFileSaver.SaveClient();
        }

        private void SaveContentEditorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientFileSaver.SaveContentEditor();
        }

        private void SaveMicrosoftDistToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientFileSaver.SaveMicrosoftDist();
        }

        private void HelpHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void NoticeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var editor = new TestScheduleEditor(this, null);
            editor.ShowNoticeDialog();
        }

        private void SaveAndroidClientToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientFileSaver.SaveAndroidClient();
        }

        private void LectureExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveLectureExcelTemplate();
        }

        private void LectureCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveLectureCsvTemplate();
        }

        private void ClearImagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The confirm callback hands ImageStore.RunAsync a delegate that shows the
            // cleanup-done notification. Closing the dialog without confirming starts nothing.
            ControlFactory.ShowMessageDialog(StringTable.GetCleanupMessage(), StringTable.GetCleanupTitle(), StringTable.GetConfirmText(),
                modal => ImageStore.RunAsync(() => Notifier.ShowNotification(StringTable.GetCleanupTitle(), StringTable.GetCleanupDoneMessage(), null)),
                this);
        }

        private void DeleteDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            BackupManager.ShowDeleteDialog(this);
        }

        private void ScorecardExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveScorecardExcelTemplate();
        }

        private void ScorecardCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TemplateExporter.SaveScorecardCsvTemplate();
        }

        private void SaveBulkSmsAppToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientFileSaver.SaveBulkSmsApp();
        }
    }
}
