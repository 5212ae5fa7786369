// Stand-in for the Unity engine.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading;
using Num = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroys at once and calls OnDestroy straight away, whereas Unity waits until the end of
        /// the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.Call("OnDestroy");
            }
            else if (obj is GameObject gameObject)
            {
                gameObject.transform.children.ToList().ForEach(c => Destroy(c.gameObject));
                GameObject.live.Remove(gameObject);
                gameObject.transform.SetParent(null, false);
                gameObject.components.ForEach(c => c.Call("OnDestroy"));
            }
        }

        /// <summary>
        /// There is no active state here, so every live object counts, whereas Unity skips inactive
        /// ones by default.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => GameObject.live.SelectMany(g => g.components).OfType<T>().ToArray();

        // Messages such as Awake are called by name, private ones too.
        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> live = [];
        internal readonly List<Component> components = [];

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            live.Add(this);
        }

        public Transform transform { get; }

        /// <summary>
        /// A name without a slash matches only root objects here, unlike Unity, which finds that
        /// name at any depth.
        /// </summary>
        public static GameObject Find(string path)
        {
            var names = path.Split('/', 2);
            var root = live.Find(g => g.transform.parent == null && g.name == names[0]);
            return names.Length == 1 ? root : root?.transform.Find(names[1])?.gameObject;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            component.Call("Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity calls Start and Update from its loop, but this stub never does, so callers send
        /// them by name through here.
        /// </summary>
        public void SendMessage(string methodName) => components.ToList().ForEach(c => c.Call(methodName));
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        // Runs the whole routine at once, sleeping through each wait.
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                Thread.Sleep(routine.Current is WaitForSeconds wait ? (int)(wait.seconds * 1000) : 0);
            }
        }
    }

    public record WaitForSeconds(float seconds);

    public class Transform : Component
    {
        internal readonly List<Transform> children = [];
        public Vector3 localPosition;
        public Quaternion localRotation = new(0, 0, 0, 1);

        public Transform parent { get; private set; }

        public Vector3 position => parent == null ? localPosition : parent.position + parent.rotation * localPosition;

        public Quaternion rotation => parent == null ? localRotation : parent.rotation * localRotation;

        // Keeps the local values: the plugin passes worldPositionStays false only.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }

        public void SetLocalPositionAndRotation(Vector3 localPosition, Quaternion localRotation)
        {
            this.localPosition = localPosition;
            this.localRotation = localRotation;
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            var inverse = Num.Quaternion.Inverse(parent?.rotation.N ?? Num.Quaternion.Identity);
            var offset = position.N - (parent?.position.N ?? Num.Vector3.Zero);
            SetLocalPositionAndRotation(Vector3.Of(Num.Vector3.Transform(offset, inverse)), Quaternion.Of(inverse * rotation.N));
        }

        public Transform Find(string path) => path.Split('/').Aggregate(this, (found, name) => found?.children.Find(c => c.gameObject.name == name));
    }

    public record struct Vector3(float x, float y, float z)
    {
        internal Num.Vector3 N => new(x, y, z);

        internal static Vector3 Of(Num.Vector3 v) => new(v.X, v.Y, v.Z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => Of(a.N + b.N);

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        internal Num.Quaternion N => new(x, y, z, w);

        internal static Quaternion Of(Num.Quaternion q) => new(q.X, q.Y, q.Z, q.W);

        // Degrees, turned about z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Of(Num.Quaternion.CreateFromYawPitchRoll(y * Radians, x * Radians, z * Radians));

        const float Radians = System.MathF.PI / 180;

        public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.N * b.N);

        public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.Of(Num.Vector3.Transform(v.N, q.N));
    }

    public class AudioClip : Object
    {
    }

    // The stand-in's bundle is a zip archive; each .wav file in it is one AudioClip.
    public class AssetBundle : Object
    {
        AudioClip[] clips;

        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            using var archive = ZipFile.OpenRead(path);
            return new AssetBundle
            {
                clips = archive.Entries.Where(e => e.Name.EndsWith(".wav"))
                    .Select(e => new AudioClip { name = Path.GetFileNameWithoutExtension(e.Name) }).ToArray()
            };
        }

        public T[] LoadAllAssets<T>() where T : Object => clips.OfType<T>().ToArray();
    }

    public class BoxCollider : Component
    {
    }

    public class MeshRenderer : Component
    {
    }

    public class Animator : Component
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public record struct Scene(string name);

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>
        /// Raises sceneLoaded during the call, whereas Unity loads the scene on the next frame.
        /// </summary>
        public static void LoadScene(string sceneName) => sceneLoaded?.Invoke(new Scene(sceneName), LoadSceneMode.Single);
    }
}
