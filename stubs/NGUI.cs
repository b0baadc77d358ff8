// Stand-in for the NGUI user-interface library, as the scripts in src/ call it: panels with an
// alpha, labels, alpha tweens, NGUITools.RandomRange and the inventory classes of its examples.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UILabel : MonoBehaviour
{
	public string text = "";
}

/// <summary>
/// Fades the alpha of the UIPanel on its object, or its own value where there is none, over its
/// duration in unscaled time, and stops at either end.
/// </summary>
public class TweenAlpha : MonoBehaviour
{
	public float value = 1f;
	public float duration = 1f;
	float sign = 1f;

	public void PlayForward()
	{
		sign = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		sign = -1f;
		enabled = true;
	}

	void Update()
	{
		value = System.Math.Clamp(value + sign * Time.unscaledDeltaTime / duration, 0f, 1f);
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.alpha = value;
		if (value == (sign > 0f ? 1f : 0f)) enabled = false;
	}
}

public static class NGUITools
{
	/// <summary>
	/// Both ends included.
	/// </summary>
	public static int RandomRange(int min, int max) => Random.Range(min, max + 1);
}

public class InvBaseItem
{
	public enum Slot { None, Weapon, Shield, Body, Boots }

	public int id;
	public string name;
	public Slot slot;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	public GameObject attachment;
}

public class InvGameItem
{
	public enum Quality { Broken, Worn, Plain, Sturdy, Fine, Polished, Superior, Rare, Enchanted, Epic, Legendary, Mythic }

	public InvBaseItem baseItem;
	public Quality quality = Quality.Plain;
	public int itemLevel = 1;

	/// <summary>
	/// The id is the base item's; the item keeps the base item itself.
	/// </summary>
	public InvGameItem(int id, InvBaseItem baseItem)
	{
		this.baseItem = baseItem;
	}
}

public class InvDatabase : MonoBehaviour
{
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>
	/// The databases in the scene.
	/// </summary>
	public static List<InvDatabase> list => Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<InvDatabase>()).ToList();

	public static InvBaseItem FindByID(int id) => list.SelectMany(db => db.items).FirstOrDefault(item => item.id == id);
}

/// <summary>
/// One item a slot. Each change has the attachment points under this object that share the slot
/// attach the new item's attachment prefab, or nothing when the slot empties.
/// </summary>
public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	public InvGameItem Equip(InvGameItem item) => Replace(item.baseItem.slot, item);

	public InvGameItem GetItem(InvBaseItem.Slot slot) => items.GetValueOrDefault(slot);

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		// InvAttachmentPoint is a script of the game's, in src/, which this assembly can't name.
		foreach (dynamic point in Points(transform))
			if (point.slot == slot) point.Attach(item?.baseItem.attachment);
		return previous;
	}

	static IEnumerable<Component> Points(Transform parent) =>
		parent.children.SelectMany(child => child.gameObject.GetComponents<MonoBehaviour>().Where(c => c.GetType().Name == "InvAttachmentPoint").Concat(Points(child)));
}

public class UIItemStorage : MonoBehaviour
{
	readonly Dictionary<int, InvGameItem> items = new Dictionary<int, InvGameItem>();

	public InvGameItem GetItem(int slot) => items.GetValueOrDefault(slot);

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		InvGameItem previous = GetItem(slot);
		items[slot] = item;
		return previous;
	}
}

/// <summary>
/// A slot that shows its item's name on the UILabel of its object; a click swaps the item on the
/// cursor, one for all slots, with the slot's.
/// </summary>
public abstract class UIItemSlot : MonoBehaviour
{
	static InvGameItem mDraggedItem;

	protected abstract InvGameItem observedItem { get; }

	protected abstract InvGameItem Replace(InvGameItem item);

	protected void OnClick() => mDraggedItem = Replace(mDraggedItem);

	protected void Update()
	{
		InvGameItem item = observedItem;
		GetComponent<UILabel>().text = item != null ? item.baseItem.name : "";
	}
}
