/*
 * Remoting request endpoint that wraps its five arguments in an ApiRequest and returns the string
 * from that request's ToJson.
 */
using System;
using System.Windows.Forms;
using App.Services;

namespace TestCentre
{
    internal class RequestRemoteObject : MarshalByRefObject
    {
        public string Process(bool isE, string deviceCode, string className, string method, string data)
        {
            //repackage into request
            ApiRequest request = new ApiRequest(isE, deviceCode, className, method, data);

            //call
            return request.ToJson();
        }
    }
}
