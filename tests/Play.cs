// Runs the example as a player would: a new process with its own prefs file, the commands as
// arguments, and what it prints.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Play
{
	public List<string> Lines = new List<string>();
	public string PrefsFile = Path.GetTempFileName();

	// Prefs given as "key=value" pairs are saved before the game starts.
	public Play(params string[] prefs)
	{
		File.WriteAllLines(PrefsFile, prefs.Select(p => p.Replace('=', '\t')));
	}

	public Play Run(params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
		start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
		start.ArgumentList.Add("--prefs");
		start.ArgumentList.Add(PrefsFile);
		foreach (string c in commands) start.ArgumentList.Add(c);
		using (Process p = Process.Start(start))
		{
			Lines = p.StandardOutput.ReadToEnd().Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Length > 0).ToList();
			p.WaitForExit();
		}
		Assert.DoesNotContain(Lines, l => l.StartsWith("[error]"));
		return this;
	}

	public string Pref(string key)
	{
		return File.ReadAllLines(PrefsFile).Where(l => l.StartsWith(key + "\t")).Select(l => l.Substring(key.Length + 1)).FirstOrDefault();
	}

	// Lines printed after the given command ran.
	public List<string> After(string command)
	{
		int i = Lines.LastIndexOf("> " + command);
		return Lines.Skip(i + 1).ToList();
	}

	// The in-process tests share the game's statics: LoadSave's records and LevelMain's values,
	// taken before any test runs the game in process, start as in a new run.
	static readonly Dictionary<FieldInfo, object> fresh = typeof(LoadSave).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
		.Concat(typeof(LevelMain).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral).ToDictionary(f => f, f => Copy(f.GetValue(null)));

	static object Copy(object value) { Array a = value as Array; return a == null ? value : a.Clone(); }

	public static void ResetStatics()
	{
		foreach (KeyValuePair<FieldInfo, object> f in fresh) f.Key.SetValue(null, Copy(f.Value));
	}

	public bool Has(string line) { return Lines.Contains(line); }
	public bool HasStart(string prefix) { return Lines.Any(l => l.StartsWith(prefix)); }
}
