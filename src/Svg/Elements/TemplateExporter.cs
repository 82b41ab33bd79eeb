/*
 * Lets the user save one of eight bundled template resources to disk through a save dialog. Each
 * public method passes one resource and its default file name to CreateSaveDialog. Whether the
 * resource is a byte array or a string decides at compile time which overload runs. Byte arrays
 * are written raw with the Excel extension and Excel dialog title; strings are written as text
 * with the CSV extension and CSV title.
 */
using Support;
using System.IO;
using System.Windows.Forms;

namespace Svg.Elements
{
    internal class TemplateExporter
    {
        public static void SaveLectureExcelTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.lecture_excel_template, StringTable.LectureExcelTemplateName());
        }

        public static void SaveLectureCsvTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.lecture_csv_template, StringTable.LectureCsvTemplateName());
        }

        public static void SaveTestExcelTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.test_excel_template, StringTable.TestExcelTemplateName());
        }

        public static void SaveTestCsvTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.test_csv_template, StringTable.TestCsvTemplateName());
        }

        public static void SaveCandidatesExcelTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.candidates_excel_template, StringTable.CandidatesExcelTemplateName());
        }

        public static void SaveCandidatesCsvTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.candidates_csv_template, StringTable.CandidatesCsvTemplateName());
        }

        public static void SaveScorecardExcelTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.scorecard_excel_template, StringTable.ScorecardExcelTemplateName());
        }

        public static void SaveScorecardCsvTemplate()
        {
            TemplateExporter.CreateSaveDialog(TestCentre.Properties.Resources.scorecard_csv_template, StringTable.ScorecardCsvTemplateName());
        }

        /// <summary>
        /// The Excel extension is appended to whatever name the dialog returns, so a chosen name
        /// "report" is saved as "report" followed by that extension, even if the name already ends
        /// with it.
        /// </summary>
        private static void CreateSaveDialog(byte[] resource, string fileName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = fileName;
            saveFileDialog.Title = StringTable.SaveExcelTemplateTitle();
            DialogResult dialogResult = saveFileDialog.ShowDialog();
            // Cancelling, or any other result, writes nothing.
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes)
            {
                // WriteAllBytes creates the file or overwrites an existing one with the resource
                // bytes unchanged.
                File.WriteAllBytes(saveFileDialog.FileName + StringTable.ExcelExtension(), resource);
            }
        }

        /// <summary>
        /// The CSV counterpart: the same flow, but with the CSV title and extension and a text
        /// write.
        /// </summary>
        private static void CreateSaveDialog(string resource, string fileName)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = fileName;
            saveFileDialog.Title = StringTable.SaveCsvTemplateTitle();
            DialogResult dialogResult = saveFileDialog.ShowDialog();
            if (dialogResult == DialogResult.OK || dialogResult == DialogResult.Yes)
            {
                // WriteAllText overwrites any existing file and, without an encoding argument,
                // writes UTF-8 without a byte order mark.
                File.WriteAllText(saveFileDialog.FileName + StringTable.CsvExtension(), resource);
            }
        }
    }
}
