using System;
using UnityEngine;

public class PlayerCamera : MonoBehaviour {
	private Camera systemCamera;

	void Start () {
		try {
			// Looks the component up by its type name, so the cast yields null when the object has
			// no Camera.
			systemCamera = gameObject.GetComponent("Camera") as Camera;
		} catch {
			throw new Exception("Please attach the 'PlayerCamera' script only to cameras!");
		}

	}

	public void SetPosition(Vector3 newPosition) {
		// Used to update the camera position based on a new player position given in world coordinates
		Vector3 delta = new Vector3 (0, 0, 0);

		// Beyond ±4.5 the camera stops following on that axis, while the player may still move up
		// to ±4.75.
		if (newPosition.x < 4.5 && newPosition.x > -4.5) {
			delta.x = newPosition.x - systemCamera.transform.position.x;
		}
		if (newPosition.z < 4.5 && newPosition.z > -4.5) {
			delta.z = newPosition.z - systemCamera.transform.position.z;
		}

		systemCamera.transform.Translate (delta, Space.World);
	}
}
