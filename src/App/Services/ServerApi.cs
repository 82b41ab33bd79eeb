using System;
using System.Collections.Generic;
using Alerts;
using Newtonsoft.Json;
using Support;

namespace App.Services
{
    /// <summary>
    /// Client of the online service: accounts, credits, licences, SMS and e-mail sending,
    /// notifications and the update check. Each call posts JSON to the service address followed by
    /// the call's name, with its data under the data key and any password under the key the account
    /// forms post the password under. RestHelper runs the request on a BackgroundWorker, so the
    /// callback runs back on the thread that made the call (the UI thread for the dialogs). A null
    /// callback is allowed.
    /// </summary>
    class ServerApi
    {
        /// <summary>
        /// The service address is a setting: the TESTCENTRE_ONLINE_URL environment variable, or by
        /// default a port on this machine.
        /// </summary>
        public static string ServiceUrl
        {
            get { return Environment.GetEnvironmentVariable("TESTCENTRE_ONLINE_URL") ?? "http://127.0.0.1:8790/"; }
        }

        public void PostObject(object data, Action<ApiResponse> callback)
        {
            Post(nameof(PostObject), data, null, callback);
        }

        public void PostObjectDirect(object data, Action<ApiResponse> callback)
        {
            Post(nameof(PostObjectDirect), data, null, callback);
        }

        public void PostStringsLinked(Dictionary<string, string> data, Action<ApiResponse> callback)
        {
            Post(nameof(PostStringsLinked), data, null, callback);
        }

        public void PostStringsPaired(Dictionary<string, string> data, Action<ApiResponse> callback)
        {
            Post(nameof(PostStringsPaired), data, null, callback);
        }

        public void PostNotification(Dictionary<string, string> data, Action<ApiResponse> callback)
        {
            Post(nameof(PostNotification), data, null, callback);
        }

        /// <summary>
        /// The sync: its answer holds the versions of the update check and the notifications
        /// pushed to the centre, which are handed to PushNotification.ShowBatch (saved, the
        /// bell and the message centre follow) before the callback runs.
        /// </summary>
        public void PostEmpty(Action<ApiResponse> callback)
        {
            Post(nameof(PostEmpty), null, null, response =>
            {
                if (response.HasKey(StringTable.GetDataKey())) Charting.PushNotification.ShowBatch(response.GetValue<List<Dictionary<string, string>>>(StringTable.GetDataKey()));
                callback?.Invoke(response);
            });
        }

        public void PostQuery(Action<ApiResponse> callback)
        {
            Post(nameof(PostQuery), null, null, callback);
        }

        public void PostList(List<Dictionary<string, string>> list, Action<ApiResponse> callback)
        {
            Post(nameof(PostList), list, null, callback);
        }

        public void PostListWithKey(List<Dictionary<string, string>> list, string key, Action<ApiResponse> callback)
        {
            Post(nameof(PostListWithKey), list, key, callback);
        }

        public void PostListWithKeyDirect(List<Dictionary<string, string>> list, string key, Action<ApiResponse> callback)
        {
            Post(nameof(PostListWithKeyDirect), list, key, callback);
        }

        public void SubmitLists(List<string> regnos, List<string> images, Action<ApiResponse> callback)
        {
            Post(nameof(SubmitLists), new List<List<string>> { regnos, images }, null, callback);
        }

        public void SyncServer(Action<ApiResponse> callback)
        {
            Post(nameof(SyncServer), null, null, callback);
        }

        /// <summary>
        /// Posts a notification action's payload, as it is, to the service path the action names.
        /// </summary>
        public void ReceiveRaw(string path, string payload, Action<ApiResponse> callback)
        {
            Send(ServiceUrl + path, payload, ApiResponse.FromServiceAnswer, callback);
        }

        public void UploadBatch(List<UploadFile> files, Dictionary<string, object> parameters, Action<ApiResponse> callback)
        {
            ResponseHandlers handlers = new ResponseHandlers();
            handlers.OnSuccess = content => callback?.Invoke(ApiResponse.FromServiceAnswer(content));
            handlers.OnError = error => callback?.Invoke(new ApiResponse(false, error));
            RestHelper.UploadFilesAsync(ServiceUrl + nameof(UploadBatch), files, parameters, new Dictionary<string, string>(), handlers);
        }

        /// <summary>
        /// Posts the body to an address the user gave; the reply is read as it comes.
        /// </summary>
        public void SendPlainRequest(string url, Action<ApiResponse> callback, string body)
        {
            Send(url, body, ApiResponse.FromPlainReply, callback);
        }

        public void SendPlainRequestDirect(string url, Action<ApiResponse> callback, string body)
        {
            Send(url, body, ApiResponse.FromPlainReply, callback);
        }

        private void Post(string action, object data, string key, Action<ApiResponse> callback)
        {
            Dictionary<string, object> request = new Dictionary<string, object>();
            request[StringTable.GetDataKey()] = data;
            if (key != null) request[StringTable.GetString1432()] = key;
            Send(ServiceUrl + action, JsonConvert.SerializeObject(request), ApiResponse.FromServiceAnswer, callback);
        }

        private void Send(string url, string body, Func<string, ApiResponse> read, Action<ApiResponse> callback)
        {
            RestHelper.SendRequestWithBody(RestHelper.PostMethod, url, body, new Dictionary<string, string>(),
                content => callback?.Invoke(read(content)),
                error => callback?.Invoke(new ApiResponse(false, error)));
        }
    }
}
