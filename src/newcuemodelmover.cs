/*
 * Moves a cue model along local x in the same two-mode scheme. Aiming draws it to -12 and then
 * sways it between -18 and -6 while the shaft yaws. Takingshot pushes it out toward 4.8 and then
 * drifts it toward -2000. Start leaves it in the shot mode, and at frame 20 of that mode its scale
 * drops to zero until Readytoshoot restores the scale saved in Start.
 */
using UnityEngine;

public class newcuemodelmover : MonoBehaviour {

	public Transform shaft;

	public Vector3 initialscale;
	public float targetdistance;
	public float movespeed;
	public Vector3 target;
	public int counter;
	public int readytoshoot;
	public float newtarget;
	public float jitterspeed;
	// Use this for initialization
	public void Start () {
		initialscale = transform.localScale;
		targetdistance = -12.0f;
		// With this tiny speed, the drift toward -2000 after Start crawls; Takingshot uses 0.0055
		// instead.
		movespeed = 0.0005f;
		counter = 0;
		readytoshoot = 0;
		jitterspeed = 3;
	}
	
	// Update is called once per frame
	public void Update ()
	{ 
		if (readytoshoot == 1) {
			if (counter < 20) {
				target = new Vector3 (targetdistance, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, movespeed);
			} else {
				newtarget = Mathf.Sin (Time.time * jitterspeed) * 6.0f-12.0f;
				var tempangle = 90 + (Mathf.Sin (Time.time * jitterspeed))*-3;
				var rotation = shaft.transform.localRotation;
				var eulerAngles = rotation.eulerAngles;
				eulerAngles.y = tempangle;
				rotation.eulerAngles = eulerAngles;
				shaft.transform.localRotation = rotation;
				target = new Vector3 (newtarget, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, 0.1f);
			}
		} else {
			if (counter < 6) {
				target = new Vector3 (-targetdistance*0.4f, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, 0.1f);
			} else {
				target = new Vector3 (-2000.0f, transform.localPosition.y, transform.localPosition.z);
				transform.localPosition = Vector3.Lerp (transform.localPosition, target, movespeed);
			}
			// The counter is checked before the increment below, so this fires on the 21st Update
			// after Start or Takingshot. The counter then moves past 20, so the scale is zeroed
			// only once.
			if(counter==20){
				transform.localScale = new Vector3(0.0f,0.0f,0.0f);
			}
		}	
		
		if (counter < 200) {
			counter++;
		}

	
	}

	public void Readytoshoot(float speed){

		jitterspeed = speed;
		readytoshoot = 1;
		counter = 0;
		movespeed = 0.5f;
		transform.localScale = initialscale;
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
