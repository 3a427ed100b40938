// Stand-ins for the engine's built-in components and assets: Camera, AudioSource/AudioClip,
// Rigidbody, ParticleSystem, renderers and materials, Sprite.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A perspective projection (vertical fieldOfView) onto a 1920x1080 screen.</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public float depth;
        public const int Width = 1920, Height = 1080;

        public static Camera[] allCameras =>
            Engine.AllObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>())
                .Where(c => c.enabled && c).OrderBy(c => c.depth).ThenBy(c => c.id).ToArray();

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float f = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float aspect = (float)Width / Height;
            float z = v.z == 0 ? 1e-5f : v.z;
            return new Vector3(0.5f + v.x * f / aspect / z / 2, 0.5f + v.y * f / z / 2, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Width, v.y * Height, v.z);
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        /// <summary>The length comes from the WAV header: data chunk size / byte rate.</summary>
        internal static AudioClip FromWav(string name, byte[] b)
        {
            int byteRate = BitConverter.ToInt32(b, 28);
            int size = 0;
            for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
                if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a') { size = BitConverter.ToInt32(b, i + 4); break; }
            return new AudioClip { name = name, length = byteRate > 0 ? (float)size / byteRate : 0 };
        }
    }

    /// <summary>Play/PlayOneShot log the clip's name once; isPlaying stays true for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        float endTime = -1;
        bool looping;

        public bool isPlaying => looping || Time.time < endTime;
        public void Play()
        {
            if (clip == null) return;
            Engine.Log("Sound: " + clip.name);
            looping = loop;
            endTime = Time.time + clip.length;
        }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f)
        {
            if (c == null) return;
            Engine.Log("Sound: " + c.name);
            endTime = Math.Max(endTime, Time.time + c.length);
        }
        public void Stop() { looping = false; endTime = -1; }
    }

    public enum RigidbodyConstraints { None = 0, FreezeRotation = 112 }

    /// <summary>Holds the body's settings; the game moves its objects itself, so nothing is simulated.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;
        public void MovePosition(Vector3 p) => transform.position = p;
        public void MoveRotation(Quaternion r) => transform.rotation = r;
    }

    /// <summary>Nothing is drawn, so playing and stopping change nothing the game reads.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    /// <summary>Shader values are not drawn and nothing reads them back.</summary>
    public class Material : Object
    {
        public void SetFloat(string n, float v) { }
    }

    public class Renderer : Component
    {
        Material[] _materials;
        /// <summary>Per-renderer material instances, made on first read.</summary>
        public Material[] materials
        {
            get => _materials ??= new[] { new Material { name = name } };
            set => _materials = value;
        }
        internal override void OnCloned(Component original) { _materials = null; }
    }
    public class SkinnedMeshRenderer : Renderer { }

    public class Sprite : Object { }
}
