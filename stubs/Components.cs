// Stand-in for Unity's built-in components, assets, 2D trigger physics, the Android bridge and
// scene loading. Nothing is drawn; the audio source prints what it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }
    public class AnimationClip : Object { }

    public class TextAsset : Object
    {
        public string text;
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public RuntimeAnimatorController runtimeAnimatorController;
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public bool loop;
        public float volume = 1;
        public AudioClip clip;

        public void Play() { Speak("music", clip); }
        /// <summary>
        /// volumeScale is ignored in this stub, which only prints the clip's name; Unity scales the
        /// shot's loudness by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { Speak("sound", clip); }

        void Speak(string kind, AudioClip played)
        {
            if (enabled && volume > 0 && played != null) Console.WriteLine("[" + kind + "] " + played.name);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor;
        /// <summary>
        /// Any Camera found is returned in this stub, with no tag check; Unity's Camera.main gives
        /// the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        internal Vector2? target;
        public void MovePosition(Vector2 position) { target = position; }
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            return Math.Abs(Center.x - other.Center.x) * 2 < Size.x + other.Size.x
                && Math.Abs(Center.y - other.Center.y) * 2 < Size.y + other.Size.y;
        }

        Vector2 Center { get { return (Vector3)offset + transform.position; } }
        Vector2 Size { get { return new Vector2(Math.Abs(size.x * transform.localScale.x), Math.Abs(size.y * transform.localScale.y)); } }
    }

    /// <summary>Moves bodies to their MovePosition targets and reports boxes that start to overlap.</summary>
    internal static class Physics2D
    {
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        internal static void Step()
        {
            List<GameObject> active = Engine.AllObjects().Where(g => g.activeInHierarchy).ToList();
            foreach (Rigidbody2D body in active.SelectMany(g => g.components.OfType<Rigidbody2D>()))
            {
                if (body.target == null) continue;
                body.transform.position = new Vector3(body.target.Value.x, body.target.Value.y, body.transform.position.z);
                body.target = null;
            }
            List<BoxCollider2D> boxes = active.SelectMany(g => g.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var entered = new List<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider2D a = boxes[i], b = boxes[j];
                    if (a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) continue;
                    if (!a.Overlaps(b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            }
            touching = now;
            foreach (var pair in entered)
            {
                Enter(pair.Item1, pair.Item2);
                Enter(pair.Item2, pair.Item1);
            }
        }

        /// <summary>
        /// Every newly overlapping pair gets OnTriggerEnter2D here, as colliders have no isTrigger
        /// flag in this stub; Unity sends that message only when at least one of the two colliders
        /// is a trigger.
        /// </summary>
        static void Enter(BoxCollider2D self, BoxCollider2D other)
        {
            if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.isActiveAndEnabled) Engine.Send(b, "OnTriggerEnter2D", other);
            }
        }
    }

    /// <summary>A plain stand-in of the Android activity: calls are printed and kept, no ad is shown.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> Calls = new List<string>();
        internal string className;

        public AndroidJavaObject(string className) { this.className = className; }

        /// <summary>No Java reference is held here, so there is nothing to release.</summary>
        public void Dispose() { }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args) + ")";
            Calls.Add(call);
            Console.WriteLine("[android] " + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation { }

    public static class SceneManager
    {
        /// <summary>The scene the host registered under this name is built at the next frame.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
            return new AsyncOperation();
        }
    }
}
