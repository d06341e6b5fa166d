/*
 * Performs a blocking HTTP GET on the given URL and stores the whole response body as a string in
 * responseString.
 */
using System.Net;
using System.IO;
using System.Threading;

namespace Network
{
    public class HttpRequest
	{
		private string _url;
		private Thread _thread;
		public string responseString;

		public HttpRequest(string url)
		{
			_url = url;
		}

		public void RequestSync()
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_url);
			request.Method = "GET";
			HttpWebResponse response = (HttpWebResponse)request.GetResponse();
			using (StreamReader reader = new StreamReader(response.GetResponseStream()))
			{
				responseString = reader.ReadToEnd ();
				reader.Close ();
			}
		}
	}
}
