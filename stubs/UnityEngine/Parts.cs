// Stand-in for Unity's plain parts: renderers, materials, sprites, cameras, particle systems,
// audio and the render and quality settings. Nothing is drawn or heard; each part keeps what is
// set on it so the host and tests can read it. Written from the scripts' calls; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
    }

    public class Renderer : Component
    {
        Material[] list = new Material[1];
        public bool enabled { get; set; } = true;
        // A copy on get; the renderer keeps what is set.
        public Material[] materials { get => (Material[])list.Clone(); set => list = (Material[])value.Clone(); }
    }

    public class LineRenderer : Renderer
    {
        public readonly Vector3[] positions = new Vector3[2];
        public void SetColors(Color start, Color end) { }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public float pitch { get; set; } = 1;
        public bool isPlaying { get; private set; }
        public int timesPlayed { get; private set; }
        public void Play() { isPlaying = true; timesPlayed++; }
    }

    public enum ParticleSystemEmissionType { Time, Distance }

    public class ParticleSystem : Component
    {
        public bool enableEmission { get; set; } = true;
        internal bool emissionEnabled = true;
        internal ParticleSystemEmissionType emissionType;
        internal MinMaxCurve emissionRate;
        internal Burst[] bursts = new Burst[0];
        public EmissionModule emission => new EmissionModule(this);

        public struct Burst
        {
            public float time;
            public short count;
            public Burst(float time, short count) { this.time = time; this.count = count; }
        }

        public struct MinMaxCurve
        {
            public float constantMin, constantMax;
        }

        // A view onto the system: what is set on it is set on the system.
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem s) { system = s; }
            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public ParticleSystemEmissionType type { get => system.emissionType; set => system.emissionType = value; }
            public MinMaxCurve rate { get => system.emissionRate; set => system.emissionRate = value; }
            public void SetBursts(Burst[] b) => system.bursts = (Burst[])b.Clone();
            public IReadOnlyList<Burst> bursts => system.bursts;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientEquatorColor { get; set; }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
    }
}
