using UnityEngine;

namespace BriteFen
{
	/// <summary>
	/// Destroy Object
	/// Destroys an Object with a delay.
	/// </summary>
	public class LHDestroyObject : MonoBehaviour {
		/// <summary>
		/// The destroy target.
		/// </summary>
		public Transform destroyTarget;
		/// <summary>
		/// Delay before the object is destroyed.
		/// </summary>
		public float delay;

		/// <summary>
		/// Destroys the object.
		/// </summary>
		public void DestroyObject()
		{
			// Without a destroyTarget this object destroys itself. The same delay applies either
			// way.
			if (destroyTarget)
				Destroy(destroyTarget.gameObject,delay);
			else
				Destroy(gameObject,delay);
		}
	}
}
