/*
 * Answers three device API calls by name, and each reply is a dictionary keyed by Ret_Code,
 * Ret_Msg and, for some calls, Ret_Data. Dispatch compares the call name case-insensitively and
 * routes it to one method. BuildCourseData filters the requester's lecture rows against the loaded
 * exam items, groups them, and attaches records, activities and tests. The other two methods copy
 * a LoadResult's success flag and message into the reply.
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
using d;

namespace CandidateForms
{
    class DeviceRequestHandler : DeviceHandlerBase
    {

        public DeviceRequestHandler(DeviceTable device) : base(device)
        {

        }

        /// <summary>
        /// An unmatched name is not thrown to the caller; it comes back as a normal reply with
        /// Ret_Code false and the invalid_api_url message.
        /// </summary>
        public override Dictionary<string, object> Dispatch(string apiname, Dictionary<string, object> json)
        {
            switch (apiname)
            {
                case var someVal when someVal.Equals(AppStrings.getFaceInfo, StringComparison.OrdinalIgnoreCase):
                    return BuildCourseData(json);

                case var someVal when someVal.Equals(AppStrings.checkRecordLectureLogin, StringComparison.OrdinalIgnoreCase):
                    return GetDeviceStatus(json);

                case var someVal when someVal.Equals(AppStrings.canStudentLogin, StringComparison.OrdinalIgnoreCase):
                    return ResolveDevice(json);


                default:
                    return new Dictionary<string, object> { [AppStrings.Ret_Code] = false, [AppStrings.Ret_Msg] = AppStrings.invalid_api_url };
            }

        }
        public Dictionary<string, object> BuildCourseData(Dictionary<string, object>  json)
        {
            Dictionary<string, object> retJson = new Dictionary<string, object>();
            Dictionary<string, object> dataJson = new Dictionary<string, object>();
            // Ret_Data and its server settings are attached before any check, so the two early
            // failure returns below still carry them.
            retJson[AppStrings.Ret_Data] = dataJson;
            dataJson[AppStrings.Server_Setting] = ServerSettings.GetInstance().ToArray();


            // The lookup key comes from the factoryNo entry, not the nric entry that
            // GetDeviceStatus reads. A missing key makes the dictionary indexer throw
            // KeyNotFoundException.
            string nric = json[AppStrings.factoryNo].ToString();
            List<LectureTable> stds = LectureRepository.getStudents(nric);
            List<LectureTable> valideml = new List<LectureTable>();


            Dictionary<string, ContentInfo> pathConents = ServiceLocator.GetInstance().GetExamItems();

            // Keeps only rows whose ContentCode is a key of the exam item map; with codes A, B and
            // C and items for A and C, two rows survive.
            foreach (var f in stds)
            {
                if (pathConents.ContainsKey(f.ContentCode))
                {
                    valideml.Add(f);
                }

            }

            if (valideml.Count == 0)
            {
                retJson[AppStrings.Ret_Code] = false;
                retJson[AppStrings.Ret_Msg] = AppStrings.verify_err_lecture;
                return retJson;
            }
            // Grouping runs only on the surviving rows. An empty group list is reported with its
            // own message, distinct from the no-lecture case above.
            List<LectureGroup> sims = LectureGroup.QueryRecords(valideml, true);



            if (sims.Count == 0)
            {
                retJson[AppStrings.Ret_Code] = false;
                retJson[AppStrings.Ret_Msg] = AppStrings.verify_err_not_found_demo_from_student;
                return retJson;
            }
            List<Dictionary<string, object>> arrayMap = new List<Dictionary<string, object>>();
     
            foreach (var sim in sims)
            {
                arrayMap.Add(sim.GetSimRecordMapData());
            }

            dataJson[AppStrings.Verify_num] = CandidateCache.VerificationNumbers[nric];
            dataJson[AppStrings.Student_record] = arrayMap;
           List<LectureActivityTable> activities= ActivityRepository.getActivities(nric);
            List<LectureTestTable> tests= LectureTestRepository.getTests(nric);
            // Activities and tests are added only when non-empty, so a client sees the key missing
            // rather than an empty list.
            if (activities.Count > 0)
            {
                dataJson[AppStrings.Student_activities] = activities;
            }
            if (tests.Count > 0)
            {
                dataJson[AppStrings.Student_tests] = tests;
            }
           
            retJson[AppStrings.Ret_Code] = true;
            retJson[AppStrings.Ret_Msg] = AppStrings.api_err_success;
            return retJson;
        }

        public Dictionary<string, object> GetDeviceStatus(Dictionary<string, object>  json)
        {
            Dictionary<string, object> retJson = new Dictionary<string, object>();
            string nric = json[AppStrings.nric].ToString();
            // The reply's data is whatever the LoadResult holds, passed through unchanged.
            LoadResult info = ServiceLocator.GetInstance().getLectureLoginStatus(nric);
            retJson[AppStrings.Ret_Code] = info.success;
            retJson[AppStrings.Ret_Msg] = info.rs;
            retJson[AppStrings.Ret_Data] = info.data;
            return retJson;

        }
        public Dictionary<string, object> ResolveDevice(Dictionary<string, object>  json)
        {
            Dictionary<string, object> retJson = new Dictionary<string, object>();
            // The whole request dictionary is forwarded, and only the success flag and message
            // come back; no Ret_Data is set.
            LoadResult info = ServerClient.GetInstance().LoadStudentDocs(json);
            retJson[AppStrings.Ret_Code] = info.success;
            retJson[AppStrings.Ret_Msg] = info.rs;
            return retJson;
        }
    }


}
