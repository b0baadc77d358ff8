using UnityEngine;

/// <summary>
/// Item slot that shows and swaps the item held by one slot of an equipment component.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	override protected InvGameItem observedItem
	{
		get
		{
			// With no equipment assigned, the slot shows as empty.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Put the given item into the equipment slot, returning what was there before.
	/// </summary>

	override protected InvGameItem Replace (InvGameItem item)
	{
		// With no equipment assigned, the item is handed back unchanged, so nothing is swapped or
		// lost.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
