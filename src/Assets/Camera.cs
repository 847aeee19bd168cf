/*
 * Keeps the camera centred on the object tagged Player every frame, holding its own depth.
 */
using UnityEngine;

public class Camera : MonoBehaviour 
{
	private void Update()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
			this.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, this.transform.position.z);
	}
}
