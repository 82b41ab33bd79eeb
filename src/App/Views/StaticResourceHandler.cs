/*
 * Maps a request path to a relative file path, and to a MIME-style type built from six
 * category-to-extension tables that the constructor fills.
 */
using Support;
using Svg.Elements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace App.Views
{
    internal partial class StaticResourceHandler : ResourceHandler
    {
        private Dictionary<string, string[]> MimeTypesByCategory;
        private Dictionary<string, string> ExtensionAliases;

        public StaticResourceHandler(HttpRequestMessage request) : base(request)
        {
            MimeTypesByCategory = new Dictionary<string, string[]>();
            ExtensionAliases = new Dictionary<string, string>();
            MimeTypesByCategory[StringTable.nxl()] = CompressibleTypes;
            MimeTypesByCategory[StringTable.GetString58()] = ScriptTypes;
            MimeTypesByCategory[StringTable.raj()] = StyleTypes;
            MimeTypesByCategory[StringTable.rak()] = ImageTypes;
            MimeTypesByCategory[StringTable.ral()] = VideoTypes;
            MimeTypesByCategory[StringTable.ram()] = FontTypes;
        }

        public override string GetFilePath()
        {
            // Drops the first character of LocalPath and turns each separator into the platform
            // directory separator.
            return LocalPath.Substring(1).Replace(StringTable.GetString17(), Path.DirectorySeparatorChar.ToString());
        }

        public override string GetContentType()
        {
            string extension = Path.GetExtension(LocalPath);
            if (string.IsNullOrEmpty(extension))
            {
                return StringTable.GetString11();
            }
            // The subtype is the extension without its dot, renamed through ExtensionAliases when
            // a key matches, while the category lookup below still uses the dotted extension.
            string text = extension.Substring(1);
            if (ExtensionAliases.ContainsKey(text))
            {
                text = ExtensionAliases[text];
            }
            string result;
            // Returns the first category, in dictionary enumeration order, whose array holds the
            // dotted extension, joined to the subtype by the separator; e.g. for site.css, if the
            // raj() array holds .css, the result is raj() + separator + css. No extension or no
            // match gives GetString11().
            foreach (string text2 in MimeTypesByCategory.Keys)
            {
                if (MimeTypesByCategory[text2].Contains(extension))
                {
                    result = text2 + StringTable.GetString17() + text;
                    return result;
                }
            }
            result = StringTable.GetString11();
            return result;
        }
    }
}
