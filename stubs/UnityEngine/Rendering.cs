// Stand-in for the Unity engine (UnityEngine): the rendering and sound side. Nothing is drawn or
// heard; renderers only have bounds for the camera's visibility test, animators only keep their
// parameters, and sources only know whether they play.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>
        /// A 1 by 1 box on the object.
        /// </summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.position, new Vector3(1f, 1f, 0f)); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>
    /// A blank sprite: missing art.
    /// </summary>
    public class Sprite : Object
    {
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> m_parameters = new Dictionary<int, object>();

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name)
                hash = hash * 31 + c;
            return hash;
        }

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { m_parameters[id] = value; }
        public bool GetBool(string name) { return GetBool(StringToHash(name)); }
        public bool GetBool(int id) { return m_parameters.TryGetValue(id, out object v) && v is bool b && b; }
        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { m_parameters[id] = value; }

        /// <summary>
        /// A trigger stays set until an animation would use it; none plays here.
        /// </summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { m_parameters[id] = true; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool isPlaying;

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    /// <summary>
    /// Editor drawing: nothing is drawn.
    /// </summary>
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
