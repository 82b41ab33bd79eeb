/*
 * Builds the examiner scorecard page entirely in GetFilePath, while GetBodyContent returns
 * GetString11(). With scorecard URLs disabled it serves the not-found page. A code in the query is
 * checked and registered for the session, then the grading template is filled with candidate and
 * subject details and the code is saved in the session; a rejected code redirects. Without a query
 * code, an ongoing scorecard saved in the session is set back to pending, and the default examiner
 * page is served.
 */
using App.Services;
using App.Views;
using Support;
using Svg.Elements;
using System;
using System.Linq;
using System.Net.Http;
using TestCentre;

namespace App.Web.Pages
{
    internal class ScorecardPage : PageHandler
    {
        public ScorecardPage(HttpRequestMessage request) : base(request) { }

        public override string GetBodyContent()
        {
            return StringTable.GetString11();
        }

        public override string GetFilePath()
        {
            // The page title comes from the path: the segments are split on the separator, each is
            // capitalised, and they are joined with pbd(); e.g. segments a and b give A + pbd() +
            // B.
            string text = string.Join(StringTable.pbd(), GetLocalPath().Split(new[] { StringTable.GetString17() }, StringSplitOptions.RemoveEmptyEntries).Select((string part) => Common.Capitalize(part)));
            string text2 = StringTable.GetString11();
            string text3 = GetQueryValue(StringTable.ojn(), null);
            ServerSettings serverSettings = new ServerSettings(true);
            if (!serverSettings.ScorecardEnableUrl)
            {
                text2 = PageResources.GetPageNotFound();
            }
            else if (!string.IsNullOrEmpty(text3))
            {
                ScorecardTable scorecardTable = ScorecardService2.FindByCode(text3);
                // All three checks must pass: the code exists, CanStart is true and EnsureSetting
                // succeeds for this session id; otherwise the page redirects to pwv() and returns
                // GetString11().
                if (scorecardTable != null && scorecardTable.CanStart() && ScorecardService2.EnsureSetting(text3, GetSessionId()))
                {
                    string text4 = PageResources.GetExaminerHeader();
                    string text5 = PageResources.GetScorecardExaminerGrade();
                    // The subject label is the content link's parent name, then rfv(), then the
                    // scorecard subject.
                    string text6 = ServiceLocator.GetApiService().FindLink(scorecardTable.ContentCode).Parent.Name + StringTable.rfv() + scorecardTable.Subject;
                    CandidateTable candidateTable = CandidateRepository.CandidatesByRegno[scorecardTable.Regno];
                    string text7 = StringTable.rav();
                    if (candidateTable.HasPhoto())
                    {
                        text7 = StringTable.raw() + candidateTable.Photo;
                    }
                    text2 = PageResources.GetPageTemplate().Replace(StringTable.ran(), text5).Replace(StringTable.rfw(), text4).Replace(StringTable.rfx(), text6);
                    text2 = text2.Replace(StringTable.rfy(), candidateTable.Name).Replace(StringTable.rfz(), scorecardTable.Regno);
                    text2 = text2.Replace(StringTable.rga(), text7);
                    text2 = text2.Replace(StringTable.rgb(), scorecardTable.Subject);
                    // Saving the code in the session lets a later request without a query code
                    // find this scorecard.
                    GetSession()[StringTable.ojn()] = scorecardTable.Code;
                }
                else
                {
                    SetIsRedirect(true);
                    SetRedirectTarget(StringTable.pwv());
                    return StringTable.GetString11();
                }
            }
            else if (HasSessionKey(StringTable.ojn()))
            {
                ScorecardTable scorecardTable2 = ScorecardService2.FindByCode(GetSession()[StringTable.ojn()].ToString());
                // An ongoing scorecard is set back to pending and saved, and the page then falls
                // through to the default examiner view.
                if (scorecardTable2.IsOngoing())
                {
                    scorecardTable2.Status = TestTable.PENDING_STATUS;
                    ScorecardService2.UpdateScorecard(scorecardTable2);
                }
            }
            // Reached when no earlier branch filled text2: after the session branch, or when there
            // is neither a query code nor a session entry.
            if (string.IsNullOrEmpty(text2))
            {
                string text8 = PageResources.GetScorecardExaminer();
                text2 = PageResources.GetPageTemplate().Replace(StringTable.ran(), text8);
            }
            // The title replaces rao() on every path that gets here, then ReplaceTokens fills the
            // shared tokens.
            text2 = text2.Replace(StringTable.rao(), text);
            text2 = ReplaceTokens(text2);
            return text2;
        }
    }
}
