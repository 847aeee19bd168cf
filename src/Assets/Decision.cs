/*
 * Fills the choice panel for a part found in a box and applies the player's answer. OnEnable
 * caches the player and the part-image object, so the panel has to be active before MakeDecision
 * runs. MakeDecision shows the part's sprite and description and a GAIN line. It adds a LOSE line
 * when myParts already holds a part in the same location. DecideYes and DecideNo send AttachPart
 * or RejectPart to the player, restore input through inPlayMode and hide the panel.
 */
using UnityEngine;

public class Decision : MonoBehaviour 
{
	private GameObject partImage;
	private GameObject player;
	public GameObject choiceInfo;
	public GameObject statInfo;

	private void OnEnable()
	{
		if (player == null)
			player = GameObject.FindGameObjectWithTag("Player");

		if (partImage == null)
			partImage = GameObject.FindGameObjectWithTag("partimage");
	}

	private void MakeDecision(Transform thisPart)
	{
		string gainStat = string.Empty;
		string gainNumber = string.Empty;
		string loseStat = string.Empty;
		// Indexed by a part's strength, so strength 0 to 5 picks one of these six phrases.
		string[] stat = {"No", "A tiny bit", "A little bit", "A noticeable amount", "A whole lot", "Vast amounts"};

		MonsterPart.Stats currentStat;
		int currentStrength;

		Debug.Log("Decision beginning now.");

		// Fill in the part image...
		partImage.GetComponent<UnityEngine.UI.Image>().sprite = thisPart.GetComponent<SpriteRenderer>().sprite;

		// Update the info text field...
		choiceInfo.SendMessage("UpdateText", "The box contained\n" + thisPart.GetComponent<MonsterPart>().desc + "!");

		// Update the stat branch text field...
		currentStat = thisPart.GetComponent<MonsterPart>().stat;
		currentStrength = thisPart.GetComponent<MonsterPart>().strength;
		gainNumber = stat[currentStrength];

		// Wording follows the global total: with GameController.stealthy at 0, a strength-2
		// Stealth part reads "A little bit of Stealth", otherwise "A little bit more Stealth".
		if (currentStat == MonsterPart.Stats.Stealth)
		{
			if (GameController.stealthy == 0)
				gainNumber += " of ";
			else
				gainNumber += " more ";
		}

		if (currentStat == MonsterPart.Stats.Scariness)
		{
			if (GameController.scary == 0)
				gainNumber += " of ";
			else
				gainNumber += " more ";
		}

		if (currentStat == MonsterPart.Stats.Cuteness)
		{
			if (GameController.cute == 0)
				gainNumber += " of ";
			else
				gainNumber += " more ";
		}

		gainStat = "GAIN: " + gainNumber + currentStat;

		// If the player already has a part in this location, figure out that programmatically.
		if (player.GetComponent<MonsterBehavior>().myParts.ContainsKey(thisPart.gameObject.GetComponent<MonsterPart>().location))
		{
			// Both values now describe the part that attaching would replace, whose strength
			// AttachPart takes off the totals.
			currentStat = player.GetComponent<MonsterBehavior>().myParts[thisPart.gameObject.GetComponent<MonsterPart>().location].GetComponent<MonsterPart>().stat;
			currentStrength = player.GetComponent<MonsterBehavior>().myParts[thisPart.gameObject.GetComponent<MonsterPart>().location].GetComponent<MonsterPart>().strength;

			if (currentStrength == 0)
				loseStat = "No " + currentStat;
			else
				loseStat = stat[currentStrength] + " of " + currentStat;

			gainStat = gainStat + "\nLOSE:" + loseStat;
		}

		statInfo.SendMessage("UpdateText", gainStat);
	}

	private void DecideYes()
	{
		player.SendMessage("AttachPart");
		player.GetComponent<MonsterBehavior>().inPlayMode = true;

		this.gameObject.SetActive(false);
	}
	
	private void DecideNo()
	{
		player.SendMessage("RejectPart");
		player.GetComponent<MonsterBehavior>().inPlayMode = true;
		
		this.gameObject.SetActive(false);
	}
}
