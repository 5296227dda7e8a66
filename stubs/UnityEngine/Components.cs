// Stand-in for the Unity engine, not Unity's code: the engine's components and services, kept as
// plain state. Nothing is rendered or heard; art and prefabs are blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    public enum WrapMode
    {
        Default,
        Once
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float length;
        public WrapMode wrapMode;
        internal float time;
    }

    /// <summary>
    /// Plays one clip at a time; a clip ends after its length, then the next queued clip plays.
    /// Each CrossFadeQueued call queues one more clip; the queue is open to tests.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public readonly List<string> queue = new List<string>();
        private AnimationState playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { name = newName, length = clip.length };
        }

        public bool IsPlaying(string name) => playing?.name == name;

        public bool isPlaying => playing != null;

        /// <summary>
        /// This switches at once with no blend, whereas Unity's CrossFade fades the new clip in
        /// over a time that defaults to 0.3 s.
        /// </summary>
        public void CrossFade(string animation)
        {
            queue.Clear();
            Play(animation);
        }

        public void CrossFadeQueued(string animation)
        {
            if (playing == null)
            {
                Play(animation);
            }
            else
            {
                queue.Add(animation);
            }
        }

        public void Stop()
        {
            playing = null;
            queue.Clear();
        }

        private void Play(string animation)
        {
            if (playing?.name != animation)
            {
                playing = states[animation];
                playing.time = 0f;
            }
        }

        internal override void Tick(float deltaTime)
        {
            // Here a clip stops once its time reaches its length, whatever its wrapMode; in Unity
            // a looping clip keeps playing.
            if (playing == null || (playing.time += deltaTime * playing.speed) < playing.length)
            {
                return;
            }
            playing = null;
            if (queue.Count > 0)
            {
                Play(queue[0]);
                queue.RemoveAt(0);
            }
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => (int)GetFloat(name);
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out float value) ? value : 0f;
    }

    public struct AnimatorStateInfo
    {
    }

    public class ScriptableObject : Object
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        /// <summary>
        /// The animator calls this when one of its states that carries the behaviour is entered.
        /// </summary>
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public void SetColor(string name, Color value) => properties[name] = value;
        public Color GetColor(string name) => properties.TryGetValue(name, out object value) ? (Color)value : Color.white;
        public void SetFloat(string name, float value) => properties[name] = value;
        public float GetFloat(string name) => properties.TryGetValue(name, out object value) ? (float)value : 0f;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();

        public Material material
        {
            // This returns the shared material itself, whereas Unity's material getter gives this
            // renderer its own copy.
            get => sharedMaterial;
            set => sharedMaterial = value;
        }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static float ambientIntensity;
        public static Color ambientSkyColor;

        internal static void Reset()
        {
            skybox = new Material();
            ambientIntensity = 1f;
            ambientSkyColor = Color.white;
        }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Canvas : Behaviour
    {
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public enum TextAnchor
    {
        UpperLeft
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>
    /// A label is shown on the console whenever its text changes.
    /// </summary>
    public static class GUI
    {
        public static int depth;
        private static string shown;

        public static void Label(Rect position, string text, GUIStyle style)
        {
            if (text != shown)
            {
                shown = text;
                Console.WriteLine(text);
            }
        }
    }

    public static class QualitySettings
    {
        /// <summary>
        /// There is one quality level.
        /// </summary>
        public static int GetQualityLevel() => 0;
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];

        /// <summary>
        /// Joins the meshes' vertices, each moved by its instance's matrix.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine)
        {
            // Only vertices are combined here, whereas Unity also joins triangles, normals and
            // other mesh data.
            vertices = combine.SelectMany(c => c.mesh.vertices.Select(c.transform.MultiplyPoint)).ToArray();
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            // This returns the shared mesh, whereas Unity's mesh getter duplicates it on first
            // use.
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// Keeps the play state, and in oneShots the clips PlayOneShot was given; nothing is heard.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        /// <summary>
        /// Here isPlaying stays true until Stop; in Unity it turns false when a clip that does not
        /// loop ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) => values.Remove(key);
        public static void DeleteAll() => values.Clear();
        public static int GetInt(string key) => values.TryGetValue(key, out object value) && value is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object value) && value is float f ? f : 0f;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
    }

    /// <summary>
    /// Art and prefabs are not here: an asset is a blank placeholder named after it, a sprite or an
    /// empty object outside the scene.
    /// </summary>
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            // A path with no asset still gives a placeholder here, where Unity returns null.
            if (!assets.TryGetValue(typeof(T).Name + path, out Object asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                if (typeof(T) == typeof(Sprite))
                {
                    asset = new Sprite { name = name };
                }
                else
                {
                    asset = new GameObject(name);
                    EngineLoop.objects.Remove((GameObject)asset);
                }
                assets[typeof(T).Name + path] = asset;
            }
            return asset as T;
        }
    }

    /// <summary>
    /// Writes to the console's error stream, apart from what the game shows; lines are not drawn.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }
    }
}
