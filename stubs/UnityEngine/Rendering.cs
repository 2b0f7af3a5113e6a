// Stand-in for the Unity 4 engine (UnityEngine): rendering, camera, animation and audio. Nothing is drawn or
// heard; each keeps the state the scripts set and read. Animation clips play for their length (1 s unless an
// asset supplied one) and then stop; a camera projects points with its field of view and the screen's aspect.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TransparencySortMode { Default = 0, Perspective = 1, Orthographic = 2 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Mesh : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material(string name) { this.name = name; }
        /// <summary>
        /// Only the float and color properties are copied. mainTexture stays unset on the copy,
        /// whereas a copied Unity material keeps its textures.
        /// </summary>
        public Material(Material source) { name = source.name; foreach (var p in source.floats) floats[p.Key] = p.Value; foreach (var p in source.colors) colors[p.Key] = p.Value; }

        public Texture mainTexture { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0f; }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public bool HasProperty(string propertyName) { return floats.ContainsKey(propertyName) || colors.ContainsKey(propertyName); }
    }

    public class Renderer : Component
    {
        Material current;

        public bool enabled { get; set; }
        public Renderer() { enabled = true; }

        public Material material
        {
            get { return current ?? (current = new Material("Default-Material")); }
            set { current = value; }
        }

        /// <summary>
        /// material and sharedMaterial return the same object here. In Unity, reading material
        /// makes a private copy for this renderer, so changing it leaves other renderers untouched.
        /// </summary>
        public Material sharedMaterial { get { return material; } set { material = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class Projector : Behaviour
    {
        public Material material { get; set; }
    }

    public sealed class LightmapData
    {
        public LightmapData() { }
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; }
        static LightmapSettings() { lightmaps = new LightmapData[0]; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        public float nearClipPlane { get; set; }
        public float farClipPlane { get; set; }
        public float depth { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }

        public Camera()
        {
            fieldOfView = 60;
            orthographicSize = 5;
            nearClipPlane = 0.3f;
            farClipPlane = 1000;
        }

        /// <summary>The enabled camera on "Main Camera" (the MainCamera-tagged one in the game's scenes), else the first one.</summary>
        public static Camera main
        {
            // Unity matches the MainCamera tag, not the object's name, and returns null when no
            // camera has that tag. This stub falls back to the first enabled camera instead.
            get
            {
                Camera first = null;
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (!go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c == null || !c.enabled) continue;
                    if (go.name == "Main Camera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        /// <summary>
        /// The ratio comes from the screen alone and cannot be set, unlike Unity's aspect, which
        /// can be assigned.
        /// </summary>
        public float aspect { get { return Screen.height == 0 ? 1 : (float)Screen.width / Screen.height; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // Half the height of the view at distance z.
        float HalfHeight(float z) { return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z; }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            if (h == 0) return new Vector3(0.5f, 0.5f, p.z);
            return new Vector3(0.5f + p.x / (2 * h * aspect), 0.5f + p.y / (2 * h), p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            Vector3 p = new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
            return transform.position + transform.rotation * p;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
    }

    public sealed class AnimationState
    {
        public string name { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; set; }
        public float time { get; set; }
        public bool enabled { get; set; }
        public float weight { get; set; }
        public WrapMode wrapMode { get; set; }
        public float normalizedTime { get { return length == 0 ? 1 : time / length; } set { time = value * length; } }

        internal AnimationState(string name) { this.name = name; length = 1; speed = 1; weight = 1; }
    }

    public sealed class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        readonly Queue<AnimationState> queued = new Queue<AnimationState>();
        AnimationState playing;

        public WrapMode wrapMode { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // Any name gets a state with a length of one second. Unity returns null for a clip
                // the component does not have.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState(name);
                return s;
            }
        }

        public bool isPlaying { get { return playing != null; } }
        public bool IsPlaying(string name) { return playing != null && playing.name == name; }

        /// <summary>The clip playing now, if any.</summary>
        public string currentClip { get { return playing == null ? null : playing.name; } }

        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

        public bool Play(string animation, PlayMode mode)
        {
            queued.Clear();
            Start(this[animation]);
            // The mode is ignored, and true comes back even for a name with no clip. Unity returns
            // false when the clip is missing.
            return true;
        }

        /// <summary>
        /// Both overloads switch to the clip at once with no blend, and fadeLength is ignored.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }

        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
        {
            AnimationState s = this[animation];
            if (queue == QueueMode.PlayNow || playing == null) { queued.Clear(); Start(s); }
            else queued.Enqueue(s);
            return s;
        }

        public AnimationState PlayQueued(string animation, QueueMode queue) { return CrossFadeQueued(animation, 0, queue); }

        public void Stop() { playing = null; queued.Clear(); }
        public void Stop(string name) { if (IsPlaying(name)) Stop(); }

        void Start(AnimationState s)
        {
            s.time = 0;
            s.enabled = true;
            playing = s;
        }

        internal void Advance(float dt)
        {
            if (playing == null) return;
            playing.time += dt * playing.speed;
            WrapMode mode = playing.wrapMode != WrapMode.Default ? playing.wrapMode : wrapMode;
            if (playing.time < playing.length || mode == WrapMode.ClampForever) return;
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong) { playing.time %= playing.length; return; }
            playing.enabled = false;
            playing = null;
            if (queued.Count > 0) Start(queued.Dequeue());
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;

        public AudioClip clip { get; set; }
        public float volume { get; set; }
        public float pitch { get; set; }
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; }
        /// <summary>How many times Play was called while the source was enabled.</summary>
        public int timesPlayed { get; private set; }

        public AudioSource() { volume = 1; pitch = 1; playOnAwake = true; }

        /// <summary>
        /// Playback here never ends when the clip runs out. A non-looping Unity source stops by
        /// itself at the end of its clip.
        /// </summary>
        public bool isPlaying { get { return playing && enabled && gameObject.activeInHierarchy; } }

        public void Play()
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            playing = true;
            timesPlayed++;
        }

        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
        /// <summary>
        /// The clip and volumeScale are ignored. The call only counts a play, and only while the
        /// source is enabled, even on an inactive object.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (enabled) timesPlayed++; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; }
        static AudioListener() { volume = 1; }
    }

    public static class GUI
    {
        public static string TextArea(Rect position, string text) { return text; }
        public static void Label(Rect position, string text) { }
    }
}
