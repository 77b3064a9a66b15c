using UnityEngine;
using System.Collections;


public class SwitchPuzzle : Puzzle {
	public int requestedOnSwitches;
	private ArrayList activeSwitches;

	void Start () {
		// The argument is only the starting capacity; the list begins empty.
		activeSwitches = new ArrayList (requestedOnSwitches);
	}

	public void SwitchActivated (Switch sw) {
		// Duplicate activations are ignored, but the solved check below runs again and can fire
		// PuzzleSolved repeatedly.
		if (!activeSwitches.Contains (sw)) {
			activeSwitches.Add (sw);
			Debug.Log ("Switch activated,\t" + activeSwitches.Count + " active.");
		}
		// Check if enough switches are activated
		if (activeSwitches.Count >= requestedOnSwitches) {
			PuzzleSolved ();

			// disable permanent pressing, so after solving the puzzle, the player can leave the room
			foreach (Switch activeSwitch in activeSwitches) {
				// Switches that are not active at this point keep their constant-pressing setting.
				activeSwitch.requireConstantPressing = false;
			}
		}
	}

	public void SwitchDeactivated (Switch sw) {
		activeSwitches.Remove (sw);
		Debug.Log ("Switch deactivated,\t"+activeSwitches.Count+" active.");
	}
}
