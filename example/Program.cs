// The example: it does Unity's part for the game. It loads level 0, runs its frames, takes typed commands
// for the keys and buttons, one a line, and prints what the screen would show that changed.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Example
{
	private static readonly string[] keys = { "up", "down", "left", "right", "return" };
	private static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();
	private static Vector3 cameraAt;

	public static void Main()
	{
		Start();
		Show();
		for (string command = Console.ReadLine(); command != null && command.Trim() != "quit"; command = Console.ReadLine())
		{
			Command(command.Trim());
			Show();
		}
	}

	// Loads level 0 and runs its first frame.
	public static void Start()
	{
		Host.RegisterLevelZero(Level.Build);
		Application.LoadLevel(0);
		Host.Frame();
	}

	// A key pressed for one frame, or a shown button clicked and then one frame; a level loaded by it starts on one more.
	public static void Command(string command)
	{
		Level.Loaded = false;
		if (keys.Contains(command))
		{
			Host.Frame(command);
		}
		else if (Level.Buttons.TryGetValue(command, out (GameObject panel, string message) button) && button.panel.activeInHierarchy)
		{
			button.panel.SendMessage(button.message);
			Host.Frame();
		}
		else
		{
			Console.WriteLine("No key or shown button is called \"" + command + "\".");
			return;
		}

		if (Level.Loaded)
			Host.Frame();
	}

	// Each shown Text whose text or colour changed, and the camera's position when it moved.
	private static void Show()
	{
		foreach (Text text in Level.Texts)
		{
			string now = null;
			if (text.gameObject.activeInHierarchy && !string.IsNullOrEmpty(text.text))
				now = text.name + Colour(text.color) + ": " + text.text;
			if (now != null && (!shown.TryGetValue(text, out string before) || now != before))
				Console.WriteLine(now);
			shown[text] = now;
		}

		Vector3 at = GameObject.FindGameObjectWithTag("MainCamera").transform.position;
		if (at.x != cameraAt.x || at.y != cameraAt.y)
			Console.WriteLine("Camera: " + at.x + ", " + at.y);
		cameraAt = at;
	}

	private static string Colour(Color color)
	{
		if (color.a == 0)
			return string.Empty;
		return " (" + string.Concat(new[] { color.r, color.g, color.b, color.a }.Select(part => ((int)Math.Round(part * 255)).ToString("X2"))) + ")";
	}
}
