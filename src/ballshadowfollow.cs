using UnityEngine;

/// <summary>
/// Runs in LateUpdate so the shadow uses the ball position after this frame's movement.
/// </summary>
public class ballshadowfollow : MonoBehaviour {
	
	public Transform balltofollow;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// While the ball is above 0.1 the shadow sits flat at 0.1195; once it drops below, the
		// shadow trails 0.2 under it.
		if(balltofollow.position.y - 0.2f > -0.1f)
		transform.position = new Vector3(balltofollow.position.x,.1195f,balltofollow.position.z);
		else
		transform.position = new Vector3(balltofollow.position.x,balltofollow.position.y - 0.2f,balltofollow.position.z);
	}
}
