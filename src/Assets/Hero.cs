/*
 * Resolves the final encounter with the hero whose level and class GameController rolls. AmScary,
 * AmStealthy or AmCute records the stat the player relies on and calls MyResponse. MyResponse
 * turns level and class into a target and compares it with the matching static total in
 * GameController. ReportWin or ReportDeath then writes the outcome to the verification box, sets
 * its Verification flags to end the game and deactivates the hero.
 */
using UnityEngine;

public class Hero : MonoBehaviour 
{
	/// <summary>
	/// GameController casts a random 0 to 5 into this enum, so the declared order decides which
	/// index gives which class.
	/// </summary>
	public enum Profession {Warrior, Wizard, Bard, Ranger, Cleric, Rogue};
	public int myLevel;
	public Profession myClass;
	public MonsterPart.Stats playerAttempt;
	public GameObject verificationBox;
	public string myName = "Rupert";

	private void AskTactics()
	{
		// Only logs; no state changes here.
		Debug.Log("Requesting the player's tactics.");
	}

	private void AmScary()
	{
		// Each of these records the chosen stat and resolves the encounter immediately.
		playerAttempt = MonsterPart.Stats.Scariness;
		MyResponse();
	}

	private void AmStealthy()
	{
		playerAttempt = MonsterPart.Stats.Stealth;
		MyResponse();
	}

	private void AmCute()
	{
		playerAttempt = MonsterPart.Stats.Cuteness;
		MyResponse();
	}

	private void MyResponse()
	{
		// Target starts at the hero's level and shifts by 2 for the class: a level-4 Wizard meets
		// Cuteness at 6 and Scariness at 2.
		int response = myLevel;

		switch (myClass)
		{
			case Profession.Bard:
				if (playerAttempt == MonsterPart.Stats.Cuteness)
					response -= 2;
				if (playerAttempt == MonsterPart.Stats.Scariness)
					response += 2;
				break;
			case Profession.Cleric:
				if (playerAttempt == MonsterPart.Stats.Cuteness)
					response -= 2;
				if (playerAttempt == MonsterPart.Stats.Stealth)
					response += 2;
				break;
			case Profession.Ranger:
				if (playerAttempt == MonsterPart.Stats.Stealth)
					response -= 2;
				if (playerAttempt == MonsterPart.Stats.Scariness)
					response += 2;
				break;
			case Profession.Rogue:
				if (playerAttempt == MonsterPart.Stats.Stealth)
					response -= 2;
				if (playerAttempt == MonsterPart.Stats.Scariness)
					response += 2;
				break;
			case Profession.Warrior:
				if (playerAttempt == MonsterPart.Stats.Scariness)
					response -= 2;
				if (playerAttempt == MonsterPart.Stats.Stealth)
					response += 2;
				break;
			case Profession.Wizard:
				if (playerAttempt == MonsterPart.Stats.Scariness)
					response -= 2;
				if (playerAttempt == MonsterPart.Stats.Cuteness)
					response += 2;
				break;
		}

		// The player wins only with a total strictly above the target: against 6, cute 7 wins and
		// cute 6 loses.
		switch (playerAttempt)
		{
			case MonsterPart.Stats.Scariness:
				Debug.Log("Player scary is " + GameController.scary + ", versus hero response of " + response + ".");

				if (GameController.scary > response)
					ReportWin();
				else
					ReportDeath();

				break;
			case MonsterPart.Stats.Stealth:
				Debug.Log("Player scary is " + GameController.stealthy + ", versus hero response of " + response + ".");

				if (GameController.stealthy > response)
					ReportWin();
				else
					ReportDeath();

				break;
			case MonsterPart.Stats.Cuteness:
				Debug.Log("Player scary is " + GameController.cute + ", versus hero response of " + response + ".");

				if (GameController.cute > response)
					ReportWin();
				else
					ReportDeath();

				break;
		}
	}
	
	private void ReportWin()
	{
		verificationBox.SetActive(true);

		switch (playerAttempt)
		{
			case MonsterPart.Stats.Scariness:
				verificationBox.SendMessage("UpdateWarning", "You roar your scariest roar, and...\n" + myName + " the level " + myLevel + " " + myClass + " flees the dungeon!\n\nEveryone in the dungeon cheers!");
				break;
			case MonsterPart.Stats.Stealth:
				verificationBox.SendMessage("UpdateWarning", "You hunker down and stay absolutely still, and...\n" + myName + " the level " + myLevel + " " + myClass + " never even sees you!\n\nThey head down the stairs and leave you in peace.");
				break;
			case MonsterPart.Stats.Cuteness:
				verificationBox.SendMessage("UpdateWarning", "You sit up cutely on your haunches, and...\n" + myName + " the level " + myLevel + " " + myClass + " throws you cookies!\n\nMmm, delicious cookies.");
				break;
		}

		// Clears the arrival flag GameController set, marks the game over, then deactivates the
		// hero's object.
		verificationBox.GetComponent<Verification>().finalWarning = false;
		verificationBox.GetComponent<Verification>().gameOver = true;
		verificationBox.SendMessage("UpdateButton", "YOU WIN!");

		this.gameObject.SetActive(false);
	}
	
	private void ReportDeath()
	{
		verificationBox.SetActive(true);

		switch (playerAttempt)
		{
			case MonsterPart.Stats.Scariness:
				verificationBox.SendMessage("UpdateWarning", "You roar your scariest roar, and...\n" + myName + " the level " + myLevel + " " + myClass + " doesn't care.\n\nUh oh.");
				break;
			case MonsterPart.Stats.Stealth:
				verificationBox.SendMessage("UpdateWarning", "You hunker down and stay absolutely still, and...\n" + myName + " the level " + myLevel + " " + myClass + " isn't fooled for a minute.\n\nUh oh.");
				break;
			case MonsterPart.Stats.Cuteness:
				verificationBox.SendMessage("UpdateWarning", "You sit up cutely on your haunches, and...\n" + myName + " the level " + myLevel + " " + myClass + " recoils in horror.\n\nUh oh.");
				break;
		}

		// Same closing state as ReportWin; only the texts differ.
		verificationBox.GetComponent<Verification>().finalWarning = false;
		verificationBox.GetComponent<Verification>().gameOver = true;
		verificationBox.SendMessage("UpdateButton", "R.I.P. Monster");

		this.gameObject.SetActive(false);
	}
}
