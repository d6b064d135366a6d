using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Net;
using TALNOVIO.Launcher.Data;

namespace TALNOVIO.Launcher.Services
{
    /// <summary>
    /// DataByIpFetcher class
    /// Fetches DataByIp data from a web server
    /// </summary>
    public static class DataByIpFetcher
    {
        /// <summary>
        /// Retrieves the DataByIp XML file contents and deserializes into a DataByIpType object.
        /// </summary>
        /// <returns>A populated DataByIpType object based on the fetched configuration file</returns>
        public static DataByIpType FetchData()
        {
            DataByIpType result = null;
            string uniqueFilename = "http://launcher.example/launcher_lang.php";
            WebRequest webReq = WebRequest.Create(uniqueFilename);

            // Because IIS 6.0 will have a problem with not having an 'Accept' header, set it here
            HttpWebRequest httpWebReq = webReq as HttpWebRequest;
            if (null != httpWebReq)
            {
                httpWebReq.Accept = "*/*";
            }

            // Set timeout in msec to 5 seconds
            webReq.Timeout = 5000;

            WebResponse webResponse = null;
            try
            {
                webResponse = webReq.GetResponse();
                Stream stream = webResponse.GetResponseStream();

                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // DTDs are rejected and no resolver is set, so the document cannot pull in
                // external entities.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                readerSettings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(stream, readerSettings))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(DataByIpType));
                    result = (DataByIpType)ser.Deserialize(reader);
                }
            }
            catch 
            {
                result = null;     
            }
            finally
            {
                if (null != webResponse)
                {
                    webResponse.Close();
                }
            }
            
            return result;
        }
    }

}
