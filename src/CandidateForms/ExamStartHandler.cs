/*
 * Handles the stdimg device call and returns server settings stamped with the device Id. Depending
 * on which keys the request carries, it marks a pending test as ongoing for this device, logs the
 * upload, stores a photo and forwards a verification record. Any exception inside this processing
 * becomes a failure reply carrying the exception message.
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
using System.Drawing;
using System.IO.Compression;
using PuppeteerSharp;
using System.Net.Http;
using d;

namespace CandidateForms
{
    class ExamStartHandler : DeviceHandlerBase
    {

        public ExamStartHandler(DeviceTable device) : base(device)
        {
        }

        public override Dictionary<string, object> Dispatch(string apiname, Dictionary<string, object> json)
        {
            switch (apiname)
            {
                case var someVal when someVal.Equals(AppStrings.stdimg, StringComparison.OrdinalIgnoreCase):
                    return StartExam(json);


                default:
                    return new Dictionary<string, object> { [AppStrings.Ret_Code] = false, [AppStrings.Ret_Msg] = AppStrings.invalid_api_url };
            }
        }
        public Dictionary<string, object> StartExam(Dictionary<string, object>  json)
        {
            Dictionary<string, object> retJson = new Dictionary<string, object>();
            Dictionary<string, object> ret = new Dictionary<string, object>();
            // Ret_Data is attached before the try block, so the failure reply in the catch still
            // includes the server settings.
            retJson[AppStrings.Ret_Data] = ret;
            Dictionary<string, object> sm = ServerSettings.GetInstance().ToArray();
            sm[AppStrings.Login_DeviceCode] = GetDevice().Id;
            ret[AppStrings.Server_Setting] = sm;


            try
            {
                if (json.ContainsKey(AppStrings.requestBody))
                {
                    var student = JsonHelper.dynamicToJson<Dictionary<string, object>>(json, AppStrings.requestBody);
                    string testcode = student[AppStrings.testCode].ToString();
                    TestTable td = TestRepository.getTest(testcode);
                    // Only a pending test is claimed. The test gets this device's Code and ongoing
                    // status, and the device gets the test code, regno and ongoing flag. Then the
                    // test, the device and the login log are saved, in that order.
                    if (td.IsPending())
                    {
                        td.LastDeviceCode = GetDevice().Code;
                        GetDevice().LastTestCode = testcode;
                        GetDevice().LastRegno = td.Regno;
                        GetDevice().OngoingExam = 1;
                        td.Status = TestTable.ONGOING_STATUS;
                        TestRepository.updateTest(td);
                        DeviceRepository.updateDevice(GetDevice());
                        ExamLogRepository.updateLogin(td, GetDevice());

                    }
                    // The upload is logged whether or not the test was pending.
                    ExamSession audit = new ExamSession();
                    audit.logUpload(testcode, student);

                    if (student.ContainsKey(AppStrings.Sim_CodeKey) )
                    {
                        string ss = student[AppStrings.factoryNo].ToString();
                        // The photo is decoded from the Sim_CodeKey string and stored under the
                        // factoryNo value, the test code and the current local time.
                        Image csp = GraphicsHelper.bytesToImage(student[AppStrings.Sim_CodeKey].ToString());
                        ImageArchive.UploadPhoto(ss, testcode, DateTime.Now, csp);
                    }
                }

                // This step does not depend on the request body: a request may carry either key,
                // both or neither, and with neither the reply is a plain success.
                if(json.ContainsKey(AppStrings.studentVerifyRecord))
                {
                    Dictionary<string, object> recrd = JsonHelper.dynamicToJson<Dictionary<string, object>>(json, AppStrings.studentVerifyRecord);
                    ServerClient.GetInstance().LoadStudentDocs(recrd);
                }
         
            }
            catch (Exception ex)
            {
                // Steps that finished before the throw, such as saved records, are not undone
                // here.
                retJson[AppStrings.Ret_Code] = false;
                retJson[AppStrings.Ret_Msg] = ex.Message;
                return retJson;
            }


            retJson[AppStrings.Ret_Code] = true;
            retJson[AppStrings.Ret_Msg] = AppStrings.api_err_success;
            return retJson;

        }
    }
}
