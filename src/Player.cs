using System;
using UnityEngine;
using Assets;

/// <summary>
/// The object name must end in "1" or "2"; that suffix picks the keys, the camera index and the
/// screen half.
/// </summary>
public class Player : MonoBehaviour {
	// Public Variables
	public float movingSpeed = 0.1f;
	public int maximumHealth = 3;
	public int secondsUntilLoosingAHeartUnit = 2;
	public float amountOfHeartsToReduce = 0.5f;
	public HeartDisplaySystem heartDisplay;
	public float secondsForRescue = 5.0f;

	// Private Variables
	private KeyAssignment controls;
	private PlayerCamera playerCamera;
	private float health;
	private bool isInBadArea;
	private float enteredBadArea;
	private float gameOverSince = -1;
		
	void Start () {
		if (this.gameObject.name.EndsWith("1")) {
			controls = new KeyAssignment (KeyCode.W, KeyCode.S, KeyCode.D, KeyCode.A);
			playerCamera = Camera.allCameras [0].GetComponent<PlayerCamera>();
		} else if (this.gameObject.name.EndsWith("2")) {
			controls = new KeyAssignment (KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.LeftArrow);
			playerCamera = Camera.allCameras [1].GetComponent<PlayerCamera>();
		} else {
			throw new Exception("This is only a two player game! Please create only two players.");
		}
		health = maximumHealth;
		RefreshHeartDisplay ();
	}

	void Update () {
		// health > 0 stops further reductions once the player has fallen, so gameOverSince is set
		// only once.
		if (isInBadArea && shouldHealthBeReduced () && health > 0) {
			health -= amountOfHeartsToReduce;
			if (health < 0) {
				health = 0;
			}
			// Clamping to exactly 0 matters because the display and rescue timer test health == 0.
			if (health == 0) {
				this.gameOverSince = Time.time;
				RescueSystem.availableSystem.Activate();
			}
			RefreshHeartDisplay();
			Debug.Log("Player lost a heart!");
		}
		if (health > 0) {
			RefreshPosition ();
		} else {
			RefreshHeartDisplay();
			// The rescue point is hidden once the fallen player's countdown reaches zero.
			if (GetTimeRemainingForRescue() <= 0) {
				RescueSystem.availableSystem.Deactivate();
			}
		}
	}

	void OnTriggerEnter (Collider other) {
		// If you move into an area with bad light, your health ought to be reduced by <secondsUntilLoosingAHeartUnit> seconds
		if (other.CompareTag ("BadArea")) {
			enteredBadArea = Time.time;
			isInBadArea = true;
			Debug.Log("A player entered a bad area!");
		}
	}
	void OnTriggerExit (Collider other) {
		// If you leave an area with bad light, your health stops being reduced
		if (other.CompareTag ("BadArea")) {
			isInBadArea = false;
			Debug.Log("A player exited a bad area!");
		}
	}

	void RoomSolved() {
		// Player's health is not being reduces anymore
		health = maximumHealth + 1;
		RefreshHeartDisplay ();
		gameObject.SetActive(false);
	}
	
	public void Rescue(Player other) {
		// Lose additional heart to rescue somebody
		health -= maximumHealth/2.0f;
		if (health <= 0) {
			health = 0;
		} else {
			other.RenewHealth();
		}
		RefreshHeartDisplay ();
	}
	public void RenewHealth() {
		// Health is fully renewed
		health = maximumHealth;
		RefreshHeartDisplay ();
	}

	public void UseKeyAssignment(KeyAssignment assignment) {
		// Changes the keys
		controls = assignment;
	}

	private void RefreshPosition () {
		// Refreshes the player position based on key input
		if (controls != null && Input.anyKey) {

			// find the amount to move in x and z direction
			Vector2 moveDirection = new Vector2(0, 0);
			if (Input.GetKey(controls.GetKeyCode(KeyAssignment.KeyFunctions.LeftMove))) {
				--moveDirection.x;
			}
			if (Input.GetKey(controls.GetKeyCode(KeyAssignment.KeyFunctions.RightMove))) {
				++moveDirection.x;
			}
			if (Input.GetKey(controls.GetKeyCode(KeyAssignment.KeyFunctions.UpMove))) {
				++moveDirection.y;
			}
			if (Input.GetKey(controls.GetKeyCode(KeyAssignment.KeyFunctions.DownMove))) {
				--moveDirection.y;
			}
			// Normalising keeps diagonal movement at the same speed as straight movement.
			moveDirection.Normalize ();
			moveDirection.x *= movingSpeed;
			moveDirection.y *= movingSpeed;

			// Update the position of the player
			Vector3 oldPos = this.transform.position;
			Vector3 newPos = oldPos;
			newPos.x += moveDirection.x;
			newPos.z += moveDirection.y;


			// Only enables movement if the new position is inside limits
			if (newPos.x > 4.75 || newPos.x < -4.75) {
				newPos.x = oldPos.x;
			}
			if (newPos.z > 4.75 || newPos.z < -4.75) {
				newPos.z = oldPos.z;
			}
			transform.position = newPos;


			// If there is a camera, set it to the new position
			if (playerCamera != null) {
				playerCamera.SetPosition(transform.position);
			}
		}
	}
	private bool shouldHealthBeReduced () {
		// Determine based on time whether health should be reduced
		float timeInBadArea = enteredBadArea <= Time.time ? Time.time - enteredBadArea : float.MaxValue - enteredBadArea + Time.time; // Computes time in Bad area
		// This is true in the one frame just after each multiple of secondsUntilLoosingAHeartUnit,
		// including entry time 0, so the first loss happens on entry.
		return timeInBadArea % secondsUntilLoosingAHeartUnit - Time.deltaTime < 0;
	}

	private void RefreshHeartDisplay() {
		if (heartDisplay != null) {
			heartDisplay.RefreshHeartDisplay (health, maximumHealth, GetTimeRemainingForRescue(), this.gameObject.name.EndsWith("1") );
		}
	}

	private float GetTimeRemainingForRescue() {
		// Returns -1 while alive; the display depends on that sentinel.
		return health != 0 ? -1 : gameOverSince + secondsForRescue - Time.time;
	}
}
