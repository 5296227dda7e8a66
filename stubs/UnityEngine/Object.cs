// Stand-in for the Unity engine, not Unity's code: objects, components, transforms and coroutines,
// with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        /// <summary>
        /// Compares references only, so a destroyed object does not equal null here; Unity's
        /// Equals, like its ==, treats a destroyed object as null.
        /// </summary>
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be copied here, and any other original fails; Unity also takes
            // a component, copies its object and returns the copied component.
            Transform source = (original as GameObject).transform;
            return Instantiate(original, source.position, source.rotation);
        }

        /// <summary>
        /// Copies the object with its components, their field values and its children, then wakes
        /// the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = (original as GameObject).Copy();
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>(true))
            {
                behaviour.Wake();
            }
            return copy as T;
        }

        /// <summary>
        /// Takes effect at the end of the frame, or t seconds of game time later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            // No OnDestroy or OnDisable is sent when the object goes, unlike Unity.
            EngineLoop.doomed.Add((obj, Time.now + t));
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.objects.Add(this);
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            foreach (MonoBehaviour behaviour in GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (value)
                {
                    behaviour.Wake();
                }
                else
                {
                    // Deactivating only stops coroutines; Unity also sends OnDisable to enabled
                    // scripts.
                    behaviour.StopAllCoroutines();
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            (component as MonoBehaviour)?.Wake();
            return component;
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return new T[0];
            }
            return components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        public T GetComponentInParent<T>() where T : class
        {
            return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Matches the whole name only; Unity also accepts a path with slashes that names a child.
        /// </summary>
        public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            // Gets a BoxCollider, a plain Renderer and an empty mesh; Unity's sphere has a
            // SphereCollider and a sphere mesh.
            GameObject primitive = new GameObject(type.ToString(), typeof(MeshFilter), typeof(Renderer), typeof(BoxCollider));
            primitive.GetComponent<MeshFilter>().mesh = new Mesh();
            return primitive;
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                // A method that no script has is silently skipped; Unity by default logs an error
                // when nothing receives the message.
                EngineLoop.Call(behaviour, methodName, value);
            }
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name + "(Clone)", transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            {
                tag = tag,
                activeSelf = activeSelf
            };
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copy.Attach(component.Clone());
            }
            foreach (Transform child in transform.children)
            {
                // Children get the (Clone) suffix too, while Unity adds it only to the copy's
                // root.
                Transform childCopy = child.gameObject.Copy().transform;
                childCopy.SetParent(copy.transform, false);
                childCopy.localPosition = child.localPosition;
                childCopy.localRotation = child.localRotation;
            }
            return copy;
        }
    }

    public enum PrimitiveType
    {
        Sphere
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
        public override string ToString() => gameObject.name + " (" + GetType().Name + ")";

        /// <summary>
        /// A shallow copy: reference fields still point at the original's objects, even those
        /// inside the copied hierarchy; Unity redirects those to the copies.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();

        /// <summary>
        /// The engine's own work for this component, once a frame.
        /// </summary>
        internal virtual void Tick(float deltaTime)
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: changing it sends no OnEnable or OnDisable, as Unity would.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop resumes it.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Runs even on an inactive object; Unity refuses to start a coroutine there and logs
            // an error.
            Coroutine coroutine = new Coroutine(this, routine);
            routines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            return StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, value));
        }

        public void StopCoroutine(IEnumerator routine) => routines.RemoveAll(c => c.routine == routine);
        public void StopAllCoroutines() => routines.Clear();

        internal void Wake()
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            if (!awoken)
            {
                awoken = true;
                EngineLoop.Call(this, "Awake");
            }
            if (enabled)
            {
                EngineLoop.Call(this, "OnEnable");
            }
        }

        internal override Component Clone()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Clone();
            copy.awoken = copy.started = false;
            copy.routines = new List<Coroutine>();
            return copy;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly IEnumerator routine;
        private readonly MonoBehaviour owner;
        private int resumeFrame;
        private double resumeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due => owner.routines.Contains(this) && resumeFrame <= Time.frameCount && resumeTime <= Time.now + 1e-6;

        /// <summary>
        /// null waits a frame; WaitForSeconds waits that much scaled time.
        /// </summary>
        internal void Step()
        {
            bool running;
            try
            {
                running = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                running = false;
            }
            if (!running)
            {
                owner.routines.Remove(this);
                return;
            }
            resumeFrame = Time.frameCount + 1;
            // A yielded Coroutine also waits one frame only, where Unity waits for that coroutine
            // to finish.
            resumeTime = routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position, oldScale = lossyScale;
            Quaternion oldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
                localScale = newParent == null ? oldScale : Divide(oldScale, newParent.lossyScale);
            }
        }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.localToWorldMatrix.MultiplyPoint(localPosition);
            set => localPosition = parent == null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Matrix4x4 localToWorldMatrix => Matrix4x4.TRS(position, rotation, lossyScale);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        private static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
    }

    public class RectTransform : Transform
    {
    }
}
