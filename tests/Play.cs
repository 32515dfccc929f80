// Runs the player as its own process, as a person would: a level, commands on standard input, its own PlayerPrefs folder.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = false, MaxParallelThreads = 2)]

public static class Play
{
	public static string NewPrefs()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	// Plays the commands from the level; returns everything the player printed.
	public static string Run(string level, string commands, string prefs = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Player.dll") + (level == null ? "" : " \"" + level + "\""))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		start.Environment["UNITY_PREFS_DIR"] = prefs ?? NewPrefs();
		using (Process p = Process.Start(start))
		{
			p.StandardInput.Write(commands.Replace("; ", "\n") + "\n");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd() + p.StandardError.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	// Each part appears in the output after the one before it.
	public static void InOrder(string output, params string[] parts)
	{
		int at = 0;
		foreach (string part in parts)
		{
			int i = output.IndexOf(part, at, StringComparison.Ordinal);
			Assert.True(i >= 0, "missing, in order: " + part + "\n" + output);
			at = i + part.Length;
		}
	}
}
