/*
 * Turns this object about its local up axis at two degrees per second.
 */
using UnityEngine;

public class pooltablescript : MonoBehaviour {

	public Vector3 startpos;

	 public void Start(){
	 	
	 }

	 public void Update(){
	 	transform.Rotate (Vector3.up * Time.deltaTime * -2);
	 }
}
