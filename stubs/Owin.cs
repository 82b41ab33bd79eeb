// Stand-in for the OWIN hosting assemblies (Owin, Microsoft.Owin, Microsoft.Owin.Hosting,
// Microsoft.Owin.FileSystems, Microsoft.Owin.StaticFiles, Microsoft.AspNet.WebApi.Owin), which are not
// served here. Only the members the program calls (Svg/Elements/ServerHost.cs,
// ResourceHandler.cs), in their namespaces. It serves over System.Net.HttpListener:
// middleware run in the order they were added, the file servers answer GET/HEAD under their request path,
// Web API requests go to System.Web.Http's HttpServer through an HttpMessageInvoker, anything else is 404.
// WebApp.Start listens on the http(s) URLs of StartOptions; one that is no such URL is passed over, and with
// none left it listens on StartOptions.Port on every address (ServerHost sets Port from its port field).
// A request path given without its leading '/' is taken from the root (Katana would refuse it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Microsoft.Owin;
using Microsoft.Owin.FileSystems;
using Microsoft.Owin.StaticFiles;

namespace Owin
{
    public interface IAppBuilder
    {
        IAppBuilder Use(object middleware, params object[] args);
    }

    public static class AppBuilderUseExtensions
    {
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args)
        {
            return app.Use(typeof(T), args);
        }
    }

    public static class FileServerExtensions
    {
        public static IAppBuilder UseFileServer(this IAppBuilder app, FileServerOptions options)
        {
            return app.Use(typeof(FileServerMiddleware), options);
        }
    }

    public static class WebApiAppBuilderExtensions
    {
        public static IAppBuilder UseWebApi(this IAppBuilder app, HttpConfiguration configuration)
        {
            return app.Use(typeof(WebApiMiddleware), configuration);
        }
    }

    /// <summary>Keeps the middleware types in order and chains them, the last one handing on to a 404.</summary>
    internal class AppBuilder : IAppBuilder
    {
        private readonly List<Tuple<Type, object[]>> entries = new List<Tuple<Type, object[]>>();

        public IAppBuilder Use(object middleware, params object[] args)
        {
            entries.Add(Tuple.Create((Type)middleware, args ?? new object[0]));
            return this;
        }

        public OwinMiddleware Build()
        {
            OwinMiddleware next = new NotFoundMiddleware();
            for (int i = entries.Count - 1; i >= 0; i--)
            {
                next = (OwinMiddleware)Activator.CreateInstance(entries[i].Item1, new object[] { next }.Concat(entries[i].Item2).ToArray());
            }
            return next;
        }
    }

    internal class NotFoundMiddleware : OwinMiddleware
    {
        public NotFoundMiddleware() : base(null) { }

        public override Task Invoke(IOwinContext context)
        {
            ((OwinContext)context).Listener.Response.StatusCode = 404;
            return Task.FromResult(0);
        }
    }

    /// <summary>Default files (index/default .htm(l)) and static files under one request path.</summary>
    internal class FileServerMiddleware : OwinMiddleware
    {
        private static readonly string[] DefaultFiles = { "default.htm", "default.html", "index.htm", "index.html" };
        private readonly FileServerOptions options;

        public FileServerMiddleware(OwinMiddleware next, FileServerOptions options) : base(next)
        {
            this.options = options;
        }

        public override async Task Invoke(IOwinContext context)
        {
            HttpListenerContext http = ((OwinContext)context).Listener;
            string method = http.Request.HttpMethod;
            string path = Uri.UnescapeDataString(http.Request.Url.AbsolutePath);
            string subpath;
            string fullPath;
            if ((method == "GET" || method == "HEAD") && options.RequestPath.StartsWithSegments(path, out subpath)
                && ((PhysicalFileSystem)options.FileSystem).TryGetPath(subpath, out fullPath))
            {
                if (Directory.Exists(fullPath))
                {
                    string index = DefaultFiles.Select(f => Path.Combine(fullPath, f)).FirstOrDefault(File.Exists);
                    if (index != null && !path.EndsWith("/"))
                    {
                        http.Response.StatusCode = 301;
                        http.Response.RedirectLocation = http.Request.Url.AbsolutePath + "/" + http.Request.Url.Query;
                        return;
                    }
                    fullPath = index;
                    subpath = index == null ? null : subpath.TrimEnd('/') + "/" + Path.GetFileName(index);
                }
                string contentType;
                if (fullPath != null && File.Exists(fullPath) && options.StaticFileOptions.ContentTypeProvider.TryGetContentType(subpath, out contentType))
                {
                    FileInfo file = new FileInfo(fullPath);
                    http.Response.StatusCode = 200;
                    http.Response.ContentType = contentType;
                    http.Response.ContentLength64 = file.Length;
                    http.Response.Headers["Last-Modified"] = file.LastWriteTimeUtc.ToString("R");
                    if (method == "GET")
                    {
                        using (FileStream stream = file.OpenRead())
                        {
                            await stream.CopyToAsync(http.Response.OutputStream);
                        }
                    }
                    return;
                }
            }
            await Next.Invoke(context);
        }
    }

    /// <summary>Hands the request to Web API with the OWIN context in its properties, and writes back the answer.</summary>
    internal class WebApiMiddleware : OwinMiddleware
    {
        private static readonly string[] UnsentHeaders = { "Content-Length", "Content-Type", "Transfer-Encoding", "Keep-Alive" };
        private readonly HttpMessageInvoker invoker;

        public WebApiMiddleware(OwinMiddleware next, HttpConfiguration configuration) : base(next)
        {
            invoker = new HttpMessageInvoker(new HttpServer(configuration));
        }

        public override async Task Invoke(IOwinContext context)
        {
            HttpListenerContext http = ((OwinContext)context).Listener;
            HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(http.Request.HttpMethod), http.Request.Url);
            // Every request carries a content, even an empty one, as under Katana.
            request.Content = new StreamContent(http.Request.InputStream);
            foreach (string name in http.Request.Headers.AllKeys)
            {
                string[] values = http.Request.Headers.GetValues(name);
                if (!request.Headers.TryAddWithoutValidation(name, values))
                {
                    request.Content.Headers.TryAddWithoutValidation(name, values);
                }
            }
            request.Properties[System.Net.Http.OwinHttpRequestMessageExtensions.OwinContextKey] = context;
            // Read by Web API's error detail policy (LocalOnly by default).
            request.Properties["MS_IsLocal"] = new Lazy<bool>(() => http.Request.IsLocal);

            using (HttpResponseMessage response = await invoker.SendAsync(request, System.Threading.CancellationToken.None))
            {
                http.Response.StatusCode = (int)response.StatusCode;
                IEnumerable<KeyValuePair<string, IEnumerable<string>>> headers = response.Headers;
                if (response.Content != null)
                {
                    headers = headers.Concat(response.Content.Headers);
                }
                foreach (var header in headers.Where(h => !UnsentHeaders.Contains(h.Key, StringComparer.OrdinalIgnoreCase)))
                {
                    foreach (string value in header.Value)
                    {
                        http.Response.AppendHeader(header.Key, value);
                    }
                }
                if (response.Content != null)
                {
                    byte[] body = await response.Content.ReadAsByteArrayAsync();
                    if (response.Content.Headers.ContentType != null)
                    {
                        http.Response.ContentType = response.Content.Headers.ContentType.ToString();
                    }
                    http.Response.ContentLength64 = body.Length;
                    await http.Response.OutputStream.WriteAsync(body, 0, body.Length);
                }
            }
        }
    }
}

namespace Microsoft.Owin
{
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }

    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
        T Get<T>(string key);
        IOwinContext Set<T>(string key, T value);
    }

    public interface IOwinRequest
    {
        RequestCookieCollection Cookies { get; }
    }

    public interface IOwinResponse
    {
        ResponseCookieCollection Cookies { get; }
    }

    /// <summary>One request over HttpListener, with its environment of named values.</summary>
    internal class OwinContext : IOwinContext, IOwinRequest, IOwinResponse
    {
        private readonly Dictionary<string, object> environment = new Dictionary<string, object>();

        public OwinContext(HttpListenerContext listener)
        {
            Listener = listener;
            Cookies = new RequestCookieCollection(listener.Request.Headers["Cookie"]);
            responseCookies = new ResponseCookieCollection(listener.Response);
        }

        public HttpListenerContext Listener { get; }

        public IOwinRequest Request { get { return this; } }

        public IOwinResponse Response { get { return this; } }

        public RequestCookieCollection Cookies { get; }

        private readonly ResponseCookieCollection responseCookies;

        ResponseCookieCollection IOwinResponse.Cookies { get { return responseCookies; } }

        public T Get<T>(string key)
        {
            object value;
            return environment.TryGetValue(key, out value) ? (T)value : default(T);
        }

        public IOwinContext Set<T>(string key, T value)
        {
            environment[key] = value;
            return this;
        }
    }

    /// <summary>The cookies of the request's Cookie header; a missing name gives null.</summary>
    public class RequestCookieCollection
    {
        private readonly Dictionary<string, string> cookies = new Dictionary<string, string>(StringComparer.Ordinal);

        internal RequestCookieCollection(string header)
        {
            foreach (string pair in (header ?? "").Split(';'))
            {
                int eq = pair.IndexOf('=');
                string name = (eq < 0 ? pair : pair.Substring(0, eq)).Trim();
                if (name.Length > 0 && !cookies.ContainsKey(name))
                {
                    cookies[name] = eq < 0 ? "" : Uri.UnescapeDataString(pair.Substring(eq + 1).Trim());
                }
            }
        }

        public string this[string key]
        {
            get
            {
                string value;
                return cookies.TryGetValue(key, out value) ? value : null;
            }
        }
    }

    public class ResponseCookieCollection
    {
        private readonly HttpListenerResponse response;

        internal ResponseCookieCollection(HttpListenerResponse response)
        {
            this.response = response;
        }

        public void Append(string key, string value, CookieOptions options)
        {
            string cookie = Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(value ?? "");
            if (options.Path != null) cookie += "; path=" + options.Path;
            if (options.HttpOnly) cookie += "; HttpOnly";
            response.AppendHeader("Set-Cookie", cookie);
        }
    }

    public class CookieOptions
    {
        public string Path { get; set; }
        public bool HttpOnly { get; set; }
    }

    /// <summary>A request path. A value given without its leading '/' is taken from the root.</summary>
    public struct PathString
    {
        public PathString(string value)
        {
            Value = string.IsNullOrEmpty(value) || value[0] == '/' ? value : "/" + value;
        }

        public string Value { get; }

        /// <summary>True when the path is this one or lies under it (ignoring case); remaining is the rest.</summary>
        internal bool StartsWithSegments(string path, out string remaining)
        {
            string value = (Value ?? "").TrimEnd('/');
            if (path.StartsWith(value, StringComparison.OrdinalIgnoreCase) && (path.Length == value.Length || path[value.Length] == '/'))
            {
                remaining = path.Substring(value.Length);
                return true;
            }
            remaining = null;
            return false;
        }
    }
}

namespace Microsoft.Owin.Hosting
{
    public class StartOptions
    {
        public StartOptions(string url)
        {
            Urls = new List<string> { url };
        }

        public IList<string> Urls { get; private set; }

        public int? Port { get; set; }
    }

    public static class WebApp
    {
        /// <summary>
        /// Listens on the options' http(s) URLs; those that are no such URL are passed over, as
        /// Katana does, and with none left it listens on Port on every address.
        /// </summary>
        public static IDisposable Start(StartOptions options, Action<global::Owin.IAppBuilder> startup)
        {
            global::Owin.AppBuilder builder = new global::Owin.AppBuilder();
            startup(builder);
            HttpListener listener = new HttpListener();
            foreach (string url in options.Urls.Where(u => u != null && (u.StartsWith("http://") || u.StartsWith("https://"))))
            {
                listener.Prefixes.Add(url.EndsWith("/") ? url : url + "/");
            }
            if (listener.Prefixes.Count == 0)
            {
                listener.Prefixes.Add("http://+:" + options.Port + "/");
            }
            listener.Start();
            Task.Run(() => Serve(listener, builder.Build()));
            return new Host(listener);
        }

        private static async Task Serve(HttpListener listener, OwinMiddleware app)
        {
            while (listener.IsListening)
            {
                HttpListenerContext http;
                try
                {
                    http = await listener.GetContextAsync();
                }
                catch (Exception) when (listener.IsListening)
                {
                    continue;
                }
                catch (Exception)
                {
                    return;
                }
                var unused = Task.Run(async () =>
                {
                    try
                    {
                        await app.Invoke(new OwinContext(http));
                    }
                    catch (Exception)
                    {
                        try { http.Response.StatusCode = 500; } catch (Exception) { }
                    }
                    finally
                    {
                        http.Response.Close();
                    }
                });
            }
        }

        private class Host : IDisposable
        {
            private readonly HttpListener listener;

            public Host(HttpListener listener)
            {
                this.listener = listener;
            }

            public void Dispose()
            {
                // Stop first: Mono's Close alone leaves IsListening true.
                listener.Stop();
                listener.Close();
            }
        }
    }
}

namespace Microsoft.Owin.FileSystems
{
    public interface IFileSystem
    {
    }

    /// <summary>Files under a root folder; a relative root is taken from the application's base folder.</summary>
    public class PhysicalFileSystem : IFileSystem
    {
        private readonly string root;

        public PhysicalFileSystem(string root)
        {
            this.root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, root));
            if (!this.root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                this.root += Path.DirectorySeparatorChar;
            }
        }

        /// <summary>The full path of a subpath, refused when it leaves the root.</summary>
        internal bool TryGetPath(string subpath, out string fullPath)
        {
            fullPath = Path.GetFullPath(Path.Combine(root, subpath.TrimStart('/')));
            return fullPath.StartsWith(root, StringComparison.Ordinal) || fullPath + Path.DirectorySeparatorChar == root;
        }
    }
}

namespace Microsoft.Owin.StaticFiles
{
    public class FileServerOptions
    {
        public FileServerOptions()
        {
            StaticFileOptions = new StaticFileOptions();
        }

        public PathString RequestPath { get; set; }

        public IFileSystem FileSystem { get; set; }

        public StaticFileOptions StaticFileOptions { get; private set; }
    }

    public class StaticFileOptions
    {
        public ContentTypes.IContentTypeProvider ContentTypeProvider { get; set; } = new ContentTypes.FileExtensionContentTypeProvider();
    }
}

namespace Microsoft.Owin.StaticFiles.ContentTypes
{
    public interface IContentTypeProvider
    {
        bool TryGetContentType(string subpath, out string contentType);
    }

    /// <summary>Content types by file extension (common web types); an unknown extension gives false.</summary>
    public class FileExtensionContentTypeProvider : IContentTypeProvider
    {
        private static readonly Dictionary<string, string> Mappings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { ".htm", "text/html" }, { ".html", "text/html" }, { ".css", "text/css" }, { ".js", "application/javascript" },
            { ".json", "application/json" }, { ".xml", "text/xml" }, { ".txt", "text/plain" }, { ".csv", "text/csv" },
            { ".png", "image/png" }, { ".jpg", "image/jpeg" }, { ".jpeg", "image/jpeg" }, { ".gif", "image/gif" },
            { ".bmp", "image/bmp" }, { ".svg", "image/svg+xml" }, { ".ico", "image/x-icon" }, { ".webp", "image/webp" },
            { ".woff", "font/woff" }, { ".woff2", "font/woff2" }, { ".ttf", "application/x-font-ttf" }, { ".otf", "font/otf" },
            { ".eot", "application/vnd.ms-fontobject" }, { ".mp4", "video/mp4" }, { ".webm", "video/webm" }, { ".mp3", "audio/mpeg" },
            { ".wav", "audio/wav" }, { ".pdf", "application/pdf" }, { ".zip", "application/zip" }, { ".apk", "application/vnd.android.package-archive" },
            { ".exe", "application/octet-stream" }, { ".msi", "application/octet-stream" },
        };

        public bool TryGetContentType(string subpath, out string contentType)
        {
            return Mappings.TryGetValue(Path.GetExtension(subpath) ?? "", out contentType);
        }
    }
}

namespace System.Net.Http
{
    public static class OwinHttpRequestMessageExtensions
    {
        internal const string OwinContextKey = "MS_OwinContext";

        public static IOwinContext GetOwinContext(this HttpRequestMessage request)
        {
            object context;
            return request.Properties.TryGetValue(OwinContextKey, out context) ? (IOwinContext)context : null;
        }
    }
}
