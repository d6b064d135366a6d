/*
 * Downloads a license-info XML document over HTTP and deserializes it into a LicenseInfosType. It
 * returns null if the request, the read or the parse fails at any point.
 */
using System.Net;
using TALNOVIO.Launcher.Data;
using TALNOVIO.Logging;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Xml.Serialization.GeneratedAssembly;
using System.IO;
namespace TALNOVIO.Launcher.Services
{
    public static class LicenseInfoFetcher
    {
        public static LicenseInfosType FetchData()
        {
            LicenseInfosType LicenseInfo = null;
            // WebRequest.Create can return types other than HttpWebRequest, so the Accept header
            // is set only when the cast succeeds.
            WebRequest Request = WebRequest.Create("http://launcher.example/us/help/license_info.xml");
            HttpWebRequest request1 = Request as HttpWebRequest;
            if (request1 != null)
            { request1.Accept = "*/*"; }
            // The timeout is in milliseconds: if no response arrives within 5 seconds, GetResponse
            // throws and the catch turns that into null.
            Request.Timeout = 5000;
            WebResponse Response = null;
            try
            {
                Response = Request.GetResponse();
                Stream ResponseStream = Response.GetResponseStream();
                XmlSerializerContract Serializer = new XmlSerializerContract();

                XmlSerializer serializer = Serializer.GetSerializer(typeof(LicenseInfosType));
                XmlReaderSettings ReaderSettings = new XmlReaderSettings();
                // DTDs are skipped and no XmlResolver is set, so parsing loads no external DTD or
                // entity files named in the response.
                ReaderSettings.DtdProcessing = DtdProcessing.Ignore;
                ReaderSettings.XmlResolver = null;
                using (XmlReader Reader = XmlReader.Create(ResponseStream, ReaderSettings))
                {
                    LicenseInfo = (LicenseInfosType)serializer.Deserialize(Reader);
                }
            }
            catch
            { LicenseInfo = null; }
            // Null stands for every kind of failure, so callers must check for it before using the
            // result.
            return LicenseInfo;
        }
    }

}
