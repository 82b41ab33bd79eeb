/*
 * Turns an incoming HTTP request into a JSON API reply. The constructor reads the body into
 * RequestParameters, as form fields or a JSON object. It also splits the local path into segments
 * and drops the first one, so the next segment becomes the command. ResolveAction maps that
 * command, ignoring case, to one of three ApiActionBase subclasses. BuildResponse then serialises
 * with status 200 either that action's BuildResult dictionary or a fixed failure dictionary.
 */
using Newtonsoft.Json;
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace App.Views
{
    internal partial class ApiRequestHandler : ResourceHandler
    {
        private Dictionary<string, object> parameters;
        private string[] arguments;
        private string commandName;

        public Dictionary<string, object> RequestParameters => parameters;

        public string[] GetArguments()
        {
            return arguments;
        }

        public void SetArguments(string[] value)
        {
            arguments = value;
        }

        public ApiRequestHandler(HttpRequestMessage request, string command)
            : base(request)
        {
            parameters = new Dictionary<string, object>();
            arguments = new string[0];
            commandName = command;
            // Any exception while reading or parsing the body is swallowed, so a failed read or a
            // failed JSON parse leaves parameters as the empty dictionary.
            try
            {
                if (request.Content.IsFormData())
                {
                    NameValueCollection nameValueCollection = request.Content.ReadAsFormDataAsync().Result;
                    string[] allKeys = nameValueCollection.AllKeys;
                    foreach (string key in allKeys)
                    {
                        parameters[key] = nameValueCollection[key];
                    }
                }
                else if (!request.Content.IsMimeMultipartContent())
                {
                    parameters = JsonConvert.DeserializeObject<Dictionary<string, object>>(request.Content.ReadAsStringAsync().Result) ?? parameters;
                }
            }
            catch { }
            // The path is split on the StringTable separator with empty entries removed, then the
            // first segment is dropped, so arguments[0] holds the second path segment; e.g. three
            // segments leave two arguments.
            SetArguments(GetLocalPath().Split(new[] { StringTable.GetString17() }, StringSplitOptions.RemoveEmptyEntries));
            int num = GetArguments().Length;
            SetArguments(GetArguments().ToList().GetRange(1, num - 1).ToArray());
        }

        public override string GetFilePath()
        {
            return StringTable.GetString11();
        }

        public override string GetContentType()
        {
            return StringTable.qdn();
        }

        /// <summary>
        /// Reads the first remaining segment, which needs the path to have had at least two
        /// segments.
        /// </summary>
        public string GetCommand()
        {
            return GetArguments()[0];
        }

        /// <summary>
        /// The command is lowercased before comparing, so the route names match whatever case the
        /// path uses; an unknown command yields null, which BuildResponse answers with its failure
        /// dictionary.
        /// </summary>
        public ApiActionBase ResolveAction()
        {
            string text = GetCommand().ToLower();
            if (text == StringTable.qhv())
            {
                return new AccreditRouteAction(this);
            }
            if (text == StringTable.odw())
            {
                return new ExaminerRouteAction(this);
            }
            if (text == StringTable.rap())
            {
                return new AccreditDispatchAction(this);
            }
            return null;
        }

        public override HttpResponseMessage BuildResponse()
        {
            ApiActionBase action = ResolveAction();
            HttpResponseMessage result;
            // Unknown commands still get status 200, with false under pij() and a message under
            // GetString50(), the same keys CandidateDetailsAction fills in its results.
            if (action == null)
            {
                var value = new Dictionary<string, object>
                {
                    {
                        StringTable.GetString50(),
                        StringTable.raq()
                    },
                    {
                        StringTable.pij(),
                        false
                    }
                };
                result = Request.CreateResponse(HttpStatusCode.OK, value, new System.Net.Http.Formatting.JsonMediaTypeFormatter());
            }
            else
            {
                result = Request.CreateResponse(HttpStatusCode.OK, action.BuildResult(), new System.Net.Http.Formatting.JsonMediaTypeFormatter());
            }
            return result;
        }
    }
}
