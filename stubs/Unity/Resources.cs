// Stand-in for Unity's Resources and WWW. Resources.Load(path) builds a prefab (a GameObject tree outside the
// scene) from Resources/<path>.json in the output folder; WWW does a real request (file or http), and the
// setting UNITY_WWW_HOST (host:port) points every http request at a server on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Resources
	{
		internal static bool building;
		static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

		/// <summary>The prefab at the path, or null when there is none.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out GameObject prefab)) return prefab;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) return null;
			bool was = building;
			building = true;
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				{
					List<Action> fields = new List<Action>();
					prefab = Build(doc.RootElement.Clone(), null, fields);
					loaded[path] = prefab;
					foreach (Action setField in fields) setField();
				}
			}
			finally { building = was; }
			return prefab;
		}

		// One GameObject per JSON object: name, position, rotation, scale, active, layer, tag, components, children.
		static GameObject Build(JsonElement e, Transform parent, List<Action> fields)
		{
			GameObject go = new GameObject(Text(e, "name") ?? "GameObject");
			go.transform.parent = parent;
			if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3) Value(p, typeof(Vector3), null, null);
			if (e.TryGetProperty("rotation", out JsonElement r)) go.transform.localEulerAngles = (Vector3) Value(r, typeof(Vector3), null, null);
			if (e.TryGetProperty("scale", out JsonElement s)) go.transform.localScale = (Vector3) Value(s, typeof(Vector3), null, null);
			if (e.TryGetProperty("layer", out JsonElement l)) go.layer = l.GetInt32();
			if (e.TryGetProperty("tag", out JsonElement t)) go.tag = t.GetString();
			if (e.TryGetProperty("components", out JsonElement components))
				foreach (JsonElement c in components.EnumerateArray())
				{
					Component component = go.AddComponent(Text(c, "type"));
					foreach (JsonProperty field in c.EnumerateObject().Where(f => f.Name != "type"))
						fields.Add(() => SetField(component, field.Name, field.Value));
				}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Build(child, go.transform, fields);
			if (e.TryGetProperty("active", out JsonElement a) && !a.GetBoolean()) go.SetActive(false);
			return go;
		}

		static string Text(JsonElement e, string name) { return e.TryGetProperty(name, out JsonElement v) ? v.GetString() : null; }

		static void SetField(object target, string name, JsonElement value)
		{
			Type type = target.GetType();
			FieldInfo f = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) { f.SetValue(target, Value(value, f.FieldType, target as Component, target)); return; }
			PropertyInfo prop = type.GetProperty(name) ?? throw new ArgumentException(type.Name + " has no field " + name);
			prop.SetValue(target, Value(value, prop.PropertyType, target as Component, target));
		}

		// A JSON value as the field's type: numbers, strings, bools, enums, [x,y,z] vectors, arrays,
		// "res:<path>" for another resource, "/<child>/<child>" for an object inside the same prefab.
		static object Value(JsonElement v, Type type, Component owner, object target)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Rect))
			{
				float[] n = v.EnumerateArray().Select(x => x.GetSingle()).ToArray();
				if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
				if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
				if (type == typeof(Rect)) return new Rect(n[0], n[1], n[2], n[3]);
				return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
			}
			if (type.IsArray)
			{
				Type element = type.GetElementType();
				JsonElement[] items = v.EnumerateArray().ToArray();
				System.Array array = System.Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Value(items[i], element, owner, null), i);
				return array;
			}
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
			if (type == typeof(string)) return v.GetString();
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsPrimitive) return Convert.ChangeType(v.GetDouble(), type);
			if (typeof(Object).IsAssignableFrom(type)) return Reference(v.GetString(), type, owner);
			if (v.ValueKind == JsonValueKind.Object)
			{
				object nested = Activator.CreateInstance(type);
				foreach (JsonProperty field in v.EnumerateObject()) SetField(nested, field.Name, field.Value);
				return nested;
			}
			return v.ValueKind == JsonValueKind.String ? v.GetString() : (object) v.GetDouble();
		}

		static Object Reference(string text, Type type, Component owner)
		{
			GameObject go;
			if (text.StartsWith("res:")) go = Load(text.Substring(4)) as GameObject;
			else if (text.StartsWith("/"))
			{
				Transform root = owner.transform.root;
				go = text == "/" ? root.gameObject : root.Find(text.Substring(1))?.gameObject;
				if (go == null) throw new ArgumentException("No object " + text + " in the prefab " + root.name);
			}
			else
			{
				// Art, sounds and meshes are blank placeholders named after the asset, one per type and name.
				if (!assets.TryGetValue((type, text), out Object blank))
				{
					blank = assets[(type, text)] = (Object) Activator.CreateInstance(type);
					blank.name = text;
				}
				return blank;
			}
			if (go == null || type == typeof(GameObject) || type == typeof(Object)) return go;
			return go.GetComponent(type);
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task<byte[]> request;
		public readonly string url;
		string failure;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			request = Fetch(Redirect(url), form);
		}

		/// <summary>An http(s) address with its host replaced by UNITY_WWW_HOST, when that is set.</summary>
		static string Redirect(string url)
		{
			string host = Environment.GetEnvironmentVariable("UNITY_WWW_HOST");
			if (string.IsNullOrEmpty(host) || !url.StartsWith("http")) return url;
			Uri uri = new Uri(url);
			// The scheme always becomes http here, so an https address goes out as plain http to
			// the set host, while Unity's WWW requests the address as given.
			return "http://" + host + uri.PathAndQuery;
		}

		async Task<byte[]> Fetch(string address, WWWForm form)
		{
			try
			{
				if (address.StartsWith("file://")) return File.ReadAllBytes(new Uri(address).LocalPath);
				HttpResponseMessage response = form == null
					? await client.GetAsync(address)
					: await client.PostAsync(address, new FormUrlEncodedContent(form.fields));
				if (!response.IsSuccessStatusCode) failure = (int) response.StatusCode + " " + response.ReasonPhrase;
				return await response.Content.ReadAsByteArrayAsync();
			}
			catch (Exception e)
			{
				failure = e.Message;
				return new byte[0];
			}
		}

		public bool isDone { get { return request.IsCompleted; } }

		public string error { get { request.Wait(); return failure; } }

		public byte[] bytes { get { return request.Result; } }

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		/// <summary>The image: a blank texture of the size that a PNG's header gives.</summary>
		public Texture2D texture
		{
			get
			{
				byte[] b = bytes;
				bool png = b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				Texture2D t = new Texture2D(png ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 0, png ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 0);
				t.name = url;
				return t;
			}
		}
	}
}
