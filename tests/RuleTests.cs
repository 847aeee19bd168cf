// The rules and branches that the jobs rest on, related cases grouped.
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Stats = MonsterPart.Stats;

public class RuleTests : Play
{
	// Each profession's answer: the stat it fears lowers the response by two, the one it scorns raises it by two.
	[Theory]
	[InlineData(Hero.Profession.Bard, 2, 0, -2)]
	[InlineData(Hero.Profession.Cleric, 0, 2, -2)]
	[InlineData(Hero.Profession.Ranger, 2, -2, 0)]
	[InlineData(Hero.Profession.Rogue, 2, -2, 0)]
	[InlineData(Hero.Profession.Warrior, -2, 2, 0)]
	[InlineData(Hero.Profession.Wizard, -2, 0, 2)]
	public void MyResponseWeighsTheStatAgainstTheLevelMovedForTheProfession(Hero.Profession profession, int scary, int stealthy, int cute)
	{
		// For each tactic, a level 3 hero is expected to lose at strength 3 moved by the shift and
		// to win at 4 moved by it. For example, a Warrior facing "scary" (shift -2) wins at 2 and
		// loses at 1.
		foreach ((string tactic, Stats stat, int shift) in new[] { ("scary", Stats.Scariness, scary), ("stealthy", Stats.Stealth, stealthy), ("cute", Stats.Cuteness, cute) })
		{
			Assert.Equal("R.I.P. Monster", Answer(profession, tactic, stat, 3 + shift));
			Assert.Equal("YOU WIN!", Answer(profession, tactic, stat, 4 + shift));
		}
	}

	// The hero, level 3, arrives and answers the tactic while the monster has that much of the stat.
	private string Answer(Hero.Profession profession, string tactic, Stats stat, int strength)
	{
		// Answer runs six times per row, twice for each tactic, so each call reloads level 0 for a
		// fresh game.
		Example.Start();
		Cancel();
		Hero.myLevel = 3;
		Hero.myClass = profession;
		MeetTheHero();
		// The stats are set last, just before the tactic, so the tried stat holds exactly strength
		// and the other two are 0.
		GameController.scary = stat == Stats.Scariness ? strength : 0;
		GameController.stealthy = stat == Stats.Stealth ? strength : 0;
		GameController.cute = stat == Stats.Cuteness ? strength : 0;
		Example.Command(tactic);
		// The verdict is read from the button: "YOU WIN!" or "R.I.P. Monster".
		return Shown(Controller.verificationBox.GetComponent<Verification>().myButton);
	}

	[Fact]
	public void StatDisplaysShowTheBandOfEachStatAndTheAssessmentOfTheHighest()
	{
		Cancel();
		(int value, string word, string colour, string assessment)[] bands =
		{
			(3, "a bit", "FF6A14", "Could be better, but you might not go splat."),
			(4, "kinda", "FFE114", "Could be better, but you might not go splat."),
			(6, "kinda", "FFE114", "Survival is looking more and more likely."),
			(7, "yup", "BAE114", "Survival is looking more and more likely."),
			(9, "yup", "BAE114", "You're starting to feel pretty confident."),
			(10, "VERY", "00CE00", "You're starting to feel pretty confident."),
			(12, "VERY", "00CE00", "Heeeeeere hero hero hero!"),
			(13, "LIKE WHOA!!!", "FF00FF", "Heeeeeere hero hero hero!"),
			(15, "LIKE WHOA!!!", "FF00FF", "Heeeeeere hero hero hero!"),
		};
		// The rows bracket the bands. The word changes between 3 and 4, 6 and 7, 9 and 10, and 12
		// and 13. The assessment changes somewhere between 4 and 6, 7 and 9, and 10 and 12, and 15
		// tries the top band.
		foreach ((int value, string word, string colour, string assessment) in bands)
		{
			// With all three stats equal, every display shows the same band, and the highest stat
			// is that same value.
			GameController.stealthy = GameController.scary = GameController.cute = value;
			Controller.UpdateStatDisplays();
			foreach ((GameObject display, string name) in new[] { (Controller.stealthyDisplay, "Stealthy"), (Controller.scaryDisplay, "Scary"), (Controller.cuteDisplay, "Cute") })
			{
				Assert.Equal(name + ": " + word, Shown(display));
				Assert.Equal(Colour(colour), display.GetComponent<Text>().color);
			}
			Assert.Equal(assessment, Shown(Controller.assessmentDisplay));
		}
	}

	[Fact]
	public void MakeDecisionSaysOfOrMoreAndWhatThePlaceLoses()
	{
		// With only huge eyes on offer, the second box offers eyes again. The text then says
		// "more", and its LOSE line names the cuteness of the eyes already kept.
		Cancel("Huge Eyes");
		Decision decision = Controller.decisionBox.GetComponent<Decision>();
		Open(Boxes[0]);
		Assert.Equal("GAIN: A whole lot of Cuteness\nLOSE:No Stealth", Shown(decision.statInfo));
		Example.Command("yes");
		Open(Boxes[1]);
		Assert.Equal("GAIN: A whole lot more Cuteness\nLOSE:A whole lot of Cuteness", Shown(decision.statInfo));

		Example.Start();
		Cancel("Shadow Cloak");
		Open(Boxes[0]);
		// For the cloak, the expected text is the GAIN line alone, with no LOSE line.
		Assert.Equal("GAIN: Vast amounts of Stealth", Shown(Controller.decisionBox.GetComponent<Decision>().statInfo));
	}

	[Fact]
	public void AttachPartTakesTheReplacedPartsStrengthBackOnce()
	{
		Cancel("Glowing Eyes");
		MonsterBehavior monster = Monster.GetComponent<MonsterBehavior>();
		Open(Boxes[0]);
		Example.Command("yes");
		Transform first = monster.myParts[MonsterPart.Locations.Eyes];
		Open(Boxes[1]);
		Example.Command("yes");
		// Keeping a second pair of the same eyes leaves scary at 3, as for one pair, so the first
		// pair's strength was taken back. The part count stays at 3.
		Assert.Equal(3, GameController.scary);
		Assert.NotSame(first, monster.myParts[MonsterPart.Locations.Eyes]);
		Assert.Equal(3, monster.myParts.Count);
	}

	[Fact]
	public void AdvanceTurnCounterHoldsWarningsWhileDecidingAndMarksTheFinalOne()
	{
		Cancel();
		// With the first warning on turn 1, the warning is expected to wait while the decision
		// panel is open and to show on the next turn after "no".
		Controller.firstWarning = 1;
		Open(Boxes[0]);
		Assert.False(Controller.verificationBox.activeSelf);
		Example.Command("no");
		Bump();
		Assert.True(Controller.verificationBox.activeSelf);
		Assert.False(Controller.verificationBox.GetComponent<Verification>().finalWarning);

		Example.Command("ok");
		Controller.warningsSent = 3;
		// These counters make the next turn's warning the one expected to be marked final.
		Controller.endGame = 3;
		Bump();
		Assert.True(Controller.verificationBox.GetComponent<Verification>().finalWarning);
	}

	[Fact]
	public void UpdateColorKeepsTheColourWhenTheTextIsNotHex()
	{
		Cancel();
		Color before = Controller.assessmentDisplay.GetComponent<Text>().color;
		// "splat!" is not a hex colour, so the colour is expected to stay as it was and an error
		// is expected in the log.
		Controller.assessmentDisplay.SendMessage("UpdateColor", "splat!");
		Assert.Equal(before, Controller.assessmentDisplay.GetComponent<Text>().color);
		Assert.Contains("Could not convert splat! into a color!", console.ToString());
	}
}
