using UnityEngine;
using System.Collections;

/// <summary>
/// Base class for rooms; subclasses call PuzzleSolved to notify observers.
/// </summary>
public class Puzzle : MonoBehaviour {

	private ArrayList observers = new ArrayList();
	
	public void AddObserver(Component obj) {
		//register a object as a observer of the puzzle
		observers.Add (obj);
	}
	
	protected void PuzzleSolved() {
		// Inform all registered components, that the puzzle is solved
		foreach (Component obj in observers) {
			// Observers must define a method named PuzzleSolved that takes the puzzle as its
			// argument.
			obj.SendMessage ("PuzzleSolved", this);
		}
	}

}
