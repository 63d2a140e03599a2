using UnityEngine;

namespace BriteFen.Misc {
/// <summary>
/// Effect
/// Create multiple effects in multiple locations.
/// </summary>
public class LHEffect : MonoBehaviour {

	[System.Serializable]
	public class LHEffects
	{
		/// <summary>
		/// The effect.
		/// </summary>
		public Transform effect;
		/// <summary>
		/// The location to create the effect.
		/// </summary>
		public Transform createAt;
		/// <summary>
		/// Remove after certain amount of time.
		/// </summary>
		public float removeAfter = 2f;
	}
	/// <summary>
	/// Effects.
	/// </summary>
	public LHEffects[] effects;
	public float removeAfter = 2f;
	
	/// <summary>
	/// Create the effect.
	/// </summary>
	public void CreateEffect()
	{
		// Each entry spawns its own effect. A null createAt falls back to the main camera's
		// position and rotation.
		foreach (LHEffects fx in effects)
		{
			Transform tmpEffect = null;
			
			if (fx.createAt)
				tmpEffect = Instantiate(fx.effect,fx.createAt.position,fx.createAt.rotation);
			else
				tmpEffect = Instantiate(fx.effect,Camera.main.transform.position,Camera.main.transform.rotation);
			
			// A removeAfter of zero or less keeps the spawned effect alive.
			if (fx.removeAfter > 0)
				Destroy(tmpEffect.gameObject,fx.removeAfter);
		}
		
		// The spawner has its own timer, separate from each effect's removeAfter.
		if (removeAfter > 0)
			Destroy(this.gameObject,removeAfter);
	}
}}
