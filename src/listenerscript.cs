using UnityEngine;

public class listenerscript : MonoBehaviour {
	

	public Transform camtofollow;
	
	// Use this for initialization
	void Start () {
		// Copies only the camera's rotation, so sound direction matches the view.
		transform.rotation = camtofollow.transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		transform.rotation = camtofollow.transform.rotation;
}
	
}
