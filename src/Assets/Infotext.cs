/*
 * Applies UpdateText and UpdateColor messages to the Text component on this object.
 */
using UnityEngine;

public class Infotext : MonoBehaviour 
{
	private void UpdateText(string newText)
	{
		GetComponent<UnityEngine.UI.Text>().text = newText;
	}

	private void UpdateColor(string hexColor)
	{
		Color newColor = new Color();

		// A string that doesn't parse leaves the colour unchanged and only logs.
		if (Color.TryParseHexString(hexColor, ref newColor))
		{
			GetComponent<UnityEngine.UI.Text>().color = newColor;
			Debug.Log("Updated the color of " + this.name + " to " + hexColor + ".");
		}
		else
		{
			Debug.Log("Could not convert " + hexColor + " into a color!");
		}
	}
}
