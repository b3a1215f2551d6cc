// Small helpers the scene builders use to make objects as the editor would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Build
{
    /// <summary>
    /// The parent is set before the local position, so x, y and z are read in the parent's space;
    /// with no parent they are world coordinates.
    /// </summary>
    public static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    public static T Add<T>(GameObject g) where T : Component => g.AddComponent<T>();

    // A UI element on a RectTransform, placed in canvas pixels.
    public static T Ui<T>(string name, Transform parent, float x, float y, float w = 160, float h = 40) where T : Behaviour
    {
        // The object is created with a RectTransform already on it, which the cast below relies
        // on; without w and h the element is 160 by 40.
        var g = new GameObject(name, typeof(RectTransform));
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        ((RectTransform)g.transform).sizeDelta = new Vector2(w, h);
        // A Selectable type, such as Button, Slider, Toggle or InputField, gets an Image added
        // first so that it has a graphic; Text and Image themselves do not.
        if (typeof(Selectable).IsAssignableFrom(typeof(T))) g.AddComponent<Image>();
        return g.AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, float x, float y, string text = "")
    {
        Text t = Ui<Text>(name, parent, x, y);
        t.text = text;
        return t;
    }

    public static Canvas MakeCanvas(string name, RenderMode mode = RenderMode.ScreenSpaceOverlay)
    {
        var c = Make(name).AddComponent<Canvas>();
        c.renderMode = mode;
        return c;
    }

    /// <summary>
    /// Each call gives the renderer one new material named by the string, so no two renderers made
    /// here share a material object.
    /// </summary>
    public static Renderer Rend(GameObject g, string material)
    {
        var r = g.AddComponent<Renderer>();
        r.materials = new[] { new Material(material) };
        return r;
    }

    /// <summary>
    /// Names run from "prefix 0" to "prefix n-1": Mats("Slate", 10) gives "Slate 0" to "Slate 9".
    /// </summary>
    public static Material[] Mats(string prefix, int n) => Enumerable.Range(0, n).Select(i => new Material(prefix + " " + i)).ToArray();
    public static Sprite[] Sprites(string prefix, int n) => Enumerable.Range(0, n).Select(i => new Sprite(prefix + " " + i)).ToArray();
    /// <summary>
    /// The channels cycle with periods 3, 5 and 7; for i = 4 the colour is (0.5, 1, 0.667, 1).
    /// </summary>
    public static Color[] Colours(int n) => Enumerable.Range(0, n).Select(i => new Color(i % 3 / 2f, i % 5 / 4f, i % 7 / 6f, 1)).ToArray();

    // An axis-aligned solid block between two corners.
    public static BoxCollider Block(string name, int layer, Vector3 min, Vector3 max, float bounce, float friction, Transform parent = null)
    {
        // The object sits at the centre of the two corners and the box size is their difference,
        // so min (-9.3, 0.3, -4.6) and max (9.3, 0.8, 4.6) give centre (0, 0.55, 0) and size
        // (18.6, 0.5, 9.2).
        GameObject g = Make(name, parent, (min.x + max.x) / 2, (min.y + max.y) / 2, (min.z + max.z) / 2);
        g.layer = layer;
        var box = g.AddComponent<BoxCollider>();
        box.size = max - min;
        box.material = new PhysicMaterial { bounciness = bounce, dynamicFriction = friction };
        return box;
    }

    /// <summary>
    /// make is called with 0 to n-1 in order, and the results keep that order.
    /// </summary>
    public static T[] Many<T>(int n, System.Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();
}
