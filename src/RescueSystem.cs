using System;
using UnityEngine;

/// <summary>
/// Rescue point shared through a static reference; it is only active while one player is down.
/// </summary>
public class RescueSystem : MonoBehaviour {
	public Player player1;
	public Player player2;
	public static RescueSystem availableSystem;

	void Start () {
		// Start assigns availableSystem only if this object starts active; it then hides itself
		// right away.
		gameObject.SetActive(false);
		availableSystem = this;
	}

	void OnTriggerEnter (Collider other) {
		// Only the player is able to trigger the point
		if (other.CompareTag ("Player")) {

			// the player may now use the system to rescue the other player
			Player rescuer = other.gameObject.GetComponent<Player>();
			// Any player who is not player1 is treated as player2's rescuer.
			Player personToRescue = player1.Equals(rescuer)?player2:player1;


			rescuer.Rescue(personToRescue);

			// Disable the system after usage
			gameObject.SetActive(false);
		}
	}

	public void Activate () {
		gameObject.SetActive (true);
		Debug.Log ("Activating rescue point!");
	}

	public void Deactivate() {
		gameObject.SetActive (false);
		Debug.Log ("Deactivating rescue point!");
	}
}
