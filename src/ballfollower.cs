using UnityEngine;

/// <summary>
/// Moves toward the target on x and z only, keeping its own height.
/// </summary>
public class ballfollower : MonoBehaviour {
	
	public Transform targetf;	
	public float movepercent;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    float xdif;
		float zdif;
		
		xdif = transform.position.x - targetf.transform.position.x;
		
		zdif =  transform.position.z - targetf.transform.position.z;
		
		// movepercent 0.1 closes 10% of the gap per frame; 1 snaps onto the target, 0 never moves.
		transform.position = new Vector3(transform.position.x - xdif*movepercent , transform.position.y, transform.position.z - zdif*movepercent);
	}
}
