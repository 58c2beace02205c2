// Stand-in for the Unity engine's WWW. There is no network: a request is answered by the stand-in service
// that registered the start of its URL (WWW.Serve), and any other URL ends with an error.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly Dictionary<string, Action<WWW>> s_Services = new Dictionary<string, Action<WWW>>();

		/// <summary>Lets a stand-in service answer every request whose URL starts with the prefix.</summary>
		public static void Serve(string urlPrefix, Action<WWW> answer)
		{
			s_Services[urlPrefix] = answer;
		}

		public WWW(string url) : this(url, null, new Dictionary<string, string>())
		{
		}

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			this.postData = postData;
			this.headers = headers;
			Action<WWW> answer = null;
			int best = -1;
			foreach (KeyValuePair<string, Action<WWW>> service in s_Services)
				if (!string.IsNullOrEmpty(url) && url.StartsWith(service.Key, StringComparison.Ordinal) && service.Key.Length > best)
				{
					answer = service.Value;
					best = service.Key.Length;
				}
			if (answer != null)
				answer(this);
			else
				error = "Cannot resolve destination host";
			isDone = true;
		}

		public string url { get; private set; }

		/// <summary>The request's body (null for a GET) and headers, for the service that answers.</summary>
		public byte[] postData { get; private set; }

		public Dictionary<string, string> headers { get; private set; }

		public bool isDone { get; private set; }

		public string error { get; set; }

		public byte[] bytes { get; set; }

		public string text
		{
			get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); }
			set { bytes = Encoding.UTF8.GetBytes(value); }
		}

		public Texture2D texture { get; set; }
	}
}
