using UnityEngine;

public class HelperClass : MonoBehaviour
{
	public static int vehicleIndex = 1;

	void Awake ()
	{
		
				// A missing key means bus 1, the bus a new player owns without pressing Select.
				vehicleIndex = PlayerPrefs.GetInt ("SelectedBus", 1);
	}

	// Update is called once per frame
	void Update ()
	{
	}

}
