// One test a job of ../shared/jobs.md, each played through the example's level 0 with keys and button clicks.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Play
{
	[Fact]
	public void TutorialStepsThroughElevenScreensIntoTheGameAndCancelSkipsIt()
	{
		// The tutorial is reached through the panel that owns the "continue" button, because
		// Level.Buttons maps each command to the panel that receives its message.
		TutorialScript tutorial = Level.Buttons["continue"].panel.GetComponent<TutorialScript>();
		Assert.StartsWith("Once upon a time", Shown(tutorial.myText));
		// Every screen's button label goes into a set. Screen one plus ten clicks is eleven
		// screens, so a count of 11 means no two screens shared a label.
		HashSet<string> buttonTexts = new HashSet<string> { Shown(tutorial.myContinue) };
		for (int screen = 2; screen <= 11; screen++)
		{
			Example.Command("continue");
			buttonTexts.Add(Shown(tutorial.myContinue));
		}
		Assert.Equal("Go! Save the monster!", Shown(tutorial.myText));
		Assert.Equal(11, buttonTexts.Count);
		// No boxes are expected while the tutorial shows. The ten boxes are expected only once
		// play begins.
		Assert.Empty(Boxes);

		// A twelfth click goes past the last screen, which is expected to close the tutorial and
		// start the game.
		Example.Command("continue");
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Equal(10, Boxes.Length);

		// Start reloads level 0, so the cancel path is tried on a fresh tutorial rather than the
		// closed one.
		Example.Start();
		Example.Command("cancel");
		Assert.False(Level.Buttons["cancel"].panel.activeSelf);
		Assert.Equal(10, Boxes.Length);
	}

	[Fact]
	public void StartGameLaysTheRoomBoxesHeroAndMonster()
	{
		Cancel();
		// Positions become (x, y) pairs so that Distinct and Contains compare by value; z plays no
		// part.
		HashSet<(float, float)> walls = GameObject.FindGameObjectsWithTag("wall").Select(wall => (wall.transform.position.x, wall.transform.position.y)).ToHashSet();
		List<(float, float)> boxes = Boxes.Select(box => (box.transform.position.x, box.transform.position.y)).ToList();
		// Ten distinct positions means no two boxes share a tile.
		Assert.Equal(10, boxes.Distinct().Count());
		Assert.DoesNotContain(boxes, walls.Contains);
		// Every box is expected to hold the controller's one decision panel, not a copy of it.
		Assert.All(Boxes, box => Assert.Same(Controller.decisionBox, box.GetComponent<BoxBehavior>().decisionBox));
		Assert.InRange(Hero.myLevel, 2, 5);
		Assert.True(Enum.IsDefined(Hero.myClass));
		Assert.DoesNotContain((Monster.transform.position.x, Monster.transform.position.y), walls);
		// The monster is expected to start with exactly these three parts, in this key order.
		Assert.Equal(new[] { MonsterPart.Locations.Eyes, MonsterPart.Locations.Feet, MonsterPart.Locations.Mouth }, Monster.GetComponent<MonsterBehavior>().myParts.Keys);
		Assert.Equal("This is not good. You might go splat.", Shown(Controller.assessmentDisplay));
	}

	[Fact]
	public void ArrowKeysMoveOntoFloorAndTheCameraFollowsButAWallStopsThem()
	{
		Cancel();
		float x = LeftWall + 1;
		// Range(-9, 19) yields rows -9 through 9. The first row with no box at or left of x+1 is
		// taken, so the two moves below meet only the wall or bare floor.
		int y = Enumerable.Range(-9, 19).First(row => !Boxes.Any(box => box.transform.position.y == row && box.transform.position.x <= x + 1));
		Monster.transform.position = new Vector3(x, y, 0);

		// Moving left from the first floor column meets the wall: x stays put and the wall message
		// is expected.
		Example.Command("left");
		Assert.Equal(x, Monster.transform.position.x);
		Assert.Equal("Oops, ran into a wall.", Shown(Controller.infoDisplay));

		// The monster lands on x+1 and the camera is expected to follow on x. The log then reports
		// two turns, so the wall bump counted as a turn too.
		Example.Command("right");
		Assert.Equal(x + 1, Monster.transform.position.x);
		Assert.Equal(x + 1, GameObject.FindGameObjectWithTag("MainCamera").transform.position.x);
		Assert.Equal(string.Empty, Shown(Controller.infoDisplay));
		Assert.Contains("2 turns have elapsed.", console.ToString());
	}

	[Fact]
	public void ABoxOpensOnceAndFillsTheDecisionPanel()
	{
		// Naming only "Fangs" makes every box hold fangs, so the panel's text is known in advance.
		Cancel("Fangs");
		GameObject box = Boxes[0];
		Decision decision = Controller.decisionBox.GetComponent<Decision>();
		Open(box);
		Assert.Equal("Oo, a box!", Shown(Controller.infoDisplay));
		Assert.Same(box.GetComponent<BoxBehavior>().openBoxSprite, box.GetComponent<SpriteRenderer>().sprite);
		Assert.True(Controller.decisionBox.activeSelf);
		Assert.Equal("Fangs", GameObject.FindGameObjectWithTag("partimage").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Equal("The box contained\na mouth full of fangs!", Shown(decision.choiceInfo));
		Assert.Equal("GAIN: Vast amounts of Scariness\nLOSE:No Scariness", Shown(decision.statInfo));

		// "no" closes the panel. Stepping into the same box again is expected to leave the panel
		// shut and log that it was looted.
		Example.Command("no");
		Open(box);
		Assert.False(Controller.decisionBox.activeSelf);
		Assert.Contains("This box has already been looted.", console.ToString());
	}

	[Fact]
	public void YesKeepsThePartAndShowsTheStatNoLeavesIt()
	{
		// Play's constructor zeroed the stats, so the claws alone give the scary of 4, which falls
		// in the "kinda" band.
		Cancel("Claws");
		Open(Boxes[0]);
		Example.Command("yes");
		Assert.Equal(4, GameController.scary);
		Assert.Equal("Scary: kinda", Shown(Controller.scaryDisplay));
		Assert.Equal(Colour("FFE114"), Controller.scaryDisplay.GetComponent<UnityEngine.UI.Text>().color);
		// The kept part is an instance, hence the "(Clone)" suffix that Unity's Instantiate adds
		// to names.
		Assert.Equal("Claws(Clone)", Monster.GetComponent<MonsterBehavior>().myParts[MonsterPart.Locations.Arms].name);
		Assert.False(Controller.decisionBox.activeSelf);

		// The second box holds claws too. Refusing them leaves scary at 4 and play running.
		Open(Boxes[1]);
		Example.Command("no");
		Assert.Equal(4, GameController.scary);
		Assert.False(Controller.decisionBox.activeSelf);
		Assert.True(Monster.GetComponent<MonsterBehavior>().inPlayMode);
	}

	[Fact]
	public void WarningsStopPlayOnTheirTurnsUntilClosed()
	{
		Cancel();
		// Warning turns of 1, 2 and 3 make each Bump reach the next warning.
		Controller.firstWarning = 1;
		Controller.secondWarning = 2;
		Controller.thirdWarning = 3;
		// The warning texts checked below are the ones expected for a wizard.
		Hero.myClass = Hero.Profession.Wizard;
		GameObject warning = Controller.verificationBox;

		Bump();
		Assert.True(warning.activeSelf);
		Assert.Equal("The dungeon falls quiet.\nSomewhere, a hero is coming.", Shown(warning.GetComponent<Verification>().myWarning));
		Assert.Equal("Hero arrival:\nIt's worryingly quiet.", Shown(Controller.timeInfo));
		// While a warning is open, a key press is expected to count no turn. "return" then closes
		// the warning.
		Example.Command("right");
		Assert.DoesNotContain("2 turns have elapsed.", console.ToString());
		Example.Command("return");
		Assert.False(warning.activeSelf);

		Bump();
		Assert.Equal("You hear the swish of robes on the stairs.", Shown(warning.GetComponent<Verification>().myWarning));
		// Clicking "ok" is the other way to close a warning.
		Example.Command("ok");
		Bump();
		Assert.Equal("You hear the zorch of lightning bolts coming this way!", Shown(warning.GetComponent<Verification>().myWarning));
		Assert.Equal("Hero arrival:\nRUN! HURRY! GO!", Shown(Controller.timeInfo));
		Example.Command("ok");
		Assert.True(Monster.GetComponent<MonsterBehavior>().inPlayMode);
	}

	[Fact]
	public void TheHeroArrivesAndAnswersTheChosenTactic()
	{
		Cancel("Fangs");
		Open(Boxes[0]);
		Example.Command("yes");
		// With warningsSent at 3 and endGame at 0, the next turn is the arrival, as in
		// MeetTheHero.
		Hero.myLevel = 5;
		Hero.myClass = Hero.Profession.Warrior;
		Controller.warningsSent = 3;
		Controller.endGame = 0;
		GameObject warning = Controller.verificationBox;

		Bump();
		Assert.Equal("Rupert, a level 5 Warrior, comes into view!", Shown(warning.GetComponent<Verification>().myWarning));
		Example.Command("ok");
		Assert.True(Controller.hero.activeSelf);
		Assert.False(Monster.GetComponent<MonsterBehavior>().inPlayMode);
		Example.Command("scary");
		Assert.False(Controller.hero.activeSelf);
		Assert.Contains("flees the dungeon!", Shown(warning.GetComponent<Verification>().myWarning));
		Assert.Equal("YOU WIN!", Shown(warning.GetComponent<Verification>().myButton));
	}

	[Fact]
	public void PlayAgainResetsTheStatsAndLoadsTheLevelWithTheTutorial()
	{
		Cancel();
		// Scary is set to 5 before the hero arrives, so the scary tactic is expected to win. The
		// following "ok" is expected to lead to the "Play again?" prompt.
		GameController.scary = 5;
		MeetTheHero();
		Example.Command("scary");
		Example.Command("ok");
		Assert.Equal("Play again?", Shown(Controller.verificationBox.GetComponent<Verification>().myWarning));

		// Confirming play again is expected to zero scary and reload the level: no boxes and the
		// tutorial's first screen.
		Example.Command("ok");
		Assert.Equal(0, GameController.scary);
		Assert.Empty(Boxes);
		Assert.StartsWith("Once upon a time", Shown(Level.Buttons["continue"].panel.GetComponent<TutorialScript>().myText));
	}
}
