/*
 * Moves the monster one tile per arrow key and manages the parts it wears. Each move resolves
 * through a linecast that may open a box, then advances GameController's turn counter. Box
 * contents arrive through ConsiderPart, and Decision later sends AttachPart or RejectPart.
 * AttachPart keeps myParts and the static stat totals in step. All input is ignored while
 * inPlayMode is false.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterBehavior : MonoBehaviour 
{
	private GameObject controller;
	private Transform pendingPart;
	public bool inPlayMode = true;
	/// <summary>
	/// One part per location; Decision reads this to preview what a new part would replace.
	/// </summary>
	public Dictionary<MonsterPart.Locations, Transform> myParts = new Dictionary<MonsterPart.Locations, Transform>();
 
	private void Start()
	{
		controller = GameObject.FindGameObjectWithTag("GameController");
	}

	private void Update()
	{
		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		Vector2 newPos = Vector2.zero;
		bool moved = false;

		if (!inPlayMode)
			return;

		// Keys are checked in order, so if several go down in one frame, down beats up, up beats
		// left, and left beats right.
		if (Input.GetKeyDown("right"))
		{
			moved = true;
			newPos = new Vector2(this.transform.position.x + 1, this.transform.position.y);
		}

		if (Input.GetKeyDown("left"))
		{
			moved = true;
			newPos = new Vector2(this.transform.position.x - 1, this.transform.position.y);
		}

		if (Input.GetKeyDown("up"))
		{
			moved = true;
			newPos = new Vector2(this.transform.position.x, this.transform.position.y + 1);
		}

		if (Input.GetKeyDown("down"))
		{
			moved = true;
			newPos = new Vector2(this.transform.position.x, this.transform.position.y - 1);
		}

		if (moved)
		{
			string note = string.Empty;
			// Cast from the target tile back to the monster: if the first collider hit is the
			// monster's own, tagged Player, the tile is open, otherwise the hit shows what blocks
			// it.
			RaycastHit2D hit = Physics2D.Linecast(newPos, new Vector2(this.transform.position.x, this.transform.position.y));

			if (hit.collider.tag == "Player")
			{
				this.transform.position = newPos;
				cam.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, cam.transform.position.z);
			}
			else if (hit.collider.tag == "wall")
			{
				note = "Oops, ran into a wall.";
			}
			else if (hit.collider.tag == "box")
			{
				note = "Oo, a box!";
				hit.transform.gameObject.SendMessage("OpenBox");
			}
			else
			{
				Debug.Log("Encountered " + hit.collider.name + " at that position.");
			}

			// Every attempted move costs a turn, including hitting a wall or opening a box; after
			// a plain step the note is empty.
			controller.SendMessage("AdvanceTurnCounter");
			controller.SendMessage("UpdateInfoText", note);
		}
	}

	private void ConsiderPart(Transform prefab)
	{
		pendingPart = prefab;
		Debug.Log("Holding " + prefab.name + " as a maybe part.");
	}

	private void AttachPartFast(Transform prefab)
	{
		pendingPart = prefab;
		AttachPart();
	}

	private void AttachPart()
	{
		Debug.Log("Attaching " + pendingPart.name + ".");

		// The instance is parented to the monster so it moves with it, while pendingPart stays the
		// prefab.
		Transform newPart = Instantiate(pendingPart, this.gameObject.transform.position, Quaternion.identity) as Transform;
		newPart.parent = this.gameObject.transform;

		// IF we already have a part of this location, remove it.
		Transform oldPart;
		if (myParts.ContainsKey(newPart.GetComponent<MonsterPart>().location))
		{
			if (myParts[newPart.GetComponent<MonsterPart>().location] != null)
			{
				oldPart = myParts[newPart.GetComponent<MonsterPart>().location];

				// The old part's strength comes off its stat before it is destroyed, so the totals
				// count only parts still attached.
				switch (oldPart.GetComponent<MonsterPart>().stat)
				{
					case MonsterPart.Stats.Stealth:
						GameController.stealthy -= oldPart.GetComponent<MonsterPart>().strength;
						break;
					case MonsterPart.Stats.Scariness:
						GameController.scary -= oldPart.GetComponent<MonsterPart>().strength;
						break;
					case MonsterPart.Stats.Cuteness:
						GameController.cute -= oldPart.GetComponent<MonsterPart>().strength;
						break;
				}

				Destroy(oldPart.gameObject);
			}
		}

		// Update the list of everything we have.
		myParts[newPart.GetComponent<MonsterPart>().location] = newPart;

		// Strength is read from the prefab; any stat other than Scariness or Stealth counts as
		// Cuteness.
		MonsterPart.Stats myStat = pendingPart.GetComponent<MonsterPart>().stat;
		if (myStat == MonsterPart.Stats.Scariness)
		{
			GameController.scary += pendingPart.GetComponent<MonsterPart>().strength;
		} 
		else if (myStat == MonsterPart.Stats.Stealth)
		{
			GameController.stealthy += pendingPart.GetComponent<MonsterPart>().strength;
		}
		else
		{
			GameController.cute += pendingPart.GetComponent<MonsterPart>().strength;
		}

		// Looked up here because StartGame calls AttachPartFast right after Instantiate, before
		// this object's Start has run.
		if (controller == null)
			controller = GameObject.FindGameObjectWithTag("GameController");

		controller.SendMessage("UpdateStatDisplays");
		Debug.Log("You are now Scary: " + GameController.scary + ", Stealthy: " + GameController.stealthy + ", and Cute: " + GameController.cute + ".");
	}

	private void RejectPart()
	{
		Debug.Log("Rejected " + pendingPart + ".");
		pendingPart = null;
	}

	private void GotMessage()
	{
		Debug.Log("I got a message.");
	}
}
