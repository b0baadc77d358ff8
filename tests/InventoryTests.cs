/*
 * Drives the Inventory scene through typed commands and reads the Character's InvEquipment, its
 * attachment points and the slot labels. Each test loads the scene first. It then compares slot
 * contents before and after clicks, direct Equip or Replace calls, and short waits that let
 * per-frame updates run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InventoryTests : GameTest
{
	/// <summary>
	/// These are the four slots the random-item test snapshots. Items are compared by reference, so
	/// any unchanged slot drops out of Except.
	/// </summary>
	static readonly InvBaseItem.Slot[] slots = { InvBaseItem.Slot.Weapon, InvBaseItem.Slot.Shield, InvBaseItem.Slot.Body, InvBaseItem.Slot.Boots };

	static InvEquipment Equipment => Get<InvEquipment>("Character");

	static string Label(string slot) => Get<UILabel>(slot).text;

	[Fact]
	public void EquipItemsEquipsEachKnownIdThenRemovesItself()
	{
		// Loading the scene lets EquipItems run. It must equip a level 1 to 3 sword and a level 21
		// to 23 armor, warn once about ID 42, leave the shield slot empty and then remove itself
		// from Character.
		Type("load Inventory");
		InvGameItem sword = Equipment.GetItem(InvBaseItem.Slot.Weapon), armor = Equipment.GetItem(InvBaseItem.Slot.Body);
		Assert.Equal("Sword", sword.baseItem.name);
		Assert.Equal("Armor", armor.baseItem.name);
		Assert.InRange(sword.itemLevel, 1, 3);
		Assert.InRange(armor.itemLevel, 21, 23);
		Assert.InRange((int)sword.quality, 0, 11);
		Assert.Null(Equipment.GetItem(InvBaseItem.Slot.Shield));
		Assert.Equal(1, Count("Warning: Can't resolve the item ID of 42"));
		Assert.Null(Get<EquipItems>("Character"));

		// An EquipItems added later must also remove itself, and it must not replace the sword
		// already equipped.
		GameObject.Find("Character").AddComponent<EquipItems>();
		Type("wait 0.1");
		Assert.Null(Get<EquipItems>("Character"));
		Assert.Same(sword, Equipment.GetItem(InvBaseItem.Slot.Weapon));
	}

	[Fact]
	public void TheRandomItemButtonEquipsAnItemOfTheDatabaseInItsSlot()
	{
		Type("load Inventory");
		InvGameItem[] before = slots.Select(Equipment.GetItem).ToArray();
		Type("click RandomItemButton OnClick");
		InvGameItem[] after = slots.Select(Equipment.GetItem).ToArray();
		// Single proves that exactly one of the four slots changed, whichever slot the random base
		// item belongs to.
		InvGameItem item = after.Except(before).Single();
		Assert.Equal(item, Equipment.GetItem(item.baseItem.slot));
		Assert.Contains(item.baseItem, Get<InvDatabase>("Database").items);
		Assert.InRange(item.itemLevel, item.baseItem.minItemLevel, item.baseItem.maxItemLevel);

		// With its equipment reference cleared, the button must do nothing, so all four slots keep
		// the same items.
		Get<EquipRandomItem>("RandomItemButton").equipment = null;
		Type("click RandomItemButton OnClick");
		Assert.Equal(after, slots.Select(Equipment.GetItem));
	}

	[Fact]
	public void AnAttachmentPointHoldsOneCopyOfItsSlotsItem()
	{
		Type("load Inventory");
		Transform point = GameObject.Find("WeaponPoint").transform;
		Transform model = point.FindChild("SwordModel(Clone)");
		Assert.Equal(point.position, model.position);
		Assert.Equal(Vector3.zero, model.localPosition);
		Assert.Equal(Vector3.one, model.localScale);

		InvBaseItem sword = Equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem;
		// Equipping another sword while its model is shown must keep that same model instance
		// rather than add a second copy.
		Equipment.Equip(new InvGameItem(1, sword));
		Assert.Same(model, point.FindChild("SwordModel(Clone)"));
		// Emptying the slot removes the clone after a wait. Replacing the sword with the
		// database's second item swaps in ShieldModel.
		Equipment.Replace(InvBaseItem.Slot.Weapon, null);
		Type("wait 0.1");
		Assert.Null(point.FindChild("SwordModel(Clone)"));
		Equipment.Equip(new InvGameItem(1, sword));
		Equipment.Replace(InvBaseItem.Slot.Weapon, new InvGameItem(2, Get<InvDatabase>("Database").items[1]));
		Type("wait 0.1");
		Assert.Null(point.FindChild("SwordModel(Clone)"));
		Assert.NotNull(point.FindChild("ShieldModel(Clone)"));
	}

	[Fact]
	public void ClickingSlotsSwapsTheItemOnTheCursorWithTheSlots()
	{
		Type("load Inventory", "wait 0.1");
		Assert.Equal("Sword", Label("EquipmentSlot"));
		// The first click lifts the sword onto the cursor and the second drops it into storage,
		// which leaves the equipment label empty.
		Type("click EquipmentSlot OnClick", "click StorageSlot OnClick");
		Assert.Equal("", Label("EquipmentSlot"));
		Assert.Equal("Sword", Label("StorageSlot"));

		Equipment.Replace(InvBaseItem.Slot.Weapon, new InvGameItem(2, Get<InvDatabase>("Database").items[1]));
		// Traced with a shield equipped: the first click lifts the shield, the storage click swaps
		// it for the stored sword, and the last click puts the sword back in equipment.
		Type("click EquipmentSlot OnClick", "click StorageSlot OnClick", "click EquipmentSlot OnClick");
		Assert.Equal("Sword", Label("EquipmentSlot"));
		Assert.Equal("Shield", Label("StorageSlot"));

		// After the storage click lifts the shield, a slot with no equipment shows an empty label
		// and ignores the click. The next storage click then returns the shield.
		Type("click StorageSlot OnClick");
		Get<UIEquipmentSlot>("EquipmentSlot").equipment = null;
		Type("click EquipmentSlot OnClick", "click StorageSlot OnClick");
		Assert.Equal("", Label("EquipmentSlot"));
		Assert.Equal("Shield", Label("StorageSlot"));
	}
}
