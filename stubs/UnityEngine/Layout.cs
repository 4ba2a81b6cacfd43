// Stand-in for the Unity engine: reads the layout files that stand in for Unity's scenes
// (host/scenes/<name>.json, a list of root objects) and prefabs (src/Resources/<path>.json, one
// object). An object has name, tag, active, position, rotation (Euler), scale, components and
// children; a component is {"type": "ClassName", field: value}, where "@A/B" names an object of the
// same file, "res:path" a prefab, and a plain string for a sprite, texture, clip or material a blank
// placeholder of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Layout
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();
		static readonly JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };

		class Pending
		{
			public Component component;
			public JsonElement spec;
		}

		internal static void LoadScene(string name)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "scenes", name + ".json");
			JsonElement roots = JsonDocument.Parse(File.ReadAllText(file), options).RootElement;
			List<GameObject> built = Build(roots.EnumerateArray(), false);
			foreach (GameObject go in built) EngineLoop.AwakeHierarchy(go);
		}

		internal static GameObject LoadPrefab(string path, Dictionary<string, Object> cache)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
			if (!File.Exists(file)) { cache[path] = null; return null; }
			JsonElement root = JsonDocument.Parse(File.ReadAllText(file), options).RootElement;
			List<JsonElement> one = new List<JsonElement> { root };
			return Build(one, true, prefab => cache[path] = prefab)[0];
		}

		static List<GameObject> Build(IEnumerable<JsonElement> roots, bool asset, Action<GameObject> made = null)
		{
			Dictionary<string, GameObject> paths = new Dictionary<string, GameObject>();
			List<Pending> pending = new List<Pending>();
			List<GameObject> built = new List<GameObject>();
			foreach (JsonElement e in roots) built.Add(Make(e, null, null, asset, paths, pending));
			if (made != null) made(built[0]);
			foreach (Pending p in pending)
				foreach (JsonProperty field in p.spec.EnumerateObject())
					if (field.Name != "type") Assign(p.component, field, paths);
			return built;
		}

		// {"prefab": "path", ...} places a copy of that prefab, under its own name unless "name" is given.
		static GameObject Make(JsonElement e, Transform parent, string parentPath, bool asset, Dictionary<string, GameObject> paths, List<Pending> pending)
		{
			GameObject go;
			if (e.TryGetProperty("prefab", out JsonElement prefab) && !asset)
			{
				GameObject source = Resources.Load(prefab.GetString()) as GameObject;
				if (source == null) throw new InvalidDataException("layout: no prefab " + prefab.GetString());
				go = EngineLoop.Copy(source, parent, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
				if (e.TryGetProperty("name", out JsonElement rename)) go.name = rename.GetString();
			}
			else
			{
				go = new GameObject(e.GetProperty("name").GetString(), asset);
				if (parent != null)
				{
					go.transform.parentField = parent;
					parent.children.Add(go.transform);
				}
			}
			string name = go.name;
			if (e.TryGetProperty("tag", out JsonElement tag)) go.tag = tag.GetString();
			if (e.TryGetProperty("active", out JsonElement active)) go.activeField = active.GetBoolean();
			if (e.TryGetProperty("position", out JsonElement p)) go.transform.localPosition = (Vector3)Convert(p, typeof(Vector3), null);
			if (e.TryGetProperty("rotation", out JsonElement r)) go.transform.localRotation = (Quaternion)Convert(r, typeof(Quaternion), null);
			if (e.TryGetProperty("scale", out JsonElement s))
				go.transform.localScale = s.ValueKind == JsonValueKind.Number ? Vector3.one * s.GetSingle() : (Vector3)Convert(s, typeof(Vector3), null);
			string path = parentPath == null ? name : parentPath + "/" + name;
			AddPaths(go.transform, path, paths);
			if (e.TryGetProperty("components", out JsonElement components))
				foreach (JsonElement spec in components.EnumerateArray())
				{
					Component c = (Component)Activator.CreateInstance(FindType(spec.GetProperty("type").GetString()), true);
					go.Attach(c);
					pending.Add(new Pending { component = c, spec = spec });
				}
			if (e.TryGetProperty("children", out JsonElement children))
				foreach (JsonElement child in children.EnumerateArray()) Make(child, go.transform, path, asset, paths, pending);
			return go;
		}

		static void AddPaths(Transform t, string path, Dictionary<string, GameObject> paths)
		{
			if (!paths.ContainsKey(path)) paths[path] = t.gameObject;
			foreach (Transform child in t.children) AddPaths(child, path + "/" + child.name, paths);
		}

		static Type FindType(string name)
		{
			if (types.Count == 0)
				foreach (Assembly a in new[] { typeof(Object).Assembly, Assembly.Load("Assembly-CSharp") })
					foreach (Type t in a.GetTypes())
						if (typeof(Component).IsAssignableFrom(t))
						{
							types[t.FullName] = t;
							if (!types.ContainsKey(t.Name)) types[t.Name] = t;
						}
			if (!types.TryGetValue(name, out Type type)) throw new InvalidDataException("layout: no component type " + name);
			return type;
		}

		static void Assign(Component c, JsonProperty field, Dictionary<string, GameObject> paths)
		{
			if (c is Animator animator && field.Name == "events") { animator.SetEvents(field.Value); return; }
			Type t = c.GetType();
			// Unity's serializer fills only fields, private ones marked SerializeField among them,
			// never properties, and silently drops saved data for a field the class lacks; this
			// loader writes public instance fields and also public writable properties, and throws
			// InvalidDataException on a name it cannot match.
			FieldInfo f = t.GetField(field.Name, BindingFlags.Instance | BindingFlags.Public);
			PropertyInfo p = f == null ? t.GetProperty(field.Name, BindingFlags.Instance | BindingFlags.Public) : null;
			if (f == null && (p == null || !p.CanWrite)) throw new InvalidDataException("layout: " + t.Name + " has no field " + field.Name);
			object value = Convert(field.Value, f != null ? f.FieldType : p.PropertyType, paths);
			if (f != null) f.SetValue(c, value);
			else p.SetValue(c, value);
		}

		static object Convert(JsonElement e, Type t, Dictionary<string, GameObject> paths)
		{
			if (e.ValueKind == JsonValueKind.Null) return null;
			if (t.IsArray)
			{
				Array array = Array.CreateInstance(t.GetElementType(), e.GetArrayLength());
				int i = 0;
				foreach (JsonElement item in e.EnumerateArray()) array.SetValue(Convert(item, t.GetElementType(), paths), i++);
				return array;
			}
			if (t == typeof(string)) return e.GetString();
			if (t == typeof(int)) return e.GetInt32();
			if (t == typeof(float)) return e.GetSingle();
			if (t == typeof(bool)) return e.GetBoolean();
			// Unity's scene files store an enum as its integer value, but this loader takes the
			// member's name, case-sensitively, and Enum.Parse throws on a name the enum does not
			// have.
			if (t.IsEnum) return Enum.Parse(t, e.GetString());
			if (t == typeof(Vector3) || t == typeof(Quaternion))
			{
				Vector3 v = new Vector3(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle());
				return t == typeof(Vector3) ? v : (object)Quaternion.Euler(v);
			}
			if (t == typeof(Vector2)) return new Vector2(e[0].GetSingle(), e[1].GetSingle());
			if (t == typeof(Color)) return new Color(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle(), e.GetArrayLength() > 3 ? e[3].GetSingle() : 1f);
			if (t == typeof(Rect)) return new Rect(e[0].GetSingle(), e[1].GetSingle(), e[2].GetSingle(), e[3].GetSingle());
			string text = e.GetString();
			if (text.StartsWith("@"))
			{
				if (!paths.TryGetValue(text.Substring(1), out GameObject target)) throw new InvalidDataException("layout: no object " + text);
				return As(target, t, text);
			}
			if (text.StartsWith("res:"))
			{
				GameObject prefab = Resources.Load(text.Substring(4)) as GameObject;
				if (prefab == null) throw new InvalidDataException("layout: no prefab " + text);
				return As(prefab, t, text);
			}
			string key = t.Name + ":" + text;
			if (!placeholders.TryGetValue(key, out Object blank))
			{
				blank = t == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(t == typeof(Object) ? typeof(Texture) : t);
				blank.name = text;
				placeholders[key] = blank;
			}
			return blank;
		}

		static object As(GameObject go, Type t, string text)
		{
			if (t == typeof(GameObject) || t == typeof(Object)) return go;
			if (t == typeof(Transform)) return go.transform;
			Component c = go.GetComponent(t);
			if (c == null) throw new InvalidDataException("layout: " + text + " has no " + t.Name);
			return c;
		}
	}
}
