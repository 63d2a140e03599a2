using UnityEngine;

namespace BriteFen.Misc {
/// <summary>
/// Player
/// Allows the player to move with the AD keys
/// on PC or by touch input on the iphone/ipod/ipad/anadrioid
/// </summary>
public class LHPlayer : MonoBehaviour {
	/// <summary>
	/// Move Speed
	/// </summary>
	public float speed = 10f;
	string controlsType = string.Empty;
	
	/// <summary>
	/// Sets the controls device.
	/// </summary>
	public void Start()
	{
		// Set unconditionally, so FixedUpdate always takes the touch branch.
		controlsType = "android";
		print("android");
	}
	
	/// <summary>
	/// Update this instance.
	/// Moves the object along the x axis
	/// </summary>
	public void FixedUpdate () 
	{
		// If controls type is set to android or iphone use touch input
		if (controlsType == "android" || controlsType == "iphone")
		{
			// Checks the number of touches
			if (Input.touchCount > 0)
			{
				// Ignores drags under half a pixel per frame. With speed 10, a 5 pixel drag moves
				// 10*0.2*5 = 10 units per second.
				if (Mathf.Abs(Input.GetTouch(0).deltaPosition.x) > .5f)
					transform.Translate(Vector3.right*speed*.2f*Input.GetTouch(0).deltaPosition.x*Time.deltaTime,Space.World);
			}
		}else{
			// If key presses are used
			transform.Translate(-Vector3.right*speed*Input.GetAxis("Horizontal")*Time.deltaTime,Space.World);
		}
	}
}}
