using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as Main does, with empty PlayerPrefs in a temporary file and the output
/// caught, and types commands as a user would.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string prefs = Path.GetTempFileName();
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Console.SetOut(output);
		PlayerPrefs.path = prefs;
		Advertisement.ready = AdColony.available = true;
		Advertisement.result = ShowResult.Finished;
		Advertisement.loading.Clear();
		Restart();
	}

	/// <summary>
	/// A new start of the program, keeping the PlayerPrefs.
	/// </summary>
	protected void Restart()
	{
		MusicManager.instance = null;
		HelperClass.vehicleIndex = 1;
		GamePlayManager.steer = false;
		Program.Start();
	}

	protected static void Type(params string[] lines)
	{
		foreach (string line in lines) Program.Run(line);
	}

	protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static bool Shown(string name) => GameObject.Find(name) != null;

	protected int Count(string text) => output.ToString().Split(text).Length - 1;

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
