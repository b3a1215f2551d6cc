/*
 * Moves a cue in two modes set by public calls. Readytoshoot, which is also the state after Start,
 * pulls the cue to targetdistance on z and then sways it and its shaft on a shared sine.
 * Takingshot slides it along x toward -2000. A frame counter, reset by each call and capped at
 * 200, picks the stage within a mode.
 */
using UnityEngine;

public class menuscreencuemover : MonoBehaviour {

	public Transform shaft;
	public float plusminus;
	public float targetdistance;
	public float movespeed;

	public Vector3 target;
	public int counter;
	public int readytoshoot;
	public float newtarget;
	public float jitterspeed;
	// Use this for initialization
	public void Start () {
		jitterspeed = 2;
		readytoshoot = 1;
		counter = 0;
		movespeed = 0.5f;
	}
	
	// Update is called once per frame
	public void Update ()
	{
		if (readytoshoot == 1) {
			// With movespeed 0.5, each frame halves the remaining z gap, so 20 frames leave under
			// a millionth of it.
			if (counter < 20) {
				target = new Vector3 (transform.localPosition.x, transform.localPosition.y, targetdistance);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, movespeed);
			} else {
				newtarget = Mathf.Sin (Time.time * jitterspeed) * plusminus - 1.4f;
				// This reads the same sine as the z sway, so the yaw keeps in step with it and
				// ranges from 87 to 93 degrees.
				var tempangle = 90 + (Mathf.Sin (Time.time * jitterspeed))*-3;
				var rotation = shaft.transform.localRotation;
				var eulerAngles = rotation.eulerAngles;
				eulerAngles.y = tempangle;
				rotation.eulerAngles = eulerAngles;
				shaft.transform.localRotation = rotation;
				target = new Vector3 (transform.localPosition.x, transform.localPosition.y, newtarget);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, 0.1f);
			}
		} else {
			if (counter < 6) {
				target = new Vector3 (-targetdistance*0.4f, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, 0.1f);
			} else {
				target = new Vector3 (-2000, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, movespeed);
			}
		}	
		
		if (counter < 200) {
			counter++;
		}
	}

	public void Readytoshoot(float speed) {
		jitterspeed = speed;
		readytoshoot = 1;
		counter = 0;
		movespeed = 0.5f;
	}

	public void Slowitdown(float speed){
		jitterspeed = speed;

	}
	public void Takingshot(float needless){
		readytoshoot = 0;
		counter = 0;
		movespeed = 0.0055f;
	}
}
