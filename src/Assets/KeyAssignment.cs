/*
 * Maps four movement functions to key codes. The constructor fills all four entries, GetKeyCode
 * looks one up and SetKeyCode rebinds one function.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets {
	public class KeyAssignment {

		private Dictionary<KeyFunctions, KeyCode> keys;

		public KeyAssignment (KeyCode up, KeyCode down, KeyCode right, KeyCode left) {
			keys = new Dictionary<KeyFunctions, KeyCode> ();
			keys.Add (KeyFunctions.UpMove, up);
			keys.Add (KeyFunctions.DownMove, down);
			keys.Add (KeyFunctions.RightMove, right);
			keys.Add (KeyFunctions.LeftMove, left);
		}

		public KeyCode GetKeyCode (KeyFunctions function) {
			try {
				return keys[function];
			} catch {
				// Any lookup failure, such as a function with no entry, is rethrown as a plain
				// Exception.
				throw new Exception("No key is responsible for this function");
			}
		}

		public void SetKeyCode (KeyFunctions function, KeyCode key) {
			// Replaces the key that the constructor set for this function
			keys[function] = key;
		}

		public enum KeyFunctions {UpMove, DownMove, RightMove, LeftMove};
	}
}
