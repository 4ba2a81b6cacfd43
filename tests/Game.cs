// Runs the built host in a process of its own on a save folder, feeding it commands and returning
// what it printed, as a user at the keyboard would see it.
using System;
using System.Diagnostics;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game : IDisposable
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public Game(params string[] saved)
	{
		Directory.CreateDirectory(Folder);
		if (saved.Length > 0) File.WriteAllLines(Path.Combine(Folder, "prefs.txt"), saved);
	}

	// A veteran's save: the tutorial done and level 1 reached, so play starts unpaused.
	public static readonly string[] Veteran = { "tutorialDone=True", "gameStarted=True", "currentExpLevel=1", "expNeeded=32" };

	// From the main menu into the gameplay scene with the first animal, the challenge turned down.
	public string Play(params string[] commands)
	{
		return Run(new[] { "tap btn_Play", "tap btn_Play", "wait 1", "tap RejectBtn" }.Concat(commands).ToArray());
	}

	public string Run(params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Host.dll") + "\" \"" + Folder + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			WorkingDirectory = Folder,
		};
		using Process host = Process.Start(start);
		host.StandardInput.Write(string.Join("\n", commands.Append("quit")) + "\n");
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		host.WaitForExit();
		return output;
	}

	// The first line printed after the last time the command was given.
	public static string After(string output, string command)
	{
		return AfterEach(output, command).LastOrDefault() ?? "";
	}

	// The first line printed after each time the command was given.
	public static string[] AfterEach(string output, string command)
	{
		string[] lines = output.Split('\n');
		return Enumerable.Range(0, lines.Length - 1).Where(i => lines[i] == "> " + command).Select(i => lines[i + 1]).ToArray();
	}

	// A number a "show" line printed: fill=0.5, or the index-th part of position=(x, y, z).
	public static float Number(string line, string label, int index = 0)
	{
		Match m = Regex.Match(line, label + "=\\(?([-0-9.]+)(?:, ([-0-9.]+), ([-0-9.]+))?");
		return float.Parse(m.Groups[index + 1].Value, CultureInfo.InvariantCulture);
	}

	public string Saved(string key)
	{
		string line = File.ReadAllLines(Path.Combine(Folder, "prefs.txt")).FirstOrDefault(l => l.StartsWith(key + "="));
		return line?.Substring(key.Length + 1);
	}

	public void Dispose() { Directory.Delete(Folder, true); }
}
