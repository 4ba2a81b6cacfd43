// Stand-in for the Unity engine: time, input, application, resources, logging, coroutine yields, and
// the player loop that calls the scripts' messages as Unity does, plus the few entry points the host
// needs to load a scene, run a frame, tap a button, press a key or tap the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Game time advances only in RunFrame, by FrameSeconds times timeScale per frame, not by a
	/// measured frame time as in Unity. The host calls Configure and LoadScene, queues taps, keys
	/// or clicks, then calls RunFrame. RunFrame runs, in this order: Start, fixed steps with their
	/// trigger pass, the queued taps, Update, Invoke, coroutines, animators, LateUpdate, OnGUI,
	/// end-of-frame coroutines, due destroys and a pending scene.
	/// </summary>
	public static class Time
	{
		internal static float frameDelta;
		internal static bool inFixedStep;
		public static float time { get; internal set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>
	/// Only these keys exist, and they are numbered in sequence, so an int cast to KeyCode does not
	/// give the key that Unity's code would.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets a key or a world tap for one frame; there are no touches.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static int touchCount { get { return 0; } }

		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		/// <summary>
		/// An unknown name gives false here, while Unity throws an ArgumentException; a name that
		/// parses as a number is also taken as a key.
		/// </summary>
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && keysDown.Contains(key); }
		/// <summary>
		/// Only the left button can be down here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public static class Application
	{
		/// <summary>
		/// Both paths stay empty until the host calls Configure, which points them at one folder.
		/// </summary>
		public static string persistentDataPath { get; internal set; } = "";
		public static string dataPath { get; internal set; } = "";
		public static void LoadLevel(string name) { EngineLoop.RequestScene(name, null); }
		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineLoop.RequestScene(name, op);
			return op;
		}
		/// <summary>
		/// Sets a flag the host reads through QuitRequested and logs the call instead of closing
		/// anything.
		/// </summary>
		public static void Quit() { EngineLoop.quitRequested = true; Console.WriteLine("Application.Quit"); }
		/// <summary>
		/// Only logs the address; nothing is opened.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL: " + url); }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// A prefab is src/Resources/<path>.json, read once; a missing one gives null, as in Unity.
		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out Object asset)) asset = Layout.LoadPrefab(path, loaded);
			return asset;
		}
		/// <summary>
		/// Frees nothing and is done at once.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public static class Debug
	{
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		internal static void LogException(Exception e)
		{
			MethodBase where = e.TargetSite;
			Write("Exception: ", e.GetType().Name + ": " + e.Message + (where == null ? "" : " (at " + where.DeclaringType?.Name + "." + where.Name + ")"));
		}
		static void Write(string prefix, object message)
		{
			// Each message is one console line: carriage returns are dropped, newlines become " |
			// ", and no stack trace is written as Unity's log does.
			Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()).Replace("\r", "").Replace("\n", " | "));
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}

	public static class EngineLoop
	{
		public const float FrameSeconds = 0.02f;
		const int AsyncLoadFrames = 25;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(Object target, float due)> destroys = new List<(Object, float)>();
		static readonly List<Action> input = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
		static string pendingScene;
		static int sceneFrame;
		static AsyncOperation pendingOperation;
		static float fixedTime;
		static int frameCount;
		internal static bool quitRequested;

		class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public readonly Coroutine handle = new Coroutine();
			public int resumeFrame;
			public float resumeTime;
			public bool endOfFrame;
			public AsyncOperation operation;
			public Coroutine waitFor;
		}

		// ---- entry points for the host ----

		public static bool QuitRequested { get { return quitRequested; } }
		public static IReadOnlyList<string> GuiDraws { get { return GUI.draws; } }

		public static void Configure(string dataFolder)
		{
			Directory.CreateDirectory(dataFolder);
			Application.persistentDataPath = dataFolder;
			Application.dataPath = dataFolder;
		}

		public static void LoadScene(string name)
		{
			RequestScene(name, null);
			LoadPendingScene();
		}

		// Finds the object a command names, by name or by the end of its path ("Panel/btn_Back"),
		// the newest first, preferring an active one.
		public static GameObject FindObject(string name)
		{
			GameObject inactive = null;
			foreach (GameObject go in SceneObjectsNewestFirst())
				if (PathMatches(go, name, true))
				{
					if (go.activeInHierarchy) return go;
					inactive = inactive ?? go;
				}
			return inactive;
		}

		// A tap, press or release reaches the object's Button (or flips its Toggle) in the next
		// frame's Update. A tap or press does nothing when the object or an ancestor is inactive or
		// sits in a CanvasGroup that is not interactable; a release reaches the pressed object still.
		public static void Tap(GameObject go, string kind)
		{
			input.Add(() =>
			{
				if (go == null || !go.activeInHierarchy) return;
				for (Transform t = go.transform; t != null && kind != "up"; t = t.parent)
				{
					CanvasGroup group = t.GetComponent<CanvasGroup>();
					if (group != null && !group.interactable) return;
				}
				UI.Toggle toggle = go.GetComponent<UI.Toggle>();
				if (toggle != null && kind == "click") toggle.isOn = !toggle.isOn;
				go.GetComponent<UI.Button>()?.Deliver(kind);
			});
		}

		public static void Key(KeyCode key) { Input.keysDown.Add(key); }

		// A world tap: the pointer goes to the object's screen point and button 0 is down this frame.
		public static void Click(GameObject go)
		{
			Camera camera = Camera.main;
			if (camera != null) Input.mousePosition = camera.WorldToScreenPoint(go.transform.position);
			Input.mouseDown = true;
		}

		public static void RunFrame()
		{
			frameCount++;
			Time.frameDelta = FrameSeconds * Time.timeScale;
			Time.time += Time.frameDelta;

			StartPhase();
			fixedTime += Time.frameDelta;
			while (fixedTime >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedTime -= Time.fixedDeltaTime;
				Time.inFixedStep = true;
				Broadcast("FixedUpdate");
				Triggers();
				Time.inFixedStep = false;
			}
			List<Action> taps = new List<Action>(input);
			input.Clear();
			foreach (Action tap in taps) Guard(tap);
			Broadcast("Update");
			RunInvokes();
			RunRoutines(false);
			foreach (GameObject go in SceneObjects())
			{
				Animator animator = go.GetComponent<Animator>();
				if (animator != null && animator.enabled && go.activeInHierarchy) Guard(() => animator.Tick(Time.time));
			}
			Broadcast("LateUpdate");
			GUI.draws.Clear();
			// OnGUI runs once per frame here; Unity calls it at least twice, once for layout and
			// once for repaint.
			Broadcast("OnGUI");
			RunRoutines(true);
			List<(Object target, float due)> due = destroys.FindAll(d => d.due <= Time.time + 1e-4f);
			destroys.RemoveAll(d => d.due <= Time.time + 1e-4f);
			foreach ((Object target, float _) in due) DestroyNow(target);
			if (pendingScene != null && frameCount >= sceneFrame) LoadPendingScene();
			Input.keysDown.Clear();
			Input.mouseDown = false;
		}

		// ---- registry ----

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Track(Component c) { if (c is MonoBehaviour mb) behaviours.Add(mb); }

		internal static IEnumerable<GameObject> SceneObjects()
		{
			for (int i = 0; i < objects.Count; i++) yield return objects[i];
		}
		internal static IEnumerable<GameObject> SceneObjectsNewestFirst()
		{
			for (int i = objects.Count - 1; i >= 0; i--) if (i < objects.Count) yield return objects[i];
		}

		// A command may leave out the "(Clone)" that Instantiate adds to a name.
		internal static bool PathMatches(GameObject go, string path, bool command = false)
		{
			string[] parts = path.Trim('/').Split('/');
			Transform t = go.transform;
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || (t.name != parts[i] && !(command && t.name == parts[i] + "(Clone)"))) return false;
			return !path.StartsWith("/") || t == null;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int parameters = 0)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[(type, name, parameters)] = found;
			return found;
		}

		static object Call(MonoBehaviour mb, MethodInfo method, object[] args)
		{
			try { return method.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void CallMessage(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			if (Call(mb, m, null) is IEnumerator routine) StartCoroutine(mb, routine);
		}

		internal static void Send(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
		{
			if (!go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				MethodInfo one = FindMethod(mb.GetType(), name, 1);
				MethodInfo none = FindMethod(mb.GetType(), name, 0);
				bool fits = one != null && (value == null ? !one.GetParameters()[0].ParameterType.IsValueType : one.GetParameters()[0].ParameterType.IsInstanceOfType(value));
				if (hasValue && fits) { received = true; Call(mb, one, new[] { value }); }
				else if (none != null) { received = true; Call(mb, none, null); }
				else if (!hasValue && one != null) { received = true; Call(mb, one, new object[] { null }); }
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void Call(MonoBehaviour mb, string name, object argument)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, argument == null ? 0 : 1);
			if (m == null) Debug.LogError(mb.GetType().Name + " has no method " + name);
			else Call(mb, m, argument == null ? null : new[] { argument });
		}

		static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy && FindMethod(mb.GetType(), name) != null)
					CallMessage(mb, name);
		}

		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed)
			{
				mb.awoken = true;
				CallMessage(mb, "Awake");
			}
		}

		internal static void AwakeHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeHierarchy(child.gameObject);
		}

		// Objects made during Start start in the same frame.
		static void StartPhase()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in behaviours.ToArray())
					if (!mb.started && mb.awoken && !mb.destroyed && mb.enabled && mb.go.activeInHierarchy)
					{
						mb.started = any = true;
						CallMessage(mb, "Start");
					}
				if (!any) break;
			}
		}

		// ---- triggers: a trigger overlapping a collider, one of the two moved by a body ----

		static void Triggers()
		{
			List<Collider> colliders = Physics.LiveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (!a.isTrigger && !b.isTrigger) continue;
					GameObject bodyA = a.Body, bodyB = b.Body;
					if ((bodyA == null && bodyB == null) || bodyA == bodyB) continue;
					float reach = a.WorldRadius + b.WorldRadius;
					if ((a.transform.position - b.transform.position).sqrMagnitude <= reach * reach) now.Add((a, b));
				}
			foreach ((Collider a, Collider b) in now)
			{
				string message = contacts.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
				SendTrigger(a, b, message);
			}
			foreach ((Collider a, Collider b) in contacts)
				if (!now.Contains((a, b))) SendTrigger(a, b, "OnTriggerExit");
			contacts = now;
		}

		static void SendTrigger(Collider a, Collider b, string message)
		{
			if (a.destroyed || b.destroyed) return;
			a.gameObject.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			if (!b.destroyed && !a.destroyed) b.gameObject.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}

		// ---- Invoke and coroutines, in scaled time ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float time, float repeat)
		{
			if (FindMethod(mb.GetType(), name) == null)
			{
				Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				return;
			}
			invocations.Add(new Invocation { owner = mb, method = name, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			invocations.RemoveAll(i => i.owner == (object)mb && (name == null || i.method == name));
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invocations.ToArray())
			{
				if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
				if (inv.due > Time.time + 1e-4f || !invocations.Contains(inv)) continue;
				if (inv.repeat > 0) inv.due += inv.repeat;
				else invocations.Remove(inv);
				CallMessage(inv.owner, inv.method);
			}
		}

		/// <summary>
		/// Unity refuses with an error when the object is inactive. This runs the routine to its
		/// first yield and only drops it at the next coroutine pass.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			Routine r = new Routine { owner = mb };
			r.stack.Push(routine);
			Step(r);
			if (!r.handle.done) routines.Add(r);
			return r.handle;
		}

		static void Step(Routine r)
		{
			r.endOfFrame = false;
			r.operation = null;
			r.waitFor = null;
			while (r.stack.Count > 0)
			{
				IEnumerator top = r.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); break; }
				if (!moved) { r.stack.Pop(); continue; }
				object current = top.Current;
				r.resumeFrame = frameCount + 1;
				r.resumeTime = Time.time;
				if (current is IEnumerator nested) { r.stack.Push(nested); continue; }
				if (current is WaitForSeconds wait) r.resumeTime = Time.time + wait.seconds;
				else if (current is WaitForEndOfFrame) r.endOfFrame = true;
				else if (current is AsyncOperation op) r.operation = op;
				else if (current is Coroutine other) r.waitFor = other;
				return;
			}
			r.handle.done = true;
		}

		static void RunRoutines(bool endOfFrame)
		{
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.go.activeInHierarchy) { routines.Remove(r); continue; }
				bool ready = r.endOfFrame ? endOfFrame
					: !endOfFrame && frameCount >= r.resumeFrame && Time.time + 1e-4f >= r.resumeTime
						&& (r.operation == null || r.operation.isDone) && (r.waitFor == null || r.waitFor.done);
				if (!ready) continue;
				Step(r);
				if (r.handle.done) routines.Remove(r);
			}
		}

		// ---- Instantiate and Destroy ----

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(original as GameObject ?? ((Component)original).gameObject, null, map);
			copy.name += "(Clone)";
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation.Value;
			}
			AwakeHierarchy(copy);
			return (Object)map[original];
		}

		// A copy of a hierarchy whose references inside it point into the copy; nothing is woken.
		internal static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = CloneTree(source, parent, map);
			foreach (KeyValuePair<object, object> pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name, false) { tag = source.tag };
			copy.activeField = source.activeField;
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (parent != null)
			{
				copy.transform.parentField = parent;
				parent.children.Add(copy.transform);
			}
			foreach (Component c in source.components)
				if (!(c is Transform))
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(n);
					map[c] = n;
				}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		// Unity copies what it serializes: every field of its own components, and the public
		// fields of scripts whose types it can store.
		static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
		{
			for (Type t = source.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					// Unity also copies private fields marked SerializeField, List<T> fields and
					// serializable classes and structs; here those keep whatever the new
					// instance's constructor gives.
					if (!engineType && (!f.IsPublic || !Storable(f.FieldType))) continue;
					f.SetValue(copy, Remap(f.GetValue(source), map));
				}
			}
			if (source is Animator animator) ((Animator)copy).CopyEventsFrom(animator);
		}

		static bool Storable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Storable(t.GetElementType());
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Quaternion)
				|| t == typeof(Color) || t == typeof(Rect) || typeof(Object).IsAssignableFrom(t);
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value is Object o && map.TryGetValue(o, out object mapped)) return mapped;
			if (value is Material m) return new Material { name = m.name, color = m.color };
			if (value is Array a)
			{
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			return value;
		}

		internal static void DestroyLater(Object obj, float delay)
		{
			destroys.Add((obj, Time.time + delay));
		}

		/// <summary>
		/// No OnDisable or OnDestroy is sent, though Unity calls them on each destroyed script.
		/// </summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) { c.destroyed = true; if (c is MonoBehaviour mb) behaviours.Remove(mb); }
				go.transform.parentField?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour mb) behaviours.Remove(mb);
			}
			obj.destroyed = true;
		}

		// ---- scenes ----

		// LoadLevel replaces the scene at the end of this frame, LoadLevelAsync a moment later.
		internal static void RequestScene(string name, AsyncOperation op)
		{
			pendingScene = name;
			pendingOperation = op;
			sceneFrame = frameCount + (op == null ? 0 : AsyncLoadFrames);
		}

		static void LoadPendingScene()
		{
			string name = pendingScene;
			AsyncOperation op = pendingOperation;
			pendingScene = null;
			pendingOperation = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.persistent) DestroyNow(go);
			contacts.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
			Layout.LoadScene(name);
			if (op != null) op.isDone = true;
		}
	}
}
