/*
 * Builds a form-encoded POST to one server script, sends it and keeps the XML reply for later
 * queries. A RemoteCall pairs a field-name array with a value array of the same length. Callers
 * fill the values by index, call Execute with the base URL and proxy settings, and only then read
 * ERROR, ERRORTEXT, SUCCESS or arbitrary XPath nodes from the stored document. Before Execute the
 * document is null, so the string getters return null and GetErrorInt returns 1. Static factories
 * create preset calls for each script, and the export call also downloads the generated CSV file
 * to a local path.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;

using Microsoft.Win32;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Web;

namespace Sylenix.Registration
{
    /// <summary>
    /// One instance serves one request: values and document belong to the instance, and running
    /// Execute again replaces the stored reply.
    /// </summary>
    class RemoteCall
    {
        /// <summary>
        /// This script path is appended to the base URL passed to Execute, and it also decides
        /// whether a CSV download follows.
        /// </summary>
        string function;
        string[] param;
        /// <summary>
        /// These values match param by index; unset entries stay null and are sent as empty values.
        /// </summary>
        string[] values;
        /// <summary>
        /// This holds the parsed reply; it stays null until Execute reaches the XML load.
        /// </summary>
        XmlDocument document;

        public RemoteCall(string function, string[] param)
        {
            this.function = function;
            this.param = param;
            // values is sized from param, so every SetValue index must be below param.Length, or
            // an IndexOutOfRangeException follows. A null param throws here.
            values = new string[param.Length];
        }

        public string GetFunction()
        {
            return function;
        }

        public string[] GetParams()
        {
            return param;
        }

        public void SetValue(int i, string value)
        {
            values[i] = value;
        }

        public string GetValue(int i)
        {
            return values[i];
        }

        /// <summary>
        /// Sends the call synchronously and stores the reply. A network failure raises WebException
        /// and an unparsable reply raises XmlException; both propagate to the caller.
        /// </summary>
        public void Execute(string _base, [MarshalAs(UnmanagedType.U1)]bool proxyUsed, string proxyUrl, string proxyUser, string proxyPass)
        {
            string postdata = "";
            if (param.Length > 0)
            {
                // The first pair has no leading & and every later pair is prefixed with one. For
                // example, fields pid and donglenr with values A B and 7 give pid=A+B&donglenr=7.
                postdata += HttpUtility.UrlEncode(param[0]);
                postdata += "=";
                postdata += HttpUtility.UrlEncode(values[0]);
            }
            for (int i = 1; i < param.Length; i++)
            {
                postdata += "&";
                postdata += HttpUtility.UrlEncode(param[i]);
                postdata += "=";
                postdata += HttpUtility.UrlEncode(values[i]);
            }

            // UrlEncode output is plain ASCII with percent escapes, so the ASCII encoding loses
            // nothing; non-ASCII characters were already escaped as UTF-8 bytes.
            byte[] _postdata = Encoding.ASCII.GetBytes(postdata);

            HttpWebRequest request = WebRequest.Create(_base + function) as HttpWebRequest;

            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength must equal the number of bytes written below; an empty parameter list
            // gives 0.
            request.ContentLength = _postdata.Length;

            // A proxy is set only when it is enabled and a URL is given, and credentials are added
            // only with a user name. Otherwise the request keeps its default proxy settings.
            if (proxyUsed && proxyUrl != null)
            {
                WebProxy proxy = new WebProxy();
                proxy.Address = new Uri(proxyUrl);
                if (proxyUser != null)
                {
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPass);
                }
                request.Proxy = proxy;
            }

            Stream dataStream = request.GetRequestStream();
            dataStream.Write(_postdata, 0, _postdata.Length);
            // The request stream is closed before GetResponse, which finishes the body upload.
            dataStream.Close();

            HttpWebResponse _response = request.GetResponse() as HttpWebResponse;
            Stream Answer = _response.GetResponseStream();
            XmlDocument response = new XmlDocument();
            // document is assigned before Load, so if Load throws, the instance keeps an empty
            // document and the getters return null.
            document = response;
            // The finally block closes the response whether or not parsing succeeds.
            try { response.Load(Answer); } finally { _response.Close(); }

            //Registration Download
            if (function == "http/httpexportregistrationdata.php")
            {
                // Only the export script triggers the CSV download. It runs after the XML reply is
                // read, whatever the ERROR code says, and uses the same proxy settings and this
                // call's values.
                RegistrationDownloadToPath(_base, proxyUsed, proxyUrl, proxyUser, proxyPass, this);
            }
        }

        public XmlDocument GetDocument()
        {
            return document;
        }

        public string GetError()
        {
            // Returns the raw ERROR text, or null when there is no document or no ERROR node.
            return document?.SelectSingleNode("//ERROR")?.InnerText;
        }

        public int GetErrorInt()
        {
            string errorText = document?.SelectSingleNode("//ERROR")?.InnerText;
            if (!string.IsNullOrEmpty(errorText))
            {
                if (int.TryParse(errorText, out int errorValue))
                {
                    return errorValue;
                }
            }
            // This is the fallback for a missing, empty or non-integer ERROR. For example,
            // <ERROR>abc</ERROR> gives 1, while <ERROR>0</ERROR> gives 0.
            return 1;
        }

        public string GetErrorText()
        {
            return document?.SelectSingleNode("//ERRORTEXT")?.InnerText;
        }

        public string GetSuccess()
        {
            return document?.SelectSingleNode("//SUCCESS")?.InnerText;
        }

        public string GetData(string path)
        {
            // path is an XPath expression, and SelectSingleNode returns the first match in
            // document order.
            XmlNode xmlNode = document?.SelectSingleNode(path);
            if (xmlNode != null)
            {
                // The text is HTML-decoded twice, so an entity encoded twice, such as "&amp;amp;",
                // comes back as "&". Returns null when the path matches no node.
                string node = HttpUtility.HtmlDecode(xmlNode.InnerText);
                return HttpUtility.HtmlDecode(node);
            }
            return null;
        }

        public string GetXMLData(string path)
        {
            XmlNode xmlNode = document?.SelectSingleNode(path);
            if (xmlNode != null)
            {
                string node = "";
                // InnerXml keeps child elements as markup; for a text-only node it is the escaped
                // text, which the two decodes then unescape. InnerText is used only when InnerXml
                // is empty.
                if (String.IsNullOrEmpty(xmlNode.InnerXml)) { node = xmlNode.InnerText; }
                else { node = xmlNode.InnerXml; }

                // The text is decoded twice, as in GetData, so text escaped twice comes back
                // unescaped.
                return HttpUtility.HtmlDecode(HttpUtility.HtmlDecode(node));
            }
            return null;
        }

        // Calls
        public static RemoteCall RegistrationForProductIdAvailable()
        {
            string[] param = new string[1];
            param[0] = "pid";
            return new RemoteCall("http/httpregistrationforproductidavailable.php", param);
        }

        public static RemoteCall ReadRegistrationForProductId()
        {
            string[] param = new string[1];
            param[0] = "pid";
            return new RemoteCall("http/httpreadregistrationforproductid.php", param);
        }

        public static RemoteCall EnterRegistrationForProductId()
        {
            // This field order sets the SetValue indexes a caller must use. Here pid sits at 0,
            // and the list includes nextreg, which the dongle variant lacks.
            string[] param = new string[20];
            param[0] = "pid";
            param[1] = "company";
            param[2] = "salutation";
            param[3] = "title";
            param[4] = "firstname";
            param[5] = "lastname";
            param[6] = "position";
            param[7] = "country";
            param[8] = "provinz";
            param[9] = "zipcode";
            param[10] = "city";
            param[11] = "address_1";
            param[12] = "address_2";
            param[13] = "address_3";
            param[14] = "phone";
            param[15] = "email";
            param[16] = "news";
            param[17] = "nextreg";
            param[18] = "langid";
            param[19] = "addinfo";
            return new RemoteCall("http/httpenterregistrationforproductid.php", param);

        }

        public static RemoteCall SetDongleInfoForProductId()
        {
            string[] param = new string[3];
            param[0] = "pid";
            param[1] = "donglenr";
            param[2] = "setregdata";
            return new RemoteCall("http/httpsetdongleinfoforproductid.php", param);
        }

        public static RemoteCall SetNextRegistrationDateForProductId()
        {
            string[] param = new string[2];
            param[0] = "pid";
            param[1] = "nextreg";
            return new RemoteCall("http/httpsetnextregistrationdateforproductid.php", param);
        }

        public static RemoteCall RemoveProductId()
        {
            string[] param = new string[1];
            param[0] = "pid";
            return new RemoteCall("http/httpremoveproductid.php", param);

        }
        public static RemoteCall RegistrationForDongleAvailable()
        {
            string[] param = new string[2];
            param[0] = "donglenr";
            param[1] = "excludepid";
            return new RemoteCall("http/httpregistrationfordongleavailable.php", param);
        }

        public static RemoteCall ReadRegistrationForDongle()
        {
            string[] param = new string[2];
            param[0] = "donglenr";
            param[1] = "excludepid";
            return new RemoteCall("http/httpreadregistrationfordongle.php", param);
        }

        public static RemoteCall EnterRegistrationForDongle()
        {
            // There are twenty-one fields, with langid at both 2 and 19.
            // RegAPICall.EnterRegistrationForDongle fills them in exactly this order.
            string[] param = new string[21];
            param[0] = "donglenr";
            param[1] = "verified";
            param[2] = "langid";
            param[3] = "company";
            param[4] = "salutation";
            param[5] = "title";
            param[6] = "firstname";
            param[7] = "lastname";
            param[8] = "position";
            param[9] = "country";
            param[10] = "provinz";
            param[11] = "zipcode";
            param[12] = "city";
            param[13] = "address_1";
            param[14] = "address_2";
            param[15] = "address_3";
            param[16] = "phone";
            param[17] = "email";
            param[18] = "news";
            param[19] = "langid";
            param[20] = "addinfo";
            return new RemoteCall("http/httpenterregistrationfordongle.php", param);
        }

        public static RemoteCall EnterVerificationCodeForDongle()
        {
            string[] param = new string[2];
            param[0] = "donglenr";
            param[1] = "verifycode";
            return new RemoteCall("http/httpenterverificationcodefordongle.php", param);
        }

        public static RemoteCall SetNextRegistrationDateForDongle()
        {
            string[] param = new string[2];
            param[0] = "donglenr";
            param[1] = "nextreg";
            return new RemoteCall("http/httpsetnextregistrationdatefordongle.php", param);
        }

        public static RemoteCall RemoveDongleInfoForProductId()
        {
            string[] param = new string[1];
            param[0] = "pid";
            return new RemoteCall("http/httpremovedongleinfoforproductid.php", param);
        }

        public static RemoteCall ExportRegistrationData()
        {
            string[] param = new string[2];
            param[0] = "csvfilename";
            param[1] = "csvfilepath";
            return new RemoteCall("http/httpexportregistrationdata.php", param);
        }

        public static void RegistrationDownload(string _base, [MarshalAs(UnmanagedType.U1)]bool proxyUsed, string proxyUrl, string proxyUser, string proxyPass, RemoteCall rc)
        {
            // values[0] is the CSV file name, which becomes part of the download URL under
            // csvoutput/.
            string filename = rc.values[0];
            HttpWebRequest request = WebRequest.Create(_base + "csvoutput/" + filename) as HttpWebRequest;

            if (proxyUsed && proxyUrl != null)
            {
                WebProxy proxy = new WebProxy();
                proxy.Address = new Uri(proxyUrl);
                if (proxyUser != null)
                {
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPass);
                }
                request.Proxy = proxy;
            }

            try
            {
                // FileMode.Create empties a temp.csv left over from an earlier download.
                FileStream temp = new FileStream(Directory.GetCurrentDirectory() + "\\temp.csv", FileMode.Create);
                HttpWebResponse _response = request.GetResponse() as HttpWebResponse;
                Stream DataStream = _response.GetResponseStream();
                DataStream.CopyTo(temp);
                temp.Close();
                DataStream.Close();
                // File.Move throws IOException when a file of that name already exists in the
                // current directory. Like other IO errors, it is shown in a message box and not
                // rethrown, and temp.csv then stays behind.
                File.Move(Directory.GetCurrentDirectory() + "\\temp.csv", Directory.GetCurrentDirectory() + "\\" + filename);

            }
            catch (IOException ioe)
            {
                MessageBox.Show(ioe.Message, "User registration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Downloads csvoutput/ plus values[0] into temp.csv in the current directory, then moves
        /// it to the full path in values[1]. Both files are deleted first, so File.Move does not
        /// meet an existing target.
        /// </summary>
        public static void RegistrationDownloadToPath(string _base, [MarshalAs(UnmanagedType.U1)]bool proxyUsed, string proxyUrl, string proxyUser, string proxyPass, RemoteCall rc)
        {
            string filename = rc.values[0];
            string filepath = rc.values[1];
            HttpWebRequest request = WebRequest.Create(_base + "csvoutput/" + filename) as HttpWebRequest;

            if (proxyUsed && proxyUrl != null)
            {
                WebProxy proxy = new WebProxy();
                proxy.Address = new Uri(proxyUrl);
                if (proxyUser != null)
                {
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPass);
                }
                request.Proxy = proxy;
            }

            try
            {
                string tempFileName = Directory.GetCurrentDirectory() + "\\temp.csv";
                if (File.Exists(tempFileName))
                    File.Delete(tempFileName);
                if (File.Exists(filepath))
                    File.Delete(filepath);
                // OpenOrCreate always creates a fresh file here, since any old temp.csv was
                // deleted just above.
                FileStream temp = new FileStream(tempFileName, FileMode.OpenOrCreate);
                HttpWebResponse _response = request.GetResponse() as HttpWebResponse;
                Stream DataStream = _response.GetResponseStream();
                DataStream.CopyTo(temp);
                temp.Close();
                DataStream.Close();
                File.Move(tempFileName, filepath);

            }
            catch (IOException ioe)
            {
                // IO errors are shown to the user and swallowed, so the export still counts as
                // successful to the caller. A WebException from GetResponse is not caught and
                // reaches RegAPICall.Execute.
                MessageBox.Show(ioe.Message, "User registration", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public static RemoteCall TruncateRegistration()
        {
            // With zero fields, Execute posts an empty body.
            string[] param = new string[0];
            return new RemoteCall("http/httptruncateregistration.php", param);
        }

        public static RemoteCall SetRegistrationInterval()
        {
            string[] param = new string[1];
            param[0] = "reginterval";
            return new RemoteCall("http/httpsetregistrationinterval.php", param);
        }

        public static RemoteCall ReadRegistrationInterval()
        {
            string[] param = new string[0];
            return new RemoteCall("http/httpextractregistrationinterval.php", param);
        }

        public static RemoteCall SetIpAddress()
        {
            string[] param = new string[1];
            param[0] = "ipaddress";
            return new RemoteCall("http/httpsetipaddress.php", param);
        }

        public static RemoteCall ReadIpAddress()
        {
            string[] param = new string[0];
            return new RemoteCall("http/httpextractipaddress.php", param);
        }
    }
}
