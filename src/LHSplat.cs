using UnityEngine;

public class LHSplat : MonoBehaviour {
	// How fast the splat should move (set in the editor)
	public Vector3 moveSpeed;
	public float fadeSpeed = -1f;	
	// How wide the splat should spread
	public float splat = 1.2f;
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update () 
	{
		// Scales by splat each frame while halving its excess over 1: 1.2, 1.1, 1.05, 1.025,
		// 1.0125, then fading begins.
		if (Mathf.Abs(splat) > 1.01f)
		{
			transform.localScale *= splat;
			splat -= (splat-1)*.5f;
		}else
		{	
			// Change the alpha of the color
			// to dissappear slowly
			Color color = GetComponent<Renderer>().material.color;
			// A negative fadeSpeed lowers alpha. At -1 a fully opaque splat fades out in about a
			// second.
			color.a += fadeSpeed*Time.deltaTime;
			GetComponent<Renderer>().material.color = color;
			// Move along the Move Speed vector3
			transform.position += moveSpeed*Time.deltaTime;
		}
	}
}
