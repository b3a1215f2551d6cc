// Stand-ins for the outside code the scripts use besides the engine: the standard assets' two
// image effects and the VR viewer.
// Nothing is drawn; each keeps what is set on it. Written from the scripts' calls.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BloomOptimized : MonoBehaviour { }
    public class VignetteAndChromaticAberration : MonoBehaviour { }
}

// The VR viewer; the host sets BackButtonPressed when the headset's back button is pressed.
public class GvrViewer : MonoBehaviour
{
    public bool BackButtonPressed { get; set; }
}
