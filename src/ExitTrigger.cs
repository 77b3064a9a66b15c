using UnityEngine;

public class ExitTrigger : MonoBehaviour {

	void OnTriggerEnter (Collider other) {
		// A player who walks into the exit has solved the room
		if (other.CompareTag ("Player")) {
			other.SendMessage ("RoomSolved");
		}
	}
}
