// Stand-in for the Unity engine's built-in components and assets, kept as plain data: cameras,
// lights, audio, animation, particles, meshes, materials, physics bodies and colliders. There is
// no renderer, mixer or physics simulation behind them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera current { get; internal set; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class Animator : Behaviour
    {
        HashSet<string> triggers = new HashSet<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }

        /// <summary>
        /// A trigger reads true once set; nothing here consumes it.
        /// </summary>
        public bool GetBool(string name)
        {
            return triggers.Contains(name);
        }

        internal override void OnCloned()
        {
            triggers = new HashSet<string>(triggers);
        }
    }

    public class AnimationState
    {
        public float speed = 1f;
        public float time;
        public float length = 1f;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying;

        public AnimationState this[string name]
        {
            get
            {
                if (!states.TryGetValue(name, out AnimationState state)) states[name] = state = new AnimationState();
                return state;
            }
        }

        /// <summary>
        /// Plays the default clip.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Play(string name)
        {
            foreach (AnimationState state in states.Values) state.playing = false;
            this[name].playing = isPlaying = true;
        }

        public bool IsPlaying(string name)
        {
            return states.TryGetValue(name, out AnimationState state) && state.playing;
        }

        internal override void OnCloned()
        {
            states = new Dictionary<string, AnimationState>();
        }
    }

    /// <summary>
    /// Alive from the moment it is enabled until duration seconds of game time have passed.
    /// </summary>
    public class ParticleSystem : Component
    {
        public float duration = 1f;
        float startedAt;

        void OnEnable()
        {
            startedAt = Time.time;
        }

        public bool IsAlive(bool withChildren)
        {
            return Time.time - startedAt < duration;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class ParticleSystemRenderer : Renderer
    {
        public Mesh mesh;
    }

    public class Mesh : Object
    {
        Vector3[] vertexData = new Vector3[0];

        /// <summary>
        /// Reading gives a copy and writing stores a copy, as in Unity.
        /// </summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])vertexData.Clone(); }
            set { vertexData = (Vector3[])value.Clone(); }
        }

        internal override Object CloneAsset()
        {
            var copy = (Mesh)base.CloneAsset();
            copy.vertexData = vertices;
            return copy;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            return floats.TryGetValue(name, out float value) ? value : 0f;
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Color fogColor;
        public static Material skybox;
    }

    /// <summary>
    /// Moved by its velocity on every fixed step; nothing else acts on it.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class NavMeshAgent : Behaviour
    {
    }
}
