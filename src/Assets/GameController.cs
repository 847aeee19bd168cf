/*
 * Builds the level and runs the turn clock and the stat read-outs. StartGame lays a walled floor
 * of random size and scatters ten boxes on free tiles. It then rolls the hero, spawns the player
 * with three basic parts and places the camera. On each move MonsterBehavior calls
 * AdvanceTurnCounter, which raises three warnings in order and then the hero's arrival through
 * SendWarning. UpdateStatDisplays turns the static stealthy, scary and cute totals, which
 * MonsterBehavior writes, into labels and an overall verdict.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public Transform floor, wall, player, box, basicEyes, basicMouth, basicFeet;
	/// <summary>
	/// Running totals over attached parts, shared by every instance because they are static, and
	/// read by Decision, Hero and UpdateStatDisplays.
	/// </summary>
	public static int stealthy;
	public static int scary;
	public static int cute;
	public static bool tutorialComplete;
	/// <summary>
	/// Turn thresholds for the three warnings and the hero's arrival; warningsSent counts warnings
	/// shown so far, from 0 to 3.
	/// </summary>
	public int firstWarning, secondWarning, thirdWarning, endGame, warningsSent;

	public GameObject infoDisplay, stealthyDisplay, scaryDisplay, cuteDisplay, assessmentDisplay, decisionBox, verificationBox, timeInfo, hero;

	private int turns;

	private void StartGame()
	{
		// Integer Random.Range excludes the maximum, so minX and minY fall in -15 to -11 and maxX
		// and maxY in 10 to 14.
		int minX = Random.Range(-15, -10);
		int maxX = Random.Range(10, 15);
		int minY = Random.Range(-15, -10);
		int maxY = Random.Range(10, 15);

		// Floor covers minX..maxX by minY..maxY inclusive; side walls sit one column outside it,
		// while top and bottom walls go on rows minY and maxY themselves.
		for (int x = minX; x <= maxX; x++)
		{
			for (int y = minY; y <= maxY; y++)
			{
				Instantiate(floor, new Vector3(x, y, 0), Quaternion.identity);
				Instantiate(wall, new Vector3(minX - 1, y, 0), Quaternion.identity);
				Instantiate(wall, new Vector3(maxX + 1, y, 0), Quaternion.identity);
			}

			Instantiate(wall, new Vector3(x, minY, 0), Quaternion.identity);
			Instantiate(wall, new Vector3(x, maxY, 0), Quaternion.identity);
		}

		int boxesPlaced = 0;
		int randX, randY;
		Vector3 pos;
		Transform newBox;

		// Draws until ten boxes are placed, with no limit on attempts; candidates span
		// minX..maxX-1 and minY..maxY-1 and are skipped when a wall or box collider covers them.
		while (boxesPlaced < 10)
		{
			randX = Random.Range(minX, maxX);
			randY = Random.Range(minY, maxY);
			pos = new Vector3(randX, randY, 0);

			if (IsTileEmpty(new Vector2(randX, randY)))
			{
				newBox = Instantiate(box, pos, Quaternion.identity) as Transform;
				newBox.SendMessage("UpdateDecisionBox", decisionBox);

				Debug.Log("Making a new box at " + randX + ", " + randY + ".");

				boxesPlaced++;
			}
		}

		Debug.Log("Setting up the hero.");

		// Level comes out 2 to 5; the class index 0 to 5 reaches all six Profession values in
		// declared order.
		hero.GetComponent<Hero>().myLevel = Random.Range(2,6);
		hero.GetComponent<Hero>().myClass = (Hero.Profession)Random.Range(0,6);

		Debug.Log("Hero is a level " + hero.GetComponent<Hero>().myLevel + " " + hero.GetComponent<Hero>().myClass + ".");

		Debug.Log("Setting up the player.");

		// Place the player.
		int rPlayX = Random.Range(minX + 1, maxX + 1);
		// X spans minX+1..maxX and Y spans minY+1..maxY-1.
		int rPlayY = Random.Range(minY + 1, maxY);
		// The prefab field is replaced by the spawned instance, which SendWarning later uses to
		// pause input.
		player = Instantiate(player, new Vector3(rPlayX, rPlayY, 0), Quaternion.identity) as Transform;

		// Attach some basic parts.
		player.SendMessage("AttachPartFast", basicEyes);
		player.SendMessage("AttachPartFast", basicFeet);
		player.SendMessage("AttachPartFast", basicMouth);

		// Move the camera.
		GameObject mainCam = GameObject.FindGameObjectWithTag("MainCamera");
		// The camera starts over this controller's position; the Camera component then follows the
		// player each frame.
		mainCam.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, mainCam.transform.position.z);
	}

	private bool IsTileEmpty(Vector2 thisPlace)
	{
		// Every object tagged wall or box needs a BoxCollider2D; the point is tested at z 0
		// against each collider's bounds, returning false on the first hit.
		string[] checkTags = {"wall", "box"};
		foreach (string checkTag in checkTags)
		{
			GameObject[] checks = GameObject.FindGameObjectsWithTag(checkTag);

			foreach (GameObject check in checks)
			{
				if (check.GetComponent<BoxCollider2D>().bounds.Contains(thisPlace))
					return false;
			}
		}

		return true;
	}

	public void AdvanceTurnCounter()
	{
		// The turn counts even while the decision panel is open, but no warning shows then; since
		// the box opens before the turn advances, a warning due that turn waits.
		turns++;
		Debug.Log(turns + " turns have elapsed.");
		
		if (decisionBox.activeInHierarchy)
			return;

		// The else-if chain with warningsSent allows at most one warning per turn, in order: with
		// firstWarning 10 and secondWarning 10, turn 10 shows the first and the second waits for
		// turn 11.
		if (turns >= firstWarning && warningsSent < 1)
		{
			Debug.Log("FIRST WARNING");
			SendWarning("The dungeon falls quiet.\nSomewhere, a hero is coming.", "I knew this would happen.", "It's worryingly quiet.", "FFE114");
			warningsSent++;
		}
		else if (turns >= secondWarning && warningsSent < 2)
		{
			string footsteps = string.Empty;

			Debug.Log("SECOND WARNING");

			switch (hero.GetComponent<Hero>().myClass)
			{
				case Hero.Profession.Rogue:
					footsteps = "a light tread";
					break;
				case Hero.Profession.Ranger:
					footsteps = "a light tread";
					break;
				case Hero.Profession.Cleric:
					footsteps = "the swish of robes";
					break;
				case Hero.Profession.Wizard:
					footsteps = "the swish of robes";
					break;
				case Hero.Profession.Warrior:
					footsteps = "booted feet";
					break;
				case Hero.Profession.Bard:
					footsteps = "booted feet";
					break;
			}

			SendWarning("You hear " + footsteps + " on the stairs.", "Uh oh.", "Not much time left.", "FFE114");
			warningsSent++;
		}
		else if (turns >= thirdWarning && warningsSent < 3)
		{
			Debug.Log("THIRD WARNING");

			string battleCries = string.Empty;

			switch (hero.GetComponent<Hero>().myClass)
			{
				case Hero.Profession.Rogue:
					battleCries = "...not much, actually. But what you don't hear is";
					break;
				case Hero.Profession.Ranger:
					battleCries = "zipping arrows";
					break;
				case Hero.Profession.Cleric:
					battleCries = "a dolorous chant, and it's";
					break;
				case Hero.Profession.Wizard:
					battleCries = "the zorch of lightning bolts";
					break;
				case Hero.Profession.Warrior:
					battleCries = "the clash of swords";
					break;
				case Hero.Profession.Bard:
					battleCries = "a poorly tuned lute";
					break;
			}

			SendWarning("You hear " + battleCries + " coming this way!", "NOT PANICKING", "RUN! HURRY! GO!", "FFE114");
			warningsSent++;
		}
		else if (turns >= endGame)
		{
			// Not gated by warningsSent, so once reached it repeats on every later turn that gets
			// past the warning branches.
			Debug.Log("ENDGAME TRIGGERED");
			SendWarning(hero.GetComponent<Hero>().myName + ", a level " + hero.GetComponent<Hero>().myLevel + " " + hero.GetComponent<Hero>().myClass + ", comes into view!", "What are they gonna do?!?", "THE HERO HAS ARRIVED!", "FFE114");
			verificationBox.GetComponent<Verification>().finalWarning = true;
		}
	}

	private void SendWarning(string warnText, string buttonText, string infoText, string infoColor)
	{
		// Movement stays paused until something sets inPlayMode back to true.
		player.GetComponent<MonsterBehavior>().inPlayMode = false;

		verificationBox.SetActive(true);
		verificationBox.SendMessage("UpdateWarning", warnText);
		verificationBox.SendMessage("UpdateButton", buttonText);

		timeInfo.SendMessage("UpdateText", "Hero arrival:\n" + infoText);
		timeInfo.SendMessage("UpdateColor", infoColor);
	}
	
	private void UpdateInfoText(string thisText)
	{
		infoDisplay.SendMessage("UpdateText", thisText);
	}

	public void UpdateStatDisplays()
	{
		// Labels map 1-3 to index 1, 4-6 to 2, 7-9 to 3, 10-12 to 4 and above 12 to 5; a stat of 0
		// or below leaves its display unchanged.
		int assessment = 0;
		string[] assessmentColor = {"E6ECF2DE", "FF6A14", "FFE114", "BAE114", "00CE00", "FF00FF"};
		string[] assessmentStat = {"no", "a bit", "kinda", "yup", "VERY", "LIKE WHOA!!!"};
		string[] assessmentWords = {"This is not good. You might go splat.", "Could be better, but you might not go splat.", "Survival is looking more and more likely.", "You're starting to feel pretty confident.", "Heeeeeere hero hero hero!"};

		// Examine stealth level.
		if (stealthy > 0)
		{
			if (stealthy <= 3)
			{
				stealthyDisplay.SendMessage("UpdateColor", assessmentColor[1]);
				stealthyDisplay.SendMessage("UpdateText", "Stealthy: " + assessmentStat[1]);
			}
			else if (stealthy <= 6)
			{
				stealthyDisplay.SendMessage("UpdateColor", assessmentColor[2]);
				stealthyDisplay.SendMessage("UpdateText", "Stealthy: " + assessmentStat[2]);
			}
			else if (stealthy <= 9)
			{
				stealthyDisplay.SendMessage("UpdateColor", assessmentColor[3]);
				stealthyDisplay.SendMessage("UpdateText", "Stealthy: " + assessmentStat[3]);
			}
			else if (stealthy <= 12)
			{
				stealthyDisplay.SendMessage("UpdateColor", assessmentColor[4]);
				stealthyDisplay.SendMessage("UpdateText", "Stealthy: " + assessmentStat[4]);
			}
			else if (stealthy > 12)
			{
				stealthyDisplay.SendMessage("UpdateColor", assessmentColor[5]);
				stealthyDisplay.SendMessage("UpdateText", "Stealthy: " + assessmentStat[5]);
			}
		}

		// Examine scary level.
		if (scary > 0)
		{
			if (scary <= 3)
			{
				scaryDisplay.SendMessage("UpdateColor", assessmentColor[1]);
				scaryDisplay.SendMessage("UpdateText", "Scary: " + assessmentStat[1]);
			}
			else if (scary <= 6)
			{
				scaryDisplay.SendMessage("UpdateColor", assessmentColor[2]);
				scaryDisplay.SendMessage("UpdateText", "Scary: " + assessmentStat[2]);
			}
			else if (scary <= 9)
			{
				scaryDisplay.SendMessage("UpdateColor", assessmentColor[3]);
				scaryDisplay.SendMessage("UpdateText", "Scary: " + assessmentStat[3]);
			}
			else if (scary <= 12)
			{
				scaryDisplay.SendMessage("UpdateColor", assessmentColor[4]);
				scaryDisplay.SendMessage("UpdateText", "Scary: " + assessmentStat[4]);
			}
			else if (scary > 12)
			{
				scaryDisplay.SendMessage("UpdateColor", assessmentColor[5]);
				scaryDisplay.SendMessage("UpdateText", "Scary: " + assessmentStat[5]);
			}
		}

		// Examine cute level.
		if (cute > 0)
		{
			if (cute <= 3)
			{
				cuteDisplay.SendMessage("UpdateColor", assessmentColor[1]);
				cuteDisplay.SendMessage("UpdateText", "Cute: " + assessmentStat[1]);
			}
			else if (cute <= 6)
			{
				cuteDisplay.SendMessage("UpdateColor", assessmentColor[2]);
				cuteDisplay.SendMessage("UpdateText", "Cute: " + assessmentStat[2]);
			}
			else if (cute <= 9)
			{
				cuteDisplay.SendMessage("UpdateColor", assessmentColor[3]);
				cuteDisplay.SendMessage("UpdateText", "Cute: " + assessmentStat[3]);
			}
			else if (cute <= 12)
			{
				cuteDisplay.SendMessage("UpdateColor", assessmentColor[4]);
				cuteDisplay.SendMessage("UpdateText", "Cute: " + assessmentStat[4]);
			}
			else if (cute > 12)
			{
				cuteDisplay.SendMessage("UpdateColor", assessmentColor[5]);
				cuteDisplay.SendMessage("UpdateText", "Cute: " + assessmentStat[5]);
			}
		}

		// Which is highest?
		if (stealthy / 3 > assessment)
			assessment = stealthy / 3;
		if (scary / 3 > assessment)
			assessment = scary / 3;
		if (cute / 3 > assessment)
			assessment = cute / 3;
		// Verdict uses the highest stat divided by 3: stealthy 7, scary 2 and cute 13 give 2, 0
		// and 4, so 4; totals of 15 or more are clamped to 4, the last verdict.
		if (assessment >= assessmentWords.Length)
			assessment = assessmentWords.Length - 1;

		assessmentDisplay.SendMessage("UpdateText", assessmentWords[assessment]);
		// The verdict colour comes from assessmentColor indices 0 to 4, never the sixth entry.
		assessmentDisplay.SendMessage("UpdateColor", assessmentColor[assessment]);
		Debug.Log("Updated the stat displays.");
	}
}
