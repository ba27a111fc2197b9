// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Transform,
// MonoBehaviour and WaitForSeconds. Engine runs their frames.
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        static bool Dead(Object o) => o is null || o.destroyed || o is Component c && c.gameObject.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>At once; a GameObject takes its children with it.</summary>
        public static void Destroy(Object obj)
        {
            // Unity waits until after the current Update loop to destroy the object, but here it
            // compares equal to null as soon as this call returns.
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                Engine.objects.Remove(go);
                foreach (var child in go.transform.children.ToArray()) Destroy(child.gameObject);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).kept = true;

        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.SelectMany(go => go.components).OfType<T>().FirstOrDefault();

        /// <summary>Copies the name, not the components: the only prefab here is an empty object.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.transform.position = position;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal bool kept;
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Only a whole name matches here, unlike Unity, which also reads a name containing '/' as
        /// a path and skips inactive objects.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(go => go.name == name);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.type) == null) AddComponent(required.type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            // Awake waits for the next Engine.Step here, unlike Unity, which calls Awake inside
            // AddComponent on an active object.
            if (component is MonoBehaviour behaviour) Engine.born.Add(behaviour);
            return component;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>Calls the named method, private ones too, on each behaviour of this object.</summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) Engine.Send(behaviour, methodName, args);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    /// <summary>Position only: no rotation or scale.</summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;

        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        /// <summary>Keeps the world position.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Component
    {
        class Routine
        {
            public IEnumerator body;
            public float wait;
            public int frame;
        }

        internal bool started;
        readonly List<Routine> routines = new List<Routine>();

        /// <summary>Writes to standard error, the log.</summary>
        public static void print(object message) => Console.Error.WriteLine(message);

        /// <summary>Runs the routine to its first yield now, then on in Engine's frames.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Nothing is returned here, unlike Unity, which returns a Coroutine handle that
            // StopCoroutine can take.
            var next = new Routine { body = routine };
            routines.Add(next);
            Resume(next);
        }

        public void StopAllCoroutines() => routines.Clear();

        /// <summary>`yield return 0` waits a frame; WaitForSeconds waits its time.</summary>
        internal void RunCoroutines()
        {
            foreach (var routine in routines.ToArray())
                if (routine.frame != Engine.frame && (routine.wait -= Time.deltaTime) <= 0f) Resume(routine);
        }

        void Resume(Routine routine)
        {
            routine.frame = Engine.frame;
            if (!routine.body.MoveNext()) routines.Remove(routine);
            else routine.wait = routine.body.Current is WaitForSeconds wait ? wait.seconds : 0f;
        }
    }
}
