/*
 * Registers with its puzzle at start. When told the puzzle is solved, it shrinks its Y scale by
 * one unit per second down to minimalY, then shows the exit trigger.
 */
using UnityEngine;

public class PuzzleDoor : MonoBehaviour {
	public Puzzle waitsFor;
	public float minimalY;
	public GameObject exitTriggerToShow;

	private bool opening = false;

	void Start () {
		waitsFor.AddObserver (this);
	}

	void Update () {
		if (opening) {
			// The last step clamps to minimalY rather than overshooting, and it stops the opening.
			if (transform.localScale.y - Time.deltaTime <= minimalY) {
				transform.localScale = new Vector3(transform.localScale.x, minimalY, transform.localScale.z);
				opening = false;
				exitTriggerToShow.SetActive(true);
				Debug.Log ("PuzzleDoor stops opening!");
			} else {
				transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y - Time.deltaTime, transform.localScale.z);
			}
		}
	}

	void PuzzleSolved (Puzzle solvedPuzzle) {
		Open ();
	}

	void Open () {
		this.opening = true;
		Debug.Log ("PuzzleDoor starts opening!");
	}
}
