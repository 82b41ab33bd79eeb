/*
 * Passes a request on to CandidateAuthentication. The constructor captures the Authorization
 * header parameter (null when the header is absent), the full body read synchronously, and the
 * given title and locale. GetBody hands these over and returns the built response, labelled with
 * the HTMLMID content type.
 */
using a;
using System.Net.Http;
using d;
using TestCentre;
using TestCentre.Properties;

using Widgets;
using PageContent;
using j;

namespace Responders
{
    class JsonApiResponder : RequestHandler
    {
        string requestName;
        string requestKey;
        string requestBody;
        string authToken;

        public JsonApiResponder(HttpRequestMessage req, string title, string locale) : base(req)
        {
            requestBody = AppStrings.EMPTYSTRING;
            requestKey = AppStrings.EMPTYSTRING;
            requestName = title;
            requestKey = locale;
            authToken = req.Headers.Authorization?.Parameter;
            requestBody = req.Content.ReadAsStringAsync().Result;
        }

        public override string GetBody()
        {
            CandidateAuthentication candi = new CandidateAuthentication(true,
                authToken, requestName, requestKey, requestBody);
            string key = candi.BuildResponse();
            return key;
        }

        public override string GetContentType()
        {
            return AppStrings.HTMLMID;
        }
    }
}
