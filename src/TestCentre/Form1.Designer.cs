using Support;

namespace TestCentre
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAndroidClientToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveContentEditorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveMicrosoftDistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ExitTestCentreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.templatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.candidatesTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.candidatesExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.candidatesCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scorecardTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scorecardExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scorecardCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lectureTemplateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lectureExcelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lectureCsvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.backupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.noticeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearImagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HelpHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripPanel2 = new System.Windows.Forms.Panel();
            this.MainSplitContainer_Panel1 = new System.Windows.Forms.Panel();
            this.MainSplitContainer = new System.Windows.Forms.Panel();
            this.saveBulkSmsAppToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.templatesToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem,
            this.HelpHelpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "MainMenuStrip";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 1, 0, 1);
            this.menuStrip1.Size = new System.Drawing.Size(913, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "MainMenuStrip";
            this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.MainMenuStrip_ItemClicked);
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveClientToolStripMenuItem,
            this.saveAndroidClientToolStripMenuItem,
            this.saveContentEditorToolStripMenuItem,
            this.saveBulkSmsAppToolStripMenuItem,
            this.saveMicrosoftDistToolStripMenuItem,
            this.toolStripSeparator1,
            this.ExitTestCentreToolStripMenuItem});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(37, 22);
            this.FileToolStripMenuItem.Text = "File";
            // 
            // saveClientToolStripMenuItem
            // 
            this.saveClientToolStripMenuItem.Name = StringTable.GetSaveClientName();
            this.saveClientToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.saveClientToolStripMenuItem.Text = StringTable.GetSaveClientText();
            this.saveClientToolStripMenuItem.Click += new System.EventHandler(this.SaveClientToolStripMenuItem_Click);
            // 
            // saveAndroidClientToolStripMenuItem
            // 
            this.saveAndroidClientToolStripMenuItem.Name = StringTable.GetSaveAndroidClientName();
            this.saveAndroidClientToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.saveAndroidClientToolStripMenuItem.Text = StringTable.GetSaveAndroidClientText();
            this.saveAndroidClientToolStripMenuItem.Click += new System.EventHandler(this.SaveAndroidClientToolStripMenuItem_Click);
            // 
            // saveContentEditorToolStripMenuItem
            // 
            this.saveContentEditorToolStripMenuItem.Name = StringTable.GetSaveContentEditorName();
            this.saveContentEditorToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.saveContentEditorToolStripMenuItem.Text = StringTable.GetSaveContentEditorText();
            this.saveContentEditorToolStripMenuItem.Click += new System.EventHandler(this.SaveContentEditorToolStripMenuItem_Click);
            // 
            // saveMicrosoftDistToolStripMenuItem
            // 
            this.saveMicrosoftDistToolStripMenuItem.Name = StringTable.GetSaveMicrosoftDistName();
            this.saveMicrosoftDistToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.saveMicrosoftDistToolStripMenuItem.Text = StringTable.GetSaveMicrosoftDistText();
            this.saveMicrosoftDistToolStripMenuItem.Click += new System.EventHandler(this.SaveMicrosoftDistToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(230, 6);
            // 
            // ExitTestCentreToolStripMenuItem
            // 
            this.ExitTestCentreToolStripMenuItem.Name = "ExitTestCentreToolStripMenuItem";
            this.ExitTestCentreToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
            this.ExitTestCentreToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.ExitTestCentreToolStripMenuItem.Text = "Exit Test Centre";
            this.ExitTestCentreToolStripMenuItem.Click += new System.EventHandler(this.ExitTestCentreToolStripMenuItem_Click);
            // 
            // templatesToolStripMenuItem
            // 
            this.templatesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.candidatesTemplateToolStripMenuItem,
            this.testTemplateToolStripMenuItem,
            this.scorecardTemplateToolStripMenuItem,
            this.lectureTemplateToolStripMenuItem});
            this.templatesToolStripMenuItem.Name = StringTable.GetTemplatesName();
            this.templatesToolStripMenuItem.Size = new System.Drawing.Size(67, 22);
            this.templatesToolStripMenuItem.Text = StringTable.GetTemplatesText();
            // 
            // candidatesTemplateToolStripMenuItem
            // 
            this.candidatesTemplateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.candidatesExcelToolStripMenuItem,
            this.candidatesCsvToolStripMenuItem});
            this.candidatesTemplateToolStripMenuItem.Name = StringTable.GetCandidatesTemplateName();
            this.candidatesTemplateToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.candidatesTemplateToolStripMenuItem.Text = StringTable.GetCandidatesText();
            // 
            // candidatesExcelToolStripMenuItem
            // 
            this.candidatesExcelToolStripMenuItem.Name = StringTable.GetCandidatesExcelName();
            this.candidatesExcelToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.candidatesExcelToolStripMenuItem.Text = StringTable.GetExcelText();
            this.candidatesExcelToolStripMenuItem.Click += new System.EventHandler(this.CandidatesExcelToolStripMenuItem_Click);
            // 
            // candidatesCsvToolStripMenuItem
            // 
            this.candidatesCsvToolStripMenuItem.Name = StringTable.GetCandidatesCsvName();
            this.candidatesCsvToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.candidatesCsvToolStripMenuItem.Text = StringTable.GetCsvText();
            this.candidatesCsvToolStripMenuItem.Click += new System.EventHandler(this.CandidatesCsvToolStripMenuItem_Click);
            // 
            // testTemplateToolStripMenuItem
            // 
            this.testTemplateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testExcelToolStripMenuItem,
            this.testCsvToolStripMenuItem});
            this.testTemplateToolStripMenuItem.Name = StringTable.GetTestTemplateName();
            this.testTemplateToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.testTemplateToolStripMenuItem.Text = StringTable.GetTestText();
            // 
            // testExcelToolStripMenuItem
            // 
            this.testExcelToolStripMenuItem.Name = StringTable.GetTestExcelName();
            this.testExcelToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.testExcelToolStripMenuItem.Text = StringTable.GetExcelText();
            this.testExcelToolStripMenuItem.Click += new System.EventHandler(this.TestExcelToolStripMenuItem_Click);
            // 
            // testCsvToolStripMenuItem
            // 
            this.testCsvToolStripMenuItem.Name = StringTable.GetTestCsvName();
            this.testCsvToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.testCsvToolStripMenuItem.Text = StringTable.GetCsvText();
            this.testCsvToolStripMenuItem.Click += new System.EventHandler(this.TestCsvToolStripMenuItem_Click);
            // 
            // scorecardTemplateToolStripMenuItem
            // 
            this.scorecardTemplateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scorecardExcelToolStripMenuItem,
            this.scorecardCsvToolStripMenuItem});
            this.scorecardTemplateToolStripMenuItem.Name = StringTable.GetScorecardTemplateName();
            this.scorecardTemplateToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.scorecardTemplateToolStripMenuItem.Text = StringTable.GetScorecardText();
            // 
            // scorecardExcelToolStripMenuItem
            // 
            this.scorecardExcelToolStripMenuItem.Name = StringTable.GetScorecardExcelName();
            this.scorecardExcelToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.scorecardExcelToolStripMenuItem.Text = StringTable.GetExcelText();
            this.scorecardExcelToolStripMenuItem.Click += new System.EventHandler(this.ScorecardExcelToolStripMenuItem_Click);
            // 
            // scorecardCsvToolStripMenuItem
            // 
            this.scorecardCsvToolStripMenuItem.Name = StringTable.GetScorecardCsvName();
            this.scorecardCsvToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.scorecardCsvToolStripMenuItem.Text = StringTable.GetCsvText();
            this.scorecardCsvToolStripMenuItem.Click += new System.EventHandler(this.ScorecardCsvToolStripMenuItem_Click);
            // 
            // lectureTemplateToolStripMenuItem
            // 
            this.lectureTemplateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lectureExcelToolStripMenuItem,
            this.lectureCsvToolStripMenuItem});
            this.lectureTemplateToolStripMenuItem.Name = StringTable.GetLectureTemplateName();
            this.lectureTemplateToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.lectureTemplateToolStripMenuItem.Text = StringTable.GetLectureText();
            // 
            // lectureExcelToolStripMenuItem
            // 
            this.lectureExcelToolStripMenuItem.Name = StringTable.GetLectureExcelName();
            this.lectureExcelToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.lectureExcelToolStripMenuItem.Text = StringTable.GetExcelText();
            this.lectureExcelToolStripMenuItem.Click += new System.EventHandler(this.LectureExcelToolStripMenuItem_Click);
            // 
            // lectureCsvToolStripMenuItem
            // 
            this.lectureCsvToolStripMenuItem.Name = StringTable.GetLectureCsvName();
            this.lectureCsvToolStripMenuItem.Size = new System.Drawing.Size(101, 22);
            this.lectureCsvToolStripMenuItem.Text = StringTable.GetCsvText();
            this.lectureCsvToolStripMenuItem.Click += new System.EventHandler(this.LectureCsvToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scheduleToolStripMenuItem,
            this.backupToolStripMenuItem,
            this.restoreToolStripMenuItem,
            this.clearDataToolStripMenuItem,
            this.noticeToolStripMenuItem,
            this.clearImagesToolStripMenuItem,
            this.deleteDataToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = StringTable.GetToolsName();
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(77, 22);
            this.toolsToolStripMenuItem.Text = StringTable.GetToolsText();
            // 
            // scheduleToolStripMenuItem
            // 
            this.scheduleToolStripMenuItem.Name = StringTable.GetScheduleName();
            this.scheduleToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.scheduleToolStripMenuItem.Text = StringTable.GetScheduleText();
            this.scheduleToolStripMenuItem.Click += new System.EventHandler(this.ScheduleToolStripMenuItem_Click);
            // 
            // backupToolStripMenuItem
            // 
            this.backupToolStripMenuItem.Name = StringTable.GetBackupName();
            this.backupToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.backupToolStripMenuItem.Text = StringTable.GetBackupText();
            this.backupToolStripMenuItem.Click += new System.EventHandler(this.BackupToolStripMenuItem_Click);
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = StringTable.GetRestoreName();
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.restoreToolStripMenuItem.Text = StringTable.GetRestoreText();
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.RestoreToolStripMenuItem_Click);
            // 
            // clearDataToolStripMenuItem
            // 
            this.clearDataToolStripMenuItem.Name = StringTable.GetClearDataName();
            this.clearDataToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.clearDataToolStripMenuItem.Text = StringTable.GetClearDataText();
            this.clearDataToolStripMenuItem.Click += new System.EventHandler(this.ClearDataToolStripMenuItem_Click);
            // 
            // noticeToolStripMenuItem
            // 
            this.noticeToolStripMenuItem.Name = StringTable.GetNoticeName();
            this.noticeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.noticeToolStripMenuItem.Text = StringTable.GetNoticeText();
            this.noticeToolStripMenuItem.Click += new System.EventHandler(this.NoticeToolStripMenuItem_Click);
            // 
            // clearImagesToolStripMenuItem
            // 
            this.clearImagesToolStripMenuItem.Name = StringTable.GetClearImagesName();
            this.clearImagesToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.clearImagesToolStripMenuItem.Text = StringTable.GetClearImagesText();
            this.clearImagesToolStripMenuItem.Click += new System.EventHandler(this.ClearImagesToolStripMenuItem_Click);
            // 
            // deleteDataToolStripMenuItem
            // 
            this.deleteDataToolStripMenuItem.Name = StringTable.GetDeleteDataName();
            this.deleteDataToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.deleteDataToolStripMenuItem.Text = StringTable.GetDeleteDataText();
            this.deleteDataToolStripMenuItem.Click += new System.EventHandler(this.DeleteDataToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem});
            this.helpToolStripMenuItem.Name = StringTable.GetHelpName();
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(57, 22);
            this.helpToolStripMenuItem.Text = StringTable.GetHelpText();
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(107, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check for Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.CheckForUpdatesToolStripMenuItem_Click);
            // 
            // HelpHelpToolStripMenuItem
            // 
            this.HelpHelpToolStripMenuItem.Name = "HelpHelpToolStripMenuItem";
            this.HelpHelpToolStripMenuItem.Size = new System.Drawing.Size(59, 22);
            this.HelpHelpToolStripMenuItem.Text = "Tutorial";
            this.HelpHelpToolStripMenuItem.Click += new System.EventHandler(this.HelpHelpToolStripMenuItem_Click);
            // 
            // ToolStripPanel2
            // 
            this.ToolStripPanel2.Location = new System.Drawing.Point(0, 25);
            this.ToolStripPanel2.Name = "ToolStripPanel2";
            this.ToolStripPanel2.Size = new System.Drawing.Size(882, 44);
            this.ToolStripPanel2.TabIndex = 2;
            this.ToolStripPanel2.Paint += new System.Windows.Forms.PaintEventHandler(this.ToolStripPanel2_Paint);
            // 
            // MainSplitContainer_Panel1
            // 
            this.MainSplitContainer_Panel1.Location = new System.Drawing.Point(0, 71);
            this.MainSplitContainer_Panel1.Name = "MainSplitContainer_Panel1";
            this.MainSplitContainer_Panel1.Size = new System.Drawing.Size(278, 398);
            this.MainSplitContainer_Panel1.TabIndex = 3;
            this.MainSplitContainer_Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.MainSplitContainer_Panel1_Paint);
            // 
            // MainSplitContainer
            // 
            this.MainSplitContainer.Location = new System.Drawing.Point(279, 70);
            this.MainSplitContainer.Name = "MainSplitContainer";
            this.MainSplitContainer.Size = new System.Drawing.Size(593, 399);
            this.MainSplitContainer.TabIndex = 4;
            this.MainSplitContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.MainSplitContainer_Paint);
            // 
            // saveBulkSmsAppToolStripMenuItem
            // 
            this.saveBulkSmsAppToolStripMenuItem.Name = StringTable.GetSaveBulkSmsAppName();
            this.saveBulkSmsAppToolStripMenuItem.Size = new System.Drawing.Size(233, 22);
            this.saveBulkSmsAppToolStripMenuItem.Text = StringTable.GetSaveBulkSmsAppText();
            this.saveBulkSmsAppToolStripMenuItem.Click += new System.EventHandler(this.SaveBulkSmsAppToolStripMenuItem_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(913, 485);
            this.Controls.Add(this.MainSplitContainer);
            this.Controls.Add(this.MainSplitContainer_Panel1);
            this.Controls.Add(this.ToolStripPanel2);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(915, 486);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Test Centre";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem FileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ExitTestCentreToolStripMenuItem;
        private System.Windows.Forms.Panel ToolStripPanel2;
        private System.Windows.Forms.Panel MainSplitContainer_Panel1;
        private System.Windows.Forms.Panel MainSplitContainer;
        private System.Windows.Forms.ToolStripMenuItem templatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem candidatesTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem candidatesExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem candidatesCsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem testCsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scheduleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem backupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveContentEditorToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveMicrosoftDistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem HelpHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem noticeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAndroidClientToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lectureTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lectureExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lectureCsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearImagesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scorecardTemplateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scorecardExcelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scorecardCsvToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveBulkSmsAppToolStripMenuItem;
    }
}
