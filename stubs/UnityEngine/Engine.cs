// Stand-in for the Unity engine, not the engine: the frame loop, time, input, screen, physics and log.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // the engine's part: the example and the tests build a scene of game objects, then run frames
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<GameObject> destroyed = new List<GameObject>();

        public static void Frame()
        {
            // Every frame here is one fixed step of 0.02 s scaled by timeScale, and FixedUpdate
            // runs exactly once per unpaused frame. Unity instead measures deltaTime from real
            // frame time and runs FixedUpdate zero or more times per frame.
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            if (Time.timeScale != 0)
            {
                foreach (MonoBehaviour behaviour in Behaviours(true))
                {
                    Send(behaviour, "FixedUpdate");
                }
                Physics.Step();
            }
            foreach (MonoBehaviour behaviour in Behaviours(true))
            {
                Send(behaviour, "Update");
            }

            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
            Input.buttonsDown.Clear();
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Frame();
            }
        }

        // an empty scene, with time and input as at the start
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            Physics.touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Input.axes.Clear();
            Input.buttonsDown.Clear();
            Input.mouseButtons = new bool[3];
            Input.mousePosition = Vector3.zero;
        }

        internal static bool IsLive(GameObject obj) => obj.activeSelf && objects.Contains(obj) && !destroyed.Contains(obj);

        // the components of that type on active objects
        internal static List<T> Active<T>()
        {
            return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
        }

        private static List<MonoBehaviour> Behaviours(bool started)
        {
            return Active<MonoBehaviour>().Where(b => b.started == started).ToList();
        }

        // calls the script's method of that name, private or not, if it has one
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public static class Time
    {
        // the stand-in's one fixed step, for every frame
        public static float fixedDeltaTime = 0.02f;
        public static float time;
        public static float deltaTime;
        public static float timeScale = 1;
    }

    // holds what the example or the tests set; buttons are down for one frame
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<string> buttonsDown = new HashSet<string>();
        public static bool[] mouseButtons = new bool[3];
        public static Vector3 mousePosition;

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);
        public static bool GetMouseButton(int button) => mouseButtons[button];
    }

    public static class Screen
    {
        /// <summary>
        /// These values are fixed at 1920x1080 here, while Unity reports the actual window or
        /// display size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public static class Physics
    {
        internal static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        // moves bodies by their velocity, then sends trigger messages for boxes that begin or stop overlapping
        internal static void Step()
        {
            foreach (Rigidbody body in Engine.Active<Rigidbody>())
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }

            // Only trigger enter and exit between boxes are sent here. Unity also sends
            // OnTriggerStay and collision messages and pushes overlapping solid colliders apart,
            // which this stub never does.
            List<BoxCollider> boxes = Engine.Active<BoxCollider>();
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    BoxCollider a = boxes[i];
                    BoxCollider b = boxes[j];
                    // a static trigger on a static collider sends nothing
                    bool moving = a.gameObject.GetComponent<Rigidbody>() != null || b.gameObject.GetComponent<Rigidbody>() != null;
                    Vector3 apart = a.transform.position - b.transform.position;
                    Vector3 reach = (a.size + b.size) / 2;
                    if ((a.isTrigger || b.isTrigger) && moving && Math.Abs(apart.x) < reach.x && Math.Abs(apart.y) < reach.y && Math.Abs(apart.z) < reach.z)
                    {
                        now.Add((a, b));
                    }
                }
            }

            foreach ((BoxCollider a, BoxCollider b) in now.Where(pair => !touching.Contains(pair)))
            {
                SendBoth(a, b, "OnTriggerEnter");
            }
            // a destroyed or inactive object gets no exit
            foreach ((BoxCollider a, BoxCollider b) in touching.Where(pair => !now.Contains(pair)))
            {
                if (Engine.IsLive(a.gameObject) && Engine.IsLive(b.gameObject))
                {
                    SendBoth(a, b, "OnTriggerExit");
                }
            }
            touching = now;
        }

        private static void SendBoth(Collider a, Collider b, string message)
        {
            foreach ((Collider to, Collider other) in new[] { (a, b), (b, a) })
            {
                foreach (MonoBehaviour behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
                {
                    Engine.Send(behaviour, message, other);
                }
            }
        }

        // the nearest box on the mask's layers that the ray enters; a ray starting inside a box misses it
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            foreach (BoxCollider box in Engine.Active<BoxCollider>().Where(b => (layerMask & (1 << b.gameObject.layer)) != 0))
            {
                Vector3 low = box.transform.position - box.size / 2 - origin;
                Vector3 high = box.transform.position + box.size / 2 - origin;
                float enter = Math.Max(Math.Max(Math.Min(low.x / d.x, high.x / d.x), Math.Min(low.y / d.y, high.y / d.y)), Math.Min(low.z / d.z, high.z / d.z));
                float exit = Math.Min(Math.Min(Math.Max(low.x / d.x, high.x / d.x), Math.Max(low.y / d.y, high.y / d.y)), Math.Max(low.z / d.z, high.z / d.z));
                if (enter >= 0 && enter <= exit && enter <= maxDistance && (hitInfo.collider == null || enter < hitInfo.distance))
                {
                    hitInfo.collider = box;
                    hitInfo.point = origin + d * enter;
                    hitInfo.distance = enter;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
