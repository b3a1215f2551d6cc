/*
 * Runs one pool ball's physics, looks, sounds and motion reporting. Start parks the rigidbody
 * kinematic and without gravity, then schedules changemat 0.1 s later. changemat reads the ball
 * number from the parent tag, turns on physics for every ball but number 0, and picks the material
 * for the game type. Update reports on a staggered frame whether the ball is still moving, writing
 * into ballsmoving on the maincameracontrol component of "Main Camera B". That component's
 * ballspotted, firstballhit and cushionshit are shared with this script. Collisions are sorted by
 * layer into pocket, cushion, slate and ball hits.
 */
using UnityEngine;

public class ballslowdown : MonoBehaviour {
	
	public GameObject balltrail;
	public ParticleSystem cueballsmoke;
	public int ballcountdown;
	public float initialdrag;
	public float ballspeed;
	public float ballangspeed;
	public float lastballspeed;
	public float lastballangspeed;
	public int ballnumber;
	public int isinplay;
	public int materialnumber;
	public Material[] allmaterials;
	public AudioSource ballhitsound;
	public AudioSource slatehitsound;
	public AudioSource cushionhitsound;
	public AudioSource pocketedsound;
	public int thisballdelay;
	public Transform impactpartprefab;
	public Transform impactpart;
	public GameObject maincam;
	public float lastspeed;
	public int framessincehit;
	public float maxdrag;
	public Vector3 originalpos;
	public float maxrand;
	public int sounddelay;
	
	// Use this for initialization
	void Start () {
		
		sounddelay = 0;
		lastspeed = 0;
		framessincehit = 10;
		maxdrag = 5;
		maincam = GameObject.Find("Main Camera B");
		
		// Random placement jitter is on only when gametype is not 3, so in that mode balls keep
		// their exact placed positions.
		maxrand = 0f;
		
	if(maincam.GetComponent<maincameracontrol>().balltrails != 1)
	balltrail.active = false;
	
	if(maincam.GetComponent<maincameracontrol>().gametype != 3)
	maxrand = 0.015f;	
	Invoke("changemat",0.1f);
	
	transform.rotation = Quaternion.Euler(new Vector3(Random.Range(-50f,50f), Random.Range(-50f,50f), Random.Range(-50f,50f)));
	
	// Needs at least four AudioSource components on the object, and their order decides which
	// sound each field gets.
	Component[] sources = GetComponents(typeof(AudioSource));
	ballhitsound = (AudioSource)sources[0];
	slatehitsound = (AudioSource)sources[1];
	cushionhitsound = (AudioSource)sources[2];
	pocketedsound = (AudioSource)sources[3];
	
		ballcountdown = 299;
		
		initialdrag = GetComponent<Rigidbody>().angularDrag;
		initialdrag = 0.75f;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().angularDrag = initialdrag;
		GetComponent<Rigidbody>().drag = 0.25f;
		GetComponent<Rigidbody>().mass = 1;
		GetComponent<Rigidbody>().maxAngularVelocity = 20000;
		
	}
	
	/// <summary>
	/// Must run once per ball, because allmaterials is dropped at the end and a second call would
	/// have no array to index.
	/// </summary>
	void changemat () {
		
		originalpos = transform.position;
		transform.position = new Vector3 ((originalpos.x + Random.Range(-maxrand,maxrand)),originalpos.y,(originalpos.z + Random.Range(-maxrand,maxrand)));
		transform.tag = transform.parent.tag;
		
		ballnumber = int.Parse(transform.parent.tag);
		
		if(ballnumber > 0)
		{
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().isKinematic = false;
		cueballsmoke.enableEmission = false;
		}
		
		// Splits the balls into five groups that Update handles on different frames.
		thisballdelay = ballnumber % 5;
		
		if(maincam.GetComponent<maincameracontrol>().gametype == 0 || maincam.GetComponent<maincameracontrol>().gametype == 1)
		materialnumber = ballnumber;
		
		// For gametype 2, ball 8 and ball 0 keep their own materials, 1–7 share material 17 and
		// 9–15 share 16. Any other number keeps the previous materialnumber.
		if(maincam.GetComponent<maincameracontrol>().gametype == 2)
		{
			if(ballnumber == 8)
			materialnumber = 8;
			if(ballnumber == 0 )
			materialnumber = 0;
			if(ballnumber == 1 || ballnumber == 2 || ballnumber == 3 || ballnumber == 4 || 
				ballnumber == 5 || ballnumber == 6 || ballnumber == 7)
			materialnumber = 17;
			
			if(ballnumber == 9 || ballnumber == 10 || ballnumber == 11 || ballnumber == 12 || 
				ballnumber == 13 || ballnumber == 14 || ballnumber == 15)
			materialnumber = 16;
		}
		
		// For gametype 3, ball 0 keeps material 0, 1–15 share 17, and 16–21 map to 18–23 in order.
		if(maincam.GetComponent<maincameracontrol>().gametype == 3)
		{
			if(ballnumber == 0)
			materialnumber = 0;
			if(ballnumber > 0 && ballnumber < 16)
			materialnumber = 17;
			if(ballnumber == 16)
			materialnumber = 18;			
			if(ballnumber == 17)
			materialnumber = 19;
			if(ballnumber == 18)
			materialnumber = 20;
			if(ballnumber == 19)
			materialnumber = 21;
			if(ballnumber == 20)
			materialnumber = 22;
			if(ballnumber == 21)
			materialnumber = 23;
		}
		
		
		
		// Renderer.materials hands back a copy, so the edited array has to be assigned back for
		// the change to show.
		Material[] tempmaterials = GetComponent<Renderer>().materials;
		
		tempmaterials[0] = allmaterials[materialnumber];
		
		GetComponent<Renderer>().materials = tempmaterials;
		
		isinplay = 1;
		
		allmaterials = null;
	}
	
	// Update is called once per frame
	void Update () {
		
		ballspeed = GetComponent<Rigidbody>().velocity.magnitude;
		ballangspeed = GetComponent<Rigidbody>().angularVelocity.magnitude;
		
		if(ballnumber == 0)
		{
		
		// Finds the speed of the point 0.15 below the centre. When it beats the ball's linear
		// speed by more than 4, the ball is spinning much faster than it travels, and smoke is
		// emitted.
		float cueballpointspeed = GetComponent<Rigidbody>().GetPointVelocity(new Vector3 (GetComponent<Rigidbody>().transform.position.x,GetComponent<Rigidbody>().transform.position.y - 0.15f,GetComponent<Rigidbody>().transform.position.z)).magnitude;;
		if( cueballpointspeed - ballspeed > 4)
		cueballsmoke.enableEmission = true;
		else
		cueballsmoke.enableEmission = false;
		
		
		}
		
		
		// Counts up to 100 and then stops. The slate sound plays only at 100, so setting it lower
		// mutes the slate for that many frames.
		if(sounddelay < 100)
		sounddelay++;
		
		// Counts 299 down to 0, then wraps to 439. For example, a ball with thisballdelay 2 acts
		// at counts 297, 292 and so on, once every five frames.
		if(ballcountdown > 0)
		ballcountdown--;
		else
		ballcountdown = 439;
	
		if(framessincehit < 10)
		framessincehit++;
		
		
			
		if(ballcountdown % 5 == thisballdelay)
		{
		
			
			
		// Averages this frame and the last to smooth out single-frame spikes. Example: speeds 0.8
		// and 0.6 plus angular speeds 1.0 and 0.8 give 0.7 + 0.9 = 1.6, which is below 2, so drag
		// grows 0.75 → 0.855. Repeating this brings slow balls to rest faster.
		if(((ballspeed + lastballspeed)/2 + (ballangspeed + lastballangspeed)/2 < 2) && framessincehit > -1)
		{
		GetComponent<Rigidbody>().angularDrag = GetComponent<Rigidbody>().angularDrag * 1.14f;
		}
		else
		{
		GetComponent<Rigidbody>().angularDrag = initialdrag;

		}
		
		
		
		// ballnumber indexes the shared ballsmoving array, so it must be within that array's
		// length.
		if(ballspeed < 0.001f && ballangspeed < 0.002f)
		{
		maincam.GetComponent<maincameracontrol>().ballsmoving[ballnumber] = 0;
		}
		else
		{
		maincam.GetComponent<maincameracontrol>().ballsmoving[ballnumber] = 1;
		}
		
		}
		
		lastballspeed = ballspeed;
		lastballangspeed = ballangspeed;
	}

	
	void Dropball (float delay) {
		GetComponent<Rigidbody>().freezeRotation = false;
		GetComponent<Rigidbody>().detectCollisions = true;
		GetComponent<Rigidbody>().useGravity = true;
		GetComponent<Rigidbody>().isKinematic = false;
	}
	
	/// <summary>
	/// The float argument is not read. Puts the ball back at its spot from changemat with fresh
	/// jitter, with collisions off while it moves, and clears its ballspotted flag.
	/// </summary>
	void Resetball (float delay) {
		
		// On a break shot the slate sound stays muted for 50 frames while the ball settles.
		if(maincam.GetComponent<maincameracontrol>().shotisbreak == 1)
		sounddelay = 50;
		
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().freezeRotation = true;
		GetComponent<Rigidbody>().detectCollisions = false;
		GetComponent<Rigidbody>().transform.position = new Vector3 ((originalpos.x + Random.Range(-maxrand,maxrand)),originalpos.y,(originalpos.z + Random.Range(-maxrand,maxrand)));
		
		if(ballnumber > 0)	
		GetComponent<Rigidbody>().isKinematic = false;
		GetComponent<Rigidbody>().freezeRotation = false;
		GetComponent<Rigidbody>().detectCollisions = true;
		isinplay = 1;
		
		maincam.GetComponent<maincameracontrol>().ballspotted[ballnumber] = 0;
	}
	
	/// <summary>
	/// Keeps the current x and z and restores only the stored height, so the ball drops back into
	/// place where it lay.
	/// </summary>
	void Resetballinplace (float delay) {
		
		GetComponent<Rigidbody>().isKinematic = true;
		GetComponent<Rigidbody>().freezeRotation = true;
		GetComponent<Rigidbody>().detectCollisions = false;
		GetComponent<Rigidbody>().useGravity = false;
		GetComponent<Rigidbody>().transform.position = new Vector3 (GetComponent<Rigidbody>().transform.position.x,originalpos.y,GetComponent<Rigidbody>().transform.position.z);
		if(ballnumber > 0)
		GetComponent<Rigidbody>().isKinematic = false;
		isinplay = 1;
		maincam.GetComponent<maincameracontrol>().ballspotted[ballnumber] = 0;
	}
	
	/// <summary>
	/// Zeroing the countdown makes the next Update wrap it to 439. The drag reset undoes any growth
	/// from Update.
	/// </summary>
	void Readyforshot (float needless) {
		
		ballcountdown = 0;
		GetComponent<Rigidbody>().angularDrag = initialdrag;
	}
	
	void OnCollisionEnter(Collision col){
	
	if(col.gameObject.layer == 13)
	{
	
		// isinplay makes the pocketing flag and sound happen once until a reset sets it back to 1.
		// The focus message is still sent on every contact.
		if(isinplay == 1)
		{
		isinplay = 0;
		maincam.GetComponent<maincameracontrol>().ballspotted[ballnumber] = 1;
		pocketedsound.volume = 0.25f;
		pocketedsound.Play();
		}
		
		maincam.SendMessage("checkballfocus", ballnumber);
	}
	
	if(col.gameObject.layer == 11)
	{
	framessincehit = 0;
	float colforce = col.relativeVelocity.magnitude;
	// Volume grows with impact speed. A 30 unit/s hit gives 0.2, and particles appear above 20.
	cushionhitsound.volume = colforce/150;
	cushionhitsound.Play();
	
	if(colforce > 20)
	impactpart = Instantiate(impactpartprefab,col.contacts[0].point,Quaternion.Euler(Vector3.forward));
	
	// Cushion hits count only after a first ball contact has been recorded.
	if(maincam.GetComponent<maincameracontrol>().firstballhit != 0)
	maincam.GetComponent<maincameracontrol>().cushionshit++;
	}
	

	
	if(col.gameObject.layer == 12)
	{
	// Only the vertical closing speed matters here. It is capped at 10, so the slate volume tops
	// out at 0.5.
	float colforce = col.relativeVelocity.y;
	if(colforce > 2.6f)
	{
	if(colforce > 10f)
	colforce = 10f;


	slatehitsound.volume = colforce/20;
	if(sounddelay == 100)
	slatehitsound.Play();

	if(colforce > 15)
	impactpart = Instantiate(impactpartprefab,col.contacts[0].point,Quaternion.Euler(Vector3.forward));


	}
	}
	
	if(col.gameObject.layer == 9 || col.gameObject.layer == 10)
	{
	framessincehit = 0;
		
		if(isinplay == 1)
		{
		int thisballnumber = int.Parse(transform.tag);
		int otherballnumber = int.Parse(col.gameObject.tag);
		
		float colforce = col.relativeVelocity.magnitude;
		
		// Takes on the lower angular drag of the other ball, so a moving ball hitting a slowed one
		// does not inherit the grown drag.
		if(colforce > 0.000001f && GetComponent<Rigidbody>().angularDrag > col.gameObject.GetComponent<Rigidbody>().angularDrag)
		GetComponent<Rigidbody>().angularDrag = col.gameObject.GetComponent<Rigidbody>().angularDrag;
		
		// Both balls in a contact get this event when both carry this script. The number test lets
		// only the higher-numbered one play the click. A hit at speed 4 gives volume 0.4 and pitch
		// 1 + 6/300 = 1.02.
		if(thisballnumber > otherballnumber)
		{
		ballhitsound.volume = colforce/10;
		ballhitsound.pitch = 1 + (10 - colforce)/300;
		ballhitsound.Play();
		
		// The first ball the cue ball touches is recorded once, and the cushion count restarts
		// from that contact.
		if(otherballnumber == 0 && maincam.GetComponent<maincameracontrol>().firstballhit == 0)
		{
		impactpart = Instantiate(impactpartprefab,col.contacts[0].point,Quaternion.Euler(Vector3.forward));
		maincam.GetComponent<maincameracontrol>().firstballhit = thisballnumber;
		maincam.GetComponent<maincameracontrol>().cushionshit = 0;
		maincam.SendMessage("checkballfocusinplay", ballnumber);
		
		}

		}
		}
		}
	
	}
}
