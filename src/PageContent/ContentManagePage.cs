/*
 * Renders the content-management page. Each entry of the content directory becomes a block of text
 * in object-literal style, the blocks are joined, and the result is inserted into a resource
 * template in place of AppStrings.JSMES.
 */
using a;
using System;
using System.Net.Http;
using Newtonsoft.Json;
using TestCentre;
using c;
using d;
using TestCentre.Properties;

using j;
using Responders;
using PageContent;

namespace PageContent
{
    class ContentManagePage : PageHandler
    {
        public ContentManagePage(HttpRequestMessage req) : base(req)
        {
        }
        public override string GetContent()
        {
            ContentDirectory dir = ServiceLocator.GetContentDirectory();
            string key = AppStrings.EMPTYSTRING;
            // Blocks are concatenated in the dictionary's enumeration order, with no separator
            // added between them here.
            foreach (string kvp in dir.GetContents().Keys)
            {
                ContentInfo keydir = dir.GetContents()[kvp];

                key = key + BuildEntry(kvp, keydir);
            }
            return Resources.web_content_manage.Replace(AppStrings.JSMES, key);
        }

        /// <summary>
        /// Writes the key in single quotes, then one tab-indented line for each of menu_title,
        /// filename_ext, has_content, is_boot and is_mem, then a closing brace. Only the text
        /// fields are quoted.
        /// </summary>
        string BuildEntry(string kvp, ContentInfo keydir) {
            string iget_content = AppStrings.EMPTYSTRING;
            iget_content = iget_content + "'" + kvp + "'";
            iget_content = iget_content + " : " + "{" + AppStrings.MYLINE1;
            iget_content = iget_content + "\t" + "menu_title : " + "'" + keydir.content_name + "'" + ", "+ AppStrings.MYLINE1;
            iget_content = iget_content + "\t" + "filename_ext : " + "'" + keydir.content_ext + "'" + ", "+ AppStrings.MYLINE1;
            iget_content = iget_content + "\t" + String.Format("has_content : {0}" + ", "+ AppStrings.MYLINE1, keydir.has_content);
            iget_content = iget_content + "\t" + String.Format("is_boot : {0}" + ", "+ AppStrings.MYLINE1, keydir.is_boot);
            // The last field has no trailing comma, so the closing brace follows it directly.
            iget_content = iget_content + "\t" + String.Format("is_mem : {0}" + AppStrings.MYLINE1, keydir.is_mem);
            // CURSORSTR is prepended only after the block is complete, so it comes before the
            // quoted key.
            iget_content = AppStrings.CURSORSTR + iget_content + "}";
            return iget_content;
        }
    }
}
