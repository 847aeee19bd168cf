/*
 * Spawns a copy of a given part at this position only when newMonster is set.
 */
using UnityEngine;

public class MonsterImage : MonoBehaviour 
{
	public bool newMonster = false;

	private void OverlayPart(Transform thisPart)
	{
		if (!newMonster)
			return;

		Debug.Log("Ready to overlay " + thisPart.name + ".");
		Instantiate(thisPart, this.transform.position, Quaternion.identity);
	}
}
