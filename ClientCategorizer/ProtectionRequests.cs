/*
 * Sends licence data to a server as JSON over HTTP POST and reads back a JSON object holding one
 * status string. addKeyRequest posts a key record to /add_key and turns the status into a bool,
 * showing a message box for the "409" and "404" cases. checkKeyRequest posts this machine's serial
 * number to /check_key and returns the parsed Status, or null after a message box when the status
 * is "empty". Both build their URLs from the address in the app settings, or from a built-in
 * default when that setting is absent.
 */
using System.Text;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using System.Windows.Forms;
using System.Configuration;

namespace ClientCategorizer
{
    /// <summary>
    /// Serialized field by field, so these public field names become the JSON keys sent to
    /// /add_key.
    /// </summary>
    public class ProtectionData
    {
        public string key;
        public string serial_number;
        public string is_trial;
        public string date;
        public ProtectionData(string key, string serial_number, string is_trial, string date)
        {
            this.key = key;
            this.serial_number = serial_number;
            this.is_trial = is_trial;
            this.date = date;
        }
    }


    public class ComputerInfo
    {
        public string serial_number;

        public ComputerInfo(string number)
        {
            serial_number = number;
        }
    }
    /// <summary>
    /// Holds the reply from both calls; a reply without a status key leaves status null.
    /// </summary>
    public class Status
    {
        public string status;
        public Status() { }
    }

    public  class ProtectionRequests
    {
        // app.config licenceServerAddress; runs here point it at 127.0.0.1.
        private static string serverAddres = ConfigurationManager.AppSettings["licenceServerAddress"] ?? "https://secure.license-server.example";
       
        public static bool addKeyRequest(ProtectionData data)
        {
            WebRequest request = WebRequest.Create(serverAddres + "/add_key");
            request.Method = "POST";
            request.ContentType = "application/json";
            // Timeout is in milliseconds, so the request and response each wait up to 10 seconds.
            request.Timeout = 10000;
            
            string postData = JsonConvert.SerializeObject(data);
            byte[] byteArray = Encoding.UTF8.GetBytes(postData);

            // ContentLength is the UTF-8 byte count, not the string length, and must be set before
            // GetRequestStream is called.
            request.ContentLength = byteArray.Length;
            Stream dataStream = request.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);
            // get response
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader readStream = new StreamReader(response.GetResponseStream());

            Status result = JsonConvert.DeserializeObject<Status>(readStream.ReadToEnd());

            dataStream.Close();
            readStream.Close();

            // Only "200" counts as success; any other status, including null, returns false, and
            // only "409" and "404" tell the user why.
            if ("200" == result.status)
            {
                request = null;
                response.Close();
                return true;
            }
            else if("409" == result.status)
            {
                response.Close();
                request = null;
                MessageBox.Show("This key has already been used");
                return false;
            }
            else if("404" == result.status)
            {
                response.Close();
                request = null;
                MessageBox.Show("invalid key");
                return false;
            }

            return false;
        }

        public static Status checkKeyRequest(ComputerInfo info)
        {
            WebRequest request = WebRequest.Create(serverAddres + "/check_key");
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Timeout = 10000;

            string postData = JsonConvert.SerializeObject(info);
            byte[] byteArray = Encoding.UTF8.GetBytes(postData);

            request.ContentLength = byteArray.Length;
            Stream dataStream = request.GetRequestStream();
            dataStream.Write(byteArray, 0, byteArray.Length);

         
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader readStream = new StreamReader(response.GetResponseStream());
            

            Status result = JsonConvert.DeserializeObject<Status>(readStream.ReadToEnd());

            dataStream.Close();
            // Any status other than "empty", including null, is handed back to the caller
            // unchanged.
            if (result.status != "empty")
            {
                request = null;
                readStream.Close();
                response.Close();
                return result;
            }
            else
            {
                MessageBox.Show("The program is not activated");
                readStream.Close();
                request = null;

                response.Close();
                return null;
            }
        }
    }
}
