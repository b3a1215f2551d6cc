using UnityEngine;

public class balltimedmove : MonoBehaviour {
	
	public int ballcountdown;
	
	// Use this for initialization
	void Start () {
	ballcountdown = 300;
	}
	
	// Update is called once per frame
	void Update () {
	
		
	}	
}
