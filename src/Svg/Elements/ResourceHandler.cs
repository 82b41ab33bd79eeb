/*
 * Builds HTTP responses for web requests. ResourceHandler parses the URI, session id, session and
 * query once in its constructor, and subclasses supply content through GetFilePath and
 * GetContentType. BuildResponse sends the HTML content type as inline text, because GetFilePath
 * then returns page markup rather than a path. An empty type gives 404, and any other type is
 * streamed from a file on disk with an optional Cache-Control header. A set redirect flag replaces
 * all of these with a 301. PageHandler fills the page template with the subclass body, a
 * navigation trail from the URL path and the token table the constructor builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Http;
using Charting;
using App.Services;

namespace Svg.Elements
{
    #region "ResourceHandler"
    abstract class ResourceHandler
    {
        public const string HtmlMimeType = "text/html";
        public const string PngMimeType = "image/png";
        public const string JpgMimeType = "image/jpg";
        public const string Mp4MimeType = "video/mp4";
        public const string WoffMimeType = "font/woff";
        /// <summary>
        /// The route attribute on IndexController.GetFile uses this same literal prefix.
        /// </summary>
        public const string ResourcePrefix = "wres";

        protected HttpRequestMessage Request;
        /// <summary>
        /// Zero, the default, means BuildResponse adds no Cache-Control header; only positive
        /// values add one.
        /// </summary>
        private int cacheMaxAge;
        private bool isRedirect;

        public abstract string GetFilePath();

        public abstract string GetContentType();

        public Dictionary<string, string> GetQuery()
        {
            return QueryParams;
        }

        public HttpRequestMessage GetRequest()
        {
            return Request;
        }

        public string GetBaseUrl()
        {
            return BaseUrl;
        }

        public string GetFullUrl()
        {
            return FullUrl;
        }

        public string GetLocalPath()
        {
            return LocalPath;
        }

        public string GetAppPath()
        {
            return Support.StringTable.GetAppPath();
        }

        public string GetSitePath()
        {
            return Support.StringTable.GetSitePath();
        }

        public string GetSegment()
        {
            return Segment;
        }

        public int GetCacheMaxAge()
        {
            return cacheMaxAge;
        }

        public void SetCacheMaxAge(int value)
        {
            cacheMaxAge = value;
        }

        public string GetSessionId()
        {
            return SessionId;
        }

        public Dictionary<string, object> GetSession()
        {
            return Session;
        }

        public bool GetIsRedirect()
        {
            return isRedirect;
        }

        public void SetIsRedirect(bool value)
        {
            isRedirect = value;
        }

        public string GetRedirectTarget()
        {
            return redirectTarget;
        }

        public void SetRedirectTarget(string value)
        {
            redirectTarget = value;
        }
        
        /// <summary>
        /// Every field is first set to a default and then overwritten from the request. The session
        /// id comes from the OWIN context value that SimpleSessionMiddleware sets, so that
        /// middleware must run first. With no id, GetSession returns a new empty dictionary that is
        /// not stored, and writes to it are lost after the request.
        /// </summary>
        public ResourceHandler(HttpRequestMessage request)
        {
            QueryParams     = new Dictionary<string, string>();

            BaseUrl         = Support.StringTable.GetString11();
            FullUrl         = Support.StringTable.GetString11();
            LocalPath       = Support.StringTable.GetString11();
            Segment         = Support.StringTable.GetString11();
            SessionId       = Support.StringTable.GetString11();
            Session         = new Dictionary<string, object>();
            Tokens          = new Dictionary<string, string>();
            redirectTarget  = Support.StringTable.GetString11();

            Request  = request;
            FullUrl  = request.RequestUri.AbsoluteUri;
            string[] segments = request.RequestUri.Segments;
            BaseUrl = request.RequestUri.GetLeftPart(UriPartial.Authority) + segments[0];

            if(segments.Length > 2)
            {
                Segment    = segments[2];
            }

            var owinContext = request.GetOwinContext();
            SessionId = owinContext.Get<string>(Support.StringTable.GetSessionIdKey());

            Session = TestCentre.Web.SimpleSessionMiddleware.GetSession(SessionId);

            TestCentre.ServerSettings settings = TestCentre.ServerSettings.GetInstance();

            LocalPath   = request.RequestUri.LocalPath;

            // Keys are bare token names; ReplaceTokens wraps each key in start and end markers
            // before searching, so page text must contain the wrapped form.
            Tokens[Support.StringTable.GetPageHeaderToken()] = TestCentre.Properties.Resources.web_page_header;
            Tokens[Support.StringTable.GetBaseUrlToken()] = BaseUrl;
            Tokens[Support.StringTable.GetAppPathToken()] = GetAppPath();
            Tokens[Support.StringTable.GetSitePathToken()] = GetSitePath();
            Tokens[Support.StringTable.GetBusinessNameToken()] = settings.BusinessName;
            // ToDictionary throws if a query name appears twice, so such a request fails while the
            // handler is being built.
            QueryParams  = request.GetQueryNameValuePairs().ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        protected Dictionary<string, string> QueryParams;
        protected string                     BaseUrl;
        protected string                     FullUrl;
        protected string                     LocalPath;      
        protected string                     Segment;
        protected string                     SessionId;
        protected Dictionary<string, object> Session;
        protected Dictionary<string, string> Tokens; 
        private   string                     redirectTarget;

        /// <summary>
        /// The content type picks the branch. For HTML, GetFilePath returns the page text itself.
        /// An empty type gives 404. Any other type is streamed from the path GetFilePath returns,
        /// or gives 404 if that file does not exist.
        /// </summary>
        public virtual HttpResponseMessage BuildResponse()
        {
            string content = GetContentType();

            HttpResponseMessage response;

            if (content.Equals(Support.StringTable.GetHtmlContentType()))
            {
                string text = GetFilePath();

                response = new HttpResponseMessage(System.Net.HttpStatusCode.OK)
                {
                    Content = new StringContent(text, Encoding.UTF8, Support.StringTable.GetHtmlContentType())
                };
            }
            else if (string.IsNullOrEmpty(content))
            {
                response = Request.CreateResponse(System.Net.HttpStatusCode.NotFound);
            }
            else
            {
                string fullPath = GetFilePath();

                if(System.IO.File.Exists(fullPath))
                {
                    response = new HttpResponseMessage(System.Net.HttpStatusCode.OK)
                    {
                        Content = new StreamContent(new System.IO.FileStream(fullPath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    };

                    // The content type is set only on the file branch; the HTML branch gets its
                    // type from the StringContent constructor.
                    response.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(content);
                    if(GetCacheMaxAge() > 0)
                    {
                        response.Headers.CacheControl = new System.Net.Http.Headers.CacheControlHeaderValue()
                        {
                            Public = false,
                            MaxAge = TimeSpan.FromSeconds(GetCacheMaxAge())
                        };
                    }
                }
                else
                {
                    response = Request.CreateResponse(System.Net.HttpStatusCode.NotFound);
                }
            }
        
            // The redirect check runs after a response has been built, and that response is
            // discarded. The Location comes from the redirect format filled with the request's
            // scheme, host, port and the redirect target.
            if(GetIsRedirect())
            {
                HttpResponseMessage newResponse = new HttpResponseMessage(System.Net.HttpStatusCode.MovedPermanently);
                var uri = GetRequest().RequestUri;
                string url = string.Format(Support.StringTable.GetRedirectUrlFormat(), uri.Scheme, uri.Host, uri.Port, GetRedirectTarget());
                newResponse.Headers.Location =  new Uri(url);
                return newResponse;
            }
            return response;
        }
        
        /// <summary>
        /// Each key is replaced across the whole current text, so text inserted for one key is also
        /// searched for the keys handled after it.
        /// </summary>
        public string ReplaceTokens(string content)
        {
            foreach(string key in Tokens.Keys)
            {
                content = content.Replace(Support.StringTable.GetTokenStart() + key + Support.StringTable.GetString222(), Tokens[key]);
            }

            return content;
        }

        public bool HasQuery(string name)
		{
			return QueryParams.ContainsKey(name);
		}
		
		/// <summary>
		/// Returns the supplied default, null unless one is given, when the name is absent; a
		/// present name with an empty value returns that empty value.
		/// </summary>
		public string GetQueryValue(string name, string deflt = null)
		{
            if (QueryParams.ContainsKey(name))
            {
                return QueryParams[name];
            }
            return deflt;
        }
		
        /// <summary>
        /// Checks the session dictionary fetched in the constructor, which is the live stored
        /// session when the id was known.
        /// </summary>
        public bool HasSessionKey(string name)
        {
            return GetSession().ContainsKey(name);
        }

        /// <summary>
        /// These static lists are filled from StringTable once, when the class is first used.
        /// ScriptTypes and StyleTypes share the GetString74 entry.
        /// </summary>
        public static string[] CompressibleTypes =
            new string[] { Support.StringTable.GetCompressibleType1(), Support.StringTable.GetCompressibleType2(), Support.StringTable.GetCompressibleType3(), Support.StringTable.GetCompressibleType4(), Support.StringTable.GetCompressibleType5(), Support.StringTable.GetCompressibleType6(), Support.StringTable.GetCompressibleType7() };

        public static string[] ScriptTypes =
            new string[] { Support.StringTable.GetString72(), Support.StringTable.GetString73(), Support.StringTable.GetString74() };

        public static string[] StyleTypes =
            new string[] { Support.StringTable.GetStyleType1(), Support.StringTable.GetStyleType2(), Support.StringTable.GetString74() };

        public static string[] ImageTypes =
          new string[] { Support.StringTable.GetImageType1(), Support.StringTable.GetImageType2() };

        public static string[] FontTypes = new string[] { Support.StringTable.GetFontType1(), Support.StringTable.GetFontType2(), Support.StringTable.GetFontType3() };

        public static string[] VideoTypes = new string[] { Support.StringTable.GetVideoType() };

        public static string[] DocumentTypes = new string[] { Support.StringTable.GetDocumentType1(), Support.StringTable.GetDocumentType2() };
    }
    #endregion
}

namespace App.Views
{
    #region "PageRequest"

    /// <summary>
    /// Subclasses supply only the body markup; the HTML content type sends BuildResponse down its
    /// inline-text branch with the whole page.
    /// </summary>
    abstract class PageHandler: Svg.Elements.ResourceHandler
    {
        public abstract string GetBodyContent();

        public PageHandler(HttpRequestMessage request): base(request) {}
        
        /// <summary>
        /// Calls GetBodyContent again, so any work the subclass does there is repeated.
        /// </summary>
        public bool HasBody()
        {
            return !string.IsNullOrEmpty(GetBodyContent());
        }

        /// <summary>
        /// The local path is split on the separator, empty parts are dropped, and each part is
        /// capitalized and HTML-encoded before joining. So "/a/b" becomes the two capitalized names
        /// joined by the nav separator. Placeholders are filled before ReplaceTokens runs, so
        /// tokens inside body content are replaced too.
        /// </summary>
        public override string GetFilePath()
        {
            string owpgcont = GetBodyContent();

            string navItems = string.Join(Support.StringTable.GetNavSeparator(), GetLocalPath().Split(new string[] { Support.StringTable.GetString17() }, StringSplitOptions.RemoveEmptyEntries).Select(s => System.Net.WebUtility.HtmlEncode(Common.Capitalize(s))));
            
            string page  = TestCentre.Properties.Resources.web_page_template.Replace(Support.StringTable.GetContentPlaceholder(), owpgcont).Replace(Support.StringTable.GetNavPlaceholder(), navItems);
            
            page = ReplaceTokens(page);

            return page;
        }

        public override string GetContentType()
        {
            return Support.StringTable.GetHtmlContentType();
        }
    }
    #endregion
}
