// Unity engine stand-in: WWW and WWWForm. Files are read from disk; http(s) goes over the network to the GAME_SERVER_URL setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine {
	public sealed class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		// the fields urlencoded, as they are posted
		internal string Encode() {
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in fields) {
				if (sb.Length > 0) sb.Append('&');
				sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
			}
			return sb.ToString();
		}
	}

	// the request is made in the constructor; isDone is true afterwards
	public sealed class WWW : IDisposable {
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form) {
			try {
				if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)) {
					Request(url, form);
				} else {
					m_Bytes = File.ReadAllBytes(LocalPath(url));
				}
			} catch (Exception e) {
				m_Bytes = new byte[0];
				m_Error = e.Message;
			}
		}

		public bool isDone { get { return true; } }
		public string error { get { return m_Error; } }
		public byte[] bytes { get { return m_Bytes; } }

		public string text {
			get {
				if (m_Error != null) return "";
				string s = Encoding.UTF8.GetString(m_Bytes);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		public void Dispose() { m_Bytes = new byte[0]; }

		// a plain path, file:// or jar:file:// URL
		static string LocalPath(string url) {
			if (url.StartsWith("jar:file://", StringComparison.OrdinalIgnoreCase)) return url.Substring("jar:file://".Length);
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return url.Substring("file://".Length);
			return url;
		}

		// the scheme, host and port of the url are replaced by the GAME_SERVER_URL setting; the path stays
		void Request(string url, WWWForm form) {
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) throw new InvalidOperationException("GAME_SERVER_URL is not set");
			Uri asked = new Uri(url);
			string target = server.TrimEnd('/') + asked.PathAndQuery;
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(target);
			req.Timeout = 30000;
			if (form != null) {
				byte[] body = Encoding.UTF8.GetBytes(form.Encode());
				req.Method = "POST";
				req.ContentType = "application/x-www-form-urlencoded";
				req.ContentLength = body.Length;
				using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
			} else {
				req.Method = "GET";
			}
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			using (Stream s = resp.GetResponseStream())
			using (MemoryStream ms = new MemoryStream()) {
				s.CopyTo(ms);
				m_Bytes = ms.ToArray();
			}
		}
	}
}
