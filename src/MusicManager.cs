/*
 * Keeps one music object alive across scene loads; later copies destroy their own GameObject.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{

	public static MusicManager instance = null;

		
	void Awake ()
	{
		if (instance == null) {
			instance = this;					
		} else if (instance != this) {
			Destroy (gameObject);			
		}
		
		DontDestroyOnLoad (gameObject);
	}


	// Update is called once per frame
	void Update ()
	{
	
	}
}
