// Stand-in for the Unity engine: the frame loop, scene loading and the host's input, driven by example/.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static float time;
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string levelToLoad;
        private static bool inFrame;
        private static (string style, int number)? click;

        public static readonly List<string> Log = new List<string>();
        public static readonly List<GUIStyle> Buttons = new List<GUIStyle>();

        public static void RegisterScene(string name, Action build)
        {
            builders[name] = build;
        }

        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        public static void Click(string style, int number)
        {
            click = (style, number);
        }

        public static void Touch(GameObject first, GameObject second)
        {
            // Both sides get OnTriggerEnter2D at once with no physics check, where Unity sends it
            // only when trigger colliders overlap.
            SendToBehaviours(first, "OnTriggerEnter2D", second.GetComponent<Collider2D>());
            SendToBehaviours(second, "OnTriggerEnter2D", first.GetComponent<Collider2D>());
        }

        public static void Frame(float deltaTime)
        {
            inFrame = true;
            Time.deltaTime = deltaTime;
            time += deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                behaviour.Send("Update");
            }
            foreach (var call in invokes.Where(c => c.due <= time).ToList())
            {
                invokes.Remove(call);
                if (scene.Contains(call.behaviour.gameObject))
                {
                    call.behaviour.Send(call.method);
                }
            }
            Buttons.Clear();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                // OnGUI is sent once per frame, while Unity sends it once per GUI event, so
                // several times a frame.
                behaviour.Send("OnGUI");
            }
            click = null;
            scene.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            inFrame = false;
            if (levelToLoad != null)
            {
                Load();
            }
        }

        internal static IEnumerable<GameObject> Active()
        {
            return scene.Where(o => o.activeInHierarchy);
        }

        internal static void SendToBehaviours(GameObject gameObject, string message, params object[] args)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Send(message, args);
            }
        }

        internal static void LoadLevel(string name)
        {
            levelToLoad = name;
            if (!inFrame)
            {
                Load();
            }
        }

        internal static bool Press(GUIStyle style)
        {
            Buttons.Add(style);
            if (click == null || click.Value.style != style.name || Buttons.Count(b => b.name == style.name) != click.Value.number)
            {
                return false;
            }
            click = null;
            return true;
        }

        private static void Load()
        {
            string name = levelToLoad;
            levelToLoad = null;
            scene.Clear();
            destroyed.Clear();
            invokes.Clear();
            builders[name]();
            foreach (GameObject gameObject in scene.ToList())
            {
                // Awake reaches every object, inactive ones too, unlike Unity, which defers it
                // until an object is first active.
                SendToBehaviours(gameObject, "Awake");
            }
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }
    }
}
