/*
 * Returns the registration page's content by choosing one of two resource templates from the page
 * name, after it is lowercased and trimmed. Any other name gets the empty string.
 */
using System;
using System.Net.Http;
using Newtonsoft.Json;
using TestCentre;
using a;
using d;
using TestCentre.Properties;
using b;

using Responders;

namespace PageContent
{
    class CandidateRegistrationPage : PageHandler
    {
        public CandidateRegistrationPage(HttpRequestMessage req) : base(req)
        {
        }
        public override string GetContent()
        {
            string firstOption = AppStrings.EMPTYSTRING;
            // Lowercasing and trimming means a case label can only match if its constant is itself
            // lowercase with no surrounding spaces.
            string lowerName = GetPageName().ToLower().Trim();
            switch (lowerName)
            {
                case AppStrings.NAME7:
                    firstOption = Resources.web_candidate_accredit;
                    break;
                case AppStrings.NAME1:
                    firstOption = Resources.web_candidate_register;
                    break;
                default:
                    break;
            }
            return firstOption;
        }
    }
}
