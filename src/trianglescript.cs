/*
 * Counts frames after a reset: the piece loses its collider at 170, rises faster each frame from
 * 181 and hides at 400. Resettriangle restores it near its start position.
 */
using UnityEngine;

public class trianglescript : MonoBehaviour {
	public int selftimer;
	public float heightplus;
	public Vector3 origpos;
	public float maxrand;
	// Use this for initialization
	public void Start () {
		selftimer=0;
		heightplus=0.00001f;
		origpos=transform.position;
		maxrand=0.02f;
	}

	public void Resettriangle(float needless){
		transform.position=new Vector3((origpos.x+Random.Range(-maxrand,maxrand)), origpos.y, (origpos.z+Random.Range(-maxrand,maxrand)));
		gameObject.GetComponent<Renderer>().enabled = true;
		gameObject.GetComponent<Collider>().enabled=true;
		selftimer=0;
		heightplus=0.00001f;
	}

	// Update is called once per frame
	public void Update () {
		if (selftimer==400){
			gameObject.GetComponent<Renderer>().enabled = false;
		} else if (selftimer<400){
			selftimer++;
			if (selftimer>180){
				transform.position=new Vector3(transform.position.x, transform.position.y+heightplus, transform.position.z);
				// The step grows by 0.005 each frame, so the 220 rising frames lift the piece
				// about 120 units in all.
				heightplus=heightplus+0.005f;
			}
			if (selftimer==170){
				gameObject.GetComponent<Collider>().enabled=false;
			}
		}
	}
}
