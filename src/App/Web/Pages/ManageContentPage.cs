/*
 * Builds one row for each content entry from the API service and puts the rows into the content
 * management template in place of rfk().
 */
using App.Services;
using App.Views;
using Charting;
using Support;
using System;
using System.Net.Http;
using TestCentre.Properties;

namespace App.Web.Pages
{
    internal class ManageContentPage : PageHandler
    {
        public ManageContentPage(HttpRequestMessage request) : base(request) { }

        public override string GetBodyContent()
        {
            ContentStore store = ServiceLocator.GetApiService();
            string text = StringTable.GetString11();
            // Rows follow the key order of Entries(), which is called again for each lookup; with
            // no entries, the placeholder is replaced by GetString11().
            foreach (string text2 in store.Entries().Keys)
            {
                Subject subject = store.Entries()[text2];
                text += BuildRow(text2, subject);
            }
            return Resources.web_content_manage.Replace(StringTable.rfk(), text);
        }

        private string BuildRow(string code, Subject subject)
        {
            string text = StringTable.GetString11();
            text = text + StringTable.rfl() + code + StringTable.rfm();
            text = text + StringTable.rfn() + subject.Name + StringTable.rfo();
            text = text + StringTable.rfp() + subject.Revision + StringTable.rfo();
            // Each row holds the code, name and revision, then the objective, theory and total
            // question counts placed by format strings, and the whole row is wrapped in rft() and
            // rfu().
            text += string.Format(StringTable.rfq(), subject.ObjectiveQuestionCount);
            text += string.Format(StringTable.rfr(), subject.TheoryQuestionCount);
            text += string.Format(StringTable.rfs(), subject.QuestionCount);
            return StringTable.rft() + text + StringTable.rfu();
        }
    }
}
