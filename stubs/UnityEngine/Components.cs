// Stand-in for the Unity engine's components (not Unity itself): renderers, text, audio and
// particles hold their state so it can be read (no picture or sound is made); colliders and the
// orthographic camera do the geometry the game's picking, raycasts and triggers need.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool enabled = true;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioClip : Object
    {
        public float length = 1f;
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Every clip started, in order, as "source: clip" (for a reader of the run).</summary>
        public static readonly List<string> played = new List<string>();

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        bool m_playing;
        float m_startTime;

        public bool isPlaying
        {
            get { return m_playing && clip != null && (loop || Time.time - m_startTime < clip.length); }
        }

        public void Play()
        {
            m_playing = true;
            m_startTime = Time.time;
            Record(clip);
        }

        public void Stop() { m_playing = false; }

        public void PlayOneShot(AudioClip shot) { Record(shot); }
        public void PlayOneShot(AudioClip shot, float volumeScale) { Record(shot); }

        void Record(AudioClip c) { if (c != null) played.Add(name + ": " + c.name); }
    }

    public class ParticleSystem : Component
    {
        /// <summary>Every effect played, in order, by object name.</summary>
        public static readonly List<string> played = new List<string>();
        float m_startTime = -100f;

        public bool isPlaying { get { return Time.time - m_startTime < 1f; } }
        public void Play() { m_startTime = Time.time; played.Add(name); }
        public void Stop() { m_startTime = -100f; }
    }

    public abstract class Collider : Component
    {
        public bool enabled = true;
        internal abstract void Bounds(out Vector3 min, out Vector3 max);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 c = transform.TransformPoint(center), s = Vector3.Scale(size, transform.lossyScale) / 2;
            s = new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            min = c - s;
            max = c + s;
        }
    }

    /// <summary>A flat box in the object's plane; only mouse picking sees it.</summary>
    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    /// <summary>Orthographic, looking along +z.</summary>
    public class Camera : Behaviour
    {
        public static Camera main { get; internal set; }
        public float orthographicSize = 1f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3(((w.x - c.x) / (orthographicSize * aspect) + 1) / 2 * Screen.width,
                ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
    }
}
