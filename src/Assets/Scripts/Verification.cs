/*
 * A confirmation panel where pressing Return picks one of four actions from its flags. The checks
 * run in order: finalWarning, then gameOver, then newGame, then a default. A game over first turns
 * into a "Play again?" prompt, and the next Return resets the static scores and reloads scene 0.
 */
using UnityEngine;

using UnityEngine.UI;

public class Verification : MonoBehaviour
{

    public GameObject myButton;
    public GameObject myWarning;

    public GameObject hero;

    /// <summary>
    /// These flags are checked in order, so finalWarning wins if several are set.
    /// </summary>
    public bool finalWarning;
    public bool gameOver;
    public bool newGame;


    void UpdateButton(string thisText)
    {
        Debug.Log("Trying to update a button with " + thisText + ".");
        myButton.GetComponentInChildren<Text>().text = thisText;
    }

    void UpdateWarning(string thisText)
    {
        myWarning.GetComponent<Text>().text = thisText;
    }

	void Update()
	{
		// GetKeyDown is true only in the frame the key goes down, so one press runs Verified once.
		if(Input.GetKeyDown("return"))
		{
			Verified();
		}
	}

    void Verified()
    {
        if (finalWarning)
        {
            hero.gameObject.SetActive(true);
            hero.SendMessage("AskTactics");
            this.gameObject.SetActive(false);
        }
        else if (gameOver)
        {
            // Swaps gameOver for newGame, so the next Return reloads instead.
            PlayAgain();
        } else if (newGame) { 
            // Static scores survive a scene load, so they are cleared before reloading scene 0.
            GameController.stealthy = 0;
            GameController.scary = 0;
            GameController.cute = 0;
            finalWarning = false;
            gameOver = false;
            newGame = false;
            Application.LoadLevel(0);
        } else
        {
            // Default case: puts the monster back in play mode and hides the panel.
            GameObject monster = GameObject.FindGameObjectWithTag("Player");
            monster.GetComponent<MonsterBehavior>().inPlayMode = true;
            this.gameObject.SetActive(false);
        }
    }

    void PlayAgain()
    {
        gameOver = false;
        newGame = true;
        UpdateWarning("Play again?");
        UpdateButton("Okay!");
    }
}
