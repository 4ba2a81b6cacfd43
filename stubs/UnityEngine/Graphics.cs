// Stand-in for the Unity engine: rendering, sound and animation, not rebuilt. Cameras project
// straight along their forward axis, textures are a blank screen, GUI draws are kept as a list,
// AudioSource keeps what it was asked to play, Animator stores its parameters and sends the
// animation events its layout lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, where Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Camera : Behaviour
	{
		// Screen pixels per world unit of the straight projection.
		const float PixelsPerUnit = 50f;

		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public RenderTexture targetTexture { get; set; }
		public float[] layerCullDistances { get; set; } = new float[32];

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineLoop.SceneObjects())
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// <summary>
		/// Returns main here, while Unity gives the camera that is rendering at that moment.
		/// </summary>
		public static Camera current { get { return main; } }

		/// <summary>
		/// Draws nothing, unlike Unity, which renders the camera's view into its target.
		/// </summary>
		public void Render() { }

		/// <summary>
		/// orthographic and orthographicSize are ignored here, so both camera modes project alike.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) * PixelsPerUnit,
				Screen.height / 2f + Vector3.Dot(d, transform.up) * PixelsPerUnit, Vector3.Dot(d, transform.forward));
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 origin = transform.position + transform.right * ((position.x - Screen.width / 2f) / PixelsPerUnit)
				+ transform.up * ((position.y - Screen.height / 2f) / PixelsPerUnit);
			return new Ray(origin, transform.forward);
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		/// <summary>
		/// Does nothing here; in Unity it shifts the named texture on the material.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; } = new Material();
		public Material[] materials { get { return new[] { material }; } }
	}

	public class MeshRenderer : Renderer { }

	// A blank effect: it emits nothing, so it is never alive.
	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool IsAlive() { return false; }
	}

	public enum TextureFormat { RGB24 }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class Texture : Object
	{
		public int width { get; set; } = 1;
		public int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

		/// <summary>
		/// Copies nothing, unlike Unity, which reads pixels from the active render target, so the
		/// texture stays blank.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }

		// A valid PNG of a black RGB image of this size.
		public byte[] EncodeToPNG()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			MemoryStream header = new MemoryStream();
			WriteInt(header, width);
			WriteInt(header, height);
			header.Write(new byte[] { 8, 2, 0, 0, 0 });
			WriteChunk(png, "IHDR", header.ToArray());
			MemoryStream pixels = new MemoryStream();
			using (ZLibStream z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
			{
				byte[] row = new byte[1 + width * 3];
				for (int y = 0; y < height; y++) z.Write(row);
			}
			WriteChunk(png, "IDAT", pixels.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteInt(Stream s, int value)
		{
			s.Write(new[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value });
		}

		static void WriteChunk(Stream s, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			data.CopyTo(body, 4);
			WriteInt(s, data.Length);
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			WriteInt(s, (int)~crc);
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class GUITexture : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public static class GUI
	{
		internal static readonly List<string> draws = new List<string>();

		public static void DrawTexture(Rect position, Texture image) { draws.Add((image == null ? "null" : image.name) + " " + position); }
		/// <summary>
		/// scaleMode is ignored, and the draw is only recorded.
		/// </summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		internal readonly List<string> oneShots = new List<string>();

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public float volume { get; set; } = 1f;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop here, while in Unity it turns false when a non-looping
		/// clip ends.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Records the clip name, keeping the last five, instead of playing a sound.
		/// </summary>
		public void PlayOneShot(AudioClip clip)
		{
			oneShots.Add(clip == null ? "null" : clip.name);
			if (oneShots.Count > 5) oneShots.RemoveAt(0);
		}
	}

	public class Animator : Behaviour
	{
		internal readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		[NonSerialized] List<AnimationEvent> events = new List<AnimationEvent>();

		class AnimationEvent
		{
			public string boolName, method;
			public float every, next;
			public bool on;
		}

		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }

		// Layout: "events": {"IsAttack1": ["deliverAttack", 0.3]} or a list of such pairs per bool.
		internal void SetEvents(JsonElement spec)
		{
			events = new List<AnimationEvent>();
			foreach (JsonProperty p in spec.EnumerateObject())
			{
				List<JsonElement> pairs = new List<JsonElement>();
				if (p.Value[0].ValueKind == JsonValueKind.Array) foreach (JsonElement e in p.Value.EnumerateArray()) pairs.Add(e);
				else pairs.Add(p.Value);
				foreach (JsonElement e in pairs)
					events.Add(new AnimationEvent { boolName = p.Name, method = e[0].GetString(), every = e[1].GetSingle() });
			}
		}

		internal void CopyEventsFrom(Animator other)
		{
			events = new List<AnimationEvent>();
			foreach (AnimationEvent e in other.events)
				events.Add(new AnimationEvent { boolName = e.boolName, method = e.method, every = e.every });
		}

		// While its bool is true an event is sent every `every` seconds, as a looping clip would;
		// an event at 0 is sent once when the bool turns true.
		internal void Tick(float now)
		{
			foreach (AnimationEvent e in events)
			{
				if (!GetBool(e.boolName)) { e.on = false; continue; }
				if (!e.on) { e.on = true; e.next = now + e.every; }
				if (now + 1e-4f >= e.next)
				{
					e.next = e.every > 0 ? e.next + e.every : float.PositiveInfinity;
					gameObject.SendMessage(e.method);
				}
			}
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	public class RectTransform : Component
	{
		public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
	}
}
