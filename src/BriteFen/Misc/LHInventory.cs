using UnityEngine;

namespace BriteFen.Misc {
/// <summary>
/// Inventory
/// Allows player's to collect objects or keys.
/// </summary>
public class LHInventory : MonoBehaviour {
	
	[System.Serializable]
	public class Inventory
	{
		/// <summary>
		/// Contains information about the tool (name) and count.
		/// Useful when multiple objects are to be collected.
		/// </summary>
		public string tool = "lockpicks";
		/// <summary>
		/// The default entry is one "lockpicks". This class only holds the list and changes no
		/// count itself.
		/// </summary>
		public int count = 1;
	}
	
	/// <summary>
	/// List of inventory items
	/// </summary>
	public Inventory[] inventory;
}}
