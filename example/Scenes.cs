// The game's scenes, built in code where the engine would load them from scene files: the objects
// that the scripts look up or are handed, with the values a scene's Inspector would give them.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder is run by Engine.Swap once the previous scene's unkept root objects are gone, so it
/// only adds; every GameObject it creates is in the live scene at once.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Register("MainMenu", 0, MainMenu);
		// Levels 1 to 7 share one builder, so they differ only in name and build index.
		for (int i = 1; i <= 7; i++) Engine.Register(i.ToString(), i, Level);
		Engine.Register("Inventory", -1, Inventory);
	}

	/// <summary>
	/// The parent is set first so that x, y and z are offsets from it: innerCam at (0, 2, 1) under
	/// the bus at x = -12 lands at (-12, 2, 1). The parent setter keeps the world position, so
	/// setting it last would leave them as world coordinates.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, Transform parent = null)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y, z);
		return obj;
	}

	/// <summary>
	/// Gives each object, transform, panel and label field of a script but the one skipped an object
	/// of its own, named after the field; transforms stand 10 apart, panels start faded out.
	/// </summary>
	static void Fill(MonoBehaviour script, string skip)
	{
		float x = 0f;
		foreach (FieldInfo field in script.GetType().GetFields())
		{
			if (field.Name == skip) continue;
			if (field.FieldType == typeof(GameObject)) field.SetValue(script, new GameObject(field.Name));
			// The prefix += places the first transform at x = 10 and the next at 20; fields of any
			// other type keep their values.
			if (field.FieldType == typeof(Transform)) field.SetValue(script, Make(field.Name, x += 10f, 0f, 0f).transform);
			if (field.FieldType == typeof(UILabel)) field.SetValue(script, new GameObject(field.Name).AddComponent<UILabel>());
			if (field.FieldType == typeof(UIPanel))
			{
				UIPanel panel = new GameObject(field.Name).AddComponent<UIPanel>();
				// Both start at 0 because TweenAlpha's Update copies its value onto the panel;
				// with the tween left at 1, the first PlayForward would show the panel at once.
				panel.alpha = 0f;
				panel.gameObject.AddComponent<TweenAlpha>().value = 0f;
				field.SetValue(script, panel);
			}
		}
	}

	static void MainMenu()
	{
		innerFollow menu = new GameObject("MenuManager").AddComponent<innerFollow>();
		Fill(menu, "target");
		// Fill skipped target, so it now shares target1's object instead of having one of its own.
		menu.target = menu.target1;
		menu.select = true;
		menu.errorMessage.SetActive(false);
		firstStart ads = new GameObject("AdManager").AddComponent<firstStart>();
		ads.menuManager = menu.gameObject;
		ads.readyCash = menu.freeCash;
		new GameObject("Music").AddComponent<MusicManager>();
	}

	/// <summary>
	/// Five buses side by side, 6 apart, at the start of a road along z; a passenger waits 30 ahead
	/// of each, facing it, and the bus stop lies across all lanes at 100.
	/// </summary>
	static void Level()
	{
		GameObject[] buses = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			float x = 6f * i - 12f;
			// Bus01 to Bus05 are the names the host's speed command builds from "Bus0" and
			// HelperClass.vehicleIndex.
			GameObject bus = buses[i] = Make("Bus0" + (i + 1), x, 0f, 0f);
			bus.tag = "bus";
			bus.AddComponent<Collider>().radius = 2f;
			bus.AddComponent<RCCCarControllerV2>();
			bus.AddComponent<onBoard>();
			Make("innerCam", 0f, 2f, 1f, bus.transform);
			Make("busMap", 0f, 20f, 0f, bus.transform);

			GameObject passenger = Make("Passenger" + (i + 1), x, 0f, 30f);
			// (0, 1, 0, 0) is a half turn about y, so the passenger looks along -z, back toward
			// its bus.
			passenger.transform.rotation = new Quaternion(0f, 1f, 0f, 0f);
			passenger.AddComponent<Collider>();
			passenger.AddComponent<Animator>();
			passenger.AddComponent<passengerAI>().eyes = Make("eyes", 0f, 1f, 0.5f, passenger.transform);
		}

		GameObject cam = Make("MainCamera", 0f, 3f, -10f);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<RCCCarCamera>();
		cam.AddComponent<innerFollow>().enabled = false;
		camManager cameras = cam.AddComponent<camManager>();
		cameras.bus1 = buses[0];
		cameras.bus2 = buses[1];
		cameras.bus3 = buses[2];
		cameras.bus4 = buses[3];
		cameras.bus5 = buses[4];

		new GameObject("Helper").AddComponent<HelperClass>();
		GamePlayManager play = new GameObject("GamePlay").AddComponent<GamePlayManager>();
		Fill(play, "bus");
		play.pauseBtn.AddComponent<TweenAlpha>();

		GameObject stop = Make("BusStop", 0f, 0f, 100f);
		Collider area = stop.AddComponent<Collider>();
		// Against a bus's radius of 2 the trigger reaches 17: the middle bus enters past z = 83,
		// but an outer one at x = ±12 only within about 12 of z = 100, as 17² - 12² = 145.
		area.radius = 15f;
		area.isTrigger = true;
		busArrival arrival = stop.AddComponent<busArrival>();
		arrival.instPoint = Make("instPoint", 16f, 0f, 0f, stop.transform).transform;
		arrival.arrivalSound = new AudioClip { name = "arrival" };
		arrival.passengers = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Engine.Prefab keeps these out of the scene's objects, so they get no frames and Find
			// can't see them until they are instantiated.
			arrival.passengers[i] = Engine.Prefab(new GameObject("DropPassenger" + (i + 1)));
			arrival.passengers[i].AddComponent<dropPassengerAI>();
		}

		GameObject check = Make("BusCheck", 25f, 0f, 50f);
		Collider checkArea = check.AddComponent<Collider>();
		checkArea.radius = 3f;
		checkArea.isTrigger = true;
		// BusCheck and Rock lie at x = ±25, beyond the buses, so only a moved bus meets them:
		// within 5 of BusCheck's centre, or within 4 of Rock's.
		check.AddComponent<busCheck>();
		GameObject rock = Make("Rock", -25f, 0f, 50f);
		rock.tag = "rock";
		rock.AddComponent<Collider>().radius = 2f;

		GameObject road = Make("Road", 0f, 0f, 0f);
		RoadScript roadScript = road.AddComponent<RoadScript>();
		roadScript.materialType = 1;
		roadScript.surfaceOpacity = 0.5f;
		road.AddComponent<MarkerScript>().objectScript = roadScript;
		GameObject surface = Make("Surface", 0f, 0f, 0f, road.transform);
		surface.AddComponent<MeshRenderer>();
		surface.AddComponent<SurfaceScript>();
	}

	static void Inventory()
	{
		InvDatabase database = new GameObject("Database").AddComponent<InvDatabase>();
		string[] names = { "Sword", "Shield", "Armor", "Boots" };
		for (int i = 0; i < names.Length; i++)
			database.items.Add(new InvBaseItem { id = i + 1, name = names[i], slot = (InvBaseItem.Slot)(i + 1), minItemLevel = 10 * i + 1, maxItemLevel = 10 * i + 3, attachment = Engine.Prefab(new GameObject(names[i] + "Model")) });

		GameObject character = new GameObject("Character");
		InvEquipment equipment = character.AddComponent<InvEquipment>();
		// No item has id 42, so InvDatabase.FindByID gives null for it.
		character.AddComponent<EquipItems>().itemIDs = new[] { 1, 3, 42 };
		for (int i = 1; i <= 4; i++)
			Make((InvBaseItem.Slot)i + "Point", 0f, i, 0f, character.transform).AddComponent<InvAttachmentPoint>().slot = (InvBaseItem.Slot)i;
		new GameObject("RandomItemButton").AddComponent<EquipRandomItem>().equipment = equipment;

		UIItemStorage storage = new GameObject("Storage").AddComponent<UIItemStorage>();
		GameObject equipmentSlot = new GameObject("EquipmentSlot");
		// UIItemSlot's Update writes to its object's UILabel, so each slot object gets one before
		// its slot script.
		equipmentSlot.AddComponent<UILabel>();
		UIEquipmentSlot slot = equipmentSlot.AddComponent<UIEquipmentSlot>();
		slot.equipment = equipment;
		slot.slot = InvBaseItem.Slot.Weapon;
		GameObject storageSlot = new GameObject("StorageSlot");
		storageSlot.AddComponent<UILabel>();
		storageSlot.AddComponent<UIStorageSlot>().storage = storage;
	}
}
