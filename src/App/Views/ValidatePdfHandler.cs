/*
 * Confirms that a code sent with the request matches the code held in the session, then submits
 * the request parameters to the scorecard service. The checks run in a fixed order: the session
 * holds the code key, EnsureSetting accepts the stored code together with the session id, the
 * request's code equals the stored one, and the service call succeeds. The first check that fails
 * returns success false with a message. On success the response carries the service's message and
 * a data dictionary with one fixed result field.
 */
using System.Collections.Generic;

namespace App.Views
{
    internal class ValidatePdfHandler : Svg.Elements.ApiActionBase
    {
        public ValidatePdfHandler(ApiRequestHandler usc) : base(usc) { }
        public override Dictionary<string, object> BuildResult()
        {
            // This initial value is replaced below before it is read, and from then on the
            // variable holds the session's code rather than a message.
            string statusMessage = Support.StringTable.GetString11();

            if (!UploadRequestStore.HasSessionKey(Support.StringTable.GetCodeKey()))
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetInvalidSessionMessage() }
                };
            }

            // The key's presence was checked just above, so this lookup runs only when the session
            // holds the code.
            statusMessage = UploadRequestStore.GetSession()[Support.StringTable.GetCodeKey()].ToString();

            if (!App.Services.ScorecardService2.EnsureSetting(statusMessage, UploadRequestStore.GetSessionId()))
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetInvalidSessionMessage() }
                };
            }

            // The request parameter is read with the same key as the session value, so the two are
            // directly comparable.
            string sn = UploadRequestStore.RequestParameters[Support.StringTable.GetCodeKey()].ToString();

            // string.Equals(string) compares ordinally, so any difference in case or whitespace
            // counts as a mismatch.
            if (!statusMessage.Equals(sn))
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetCodeMismatchMessage() }
                };
            }

            App.Services.ScorecardService auth = new App.Services.ScorecardService();
            App.Services.OperationResult rs = auth.SubmitResult(UploadRequestStore.RequestParameters);
            // On failure the service's own message is passed through rather than a fixed string.
            if (!rs.IsSuccess())
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), rs.GetMessage() }
                };
            }

            // The data payload holds only a fixed key and value; apart from its message, nothing
            // from the service result is returned.
            Dictionary<string, object> userClaims = new Dictionary<string, object>();
            userClaims[Support.StringTable.GetResultFieldKey()] = Support.StringTable.GetResultFieldValue();

            return new Dictionary<string, object>()
            {
                { Support.StringTable.GetSuccessKey(), true },
                { Support.StringTable.GetString50(), rs.GetMessage() },
                { Support.StringTable.GetDataKey(), userClaims }
            };
        }
    }
}
