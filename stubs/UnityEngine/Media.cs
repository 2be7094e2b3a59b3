// Stand-in for the game engine's sound, animation, particles, sprites and camera: no device, they keep their state.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public float volume = 1;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        [System.NonSerialized] private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        // The triggers set, in order, for the host to read.
        [System.NonSerialized] public List<string> triggers = new List<string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object { }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        private const float Aspect = 16f / 9f;
        public Color backgroundColor;
        public float orthographicSize = 5;
        public Vector3 velocity;
        private Vector3 last;
        private bool seen;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.scene)
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled && g.tag == "MainCamera" && g.activeInHierarchy) return c;
                }
                return null;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * Aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * Aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }

        // The movement over the last frame.
        internal void Track()
        {
            Vector3 p = transform.position;
            velocity = seen && Time.deltaTime > 0 ? (p - last) / Time.deltaTime : Vector3.zero;
            last = p;
            seen = true;
        }
    }
}
