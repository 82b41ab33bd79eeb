/*
 * Static helpers for normalizing text, building random strings from a fixed alphabet, copying
 * directory trees with extension filters, and inlining referenced image files into HTML as base64
 * text. The only state they share is the static Random used by RandomString.
 */
using MiniExcelLibs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Support;

namespace Charting
{
	static class TextHelper
	{
		/// <summary>
		/// One instance is shared by every RandomString call, instead of a new one per call.
		/// </summary>
		static Random rnd;
		static TextHelper() {
			rnd = new Random();
			rnd = new Random();
		}

		//trim and lowercase
		public static string NormalizeLower(string str)
		{
			// Trimming and lowercasing run before the replacement, so the replacement sees
			// lowercased text.
			str = str.Trim().ToLower();
			str = str.Replace(StringTable.GetString27(), StringTable.GetString254());
			return str;
		}

		public static string NormalizeUpper(string str) {
			// The pattern is compiled on every call and applied after trimming and uppercasing.
			// Each match is replaced with the same StringTable text that NormalizeLower searches
			// for.
			var regex = new Regex(StringTable.GetString1239());
			str = str.Trim().ToUpper();
			str = regex.Replace(str, StringTable.GetString27());
			return str;
		}

        public static string RandomString(int length)
        {
            char[] chars = StringTable.GetString1240().ToCharArray();
            StringBuilder sb = new StringBuilder();
            int len = chars.Length;
            // Each character is drawn independently and uniformly; Next excludes its upper bound,
            // so every index is in range. A length of 0 or less gives an empty string.
            for (int i = 0; i < length; i++)
            {
				int index = rnd.Next(0, len);
                sb.Append(chars[index]);
            }
            return sb.ToString();
        }

        public static void CopyDirectory(string fd, string sxpath, string[] show_type = null, string[] prohibitype = null)
        {
            string[] seps = { StringTable.GetString18(), StringTable.GetString17() };
            // Both paths must be non-empty. A separator is appended when the last character is
            // neither accepted separator, so names can be concatenated directly below.
            string sep = fd.Substring(fd.Length - 1);
            string sep2 = sxpath.Substring(sxpath.Length - 1);

            if (!seps.Contains(sep))
            {
                fd += StringTable.GetString18();
            }
            if (!seps.Contains(sep2))
            {
                sxpath += StringTable.GetString18();
            }

            string[] files = Directory.GetFiles(fd);
            string[] dirs = Directory.GetDirectories(fd);
            foreach (string file in files)
            {
                string ext = Path.GetExtension(file);
                // show_type is an allow-list and prohibitype a deny-list of extensions, with the
                // leading dot that Path.GetExtension keeps (for example .png). A file is copied
                // only if it passes both, and existing targets are overwritten.
                if (show_type != null)
                {
                    if (!show_type.Contains(ext))
                    {
                        continue;
                    }
                }
                if (prohibitype != null)
                {
                    if (prohibitype.Contains(ext))
                    {
                        continue;
                    }
                }
                FileInfo msg = new FileInfo(file);
                msg.CopyTo(sxpath + Path.GetFileName(file), true);
            }

            foreach (string dir in dirs)
            {
                string foldername = Path.GetFileName(dir);
                string mkpath = sxpath + foldername;
                // The target folder is created before recursing so that its files can be copied
                // into it; CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(mkpath);
                CopyDirectory(dir + StringTable.GetString18(), mkpath + StringTable.GetString18(), show_type, prohibitype);
            }
        }

        public static string InlineImages(string tagedHtm, string spath)
        {
            var regex = new Regex(StringTable.GetString1086());
            // Only the file name of each match is looked up in spath, so folder parts of the
            // reference are ignored. If reading fails, the match stays unchanged. Otherwise it
            // becomes a prefix, the extension, a fixed separator and the base64 data.
            tagedHtm = regex.Replace(tagedHtm, v =>
            {
                string src = v.Value;
                string fullp = Path.Combine(spath, Path.GetFileName(src));
                string b64;
                try
                {
                    var data = File.ReadAllBytes(fullp);
                    b64 = Convert.ToBase64String(data);
                } catch (Exception)
                {
                    return src;
                }

                string ext = GetExtensionName(fullp);
                return StringTable.GetString66() + ext + StringTable.GetString2310() + b64;
            });
            return tagedHtm;
        }

        static string GetExtensionName(string fp) {
			// Keeps the extension's case and drops its dot, so a.PNG gives PNG and a name with no
			// extension gives an empty string.
			return Path.GetExtension(fp).TrimStart('.');
		}
	}
}
