/*
 * Answers a candidate status request. It looks up the candidate by the uppercased form value and
 * returns a dictionary holding a success flag under KEY35, a message under KEY34 and a content
 * string under CONTENTKEY. If the candidate's first test is pending, has an accreditation not yet
 * granted, and the form carries ACCREDITVALUE, the test is marked accredited and saved before the
 * content is built. The content string is assembled by contents from elems fragments; optional
 * candidate fields and test details are added only when present.
 */
using System;
using b;
using d;
using TestCentre;
using PageContent;
using a;
using Widgets;
using System.Collections.Generic;

namespace Responders
{
    class CandidateStatusData : ActionHandler
    {
        public CandidateStatusData(FormRequestHandler req) : base(req)
        {
        }

        public override Dictionary<string, object> BuildStatusData()
        {
            // The NAME8 field must be present in formData, because the indexer throws otherwise. A
            // match also requires the cache key to be uppercase.
            string keyv = handler.formData[AppStrings.NAME8].ToString().ToUpper();
            Dictionary<string, object> ret = new Dictionary<string, object>();
            ServiceLocator.RefreshCandidates();
            if (!CandidateCache.Candidates.ContainsKey(keyv))
            {
                ret[AppStrings.KEY35] = false;
                ret[AppStrings.KEY34] = AppStrings.NAME33;
                return ret;
            }
            TestCentre.CandidateTable candiTable = CandidateCache.Candidates[keyv];
            ret[AppStrings.KEY35] = true;
            ret[AppStrings.KEY34] = AppStrings.NAME34 + candiTable.Name + AppStrings.PROGNAME + candiTable.Email;
            ExamSession session = new ExamSession();
            // Only the first test in the list is used. With an empty list, testTable stays null
            // and contents writes the no-test line instead of test details.
            List<TestTable> testTables = session.FindTests(keyv, false);
            TestTable testTable = null;
            if (testTables.Count > 0)
            {
                testTable = testTables[0];
                // All five conditions must hold. The ContainsKey check guards the indexer, so a
                // form without NAME7 simply skips accreditation.
                if (testTable.IsPending()
                    && testTable.HasAccreditation() 
                    && !testTable.IsAccredited() 
                    && handler.formData.ContainsKey(AppStrings.NAME7)
                    && handler.formData[AppStrings.NAME7].ToString().Equals(AppStrings.ACCREDITVALUE))
                {
                    // The flag is set before contents runs, so this same response shows the test
                    // as accredited and leaves out the accreditation link.
                    testTable.Accredited = 1;
                    TestRepository.Update(testTable);
                }
            }
            ret[AppStrings.CONTENTKEY] = contents(candiTable, testTable);
            return ret;
        }

        /// <summary>
        /// Builds the content in a fixed order: photo, name and regno, then class name, email and
        /// phone only when the candidate has them. Each item after the first is preceded by
        /// PROGNAME2.
        /// </summary>
        string contents(CandidateTable candiTable, TestTable testTable)
        {
            string APPTitle = AppStrings.DEFAULTPHOTONAME;
            if (candiTable.HasPhoto()) {
                APPTitle = AppStrings.PHOTOPATH + candiTable.Photo;
            }
            string basescore = AppStrings.KEYSEL + APPTitle + AppStrings.NAME38;
            basescore = basescore + elems(AppStrings.INFOMET2, candiTable.Name);
            basescore = basescore + AppStrings.PROGNAME2
                + elems(AppStrings.NAME39, candiTable.Regno);
            if (candiTable.HasClassName())
            {
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.INFOMET1, candiTable.ClassName);
            }
            if (candiTable.HasEmail())
            {
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.INFOMET0, candiTable.Email);
            }
            if (candiTable.HasPhone())
            {
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.KEY14, candiTable.Phone);
            }
            if (testTable != null)
            {
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.GENINFO, testTable.Subjects);
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.FUNNY2, AppStrings.KEYSAV + testTable.Status + AppStrings.NAME36);
                // Both labels depend on IsAccredited, but the line that uses them is added only
                // when the test has an accreditation.
                string status_Pending = testTable.IsAccredited() 
                    ? AppStrings.CERTIFIED 
                    : AppStrings.NAME27;
                string status_Class = testTable.IsAccredited() ? AppStrings.NAME23 : AppStrings.NAME22;
                if (testTable.HasAccreditation())
                {
                    basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.NAME29, AppStrings.KEYSTR + status_Class
                    + AppStrings.NAME28 + status_Pending + AppStrings.NAME36);
                }
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.NAME37, testTable.Accreditation);
                DateTime starttime = DateConverter.FromTimestamp(testTable.ActualStartDate());
                // Without a deadline, a date one year ahead is substituted. It is never shown,
                // because the deadline line is also gated by HasDeadline.
                DateTime deadtime = testTable.HasDeadline() ?
                   DateConverter.FromTimestamp(testTable.Deadline)
                   : DateTime.Now.AddDays(365);
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.NAME40, DateConverter.FormatDuration(testTable.Duration));
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.NAME42, starttime.ToLocalTime().ToString(AppStrings.NAME41));
                if (testTable.HasDeadline())
                {
                    basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.NAME43, deadtime.ToLocalTime().ToString(AppStrings.NAME41));
                }
                // The link is added only while accreditation is still outstanding, and it is built
                // from the candidate's regno.
                if (testTable.HasAccreditation() && !testTable.IsAccredited())
                {
                    basescore += accreditLink(candiTable.Regno);
                }
            } else
            {
                basescore = basescore + AppStrings.PROGNAME2
                    + elems(AppStrings.FUNNY2, AppStrings.NAME31);
            }
            return basescore;
        }

        /// <summary>
        /// Places key and content between the KEYCOM, KEYELEME and KEYCT fragments; content is
        /// inserted as given.
        /// </summary>
        string elems(string key, string content)
        {
            return AppStrings.KEYCOM + key + AppStrings.KEYELEME + content + AppStrings.KEYCT;
        }

        string accreditLink(string signon)
        {
            return AppStrings.OBJECT0 + signon + AppStrings.OBJECT1;
        }
    }
}
