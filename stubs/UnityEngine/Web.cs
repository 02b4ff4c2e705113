// Stand-in for the engine's web requests and asset bundles. WWW does real HTTP; the setting
// WWW_HOSTS ("name=host:port,...") points the server names the code holds at this machine.
// A downloaded bundle holds text assets; a bundle loaded from memory holds blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		static readonly List<WWW> s_pending = new List<WWW>();
		readonly Task m_task;
		byte[] m_bytes = new byte[0];
		string m_error;
		AssetBundle m_bundle;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			m_task = Fetch(Rewrite(url), form);
			lock (s_pending) s_pending.Add(this);
		}
		/// <summary>
		/// The version is ignored and nothing is cached, unlike Unity, which keeps the bundle in
		/// its cache under that version.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public bool isDone { get { return m_task.IsCompleted; } }
		/// <summary>
		/// Progress jumps from 0 to 1 in this stub, unlike Unity, which reports the fraction
		/// downloaded so far.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error { get { return isDone ? m_error : null; } }
		public string text { get { return isDone ? Encoding.UTF8.GetString(m_bytes) : ""; } }
		public AssetBundle assetBundle { get { return m_bundle ?? (m_bundle = isDone && m_error == null ? AssetBundle.FromDownload(m_bytes) : null); } }
		public override bool keepWaiting { get { return !isDone; } }
		/// <summary>
		/// Dispose does nothing here, while Unity's releases the data and aborts a download still
		/// in progress.
		/// </summary>
		public void Dispose() { }

		static string Rewrite(string url)
		{
			string hosts = Environment.GetEnvironmentVariable("WWW_HOSTS") ?? "";
			foreach (string pair in hosts.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('=');
				if (kv.Length == 2 && Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && uri.Host == kv[0].Trim())
					return uri.Scheme + "://" + kv[1].Trim() + uri.PathAndQuery;
			}
			return url;
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://")) { m_bytes = File.ReadAllBytes(new Uri(url).LocalPath); return; }
				HttpResponseMessage response = form == null ? await s_client.GetAsync(url)
					: await s_client.PostAsync(url, new FormUrlEncodedContent(form.m_fields));
				m_bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode) m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e) { m_error = e.InnerException?.Message ?? e.Message; }
		}

		/// <summary>Lets every request in flight finish, so that a frame sees its answer as soon as it comes.</summary>
		internal static void WaitForRequests()
		{
			WWW[] pending;
			lock (s_pending) { pending = s_pending.ToArray(); s_pending.Clear(); }
			foreach (WWW w in pending) w.m_task.Wait(TimeSpan.FromSeconds(15));
		}
	}

	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> m_textAssets;   // a downloaded bundle
		readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

		// The server's bundle format: {"textAssets":{"name":"base64"}}.
		internal static AssetBundle FromDownload(byte[] data)
		{
			AssetBundle bundle = new AssetBundle { m_textAssets = new Dictionary<string, byte[]>() };
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(data))
					foreach (JsonProperty p in doc.RootElement.GetProperty("textAssets").EnumerateObject())
						bundle.m_textAssets[p.Name] = Convert.FromBase64String(p.Value.GetString());
			}
			catch (Exception) { Debug.LogError("The asset bundle can't be read."); return null; }
			return bundle;
		}

		/// <summary>A bundle of blank placeholders, whatever the bytes are.</summary>
		public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(new AssetBundle()); }

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
		public Object LoadAsset(string name) { return LoadAsset(name, Engine.AssetType(name)); }
		public Object LoadAsset(string name, Type type)
		{
			if (m_destroyed) return null;
			if (m_textAssets != null)
				return type == typeof(TextAsset) && m_textAssets.TryGetValue(name, out byte[] b) ? new TextAsset { name = name, m_bytes = b } : null;
			string key = type.Name + ":" + name;
			if (!m_loaded.TryGetValue(key, out Object asset))
			{
				asset = type == typeof(GameObject) || type == typeof(Object) ? Engine.Placeholder(name) : (Object)Activator.CreateInstance(type, true);
				asset.name = name;
				m_loaded[key] = asset;
			}
			return asset;
		}

		/// <summary>
		/// The argument is ignored and the bundle only stops giving assets, while Unity, given
		/// true, also destroys the objects already loaded from it.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; }
		public AssetBundle assetBundle { get; }
	}
}
