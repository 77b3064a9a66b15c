using UnityEngine;

public class Switch : MonoBehaviour {
	public bool requireConstantPressing = false;
	public Material notActivatedMaterial;
	public Material activatedMaterial;

	private bool isActive = false;
	/// <summary>
	/// Counts players standing on the switch, so it stays active until the last one leaves.
	/// </summary>
	private int playersOnSwitch = 0;

	// Use this for initialization
	void Start () {
		UpdateActiveState (isActive);
	}

	void OnTriggerEnter(Collider other) {
		// If the player walks on the switch, it ought to be activated
		if (other.CompareTag ("Player")) {
			playersOnSwitch++;
			UpdateActiveState(true);
		}
	}
	void OnTriggerExit(Collider other) {
		// If the player leaves the switch, it ought to be deactivated
		// only if the switch is required to be constantly pressed 
		if (requireConstantPressing && other.CompareTag ("Player")) {
			// The count only changes here when constant pressing is required, so the count can go
			// wrong if this flag is turned off while players are standing on the switch.
			playersOnSwitch--;
			UpdateActiveState(false);
		}
	}

	void UpdateActiveState(bool active) {
		// A change to "on" always applies; a change to "off" applies only when nobody is still on
		// the switch.
		if (isActive != active && (!active && playersOnSwitch == 0 || active) ) {
			isActive = active; // change the state
			// change the color
			MeshRenderer renderer = GetComponent<MeshRenderer> ();
			renderer.material = active ? activatedMaterial : notActivatedMaterial;
			// inform the puzzle, in which the switch is located
			GetComponentInParent<Puzzle>().SendMessage(active ? "SwitchActivated" : "SwitchDeactivated", this);
		}
	}
}
