using UnityEngine;

public class HelperClass : MonoBehaviour
{
	public static int vehicleIndex = 1;

	void Awake ()
	{
		
				// A missing key gives 0, which matches no bus in GamePlayManager.Start.
				vehicleIndex = PlayerPrefs.GetInt ("SelectedBus");
	}

	// Update is called once per frame
	void Update ()
	{
	}

}
