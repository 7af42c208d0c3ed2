// The host program: does Unity's part. It registers the scenes built from the game's classes,
// loads the first one and runs frames as the typed commands ask (see the README).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Engine.LoadLevel(args.Length > 0 ? args[0] : "splash");
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
		{
			try { Commands.Run(line); }
			catch (Exception e) { Console.WriteLine("Error: " + line + ": " + e.Message); }
		}
		return 0;
	}
}

public static class Commands
{
	public static void Run(string line)
	{
		var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		GameObject target = null;
		if (words.Length > 1 && words[0] != "wait" && words[0] != "key" && words[0] != "swipe" && words[0] != "focus" && words[0] != "seed")
		{
			target = Engine.Find(words[1]);
			if (target == null) { Console.WriteLine("No object named " + words[1]); return; }
		}
		switch (words[0])
		{
			case "wait": Engine.Frames(Number(words[1])); break;
			case "key": Engine.Frame((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); break;
			case "tap": Engine.Frame(null, Touch(TouchPhase.Began, 0, 0)); Engine.Frame(null, Touch(TouchPhase.Ended, 0, 0)); break;
			case "swipe": Swipe(words[1], Number(words[2])); break;
			case "click": Component<Button>(target).OnPointerClick(new PointerEventData(null)); break;
			case "slider": Component<Slider>(target).value = Number(words[2]); break;
			case "toggle": Component<Toggle>(target).isOn = words[2] == "on"; break;
			case "focus": Engine.SendToAll("OnApplicationFocus", words[1] == "on"); break;
			case "move": target.transform.position = new Vector3(Number(words[2]), Number(words[3])); break;
			case "show": Console.WriteLine(Describe(target)); break;
			case "seed": UnityEngine.Random.seed = int.Parse(words[1]); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("Unknown command: " + line); break;
		}
	}

	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	static T Component<T>(GameObject go) where T : Component
	{
		var c = go.GetComponent<T>();
		if (c == null) throw new ArgumentException(go.name + " has no " + typeof(T).Name);
		return c;
	}

	static Touch Touch(TouchPhase phase, float dx, float dy) { return new Touch { phase = phase, deltaPosition = new Vector2(dx, dy) }; }

	/// <summary>One touch begins, moves 10 pixels a frame that way for the given seconds, then ends.</summary>
	static void Swipe(string direction, float seconds)
	{
		float dx = direction == "left" ? -10 : direction == "right" ? 10 : 0;
		float dy = direction == "down" ? -10 : direction == "up" ? 10 : 0;
		Engine.Frame(null, Touch(TouchPhase.Began, 0, 0));
		for (int i = 0; i < Math.Round(seconds / Engine.FrameTime); i++) Engine.Frame(null, Touch(TouchPhase.Moved, dx, dy));
		Engine.Frame(null, Touch(TouchPhase.Ended, 0, 0));
	}

	public static string Describe(GameObject go)
	{
		var text = go.name + " at " + go.transform.position + (go.activeInHierarchy ? " active" : " inactive");
		var label = go.GetComponent<Text>();
		var slider = go.GetComponent<Slider>();
		var toggle = go.GetComponent<Toggle>();
		var button = go.GetComponent<Button>();
		if (label != null) text += " text \"" + label.text + "\"";
		if (slider != null) text += " value " + slider.value.ToString("0.00", CultureInfo.InvariantCulture);
		if (toggle != null) text += toggle.isOn ? " on" : " off";
		if (button != null) text += button.interactable ? " interactable" : " disabled";
		return text;
	}
}
