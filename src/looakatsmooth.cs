using UnityEngine;

public class looakatsmooth : MonoBehaviour {
	
	public Transform targetsw;
	public float damping = 6;
	public bool smooth = true;
	public Vector2 m_RotationRange; 
	public float m_FollowSpeed;
	public Vector3 m_FollowAngles;
	public Quaternion m_OriginalRotation;
	public Vector3 m_FollowVelocity;
	
	// Use this for initialization
	void Start () {
		m_OriginalRotation = transform.localRotation;
	}
	
	/// <summary>
	/// The parameter is unused; it allows a one-argument SendMessage to snap straight to the
	/// target.
	/// </summary>
	void Instantmove (float needless) {
		transform.LookAt(targetsw);
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if (targetsw)
		 { 
		 if (smooth) { 
	    // Resets to the original rotation first so both angles are measured from the same base
	    // each frame.
	    transform.localRotation = m_OriginalRotation; 
	    // Get the point to look at in this object's space - 
	    Vector3 pos;
	    pos = transform.InverseTransformPoint(targetsw.position); 
	    // Figure out the rotation needed to look at the target object (y axis) 
	    float y = Mathf.Atan2 (pos.x, pos.z) * Mathf.Rad2Deg; 
	    // Limits - 
	    y = Mathf.Clamp(y, -m_RotationRange.y * 0.5f, m_RotationRange.y * 0.5f); 
	    // Apply y-axis rotation - 
	    transform.localRotation = m_OriginalRotation * Quaternion.Euler(0, y, 0); 
	    // Update target pos as the object has been rotated - 
	    pos = transform.InverseTransformPoint(targetsw.position); 
	    // Figure out the rotation needed to look at the target object (x axis) 
	    float x = Mathf.Atan2 (pos.y, pos.z) * Mathf.Rad2Deg;
	      // Limit - 
	      x = Mathf.Clamp(x, -m_RotationRange.x*0.5f, m_RotationRange.x*0.5f); 
	      
	      // Determine what the follow angles would be if there was no smoothing - 
	      Vector3 followAnglesNoSmoothing; 
	      // DeltaAngle takes the shortest way round, so crossing 180 does not swing the long way.
	      followAnglesNoSmoothing = new Vector3(m_FollowAngles.x + Mathf.DeltaAngle(m_FollowAngles.x, x), m_FollowAngles.y + Mathf.DeltaAngle(m_FollowAngles.y, y)); 
	      
	      // Smooth the follow angles - 
	       m_FollowAngles = Vector3.SmoothDamp(m_FollowAngles, followAnglesNoSmoothing, ref m_FollowVelocity, m_FollowSpeed); 
	     // Finally apply rotation - 
	     transform.localRotation = m_OriginalRotation * Quaternion.Euler(-m_FollowAngles.x, m_FollowAngles.y, 0); 
	     }
		else{
		transform.LookAt(targetsw);
		}
		}
	
	}
}
