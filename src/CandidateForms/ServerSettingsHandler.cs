/*
 * Answers the sysInit device call with a success reply. Its Ret_Data holds, under Server_Setting,
 * the current server settings plus this device's Id as Login_DeviceCode. Any other call name gets
 * the invalid_api_url failure reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using a;
using b;
using c;
using Newtonsoft.Json;
using TestCentre;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Dynamic;
using System.IO.Compression;
using PuppeteerSharp;
using System.Net.Http;

namespace CandidateForms
{
    class ServerSettingsHandler : DeviceHandlerBase
    {

        public ServerSettingsHandler(DeviceTable device) : base(device)
        {
        }

        public override Dictionary<string, object> Dispatch(string apiname, Dictionary<string, object> json)
        {
            switch (apiname)
            {
                case var someVal when someVal.Equals(AppStrings.sysInit, StringComparison.OrdinalIgnoreCase):
                    // Only the request's Server_Setting entry, converted to a dictionary, is
                    // passed on.
                    return GetServerSettings(JsonHelper.dynamicToJson<Dictionary<string, object>>(json, AppStrings.Server_Setting));


                default:
                    return new Dictionary<string, object> { [AppStrings.Ret_Code] = false, [AppStrings.Ret_Msg] = AppStrings.invalid_api_url };
            }
        }
        public Dictionary<string, object> GetServerSettings(Dictionary<string, object>  json)
        {
            Dictionary<string, object> retJson =new Dictionary<string, object>();
            Dictionary<string, object> serverSettings = new Dictionary<string, object>();
            Dictionary<string, object> serverSetting = ServerSettings.GetInstance().ToArray();
            // The settings dictionary from ToArray gets the device Id added before being nested
            // one level down under Server_Setting.
            serverSetting[AppStrings.Login_DeviceCode] = GetDevice().Id;
            serverSettings[AppStrings.Server_Setting] = serverSetting;

            // Once reached, this reply always reports success with the sysInitSuccess message.
            retJson[AppStrings.Ret_Code] = true;
            retJson[AppStrings.Ret_Msg] = AppStrings.sysInitSuccess;
            retJson[AppStrings.Ret_Data] = serverSettings;
            return retJson;

        }
    }
}
