using UnityEngine;

public class destroyprefab : MonoBehaviour {
	
	
	
	
	// Use this for initialization
	void Start () {
	
	// Removes spawned impact effects 5 seconds after they appear.
	Destroy(gameObject, 5);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
