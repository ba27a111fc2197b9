// Stand-in for the Unity player's host part: runs frames, feeds released keys and loads levels.
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> born = new List<MonoBehaviour>();
        internal static int frame;
        internal static int? levelToLoad;
        static HashSet<string> nextReleased = new HashSet<string>();
        static readonly HashSet<(Rigidbody, Rigidbody)> touching = new HashSet<(Rigidbody, Rigidbody)>();

        /// <summary>Lays out level index as its scene would; Application.LoadLevel calls it.</summary>
        public static Action<int> levelBuilder;

        /// <summary>The key ("a", "space", ...) is released in the next frame.</summary>
        public static void Release(string key) => nextReleased.Add(key);

        /// <summary>
        /// Awake of every new behaviour, then their Start, physics, Update, coroutines, LateUpdate,
        /// then a pending level load.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Input.released = nextReleased;
            nextReleased = new HashSet<string>();

            var fresh = born.ToArray();
            born.Clear();
            foreach (var behaviour in fresh) Send(behaviour, "Awake");
            foreach (var behaviour in fresh)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }

            Physics();
            foreach (var behaviour in Started()) Send(behaviour, "Update");
            foreach (var behaviour in Started()) behaviour.RunCoroutines();
            foreach (var behaviour in Started()) Send(behaviour, "LateUpdate");

            if (levelToLoad is int level)
            {
                levelToLoad = null;
                foreach (var go in objects.ToArray())
                    if (go.transform.parent is null && !go.kept) Object.Destroy(go);
                levelBuilder(level);
            }
        }

        /// <summary>Destroys everything, kept objects too, and forgets keys and contacts.</summary>
        public static void Clear()
        {
            foreach (var go in objects.ToArray()) Object.Destroy(go);
            born.Clear();
            touching.Clear();
            nextReleased.Clear();
            Input.released.Clear();
            levelToLoad = null;
        }

        static IEnumerable<MonoBehaviour> Started() =>
            objects.ToArray().SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>().Where(b => b.started);

        /// <summary>Calls a message method, private ones too, unless the behaviour is destroyed.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            if (behaviour == null) return;
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, args);
        }

        /// <summary>
        /// Velocity moves each body; two bodies closer than 1 unit that were not touching get
        /// OnCollisionEnter, the contact normal pointing from the other body to each.
        /// </summary>
        static void Physics()
        {
            var bodies = objects.SelectMany(go => go.components).OfType<Rigidbody>().ToArray();
            foreach (var body in bodies) body.transform.position += body.velocity * Time.deltaTime;
            for (int i = 0; i < bodies.Length; i++)
                for (int j = i + 1; j < bodies.Length; j++)
                {
                    var pair = (bodies[i], bodies[j]);
                    if (Vector3.Distance(bodies[i].transform.position, bodies[j].transform.position) >= 1f) touching.Remove(pair);
                    else if (touching.Add(pair))
                    {
                        Touch(bodies[i], bodies[j]);
                        Touch(bodies[j], bodies[i]);
                    }
                }
        }

        static void Touch(Rigidbody body, Rigidbody other)
        {
            var a = body.transform.position;
            var b = other.transform.position;
            var contact = new ContactPoint { point = (a + b) * 0.5f, normal = (a - b).normalized };
            body.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { contact } });
        }
    }
}
