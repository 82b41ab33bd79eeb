using App.Services;
using Support;
using Svg.Elements;
using System.Net.Http;

namespace App.Views
{
    internal partial class SignedRequestHandler : ResourceHandler
    {
        public SignedRequestHandler(HttpRequestMessage request, string userName, string secret) : base(request)
        {
            Secret = StringTable.GetString11();
            Body = StringTable.GetString11();
            UserName = userName;
            Secret = secret;
            AuthToken = request.Headers.Authorization.Parameter;
            Body = request.Content.ReadAsStringAsync().Result;
        }

        public override string CreateContent()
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
