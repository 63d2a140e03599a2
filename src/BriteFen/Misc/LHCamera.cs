using UnityEngine;

namespace BriteFen.Misc
{
	/// <summary>
	/// Camera
	/// Allows to follow 
	/// and look at a target
	/// </summary>
	public class LHCamera : MonoBehaviour 
	{
		/// <summary>
		/// Target to follow.
		/// </summary>
		public Transform target;
		/// <summary>
		/// Position offset
		/// </summary>
		public Vector3 offset;
		/// <summary>
		/// Follow speed.
		/// </summary>
		public float followSpeed = 5f;
		/// <summary>
		/// Look at target.
		/// </summary>
		public bool lookAtTarget = true;
		
		// Update is called once per frame
		public void Update () 
		{
			// A missing target logs a warning on every frame until one is assigned.
			if (target)
			{
				// Lerp with followSpeed*deltaTime eases toward the target. At 5 and 60 fps the
				// camera closes about 8% of the gap each frame.
				transform.position = Vector3.Lerp (transform.position, target.position + offset, followSpeed*Time.deltaTime);
				if (lookAtTarget)
					transform.LookAt(target.position);
			}else{
				Debug.LogWarning("Warning! No target set for camera to follow. Pick a target such as the player trasnform.");
			}
		}
	}
}
