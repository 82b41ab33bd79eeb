/*
 * Holds the server configuration as public properties, loaded from SettingsCache and saved back to
 * it. The constructor copies cached key-value rows onto properties by name, and ToArray turns
 * properties back into keys for SaveAsync; these two mappings must stay inverse for a value to
 * round-trip. ServerCode is reset to the hardware hash whenever cached rows are applied, and the
 * centre id and export key derive from it. The path helpers join configured paths to
 * AppConfig.ServerConfigPath.
 */
using Support;
using Alerts;
using App.Services;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using TestCentre.Properties;

namespace TestCentre
{
    class ServerSettings
    {
        /// <summary>
        /// These initializers are the values for any property that has no cached row.
        /// </summary>
        public int RefreshInterval { get; set; } = 30;
        public string BusinessName { get; set; } = StringTable.GetString11();
        public string BusinessAddress { get; set; } = StringTable.GetString11();
        public string BusinessHandle { get; set; } = StringTable.GetString11();
        public string BusinessShortCode { get; set; } = StringTable.GetString11();
        public string ServerCode { get; set; } = StringTable.GetString11();//终端ID号
        public string AccountName { get; set; } = StringTable.GetString11();
        public string AccountEmail { get; set; } = StringTable.GetString11();
        public string AccountCode { get; set; } = StringTable.GetString11();

        public string ClientVersion { get; set; } = StringTable.GetString11();
        public string ClientProductName { get; set; } = StringTable.GetString1729();
        public string ClientPath { get; set; } = StringTable.GetString2028();
        public string AndroidClientPath { get; set; } = StringTable.GetString2029();
        public string BulkSmsSenderAppPath { get; set; } = StringTable.GetString2030();
        public string LogoPath { get; set; } = StringTable.GetString2031();
        public string Country { get; set; } = StringTable.GetString2032();
        public string State { get; set; } = StringTable.GetString11();

        public bool TestAllowLogout { get; set; } = true;
        public bool TestIncludeUserColumn { get; set; } = true;
        public string TestCalculator { get; set; } = StringTable.GetString1360();
        public string TestQuickView { get; set; } = StringTable.GetString1361();
        public bool TestFullScreen { get; set; } = true;
        public string TestMode { get; set; } = StringTable.GetString1052();
        public int TestObtainableMark { get; set; } = 100;
        public string TestObtainableMarkType { get; set; } = StringTable.GetString1362();
        public double TestNegativeMark { get; set; }
        public int TestMinTimeToSubmit { get; set; }
        public bool TestSnapCandidate { get; set; }
        public bool TestDetectMalpractice { get; set; }
        public bool TestEnableCorrectionDownload { get; set; }

        public bool ScorecardEnableUrl { get; set; } = true;
        public string ScorecardAccessCode { get; set; } = StringTable.GetString1201();
        public int ScorecardMarkDivision { get; set; } = 4;
        public int ScorecardObtainableMark { get; set; }

        public string ExtraData { get; set; } = StringTable.GetString11();
        public const string SCORECARD_URL_PAGE = "scorecard/examiner";
        /// <summary>
        /// Shared across instances, so a non-empty client version is read from disk only once per
        /// run.
        /// </summary>
        public static string CLIENT_PRODUCT_VERSION = StringTable.GetString11();

        /// <summary>
        /// GetInstance returns this; any constructor call that loads a non-empty cache replaces it.
        /// </summary>
        static ServerSettings instance;

        /// <summary>
        /// With setProperty false, the cache is not read and the shared instance is left unchanged.
        /// </summary>
        public ServerSettings(bool setProperty = true)
        {
            if (setProperty)
            {
                SetProperty(SettingsCache.CachedSettings);
                if (SettingsCache.CachedSettings.Count > 0)
                {
                    instance = this;
                }
            }
            // An empty business name makes the name, address and state all take ServerSetup's
            // defaults together, even if an address or state was cached.
            if (string.IsNullOrEmpty(BusinessName))
            {
                BusinessName = ServerSetup.DefaultBusinessName;
                BusinessAddress = ServerSetup.DefaultBusinessAddress;
                State = ServerSetup.DefaultState;
            }
        }
        /// <summary>
        /// For each row, two separator strings are removed from the key, the result is matched to a
        /// public property ignoring case, and the value is converted with Convert.ChangeType. Rows
        /// with no matching property are skipped. A value that fails to convert throws out of this
        /// method, because this loop is outside the try.
        /// </summary>
        public void SetProperty(List<SettingsTable> data)
        {
            Type thisType = GetType();
            foreach (SettingsTable settings in data)
            {
                string propertyName = settings.Key.Replace(StringTable.GetString27(), StringTable.GetString11()).Replace(StringTable.GetString254(), StringTable.GetString11());
                PropertyInfo prop = thisType.GetProperty(propertyName.ToLower(),
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase);
                if (prop != null)
                {
                    prop.SetValue(this, Convert.ChangeType(settings.Value, prop.PropertyType), null);
                }
            }
            // Set after the loop, so a cached server code is always overwritten.
            ServerCode = AppConfig.HardwareHash;
            try
            {
                string clientFullPath = GetClientFullPath();
                if (File.Exists(clientFullPath))
                {
                    // If the file reports a null ProductVersion, the static stays null and the
                    // next instance reads the file again.
                    if (string.IsNullOrEmpty(CLIENT_PRODUCT_VERSION))
                    {
                        FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(clientFullPath);
                        ClientVersion = versionInfo.ProductVersion;
                        ClientProductName = versionInfo.ProductName;
                        CLIENT_PRODUCT_VERSION = ClientVersion;
                    }
                    else
                    {
                        ClientVersion = CLIENT_PRODUCT_VERSION;

                    }
                }
                if (ClientVersion == null)
                {
                    ClientVersion = StringTable.GetString11();
                }
            }
            catch { }
        }

        /// <summary>
        /// For each public property with a non-null value, the first character is kept as is, each
        /// pattern match in the rest is prefixed with the separator that SetProperty strips, and
        /// the key is lowercased. An exception while reading a property drops only that property.
        /// </summary>
        public Dictionary<string, object> ToArray()
        {
            Regex pattern = new Regex(StringTable.GetString2033());
            Dictionary<string, object> data = new Dictionary<string, object>();
            foreach (PropertyInfo prop in GetType()
                .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.IgnoreCase))
            {
                if (prop == null)
                {
                    continue;
                }
                try
                {
                    if (prop.GetValue(this) == null)
                    {
                        continue;
                    }
                    var dbKey = prop.Name.Substring(0, 1) + pattern.Replace(prop.Name.Substring(1),
                              (Match match) => {
                                  return StringTable.GetString254() + match.Value;
                              });
                    dbKey = dbKey.ToLower();
                    data[dbKey] = prop.GetValue(this);
                }
                catch { }
            }
            return data;
        }

        /// <summary>
        /// Looks up each of the first seven ServerCode characters as a one-character key in the
        /// sixteen-entry map and concatenates the results. A shorter ServerCode throws
        /// IndexOutOfRangeException; a character that is not a key throws KeyNotFoundException.
        /// </summary>
        public string GetCentreId()
        {
            Dictionary<string, string> map = new Dictionary<string, string>
            {
                { StringTable.GetString51(), StringTable.GetString2034() },
                { StringTable.GetString56(), StringTable.GetString2035() },
                { StringTable.GetString2036(), StringTable.GetString2037() },
                { StringTable.GetString2038(), StringTable.GetString2039() },
                { StringTable.GetString2040(), StringTable.GetString2041() },
                { StringTable.GetString2042(), StringTable.GetString2043() },
                { StringTable.GetString2044(), StringTable.GetString2045() },
                { StringTable.GetString2046(), StringTable.GetString741() },
                { StringTable.GetString2047(), StringTable.GetString2048() },
                { StringTable.GetString2049(), StringTable.GetString62() },
                { StringTable.GetString599(), StringTable.GetString745() },
                { StringTable.GetString1490(), StringTable.GetString2050() },
                { StringTable.GetString2051(), StringTable.GetString2052() },
                { StringTable.GetString2053(), StringTable.GetString2054() },
                { StringTable.GetString2055(), StringTable.GetString2056() },
                { StringTable.GetString2057(), StringTable.GetString2058() }
            };
            int length = 7;
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < length; i++)
            {
                builder.Append(map[ServerCode[i].ToString()]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// 发送给服务器的参数
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, object> GetServerProperty()
        {
            return new Dictionary<string, object>{
                {StringTable.GetString2059(),RefreshInterval},
                {StringTable.GetString2008(),BusinessName},
                {StringTable.GetString2010(),BusinessAddress },
                {StringTable.GetString2060(),BusinessHandle },
                {StringTable.GetString2061(),BusinessShortCode },
                {StringTable.GetString1045(),ServerCode},
                {StringTable.GetString2012(),Country},
                {StringTable.GetString2014(),State},
                {StringTable.GetString1870(),GetCentreId()},
            };
        }

        /// <summary>
        /// 是否已配置服务器，是否已经登录过服务器
        /// </summary>
        /// <returns></returns>
        public bool HasConnected()
        {
            return SettingsCache.CachedSettings.Count > 0;
        }

        public bool IsAccountActive()
        {
            return !string.IsNullOrEmpty(AccountCode);
        }

        /// <summary>
        /// All three keys must be present; a missing key throws KeyNotFoundException after any
        /// earlier fields have already been assigned.
        /// </summary>
        public void SetAccountData(Dictionary<string, string> data)
        {
            AccountName = data[StringTable.GetString659()];
            AccountEmail = data[StringTable.GetString1695()];
            AccountCode = data[StringTable.GetString1045()];
        }

        /// <summary>
        /// Serializes through ToArray at call time, so later changes to this object are not
        /// included.
        /// </summary>
        public void SaveAsync(System.Action<bool> doneEvent = null)
        {
            SettingsCache.SaveSettingsAsync(this.ToArray(), doneEvent);
        }

        /// <summary>
        /// Path.Combine returns the second argument unchanged when it is rooted, so an absolute
        /// configured path ignores ServerConfigPath; the same holds for the other path helpers.
        /// </summary>
        public string GetLogoFullPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, LogoPath);
        }

        public string GetServerImagePath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, StringTable.GetString2062());
        }

        public string GetClientFullPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, ClientPath);
        }
        public string GetServerFilesPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, StringTable.GetString2063());
        }
        public string GetAndroidClientFullPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, AndroidClientPath);
        }
        public string GetBulkSmsSenderAppFullPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, BulkSmsSenderAppPath);
        }

        public string GetContentEditorFullPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, StringTable.GetString2064());
        }
        
        public string GetMicrosoftDistFullPath()
        {
            return Path.Combine(AppConfig.ServerConfigPath, StringTable.GetString2065());
        }
        
        /// <summary>
        /// The assignment here keeps the new instance even when the cache was empty; a later
        /// constructor call with a non-empty cache replaces it.
        /// </summary>
        public static ServerSettings GetInstance()
        {
            if (instance == null)
            {
                instance = new ServerSettings();
            }
            return instance;
        }

        /// <summary>
        /// Hashes the centre id, appends the id without its first three characters, hashes the
        /// result again and keeps the first 32 characters.
        /// </summary>
        public string GetExportContentCipherKey()
        {
            string centreId = GetCentreId();
            return CryptoHelper.Sha1Hex(CryptoHelper.Sha1Hex(centreId) + centreId.Substring(3)).Substring(0, 32);
        }

        /// <summary>
        /// Uses only the first local address, with port 93 and the examiner page; when there are no
        /// addresses, the initial value is returned unchanged.
        /// </summary>
        public static string GetScorecardExaminerIpUrl()
        {
            string url = StringTable.GetString11();
            foreach (string ipAddress in AppConfig.LocalAddresses)
            {
                url += string.Format(StringTable.GetString2066(), ipAddress, 93, StringTable.GetString2067());
                break;
            }
            return url;
        }
        
        public static string GetScorecardExaminerPCNameUrl()
        {
            return string.Format(StringTable.GetString2066(), AppConfig.MachineName.ToLower(), 93, StringTable.GetString2067());
        }

    }
}
