/*
 * Fills report and message templates and runs the startup splash screen. TemplateFiller takes a
 * map of templates, each a map of entry names to values, and records each template's description.
 * Its Populate methods write business, candidate, test, result, scorecard and summary values into
 * a value map, and FillTemplate then replaces each tagPattern match in the content with the
 * matching value. SplashForm fades the logo on a timer. When the fade ends it either rebuilds the
 * app data folder on first run or refreshes shared files, then opens Form1 and closes itself when
 * Form1 closes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using Support;
using Alerts;
using Charting;
using App.Services;
using TestCentre;
using system.extra;
using ControlFactory = Charting.ControlFactory;



namespace App.Services
{
    /// <summary>
    /// Holds the template map and the tag pattern. Callers fill a value map with the Populate
    /// methods and pass it to FillTemplate. Each Populate method writes into the dictionary it is
    /// given and returns that same dictionary, so calls can be chained.
    /// </summary>
    internal class TemplateFiller
    {
        //匹配的寫法是[]
        public const String DescriptionKey = "description";
        public const String SampleKey = "sample";
        public const String OpenBracket = "[";
        public const String CloseBracket = "]";
        /// <summary>
        /// Maps each template name to its entries. Templates() returns this field itself, so
        /// callers share the instance.
        /// </summary>
        private Dictionary<String, Dictionary<String, String>> templates; //兼容舊版商家設定key值
        /// <summary>
        /// Returns the description map built in the constructor, the same dictionary the class
        /// holds.
        /// </summary>
        public Dictionary<String, String> ResolvedValues()
        {
            return descriptions;
        }
        public Dictionary<String, Dictionary<String, String>> Templates()
        {
            return templates;
        }
        /// <summary>
        /// Maps each template name to that template's Description entry. It is filled once, in the
        /// constructor.
        /// </summary>
        private Dictionary<String, String> descriptions = new Dictionary<String, String>();

        /// <summary>
        /// Case-insensitive pattern built in the constructor. FillTemplate replaces each of its
        /// matches.
        /// </summary>
        private Regex tagPattern;
        public TemplateFiller(Dictionary<String, Dictionary<String, String>> template)
        {
            this.templates = template; //兼容舊版商家設定key值

            //取description
            foreach (var i in template.Keys)
            {
                // The Dictionary indexer throws KeyNotFoundException when a template lacks a
                // Description entry, so every template passed in must carry one.
                this.descriptions[i] = template[i][StringChinese.Description];
            }


            // The delimiters are run through Regex.Escape, so any metacharacters in them match
            // literally.
            this.tagPattern = new Regex(Regex.Escape(StringTable.GetString165()) + StringChinese.Description + Regex.Escape(StringTable.GetString166()), RegexOptions.IgnoreCase);//先過濾
        }

        //get description key from key who is always try
        private String ResolveKey(String key)
        {
            // Keeps the caller's raw key so it can be returned unchanged when no template name
            // matches.
            var k = key;
            // Normalises the key before comparing: it is trimmed and one table string is replaced
            // by another.
            key = key.Trim().Replace(StringTable.GetString27(), StringTable.GetString11());

            // A second candidate with a table suffix appended. A template name equal to either
            // candidate, ignoring case, counts as a match.
            String key2 = key + StringTable.GetString26();
            foreach (var i in templates.Keys)
            {
                if (i.Equals(key, StringComparison.OrdinalIgnoreCase) || i.Equals(key2, StringComparison.OrdinalIgnoreCase))
                {
                    // Returns the stored spelling of the name, which may differ in case from the
                    // key.
                    return i;
                }
            }
            return k;
        }
        //get description value from key who is always try
        private String ResolveValue(String key, Dictionary<String, String> template)
        {
            // Matches the same way as ResolveKey, but against one value map's entries, and returns
            // the value rather than the name.
            var k = key;
            key = key.Trim().Replace(StringTable.GetString27(), StringTable.GetString11());
            String key2 = key + StringTable.GetString26();
            foreach (var i in template.Keys)
            {
                if (i.Equals(key, StringComparison.OrdinalIgnoreCase) || i.Equals(key2, StringComparison.OrdinalIgnoreCase))
                {
                    return template[i];
                }
            }
            // With no match the captured key text is returned, so an unknown tag becomes its own
            // key text rather than an empty string.
            return k;
        }
        //render template content
        public String FillTemplate(String content, Dictionary<String, String> template)
        {
            // The evaluator runs once per match and resolves that match's first capture group
            // against the given value map.
            return tagPattern.Replace(content, a => ResolveValue(a.Groups[1].Value, template));
        }

        //簡訊字長需160字為一次
        public Int32 CountSmsSegments(String message)
        {
            // The cast to Double avoids integer division. For example, 161 characters gives
            // 1.00625, rounded up to 2 segments; an empty message gives 0.
            return Convert.ToInt32(Math.Ceiling(((Double)message.Length) / 160));
        }
        //商家
        public Dictionary<String, String> PopulateServerSettings(Dictionary<String, String> template, ServerSettings settings)
        {
            // Overwrites the business name and address entries in place.
            template[StringChinese.BusinessName] = settings.BusinessName;
            template[StringChinese.BusinessAddress] = settings.BusinessAddress;
            return template;
        }
        //考生
        public Dictionary<String, String> PopulateCandidate(Dictionary<String, String> template, CandidateTable candidate)
        {
            // Writes the candidate's name, registration number and class, replacing any earlier
            // values.
            template[StringChinese.CandidateName] = candidate.Name;
            template[StringChinese.Regno] = candidate.Regno;
            template[StringChinese.CLASS] = candidate.ClassName;
            return template;
        }
        //考題
        public Dictionary<String, String> PopulateTest(Dictionary<String, String> template, TestTable test)
        {
            template[StringChinese.BatchNo] = test.BatchNo;
            // Subjects and question counts are each joined with the same table separator.
            template[StringChinese.Subjects] = String.Join(StringTable.GetString272(), test.SubjectList());
            template[StringChinese.QuestionCounts] = String.Join(StringTable.GetString272(), test.QuestionNumberList());
            var subject = test.SubjectList();
            var count = test.QuestionNumberList();
            // The loop runs over the subject count, so QuestionNumberList must have at least as
            // many entries as SubjectList, or count[i] throws.
            Int32 max = subject.Length;
            String subjectQuestionCounts = StringTable.GetString11();
            for (Int32 i = 0; i < max; i++)
            {
                // The separator is added only once the accumulator already holds text, so it falls
                // between pairs. For subjects A and B with counts 10 and 20, the result is A, pair
                // string, 10, separator, B, pair string, 20.
                if (!String.IsNullOrEmpty(subjectQuestionCounts))
                {
                    subjectQuestionCounts += StringTable.GetString272();
                }
                subjectQuestionCounts += subject[i] + StringTable.GetString214() + count[i];
            }
            template[StringChinese.SubjectQuestionCounts] = subjectQuestionCounts;
            // The duration is passed as text to TimeConverter.Tohms for formatting.
            template[StringChinese.Duration] = TimeConverter.Tohms(test.Duration.ToString());

            // Both dates are parsed by TimeConverter and shown in local time. The value is the
            // Timeline label, then the start, then the To label, then the end.
            DateTime start = TimeConverter.GetDateTime(test.StartDate);
            DateTime end = TimeConverter.GetDateTime(test.Deadline);
            template[StringChinese.Timeline] = StringChinese.Timeline + start.ToLocalTime().ToString(Constant.DateTimeStandardFormat)
                + StringChinese.To + end.ToLocalTime().ToString(Constant.DateTimeStandardFormat);


            return template;
        }

        //成績
        public Dictionary<String, String> PopulateResult(Dictionary<String, String> template, QuizSession r)
        {
            // Writes totals and per-item lists from the session. Each list is joined with the same
            // separator PopulateTest uses.
            template[StringChinese.TotalScore] = r.GetCurrentScoreInt().ToString();
            template[StringChinese.TotalMark] = r.GetMaxScoreInt().ToString(); //所有科目的總滿分
            template[StringChinese.TotalTime] = TimeConverter.Tohms(r.GetTotalSeconds().ToString()); //所有科目的總作答時間
            template[StringChinese.Scores] = String.Join<Int32>(StringTable.GetString272(), r.GetCorrectCounts());
            template[StringChinese.Marks] = String.Join<Int32>(StringTable.GetString272(), r.GetItemCounts());
            template[StringChinese.ScoreMarks] = String.Join(StringTable.GetString272(), from a in r.GetShownCounts() select TimeConverter.Tohms(a.ToString()));
            template[StringChinese.Times] = String.Join(StringTable.GetString272(), r.GetPairStrings());
            // The pair lists get the same inner pair string as PopulateTest's subject counts.
            template[StringChinese.SubjectScores] = String.Join(StringTable.GetString272(), r.GetColonPairs(StringTable.GetString214()));
            template[StringChinese.SubjectScoreMarks] = String.Join(StringTable.GetString272(), r.GetNamedPairs(StringTable.GetString214()));
            return template;
        }
        /// <summary>
        /// Writes the same batch, subject and timeline entries as PopulateTest, but takes them from
        /// a scorecard.
        /// </summary>
        public Dictionary<String, String> PopulateScorecard(Dictionary<String, String> template, ScorecardTable scorecard)
        {
            template[StringChinese.BatchNo] = scorecard.BatchNo;
            template[StringChinese.Subjects] = String.Join(StringTable.GetString272(), scorecard.Subject);
            //localtime  
            DateTime start = TimeConverter.GetDateTime(scorecard.StartDate);
            DateTime end = TimeConverter.GetDateTime(scorecard.Deadline);
            template[StringChinese.Timeline] = StringChinese.Timeline + start.ToLocalTime().ToString(Constant.DateTimeStandardFormat)
                + StringChinese.To + end.ToLocalTime().ToString(Constant.DateTimeStandardFormat);
            return template;
        }
        /// <summary>
        /// Writes only the two rounded totals and leaves the map's other entries as they are.
        /// </summary>
        public Dictionary<String, String> PopulateSummary(Dictionary<String, String> template, ReportSummary result)
        {
            template[StringChinese.TotalScore] = result.ScoreRounded().ToString();
            template[StringChinese.TotalMark] = result.ValueRounded().ToString(); //所有科目的總滿分
            return template;
        }
    }

    /// <summary>
    /// English key constants whose names mirror the StringChinese fields that the Populate methods
    /// write.
    /// </summary>
    internal class ReportKeys
    {
        public const String BusinessNameKey = "BusinessName";
        public const String BusinessAddressKey = "BusinessAddress";
        public const String CandidateNameKey = "CandidateName";
        public const String RegnoKey = "Regno";
        public const String ClassKey = "CLASS";
        public const String BatchNoKey = "BatchNo";
        public const String SubjectsKey = "Subjects";
        public const String QuestionCountsKey = "QuestionCounts";
        public const String SubjectQuestionCountsKey = "SubjectQuestionCounts";
        public const String DurationKey = "Duration";
        public const String TimelineKey = "Timeline";
        public const String TotalScoreKey = "TotalScore";
        public const String TotalMarkKey = "TotalMark";
        public const String TotalTimeKey = "TotalTime";
        public const String ScoresKey = "Scores";
        public const String MarksKey = "Marks";
        public const String ScoreMarksKey = "ScoreMarks";
        public const String TimesKey = "Times";
        public const String SubjectScoresKey = "SubjectScores";
        public const String SubjectScoreMarksKey = "SubjectScoreMarks";
    }

}

namespace TestCentre
{
    /// <summary>
    /// Borderless, centred splash that fades the logo and then hands off to Form1. The timer chain
    /// and the background tasks below decide when that happens.
    /// </summary>
    public class SplashForm : Form
    {
        /// <summary>
        /// Sizes are in pixels and totalTime is in milliseconds. totalTime is both the first timer
        /// delay and the fade length.
        /// </summary>
        const Int32 width = 700, height = 500, imgSize = 300, imgTopOffset = 100, totalTime = 2000;
        public SplashForm()
        {
            InitializeComponent();

            // Config and product info load before the controls are built, because progressBar
            // reads the product identity for the title.
            AppConfig.Initialize();
            ServerSetup.LoadProductInfo();

            Width = width;
            Height = height;
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Icon = Properties.Resources.logo1;
            BackColor = ThemeColors.BaseAccent;

            // The first tick waits the full totalTime. Timer_Tick then drops the interval to 100
            // ms for the fade. The timer starts in the Load handler.
            timer = new Timer();
            timer.Interval = totalTime;
            timer.Tick += Timer_Tick;

            progressBar();
        }

        private Timer timer;
        /// <summary>
        /// Milliseconds of fade elapsed, advanced by 100 each tick.
        /// </summary>
        private Int32 ticks;
        PictureBox pb;
        private void Timer_Tick(Object sender, EventArgs e)
        {
            timer.Interval = 100;
            ticks += 100;
            // Stopping at the start keeps a slow tick from overlapping the next. The timer is
            // restarted at the end only if the fade continues.
            timer.Stop(); //stop in case process slowly.
            // Opacity falls linearly. At 100 ticks it is 0.95, at 1800 it is 0.1, and at 1900 it
            // is 0.05, which ends the fade on the 19th tick, about 3.8 s after load.
            Single opacity = 1 - ticks / ((Single)totalTime);
            if (pb.Image != null)
            {
                // The previous faded copy is disposed before it is replaced, and a full collection
                // is forced so its memory is released right away.
                pb.Image.Dispose();
                //注意: 此方法嘗試回收 System.GC 可以回收的所有記憶體。
                GC.Collect();
            }
            // Each tick builds a new image from the resource at the current opacity.
            pb.Image = CustomGraphics.SetImageOpacity(Properties.Resources.logo, opacity);
            // The timer is not restarted here. On first run the app data is rebuilt and afterReset
            // continues; otherwise shared files are refreshed and next runs once that finishes.
            if (ticks >= totalTime || opacity < 0.1F)
            {
                if (AppConfig.IsFirstRun())
                {
                    resetAppData();
                    return;
                }
                enforceOnce(new Action(next));
                return; //not continue counter
            }
            timer.Start();
        }

        private void SplashForm_Load(Object sender, EventArgs e)
        {
            // Starting in Load rather than in the constructor keeps the timer from running before
            // the form loads.
            timer.Start();
        }

        void progressBar()
        {
            pb = new PictureBox();
            pb.Width = imgSize;
            pb.Height = imgSize;
            pb.SizeMode = PictureBoxSizeMode.Zoom;
            pb.Left = (width - imgSize) / 2;
            pb.Top = imgTopOffset;
            // Uses a clone, because Timer_Tick disposes whatever image the box holds.
            pb.Image = (Image)Properties.Resources.logo.Clone(); ;
            this.Controls.Add(pb);

            var title = new Label();
            title.ForeColor = Color.White;
            title.Font = new Font(AppFonts.FontFamilyName, 20, FontStyle.Bold);
            title.Text = ServerSetup.GetProductIdentity();
            title.AutoSize = true;
            title.Top = 20;
            // The label is added with AutoSize before its Left is computed, so Width reflects the
            // text.
            this.Controls.Add(title);
            title.Left = (width - title.Width) / 2;

            var copyright = new Label();
            copyright.ForeColor = Color.White;
            copyright.Font = AppFonts.BaseBoldFont;
            copyright.Text = LabelChinese.Copyright;
            copyright.AutoSize = true;
            this.Controls.Add(copyright);
            copyright.Left = (width - copyright.Width) / 2;
            copyright.Top = ClientSize.Height - copyright.Height - 20;

            //error label, notice user
            lblError = new Label();
            lblError.ForeColor = ThemeColors.GridLine;
            lblError.Font = AppFonts.BaseBoldFont;
            lblError.Text = "資料庫安裝失敗\r\n請下載檔案並聯絡客服諮詢\r\n" + Constant.DatabaseOtherDownload;
            lblError.Width = 466;
            lblError.Height = 80;
            lblError.Visible = false;
            lblError.TextAlign = ContentAlignment.MiddleCenter;
            lblError.Left = (width - lblError.Width) / 2;
            // Centred vertically in the client area.
            lblError.Top = (this.ClientRectangle.Height - lblError.Height) / 2;
            this.Controls.Add(lblError);
        }

        /// <summary>
        /// Shows the label, then works in the background. It deletes the app data folder with its
        /// contents, recreates it and copies the server root into it. Any exception yields false,
        /// and afterReset runs with the result.
        /// </summary>
        void resetAppData()
        {
            lblError.Visible = true;
            lblError.BringToFront();
            BackgroundRunner.RunInBackground<Boolean>(() =>
            {
                //每次更新exe屬性, 複製內容 = >放到APPDATA
                try
                {
                    if (Directory.Exists(AppConfig.ServerDataPath))
                    {
                        Directory.Delete(AppConfig.ServerDataPath, true);
                    }
                    Directory.CreateDirectory(AppConfig.ServerDataPath);
                    Common.CopyAllTo(AppConfig.ServerRoot, AppConfig.ServerDataPath); //從根目錄->APPDATA
                    return true;
                }
                catch
                {
                    return false;
                }
            }, afterReset);
        }

        /// <summary>
        /// Stops the timer, opens Form1 and hides the splash. The splash stays alive so
        /// next_FormClosed can close it when Form1 closes.
        /// </summary>
        void next()
        {
            //stop timer
            timer.Stop();

            //start form1 
            Form1 next = new Form1();
            next.FormClosed += next_FormClosed;
            next.Show();
            this.Hide();
        }
        /// <summary>
        /// 每次更新file, 執行一次標準作業
        /// </summary>
        void enforceOnce(Action action)
        {
            // Copies newer files from the bin folder's public directory to the ini folder's. The
            // callback ignores the copy's result and always invokes action, so a failed copy still
            // moves on to Form1.
            BackgroundRunner.RunInBackground<Boolean>(() =>
            {
                //覆蓋公用HTML5
                try
                {
                    Common.CopyNewerFilesTo(Path.Combine(AppConfig.ServerBinPath, ConstantX.asc_PUBLIC)
                        , Path.Combine(AppConfig.ServerIniPath, ConstantX.asc_PUBLIC));
                    return true;
                }
                catch
                {
                    return false;
                }
            }, b =>
            {
                action?.Invoke();
            });

        }

        /// <summary>
        /// Designer-style disposal of the components container, which is only disposed when it is
        /// not null.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗體設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SplashForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(661, 450);
            this.Name = "SplashForm";
            this.Text = "SplashForm";
            this.Load += new System.EventHandler(this.SplashForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private Label lblError;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Hides the label. On success it opens Form1; on failure it shows a dialog whose button
        /// calls retryReset, which runs the whole reset again, as often as the user chooses it.
        /// </summary>
        void afterReset(Boolean success)
        {
            lblError.Visible = false;
            if (success)
            {
                next();
                return;
            }
            ControlFactory.ShowMessageDialog("資料庫初始化", StringTable.GetString102(), "安裝", retryReset, null);
        }

        void retryReset(ModalForm form)
        {
            resetAppData();
        }

        /// <summary>
        /// Closing Form1 closes the hidden splash as well.
        /// </summary>
        void next_FormClosed(Object sender, FormClosedEventArgs e)
        {
            Close();
        }

    }
}
