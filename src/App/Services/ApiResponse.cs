using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace App.Services
{
    /// <summary>
    /// One answer of the online service as ServerApi hands it to a callback. The service answers
    /// a JSON object in the shape of the program's own JSON answers: the success flag and the
    /// message text under their keys, and the call's values each under its own key. A failed
    /// connection or an unreadable body is a failure that is not persistent.
    /// </summary>
    class ApiResponse
    {
        private bool succeeded;
        private bool persistent;
        private string messageText;
        private string body;
        private JObject values;

        public ApiResponse(bool success, string message, string content = null, JObject answer = null)
        {
            succeeded = success;
            messageText = message;
            body = content;
            values = answer;
            // Only an answer the service itself gave is persistent: sending again gets the same.
            persistent = answer != null;
        }

        /// <summary>
        /// Reads the service's JSON answer; a body that is not a JSON object is kept as the text.
        /// </summary>
        public static ApiResponse FromServiceAnswer(string content)
        {
            JObject answer;
            try
            {
                answer = JObject.Parse(content);
            }
            catch (JsonException)
            {
                return new ApiResponse(false, content, content);
            }
            return new ApiResponse(answer.Value<bool>(Support.StringTable.GetSuccessKey()), answer.Value<string>(Support.StringTable.GetString50()), content, answer);
        }

        /// <summary>
        /// Any address's reply as it came: the body is both the message text and the message.
        /// </summary>
        public static ApiResponse FromPlainReply(string content)
        {
            return new ApiResponse(true, content, content);
        }

        public bool IsSuccess()
        {
            return succeeded;
        }

        public bool IsPersistent()
        {
            return persistent;
        }

        public string GetMessageText()
        {
            return messageText;
        }

        /// <summary>
        /// The body of the reply as received.
        /// </summary>
        public string Message()
        {
            return body;
        }

        public bool HasKey(string key)
        {
            return values != null && values[key] != null;
        }

        /// <summary>
        /// Converts the value under the key; a missing key gives the type's default.
        /// </summary>
        public T GetValue<T>(string key)
        {
            JToken token = values?[key];
            return token == null ? default(T) : token.ToObject<T>();
        }
    }
}
