using UnityEngine;

/// <summary>
/// Equip a random item. Assumes that the game's inventory has at least one game item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	/// <summary>
	/// Convert a click to some item being added to the equipment.
	/// </summary>

	void OnClick ()
	{
		// Without an equipment target, the click does nothing.
		if (equipment == null) return;

		// We have only one item database
		var db = InvDatabase.list[0];

		// This should never happen
		if (db.items.Count == 0) return;

		// The integer Random.Range excludes its upper bound, so quality is 0 to 11 and itemIndex
		// is 0 to Count - 1.
		int totalQualities = 12;

		// Choose a random item
		int itemIndex = Random.Range(0, db.items.Count);
		InvBaseItem baseItem = db.items[itemIndex];

		// Game Item instance -- this one actually holds item's quality and level
		InvGameItem gameItem = new InvGameItem(itemIndex, baseItem);
		gameItem.quality = (InvGameItem.Quality)Random.Range(0, totalQualities);
		gameItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the game item
		equipment.Equip(gameItem);
	}
}
