/*
 * Serves the login page as the web_login resource after ReplaceTokens, with the content type from
 * qdn().
 */
using Support;
using Svg.Elements;
using System.Net.Http;
using TestCentre.Properties;

namespace App.Views
{
    internal class LoginPage : ResourceHandler
    {
        public LoginPage(HttpRequestMessage request) : base(request) { }

        public override string BuildHtml()
        {
            return ReplaceTokens(Resources.web_login);
        }

        public override string GetContentType()
        {
            return StringTable.qdn();
        }
    }
}
