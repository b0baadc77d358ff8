/*
 * Ends the game when a bus enters this trigger and takes steering away from that vehicle.
 */
using UnityEngine;

public class busCheck : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "bus")
		{
			GamePlayManager.isOver = true;
			col.gameObject.transform.root.GetComponent<RCCCarControllerV2>().canControl = false;
		}
	}
}
