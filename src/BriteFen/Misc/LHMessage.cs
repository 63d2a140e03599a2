using UnityEngine;

namespace BriteFen.Misc {
public class LHMessage : MonoBehaviour {
	public GUISkin guiSkin;
	// Prints a simple message on the screen
	Rect labelRect = new Rect(0,Screen.height-40,Screen.width,40);	
	/// <summary>
	/// labelRect is fixed when the component is created, so it keeps that screen size after a
	/// resize.
	/// </summary>
	public void OnGUI () {
		GUI.skin = guiSkin;
		// Prints a message for the player to read
		GUI.Label(labelRect,  "Press A/D to move left/right. Click the Left Mouse Button to interact with objects");
	}
}}
