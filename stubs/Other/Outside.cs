// Stand-ins for the outside code the scripts use besides the engine: the standard assets' two
// image effects, the VR viewer, Boo's runtime conversion and the UnityScript.Lang namespace.
// Nothing is drawn; each keeps what is set on it. Written from the scripts' calls.
using System;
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

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Converts a value to the asked type, as Boo's runtime does for its dynamic code.
        public static object Coerce(object value, Type toType) =>
            toType == typeof(string) ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture) : Convert.ChangeType(value, toType);
    }
}

namespace UnityScript.Lang
{
    // UnityScript's helpers; the scripts only import the namespace.
    public static class Extensions { }
}
