using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Does the Unity editor's part: builds the one room that the scripts describe, with their public
/// fields set as a scene would, and plays it frame by frame.
/// </summary>
public class Room {
	/// <summary>
	/// Kept so that View and the tests can read positions and active states after frames have been
	/// played.
	/// </summary>
	public GameObject camera1, camera2, player1, player2, rescuePoint, door, exit, switch1, switch2;

	public Room () {
		// GameObject's constructor registers every new object in the static PlayerLoop, so without
		// this a second Room, as each test builds, would keep running the previous room's objects
		// beside its own.
		PlayerLoop.Clear ();
		// Place takes x, then z, with y last: Camera1 sits at (-3, 10, -3), 10 above Player1's
		// start at (-3, 0, -3).
		camera1 = Place (new GameObject ("Camera1"), -3, -3, 10);
		camera1.AddComponent<Camera> ();
		camera1.AddComponent<PlayerCamera> ();
		camera2 = Place (new GameObject ("Camera2"), 3, -3, 10);
		camera2.AddComponent<Camera> ();
		camera2.AddComponent<PlayerCamera> ();

		// One HUD is handed to both players by MakePlayer, so both draw into the same heart
		// display.
		HeartDisplaySystem hud = new GameObject ("HUD").AddComponent<HeartDisplaySystem> ();
		hud.fullHeart = new Texture2D (1, 1) { name = "fullHeart" };
		hud.halfHeart = new Texture2D (1, 1) { name = "halfHeart" };
		hud.emptyHeart = new Texture2D (1, 1) { name = "emptyHeart" };
		player1 = MakePlayer ("Player1", -3, hud);
		player2 = MakePlayer ("Player2", 3, hud);

		// With the default unit scale, a player's unit box touches this point only while both its
		// x and its z are within 1 of (0, -4).
		rescuePoint = Place (new GameObject ("RescuePoint"), 0, -4);
		rescuePoint.AddComponent<Collider> ();
		RescueSystem rescue = rescuePoint.AddComponent<RescueSystem> ();
		rescue.player1 = player1.GetComponent<Player> ();
		rescue.player2 = player2.GetComponent<Player> ();

		// Scaled to 2 by 1 by 2, this covers x -4 to -2 and z 1 to 3; a player's unit box touches
		// it once |dz| < 1.5, so Player1 coming up from z -3 enters past z 0.5.
		GameObject badArea = Place (new GameObject ("BadArea") { tag = "BadArea" }, -3, 2);
		badArea.transform.localScale = new Vector3 (2, 1, 2);
		badArea.AddComponent<Collider> ();

		GameObject puzzle = Place (new GameObject ("Puzzle"), 0, 0);
		SwitchPuzzle switchPuzzle = puzzle.AddComponent<SwitchPuzzle> ();
		// Matches the two switches created just below.
		switchPuzzle.requestedOnSwitches = 2;
		switch1 = MakeSwitch ("Switch1", -2, puzzle);
		switch2 = MakeSwitch ("Switch2", 2, puzzle);

		door = Place (new GameObject ("Door"), 0, 4.5f);
		door.transform.localScale = new Vector3 (2, 2, 0.5f);
		exit = Place (new GameObject ("Exit"), 0, 4.5f);
		exit.AddComponent<Collider> ();
		exit.AddComponent<ExitTrigger> ();
		exit.SetActive (false);
		PuzzleDoor puzzleDoor = door.AddComponent<PuzzleDoor> ();
		puzzleDoor.waitsFor = switchPuzzle;
		puzzleDoor.minimalY = 0.1f;
		puzzleDoor.exitTriggerToShow = exit;
	}

	private static GameObject Place (GameObject gameObject, float x, float z, float y = 0) {
		gameObject.transform.position = new Vector3 (x, y, z);
		return gameObject;
	}

	private static GameObject MakePlayer (string name, float x, HeartDisplaySystem hud) {
		GameObject player = Place (new GameObject (name) { tag = "Player" }, x, -3);
		player.AddComponent<Collider> ();
		player.AddComponent<Player> ().heartDisplay = hud;
		return player;
	}

	private static GameObject MakeSwitch (string name, float x, GameObject puzzle) {
		GameObject switchObject = Place (new GameObject (name), x, 0);
		// Parenting makes a switch's activeInHierarchy follow the puzzle and lets
		// GetComponentInParent from a switch reach the SwitchPuzzle.
		switchObject.transform.parent = puzzle.transform;
		switchObject.AddComponent<Collider> ();
		Switch sw = switchObject.AddComponent<Switch> ();
		sw.notActivatedMaterial = new Material { name = "off" };
		sw.activatedMaterial = new Material { name = "on" };
		sw.requireConstantPressing = true;
		// The renderer starts with the off material, which is what the tests read back by name.
		switchObject.AddComponent<MeshRenderer> ().material = sw.notActivatedMaterial;
		return switchObject;
	}

	// Plays one typed line: "KEY... [FRAMES]", "FRAMES" or "click X Y"; false when a word is not known
	public bool Play (string line) {
		// RemoveEmptyEntries lets repeated spaces pass; an empty line leaves no words and plays
		// one frame with no keys.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Only an exact three-word line is a click, played as a single keyless frame; "click 720
		// 20" lands in the Quit button's rect (700, 10, 80, 25).
		if (words.Length == 3 && words[0] == "click" && float.TryParse (words[1], out float x) && float.TryParse (words[2], out float y)) {
			PlayerLoop.Step (new KeyCode[0], new Vector2 (x, y));
			return true;
		}
		int frames = 1;
		List<KeyCode> keys = new List<KeyCode> ();
		foreach (string word in words) {
			// A later count overrides an earlier one; 0 or a negative count plays no frame and
			// still returns true.
			if (int.TryParse (word, out int count)) {
				frames = count;
			} else if (Enum.TryParse (word, out KeyCode key) && Enum.IsDefined (key)) {
				keys.Add (key);
			} else {
				// Returns before any frame is stepped, so a rejected line changes nothing in the
				// room.
				return false;
			}
		}
		for (int i = 0; i < frames; i++) {
			PlayerLoop.Step (keys.ToArray ());
		}
		return true;
	}

	// What a player would see: where the players and cameras are, the door, the rescue point, the exit and the HUD
	public string View () {
		string view = "";
		foreach (GameObject shown in new[] { player1, player2, camera1, camera2 }) {
			// activeSelf is false once a script deactivates the object, as happens to a player who
			// reaches the exit.
			view += shown.name + " at " + shown.transform.position + (shown.activeSelf ? "" : ", gone") + "\n";
		}
		view += string.Format ("Door height {0:F2}, rescue point {1}, exit {2}\n", door.transform.localScale.y,
			rescuePoint.activeSelf ? "showing" : "hidden", exit.activeSelf ? "showing" : "hidden");
		// PlayerLoop.Step clears GUI.drawn just before OnGUI, so these are only the last frame's
		// draws; label newlines are flattened to keep one HUD item per output line.
		foreach (var drawn in GUI.drawn) {
			view += "HUD " + drawn.kind + " " + drawn.text.Replace ("\n", " ") + " at " + drawn.rect + "\n";
		}
		return view;
	}
}

public static class Program {
	public static void Main () {
		Room room = new Room ();
		// Reads until end of input; lines after a quit are never played.
		for (string line; (line = Console.ReadLine ()) != null; ) {
			if (!room.Play (line)) {
				Console.WriteLine ("Unknown word, line skipped: " + line);
				continue;
			}
			Console.Write (room.View ());
			// Checked after the view is printed, so the quitting frame is still shown before the
			// end message.
			if (Application.hasQuit) {
				Console.WriteLine ("Quit game was clicked: the game ends.");
				return;
			}
		}
	}
}
