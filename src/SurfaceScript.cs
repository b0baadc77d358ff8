/*
 * Gives this surface its own copy of the opaque or alpha material, chosen by the parent marker's
 * object settings, with alpha taken from surfaceOpacity.
 */
using UnityEngine;

public class SurfaceScript : MonoBehaviour
{
		private void Start ()
		{
				Material mat;
		if (transform.parent.GetComponent<MarkerScript>().objectScript.materialType == 0) {
						mat = (Material)Instantiate (Resources.Load ("surfaceMaterial", typeof(Material))); 

		} else {
						mat = (Material)Instantiate (Resources.Load ("surfaceAlphaMaterial", typeof(Material)));

		}
		
				Color color = mat.color;
		color.a = transform.parent.GetComponent<MarkerScript> ().objectScript.surfaceOpacity;
				mat.color = color;
		gameObject.GetComponent<MeshRenderer>().sharedMaterial = mat;
				
		} 
}
