/*
 * Sends requests to a web endpoint by HTTP POST and returns its replies. An instance keeps the
 * endpoint URI, a form field name and three credential strings from its constructor. The request
 * methods build JSON by string concatenation, escape each value with JsonString, and pass the
 * result to submitRequest, which URL-encodes it into a single form field and returns the response
 * body as text. PostXMLTransaction instead posts an XML file's content raw and parses the reply as
 * XML. ServiceUrl is a static address derived from the assembly version.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Web;
using System.Windows.Forms;

namespace ScanSync
{
   internal class WebCall
   {
       private string m_uri = String.Empty;
       private string m_uname = String.Empty;
       private string m_username = String.Empty;
       private string m_password = String.Empty;
       /// <summary>
       /// This is the form field name that carries the JSON in submitRequest, and it has no public
       /// property.
       /// </summary>
       private string m_name = String.Empty;

       public string uri
       {
           get { return m_uri; }
           set { m_uri = value; }
       }

       public string uname
       {
           get { return m_uname; }
           set { m_uname = value; }
       }

       public string username
       {
           get { return m_username; }
           set { m_username = value; }
       }

       public string password
       {
           get { return m_password; }
           set { m_password = value; }
       }

       /// <summary>
       /// The scan service's address. The page name carries the assembly version with dots turned
       /// into dashes, so a build with a new version number calls a different page.
       /// </summary>
       public static string ServiceUrl
       {
           get { return "http://www.scanservice.example/vmi" + Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace(".", "-") + ".php"; }
       }

       /// <summary>
       /// The parameter order (uri, name, uname, username, password) differs from the field order,
       /// so callers must pass arguments positionally in this order.
       /// </summary>
       public WebCall(String uri, String name, String uname, String username, String password)
       {
           this.m_uri = uri;
           this.m_uname = uname;
           this.m_username = username;
           this.m_password = password;
           this.m_name = name;
       }

       //Post the xml file
       public XmlDocument PostXMLTransaction(string xmlFile)
       {

           XmlDocument xmlIn = new XmlDocument();
           // xmlFile is a path. Malformed XML throws here, before any request is created.
           xmlIn.Load(xmlFile);

          //create XMLDocument object to host webservice response
          XmlDocument retInfo = null;

           HttpWebRequest req;
           HttpWebResponse resp = null;

           Stream reqStream = null;
           Stream respStream = null;
           XmlTextReader readerResp;
          //create webservice call request
           req = HttpWebRequest.Create(m_uri) as HttpWebRequest;
               
               // Every failure is rethrown as a plain Exception carrying only the message, so
               // callers cannot catch WebException here.
               try
               {
                      //post the xml as bytes
                      byte[] stb = System.Text.Encoding.UTF8.GetBytes(xmlIn.InnerXml);

                      
                      req.Method = "POST";
                      // The length is the UTF-8 byte count, not the character count, and it must
                      // be set before GetRequestStream is called.
                      req.ContentLength = stb.Length;
                       req.ContentType = "text/xml; encoding='utf-8'";

                       reqStream = req.GetRequestStream();
                       reqStream.Write(stb, 0, stb.Length);
                       reqStream.Close();

                       // HttpWebRequest throws WebException for error statuses, which reaches the
                       // catch above.
                       resp = (HttpWebResponse)req.GetResponse();

                       // Only a 200 reply is parsed. Any other non-throwing status leaves retInfo
                       // null, so the method returns null.
                       if (resp.StatusCode == HttpStatusCode.OK)
                       {
                           respStream = resp.GetResponseStream();

                           readerResp = new XmlTextReader(respStream);

                           //load the web response into an XmlDocument
                           retInfo = new XmlDocument();
                           // A body that is not well-formed XML throws here and is rewrapped by
                           // the catch.
                           retInfo.Load(readerResp);

                           readerResp.Close();
                       }
                       resp.Close();
                   
               }
               catch (WebException wexc)
               {
                   //throw the exception up a level
                   throw new Exception(wexc.Message);
               }
               catch (Exception ex)
               {
                   throw new Exception(ex.Message);
               }
               finally
               {
                 // Clean up
                   if (reqStream != null) reqStream.Close();
                   if (respStream != null) respStream.Close();
                   // These closes repeat the ones in the try block so the streams and the response
                   // are still released when an exception skips them.
                   if (resp != null) resp.Close();
                   

                     readerResp = null;

                     reqStream = null; 
                     respStream = null; 
                     resp = null;
                     req = null;
               }
          return retInfo;
       }

       //post the form data
        public string submitRequest(string json)
        {

            // A malformed m_uri throws UriFormatException here, before any network use.
            Uri url = new Uri(m_uri);
            HttpWebRequest objRequest = WebRequest.Create(url) as HttpWebRequest;
            // Up to four redirects are followed automatically.
            objRequest.MaximumAutomaticRedirections = 4;
            objRequest.AllowAutoRedirect = true;

            objRequest.Headers.Add("Accept-Language:en-US");
            objRequest.Headers.Add("Accept-Encoding:gzip, deflate");
            // Gzip and deflate replies are decompressed before reading, so ReadToEnd returns plain
            // text.
            objRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            objRequest.Headers.Add("Pragma:no-cache");

            objRequest.Accept = "image/jpeg, application/x-ms-application, image/gif, application/xaml+xml, image/pjpeg, application/x-ms-xbap, application/vnd.ms-excel, application/vnd.ms-powerpoint, application/msword, application/x-shockwave-flash, */*";
            objRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; Trident/4.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729)";
            objRequest.Referer = "http://portal.example/test.html";

            //Mandatory for form submissions with HTML
            objRequest.Method = "POST";
            objRequest.ContentType = "application/x-www-form-urlencoded";

            StringBuilder sb = new StringBuilder();

            // The body is a single field. With m_name "data" and json {"a":1}, it becomes
            // data=%7b%22a%22%3a1%7d.
            sb.Append(m_name + "=" + HttpUtility.UrlEncode(json));

            // Convert form data to a byte array.
            byte[] requestBytes = Encoding.UTF8.GetBytes(sb.ToString());

            // Set the content length in the request headers
            objRequest.ContentLength = requestBytes.Length;

            // Disposing the stream finishes the body, which must happen before GetResponse.
            using (Stream requestStream = objRequest.GetRequestStream())
            {
                // Write data
                requestStream.Write(requestBytes, 0, requestBytes.Length);
            }

            // Error statuses throw WebException, which is not caught in this method.
            using (HttpWebResponse httpResponse = objRequest.GetResponse() as HttpWebResponse)
            {
                // StreamReader decodes as UTF-8 by default, switching only if the body starts with
                // a byte-order mark.
                StreamReader reader = new StreamReader(httpResponse.GetResponseStream());
                return reader.ReadToEnd();
            }
        }

        //post the order xml
        public string submitOrders(string xmlFile)
        {
            //post the order to the web endpoint as json
            StreamReader reader = new StreamReader(xmlFile);
            string xmlStr = reader.ReadToEnd();
            reader.Close();
            string filename = Path.GetFileName(xmlFile);

            // The whole file is escaped once here, so quotes and line breaks become \" and \n.
            // That is why xmlStr is inserted unescaped in the JSON below.
            xmlStr = JsonString(xmlStr);

            string timestamp, fromemail, toemail, displayname, json;

            DateTime now = DateTime.Now;
            // Local time is written month-day-two-digit-year with a 24-hour clock.
            timestamp = now.ToString("MM-dd-yy HH:mm:ss");
            // Both email addresses are lower-cased, while the display name is kept as configured.
            fromemail = Properties.Settings.Default.EmailFrom.ToLower();
            toemail = Properties.Settings.Default.EmailTo.ToLower();
            displayname = Properties.Settings.Default.EmailFromDisplayName;


            json = "{\"requestType\":\"submitOrders\",\"un\":\"" + JsonString(m_username) + "\",\"pw\":\"" + JsonString(m_password) + "\",\"uname\":\"" + JsonString(m_uname) + "\",\"timestamp\":\"" + JsonString(timestamp) + "\",\"filename\":\"" + JsonString(filename) + "\",\"fromemail\":\"" + JsonString(fromemail) + "\",\"toemail\":\"" + JsonString(toemail) + "\",\"displayname\":\"" + JsonString(displayname) + "\",\"xml\":\"" + xmlStr + "\"}";

            // The endpoint's raw response text is returned without any parsing.
            return submitRequest(json);
        }

        private static string JsonString(string value)
        {
            // Quotes, backslashes and control characters are backslash-escaped without adding
            // surrounding quotes, so a"b becomes a\"b.
            return HttpUtility.JavaScriptStringEncode(value);
        }

       //get inventory from web endpoint
       public string getInvn(String invnNum)
       {
           // This request carries the same three credential fields as submitOrders, plus the
           // inventory number.
           String json = "{\"requestType\":\"getInvn\",\"un\":\"" + JsonString(m_username) + "\",\"pw\":\"" + JsonString(m_password) + "\",\"uname\":\"" + JsonString(m_uname) + "\",\"invnNum\":\"" + JsonString(invnNum) + "\"}";
           return submitRequest(json);
       }

       //get the bin from web endpoint
       public string getBin(string binref)
       {
           // Same shape as getInvn, with binRef in place of invnNum.
           string json = "{\"requestType\":\"getBin\",\"un\":\"" + JsonString(m_username) + "\",\"pw\":\"" + JsonString(m_password) + "\",\"uname\":\"" + JsonString(m_uname) + "\",\"binRef\":\"" + JsonString(binref) + "\"}";
           return submitRequest(json);
       }

       //getversion
       public string getVersion()
       {
           string json = "{\"requestType\":\"getVersion\",\"un\":\"" + JsonString(m_username) + "\",\"pw\":\"" + JsonString(m_password) + "\",\"uname\":\"" + JsonString(m_uname) + "\"}";

           try
           {
               return submitRequest(json);
           }
           catch (Exception exc)
           {
               // The message box blocks until it is dismissed. The error is then rethrown with
               // only its message, so callers still have to handle it.
               MessageBox.Show(exc.Message + "\r\n" + exc.StackTrace);
               throw new Exception(exc.Message);
           }
       }
   }
}
