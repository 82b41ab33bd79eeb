/*
 * Picks the page body from the request segment: the candidate accreditation template for rau(),
 * the registration template for rfj(), and GetString11() for anything else.
 */
using App.Views;
using Support;
using System;
using System.Net.Http;
using TestCentre.Properties;

namespace App.Web.Pages
{
    internal class CandidateTemplatePage : PageHandler
    {
        public CandidateTemplatePage(HttpRequestMessage request) : base(request) { }

        public override string GetBodyContent()
        {
            string text = StringTable.GetString11();
            // Case and surrounding spaces are ignored when matching the segment.
            string text2 = GetSegment().ToLower().Trim();
            if (text2 == StringTable.rau())
            {
                text = Resources.web_candidate_accredit;
            }
            else if (text2 == StringTable.rfj())
            {
                text = Resources.web_candidate_register;
            }
            return text;
        }
    }
}
