using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This component will create random items for its held inventory and equip them.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	// List of item IDs controls the types of items that will be created
	public int[] itemIDs;

	/// <summary>
	/// Runs once: the component destroys itself at the end, whether or not any items were created.
	/// </summary>
	void Start ()
	{
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// Get a reference to the inventory
			InvEquipment inv = GetComponent<InvEquipment>();

			// If this object has no inventory, add it
			if (inv == null) inv = gameObject.AddComponent<InvEquipment>();

			// Total number of item qualities
			int totalItemQualities = 12;

			// Unresolved IDs are logged and skipped, and a repeated ID creates a separate item
			// each time.
			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				// Get the item ID
				int itemID = itemIDs[i];

				// Find the item by its ID
				InvBaseItem baseItem = InvDatabase.FindByID(itemID);

				// Random.Range with ints excludes its maximum, so quality falls between 0 and 11.
				if (baseItem != null)
				{
					// Create the item
					InvGameItem invItem = new InvGameItem(itemID, baseItem);

					// Give it a random quality
					invItem.quality = (InvGameItem.Quality)Random.Range(0, totalItemQualities);

					// Item level is a random value between its minimum and maximum required level
					invItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

					// Equip the item
					inv.Equip(invItem);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + itemID);
			}
		}

		// This script should not be used at this point
		Destroy(this);
	}
}
