// Stand-in for the Unity engine (not the engine itself): plain records where there is no engine
// here. Nothing is drawn or heard, and animation is only placeholder clips that switch objects on;
// each keeps what the scripts asked of it.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public string playing;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // Placeholder clips by state name: playing one switches its objects on until its length
        // has passed since it was last played, or another state plays. No curves, no blending.
        private Dictionary<string, float> m_ClipLengths = new Dictionary<string, float>();
        private Dictionary<string, GameObject[]> m_ClipObjects = new Dictionary<string, GameObject[]>();
        private float m_PlayedAt;
        private bool m_ClipOn;

        public void AddClip(string stateName, float length, params GameObject[] switchOn)
        {
            m_ClipLengths[stateName] = length;
            m_ClipObjects[stateName] = switchOn;
        }

        public void Play(string stateName)
        {
            if (stateName != playing) SwitchClip(false);
            playing = stateName;
            m_PlayedAt = Time.time;
            SwitchClip(true);
        }

        private void Update()
        {
            if (m_ClipOn && Time.time - m_PlayedAt >= m_ClipLengths[playing] - 1e-4f) SwitchClip(false);
        }

        private void SwitchClip(bool on)
        {
            if (playing == null || !m_ClipObjects.TryGetValue(playing, out var objects)) return;
            foreach (var g in objects) g.SetActive(on);
            m_ClipOn = on;
        }

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public class ParticleSystem : Component
    {
        public int plays;
        public void Play() => plays++;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect = 16f / 9f;

        public static Camera main =>
            EngineLoop.SceneObjects().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c);

        // x and y across the view (0 to 1), z the distance in front of the camera.
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float height = 2 * position.z * MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            var local = new Vector3((position.x - 0.5f) * height * aspect, (position.y - 0.5f) * height, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta;
    }

    public class Sprite : Object { }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
        public bool isSupported => true;
    }

    public class Material : Object
    {
        public Shader shader;
        public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        public Material(Shader shader) { this.shader = shader; }
        public void SetVector(string name, Vector4 value) => vectors[name] = value;
    }

    public class RenderTexture : Object { }

    public static class Graphics
    {
        public static Material lastBlitMaterial;
        public static int blits;
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { lastBlitMaterial = mat; blits++; }
    }

    public static class SystemInfo
    {
        public static bool supportsImageEffects => true;
    }

    // Keeps what was drawn in the last frame.
    public static class Gizmos
    {
        public static readonly List<(Vector3 center, float radius)> spheres = new List<(Vector3, float)>();
        public static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
        public static void DrawSphere(Vector3 center, float radius) => spheres.Add((center, radius));
        public static void DrawLine(Vector3 from, Vector3 to) => lines.Add((from, to));
        internal static void Clear() { spheres.Clear(); lines.Clear(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
