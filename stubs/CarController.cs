// Stand-in for the car-controller asset: a vehicle whose speed the driver (here the host) sets,
// and the camera that follows it.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	/// <summary>
	/// In km/h.
	/// </summary>
	public float speed;
	public bool canControl = true;
	public bool steeringWheelControl;

	void Update()
	{
		if (!canControl) speed = 0f;
		transform.Translate(Vector3.forward * (speed / 3.6f * Time.deltaTime));
	}
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public float distance = 6f;
	public float heightOffset;

	/// <summary>
	/// Puts the camera distance behind the car and heightOffset over a base height of 2.
	/// </summary>
	void Update()
	{
		if (playerCar != null)
			transform.position = playerCar.position - playerCar.TransformDirection(Vector3.forward) * distance + new Vector3(0f, 2f + heightOffset, 0f);
	}
}
