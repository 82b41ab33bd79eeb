// Stands in for the maker's online service (the server that App.Services.ServerApi posts to),
// which can't be had. A small HTTP service on this machine (HttpListener) at the address of the
// program's setting. It does for real what is not sign-in, billing or licensing: it records the
// SMS and e-mails it is asked to send and answers with what it recorded, hands each notification
// published to it on once, in the next sync answer, and answers the update check with the
// versions it is configured with. Sign-in and accounts are not rebuilt (refused), a purchase or
// credit transfer answers unpaid, and a licence request is always refused.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs
{
    public class OnlineService
    {
        // The update check's answer key (UpdateChecker).
        private const string ResultKey = "result";

        // The program's key names for the success flag, the message text and the data; they are
        // hidden texts of the program, so whoever starts the service gives them.
        private readonly string successKey;
        private readonly string messageKey;
        private readonly string dataKey;

        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        private Thread thread;

        /// <summary>
        /// The versions the update check is answered with; set from the TESTCENTRE_ONLINE_VERSIONS
        /// environment variable (a JSON object) when it is given.
        /// </summary>
        public Dictionary<string, string> Versions { get; } = new Dictionary<string, string>();

        /// <summary>Each SMS or e-mail it was asked to send, with the fields it was posted with.</summary>
        public List<Dictionary<string, string>> Sent { get; } = new List<Dictionary<string, string>>();

        /// <summary>The notifications published and not yet handed on by a sync.</summary>
        public List<Dictionary<string, string>> Notifications { get; } = new List<Dictionary<string, string>>();

        /// <summary>Everything else posted: the path and the body.</summary>
        public List<KeyValuePair<string, string>> Received { get; } = new List<KeyValuePair<string, string>>();

        /// <param name="prefix">The service address, ending in a slash (ServerApi.ServiceUrl).</param>
        public OnlineService(string prefix, string successKey, string messageKey, string dataKey)
        {
            this.successKey = successKey;
            this.messageKey = messageKey;
            this.dataKey = dataKey;
            listener.Prefixes.Add(prefix);
            string versions = Environment.GetEnvironmentVariable("TESTCENTRE_ONLINE_VERSIONS");
            if (versions != null) Versions = JsonConvert.DeserializeObject<Dictionary<string, string>>(versions);
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
            thread?.Join();
        }

        /// <summary>The maker's side: publishes a notification to the centre.</summary>
        public void Publish(Dictionary<string, string> notification)
        {
            lock (gate) Notifications.Add(notification);
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    body = reader.ReadToEnd();
                JObject answer;
                try
                {
                    lock (gate) answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.ContentType, body);
                }
                catch (Exception e)
                {
                    answer = Reply(false, "Unreadable request: " + e.Message, null, null);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private JObject Answer(string action, string contentType, string body)
        {
            switch (action)
            {
                case "PostList":
                case "PostListWithKey":
                case "PostListWithKeyDirect":
                    JObject request = JObject.Parse(body);
                    List<Dictionary<string, string>> recorded = request[dataKey].ToObject<List<Dictionary<string, string>>>();
                    Sent.AddRange(recorded);
                    return Reply(true, "Recorded " + recorded.Count + " message(s) for sending.", dataKey, JArray.FromObject(recorded));
                case "PostEmpty":
                    JObject sync = Reply(true, "", ResultKey, JObject.FromObject(Versions));
                    sync[dataKey] = JArray.FromObject(Notifications);
                    Notifications.Clear(); // handed on
                    return sync;
                case "PostNotification":
                case "PostStringsPaired":
                    return Reply(false, "Unpaid: this service takes no payment and moves no credit.", null, null);
                case "PostObject":
                case "PostObjectDirect":
                case "PostStringsLinked":
                case "PostQuery":
                    return Reply(false, "Refused: this service keeps no accounts and gives no licences.", null, null);
                case "SyncServer":
                    return Reply(false, "No online submissions are held by this service.", null, null);
                default:
                    // Uploads, acknowledgements and notification actions are kept as they came.
                    Received.Add(new KeyValuePair<string, string>(action, contentType + "\n" + body));
                    return Reply(true, "Received.", null, null);
            }
        }

        private JObject Reply(bool status, string message, string key, JToken value)
        {
            JObject answer = new JObject { [successKey] = status, [messageKey] = message };
            if (key != null) answer[key] = value;
            return answer;
        }
    }
}
