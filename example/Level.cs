// Level 0: what the game's scene would hold, built in code with the game's own scripts.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Stats = MonsterPart.Stats;
using Locations = MonsterPart.Locations;

/// <summary>
/// Builds level 0 in code: a camera, a Game Controller whose fields take prefabs and displays,
/// three panels that start hidden, and a tutorial panel that stays shown, each panel's script wired
/// to its labels and buttons. Prefab and Part make the originals and take them out of the scene, so
/// they are only there to be copied. Every label goes into Texts and every button into Buttons,
/// which Example reads to print changed text and to turn typed commands into messages. Example
/// registers Build as level 0, so it runs on each load after the scene is emptied.
/// </summary>
public static class Level
{
	// Each button by the command that clicks it: the panel that shows it, and the message it sends that panel.
	public static readonly Dictionary<string, (GameObject panel, string message)> Buttons = new Dictionary<string, (GameObject panel, string message)>();
	/// <summary>
	/// Every label's Text, in the order Build made them; Example.Show walks this list to print what
	/// changed.
	/// </summary>
	public static readonly List<Text> Texts = new List<Text>();
	/// <summary>
	/// Example.Command sets this false before each command and runs one more frame when a load has
	/// set it true again.
	/// </summary>
	public static bool Loaded;

	public static void Build()
	{
		// Both collections are static and outlive a reload, so they are emptied first or they
		// would keep the objects of the scene that was thrown away.
		Buttons.Clear();
		Texts.Clear();
		Loaded = true;

		// Tagged MainCamera so that Example.Show can find it by tag to print its position.
		GameObject mainCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		mainCamera.transform.position = new Vector3(0, 0, -10);
		mainCamera.AddComponent<Camera>();

		GameController controller = new GameObject("Game Controller") { tag = "GameController" }.AddComponent<GameController>();
		// Floor is the only one of these prefabs with no collider, so a Physics2D.Linecast passes
		// through it but stops at walls, boxes and the player.
		controller.floor = Prefab("Floor", "Untagged", false);
		controller.wall = Prefab("Wall", "wall", true);
		// The basic parts have strength 0, while every part a box can hold has strength 1 to 5.
		controller.basicEyes = Part("Basic Eyes", Stats.Stealth, 0, "a pair of basic eyes", Locations.Eyes);
		controller.basicMouth = Part("Basic Mouth", Stats.Scariness, 0, "a basic mouth", Locations.Mouth);
		controller.basicFeet = Part("Basic Feet", Stats.Cuteness, 0, "a pair of basic feet", Locations.Feet);

		controller.box = Prefab("Box", "box", true);
		BoxBehavior box = controller.box.gameObject.AddComponent<BoxBehavior>();
		// A blank sprite that carries only a name.
		box.openBoxSprite = new Sprite { name = "Open Box" };
		box.possibleContents = new[]
		{
			Part("Tiny Bow", Stats.Cuteness, 2, "a tiny pink bow", Locations.Hat),
			Part("Glowing Eyes", Stats.Scariness, 3, "glowing red eyes", Locations.Eyes),
			Part("Huge Eyes", Stats.Cuteness, 4, "huge shiny eyes", Locations.Eyes),
			Part("Fangs", Stats.Scariness, 5, "a mouth full of fangs", Locations.Mouth),
			Part("Claws", Stats.Scariness, 4, "long, grabby claws", Locations.Arms),
			Part("Padded Paws", Stats.Stealth, 3, "soft padded paws", Locations.Feet),
			Part("Shadow Cloak", Stats.Stealth, 5, "a shadowy cloak", Locations.Coat),
			Part("Fluffy Fur", Stats.Cuteness, 1, "a coat of fluffy fur", Locations.Coat),
		};

		controller.player = Prefab("Monster", "Player", true);
		controller.player.gameObject.AddComponent<MonsterBehavior>();

		controller.firstWarning = 10;
		controller.secondWarning = 20;
		controller.thirdWarning = 30;
		controller.endGame = 40;

		// Displays with a null parent are root objects, so they stay active whatever panel is
		// shown or hidden.
		controller.infoDisplay = Display("Info display", null, "");
		controller.stealthyDisplay = Display("Stealthy display", null, "Stealthy: no");
		controller.scaryDisplay = Display("Scary display", null, "Scary: no");
		controller.cuteDisplay = Display("Cute display", null, "Cute: no");
		controller.assessmentDisplay = Display("Assessment display", null, "");
		controller.timeInfo = Display("Time display", null, "");

		GameObject decisionPanel = new GameObject("Decision Panel");
		Decision decision = decisionPanel.AddComponent<Decision>();
		decision.choiceInfo = Display("Choice text", decisionPanel, "");
		decision.statInfo = Display("Stat text", decisionPanel, "");
		GameObject partImage = Child("Part Image", decisionPanel);
		// While the decision panel is inactive, FindGameObjectWithTag skips this object, so it can
		// only be found by tag after the panel is shown.
		partImage.tag = "partimage";
		partImage.AddComponent<Image>();
		Button("yes", decisionPanel, "DecideYes", "Yes");
		Button("no", decisionPanel, "DecideNo", "No");
		// Hidden after its children are built: its buttons are not clickable from Example, and its
		// scripts get no Start or Update until it is shown again.
		decisionPanel.SetActive(false);
		controller.decisionBox = decisionPanel;

		GameObject heroPanel = new GameObject("Hero Panel");
		Hero hero = heroPanel.AddComponent<Hero>();
		Button("scary", heroPanel, "AmScary", "Scary");
		Button("stealthy", heroPanel, "AmStealthy", "Stealthy");
		Button("cute", heroPanel, "AmCute", "Cute");
		heroPanel.SetActive(false);
		controller.hero = heroPanel;

		GameObject warningPanel = new GameObject("Warning Panel");
		Verification verification = warningPanel.AddComponent<Verification>();
		// Label rather than Display, so this text has no Infotext.
		verification.myWarning = Label("Warning text", warningPanel, "");
		verification.myButton = Button("ok", warningPanel, "Verified", "OK");
		// The hero panel and the warning panel each hold the other, so the hero panel is built
		// first to be there when this one is wired.
		verification.hero = heroPanel;
		hero.verificationBox = warningPanel;
		warningPanel.SetActive(false);
		controller.verificationBox = warningPanel;

		GameObject tutorialPanel = new GameObject("Tutorial Panel");
		TutorialScript tutorial = tutorialPanel.AddComponent<TutorialScript>();
		tutorial.controller = controller.gameObject;
		tutorial.myText = Label("Story text", tutorialPanel, "");
		// Its label text is empty, so Example.Show prints nothing for it until a script sets one.
		tutorial.myContinue = Button("continue", tutorialPanel, "ContinueTutorial", "");
		tutorial.myCancel = Button("cancel", tutorialPanel, "EndTutorial", "Cancel");
	}

	// A prefab with a blank sprite, and a collider when it is solid.
	private static Transform Prefab(string name, string tag, bool solid)
	{
		// The tag is set on the original so that Instantiate copies it to every clone.
		GameObject prefab = new GameObject(name) { tag = tag };
		prefab.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
		if (solid)
			prefab.AddComponent<BoxCollider2D>();
		// After this the object is out of the scene, so it gets no Start or Update and no Find or
		// Linecast sees it.
		Host.MakePrefab(prefab);
		return prefab.transform;
	}

	private static Transform Part(string name, Stats stat, int strength, string desc, Locations location)
	{
		Transform prefab = Prefab(name, "Untagged", false);
		MonsterPart part = prefab.gameObject.AddComponent<MonsterPart>();
		part.stat = stat;
		part.strength = strength;
		part.desc = desc;
		part.location = location;
		return prefab;
	}

	private static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		// A null parent leaves the child at the root of the scene.
		if (parent != null)
			child.transform.parent = parent.transform;
		return child;
	}

	private static GameObject Label(string name, GameObject parent, string text)
	{
		GameObject label = Child(name, parent);
		Text shown = label.AddComponent<Text>();
		shown.text = text;
		// Every label, including each button's inner label, is added here, so it can be printed.
		Texts.Add(shown);
		return label;
	}

	private static GameObject Display(string name, GameObject parent, string text)
	{
		GameObject display = Label(name, parent, text);
		display.AddComponent<Infotext>();
		return display;
	}

	// A button on a panel: the text inside it is named by the command that clicks it.
	private static GameObject Button(string command, GameObject panel, string message, string text)
	{
		GameObject button = Child(command + " button", panel);
		// The inner label is named "[command]", so printed button text shows the command to type,
		// as in "[yes]: Yes".
		Label("[" + command + "]", button, text);
		// A command used a second time would replace the earlier entry, leaving only the later
		// button clickable by that name.
		Buttons[command] = (panel, message);
		return button;
	}
}
