/*
 * Pays out the player once a bus has stopped inside this trigger. After a bus slower than 3 is
 * seen in the trigger, one passenger is spawned every second, last array entry first, and each
 * spawn plays a sound and adds 500 to 999 to "Cash". When the spawn count reaches the array
 * length, the shared completion flag is set, and two seconds later the next level is unlocked and
 * time stops. An empty array counts as complete on the first frame.
 */
using UnityEngine;

public class busArrival : MonoBehaviour 
{
	public bool arrived;
	public Transform instPoint;
	public GameObject[] passengers;
	private float timer;
	public int count;
	public int checkComplete;
	public bool isComplete;
	private float compTimer;
	public AudioClip arrivalSound;

	void Start ()
	{
		compTimer = 2f;
		isComplete = false;
		timer = 1.0f;
		count = passengers.Length;
		arrived = false;

	}
	void Update ()
	{

		// With three passengers, spawns land one, two and three seconds after arrival and this
		// becomes true on the next frame.
		if(checkComplete>=passengers.Length)
			isComplete = true;
		if(arrived && count >0)
		{
			timer -=Time.deltaTime;

			if(timer<=0)
			{
				AudioSource.PlayClipAtPoint(arrivalSound, Camera.main.transform.position);
				// The integer overload of Random.Range excludes its maximum, so 1000 is never
				// added.
				PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")+Random.Range(500,1000));
				Instantiate(passengers[count -1],instPoint.position,instPoint.rotation);
				timer = 1.0f;
				count--;
				checkComplete++;
			}

		}
		if(isComplete)
		{
			GamePlayManager.isComplete = true;
			compTimer-=Time.deltaTime;
			if(compTimer<=0)
			{
				// Maps scene names "1" to "6" to the next level's unlock key; other scenes unlock
				// nothing.
				if(Application.loadedLevelName =="1")
					PlayerPrefs.SetInt("lvl2",1);

				if(Application.loadedLevelName =="2")
					PlayerPrefs.SetInt("lvl3",1);

				if(Application.loadedLevelName=="3")
					PlayerPrefs.SetInt("lvl4",1);
				
				if(Application.loadedLevelName =="4")
					PlayerPrefs.SetInt("lvl5",1);
				
				if(Application.loadedLevelName =="5")
					PlayerPrefs.SetInt("lvl6",1);
				
				if(Application.loadedLevelName =="6")
					PlayerPrefs.SetInt("lvl7",1);
				// Stopping time also freezes compTimer, so this block runs again every frame.
				Time.timeScale = 0.0f;
			}
		
		}
	}
	void OnTriggerStay(Collider col)
	{
		if(col.gameObject.tag == "bus")
		{
			if(col.gameObject.GetComponent<RCCCarControllerV2>().speed<3)
				arrived = true;
		}
	}
}
