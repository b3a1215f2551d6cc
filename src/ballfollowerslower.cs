using UnityEngine;

/// <summary>
/// Same x/z chase as ballfollower, set up with its own movepercent.
/// </summary>
public class ballfollowerslower : MonoBehaviour {
	
	public Transform targetfs;	
	public float movepercent;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    float xdif;
		float zdif;
		
		xdif = transform.position.x - targetfs.transform.position.x;
		
		zdif =  transform.position.z - targetfs.transform.position.z;
		
		transform.position = new Vector3(transform.position.x - xdif*movepercent , transform.position.y, transform.position.z - zdif*movepercent);
	}
}
