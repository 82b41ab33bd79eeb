/*
 * Looks up a candidate by registration number from the upload request parameters and returns a
 * success flag, a message and a details string. If the parameters also carry the expected
 * accreditation value, BuildResult checks the candidate's first test. When that test is pending,
 * needs accreditation and is not yet accredited, it is marked accredited and saved before the
 * details are built. BuildDetails joins BuildRow pieces with a separator string and appends a
 * button from BuildAccreditButton while accreditation is still outstanding.
 */
using App.Services;
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using TestCentre;

namespace App.Views
{
    internal class CandidateDetailsAction : ApiActionBase
    {
        public CandidateDetailsAction(ApiRequestHandler handler) : base(handler) { }

        public override Dictionary<string, object> BuildResult()
        {
            // The regno is read from UploadRequestStore.RequestParameters, not from the handler
            // passed in, and is uppercased before the CandidatesByRegno lookup.
            string objValue = UploadRequestStore.RequestParameters[StringTable.onx()].ToString().ToUpper();
            var dictionary = new Dictionary<string, object>();
            // The service returned by this call is not kept.
            ServiceLocator.GetSyncService();
            if (!CandidateRepository.CandidatesByRegno.ContainsKey(objValue))
            {
                dictionary[StringTable.pij()] = false;
                dictionary[StringTable.GetString50()] = StringTable.ras();
                return dictionary;
            }
            CandidateTable candidateTable = CandidateRepository.CandidatesByRegno[objValue];
            dictionary[StringTable.pij()] = true;
            dictionary[StringTable.GetString50()] = StringTable.rat() + candidateTable.Name + StringTable.GetString27() + candidateTable.Email;
            SubmissionStore store = new SubmissionStore();
            // Only the first test that LoadTests returns is used; with no tests, testTable stays
            // null and the details show the no-test status row.
            List<TestTable> list = store.LoadTests(objValue, false);
            TestTable testTable = null;
            if (list.Count > 0)
            {
                testTable = list[0];
                // All five checks must hold: the test is pending, has accreditation and is not
                // accredited, and the rau() parameter is present and equals GetString56(); only
                // then is Accredited set to 1 and the update tried.
                if (testTable.IsPending() && testTable.HasAccreditation() && !testTable.IsAccredited() && UploadRequestStore.RequestParameters.ContainsKey(StringTable.rau()) && UploadRequestStore.RequestParameters[StringTable.rau()].ToString().Equals(StringTable.GetString56()))
                {
                    testTable.Accredited = 1;
                    TestTableRepository.TryUpdateTest(testTable);
                }
            }
            // Details are built after the possible update, so they see the Accredited value just
            // set on testTable.
            dictionary[StringTable.oig()] = BuildDetails(candidateTable, testTable);
            return dictionary;
        }

        private string BuildDetails(CandidateTable candidate, TestTable test)
        {
            // The photo falls back to rav() when the candidate has none. The name and regno rows
            // are always present, while the class, email and phone rows appear only when those
            // values are set.
            string text = StringTable.rav();
            if (candidate.HasPhoto())
            {
                text = StringTable.raw() + candidate.Photo;
            }
            string text2 = StringTable.rax() + text + StringTable.ray();
            text2 += BuildRow(StringTable.GetString336(), candidate.Name);
            text2 = text2 + StringTable.raz() + BuildRow(StringTable.rba(), candidate.Regno);
            if (candidate.HasClassName())
            {
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.pbb(), candidate.ClassName);
            }
            if (candidate.HasEmail())
            {
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.pjs(), candidate.Email);
            }
            if (candidate.HasPhone())
            {
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.rbb(), candidate.Phone);
            }
            if (test != null)
            {
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.pfs(), test.Subjects);
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.qwn(), StringTable.rbc() + test.Status + StringTable.rbd());
                string arg = test.IsAccredited() ? StringTable.qpa() : StringTable.rbe();
                string arg2 = test.IsAccredited() ? StringTable.rbg() : StringTable.rbf();
                if (test.HasAccreditation())
                {
                    text2 = text2 + StringTable.raz() + BuildRow(StringTable.rbh(), StringTable.rbi() + arg2 + StringTable.rbj() + arg + StringTable.rbd());
                }
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.rbk(), test.Accreditation);
                DateTime dateTime = TimeConverter.GetDateTime(test.ActualStartDate());
                // Without a deadline, dateTime2 gets now plus 365 days, but it is written out only
                // when HasDeadline is true, so that value never reaches the output.
                DateTime dateTime2 = test.HasDeadline() ? TimeConverter.GetDateTime(test.Deadline) : DateTime.Now.AddDays(365.0);
                // Duration is cast to long and formatted by ToCountDownHMS; the start and deadline
                // dates are converted to local time and formatted with omw().
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.pzm(), TimeConverter.ToCountDownHMS((long)test.Duration));
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.rbl(), dateTime.ToLocalTime().ToString(StringTable.omw()));
                if (test.HasDeadline())
                {
                    text2 = text2 + StringTable.raz() + BuildRow(StringTable.rbm(), dateTime2.ToLocalTime().ToString(StringTable.omw()));
                }
                // The button is added only while accreditation is required and not yet given, and
                // it embeds the regno between rbr() and rbs().
                if (test.HasAccreditation() && !test.IsAccredited())
                {
                    text2 += BuildAccreditButton(candidate.Regno);
                }
            }
            else
            {
                text2 = text2 + StringTable.raz() + BuildRow(StringTable.qwn(), StringTable.rbn());
            }
            return text2;
        }

        private string BuildRow(string label, string value)
        {
            return StringTable.rbo() + label + StringTable.rbp() + value + StringTable.rbq();
        }

        private string BuildAccreditButton(string regno)
        {
            return StringTable.rbr() + regno + StringTable.rbs();
        }
    }
}
