// Stand-in for the Unity engine's core (namespace UnityEngine): only the members that the game's
// scripts call, plus EngineLoop, the stand-in's own frame loop that a host drives one frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Vector3Int
    {
        public int x, y, z;
        public Vector3Int(int x, int y, int z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct BoundsInt
    {
        public Vector3Int min, max;

        public IEnumerable<Vector3Int> allPositionsWithin
        {
            get
            {
                for (int z = min.z; z < max.z; z++)
                    for (int y = min.y; y < max.y; y++)
                        for (int x = min.x; x < max.x; x++)
                            yield return new Vector3Int(x, y, z);
            }
        }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1f, 1f, 1f);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static float Sqrt(float f) => (float)Math.Sqrt(f);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        // The int form leaves out max; the float form may return max itself.
        public static int Range(int min, int max) => rng.Next(min, max);
        public static float Range(float min, float max) => min + (float)(rng.NextDouble() * (max - min));
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second, so each Step counts as that much time; in Unity it is
        /// the measured length of the last frame.
        /// </summary>
        public static float deltaTime = 1f / 60f;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard error; Unity writes to its console and player log.
        /// </summary>
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine(message); }
        public static void LogException(Exception exception) { Console.Error.WriteLine(exception); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        // Set from the PERSISTENT_DATA_PATH setting (tests point it at a temp folder); made on use.
        public static string dataFolder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "mapgame");
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static event Action quitting;

        public static string persistentDataPath => Directory.CreateDirectory(dataFolder).FullName;

        /// <summary>
        /// Here Quit only raises quitting, which ends Program's input loop; in Unity it also shuts
        /// the player down.
        /// </summary>
        public static void Quit() { quitting?.Invoke(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public enum KeyCode { Space, Return, Escape, Alpha1, Alpha2, Alpha3, UpArrow, DownArrow, LeftArrow, RightArrow, W, A, S, D }

    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static readonly bool[] held = new bool[3], down = new bool[3];

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// True only in the frame of a PressKey, exactly like GetKeyDown; Unity's GetKey stays true
        /// for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => pressed.Contains(key);
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButton(int button) => held[button];

        // Stand-in only: a key press lasts one frame; a mouse button stays held until released.
        public static void PressKey(KeyCode key) { pressed.Add(key); }

        public static void SetMouseButton(int button, bool isHeld)
        {
            down[button] = isHeld && !held[button];
            held[button] = isHeld;
        }

        internal static void EndFrame()
        {
            pressed.Clear();
            Array.Clear(down);
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // Game objects only, as the scripts use them.
        public static T Instantiate<T>(T original, Transform parent) where T : Object => EngineLoop.Copy(original as GameObject, parent) as T;

        // Takes effect at the end of the frame for game objects, at once for textures and sprites.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject) EngineLoop.toDestroy.Add(gameObject);
            else obj.destroyed = true;
        }

        // As in Unity, a destroyed object counts as false.
        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        // Components of active objects only, as in Unity.
        public static Object[] FindObjectsOfType(Type type) =>
            EngineLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();

        public static T[] FindObjectsOfType<T>() where T : Object => FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        internal Object Clone() => (Object)MemberwiseClone();
    }

    public class GameObject : Object
    {
        public bool activeSelf = true;
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            EngineLoop.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            component.name = name;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Searches inactive children too, and the object itself even when inactive; Unity's form
        /// without arguments skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
            {
                if (found != null) break;
                found = child.gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Lets a copy drop what Unity does not copy (a Button's runtime listeners).
        internal virtual void OnCopied() { }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class Coroutine
    {
        internal MonoBehaviour host;
        internal IEnumerator routine;
        internal int frame;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        // Runs the routine at once up to its first yield; later frames step it once each.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { host = this, routine = routine, frame = EngineLoop.frameCount };
            EngineLoop.coroutines.Add(coroutine);
            EngineLoop.Advance(coroutine);
            return coroutine;
        }

        // Stops the routine only when it was started on this same behaviour, as in Unity.
        public void StopCoroutine(Coroutine routine)
        {
            if (routine.host == this)
            {
                EngineLoop.coroutines.Remove(routine);
            }
        }

        // Calls the script's own Awake, Start or Update, logging what it throws as Unity does.
        internal void Call(string method)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    public class Camera : Component
    {
        /// <summary>
        /// The first active camera, tagged or not; Unity's Camera.main returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();

        // One screen pixel is one world unit, offset by the camera's position.
        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            new Vector3(position.x + transform.position.x, position.y + transform.position.y, 0f);
    }

    public class Texture2D : Object
    {
        readonly Color[,] pixels;
        public Texture2D(int width, int height) { pixels = new Color[width, height]; }
        public void SetPixel(int x, int y, Color color) { pixels[x, y] = color; }
        public Color GetPixel(int x, int y) => pixels[x, y];
        /// <summary>
        /// Does nothing here; in Unity Apply uploads the set pixels to the GPU, while GetPixel here
        /// already sees them.
        /// </summary>
        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        /// <summary>
        /// The rect and pivot are ignored here; Unity uses them for the sprite's area of the
        /// texture and its origin.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>
    /// Stand-in only: the scene's objects and running coroutines, and one frame a Step: Start for
    /// new scripts, Update, one step of each coroutine, then the frame's Destroy calls.
    /// </summary>
    public static class EngineLoop
    {
        internal static int frameCount;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<GameObject> toDestroy = new List<GameObject>();

        static List<MonoBehaviour> ActiveScripts() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        public static void Step()
        {
            frameCount++;
            foreach (MonoBehaviour script in ActiveScripts().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in ActiveScripts().Where(s => s.started))
            {
                if (!script.gameObject.destroyed && script.gameObject.activeInHierarchy) script.Call("Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (coroutines.Contains(coroutine) && coroutine.frame < frameCount) Advance(coroutine);
            }
            foreach (GameObject gameObject in toDestroy) Remove(gameObject);
            toDestroy.Clear();
            Input.EndFrame();
        }

        internal static void Advance(Coroutine coroutine)
        {
            bool running = false;
            try
            {
                running = !coroutine.host.gameObject.destroyed && coroutine.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            if (!running) coroutines.Remove(coroutine);
        }

        internal static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject);
            gameObject.transform.SetParent(null);
        }

        // Destroys the whole scene at once, as a scene load does.
        internal static void Clear()
        {
            foreach (GameObject gameObject in objects) gameObject.destroyed = true;
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
        }

        internal static void Awake()
        {
            foreach (MonoBehaviour script in ActiveScripts()) script.Call("Awake");
        }

        // Instantiate: copies the object, its children and components under the new parent.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name) { activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)component.Clone();
                clone.gameObject = copy;
                clone.OnCopied();
                copy.components.Add(clone);
            }
            foreach (Transform child in original.transform.children.ToList()) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction call in listeners.ToList()) call(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        // The host has no UI pointer, so it is never over UI.
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
        public UnityEngine.Events.UnityEvent onClick = new UnityEngine.Events.UnityEvent();
        internal override void OnCopied() { onClick = new UnityEngine.Events.UnityEvent(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active;
        // The host builds each scene here, as Unity would load it from the build.
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Destroys the loaded scene's objects, makes sceneName active and lets the host build it;
        // then every active script of the new scene gets its Awake.
        public static void LoadScene(string sceneName)
        {
            // The old scene goes and the new one is built at once, and sceneLoaded fires before
            // Awake; in Unity the load completes in the next frame and Awake runs before
            // sceneLoaded.
            EngineLoop.Clear();
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            EngineLoop.Awake();
        }
    }
}

namespace UnityEngine.Tilemaps
{
    public class TileBase : Object { }

    public class Tile : TileBase { }

    public class Tilemap : Component
    {
        readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
        readonly Dictionary<Vector3Int, Color> colors = new Dictionary<Vector3Int, Color>();

        public Vector3Int WorldToCell(Vector3 position) => new Vector3Int(Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), 0);
        public Vector3 GetCellCenterWorld(Vector3Int cell) => new Vector3(cell.x + 0.5f, cell.y + 0.5f, 0f);
        public bool HasTile(Vector3Int position) => tiles.ContainsKey(position);
        public TileBase GetTile(Vector3Int position) => tiles.GetValueOrDefault(position);
        public void SetTile(Vector3Int position, TileBase tile) { tiles[position] = tile; }
        public void SetColor(Vector3Int position, Color color) { colors[position] = color; }
        public Color GetColor(Vector3Int position) => colors.GetValueOrDefault(position, Color.white);

        /// <summary>
        /// Computed from the tiles present, so with no tiles set Min throws
        /// InvalidOperationException; Unity's cellBounds does not throw on an empty tilemap.
        /// </summary>
        public BoundsInt cellBounds => new BoundsInt
        {
            min = new Vector3Int(tiles.Keys.Min(p => p.x), tiles.Keys.Min(p => p.y), 0),
            max = new Vector3Int(tiles.Keys.Max(p => p.x) + 1, tiles.Keys.Max(p => p.y) + 1, 1)
        };
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text = "";
    }

    public class TMP_InputField : UnityEngine.Component
    {
        string value = "";
        // As in the real field, null is stored as an empty text.
        public string text { get => value; set => this.value = value ?? ""; }
    }
}
