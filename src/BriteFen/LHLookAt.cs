using UnityEngine;

namespace BriteFen
{
	/// <summary>
	/// Look At
	/// One the simplest scripts for looking
	/// at a target.
	/// </summary>
	public class LHLookAt : MonoBehaviour {
		/// <summary>
		/// The look at object.
		/// </summary>
		public Transform lookAtObject;
		
		/// <summary>
		/// Looks at the target object which changes the 
		/// forward vector of the transform.
		/// </summary>
		public void Update()
		{
			// Re-aims every frame, so the forward vector follows a moving target.
			transform.LookAt(lookAtObject);
		}
	}
}
