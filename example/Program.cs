// The start: runs the game's scenes on the engine stand-in and reads typed commands, one a line,
// from standard input or from the file named as the argument (see README.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // With an argument the commands come from that file; otherwise they come from standard
        // input.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // The builders must be registered before Engine.Start loads scene 0, the splash scene.
        Scenes.Register();
        Engine.Start(0);
        for (string line; (line = input.ReadLine()) != null;)
        {
            List<string> words = Words(line);
            // Blank lines, and lines holding only a # comment, give no words and are skipped.
            if (words.Count == 0) continue;
            // A failing command prints "? " and its message, and reading goes on; a
            // TargetInvocationException is not caught here and leaves Main.
            try { Console.Write(Run(words)); }
            catch (Exception e) when (!(e is TargetInvocationException)) { Console.WriteLine("? " + e.Message); }
        }
    }

    // Splits a line into words; double quotes hold spaces and # starts a comment.
    public static List<string> Words(string line)
    {
        // Example: send "P1 Name" go # test gives send, P1 Name and go; a # inside quotes is kept,
        // and "" gives an empty word because a quote sets any.
        var words = new List<string>();
        var word = new StringBuilder();
        bool quoted = false, any = false;
        foreach (char ch in line)
        {
            if (ch == '"') { quoted = !quoted; any = true; }
            else if (!quoted && ch == '#') break;
            else if (!quoted && char.IsWhiteSpace(ch)) { if (any) words.Add(word.ToString()); word.Clear(); any = false; }
            else { word.Append(ch); any = true; }
        }
        if (any) words.Add(word.ToString());
        return words;
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    public static string Run(List<string> w)
    {
        // An event, like a button's, reaches a scene whose scripts have started.
        if (w[0] == "send" || w[0] == "set" || w[0] == "get") Engine.StartNew();
        switch (w[0])
        {
            case "frames": Engine.Run(int.Parse(w[1])); return "";
            // The optional fourth word is converted by Value and passed as the message argument.
            case "send": Object(w[1]).SendMessage(w[2], w.Count > 3 ? Value(w[3]) : null); return "";
            case "set":
            case "get":
                // The first component whose type, or any of its base types, has the given name
                // matches, so a base class name such as Behaviour picks the first behaviour in the
                // order the object returns its components.
                Component c = Object(w[1]).GetComponents(typeof(Component)).FirstOrDefault(x => Is(x.GetType(), w[2]))
                    ?? throw new Exception($"{w[1]} has no {w[2]}");
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                // A field is looked up before a property, public or not, among instance members
                // only.
                FieldInfo f = c.GetType().GetField(w[3], all);
                PropertyInfo p = f == null ? c.GetType().GetProperty(w[3], all) : null;
                if (f == null && p == null) throw new Exception($"{w[2]} has no {w[3]}");
                Type type = f?.FieldType ?? p.PropertyType;
                if (w[0] == "get")
                {
                    object v = f != null ? f.GetValue(c) : p.GetValue(c);
                    // An array is written as its items joined by spaces.
                    return $"{w[1]} {w[2]}.{w[3]} = {(v is Array a ? string.Join(" ", a.Cast<object>()) : v)}\n";
                }
                // An enum is parsed from its member name; any other type is converted from the
                // fifth word with the invariant culture.
                object value = type.IsEnum ? Enum.Parse(type, w[4]) : Convert.ChangeType(w[4], type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, value); else p.SetValue(c, value);
                return "";
            case "press": UnityEngine.Input.Press(w[1]); return "";
            case "hold": UnityEngine.Input.Hold(w[1]); return "";
            case "release": UnityEngine.Input.Release(w[1]); return "";
            case "axis": UnityEngine.Input.SetAxis(w[1], F(w[2])); return "";
            case "tilt": UnityEngine.Input.acceleration = new Vector3(F(w[1]), F(w[2]), 0); return "";
            case "touch":
                // The phase name is matched ignoring case; the delta is read only when both of its
                // words are given and is zero otherwise.
                UnityEngine.Input.AddTouch(new Touch
                {
                    position = new Vector2(F(w[1]), F(w[2])),
                    phase = Enum.Parse<TouchPhase>(w[3], true),
                    deltaPosition = w.Count > 5 ? new Vector2(F(w[4]), F(w[5])) : Vector2.zero
                });
                return "";
            case "show": return Show();
            default: throw new Exception("unknown command " + w[0]);
        }
    }

    /// <summary>
    /// Walks up the base types until none is left, so Is(typeof(Button), "Selectable") is true.
    /// </summary>
    static bool Is(Type t, string name) => t != null && (t.Name == name || Is(t.BaseType, name));

    /// <summary>
    /// GameObject.Find returns only active objects, so an inactive one is reported as missing.
    /// </summary>
    static GameObject Object(string name) => GameObject.Find(name) ?? throw new Exception("no active object " + name);

    /// <summary>
    /// Integers are tried before floats, so "3" becomes an int, "0.5" a float, and anything else
    /// stays a string.
    /// </summary>
    static object Value(string s) =>
        int.TryParse(s, out int i) ? i : float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : (object)s;

    // What the screen shows: the scene, every visible text, and each ball with its position.
    public static string Show()
    {
        var o = new StringBuilder($"scene {Engine.sceneIndex} (frame {Engine.frameCount})\n");
        // A text is listed only when it is enabled, active, not blank and not under a disabled
        // canvas; newlines become " / " so that each text takes one line.
        foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
            if (t.enabled && t.gameObject.activeInHierarchy && !string.IsNullOrWhiteSpace(t.text) && Shown(t.transform))
                o.Append($"  {t.gameObject.name}: {t.text.Replace("\n", " / ")}\n");
        // Balls are listed in ballnumber order, whatever order FindObjectsOfType returns them in.
        foreach (ballslowdown b in UnityEngine.Object.FindObjectsOfType<ballslowdown>().OrderBy(b => b.ballnumber))
            o.Append($"  ball {b.ballnumber} {b.transform.position}\n");
        return o.ToString();
    }

    /// <summary>
    /// Walks from the transform up through its parents; a disabled canvas on any of them hides the
    /// text.
    /// </summary>
    static bool Shown(Transform t)
    {
        for (; t != null; t = t.parent)
            if (t.GetComponent<Canvas>() is Canvas c && !c.enabled) return false;
        return true;
    }
}
