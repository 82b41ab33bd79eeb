/*
 * Static helpers for paths and URLs, file hashing and copying, time conversion, text formatting
 * and a few system actions. PathCombine inspects only the first segment with the IsUrl pattern and
 * sends the whole list either to Path.Combine or to UrlCombine, which relies on IsFile and
 * EndsWithSlash to decide where slashes go. The one piece of shared state is the Random created in
 * the static constructor, which every GetRandomCode call draws from. The file helpers work
 * directly on disk and either report failure through their return value or let I/O exceptions
 * reach the caller.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;
using System.Net.Mail;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.Management;
using System.Collections.Generic;
using System.Security.AccessControl;

public static class Common
{
    /// <summary>
    /// Shared by all GetRandomCode calls, so codes generated in quick succession still come from
    /// one sequence.
    /// </summary>
    private static Random random;
    static Common()
    {
        random = new Random();
        random = new Random();
    }

    public static bool IsUrl(string url)
    {
        return Regex.IsMatch(url, @"^(?:((ŰÔ´╝|ht)tp(s?)\:\/\/|~\/|\/|C\:\/|WWW/)?)(\w+:\w+@)?((\:[0-9]+)*?|(([a-zA-Z0-9\-\.])*?[a-zA-Z0-9\-]+\.[a-zA-Z]{2,7})|([0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}))+([Ë€/\w\d\.=!#\?\&amp;-][-]*)+\.([a-zA-Z]{2,4})?$");
    }

    /// <summary>
    /// Returns an empty string for no segments; otherwise the first segment alone decides whether
    /// file-system or URL joining is used.
    /// </summary>
    public static string PathCombine(params string[] paths)
    {
        if (paths.Length == 0) return "";
        if (!IsUrl(paths[0]))
            return System.IO.Path.Combine(paths);
        else
            return UrlCombine(paths);
    }

    public static string UrlCombine(params string[] paths)
    {
        if (paths.Length == 0) return "";

        string url0 = paths[0];
        if (paths.Length > 1 && !EndsWithSlash(url0)) url0 += "/";

        Uri uri = new Uri(url0);
        for (int i = 1; i < paths.Length; i++)
        {
            string url_i = paths[i];
            if (!IsFile(url_i) && !EndsWithSlash(url_i))
                url_i += "/";
            uri = new Uri(uri, url_i);
        }

        return uri.AbsoluteUri;
    }

    public static bool IsFile(string filePath)
    {
        // Only the last segment after '/' or '\' is checked. "a/b.txt" gives true, while "a/b" and
        // "a/" give false.
        if (filePath.Length == 0) return false;
        if (filePath.EndsWith("/") || filePath.EndsWith("\\")) return false;
        string[] paths = filePath.Split(new[] { '/', '\\' });
        string name = paths[paths.Length - 1];
        if (string.IsNullOrEmpty(name)) return false;
        return Regex.Match(name, @"\.[\w_]+$").Success;
    }

    public static bool EndsWithSlash(string filePath)
    {
        if (filePath.EndsWith("/") || filePath.EndsWith("\\")) return true;
        return false;
    }
	
    public static bool IsName(string name)
    {
        if (name.Length == 0) return false;
        // True only when every character is a word character, '/', '.' or ':'; an empty name gives
        // false.
        return !(Regex.Match(name, @"[^\w\/\.\:]").Success);
    }
    /// <summary>
    /// Wraps the text without escaping it, so "x".Tag("b") gives "&lt;b&gt;x&lt;/b&gt;"; with
    /// addCData the text goes inside a CDATA section.
    /// </summary>
    public static string Tag(this string text, string tag, bool addCData = false)
    {
        string addit = "<{0}>{1}</{0}>";
        if (addCData) addit = "<{0}><![CDATA[{1}]]></{0}>";
        return string.Format(addit, tag, text);
    }

    public static bool IsInProgramFile(string filepath)
    {
        // The check is case-insensitive and by prefix only, so any path starting "c:\program",
        // such as "C:\Program Files (x86)\App", matches.
        filepath = filepath.ToLower();
        return filepath.StartsWith(@"c:\program") || filepath.StartsWith(@"c:/program");
    }

    public static string GetMD5Hash(string filename)
    {
        using (MD5 md5 = MD5.Create())
        using (FileStream fs = File.OpenRead(filename))
        {
            // The digest bytes are turned into lowercase hex, so the result does not depend on
            // the machine's locale.
            return BitConverter.ToString(md5.ComputeHash(fs)).Replace("-", "").ToLowerInvariant();
        }
    }

    /// <summary>
    /// Opened with FileShare.ReadWrite so a file another process is writing can still be read; the
    /// result is uppercase hex pairs separated by dashes, unlike GetMD5Hash.
    /// </summary>
    public static string GetSha1Hash(String filename)
    {
        using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (BufferedStream bs = new BufferedStream(fs))
        {
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                byte[] hash = sha1.ComputeHash(bs);
                return BitConverter.ToString(hash);
            }
        }
    }

    public static bool IsAdministrator()
    {
        return (new WindowsPrincipal(WindowsIdentity.GetCurrent())).IsInRole(WindowsBuiltInRole.Administrator);
    }

    public static void CopyToClipboard(string content)
    {
        // Clipboard access needs a single-threaded apartment, so the copy runs on a new STA
        // thread; as a foreground thread it keeps the process alive until the copy finishes, and
        // the method returns without waiting.
        Thread t = new Thread((ThreadStart)(() => Clipboard.SetText(content)));
        t.SetApartmentState(ApartmentState.STA);
        t.IsBackground = false;
        t.Start();
    }

    public static long PhPToCSharpTime(long phpTimestamp)
    {
        // The epoch is marked as UTC, so ToFileTime applies no time-zone shift and the result
        // does not move with the machine's time zone.
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Example: 60 seconds gives the file time of the epoch plus 600,000,000 ticks, which
        // CSharpToPhPTime turns back into 60.
        time = time.AddSeconds(phpTimestamp);
        return time.ToFileTime();
    }

    public static string GetPlural(int num, string suffix = "s")
    {
        // Zero and negative counts also get no suffix, so "0 days" would print as "0 day".
        if (num <= 1) return "";
        return suffix;
    }

    public static string FormatTimeSpan(TimeSpan span)
    {
        string str = "";
        // Each unit is printed when it or the unit above it is non-zero. A span of 1 day, 0 hours
        // and 5 minutes gives "1day 0hr 5mins"; a zero span gives an empty string.
        if (span.Days > 0) str += span.Days.ToString() + string.Format("day{0} ", Common.GetPlural(span.Days));
        if (span.Days > 0 || span.Hours > 0) str += span.Hours.ToString() + string.Format("hr{0} ", Common.GetPlural(span.Hours));
        if (span.Hours > 0 || span.Minutes > 0) str += span.Minutes.ToString() + string.Format("min{0} ", Common.GetPlural(span.Minutes));
        if (span.Minutes > 0 || span.Seconds > 0) str += span.Seconds.ToString() + string.Format("sec{0} ", Common.GetPlural(span.Seconds));
        return str.Trim();
    }

    /// <summary>
    /// The separator goes only between elements; an empty input gives "".
    /// </summary>
    public static string Join<T>(string sep, T[] data)
    {
        string rtn = "";
        int i = 0;
        foreach (T e in data)
        {
            if (i > 0) rtn += sep;
            rtn += e.ToString();
            i++;
        }
        return rtn;
    }
    public static string Join<T>(string sep, IEnumerable<T> data)
    {
        string rtn = "";
        int i = 0;
        foreach (T e in data)
        {
            if (i > 0) rtn += sep;
            rtn += e.ToString();
            i++;
        }
        return rtn;
    }
    public static bool IsNullOrWhiteSpace(string str)
    {
        return str == null || str.Trim().Length == 0;
    }

    public static long CSharpToPhPTime(long timeStamp)
    {
        long unixTimeStampInTicks = 116444736000000000;
        // Values below the file time of the Unix epoch are returned unchanged; larger ones are
        // converted from 100-ns ticks to whole seconds, with the remainder truncated.
        if (timeStamp < unixTimeStampInTicks)
        {
            return timeStamp;
        }
        return (timeStamp - unixTimeStampInTicks) / TimeSpan.TicksPerSecond;
    }

    public static string GetRandomCode(int length)
    {
        //characters can be used
        char[] texts = "qwertyuiopasdfghjkzxcvbnm_QWERTYUIOPASDFGHJKLZXCVBNM0123456789$_".ToCharArray();
        StringBuilder result = new StringBuilder();
        int textsLength = texts.Length; //just so we don't get this value on the loop

        // Each character is drawn independently from the list; a length of zero or less gives an
        // empty string.
        for (int i = 0; i < length; i++)
        {
            int index = random.Next(0, textsLength); // we pick at random from the characters we can pick
            result.Append(texts[index]);
        }

        return result.ToString();
    }

    public static string[] NigerianStates()
    {
        return "Abia,Adamawa,Akwa Ibom,Anambra,Bauchi,Bayelsa,Benue,Borno,Cross River,Delta,Ebonyi,Edo,Ekiti,Enugu,FCT,Gombe,Imo,Jigawa,Kaduna,Kano,Katsina,Kebbi,Kogi,Kwara,Lagos,Nasarawa,Niger,Ogun,Ondo,Osun,Oyo,Plateau,Rivers,Sokoto,Taraba,Yobe,Zamfara".Split(',');
    }
    
    public static string Capitalize(string str)
    {
        // Lowercases the whole string first, then uppercases the first character and every word
        // character that follows whitespace, so "hELLO wORLD" becomes "Hello World".
        return Regex.Replace(str.ToLower(), @"^\w|\s\w",
            delegate (Match match)
            {
                return match.Value.ToUpper();
            }
        );
    }

    /// <summary>
    /// Recursively copies files and folders, overwriting existing files. An error stops the copy
    /// and returns false, so a partial copy is reported to the caller.
    /// </summary>
    public static bool CopyAllTo(string sourceFolder, string destFolder)
    {
        string[] endChar = { @"\", @"/" };
        string srcendchar = sourceFolder.Substring(sourceFolder.Length - 1);
        string destendchar = destFolder.Substring(destFolder.Length - 1);

        // A separator is added to each root so the plain string concatenations below form valid
        // child paths.
        if (!endChar.Contains(srcendchar)) sourceFolder += @"\";
        if (!endChar.Contains(destendchar)) destFolder += @"\";

        try
        {
            string[] Files = System.IO.Directory.GetFiles(sourceFolder);
            string[] Folder = System.IO.Directory.GetDirectories(sourceFolder);

            foreach (string filePath in Files)
            {
                System.IO.FileInfo FileInfo = new System.IO.FileInfo(filePath);
                FileInfo.CopyTo(destFolder + System.IO.Path.GetFileName(filePath), true);
            }

            foreach (string fPath in Folder)
            {
                string folderName = System.IO.Path.GetFileName(fPath);
                string destfolderpath = destFolder + folderName;
                System.IO.Directory.CreateDirectory(destfolderpath);
                // The first failing subfolder stops the whole copy, so files already written are
                // left in place.
                if (!CopyAllTo(fPath + @"\", destfolderpath + @"\")) return false;
            }
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Copies only top-level files, not subfolders, and returns the names of the files copied. A
    /// missing source or destination folder gives an empty list.
    /// </summary>
    public static List<string> CopyNewerFilesTo(string sourceFolder, string destFolder)
    {
        List<string> copiedFiles = new List<string>();
        if (!Directory.Exists(sourceFolder) || !Directory.Exists(destFolder))
            return copiedFiles; // Ensure both directories exist

        string[] sourceFiles = Directory.GetFiles(sourceFolder);

        foreach (string sourceFile in sourceFiles)
        {
            string fileName = Path.GetFileName(sourceFile);
            string destFile = Path.Combine(destFolder, fileName);
            bool copy = false;

            if (!File.Exists(destFile))
            {
                // File does not exist in destination folder, copy it
                copy = true;
            }
            else
            {
                // Compare last write times
                FileInfo sourceFileInfo = new FileInfo(sourceFile);
                FileInfo destFileInfo = new FileInfo(destFile);

                // Files with equal write times are skipped; only a strictly newer source replaces
                // the destination.
                if (sourceFileInfo.LastWriteTime > destFileInfo.LastWriteTime)
                {
                    // Source file is newer, copy it
                    copy = true;
                }
            }

            if (copy)
            {
                File.Copy(sourceFile, destFile, true); // Overwrite if it exists
                copiedFiles.Add(fileName);
            }
        }

        return copiedFiles;
    }


    /// <summary>
    /// Empties the folder but keeps the folder itself.
    /// </summary>
    public static void ClearDirectory(string directoryPath)
    {
        if (!Directory.Exists(directoryPath))
            return; // Ensure the directory exists

        // Delete all files first
        foreach (string file in Directory.GetFiles(directoryPath))
        {
            // Read-only files cannot be deleted, so their attributes are cleared first.
            File.SetAttributes(file, FileAttributes.Normal); // Reset file attributes
            File.Delete(file);
        }

        // Delete all subdirectories and their contents
        foreach (string subDirectory in Directory.GetDirectories(directoryPath))
        {
            Directory.Delete(subDirectory, true);
        }
    }

    /// <summary>
    /// Characters other than letters, digits and hyphens are stripped, and null becomes empty. The
    /// started process is returned without waiting for it to finish.
    /// </summary>
    public static Process RenamePC(string newName)
     => Process.Start(new ProcessStartInfo()
     {
         FileName = "netdom",
         Arguments = "renamecomputer " + Environment.MachineName + " /NewName:" + Regex.Replace(newName ?? "", @"[^A-Za-z0-9\-]", "")
     });

    /// <summary>
    /// Deep copy through a Json.NET round trip, so only members that Json.NET serializes survive
    /// into the copy.
    /// </summary>
    public static T Clone<T>(T source)
    {
        var serialized = Newtonsoft.Json.JsonConvert.SerializeObject(source);
        return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(serialized);
    }

    public static string FormatValue(double value, int sf = 5)
    {
        if (double.IsNaN(value)) return "NaN";
        if (double.IsPositiveInfinity(value)) return "+Infinity";
        if (double.IsNegativeInfinity(value)) return "-Infinity";
        // Values with a magnitude below one get a fixed number of decimals, not significant
        // figures. For example, 0.5 formats as "0.50000" and is trimmed to "0.5", and 0 is trimmed
        // down to "0".
        if (Math.Abs(value) < 1.0)
        {
            string formatString = "0." + new string('0', sf);
            return value.ToString(formatString).TrimEnd('0').TrimEnd('.');
        }
        else
        if (Math.Abs(value) > 1000000)
        {
            return value.ToString("E6");
        }
        else
        {
            // Calculate the number of significant figures based on the magnitude of the value
            int integerDigits = (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1;
            // For 123.456 with sf 5 there are 3 integer digits, so the format is "0.##" and the
            // result is "123.46".
            int maximumDecimalPlaces = Math.Max(0, sf - integerDigits);
            string formatString = "0." + new string('#', maximumDecimalPlaces); // Display up to sf significant figures
            return value.ToString(formatString);
        }
    }
}
