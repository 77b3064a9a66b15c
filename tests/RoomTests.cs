/*
 * Plays the room from Room.Play lines and asserts on positions, active states, the HUD entries in
 * GUI.drawn and console output. Each test builds a fresh Room, whose constructor clears the static
 * engine state. Movement in the assertions works out to 0.1 a frame, and frame counts become
 * seconds at 0.02 s each. The lower tests cover bounds, timeouts and error paths.
 */
using System;
using System.IO;
using System.Linq;
using Assets;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays the room that play/ builds, from typed lines, and checks what a player would see.
/// </summary>
public class RoomTests {
	static readonly Rect Left = new Rect (0, 0, 400, 600), Right = new Rect (400, 0, 400, 600);

	static Room Play (params string[] lines) {
		Room room = new Room ();
		foreach (string line in lines) {
			Assert.True (room.Play (line));
		}
		return room;
	}

	static StringWriter Output () {
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		return output;
	}

	static Vector3 At (GameObject gameObject) {
		return gameObject.transform.position;
	}

	/// <summary>
	/// Hearts are the 20-wide textures; half 0 picks those left of x 400 (Player1), any other value
	/// those right of it (Player2).
	/// </summary>
	static string[] Hearts (int half) {
		return GUI.drawn.Where (d => d.rect.width == 20 && d.rect.x < 400 == (half == 0)).Select (d => d.text).ToArray ();
	}

	static string Material (GameObject switchObject) {
		return switchObject.GetComponent<MeshRenderer> ().material.name;
	}

	// Player1 walks into the bad light and stays until it has fallen
	static Room Fall () {
		// W 36 takes Player1 from z -3 to 0.6, just past 0.5, where it first touches the bad area;
		// the loop then waits for the rescue point to show, at most 1000 frames.
		Room room = Play ("W 36");
		for (int i = 0; i < 1000 && !room.rescuePoint.activeSelf; i++) {
			room.Play ("1");
		}
		return room;
	}

	[Fact]
	public void PlayersMoveWithTheirKeysAndCamerasFollow () {
		Room room = Play ("D UpArrow 10");
		// 10 frames at 0.1 move Player1 from x -3 to -2 and Player2 from z -3 to -2, and each
		// camera follows on the same axis.
		Assert.Equal (-2, At (room.player1).x, 3);
		Assert.Equal (-2, At (room.player2).z, 3);
		Assert.Equal (-2, At (room.camera1).x, 3);
		Assert.Equal (-2, At (room.camera2).z, 3);
	}

	[Fact]
	public void BadLightTakesHalfAHeartAtOnceAndEveryTwoSecondsUntilLeft () {
		StringWriter output = Output ();
		// 37 frames leave Player1 at z 0.7, inside the bad area, so half a heart is gone at once.
		Room room = Play ("W 37");
		Assert.Contains ("A player entered a bad area!", output.ToString ());
		Assert.Equal (new[] { "fullHeart", "fullHeart", "halfHeart" }, Hearts (0));
		// 110 frames are 2.2 s, past the next two-second mark, so a second half heart goes.
		room.Play ("110");
		Assert.Equal (new[] { "fullHeart", "fullHeart", "emptyHeart" }, Hearts (0));
		// S 10 takes Player1 back to z -0.3, out of the area, so 300 more frames take nothing.
		room.Play ("S 10");
		room.Play ("300");
		Assert.Equal (new[] { "fullHeart", "fullHeart", "emptyHeart" }, Hearts (0));
	}

	[Fact]
	public void TheOtherPlayerRescuesAFallenPlayerInTime () {
		Room room = Fall ();
		Assert.Contains (("label", "Game\nOver", Left), GUI.drawn);
		Assert.Contains (("label", "Be quick!\nRescue the other player in 5 seconds!", Right), GUI.drawn);
		// 60 frames are 1.2 s, enough for the countdown to drop from 5 to 4.
		room.Play ("60");
		Assert.Contains (("label", "Be quick!\nRescue the other player in 4 seconds!", Right), GUI.drawn);
		room.Play ("DownArrow 5");
		// Player2 ends at (0.5, -3.5), within 1 of the rescue point at (0, -4) on both axes.
		room.Play ("LeftArrow 25");
		Assert.False (room.rescuePoint.activeSelf);
		Assert.Equal (new[] { "fullHeart", "fullHeart", "fullHeart" }, Hearts (0));
		Assert.Equal (new[] { "fullHeart", "halfHeart", "emptyHeart" }, Hearts (1));
	}

	[Fact]
	public void TheHudDrawsEachPlayersHeartsOnItsHalfAndTheQuitButton () {
		// 210 frames after entering cost Player1 a further half heart each two seconds, leaving
		// one and a half hearts on the left while Player2's stay full.
		Play ("W 36", "210");
		Assert.Equal (new[] {
			("texture", "fullHeart", new Rect (10, 10, 20, 20)),
			("texture", "halfHeart", new Rect (30, 10, 20, 20)),
			("texture", "emptyHeart", new Rect (50, 10, 20, 20)),
			("texture", "fullHeart", new Rect (410, 10, 20, 20)),
			("texture", "fullHeart", new Rect (430, 10, 20, 20)),
			("texture", "fullHeart", new Rect (450, 10, 20, 20)),
			("button", "Quit game", new Rect (700, 10, 80, 25)) }, GUI.drawn);
	}

	[Fact]
	public void TwoSwitchesOnSolveThePuzzleAndStayOn () {
		StringWriter output = Output ();
		// Both players end at z 0 on their switches at x -2 and 2, then step back to z -1.5, off
		// them, yet both materials stay on.
		Room room = Play ("D LeftArrow 10", "W UpArrow 30", "S DownArrow 15");
		Assert.Contains ("Switch activated,\t2 active.", output.ToString ());
		Assert.Equal ("on", Material (room.switch1));
		Assert.Equal ("on", Material (room.switch2));
	}

	[Fact]
	public void TheDoorSinksWhenThePuzzleIsSolvedAndShowsTheExit () {
		// 50 frames are one second: the door has sunk partway from height 2 and the exit is still
		// hidden.
		Room room = Play ("D LeftArrow 10", "W UpArrow 30", "50");
		Assert.InRange (room.door.transform.localScale.y, 0.5f, 1.5f);
		Assert.False (room.exit.activeSelf);
		room.Play ("50");
		// After 50 more frames the door rests exactly at minimalY and the exit is active.
		Assert.Equal (0.1f, room.door.transform.localScale.y);
		Assert.True (room.exit.activeSelf);
	}

	[Fact]
	public void PlayersLeaveThroughTheExitAndTheirHalfSaysPuzzleSolved () {
		// After the door has opened, Player1 moves to x 0 and up to z 3.7, within 1 of the exit at
		// z 4.5.
		Room room = Play ("D LeftArrow 10", "W UpArrow 30", "100", "D 20", "W 37");
		Assert.False (room.player1.activeSelf);
		Assert.Contains (("label", "Puzzle solved!", Left), GUI.drawn);
		room.Play ("LeftArrow 20");
		room.Play ("UpArrow 37");
		Assert.False (room.player2.activeSelf);
		Assert.Contains (("label", "Puzzle solved!", Right), GUI.drawn);
	}

	[Fact]
	public void AClickOnQuitGameEndsTheGame () {
		// The W line is never played: Main returns as soon as the click has set hasQuit.
		Console.SetIn (new StringReader ("click 720 20\nW 10\n"));
		StringWriter output = Output ();
		Program.Main ();
		Assert.EndsWith ("Quit game was clicked: the game ends.\n", output.ToString ());
	}

	[Fact]
	public void AKeyAssignmentGivesAPlayerOtherKeys () {
		// One frame first lets the player's Start run before the new assignment is given.
		Room room = Play ("1");
		KeyAssignment keys = new KeyAssignment (KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A);
		keys.SetKeyCode (KeyAssignment.KeyFunctions.UpMove, KeyCode.I);
		room.player1.GetComponent<Player> ().UseKeyAssignment (keys);
		room.Play ("W 10");
		Assert.Equal (-3, At (room.player1).z, 3);
		room.Play ("I 10");
		Assert.Equal (-2, At (room.player1).z, 3);
	}

	// The rules and error paths beneath what the tests above play

	[Fact]
	public void PlayersStayWithin4_75AndCamerasStopFollowingAt4_5 () {
		// Each player pushes well past the edge: 30 frames would move 3 units and 150 frames 15,
		// yet the players end within 4.75 and the cameras within 4.5.
		Room room = Play ("A 30", "S 30", "RightArrow UpArrow 150");
		Assert.InRange (At (room.player1).x, -4.75f, -4.65f);
		Assert.InRange (At (room.player1).z, -4.75f, -4.65f);
		Assert.InRange (At (room.player2).x, 4.65f, 4.75f);
		Assert.InRange (At (room.player2).z, 4.65f, 4.75f);
		Assert.InRange (At (room.camera1).x, -4.5f, -4.35f);
		Assert.InRange (At (room.camera2).z, 4.35f, 4.5f);
	}

	[Fact]
	public void ADiagonalMoveIsNoFasterThanAStraightOne () {
		Room room = Play ("W D 10");
		Vector3 moved = At (room.player1);
		// Holding W and D together still covers only 1 unit in 10 frames, the same as one key.
		Assert.Equal (1, Math.Sqrt ((moved.x + 3) * (moved.x + 3) + (moved.z + 3) * (moved.z + 3)), 3);
	}

	[Fact]
	public void WhenTheRescueTimeRunsOutThePointGoesAndBothHalvesSayGameOver () {
		Room room = Fall ();
		// 260 frames are 5.2 s, more than the 5 seconds the rescue label counts down.
		room.Play ("260");
		Assert.False (room.rescuePoint.activeSelf);
		Assert.Contains (("label", "Game\nOver", Left), GUI.drawn);
		Assert.Contains (("label", "Game\nOver", Right), GUI.drawn);
	}

	[Fact]
	public void ARescuerWithTooFewHeartsFallsTooAndBothHalvesSayGameOver () {
		Room room = Fall ();
		// The first rescue costs Player2 half its hearts; Player1, still in the bad light, falls again
		room.Play ("DownArrow 5");
		room.Play ("LeftArrow 25");
		room.Play ("700");
		Assert.Equal (new[] { "emptyHeart", "emptyHeart", "emptyHeart" }, Hearts (1));
		Assert.Contains (("label", "Game\nOver", Left), GUI.drawn);
		Assert.Contains (("label", "Game\nOver", Right), GUI.drawn);
	}

	[Fact]
	public void AConstantlyPressedSwitchTurnsOffOnlyWhenTheLastOfTwoPlayersLeaves () {
		// Player1 stands at x -2 and Player2 at x -1.4, both within 1 of switch1, so two players
		// press it at once.
		Room room = Play ("D 10", "LeftArrow 44", "W UpArrow 30");
		Assert.Equal ("on", Material (room.switch1));
		// A box pushed over the switch and off it again is no player leaving
		GameObject box = new GameObject ("Box");
		box.AddComponent<Collider> ();
		box.transform.position = At (room.switch1);
		room.Play ("1");
		box.transform.position = new Vector3 (0, 0, -2);
		room.Play ("1");
		room.Play ("S 15");
		Assert.Equal ("on", Material (room.switch1));
		room.Play ("DownArrow 15");
		Assert.Equal ("off", Material (room.switch1));
	}

	[Fact]
	public void APlayerWhoseNameEndsInNeither1Nor2IsRefusedAtStart () {
		Room room = new Room ();
		room.player2.name = "Player3";
		Exception refused = Assert.Throws<Exception> (() => room.Play ("1"));
		Assert.Equal ("This is only a two player game! Please create only two players.", refused.Message);
	}
}
