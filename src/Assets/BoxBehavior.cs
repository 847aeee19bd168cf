/*
 * Gives each box one random part and, the first time the monster bumps it, offers that part
 * through the decision panel and shows the opened sprite.
 */
using UnityEngine;

public class BoxBehavior : MonoBehaviour 
{
	public Transform[] possibleContents;
	public bool looted = false;
	private GameObject player;
	public GameObject decisionBox;
	private Transform contents;

	public Sprite openBoxSprite;

	private void Start()
	{
		player = GameObject.FindGameObjectWithTag("Player");
		// Random.Range excludes its maximum, so any index can come up; the array must not be
		// empty.
		contents = possibleContents[UnityEngine.Random.Range(0, possibleContents.Length)];
	}

	public void UpdateDecisionBox(GameObject thisDecisionBox)
	{
		decisionBox = thisDecisionBox;
	}
		
	private void OpenBox()
	{
		if (looted)
		{
			Debug.Log("This box has already been looted.");
			return;
		}

		Debug.Log("You have opened a box containing " + contents + "!");

		// Activating first lets Decision's OnEnable cache the player and image that MakeDecision
		// then uses.
		decisionBox.SetActive(true);
		decisionBox.SendMessage("MakeDecision", contents);

		player.SendMessage("ConsiderPart", contents);

		GetComponent<SpriteRenderer>().sprite = openBoxSprite;

		looted = true;
	}
}
