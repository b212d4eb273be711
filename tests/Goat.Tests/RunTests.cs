/*
 * Checks the core run in the first farm level. The goat moves right on its own, and jump and ram
 * respond to taps or swipes. Jumps are limited while in the air, and ram has a cooldown. Pause
 * freezes game time, and dying shows the results with restart and menu options. Tap presses and
 * releases a button at one point and then waits 0.1 s; X reads the goat's horizontal position.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	static GoatControls Goat { get { return Game.Get<GoatControls>("Goat"); } }
	static float X { get { return Goat.transform.position.x; } }
	static int ActiveCount(string name) { return Engine.Objects.Count(g => g.name == name && g.activeInHierarchy); }

	static void Play()
	{
		Game.Start(true);
		Game.Do("send PlayButton OnClick", "wait 0.1", "send LevelItem(Clone) LaunchScene", "wait 3", "send SkipCutscene OnClick", "wait 1");
	}

	static void Tap(string button) { Game.Do("touch " + button + " 300 300", "release " + button + " 300 300", "wait 0.1"); }

	[Fact]
	public void TheGoatRunsRightAndTapsJumpAndRam()
	{
		Play();
		float x = X;
		Game.Do("wait 0.5");
		// The goat covers more than one unit in half a second with no input.
		Assert.True(X > x + 1);
		Tap("JumpButton");
		Assert.True(Goat.rigidbody2D.velocity.y > 0);
		Tap("RamButton");
		Assert.True(Goat.IsRamming() && Goat.RamEffect.activeSelf);
		// Ram lifts the speed above base. It is back to base 2 s later, and mud then lowers it.
		Assert.True(Goat.GetCurrentSpeed() > Goat.speed);
		Game.Do("wait 2");
		Assert.Equal(Goat.speed, Goat.GetCurrentSpeed());
		Game.Do("hit Mud", "wait 1");
		Assert.True(Goat.GetCurrentSpeed() < Goat.speed);
	}

	[Fact]
	public void InSwipeModeTheButtonsGiveWayToThePadSwipeUpJumpsSwipeRightRams()
	{
		Play();
		// A right swipe across the ram pad rams the goat before swipe mode is turned on.
		Game.Do("touch RamSwipePad 300 300", "release RamSwipePad 800 300", "wait 0.1");
		Assert.True(Goat.RamEffect.activeSelf);
		Assert.Contains("SwipeText: Swipe Mode", Game.Do("send SwipeModeButton OnClick", "wait 0.1", "show"));
		// In swipe mode the jump button takes no touches. An upward swipe (y from 300 to 700)
		// jumps and a rightward swipe (x from 300 to 800) rams.
		Assert.Contains("takes no touches", Game.Do("touch JumpButton 300 300"));
		Game.Do("touch SwipePad 300 300", "release SwipePad 300 700", "wait 0.1");
		Assert.True(Goat.rigidbody2D.velocity.y > 0);
		Assert.False(Goat.IsRamming());
		Game.Do("touch SwipePad 300 300", "release SwipePad 800 300", "wait 0.1");
		Assert.True(Goat.IsRamming());
	}

	[Fact]
	public void TwoJumpsInTheAirTillGroundRamCoolsDownAndPausedTapsDoNothing()
	{
		Play();
		Tap("JumpButton"); Tap("JumpButton"); Tap("JumpButton");
		// Three taps in a row leave only two jump smokes.
		Assert.Equal(2, ActiveCount("JumpSmoke(Clone)"));
		// After ground contact a further jump takes effect.
		Game.Do("hit Ground 0 1");
		Tap("JumpButton");
		Assert.Equal(3, ActiveCount("JumpSmoke(Clone)"));
		Tap("RamButton");
		// A tap 1.2 s after a ram is refused; another tap 2 s later rams.
		Game.Do("wait 1.2");
		Tap("RamButton");
		Assert.False(Goat.IsRamming());
		Game.Do("wait 2");
		Tap("RamButton");
		Assert.True(Goat.IsRamming());
		Game.Do("wait 2", "send PauseButton OnClick");
		// While paused, a jump tap leaves no active smoke.
		Tap("JumpButton");
		Assert.Equal(0, ActiveCount("JumpSmoke(Clone)"));
	}

	[Fact]
	public void PauseStopsGameTimeResumeGoesOnQuitGoesToTheMenu()
	{
		Play();
		Assert.Contains("IGMTitle: Paused", Game.Do("send PauseButton OnClick", "show"));
		float x = X;
		Game.Do("wait 1");
		// The position is unchanged after a second of pause.
		Assert.Equal(x, X);
		Game.Do("send ResumeButton OnClick", "wait 1");
		Assert.True(X > x + 1);
		Assert.Null(Commands.Find("IGM"));
		Game.Do("send PauseButton OnClick", "send QuitToMenuButton OnClick", "wait 1");
		Assert.Equal("SceneSelect", Application.loadedLevelName);
		// Quitting to the menu from pause leaves the time scale at 1.
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void DyingShowsTheResultsWithTheGoalAndTheRunsRecords()
	{
		Play();
		// Two records are collected, then the goat dies; the results appear only after the second
		// wait.
		Game.Do("hit Record", "hit Record#2", "hit Pit", "wait 1");
		Assert.Null(Commands.Find("Results"));
		string shown = Game.Do("wait 1", "show");
		Assert.Contains("ChallengeTitle: Reach the barn gig", shown);
		Assert.Contains("Objective: Reach the barn gig\nObjectiveDesc: The Farm", shown);
		// The total of 752 is 750 plus the 2 records from this run.
		Assert.Contains("RunRecords: 2\nTotalRecords: 752", shown);
		Assert.Equal(GoatGameController.GetInstance().GetScore().ToString(), Game.Text("ResultScore"));
		Assert.Null(Commands.Find("Controls"));
		Game.Do("send RestartButton OnClick", "wait 1");
		Assert.Null(Commands.Find("Results"));
		// Restart puts the goat back near the start, with x between 0 and 5.
		Assert.True(X > 0 && X < 5);
		Game.Do("hit Pit", "wait 2");
		// The second run collected no records, and the results list a single goal row.
		Assert.Equal("0", Game.Text("RunRecords"));
		Assert.Equal(1, ActiveCount("GoalResult(Clone)"));
		Game.Do("send MenuButton OnClick", "wait 1");
		Assert.Equal("SceneSelect", Application.loadedLevelName);
	}
}
