/*
 * Network helpers built on WebClient and the system network interfaces. The posting and upload
 * methods start asynchronous requests and return true as soon as the request is started; results
 * reach the caller through the optional delegate, with userToken passed back as UserState.
 * Default_UploadFileCompleted has the UploadStringCompletedPredicate signature, so it can be
 * passed to PostDataToDatabase: it re-enables a Control given as the token and shows the server's
 * JSON Status and Message. Post is the synchronous variant. The IP helpers list local addresses in
 * different ways, and AddServerIp adds a ".1" address on each address's network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Forms;
using System.Web.Script.Serialization;
using System.Collections.Specialized;
using System.IO;
using System.Web;
using System.Text.RegularExpressions;
using System.Net.Sockets;

public class Connection
{
    public static bool CheckForInternetConnection()
    {
        try
        {
            // Any exception, such as a DNS failure or timeout, counts as no connection; success
            // only requires that the response stream opens.
            using (var client = new WebClient())
                using (client.OpenRead("http://clients3.google.com/generate_204"))
                    return true;
        }
        catch
        {
            return false;

        }
    }

    /// <summary>
    /// The dictionary is serialized to JSON but still sent with a form-urlencoded content type by
    /// the string overload.
    /// </summary>
    public static bool PostDataToDatabase(Dictionary<object, object> dictData, string url, object userToken = null, 
        UploadStringCompletedPredicate pred = null)
    {
        JavaScriptSerializer js = new JavaScriptSerializer();
        string strData = js.Serialize(dictData);
        return PostDataToDatabase(strData, url, userToken, pred);
    }

    public static bool PostDataToDatabase(string strData, string url, object userToken = null, 
        UploadStringCompletedPredicate pred = null)
    {
        WebClient client = new WebClient();
        try
        {
            // The handler is attached before the upload starts so the completion event cannot be
            // raised before anything is listening.
            if (pred != null)
                client.UploadStringCompleted += new UploadStringCompletedEventHandler(pred);
            client.Headers["Content-type"] = "application/x-www-form-urlencoded";
            client.Encoding = Encoding.UTF8;
            Uri uri = new Uri(url);
            client.UploadStringAsync(uri, "POST", strData, userToken);
            // True means the request was started, not that it succeeded; errors during the
            // transfer only reach the handler.
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public delegate void UploadStringCompletedPredicate(object sender, UploadStringCompletedEventArgs e);
    public delegate void UploadFileCompletedPredicate(object sender, UploadFileCompletedEventArgs e);

    public static bool UploadFileToScript(NameValueCollection query,
        string url, string file, object userToken = null,
        UploadFileCompletedPredicate pred = null)
    {
        try
        {
            WebClient client = new WebClient();

            client.Headers["Content-type"] = "application/x-www-form-urlencoded";
            client.Encoding = Encoding.UTF8;
            client.QueryString = query;
            Uri uri = new Uri(url);
            // Returns before the transfer ends; the query collection is sent as URL parameters
            // alongside the posted file.
            client.UploadFileAsync(uri, "POST", file, userToken);
            if (pred != null)
                client.UploadFileCompleted += new UploadFileCompletedEventHandler(pred);
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public static bool UploadFileToScript(List<NameValueCollection> queries,
        string url, List<string> files, object userToken = null,
        UploadFileCompletedPredicate pred = null)
    {
        // queries must have at least as many entries as files. Because of the short-circuit, once
        // one upload fails to start, the remaining files are not attempted.
        int num = files.Count;
        bool success = true;
        for (int i = 0; i < num; i++)
        {
            string file = files[i];
            var query = queries[i];
            success = success && UploadFileToScript(query, url, file, userToken, pred);
        }
        return success;
    }

    public static void Default_UploadFileCompleted(object sender, UploadStringCompletedEventArgs e)
    {
        // Re-enables the control that was passed as userToken when the request was started.
        if (e.UserState != null)
            ((Control)e.UserState).Enabled = true;

        // Any transport error shows one generic message and skips parsing the response.
        if (e.Error != null)
        {
            MessageBox.Show("No internet connection or server is down.",
                "Data submission failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        /// UploadStringCompleted
        /// {
        ///     "Status":"Success",
        ///     "Message":"blablabla"
        /// }
        try
        {
            string result = e.Result;
            JavaScriptSerializer js = new JavaScriptSerializer();
            // Expects a flat JSON object whose Status and Message values are strings; a missing
            // key or invalid JSON falls to the catch below, which shows a message from
            // Support.StringTable instead.
            var dict = js.Deserialize<Dictionary<string, string>>(result);
            string status = dict["Status"];
            string msg = dict["Message"];

            if (status.Equals("Success"))
            {
                MessageBox.Show(msg, "Submission Successful!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show(msg, "Submission Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
        catch (Exception)
        {
            MessageBox.Show(Support.StringTable.GetString54(), "Submission Successful!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
    }

    public static Stream WebStream(string url)
    {
        // The caller owns the returned stream and must dispose it; failures throw rather than
        // return null.
        return WebRequest.Create(url).GetResponse().GetResponseStream();
    }

    public static string Post(string strData, string url)
    {
        WebClient client = new WebClient();
        try
        {
            client.Headers["Content-type"] = "application/x-www-form-urlencoded";
            client.Encoding = Encoding.UTF8;
            Uri uri = new Uri(url);
            // Blocks until the server responds and returns the response body; any failure gives
            // null.
            return client.UploadString(uri, strData);
        }
        catch (Exception)
        {
            return null;
        }
    }

    public static List<string> GetIpAddresses()
    {
        List<string> ips = new List<string>();
        // Only Wi-Fi and Ethernet adapters are included, whatever their operational state, and
        // only IPv4 addresses are kept.
        foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Wireless80211
                || networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                foreach (UnicastIPAddressInformation ip in networkInterface.GetIPProperties().UnicastAddresses)
                    if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
                        ips.Add(ip.Address.ToString());
        return ips;
    }

    public static List<string> GetIpAddressesFromDns()
    {
        List<string> ips = new List<string>();
        try
        {
            // Any lookup failure is swallowed and leaves the list empty; all address families
            // returned for the host are included.
            IPHostEntry ipEntry = Dns.GetHostByName(Dns.GetHostName());
            IPAddress[] addr = ipEntry.AddressList;
            foreach (var ip in addr)
                ips.Add(ip.ToString());
        }
        catch (Exception)
        {
        }
        return ips;
    }

    public static List<string> AddServerIp(List<string> ips)
    {
        List<string> result = new List<string>();
        foreach (var ip in ips)
        {
            result.Add(ip);
            var segs = ip.Split('.');
            if (segs[segs.Length - 1] != "1")
            {
                segs[segs.Length - 1] = "1";
                var iip = string.Join(".", segs);
                if (!result.Contains(iip))
                    result.Add(iip);
            }
        }
        return result;
    }

    public static List<string> GetIpAddresses2()
    {
        List<string> ips = new List<string>();
        foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            foreach (UnicastIPAddressInformation ip in networkInterface.GetIPProperties().UnicastAddresses)
                if (!Regex.IsMatch(ip.Address.ToString(), @"\d+\:"))
                    ips.Add(ip.Address.ToString());
        return ips;
    }

    public static string MakeParam(params string[] items)
    {
        int size = items.Length;
        // Items are key/value pairs, so an odd count gives an empty string.
        if (size % 2 == 1) return "";
        NameValueCollection query = HttpUtility.ParseQueryString(string.Empty);
        for (int i = 0; i < size; i += 2)
            query[items[i]] = items[i + 1];
        // The collection from ParseQueryString URL-encodes on ToString, so ("a", "1", "b", "x y")
        // gives "a=1&b=x+y"; a repeated key keeps only its last value.
        return query.ToString();
    }
}
