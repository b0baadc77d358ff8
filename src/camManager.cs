/*
 * Sets up the camera for one of five buses and switches between follow and interior views. Start
 * reads HelperClass.vehicleIndex and points the RCCCarCamera on this object at the matching bus.
 * It also enables only that bus's "busMap" child and its controller, so exactly one bus is
 * drivable. Update then keeps whichever view followView selects, and changeCam flips that flag
 * from outside, such as from a UI button.
 */
using UnityEngine;

public class camManager : MonoBehaviour 
{
	private bool followView;
	public GameObject bus1,bus2,bus3,bus4,bus5;
	private Transform target;

	void Start () 
	{
		followView = true;
	
		// Values outside 1 to 5 match no branch, so the camera, map, controls and target are left
		// as they were.
		if(HelperClass.vehicleIndex == 1){
			gameObject.GetComponent<RCCCarCamera>().playerCar = bus1.transform;
			// The two smaller buses use a follow distance of 10 and keep the camera's existing
			// heightOffset.
			gameObject.GetComponent<RCCCarCamera>().distance = 10f;
			// This child is where the camera sits in the interior view, so it must exist under
			// each bus.
			target = bus1.transform.FindChild("innerCam");
			bus1.transform.FindChild("busMap").gameObject.SetActive(true);
			bus2.transform.FindChild("busMap").gameObject.SetActive(false);
			bus3.transform.FindChild("busMap").gameObject.SetActive(false);
			bus4.transform.FindChild("busMap").gameObject.SetActive(false);
			bus5.transform.FindChild("busMap").gameObject.SetActive(false);
			bus1.GetComponent<RCCCarControllerV2>().canControl = true;
			bus2.GetComponent<RCCCarControllerV2>().canControl = false;
			bus3.GetComponent<RCCCarControllerV2>().canControl = false;
			bus4.GetComponent<RCCCarControllerV2>().canControl = false;
			bus5.GetComponent<RCCCarControllerV2>().canControl = false;
		}else if(HelperClass.vehicleIndex == 2){
			gameObject.GetComponent<RCCCarCamera>().playerCar = bus2.transform;
			gameObject.GetComponent<RCCCarCamera>().distance = 10f;
			target = bus2.transform.FindChild("innerCam");
			bus2.transform.FindChild("busMap").gameObject.SetActive(true);
			bus1.transform.FindChild("busMap").gameObject.SetActive(false);
			bus3.transform.FindChild("busMap").gameObject.SetActive(false);
			bus4.transform.FindChild("busMap").gameObject.SetActive(false);
			bus5.transform.FindChild("busMap").gameObject.SetActive(false);
			bus1.GetComponent<RCCCarControllerV2>().canControl = false;
			bus2.GetComponent<RCCCarControllerV2>().canControl = true;
			bus3.GetComponent<RCCCarControllerV2>().canControl = false;
			bus4.GetComponent<RCCCarControllerV2>().canControl = false;
			bus5.GetComponent<RCCCarControllerV2>().canControl = false;
		}else if(HelperClass.vehicleIndex == 3){
			gameObject.GetComponent<RCCCarCamera>().playerCar = bus3.transform;
			// Buses 3 to 5 share a wider follow distance of 15 and a height offset of 1.
			gameObject.GetComponent<RCCCarCamera>().distance = 15f;
			gameObject.GetComponent<RCCCarCamera>().heightOffset = 1f;
			target = bus3.transform.FindChild("innerCam");
			bus3.transform.FindChild("busMap").gameObject.SetActive(true);
			bus2.transform.FindChild("busMap").gameObject.SetActive(false);
			bus1.transform.FindChild("busMap").gameObject.SetActive(false);
			bus4.transform.FindChild("busMap").gameObject.SetActive(false);
			bus5.transform.FindChild("busMap").gameObject.SetActive(false);
			bus1.GetComponent<RCCCarControllerV2>().canControl = false;
			bus3.GetComponent<RCCCarControllerV2>().canControl = true;
			bus2.GetComponent<RCCCarControllerV2>().canControl = false;
			bus4.GetComponent<RCCCarControllerV2>().canControl = false;
			bus5.GetComponent<RCCCarControllerV2>().canControl = false;
		}else if(HelperClass.vehicleIndex == 4){
			gameObject.GetComponent<RCCCarCamera>().playerCar = bus4.transform;
			gameObject.GetComponent<RCCCarCamera>().distance = 15f;
			gameObject.GetComponent<RCCCarCamera>().heightOffset = 1f;
			target = bus4.transform.FindChild("innerCam");
			bus3.transform.FindChild("busMap").gameObject.SetActive(false);
			bus2.transform.FindChild("busMap").gameObject.SetActive(false);
			bus1.transform.FindChild("busMap").gameObject.SetActive(false);
			bus4.transform.FindChild("busMap").gameObject.SetActive(true);
			bus5.transform.FindChild("busMap").gameObject.SetActive(false);

			bus1.GetComponent<RCCCarControllerV2>().canControl = false;
			bus3.GetComponent<RCCCarControllerV2>().canControl = false;
			bus2.GetComponent<RCCCarControllerV2>().canControl = false;
			bus4.GetComponent<RCCCarControllerV2>().canControl = true;
			bus5.GetComponent<RCCCarControllerV2>().canControl = false;
		}else if(HelperClass.vehicleIndex == 5){
			gameObject.GetComponent<RCCCarCamera>().playerCar = bus5.transform;
			gameObject.GetComponent<RCCCarCamera>().distance = 15f;
			gameObject.GetComponent<RCCCarCamera>().heightOffset = 1f;
			target = bus5.transform.FindChild("innerCam");
			bus3.transform.FindChild("busMap").gameObject.SetActive(false);
			bus2.transform.FindChild("busMap").gameObject.SetActive(false);
			bus1.transform.FindChild("busMap").gameObject.SetActive(false);
			bus4.transform.FindChild("busMap").gameObject.SetActive(false);
			bus5.transform.FindChild("busMap").gameObject.SetActive(true);
			bus1.GetComponent<RCCCarControllerV2>().canControl = false;
			bus3.GetComponent<RCCCarControllerV2>().canControl = false;
			bus2.GetComponent<RCCCarControllerV2>().canControl = false;
			bus4.GetComponent<RCCCarControllerV2>().canControl = false;
			bus5.GetComponent<RCCCarControllerV2>().canControl = true;
		}

	}

	/// <summary>
	/// followView true means the follow camera, false the inner view.
	/// </summary>
	void Update ()
	{
		if(followView)
		{
			// The check avoids setting enabled again on every frame while the follow view is
			// active.
			if(!gameObject.GetComponent<RCCCarCamera>().enabled)
			gameObject.GetComponent<RCCCarCamera>().enabled = true;
		}else if(!followView)
		{
			// This view is only driven here while the innerFollow component on this object is
			// disabled.
			if(!gameObject.GetComponent<innerFollow>().enabled)
			{
				gameObject.GetComponent<RCCCarCamera>().enabled = false;
				// Position snaps to the interior point at once, while rotation eases toward it. At
				// 60 fps, 4 * deltaTime is about 0.067, so each frame closes roughly 7% of the
				// remaining angle.
				transform.position = target.position;
				transform.rotation = Quaternion.Slerp(transform.rotation, target.rotation, 4 * Time.deltaTime);
			}
		}
	}

	/// <summary>
	/// Each call toggles the view, so two calls return to the starting one.
	/// </summary>
	public void changeCam()
	{
		followView = !followView;
	}

}
