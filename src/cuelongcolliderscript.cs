/*
 * Tilts holder to follow the x angle of hitpointholder, copying its negated y and z. Overlaps with
 * layers 10, 11 or 15 raise the tilt, and Update lowers it again until it reaches a floor.
 */
using UnityEngine;

public class cuelongcolliderscript : MonoBehaviour {
	
	public Transform holder;
	public float currentangle;
	public Quaternion initialrotation;
	public Transform hitpointholder;
	public Quaternion offsetrotation;
	public float floatoffset;
	
	// Use this for initialization
	void Start () {
	
		currentangle = 0;
		initialrotation = holder.rotation;
		offsetrotation = hitpointholder.localRotation;
	}
	
	// Update is called once per frame
	void Update () {
		offsetrotation = hitpointholder.localRotation;
		
		
			// Wraps the angle into about ±180, so 350 becomes −10.
			floatoffset = offsetrotation.eulerAngles.x;
		    if(floatoffset > 180)
		    floatoffset -= 360;
		    if(floatoffset < -180)
		    floatoffset += 360;		
		
			// Lowers 0.5 per frame down to the floor −floatoffset, which is 10 for floatoffset
			// −10. Trigger contacts push it back up by 0.6 each call.
			if(currentangle > -floatoffset)
				currentangle -= 0.5f;
			else
			currentangle = -floatoffset;
	    holder.localRotation = Quaternion.Euler(currentangle,-offsetrotation.eulerAngles.y,-offsetrotation.eulerAngles.z);		
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 10 || other.gameObject.layer == 11 || other.gameObject.layer == 15)
			currentangle += 0.6f;
	}
	
	void OnTriggerStay(Collider other) {
		if(other.gameObject.layer == 10 || other.gameObject.layer == 11 || other.gameObject.layer == 15)
			currentangle += 0.6f;
	
	}
}
