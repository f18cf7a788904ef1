// Stand-in for the Unity engine's API: WWW and WWWForm. The request is made over HTTP at once, in
// the constructor. The setting GAME_SERVER (e.g. http://127.0.0.1:5080) replaces the scheme, host
// and port of every address; without it no request leaves the machine and the WWW has an error.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(15) };

		public bool isDone { get; private set; }
		public string error { get; private set; }
		public string text { get; private set; } = "";

		public WWW(string url) { Fetch(url, null); }
		public WWW(string url, WWWForm form) { Fetch(url, form); }

		void Fetch(string url, WWWForm form)
		{
			try
			{
				string server = Environment.GetEnvironmentVariable("GAME_SERVER");
				if (string.IsNullOrEmpty(server)) throw new InvalidOperationException("Couldn't connect to host (GAME_SERVER is not set)");
				string target = new Uri(server).GetLeftPart(UriPartial.Authority) + new Uri(url).PathAndQuery;
				using (HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target))
				{
					if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
					using (HttpResponseMessage response = client.Send(request))
					{
						text = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
						int code = (int)response.StatusCode;
						if (code < 200 || code > 299) error = code + " " + response.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			isDone = true;
		}
	}
}
