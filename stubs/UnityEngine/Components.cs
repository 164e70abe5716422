// Engine stand-in: Unity's built-in components and assets. Renderers, particles, lights, meshes and
// materials hold their values and draw nothing; Animation and AudioSource keep time; the camera
// projects; colliders and rigidbodies are moved by Physics.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal interface ITicking { void Tick(float dt); }

    public class Texture : Object
    {
        public TextureWrapMode wrapMode;
        public int width = 1, height = 1;
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class MovieTexture : Texture { }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        /// <summary>
        /// Empty in this stub; Unity's Mesh.RecalculateBounds computes the mesh's bounding volume
        /// from its vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public bool castShadows, receiveShadows;
        public Material sharedMaterial;
        public Material[] sharedMaterials;
        /// <summary>
        /// Returns the shared material itself, whereas Unity's Renderer.material gives the renderer
        /// its own copy on first access. Changes made through it here therefore reach every
        /// renderer that shares the material.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
        /// <summary>
        /// Unity copies these per renderer too; this stub returns the shared array, or a new
        /// one-element array wrapping sharedMaterial when no array is set.
        /// </summary>
        public Material[] materials
        {
            get { return sharedMaterials ?? new Material[] { sharedMaterial }; }
            set { sharedMaterials = value; }
        }
    }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }
    public class TrailRenderer : Renderer { public float time; }
    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public float startWidth, endWidth;
        public Color startColor, endColor;
        public void SetPosition(int index, Vector3 position)
        {
            // Grows the position array to fit any index, whereas Unity expects the index to be
            // below the line's vertex count and reports an out-of-bounds error otherwise.
            if (index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
    }

    public class TextMesh : Component { public string text = ""; }
    public class GUIText : Behaviour
    {
        public string text = "";
        public Material material = new Material();
    }

    public class ParticleEmitter : Component
    {
        public bool enabled = true;
        public bool emit = true;
        public float minEmission, maxEmission, maxEnergy = 1;
        /// <summary>
        /// Emits nothing in this stub; Unity's legacy ParticleEmitter.Emit spawns particles
        /// according to the emitter's emission settings.
        /// </summary>
        public void Emit() { }
    }
    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Light : Behaviour { public float range = 10, intensity = 1; }

    public class AnimationClip : Object
    {
        public float length;
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    public class AnimationState
    {
        public string name;
        public float length, speed = 1, time;
        public WrapMode wrapMode;
        public bool enabled;
    }

    public class Animation : Behaviour, IEnumerable, ITicking
    {
        public WrapMode wrapMode;
        List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = new AnimationState();
            s.name = newName; s.length = clip.length; s.wrapMode = wrapMode;
            states.Add(s);
        }

        public AnimationState this[string name]
        {
            get { foreach (AnimationState s in states) if (s.name == name) return s; return null; }
        }
        public IEnumerator GetEnumerator() { return states.GetEnumerator(); }

        public bool isPlaying { get { foreach (AnimationState s in states) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        public bool Play()
        {
            if (states.Count == 0) return false;
            return Play(states[0].name);
        }
        public bool Play(string name)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.time = 0; }
            s.enabled = true;
            return true;
        }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0; }

        void ITicking.Tick(float dt)
        {
            if (!enabled) return;
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.length <= 0 || s.time < s.length) continue;
                WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if (mode == WrapMode.Loop) s.time %= s.length;
                else { s.enabled = false; s.time = 0; }
            }
        }
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour, ITicking
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop, mute;
        bool playing;
        float position;

        public bool isPlaying { get { return playing; } }
        public float time { get { return position; } set { position = value; } }
        public void Play()
        {
            if (clip == null) return;
            playing = true;
        }
        public void Stop() { playing = false; position = 0; }

        void ITicking.Tick(float dt)
        {
            if (!playing || clip == null) return;
            position += dt * Math.Abs(pitch);
            if (position < clip.length) return;
            if (loop && clip.length > 0) position %= clip.length;
            else { playing = false; position = 0; }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 100, fieldOfView = 60;
        public bool orthographic;
        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

        public static Camera main
        {
            get
            {
                foreach (GameObject go in World.Objects())
                    if (go.activeSelf && go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null) return c;
                    }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        float Aspect { get { return Screen.height == 0 ? 1 : (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = position.x / Screen.width * 2 - 1, vy = position.y / Screen.height * 2 - 1;
            Transform t = transform;
            if (orthographic)
            {
                Vector3 origin = t.position + t.right * (vx * orthographicSize * Aspect) + t.up * (vy * orthographicSize);
                return new Ray(origin, t.forward);
            }
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 dir = t.forward + t.right * (vx * h * Aspect) + t.up * (vy * h);
            return new Ray(t.position, dir);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float x = Vector3.Dot(d, t.right), y = Vector3.Dot(d, t.up), z = Vector3.Dot(d, t.forward);
            if (orthographic)
                return new Vector3(x / (orthographicSize * Aspect) * 0.5f + 0.5f, y / orthographicSize * 0.5f + 0.5f, z);
            float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            if (Math.Abs(z) < 1e-5f) z = 1e-5f;
            return new Vector3(x / (z * h * Aspect) * 0.5f + 0.5f, y / (z * h) * 0.5f + 0.5f, z);
        }
    }
}
