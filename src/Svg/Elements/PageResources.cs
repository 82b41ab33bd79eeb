/*
 * Serves embedded HTML resource text and implements the API actions that turn an ApiRequestHandler
 * into a result dictionary. Every action derives from ApiActionBase, which keeps the request
 * handler. The route and dispatch actions read the second request argument and either pass control
 * to a concrete action's BuildResult or return a failure dictionary with the unknown-request
 * message. AccreditCodeAction checks a registration number, a server-wide access code and a
 * subject, then claims the matching scorecard for the caller's session, marks it ongoing and
 * stores its code in the session. ScorecardLookupAction later reads that session value back to
 * return the candidate record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Charting;
using App.Services;
using System.Web.Http;

namespace Svg.Elements
{
    /// <summary>
    /// Each accessor returns its embedded resource string as stored, with no caching or token
    /// replacement; PageHandler.GetFilePath and the ResourceHandler constructor read the template
    /// and header resources directly instead of through these methods.
    /// </summary>
    class PageResources
    {
        public static string GetPageTemplate()
        {
            return TestCentre.Properties.Resources.web_page_template;
        }

        public static string GetPageHeader()
        {
            return TestCentre.Properties.Resources.web_page_header;
        }

        public static string GetCandidateAccredit()
        {
            return TestCentre.Properties.Resources.web_candidate_accredit;
        }

        public static string GetCandidateRegister()
        {
            return TestCentre.Properties.Resources.web_candidate_register;
        }

        public static string GetContentManage()
        {
            return TestCentre.Properties.Resources.web_content_manage;
        }

        public static string GetLogin()
        {
            return TestCentre.Properties.Resources.web_login;
        }

        public static string GetPageNotFound()
        {
            return TestCentre.Properties.Resources.web_page_not_found;
        }

        public static string GetScorecardExaminer()
        {
            return TestCentre.Properties.Resources.web_scorecard_examiner;
        }

        public static string GetExaminerHeader()
        {
            return TestCentre.Properties.Resources.web_examiner_header;
        }

        public static string GetScorecardExaminerGrade()
        {
            return TestCentre.Properties.Resources.web_scorecard_examiner_grade;
        }
    }

    abstract partial class ApiActionBase
    {
        /// <summary>
        /// Route actions pass this same handler object into the action they create, so session
        /// values written by the chosen action are visible through the handler the caller holds.
        /// </summary>
        protected App.Views.ApiRequestHandler UploadRequestStore;

        /// <summary>
        /// Every result in this file carries a boolean under the success key and a message under
        /// the GetString50 key; only ScorecardLookupAction's success result adds a nested payload
        /// under the data key.
        /// </summary>
        public abstract Dictionary<string, object> BuildResult();

        public ApiActionBase(App.Views.ApiRequestHandler request)
        {
            UploadRequestStore = request;
        }
    }
}

namespace App.Views
{
    class AccreditRouteAction : Svg.Elements.ApiActionBase
    {
        public AccreditRouteAction(ApiRequestHandler request) : base(request) {}

        /// <summary>
        /// Exactly two arguments are required, and the second one alone picks the action. With
        /// three arguments the result is null even if the second one matches a route. The match is
        /// a case-sensitive string equality.
        /// </summary>
        private Svg.Elements.ApiActionBase SelectHandler()
        {
            if(UploadRequestStore.GetArguments().Length != 2)
            {
                return null;
            }

            if(UploadRequestStore.GetArguments()[1] == Support.StringTable.GetCandidateDetailsRoute())
            {
                return new CandidateDetailsAction(UploadRequestStore);
            }

            return null;
        }

        public override Dictionary<string, object> BuildResult()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            // A null handler means an unmatched route. Otherwise the chosen action's dictionary is
            // returned unchanged and the local data dictionary is never used.
            Svg.Elements.ApiActionBase handler = SelectHandler();
            if (handler == null)
            {
                data[Support.StringTable.GetSuccessKey()] = false;
                data[Support.StringTable.GetString50()] = Support.StringTable.GetUnknownRequestMessage();

                return data;
            }

            return handler.BuildResult();
        }
    }

    class ExaminerRouteAction: Svg.Elements.ApiActionBase
    {
        public ExaminerRouteAction(ApiRequestHandler request) : base(request) {}

        /// <summary>
        /// Same two-argument rule as AccreditRouteAction, with the upload-PDF route as the only
        /// match.
        /// </summary>
        private Svg.Elements.ApiActionBase SelectHandler()
        {
            if (UploadRequestStore.GetArguments().Length != 2)
            {
                return null;
            }

            if (UploadRequestStore.GetArguments()[1] == Support.StringTable.GetUploadPdfRoute())
            {
                return new UploadPdfHandler(UploadRequestStore);
            }

            return null;
        }

        public override Dictionary<string, object> BuildResult()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            Svg.Elements.ApiActionBase handler = SelectHandler();
            if (handler == null)
            {
                data[Support.StringTable.GetSuccessKey()] = false;
                data[Support.StringTable.GetString50()] = Support.StringTable.GetUnknownRequestMessage();

                return data;
            }

            return handler.BuildResult();
        }
    }

    class ScorecardLookupAction: Svg.Elements.ApiActionBase
    {
        public ScorecardLookupAction(ApiRequestHandler request) : base(request) {}
        /// <summary>
        /// Both guards return the same invalid-access-code message, so a caller cannot tell a
        /// missing session value from a code that ScorecardService2 does not know.
        /// </summary>
        public override Dictionary<string, object> BuildResult()
        {
            // The placeholder is overwritten at the session read below and is only used after the
            // session key check has passed.
            string accodeType = Support.StringTable.GetString11();

            if (!UploadRequestStore.HasSessionKey(Support.StringTable.GetAccessCodeKey()))
            {
                Dictionary<string, object> response = new Dictionary<string, object>();
                response[Support.StringTable.GetSuccessKey()] = false;
                response[Support.StringTable.GetString50()] = Support.StringTable.GetInvalidAccessCodeMessage();

                return response;
            }

            // AccreditCodeAction writes the scorecard's Code string under this key, so ToString
            // gives back that code.
            accodeType = UploadRequestStore.GetSession()[Support.StringTable.GetAccessCodeKey()].ToString();
            // The check uses the code alone; the session id is not passed here, unlike the
            // EnsureSetting call that claims the code.
            if (!App.Services.ScorecardService2.HasSetting(accodeType))
            {
                Dictionary<string, object> response = new Dictionary<string, object>();
                response[Support.StringTable.GetSuccessKey()] = false;
                response[Support.StringTable.GetString50()] = Support.StringTable.GetInvalidAccessCodeMessage();

                return response;
            }

            App.Services.ScorecardService table    = new App.Services.ScorecardService();
            // The settings object is built afresh on each lookup and supplies only the mark
            // division value for the payload.
            TestCentre.ServerSettings     settings = new TestCentre.ServerSettings(true);
            Charting.ReportSession        candidate = table.GetRecordByCode(accodeType);
            
            // The candidate fields, registration value, code and mark division are nested under
            // the data key of the outer result rather than placed at its top level.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict[Support.StringTable.GetCandidateKey()] = candidate.ToDictionary();
            dict[Support.StringTable.GetRegnoKey()] = candidate.Comment();
            dict[Support.StringTable.GetAccessCodeKey()] = accodeType;
            dict[Support.StringTable.GetMarkDivisionKey()] = settings.ScorecardMarkDivision;

            Dictionary<string, object> data = new Dictionary<string, object>();
            data[Support.StringTable.GetSuccessKey()] = true;
            data[Support.StringTable.GetString50()] = Support.StringTable.GetScorecardFoundMessage();
            data[Support.StringTable.GetDataKey()] = dict;

            return data;
        }
    }

    class AccreditDispatchAction : Svg.Elements.ApiActionBase
    {
        public AccreditDispatchAction(ApiRequestHandler request) : base(request) { }

        /// <summary>
        /// Three routes share one argument check; the comparisons run in order and the first match
        /// wins, and unmatched values fall through to null.
        /// </summary>
        private Svg.Elements.ApiActionBase SelectHandler()
        {
            if (UploadRequestStore.GetArguments().Length != 2)
            {
                return null;
            }

            string ident = UploadRequestStore.GetArguments()[1];
            if (ident == Support.StringTable.GetAccreditCodeRoute())
            {
                return new AccreditCodeAction(UploadRequestStore);
            }

            if (ident == Support.StringTable.GetScorecardLookupRoute())
            {
                return new ScorecardLookupAction(UploadRequestStore);
            }

            if (ident == Support.StringTable.GetValidatePdfRoute())
            {
                return new ValidatePdfHandler(UploadRequestStore);
            }

            return null;
        }
        public override Dictionary<string, object> BuildResult()
        {
            Dictionary<string, object> data = new Dictionary<string, object>();

            Svg.Elements.ApiActionBase handler = SelectHandler();
            if (handler == null)
            {
                data[Support.StringTable.GetSuccessKey()] = false;
                data[Support.StringTable.GetString50()] = Support.StringTable.GetUnknownRequestMessage();

                return data;
            }

            return handler.BuildResult();
        }
    }

    class AccreditCodeAction : Svg.Elements.ApiActionBase
    {
        /// <summary>
        /// The three request fields are read once in the constructor; BuildResult only reads them.
        /// </summary>
        private string regno;
        private string accessCode;
        private string subject;

        public AccreditCodeAction(ApiRequestHandler request) : base(request)
        {
            regno             = Support.StringTable.GetString11();
            accessCode        = Support.StringTable.GetString11();
            subject           = Support.StringTable.GetString11();

            // The registration number is upper-cased but not trimmed, so the repository lookup
            // uses the upper-case form. The access code and subject are trimmed but keep their
            // case, so both later comparisons are case-sensitive.
            regno             = request.RequestParameters[Support.StringTable.GetRegnoKey()].ToString().ToUpper();
            accessCode        = request.RequestParameters[Support.StringTable.GetScorecardAccessKey()].ToString().Trim();
            subject           = request.RequestParameters[Support.StringTable.GetSubjectKey()].ToString().Trim();
        }

        /// <summary>
        /// All three fields must be non-empty. A value of only spaces counts as empty for the
        /// access code and subject after trimming, but not for the registration number.
        /// </summary>
        public bool IsComplete()
        {
            return !string.IsNullOrEmpty(regno) && !string.IsNullOrEmpty(accessCode) && !string.IsNullOrEmpty(subject);
        }

        /// <summary>
        /// The checks run from cheapest to costliest and each failure returns at once: fields,
        /// known registration number, access code, stored scorecards, subject match, then the
        /// device claim. EnsureSetting is the only check with an effect and comes last, so no
        /// earlier failure claims the scorecard's code.
        /// </summary>
        public override Dictionary<string, object> BuildResult()
        {
            if (!IsComplete())
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetMissingFieldsMessage() }
                };
            }

            if (!App.Services.CandidateRepository.CandidatesByRegno.ContainsKey(regno))
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetUnknownRegnoMessage() }
                };
            }

            TestCentre.ServerSettings settings = new TestCentre.ServerSettings(true);
            // A single access code from the server settings serves every candidate; it is compared
            // as an exact string.
            if(accessCode != settings.ScorecardAccessCode)
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetWrongAccessCodeMessage() }
                };
            }

            App.Services.ScorecardService   table        = new App.Services.ScorecardService();
            // An empty list and a list without the requested subject give different failure
            // messages below.
            List<TestCentre.ScorecardTable> tmpValues    = table.LoadScorecards(regno, true);
            if(tmpValues.Count == 0)
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetNoScorecardMessage() }
                };
            }


            // On a miss the message is built as prefix + subject + suffix. For subject "Maths" the
            // subject text sits between the GetNoSubjectMessage and GetString55 strings.
            TestCentre.ScorecardTable sc = table.FindBySubject(tmpValues, subject);
            if (sc == null)
            {
                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    { Support.StringTable.GetString50(), Support.StringTable.GetNoSubjectMessage() + subject + Support.StringTable.GetString55() }
                };
            }

            string deviceCode = sc.Code;
            // A false result means the code could not be claimed for this session id. The
            // UI-thread notification names the registration number, the session is not written,
            // and the scorecard status is left unchanged.
            if (App.Services.ScorecardService2.EnsureSetting(deviceCode, UploadRequestStore.GetSessionId()) == false)
            {
                Dictionary<string, string> message = new Dictionary<string, string>();
                message[Support.StringTable.GetNotificationTypeKey()] = Support.StringTable.GetNotificationTypeValue();
                string code = Support.StringTable.GetDeviceWarningStart() + regno + Support.StringTable.GetDeviceWarningEnd();
                Charting.PushNotification.ShowOnUiThread(Support.StringTable.GetDeviceWarningTitle(), code, message, false);

                return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), false },
                    {  Support.StringTable.GetString50(), Support.StringTable.GetDeviceInUseMessage() }
                };
            }

            // The session write comes before the status update. ScorecardLookupAction reads this
            // key, so a later lookup in the same session finds this scorecard's code.
            UploadRequestStore.GetSession()[Support.StringTable.GetAccessCodeKey()]  = sc.Code;
            sc.Status                  = TestCentre.TestTable.ONGOING_STATUS;
            App.Services.ScorecardService2.UpdateScorecard(sc);

            // The success message ends with the scorecard's code, appended directly to the
            // accredited message.
            return new Dictionary<string, object>()
                {
                    { Support.StringTable.GetSuccessKey(), true },
                    {  Support.StringTable.GetString50(), Support.StringTable.GetAccreditedMessage() + deviceCode}
                };
        }
    }
}
