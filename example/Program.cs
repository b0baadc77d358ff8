// The host: plays the engine's part for the game's scripts. It registers the scenes, starts on
// MainMenu and runs frames of 1/30 s, taking one typed command a line from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Run(line);
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
			{
				Console.WriteLine("can't read: " + line);
			}
		}
	}

	public static void Start()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Scenes.Register();
		Application.LoadLevel(0);
		Frames(2);
	}

	/// <summary>
	/// Runs frames of 1/30 s; two after a load or a click let a scene that it loads start.
	/// </summary>
	static void Frames(int count)
	{
		for (int i = 0; i < count && !Engine.quit; i++) Engine.Step(1f / 30f);
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string command = words[0];
		string name = command == "speed" ? "Bus0" + HelperClass.vehicleIndex : words.Length > 1 ? words[1] : null;
		GameObject target = name != null ? GameObject.Find(name) : null;
		if (target == null && (command == "click" || command == "move" || command == "speed" || command == "show" && name != null))
		{
			Console.WriteLine("no object " + name);
			return;
		}
		switch (command)
		{
			case "load":
				Application.LoadLevel(words[1]);
				Frames(2);
				break;
			case "click":
				target.SendMessage(words[2]);
				Frames(2);
				break;
			case "wait":
				Frames((int)Math.Round(float.Parse(words[1]) * 30f));
				break;
			case "speed":
				target.GetComponent<RCCCarControllerV2>().speed = float.Parse(words[1]);
				break;
			case "move":
				target.transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]), float.Parse(words[4]));
				break;
			case "show":
				Show(target);
				break;
			case "quit":
				Engine.quit = true;
				break;
			default:
				Console.WriteLine("unknown command " + command);
				break;
		}
	}

	/// <summary>
	/// Prints the scene, the time scale and the PlayerPrefs, then each active object (or the one
	/// given) with its position and its components' public fields of simple types.
	/// </summary>
	static void Show(GameObject only)
	{
		Console.WriteLine("scene " + Application.loadedLevelName + " (" + Application.loadedLevel + "), timeScale " + Time.timeScale);
		Console.WriteLine("prefs: " + (File.Exists(PlayerPrefs.path) ? string.Join(" ", File.ReadAllLines(PlayerPrefs.path)) : ""));
		foreach (GameObject obj in only != null ? new[] { only } : Engine.objects.Where(g => g.activeInHierarchy).ToArray())
		{
			string line = obj.name + " " + obj.transform.position;
			foreach (Component component in obj.GetComponents<Component>().Skip(1))
				line += " | " + component.GetType().Name + string.Concat(component.GetType().GetFields()
					.Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Material))
					.Select(f => " " + f.Name + "=" + Text(f.GetValue(component))));
			Console.WriteLine(line);
		}
	}

	static string Text(object value) => value is Material material ? material.name + "(alpha " + material.color.a + ")" : value is float f ? f.ToString("0.##") : value + "";
}
