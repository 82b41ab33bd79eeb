/*
 * Hosts the embedded OWIN web server: ServerHost starts and stops one WebApp on a port, and
 * WebStartup builds its pipeline. Each request first passes SimpleSessionMiddleware, which ensures
 * a session cookie and places the session id in the OWIN context. Static file servers for four
 * folders come next, then Web API routing to the controllers below. Controllers pass the request
 * to page or API handler objects whose BuildResponse produces the reply, and those handlers look
 * up the session by the id the middleware stored.
 */
using Charting;
using System.Collections.Generic;
using System.Web.Http;
using System.Linq;
using System.Net;
using System.Net.Http;
using Owin;
using TestCentre.Web;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Hosting;
using System;

namespace Svg.Elements
{
    /// <summary>
    /// GetInstance hands out a shared instance on DefaultPort, while the public constructor can
    /// still create separate hosts on other ports.
    /// </summary>
    class ServerHost
    {
        #region "Ctor"
        private static ServerHost instance;

        /// <summary>
        /// Start does nothing while a server is running. Any exception during startup is caught and
        /// leaves server null, so a later Start call tries again.
        /// </summary>
        public void Start()
        {
            try
            {
                if (server == null)
                {
                    // The port is placed both into the formatted URL and into the Port option.
                    Microsoft.Owin.Hosting.StartOptions options = new StartOptions(string.Format(Support.StringTable.GetServerUrlFormat(), port));
                    options.Port = port;

                    TestCentre.Web.WebStartup startup = new TestCentre.Web.WebStartup();

                    server = WebApp.Start(options, startup.Configuration);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Nulling the field after disposal lets Start bring the server up again on the same host.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (server != null)
                {
                    server.Dispose();
                    server = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The first call creates the host on DefaultPort; every later call returns that same
        /// object, whatever port it holds.
        /// </summary>
        public static ServerHost GetInstance()
        {
            if (instance == null)
            {
                instance = new ServerHost(DefaultPort);
            }

            return instance;
        }

        public ServerHost(int port)
        {
            this.port = port;
        }
        #endregion

        #region "PrivateMembers"
        public const int DefaultPort = 93;
        private System.IDisposable server;
        private int port;
        #endregion
    }
}

namespace TestCentre.Web
{
    public class WebStartup
    {
        public const string ROUTE_NAME = "TestCentreApi";

        /// <summary>
        /// Registration order sets the request path. The session middleware runs first so the
        /// session id exists before any handler. The file servers come before Web API and serve
        /// matching existing files without reaching a controller.
        /// </summary>
        public void Configuration(IAppBuilder appBuilder)
        {
            appBuilder.Use<SimpleSessionMiddleware>();

            HttpConfiguration config = new HttpConfiguration();
            // Controllers are looked for in this assembly only: Mono aborts when it lists the types
            // of some loaded assemblies (PuppeteerSharp's WebDriverBiDi).
            config.Services.Replace(typeof(System.Web.Http.Dispatcher.IAssembliesResolver), new ProgramAssembliesResolver());
            // This maps the [Route] attributes on the controllers below, such as the wres, restful
            // and client routes, ahead of the convention routes added later.
            config.MapHttpAttributeRoutes();

            Microsoft.Owin.FileSystems.PhysicalFileSystem fsFont = new Microsoft.Owin.FileSystems.PhysicalFileSystem(Support.StringTable.GetFontFolder());
            Microsoft.Owin.StaticFiles.FileServerOptions optsFont = new Microsoft.Owin.StaticFiles.FileServerOptions
            {
                RequestPath = new PathString(Support.StringTable.GetFontRequestPath()),
                FileSystem = fsFont,
            };
            appBuilder.UseFileServer(optsFont);

            // Resource requests are served from the sync service's photo folder, read once when
            // the pipeline is built.
            Microsoft.Owin.FileSystems.PhysicalFileSystem fsWResources = new Microsoft.Owin.FileSystems.PhysicalFileSystem(App.Services.ServiceLocator.GetSyncService().GetPhotoFolder());
            Microsoft.Owin.StaticFiles.FileServerOptions optsWResources = new Microsoft.Owin.StaticFiles.FileServerOptions
            {
                RequestPath = new PathString(Support.StringTable.GetResourceRequestPath()),
                FileSystem = fsWResources,
            };
            appBuilder.UseFileServer(optsWResources);

            ServerSettings settings = ServerSettings.GetInstance();
            Microsoft.Owin.StaticFiles.FileServerOptions afsImages = new Microsoft.Owin.StaticFiles.FileServerOptions
            {
                RequestPath = new PathString(Support.StringTable.GetImageRequestPath()),
                FileSystem = new Microsoft.Owin.FileSystems.PhysicalFileSystem(settings.GetServerImagePath())
            };
            appBuilder.UseFileServer(afsImages);

            Microsoft.Owin.StaticFiles.FileServerOptions fsNsFiles = new Microsoft.Owin.StaticFiles.FileServerOptions
            {
                RequestPath = new PathString(Support.StringTable.GetFileRequestPath()),
                FileSystem = new Microsoft.Owin.FileSystems.PhysicalFileSystem(settings.GetServerFilesPath())
            };
            // Only the files folder uses the custom provider; the other file servers keep the
            // default extension mapping.
            fsNsFiles.StaticFileOptions.ContentTypeProvider = new CustomFileContentTypeProvider();
            appBuilder.UseFileServer(fsNsFiles);

            #region "CenterService"

            // Convention routes are tried in the order added, after the attribute routes mapped
            // above.
            config.Routes.MapHttpRoute(
                                  Support.StringTable.GetDefaultRouteName(),
                                  Support.StringTable.GetString11(),
                                  new { controller = Support.StringTable.GetDefaultController(), id = Support.StringTable.GetDefaultRouteId() }
                                  );

            config.Routes.MapHttpRoute(
                                  Support.StringTable.GetResourceRouteName(),
                                  Support.StringTable.GetResourceRouteTemplate(),
                                  new { controller = Support.StringTable.GetResourceController(), path = RouteParameter.Optional }
                                  );

            config.Routes.MapHttpRoute(
                                  Support.StringTable.GetPageRouteName(),
                                  Support.StringTable.GetPageRouteTemplate(),
                                  new { controller = Support.StringTable.GetPageController() }
                                  );

            // This route sets no controller default, so only requests whose template supplies a
            // controller can match it.
            config.Routes.MapHttpRoute(
                                  Support.StringTable.GetMethodRouteName(),
                                  Support.StringTable.GetMethodRouteTemplate(),
                                  new { method = RouteParameter.Optional }
                                  );
            #endregion

            appBuilder.UseWebApi(config);
        }
    }

    public class SimpleSessionMiddleware : Microsoft.Owin.OwinMiddleware
    {
        public SimpleSessionMiddleware(OwinMiddleware next) : base(next) { }

        /// <summary>
        /// The store lives for the whole process and is shared by all requests. This class only
        /// adds entries and never removes one.
        /// </summary>
        private static System.Collections.Concurrent.ConcurrentDictionary<string, Dictionary<string, object>> sessions = new System.Collections.Concurrent.ConcurrentDictionary<string, Dictionary<string, object>>();

        public override async Task Invoke(IOwinContext context)
        {
            IOwinRequest request = context.Request;
            IOwinResponse response = context.Response;

            string sessionId = request.Cookies[Support.StringTable.GetSessionCookieName()];
            // A missing cookie or an id that is not in the store gets a new GUID, an empty session
            // and an HttpOnly cookie. An id held from before a process restart is therefore
            // replaced.
            if (string.IsNullOrEmpty(sessionId) || !sessions.ContainsKey(sessionId))
            {
                sessionId = Guid.NewGuid().ToString();
                sessions[sessionId] = new Dictionary<string, object>();
                response.Cookies.Append(Support.StringTable.GetSessionCookieName(), sessionId, new Microsoft.Owin.CookieOptions
                {
                    HttpOnly = true,
                    Path = Support.StringTable.GetString17()
                });
            }

            // Handlers read this value through their OWIN context to find the session.
            context.Set<string>(Support.StringTable.GetSessionIdKey(), sessionId);

            await Next.Invoke(context);
        }

        /// <summary>
        /// A null or unknown id returns a new empty dictionary that is not added to the store.
        /// </summary>
        public static Dictionary<string, object> GetSession(string sessionId)
        {
            Dictionary<string, object> session;
            if (sessionId != null && sessions.TryGetValue(sessionId, out session))
            {
                return session;
            }

            return new Dictionary<string, object>();
        }
    }

    class ProgramAssembliesResolver : System.Web.Http.Dispatcher.IAssembliesResolver
    {
        /// <summary>
        /// Only this assembly is searched for controllers.
        /// </summary>
        public ICollection<System.Reflection.Assembly> GetAssemblies()
        {
            return new[] { typeof(WebStartup).Assembly };
        }
    }

    class CustomFileContentTypeProvider : Microsoft.Owin.StaticFiles.ContentTypes.IContentTypeProvider
    {
        /// <summary>
        /// Path.GetExtension includes the leading dot, and the comparison is made in lower case. A
        /// listed extension gets the download content type, and any other path goes to the default
        /// extension provider.
        /// </summary>
        public bool TryGetContentType(string subpath, out string contentType)
        {
            var okcontent = new string[] { Support.StringTable.GetDownloadExtension1(), Support.StringTable.GetDownloadExtension2(), Support.StringTable.GetDownloadExtension3(), Support.StringTable.GetDownloadExtension4(), Support.StringTable.GetDownloadExtension5(), Support.StringTable.GetDownloadExtension6() };

            var ext = System.IO.Path.GetExtension(subpath);
            if (!string.IsNullOrEmpty(ext) && okcontent.Contains(ext.ToLower()))
            {
                contentType = Support.StringTable.GetDownloadContentType();

                return true;
            }

            return _defaultProvider.TryGetContentType(subpath, out contentType);
        }

        private readonly Microsoft.Owin.StaticFiles.ContentTypes.IContentTypeProvider _defaultProvider = new Microsoft.Owin.StaticFiles.ContentTypes.FileExtensionContentTypeProvider();
    }

    #region "LandingPage"

    public class IndexController : ApiController
    {
        [HttpGet]
        public HttpResponseMessage GetResource()
        {
            // The id is the one SimpleSessionMiddleware stored for this request; the page text is
            // built by placing it between two fixed strings.
            string sessionId = this.Request.GetOwinContext().Get<string>(Support.StringTable.GetSessionIdKey());

            string webPageTemplate = Support.StringTable.GetIndexPageStart() + sessionId + Support.StringTable.GetIndexPageEnd();

            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(webPageTemplate, System.Text.Encoding.UTF8, Support.StringTable.GetHtmlContentType())
            };
        }

        [HttpGet]
        [Route("wres/{*path}")]
        public HttpResponseMessage GetFile(string path)
        {
            // The whole request goes to StaticResourceHandler, which reads the path from the
            // request URI on its own.
            var fileRequest = new App.Views.StaticResourceHandler(this.Request);
            return fileRequest.BuildResponse();
        }
    }
    #endregion

    #region "Login home"
    public class LoginController : ApiController
    {
        [HttpGet]
        public HttpResponseMessage GetResource()
        {
            string webPageTemplate = Support.StringTable.GetLoginPage();

            return new HttpResponseMessage(HttpStatusCode.OK)
            {
                Content = new StringContent(webPageTemplate, System.Text.Encoding.UTF8, Support.StringTable.GetHtmlContentType())
            };
        }
    }
    #endregion

    public class RestfulController : ApiController
    {
        [Route("restful/{location}/{id}")]
        [HttpPost]
        public System.Web.Http.IHttpActionResult ProcessUserData(string location)
        {
            // Only the location route value is passed on; ApiRequestHandler builds the response
            // from the request and that value.
            var request = new App.Views.ApiRequestHandler(this.Request, location);
            return this.ResponseMessage(request.BuildResponse());
        }
    }

    public class ClientController : ApiController
    {
        [Route("client/{cls}/{method}")]
        [HttpPost]
        public System.Web.Http.IHttpActionResult ProcessUserData(string cls, string method)
        {
            // The class and method route values go to SignedRequestHandler along with the request.
            var client = new App.Views.SignedRequestHandler(this.Request, cls, method);
            return this.ResponseMessage(client.BuildResponse());
        }
    }

    public class CandidateController : ApiController
    {
        [HttpGet]
        public HttpResponseMessage GetResource()
        {
            // A new page object is built for each request, so its URL, session and token data come
            // from this request only.
            return new App.Web.Pages.CandidateTemplatePage(this.Request).BuildResponse();
        }
    }

    public class ScorecardController : ApiController
    {
        [HttpGet]
        public HttpResponseMessage GetResource()
        {
            return new App.Web.Pages.ScorecardPage(this.Request).BuildResponse();
        }
    }

    public class ContentController : ApiController
    {
        [HttpGet]
        public HttpResponseMessage GetResource()
        {
            return new App.Web.Pages.ManageContentPage(this.Request).BuildResponse();
        }
    }
}
