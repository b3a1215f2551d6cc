/*
 * Starts the logo 200 units back on local z. It then eases forward to its placed spot, or slowly
 * back out when direction is 1 or more, while spinning about y at 60° per second.
 */
using UnityEngine;

public class cueistlogoscript : MonoBehaviour {
	
	public Vector3 startpos;
	public Vector3 startpos2;
	public int direction = 0;
	
	// Use this for initialization
	void Start () {
	
		startpos = transform.localPosition;
		transform.localPosition = new Vector3(transform.localPosition.x,transform.localPosition.y, transform.localPosition.z - 200);
		startpos2 = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame covers 10% of the remaining distance inward, or 0.4% outward.
		if(direction < 1)
		transform.localPosition = Vector3.Lerp(transform.localPosition,startpos,0.1f);
		else
	    transform.localPosition = Vector3.Lerp(transform.localPosition,startpos2,0.004f);
		
		transform.Rotate(Vector3.up * Time.deltaTime*60) ;
	}
}
