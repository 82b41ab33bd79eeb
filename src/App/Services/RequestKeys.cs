/*
 * Defines lowercase snake_case key names as constants, plus a router that turns clickable links
 * into actions. LinkRouter keeps a private map from random tokens to dictionaries of link data. A
 * caller first registers data with CreateLinkToken or CreateLinkTokens, stores the returned token
 * on a UI element, and later passes it back to Handle, which reads the kind and value from the
 * data and acts on them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Support;

namespace App.Services
{
    /// <summary>
    /// Every value is a literal lowercase snake_case string. Because these are const, each value is
    /// copied into referencing code at compile time, so a changed value reaches other assemblies
    /// only after they are rebuilt.
    /// </summary>
    class RequestKeys
    {
        public const string SeatNumber = "seat_number";

        public const string Code = "code";

        public const string PortNumber = "port_number";

        public const string Name = "name";

        public const string RefreshInterval = "refresh_interval";

        public const string BusinessName = "business_name";

        public const string BusinessAddress = "business_address";

        public const string BusinessHandle = "business_handle";

        public const string BusinessShortCode = "business_short_code";

        public const string Settings = "settings";

        public const string Command = "command";

        public const string Ip = "ip";

        public const string Data = "data";

        public const string ServerId = "server_id";

        public const string ServerCode = "server_code";

        public const string AccountName = "account_name";

        public const string AccountEmail = "account_email";

        public const string AccountCode = "account_code";

        public const string ClientVersion = "client_version";

        public const string ClientPath = "client_path";

        public const string LogoPath = "logo_path";

        public const string Country = "country";

        public const string State = "state";

        public const string OngoingExam = "ongoing_exam";

        public const string Connected = "connected";

        public const string TestData = "test_data";

        public const string TestCode = "test_code";

        public const string ContentCode = "content_code";

        public const string Regno = "regno";

        /// <summary>
        /// Differs from Regno only by the trailing s; the two are separate keys and not
        /// interchangeable.
        /// </summary>
        public const string Regnos = "regnos";

        public const string TestAllowLogout = "test_allow_logout";

        public const string TestIncludeUserColumn = "test_include_user_column";

        public const string TestCalculator = "test_calculator";

        public const string TestQuickView = "test_quick_view";

        public const string TestFullScreen = "test_full_screen";

        public const string TestMode = "test_mode";

        public const string TestObtainableMark = "test_obtainable_mark";

        public const string TestObtainableMarkType = "test_obtainable_mark_type";

        public const string TestNegativeMark = "test_negative_mark";

        public const string TestMinTimeToSubmit = "test_min_time_to_submit";

        public const string TestSnapCandidate = "test_snap_candidate";

        public const string TestDetectMalpractice = "test_detect_malpractice";

        public const string TestDownloadCorrection = "test_download_correction";

        public const string ExtraData = "extra_data";

        public const string Email = "email";

        public const string Password = "password";

        public const string Token = "token";

        public const string Quantity = "quantity";

        public const string Url = "url";

        public const string Category = "category";

        public const string Entry = "entry";

        public const string LinkCode = "link_code";

        public const string Reference = "reference";

        public const string ReferenceType = "reference_type";

        public const string Remark = "remark";

        public const string Device = "device";

        public const string EntryDate = "entry_date";

        public const string Title = "title";

        public const string StartDate = "start_date";

        public const string EndDate = "end_date";

        public const string SubjectCount = "subject_count";

        public const string Tests = "tests";

        public const string Lectures = "lectures";

        public const string Lecture = "lecture";

        public const string ClassName = "class_name";

        public const string BatchNo = "batch_no";

        public const string Sort = "sort";

        public const string Score = "score";

        public const string Date = "date";

        public const string Sender = "sender";

        public const string Message = "message";

        public const string Phone = "phone";

        public const string Address = "address";

        public const string Subject = "subject";

        public const string Body = "body";

        public const string IpAddress = "ip_address";

        public const string ProductName = "product_name";

        public const string ProductVersion = "product_version";

        public const string ProductShortName = "product_short_name";

        public const string Revision = "revision";

        public const string AuthorId = "author_id";

        public const string PhoneNumber = "phone_number";

        public const string EmailAddress = "email_address";

        public const string BankAccount = "bank_account";

        public const string Status = "status";

        public const string Id = "id";

        public const string Cbt = "cbt";

        public const string Info = "info";

        public const string Config = "config";

        public const string CompanyName = "company_name";

        public const string CompanyAddress = "company_address";

        public const string CompanyState = "company_state";

        public const string AdminPath = "admin_path";

        public const string AdminVersion = "admin_version";

        public const string License = "license";

        public const string SoftLicense = "soft_license";

        public const string ContentName = "content_name";

        public const string Class = "class";

        public const string Classes = "classes";

        public const string Candidate = "candidate";

        public const string Candidates = "candidates";

        public const string FileSize = "file_size";

        public const string FilePath = "file_path";

        public const string RelativePath = "relative_path";

        public const string FileHash = "file_hash";

        public const string ActivityTable = "activity_table";

        public const string TestTable = "test_table";

        public const string CentreId = "centre_id";

        public const string Filename = "filename";

        public const string Capture = "capture";

        public const string LastNotifyDate = "last_notify_date";

        public const string ExpiryDate = "expiry_date";//过期日期

        public const string Question = "question";

    }

    /// <summary>
    /// Singleton that lets a UI link carry only a short token, with the action resolved later from
    /// the stored data. The four public constants are literal names, but Handle compares against
    /// StringTable values instead.
    /// </summary>
    class LinkRouter
    {
        public const string PageKind = "page";

        public const string UrlKind = "url";

        public const string DownloadKind = "download";

        public const string CommandKey = "command";

        private static LinkRouter instance;

        /// <summary>
        /// Token to link data. Only the members below use this map and none of them removes an
        /// entry, so every registered token and its dictionary stay reachable for the life of the
        /// singleton.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> links = new Dictionary<string, Dictionary<string,string>>();

        /// <summary>
        /// Stores the caller's dictionary under a new 20-character random code and returns that
        /// code. If GetRandomCode produced a code already in the map, the indexer would replace the
        /// earlier entry.
        /// </summary>
        public string CreateLinkToken(Dictionary<string, string> data)
        {
            string randomCode = Common.GetRandomCode(20);
            links[randomCode] = data;
            return randomCode;
        }

        /// <summary>
        /// Registers each item in order, so the returned list matches items index by index; an
        /// empty input yields an empty list.
        /// </summary>
        public List<string> CreateLinkTokens(List<Dictionary<string, string>> items)
        {
            List<string> list = new List<string>();
            foreach (Dictionary<string, string> current in items)
            {
                string randomCode = Common.GetRandomCode(20);
                list.Add(randomCode);
                links[randomCode] = current;
            }
            return list;
        }

        /// <summary>
        /// Looks up the token, then reads two entries from its data: a kind, compared after
        /// lowercasing so its case does not matter, and a value used as the argument. An unknown
        /// token, a missing entry, or a kind that matches none of the four branches all return
        /// silently.
        /// </summary>
        public void Handle(string token)
        {
            if (!links.ContainsKey(token))
            {
                return;
            }

            Dictionary<string, string> dictionary = links[token];

            if (!dictionary.ContainsKey(StringTable.GetString1273()))
            {
                return;
            }
            if (!dictionary.ContainsKey(StringTable.GetString1012()))
            {
                return;
            }
            string text = dictionary[StringTable.GetString1273()].ToLower();
            string text2 = dictionary[StringTable.GetString1012()];
            if (text == StringTable.GetString1994())
            {
                // The value must contain exactly two comma-separated parts, which become the two
                // page arguments. For example, "a,b" navigates with "a" and "b", while "a" or
                // "a,b,c" returns without navigating.
                string[] array = text2.Split(new char[]
                {
                    ','
                });
                if (array.Length != 2)
                {
                    return;
                }
                Svg.Elements.PageNavigator.NavigateToPage(array[0], array[1], true);
                return;
            }
            if (text == StringTable.GetString698())
            {
                // Passes the value directly to Process.Start, which lets the shell open it as a
                // file, program or URL.
                Process.Start(text2);
                return;
            }
            if (text == StringTable.GetString1995())
            {
                ClientFileSaver.SaveByName(text2);
                return;
            }
            if (text == StringTable.GetString1996())
            {
                PcRenamer.RenameOnCommand(text2);
            }
        }

        /// <summary>
        /// Created on the first call and reused afterwards; there is no locking around the null
        /// check.
        /// </summary>
        public static LinkRouter GetInstance()
        {
            if (LinkRouter.instance == null)
            {
                LinkRouter.instance = new LinkRouter();
            }
            return LinkRouter.instance;
        }
    }
}
