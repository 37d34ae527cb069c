using System;
using System.IO;
using System.Net;

namespace com.fennovan.engine.utils
{
    /// <summary>
    /// Sends one GET query to a fixed tracking endpoint and keeps the outcome in public fields, so
    /// callers check status rather than catching exceptions.
    /// </summary>
    public class PostData
    {
        public string status = "OK";
        public string dataLine = "";
        // The POST_URL of engineSettings.jsd, when set, takes the place of the tracking endpoint.
        internal string postCgi = UtilityMethods.loadProperties(com.fennovan.engine.core.Paths.ENGINE_SETTINGS_FILEPATH)?["POST_URL"] ?? "http://tracker.example/cgi-bin/tracker.pl";

        /*  
		usage: PostData pd = new PostData();
		 
		IF YOU WANT TO PASS DATA TO SITE:
			pd.GetMethod("info=INFO%20HERE!&size=1");
		 
		IF YOU WANT TO READ RESPONSE:
			if(pd.status == "OK"){
				String response = pd.dataLine;
			}else{
				error = true;
				status = pd.status;
			}
		*/

        public virtual int GetMethod(string parString)
        {
            try
            {
                // The query string is appended unencoded, so the caller must escape it; an empty
                // string still sends the endpoint with a bare "?".
                HttpWebRequest myHttpWebRequest1 = (HttpWebRequest)WebRequest.Create(postCgi + "?" + parString);
                myHttpWebRequest1.Method = "GET";
                HttpWebResponse myHttpWebResponse = (HttpWebResponse)myHttpWebRequest1.GetResponse();
                status = myHttpWebResponse.StatusCode.ToString();
                Stream streamResponse = myHttpWebResponse.GetResponseStream();
                StreamReader streamRead = new StreamReader(streamResponse);
                dataLine = streamRead.ReadToEnd();
                myHttpWebResponse.Close();
                return 0;
            }
            catch (System.Exception err)
            {
                // On any failure status holds the exception message and dataLine keeps whatever it
                // held before.
                status = err.Message;
                return 1;
            }
        }

    }
}
