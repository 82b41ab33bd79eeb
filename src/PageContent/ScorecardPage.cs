/*
 * Serves the scorecard page; all of its output comes from GetBody, and GetContent stays empty. A
 * code query parameter is claimed for the current session through ScorecardStore. On success, the
 * layout is filled with the candidate's and the test's details and the code is stored in the
 * session; on failure, the session is reset and nothing is returned. With no code parameter, a
 * code already held in the session moves that scorecard back to pending status if it is ongoing. A
 * request that built no page falls back to the login layout.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using a;
using b;
using d;
using TestCentre;
using TestCentre.Properties;
using PageContent;
using j;
using Responders;
using Widgets;

namespace PageContent
{
    class ScorecardPage : PageHandler
    {
        public ScorecardPage(HttpRequestMessage req) : base(req)
        {
        }

        public override string GetContent()
        {
            return AppStrings.EMPTYSTRING;
        }

        public override string GetBody()
        {
            // Splits the path on URLSLASH, drops empty pieces, normalizes each piece and rejoins
            // them with PATHSEP. For example, '/a//b' yields the two pieces 'a' and 'b'.
            string nsteps = string.Join(AppStrings.PATHSEP, GetPath().Split(new string[] { AppStrings.URLSLASH }, StringSplitOptions.RemoveEmptyEntries).Select(s => TimeUtil.Normalize(s)));
            string buff = AppStrings.EMPTYSTRING;
            string code = GetParameter(AppStrings.CODE, null);
            ServerSettings serversets = new ServerSettings(true);
            // The disabled check comes first, so when the scorecard URL is off, even a valid code
            // is neither claimed nor shown.
            if (!serversets.ScorecardEnableUrl)
                buff = PageTemplates.ScorecardDisabled();
            else if (!string.IsNullOrEmpty(code))
            {
                TestCentre.ScorecardTable scoretest = ScorecardStore.FindByCode(code);
                // Because && short-circuits, Claim only runs for a scorecard that exists and
                // passes CanStart.
                if (scoretest != null && scoretest.CanStart()
                    && ScorecardStore.Claim(code, GetSessionId()))
                {
                    string titleText = PageTemplates.ScorecardTitle();
                    string METHODNAME0 = PageTemplates.ScorecardMethod();
                    string titlename = ServiceLocator.GetContentDirectory().GetContents(scoretest.ContentCode).Info.content_name
                        + AppStrings.NAME32 + scoretest.Subject;
                    TestCentre.CandidateTable candiTable = CandidateCache.Candidates[scoretest.Regno];
                    string photoname = AppStrings.DEFAULTPHOTONAME;
                    if (candiTable.HasPhoto())
                    {
                        photoname = AppStrings.PHOTOPATH + candiTable.Photo;
                    }
                    buff =
                        PageTemplates.Layout().Replace(AppStrings.CLASSMETH, METHODNAME0).Replace(AppStrings.TITLESTRPH, titleText).Replace(AppStrings.APPTITLEPH, titlename);
                    buff = buff.Replace(AppStrings.NAMEPH, candiTable.Name).Replace(AppStrings.REGNOPH, scoretest.Regno);
                    buff = buff.Replace(AppStrings.PHOTONAME, photoname);
                    buff = buff.Replace(AppStrings.SUBJECTPH, scoretest.Subject);
                    GetSession()[AppStrings.CODE] = scoretest.Code;
                }
                else
                {
                    // Returning here skips the login fallback and the placeholder steps, so the
                    // body is empty.
                    ResetSession(true);
                    RemoveSessionValue(AppStrings.TIMER);
                    return AppStrings.EMPTYSTRING;
                }
            }
            else if (SessionContains(AppStrings.CODE))
            {
                ScorecardTable scoretest = ScorecardStore.FindByCode
                    (GetSession()[AppStrings.CODE].ToString());
                if (scoretest != null && scoretest.IsOngoing())
                {
                    scoretest.Status = TestTable.PENDING_STATUS;
                    ScorecardStore.Save(scoretest);
                }
            }
            if (string.IsNullOrEmpty(buff))
            {
                string METHODNAME1 = PageTemplates.LoginMethod();
                buff = PageTemplates.Layout().Replace(AppStrings.CLASSMETH, METHODNAME1);
            }
            buff = buff.Replace(AppStrings.MSGPLACE, nsteps);
            buff = ApplyPlaceholders(buff);
            return buff;
        }
    }
}
