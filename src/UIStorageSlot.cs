using UnityEngine;

/// <summary>
/// Item slot that shows and swaps the item held at one index of an item storage.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	public int slot = 0;

	override protected InvGameItem observedItem
	{
		get
		{
			// With no storage assigned, the slot shows as empty.
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Put the given item into the storage slot, returning what was there before.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no storage assigned, the item is returned unchanged, so the drag gives it back
		// untouched.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
