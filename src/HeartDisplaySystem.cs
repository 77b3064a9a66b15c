/*
 * Draws a split-screen GUI for two players: a row of hearts for each half, game-over and rescue
 * messages, puzzle-solved overlays and a quit button. Callers push each player's health, heart
 * count and rescue time through RefreshHeartDisplay. It stores them in two-element arrays, with
 * index 0 for the left half and 1 for the right. OnGUI reads those arrays on every GUI event.
 * Until a side reports, its slots stay zero, and OnGUI treats that as zero health.
 */
using UnityEngine;


public class HeartDisplaySystem : MonoBehaviour {
	// Public Variables
	public Texture2D fullHeart;
	public Texture2D halfHeart;
	public Texture2D emptyHeart;

	// Private Variables
	private Texture2D dimmerColor;
	private GUIStyle textMessageStyle;
	private GUIStyle hintMessageStyle;
	private float[] playerHealth = new float[2];
	private int[] playerMaxHearts = new int[2];
	private float[] rescueTimeRemaining = new float[2];

	void Start() {
		// A one-pixel, half-transparent black texture is stretched over whole rectangles as a
		// dimming overlay and reused as the hint background.
		dimmerColor = new Texture2D (1, 1);
		dimmerColor.SetPixel (1,1,new Color(0.0f,0.0f,0.0f,0.5f));
		dimmerColor.wrapMode = TextureWrapMode.Repeat;
		dimmerColor.Apply ();

		textMessageStyle = new GUIStyle();
		textMessageStyle.alignment = TextAnchor.MiddleCenter;
		textMessageStyle.fontSize = 25;
		textMessageStyle.wordWrap = true;
		textMessageStyle.normal.textColor = Color.white;
		textMessageStyle.fontStyle = FontStyle.Bold;

		hintMessageStyle = new GUIStyle();
		hintMessageStyle.alignment = TextAnchor.LowerCenter;
		hintMessageStyle.fontSize = 15;
		hintMessageStyle.normal.textColor = Color.white;
		hintMessageStyle.fontStyle = FontStyle.Bold;
		hintMessageStyle.padding = new RectOffset (10, 10, 10, 10);
		hintMessageStyle.normal.background = dimmerColor;
	}

	void OnGUI () {
		// Game Over?
		if (playerHealth [0] == 0.0f || playerHealth [1] == 0.0f) {
			// The rescue view needs the other player alive and the summed rescue times above -1. A
			// living player reports -1, so a downed player with 2.5 seconds left gives 1.5 and
			// shows the countdown. At -0.1 left the sum is -1.1 and the full game-over screen is
			// drawn.
			if(playerHealth[0]+playerHealth[1] > 0.0f && (rescueTimeRemaining[0]+rescueTimeRemaining[1] > -1)) {
				// Game Over, but rescue is possible
				bool playerNeedsHelp = playerHealth [0] == 0.0f;

				GUI.DrawTexture(new Rect((playerNeedsHelp?0:Screen.width/2),0.0f,Screen.width/2,Screen.height), dimmerColor);
				GUI.Label (new Rect ((playerNeedsHelp?0:Screen.width/2),0.0f,Screen.width/2,Screen.height),"Game\nOver", textMessageStyle);
				GUI.Label (new Rect ((playerNeedsHelp?Screen.width/2:0),0.0f,Screen.width/2,Screen.height),"Be quick!\nRescue the other player in "+Mathf.Ceil(playerNeedsHelp?rescueTimeRemaining[0]:rescueTimeRemaining[1])+" seconds!", hintMessageStyle);
			} else {
				// Game Over
				GUI.DrawTexture(new Rect(0.0f,0.0f,Screen.width,Screen.height), dimmerColor);
				GUI.Label (new Rect (0.0f, 0.0f, Screen.width / 2, Screen.height), "Game\nOver", textMessageStyle);
				GUI.Label (new Rect (Screen.width / 2, 0.0f, Screen.width / 2, Screen.height), "Game\nOver", textMessageStyle);
			}
		}

		// Health above the heart count marks a solved room, since a solved player reports maximum
		// plus one.
		if (playerHealth[0] > playerMaxHearts[0]) {
			// Solved?
			GUI.DrawTexture(new Rect(0.0f,0.0f,Screen.width/2,Screen.height), dimmerColor);
			GUI.Label (new Rect (0.0f, 0.0f, Screen.width / 2, Screen.height), "Puzzle solved!", textMessageStyle);
		}
		if (playerHealth[1] > playerMaxHearts[1]) {
			// Solved?
			GUI.DrawTexture(new Rect(Screen.width/2,0.0f,Screen.width/2,Screen.height), dimmerColor);
			GUI.Label (new Rect (Screen.width / 2, 0.0f, Screen.width / 2, Screen.height), "Puzzle solved!", textMessageStyle);
		}

		// Draw hearts
		for (int p = 0; p <= 1; p++) {
			// The right player's hearts start half a screen over.
			int offset = p == 1 ? Screen.width / 2 : 0;

			for (int i = 0; i < playerMaxHearts[p]; i++) {
				// Heart i is full when health reaches i+1, half when health lies between i and
				// i+1, and empty otherwise. For example, health 1.5 with three hearts draws full,
				// half, empty.
				if (playerHealth [p] < i + 1) {
					if (playerHealth [p] > i) {
						GUI.DrawTexture (new Rect (10 + i * 20 + offset, 10, 20, 20), halfHeart, ScaleMode.ScaleToFit);
					} else {
						GUI.DrawTexture (new Rect (10 + i * 20 + offset, 10, 20, 20), emptyHeart, ScaleMode.ScaleToFit);
					}
				} else {
					GUI.DrawTexture (new Rect (10 + i * 20 + offset, 10, 20, 20), fullHeart, ScaleMode.ScaleToFit);
				}
			}
		}

		// Quit game button
		if (GUI.Button (new Rect (Screen.width - 100, 10, 80, 25), "Quit game")) {
			Application.Quit();
		}

	}

	/// <summary>
	/// The side flag picks the array slot, so each player overwrites only its own half's values.
	/// </summary>
	public void RefreshHeartDisplay(float health, int maximumHearts, float rescueTimeLeft, bool playerOnTheLeftScreen) {
		int p = playerOnTheLeftScreen ? 0 : 1;

		playerHealth[p] = health;
		playerMaxHearts[p] = maximumHearts;
		rescueTimeRemaining[p] = rescueTimeLeft;
	}
}
