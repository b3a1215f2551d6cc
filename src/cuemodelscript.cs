/*
 * Pins this object to hitpointpos and eases its local rotation toward a target tilt built from
 * angletarget's world x angle.
 */
using UnityEngine;

public class cuemodelscript : MonoBehaviour {
	
	public Transform angletarget;
	public Transform forwardtarget;
	public Transform forwardtarget2;
	public float currentangle;
	public Quaternion initialrotation;
	public Quaternion offsetrotation;
	public Quaternion offsetrotation2;
	public float floatoffset;
	public int interval;
	public float newangle;
	public float lastangle;
	public float tstep;
	public float worldforward;
	public float worldforwardx;
	public Transform hitpointpos;
	public float minimumangle;
	
	
	// Use this for initialization
	void Start () {
	
		minimumangle = 2;
		
		currentangle = 0;
		initialrotation = transform.rotation;			
		offsetrotation = angletarget.localRotation;
		interval = 0;
		newangle =angletarget.localRotation.eulerAngles.x;
		lastangle = newangle;
		tstep = 0.02f;
		worldforward = (forwardtarget2.rotation.eulerAngles.y - forwardtarget.rotation.eulerAngles.y) - 90;
		worldforwardx = angletarget.rotation.eulerAngles.x;
		transform.position = hitpointpos.position;
	}
	
	// Update is called once per frame
	void Update () {
	
		newangle = angletarget.localRotation.eulerAngles.x;
		worldforward = (forwardtarget2.rotation.eulerAngles.y - forwardtarget.rotation.eulerAngles.y) - 90;
		
		worldforwardx = angletarget.rotation.eulerAngles.x;
		transform.position = hitpointpos.position;
		
		if(newangle >= lastangle){
		if(newangle - lastangle <= 3)
		tstep = 0.01f;
		else
		tstep = 0.2f;
		tstep = 0.01f;
		}else{
		if(lastangle - newangle > 2){
		tstep = 0.5f;
		}else{
			if(lastangle - newangle < -2)
			tstep = 0.5f;
			else
			tstep = 0.01f;
		}

		tstep = 0.01f;
		}
		
		// interval toggles between 0 and 1, so the target rotation is refreshed on every second
		// frame and eased toward on every frame.
		if(interval > 0){
		lastangle = newangle;
		offsetrotation = angletarget.rotation;
		
		// Enforces a tilt of at least minimumangle. For x = 5 the z angle is −5, and for x = 1 it
		// is held at −2.
		if(-offsetrotation.eulerAngles.x < -minimumangle)
		offsetrotation2 =Quaternion.Euler(0,-90, -offsetrotation.eulerAngles.x + 0);
		else
		offsetrotation2 = Quaternion.Euler(0,-90,-minimumangle);
		
		
		interval = 0;
		}
		else
		interval++;
		
		// With tstep 0.01, each frame closes 1% of the gap to the target rotation.
		transform.localRotation = Quaternion.Lerp(transform.localRotation,offsetrotation2,tstep);
	}
}
