// Stand-in for the Unity engine, not the engine: WWW and WWWForm over HttpClient.
// WWW_BASE_URL (such as http://127.0.0.1:8080) replaces the scheme and host of every URL and keeps its path.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<HttpResponseMessage> request;
		string body, failure;
		bool done;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			string baseUrl = Environment.GetEnvironmentVariable("WWW_BASE_URL");
			if (!string.IsNullOrEmpty(baseUrl))
				url = baseUrl.TrimEnd('/') + new Uri(url).PathAndQuery;
			request = form == null ? client.GetAsync(url) : client.PostAsync(url, new FormUrlEncodedContent(form.fields));
		}

		/// <summary>Blocks until the request has finished.</summary>
		internal void Wait()
		{
			if (done)
				return;
			done = true;
			try
			{
				HttpResponseMessage response = request.Result;
				body = response.Content.ReadAsStringAsync().Result;
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (AggregateException e)
			{
				body = string.Empty;
				failure = e.InnerException.Message;
			}
		}

		public string text { get { Wait(); return body; } }
		public string error { get { Wait(); return failure; } }
	}
}
