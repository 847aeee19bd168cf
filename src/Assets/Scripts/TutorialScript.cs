/*
 * Steps through a fixed series of story screens, writing each screen's text into the text object
 * and its reply into the continue button's label. Start shows the first screen, and each later
 * call to ContinueTutorial shows the screen for the current stage and then advances the counter.
 * The call after the last screen marks the tutorial complete, asks the controller object to start
 * the game and hides this object.
 */
using UnityEngine;

using UnityEngine.UI;

public class TutorialScript : MonoBehaviour
{

    /// <summary>
    /// Receives the "StartGame" message in EndTutorial, which Unity delivers to any component
    /// method of that name.
    /// </summary>
    public GameObject controller;

    public GameObject myContinue;
    public GameObject myCancel;
    public GameObject myText;
    /// <summary>
    /// Index of the next screen to show: 0 to 10 are story screens and 11 ends the tutorial; from
    /// 12 on no case matches and calls only increment it.
    /// </summary>
    int stage = 0;

    // Use this for initialization
    void Start()
    {
        // Shows screen 0 and leaves stage at 1, so the next call shows screen 1.
        ContinueTutorial();

    }

    void UpdateButton(string thisText)
    {
        Debug.Log("Trying to update a button with " + thisText + ".");
        // Writes to the first Text found on the button or its children, which is the label shown
        // on the button.
        myContinue.GetComponentInChildren<Text>().text = thisText;
    }

    void UpdateText(string thisText)
    {
        myText.GetComponent<Text>().text = thisText;
    }


    void ContinueTutorial()
    {
        switch (stage)
        {
            case 0:
                UpdateText("Once upon a time, there was a monster\nwho lived in a dungeon.");
                UpdateButton("Okay?");
                break;
            case 1:
                UpdateText("It wasn't the nicest place to live,\nbut it was home.");
                UpdateButton("Home is nice");
                break;
            case 2:
                UpdateText("But the problem with living in dungeons\nis that heroes come to dungeons.");
                UpdateButton("Uh oh.");
                break;
            case 3:
                UpdateText("And heroes are not super nice\nto monsters in dungeons.");
                UpdateButton("So I hear.");
                break;
            case 4:
                UpdateText("No hero had ever visited this dungeon before.\nThe monster was very worried.");
                UpdateButton("What did the monster do?");
                break;
            case 5:
                UpdateText("The monster hatched a brilliant plan!\nIf it could be SCARY enough...\nor STEALTHY enough...\nor CUTE enough...\nmaybe the hero would leave it in peace!\nAnd this is where you come in.");
                UpdateButton("I do?");
                break;
            case 6:
                UpdateText("You can help the monster!\nIn this dungeon, there are many boxes.\nIn the boxes are monster parts.");
                UpdateButton("That's kinda grisly.");
                break;
            case 7:
                UpdateText("The monster parts were left behind\nby other monsters that used to live here.\nOn purpose. To help future monsters.");
                UpdateButton("Less disturbing. Keep going.");
                break;
            case 8:
                UpdateText("You can guide the monster\nwith the arrow keys!\nWhen the monster bumps into boxes,\nthe monster will open them and look inside.\nAnd then you can choose whether or not\nthe monster should keep what it finds.");
                UpdateButton("That doesn't sound too hard.");
                break;
            case 9:
                UpdateText("It isn't!\nBut you have to be quick.\nBecause the hero is coming.\n(On a turn-by-turn basis, that is.\nThis game doesn't have a real-time element.)");
                UpdateButton("Ooh. Got it.");
                break;
            case 10:
                UpdateText("Go! Save the monster!");
                UpdateButton("Into the dungeon!");
                break;
            case 11:
                EndTutorial();
                break;
        }

        // Incrementing after the switch means the call that shows screen 3, for example, leaves
        // stage at 4.
        stage++;
    }

    void EndTutorial()
    {
        // Set on a static field, so the flag outlives this object once it is deactivated below.
        GameController.tutorialComplete = true;
        controller.SendMessage("StartGame");
        this.gameObject.SetActive(false);
    }
}
