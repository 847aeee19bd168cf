// What every test starts from: level 0 loaded through the example, and the few look-ups the tests share.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play
{
	/// <summary>
	/// The console is process-wide and the stats are static, so tests must not run in parallel.
	/// </summary>
	protected readonly StringWriter console = new StringWriter();

	protected Play()
	{
		System.Console.SetOut(console);
		// The stats are static and would carry over from the last test, so they are zeroed before
		// the level loads.
		GameController.stealthy = 0;
		GameController.scary = 0;
		GameController.cute = 0;
		Example.Start();
	}

	/// <summary>
	/// Looked up on every use, so a level loaded again yields its new controller.
	/// </summary>
	protected static GameController Controller
	{
		get { return GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>(); }
	}

	protected static GameObject Monster
	{
		get { return GameObject.FindGameObjectWithTag("Player"); }
	}

	protected static Hero Hero
	{
		get { return Controller.hero.GetComponent<Hero>(); }
	}

	protected static GameObject[] Boxes
	{
		get { return GameObject.FindGameObjectsWithTag("box"); }
	}

	// Cancels the tutorial, so that the game starts; with parts named, every box holds one of them.
	protected static void Cancel(params string[] parts)
	{
		// The box prefab is narrowed before cancel lays the boxes. A name not among its contents
		// makes First throw.
		BoxBehavior box = Controller.box.GetComponent<BoxBehavior>();
		if (parts.Length > 0)
			box.possibleContents = parts.Select(part => box.possibleContents.First(content => content.name == part)).ToArray();
		Example.Command("cancel");
	}

	// The monster steps from the tile right of a box into it.
	protected static void Open(GameObject box)
	{
		Monster.transform.position = new Vector3(box.transform.position.x + 1, box.transform.position.y, 0);
		Example.Command("left");
	}

	// The monster walks into the left wall: a turn that meets no box.
	protected static void Bump()
	{
		// Row 0 one tile right of the leftmost wall, so the step left hits it.
		Monster.transform.position = new Vector3(LeftWall + 1, 0, 0);
		Example.Command("left");
	}

	// The turn of the hero's arrival, and its warning closed: the hero's panel shows.
	protected static void MeetTheHero()
	{
		// With all warnings sent and no turns left, the bump is the hero's arrival turn.
		Controller.warningsSent = 3;
		Controller.endGame = 0;
		Bump();
		Example.Command("ok");
	}

	protected static float LeftWall
	{
		get { return GameObject.FindGameObjectsWithTag("wall").Min(wall => wall.transform.position.x); }
	}

	protected static string Shown(GameObject holder)
	{
		// The first Text on the holder or its children.
		return holder.GetComponentInChildren<Text>().text;
	}

	/// <summary>
	/// Takes the hex without a leading '#', as the tests write it.
	/// </summary>
	protected static Color Colour(string hex)
	{
		Color colour = new Color();
		Color.TryParseHexString(hex, ref colour);
		return colour;
	}
}
