/*
 * Holds three request handlers. LoginPage returns the login resource with placeholders applied.
 * StaticFileHandler turns the request path into a relative file path and derives a content type
 * from the file extension's group. FormRequestHandler parses a form or JSON body into formData,
 * then dispatches on the second path segment to an ActionHandler, whose BuildStatusData is
 * returned as JSON.
 */
using System;
using System.Net.Http;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using PageContent;
using j;
using d;
using TestCentre.Properties;
using a;
using Widgets;

namespace Responders
{
    class LoginPage : RequestHandler
    {
        public LoginPage(HttpRequestMessage req) : base(req)
        {
        }

        public override string GetBody()
        {
            return ApplyPlaceholders(Resources.web_login);
        }

        public override string GetContentType()
        {
            return AppStrings.HTMLMID;
        }
    }

    class StaticFileHandler : RequestHandler
    {
        Dictionary<string, string[]> extensionGroups;
        Dictionary<string, string> extensionOverrides;

        public StaticFileHandler(HttpRequestMessage req) : base(req)
        {
            extensionGroups = new Dictionary<string, string[]>();
            extensionOverrides = new Dictionary<string, string>();
            extensionGroups[AppStrings.APPLICATION] = RequestHandler.ApplicationExtensions;
            extensionGroups[AppStrings.CSS] = RequestHandler.CssExtensions;
            extensionGroups[AppStrings.IMAGE] = RequestHandler.ImageExtensions;
            extensionGroups[AppStrings.JAVASCRIPT] = RequestHandler.JavascriptExtensions;
            extensionGroups[AppStrings.TEXT] = RequestHandler.TextExtensions;
            extensionGroups[AppStrings.VIDEO] = RequestHandler.VideoExtensions;
        }

        public override string GetBody()
        {
            // Drops the first character of requestPath and replaces each URLSLASH with
            // URLBACKSLASH, giving a path relative to where the first character was.
            return requestPath.Substring(1).Replace(AppStrings.URLSLASH, AppStrings.URLBACKSLASH);
        }

        public override string GetContentType()
        {
            // Path.GetExtension keeps the leading dot (for example '.png'). The group lookup uses
            // that form, while mm drops the dot for the returned subtype.
            string filename = Path.GetExtension(requestPath);
            if (string.IsNullOrEmpty(filename)) return AppStrings.EMPTYSTRING;
            string mm = filename.Substring(1);
            // An override replaces only the subtype; the group is still chosen by the original
            // extension.
            if (extensionOverrides.ContainsKey(mm)) mm = extensionOverrides[mm];
            // Groups are tried in enumeration order and the first one containing the extension
            // wins. For example, '.png' in the image group gives IMAGE, URLSLASH, 'png'. No match
            // yields the empty string.
            foreach (string parentkey in extensionGroups.Keys)
            {
                if (extensionGroups[parentkey].Contains(filename))
                {
                    return parentkey + AppStrings.URLSLASH + mm;
                }
            }
            return AppStrings.EMPTYSTRING;
        }
    }

    class FormRequestHandler : RequestHandler
    {
        internal Dictionary<string, object> formData;
        string sessionKey;
        string[] segments;

        public string[] Segments
        {
            get { return segments; }
            set { segments = value; }
        }

        public FormRequestHandler(HttpRequestMessage req, string urlsuffix) : base(req)
        {
            formData = new Dictionary<string, object>();
            segments = new string[0];
            sessionKey = urlsuffix;
            // Form-encoded bodies fill formData key by key, and other non-multipart bodies are
            // parsed as a JSON object. A multipart body leaves formData as the empty dictionary.
            try
            {
                if (req.Content.IsFormData())
                {
                    var dicts = req.Content.ReadAsFormDataAsync().Result;
                    foreach (var key in dicts.AllKeys)
                    {
                        formData[key] = dicts[key];
                    }
                }
                else if (!req.Content.IsMimeMultipartContent())
                {
                    formData = JsonConvert.DeserializeObject<Dictionary<string, object>>(req.Content.ReadAsStringAsync().Result);
                }
            }
            catch
            {
                // ignored
            }
            // Splits the path without empty pieces and then drops the first piece, so '/a/b/c'
            // leaves Segments as 'b' and 'c'.
            this.Segments = this.GetPath().Split(new string[] { AppStrings.URLSLASH }, StringSplitOptions.RemoveEmptyEntries);
            var len = this.Segments.Length;
            this.Segments = this.Segments.ToList().GetRange(1, len - 1).ToArray();
        }

        public override string GetDefaultText()
        {
            return AppStrings.EMPTYSTRING;
        }

        public override string GetContentType()
        {
            return AppStrings.HTMLMID;
        }

        public string GetFirstSegment()
        {

            return this.Segments[0];
        }

        public ActionHandler CreateActionHandler()
        {
            // The segment is lowercased before comparison, so the case constants must be lowercase
            // to match.
            string lower = this.GetFirstSegment().ToLower();
            switch (lower)
            {
                case AppStrings.NAME19:
                    return new CandidateQueryAction(this);
                case AppStrings.NAME20:
                    return new TestQueryAction(this);
                case AppStrings.NAME44:
                    return new ScorecardQueryAction(this);
                default:
                    return null;
            }
        }

        public override HttpResponseMessage CreateResponse()
        {
            HttpResponseMessage response;
            ActionHandler candreact = CreateActionHandler();
            // An unrecognised segment still gets a 200 OK JSON reply, with KEY35 false and
            // EPERSNAME0 under KEY34.
            if (candreact == null)
            {
                Dictionary<string, object> data = new Dictionary<string, object>()
                                        { {AppStrings.KEY34, AppStrings.EPERSNAME0 }, {AppStrings.KEY35, false } };
                response = this.request.CreateResponse(
                    statusCode: System.Net.HttpStatusCode.OK,
                    value: data,
                    formatter: new System.Net.Http.Formatting.JsonMediaTypeFormatter());
            }
            else {
                response = this.request.CreateResponse(
                    statusCode: System.Net.HttpStatusCode.OK,
                    value: candreact.BuildStatusData(),
                    formatter: new System.Net.Http.Formatting.JsonMediaTypeFormatter());
            }
            return response;
        }
    }
}
