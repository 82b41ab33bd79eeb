/*
 * Captures the request's Authorization parameter and body along with the given user name and
 * secret, and returns them from GetFilePath as an ApiRequest serialised to JSON instead of a path.
 */
using App.Services;
using Support;
using Svg.Elements;
using System.Net.Http;

namespace App.Views
{
    internal partial class SignedRequestHandler : ResourceHandler
    {
        private string Secret;
        private string Body;
        private string UserName;
        private string AuthToken;

        public SignedRequestHandler(HttpRequestMessage request, string userName, string secret) : base(request)
        {
            // These first assignments are overwritten below; AuthToken is null when the request
            // has no Authorization header, and the body is read synchronously.
            Secret = StringTable.GetString11();
            Body = StringTable.GetString11();
            UserName = userName;
            Secret = secret;
            AuthToken = request.Headers.Authorization?.Parameter;
            Body = request.Content.ReadAsStringAsync().Result;
        }

        public override string GetFilePath()
        {
            ApiRequest apiRequest = new ApiRequest(true, AuthToken, UserName, Secret, Body);
            return apiRequest.ToJson();
        }

        public override string GetContentType()
        {
            return StringTable.qdn();
        }
    }
}
