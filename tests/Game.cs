// Runs the built host in a process of its own on a save folder, feeding it commands and returning
// what it printed, as a user at the keyboard would see it.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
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

	// The line a "show NAME" command printed, the last one when there are several.
	public static string Shown(string output, string name)
	{
		return output.Split('\n').Last(l => l.StartsWith(name + ":") || l.StartsWith(name + "(Clone):"));
	}

	public string Saved(string key)
	{
		string line = File.ReadAllLines(Path.Combine(Folder, "prefs.txt")).FirstOrDefault(l => l.StartsWith(key + "="));
		return line?.Substring(key.Length + 1);
	}

	public void Dispose() { Directory.Delete(Folder, true); }
}
