// The start, doing the engine's part: loads MenuScene, then reads commands from standard input, one
// a line, and runs frames of 0.02 s between them. The save folder is the first argument, else the
// GAME_DATA environment variable, else ./save.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Main(string[] args)
	{
		// The conditional binds loosest, so a first argument wins whenever one is given, even an
		// empty one; only without arguments does it fall back to GAME_DATA and then to ./save
		// under the current directory.
		string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "save");
		Commands.Start(data);
		string line;
		// The loop ends on the first of three events: the engine has asked to quit, standard input
		// runs out (ReadLine gives null) or a command returns false. The quit check comes first,
		// so no further line is read once a frame has asked to quit.
		while (!EngineLoop.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line)) { }
	}
}

public static class Commands
{
	// An input is taken in the first frame after it; the second lets what it made start.
	const int InputFrames = 2;

	public static void Start(string dataFolder)
	{
		// Configure runs before LoadScene, and one frame follows it so the menu scene's objects
		// have started before the first command is read.
		EngineLoop.Configure(dataFolder);
		EngineLoop.LoadScene("MenuScene");
		EngineLoop.RunFrame();
	}

	// Runs one command; false once the game should end.
	public static bool Run(string line)
	{
		// The line splits into at most two words: the command and everything after it. This keeps
		// an object name with spaces whole, so "tap btn Play" gives the command tap and the
		// argument "btn Play".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # run no frames and are not echoed.
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		Console.WriteLine("> " + line.Trim());
		// The remainder can still carry spaces from between the two words, so it is trimmed again.
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
		case "tap": return Input(arg, go => EngineLoop.Tap(go, "click"));
		case "press": return Input(arg, go => EngineLoop.Tap(go, "down"));
		case "release": return Input(arg, go => EngineLoop.Tap(go, "up"));
		case "click": return Input(arg, EngineLoop.Click);
		case "key":
			// The key name matches KeyCode ignoring case; a name that is no KeyCode makes
			// Enum.Parse throw, and nothing here catches it.
			EngineLoop.Key(Enum.Parse<KeyCode>(arg, true));
			return Frames(InputFrames);
		case "stick":
			// The argument is "X Y", two numbers such as "stick 0 1", parsed with invariant
			// culture.
			string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			GameObject stick = GameObject.FindWithTag("Joystick");
			if (stick == null) Console.WriteLine("no joystick here");
			else stick.GetComponent<EasyMobileJoystick>().position = new Vector2(Number(xy[0]), Number(xy[1]));
			return Frames(InputFrames);
		// Seconds become whole frames at 0.02 s each, rounded, so "wait 0.5" runs 25 frames and
		// "wait 0.01" rounds 0.5 to even and runs none.
		case "wait": return Frames((int)Math.Round(Number(arg) / EngineLoop.FrameSeconds));
		case "show":
			GameObject shown = EngineLoop.FindObject(arg);
			Console.WriteLine(shown == null ? "no object " + arg : Describe(shown));
			return true;
		case "gui":
			foreach (string draw in EngineLoop.GuiDraws) Console.WriteLine("draw " + draw);
			return true;
		case "quit": return false;
		default:
			Console.WriteLine("unknown command " + words[0]);
			return true;
		}
	}

	/// <summary>
	/// A name that finds no object is reported and runs no frames; the command still returns true.
	/// </summary>
	static bool Input(string name, Action<GameObject> act)
	{
		GameObject go = EngineLoop.FindObject(name);
		if (go == null) { Console.WriteLine("no object " + name); return true; }
		act(go);
		return Frames(InputFrames);
	}

	/// <summary>
	/// This stops early once quit is requested, and its false return ends the read loop in Main.
	/// </summary>
	static bool Frames(int count)
	{
		for (int i = 0; i < count && !EngineLoop.QuitRequested; i++) EngineLoop.RunFrame();
		return !EngineLoop.QuitRequested;
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// This builds one line: name, active state, position and rotation first, then one part for
	/// each listed component the object has, always in this order.
	/// </summary>
	static string Describe(GameObject go)
	{
		List<string> parts = new List<string> { go.name + ": active=" + go.activeInHierarchy, "position=" + go.transform.position, "rotation=" + go.transform.eulerAngles };
		Text text = go.GetComponent<Text>();
		// Newlines are escaped so a multi-line label stays on one output line.
		if (text != null) parts.Add("text=\"" + text.text.Replace("\n", "\\n") + "\"");
		Image image = go.GetComponent<Image>();
		if (image != null) parts.Add(string.Format(CultureInfo.InvariantCulture, "fill={0:F3} sprite={1}", image.fillAmount, image.sprite == null ? "none" : image.sprite.name));
		Slider slider = go.GetComponent<Slider>();
		if (slider != null) parts.Add(string.Format(CultureInfo.InvariantCulture, "slider={0:F3}", slider.value));
		Toggle toggle = go.GetComponent<Toggle>();
		if (toggle != null) parts.Add("toggle=" + toggle.isOn);
		CanvasGroup group = go.GetComponent<CanvasGroup>();
		if (group != null) parts.Add(string.Format(CultureInfo.InvariantCulture, "alpha={0:F2} interactable={1}", group.alpha, group.interactable));
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) parts.Add("renderer=" + renderer.enabled);
		Animator animator = go.GetComponent<Animator>();
		if (animator != null)
		{
			List<string> on = new List<string>();
			// Only the animator bools that are true are listed, space-separated.
			foreach (KeyValuePair<string, bool> b in animator.bools) if (b.Value) on.Add(b.Key);
			parts.Add("animator=[" + string.Join(" ", on) + "]");
		}
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null) parts.Add("audio=" + (audio.clip == null ? "none" : audio.clip.name) + " playing=" + audio.isPlaying + " mute=" + audio.mute + " oneshots=[" + string.Join(" ", audio.oneShots) + "]");
		return string.Join(" ", parts);
	}
}
