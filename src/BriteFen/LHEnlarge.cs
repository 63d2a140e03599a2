using UnityEngine;

namespace BriteFen
{
	/// <summary>
	/// Enlarge
	/// Enlarges an object a little bit.
	/// </summary>
	public class LHEnlarge : MonoBehaviour 
	{
		/// <summary>
		/// Enlarges the object by adding 0.1 to each axis of its local scale.
		/// </summary>
		public void Enlarge()
		{
			// Adds rather than multiplies, so every call grows each axis by 0.1 whatever the
			// current size.
			transform.localScale = new Vector3(transform.localScale.x+0.1f, transform.localScale.y+0.1f, transform.localScale.z+0.1f);
		}
	}
}
