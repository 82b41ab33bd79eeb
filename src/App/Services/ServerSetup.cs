/*
 * Holds product and server identity strings and a token map, loads them at startup, and uses them
 * to expand placeholders in text. LoadProductInfo must run first: it fills the fields and
 * settingsOverrides from an embedded JSON resource and then from an encrypted file, and it builds
 * tokenPattern, which ReplaceTokens and ApplyCentreTokens need. ShowSettingsDialog edits the
 * business fields of ServerSettings and saves them through it.
 */
using Alerts;
using Svg.Elements;
using Newtonsoft.Json;
using Support;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TestCentre;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Text.RegularExpressions;
using System.Web.Http;

namespace App.Services
{
    class ServerSetup
    {
        /// <summary>
        /// These string-table defaults are overwritten by LoadProductInfo. ServerSettings falls
        /// back to the business name, address and state when its own BusinessName is empty.
        /// </summary>
        public static string DefaultBusinessName = StringTable.GetString2018();

        public static string DefaultBusinessAddress = StringTable.GetString2019();

        public static string DefaultState = StringTable.GetString2020();

        public static string ProductCode = StringTable.GetString1988();

        public static string ProductBuild = StringTable.GetString2021();

        public static string ProductVersion = StringTable.GetString2022();

        public static string ProductRevision = StringTable.GetString2023();

        public static string ServerProductCode = StringTable.GetString2024();

        public static string ServerProductName = StringTable.GetString2025();

        public static string ServerRegion = StringTable.GetString2026();

        public static string SupportCode = StringTable.GetString2027();

        /// <summary>
        /// Maps token names to replacement text. LoadProductInfo fills it with every key from both
        /// JSON sources, and ReplaceTokens reads it. Keys keep their JSON case but lookups are
        /// lowercased, so a key containing uppercase letters is never matched.
        /// </summary>
        public static Dictionary<string, string> settingsOverrides = new Dictionary<string, string>();

        public const string CentrePcName = "testcentre-pc";

        public const string ClientAppTitle = "TestCentre Client";

        public const string ConfigFileName = "cfest.txt";

        public const string CentreName = "testcentre";

        public const string SecretToken = "weltatia";

        public const string SettingsFileName = "set.txt";

        /// <summary>
        /// Stays null until the end of LoadProductInfo; calling ReplaceTokens before then throws
        /// NullReferenceException.
        /// </summary>
        private static Regex tokenPattern;

        /// <summary>
        /// Reads the embedded product JSON first. A missing required key throws
        /// KeyNotFoundException, and that exception is not caught here. Every key is then copied
        /// into settingsOverrides.
        /// </summary>
        public static void LoadProductInfo()
        {
            Dictionary<string, string> dictionary = JsonConvert
                .DeserializeObject<Dictionary<string, string>>(TestCentre.Properties.Resources.product_info);
            //获取版本信息
            ProductCode = dictionary[StringTable.GetString1997()];
            ProductVersion = dictionary[StringTable.GetString1869()];
            ProductBuild = dictionary[StringTable.GetString1998()];

            ProductRevision = dictionary[StringTable.GetString988()];
            foreach (string current in dictionary.Keys)
            {
                settingsOverrides[current] = dictionary[current];
            }
            // Any failure to read, decrypt, parse or find a key in the encrypted file is
            // swallowed. Assignments made before the failing key remain, so fields can be partly
            // from this file and partly from defaults. Keys from this file overwrite same-named
            // keys from the product JSON.
            try
            {
                Dictionary<string, string> dictionary2 = JsonConvert.DeserializeObject<Dictionary<string, string>>(
                    CryptoHelper.DecryptFromSource(Path.Combine(AppConfig.AppRoot, StringTable.GetString1999()), StringTable.GetString11(), null));
                //获取版本信息
                ServerProductCode = dictionary2[StringTable.GetString1868()];
                ServerProductName = dictionary2[StringTable.GetString2000()];
                ServerRegion = dictionary2[StringTable.GetString2001()];

                SupportCode = dictionary2[StringTable.GetString2002()];
                DefaultBusinessName = dictionary2[StringTable.GetString2003()];
                DefaultBusinessAddress = dictionary2[StringTable.GetString2004()];
                DefaultState = dictionary2[StringTable.GetString2005()];
                foreach (string current in dictionary2.Keys)
                {
                    settingsOverrides[current] = dictionary2[current];
                }
            }
            catch
            {
            }

            // Built after the try block, so the pattern exists even when the encrypted file fails.
            tokenPattern = new Regex(StringTable.GetString2006());
        }
        /// <summary>
        /// Replaces each match with the settingsOverrides entry for its lowercased first capture
        /// group; a token with no entry is left exactly as it was matched.
        /// </summary>
        public static string ReplaceTokens(string text)
        {
            return ServerSetup.tokenPattern.Replace(text, delegate (Match m)
            {
                string key = m.Groups[1].Value.ToLower();
                if (settingsOverrides.ContainsKey(key))
                {
                    return settingsOverrides[key];
                }
                return m.Value;
            });
        }
        public static string GetProductIdentity()
        {
            return ProductCode + StringTable.GetString27() + ProductVersion + StringTable.GetString55() + ProductRevision;
        }
        public static string GetShortIdentity()
        {
            return ProductVersion + StringTable.GetString55() + ProductRevision;
        }

        /// <summary>
        /// Opens a modal prefilled from a newly constructed ServerSettings, so the fields show the
        /// cached values. If given, onDone receives true after a successful save and false after a
        /// failed one; it is not called on cancel.
        /// </summary>
        public static void ShowSettingsDialog(Action<bool> onDone)
        {
            var dialog = Charting.ControlFactory.CreateModal(NiceViews.ModalSize.MEDIUM, NiceViews.ModalSize.LARGE);

            ServerSettings settings = new ServerSettings();
            dialog.AddTextField(StringTable.GetString2007(), 1f, settings.BusinessName, true, StringTable.GetString2008(), FieldValidator.CreateName(StringTable.GetString2007(), false));
            dialog.AddTextField(StringTable.GetString2009(), 1f, settings.BusinessAddress, true, StringTable.GetString2010());
            dialog.AddComboField(StringTable.GetString2011(), AppConfig.CountryNames.Values.ToList<string>(), 1f, settings.Country, true, StringTable.GetString2012());
            dialog.AddComboField(StringTable.GetString2013(), Common.NigerianStates().ToList<string>(), 1f, settings.State, true, StringTable.GetString2014());
            dialog.Title = StringTable.GetString2015();
            dialog.AddCancelButton(StringTable.GetString138());
            // When validation fails the dialog stays open. Otherwise the handler closes the
            // dialog, copies the control values into settings, shows a status item that is removed
            // on both outcomes, and saves asynchronously.
            dialog.PrependButton(StringTable.GetString971(), null, delegate (object sender, EventArgs args)
            {
                if (!dialog.ValidateInputs())
                {
                    return;
                }
                dialog.Dismiss();
                dialog.GetControl(StringTable.GetString2008());
                settings.BusinessName = ((TextInputPanel)dialog.GetControl(StringTable.GetString2008())).Value();
                settings.BusinessAddress = ((TextInputPanel)dialog.GetControl(StringTable.GetString2010())).Value();
                settings.Country = ((DropDownField)dialog.GetControl(StringTable.GetString2012())).Value();
                settings.State = ((DropDownField)dialog.GetControl(StringTable.GetString2014())).Value();
                string busyToken = StatusPanel.GetInstance().AddItem(StringTable.GetString2685(), TestCentre.Properties.Resources.saveas_icon, Lib.ItemAlignment.Center, null);
                settings.SaveAsync(delegate (bool ok)
                {
                    StatusPanel.GetInstance().RemoveItem(busyToken);
                    if (ok)
                    {
                        Notifier.ShowNotification(StringTable.GetString2015(), StringTable.GetString2686(), null);
                        Action<bool> action = onDone;
                        if (action != null)
                        {
                            action(true);
                        }
                        // On success, the status monitor's logo label is set to the new business
                        // name and redrawn, and an empty post is sent through ServerApi.
                        ServerStatusMonitor.GetInstance().LogoLabel().Text = settings.BusinessName;
                        ServerStatusMonitor.GetInstance().LogoLabel().Draw();
                        new ServerApi().PostEmpty(null);
                        return;
                    }
                    Charting.ControlFactory.ShowMessageDialog(StringTable.GetString2687(), StringTable.GetString2015(), StringTable.GetString11(), null, null);
                    Action<bool> action2 = onDone;
                    if (action2 == null)
                    {
                        return;
                    }
                    action2(false);
                });
            }, StringTable.GetString11(), StringTable.GetString11());
            dialog.ShowDialog();
        }

        /// <summary>
        /// Runs ReplaceTokens first, then replaces four fixed placeholders, ignoring case, with the
        /// centre id, product code, version and support code. Each placeholder is escaped so it
        /// matches literally, but replacements are passed unescaped, so a '$' in one of them is
        /// read by Regex.Replace as a substitution.
        /// </summary>
        public static string ApplyCentreTokens(string text)
        {
            text = ReplaceTokens(text);
            ServerSettings serverSettings = new ServerSettings();
            string[] array = new string[]
            {
                StringTable.GetString2016(),
                StringTable.GetString1013(),
                StringTable.GetString1015(),
                StringTable.GetString2017()
            };
            string[] array2 = new string[]
            {
                serverSettings.GetCentreId(),
                ProductCode,
                ProductVersion,
                SupportCode
            };
            for (int i = 0; i < array.Length; i++)
            {
                string pattern = array[i];
                string replacement = array2[i];
                text = Regex.Replace(text, Regex.Escape(pattern), replacement, RegexOptions.IgnoreCase);
            }
            return text;
        }

        /// <summary>
        /// Checks only the length: "ABCD1234" passes, while null, empty and "ABC123" fail. The
        /// characters themselves are not checked.
        /// </summary>
        public static bool IsValidCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return false;
            }
            if (code.Length != 8)
            {
                return false;
            }
            return true;
        }
    }
}
