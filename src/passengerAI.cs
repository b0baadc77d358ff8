/*
 * Makes a passenger walk forward while a slow car is in sight ahead, then board on touching a
 * bus-tagged object.
 */
using UnityEngine;

public class passengerAI : MonoBehaviour {

	public GameObject eyes;
	private RaycastHit hit;
	private Animator anim;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		// Cleared every frame, so walking continues only while the car check passes this frame.
		anim.SetBool("walk",false);
		Vector3 fwd = transform.TransformDirection(Vector3.forward);
		// The ray starts at the eyes but follows this body's forward, out to 20 units.
		if (Physics.Raycast(eyes.transform.position, fwd, out hit, 20)){
			if(hit.collider.gameObject.GetComponent<RCCCarControllerV2>()){
				print("hit");
				if(hit.collider.gameObject.GetComponent<RCCCarControllerV2>().speed < 3){
					anim.SetBool("walk",true);
					transform.Translate(Vector3.forward * 1.5f * Time.deltaTime);
				}
			}

		}
	}

	void OnCollisionEnter(Collision col) {
		if(col.gameObject.tag == "bus"){
			Destroy(this.gameObject);
			transform.parent = col.gameObject.transform;
			col.gameObject.GetComponent<onBoard>().addOnBoard();
		}
	}

}
