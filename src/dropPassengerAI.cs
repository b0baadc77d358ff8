/*
 * Walks a spawned passenger forward at 1.5 units per second for three seconds.
 */
using UnityEngine;

public class dropPassengerAI : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
		transform.Translate(Vector3.forward*1.5f*Time.deltaTime);
		// Each call schedules removal again, but the object goes three seconds after the first
		// call.
		Destroy(gameObject,3f);

	}
}
