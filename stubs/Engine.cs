// Stand-in for the Unity engine's player loop, driven by the host program: the scenes it
// registers, the pointer, Start and Update, coroutines and timers on scaled time, trigger
// overlaps of BoxCollider2D boxes, and scene loads at the end of a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator body;
            public float wait;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Action> later = new List<Action>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static string pendingScene;
        static bool pressed, released;
        static GameObject pressedObject;
        static Vector3 lastPointer;

        /// <summary>The name of the scene loaded last.</summary>
        public static string scene { get; private set; }

        /// <summary>The active objects at the scene's root, in the order they were made.</summary>
        public static List<GameObject> Roots() => objects.FindAll(o => o.transform.parent == null && o.activeSelf);

        /// <summary>Registers the builder that creates a scene's objects when the scene loads.</summary>
        public static void AddScene(string name, Action build) => scenes[name] = build;

        internal static void Load(string name) => pendingScene = name;

        /// <summary>Moves the pointer to the point, then presses it there.</summary>
        public static void PointerDown(float x, float y)
        {
            Input.mousePosition = lastPointer = new Vector3(x, y);
            pressed = true;
        }

        public static void PointerMove(float x, float y) => Input.mousePosition = new Vector3(x, y);
        public static void PointerUp() => released = true;

        /// <summary>Runs the frames of the given seconds of unscaled time.</summary>
        public static void Run(float seconds)
        {
            // Frames are counted at 60 per second rather than by the clock as in Unity: 0.5 s
            // gives 30 frames, and anything under 1/120 s gives none.
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
        }

        public static void Frame()
        {
            Input.delta = Input.mousePosition - lastPointer;
            lastPointer = Input.mousePosition;
            if (pressed)
            {
                pressed = false;
                pressedObject = Hit(Input.mousePosition);
                if (pressedObject != null) Send(pressedObject, "OnMouseDown", false, null);
            }
            if (released)
            {
                released = false;
                if (pressedObject != null && objects.Contains(pressedObject)) Send(pressedObject, "OnMouseUp", false, null);
                pressedObject = null;
            }

            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start", false, null);
                }
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.gameObject.activeInHierarchy) Call(b, "Update", false, null);

            foreach (Action a in later.ToArray())
            {
                later.Remove(a);
                a();
            }
            foreach (Routine r in routines.ToArray())
            {
                r.wait -= Time.deltaTime;
                if (r.wait > 1e-6f) continue;
                routines.Remove(r);
                Step(r);
            }

            Triggers();

            if (pendingScene != null)
            {
                scene = pendingScene;
                pendingScene = null;
                objects.Clear();
                routines.Clear();
                later.Clear();
                touching.Clear();
                pressedObject = null;
                scenes[scene]();
            }
        }

        /// <summary>Calls the named method, with or without the value, on every component of the object.</summary>
        public static bool Send(GameObject target, string methodName, bool withValue, object value)
        {
            bool found = false;
            foreach (Component c in target.components.ToArray())
                found |= Call(c, methodName, withValue, value);
            return found;
        }

        internal static bool Call(Component c, string methodName, bool withValue, object value)
        {
            if (!methods.TryGetValue((c.GetType(), methodName), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == methodName) list.Add(m);
                methods[(c.GetType(), methodName)] = found = list.ToArray();
            }
            foreach (MethodInfo m in found)
            {
                ParameterInfo[] p = m.GetParameters();
                if (p.Length > 1 || (p.Length == 1 && !withValue)) continue;
                object[] args = p.Length == 0 ? null : new[] { value is string s && p[0].ParameterType != typeof(string) ? Convert.ChangeType(s, p[0].ParameterType, CultureInfo.InvariantCulture) : value };
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Report(e.InnerException); }
                return true;
            }
            return false;
        }

        internal static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext()) return;
            }
            catch (Exception e)
            {
                Report(e);
                return;
            }
            r.wait = r.body.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add(r);
        }

        internal static void Later(Action a) => later.Add(a);

        /// <summary>A script's exception is printed and the frame goes on, as in the engine's log.</summary>
        static void Report(Exception e) => Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n')[0].Trim());

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = Copy(original, parent);
            clone.name = original.name + "(Clone)";
            return clone;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var clone = new GameObject(original.name, original.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes)
            {
                tag = original.tag,
                activeSelf = original.activeSelf
            };
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.rotation = original.transform.rotation;
            clone.transform.SetParent(parent, false);
            for (int i = 1; i < original.components.Count; i++)
            {
                // MemberwiseClone copies fields as they are, so a copied script still points at
                // the original's objects and lists. Unity's Instantiate instead points references
                // inside the copied hierarchy at the copies.
                Component c = original.components[i].Copy();
                c.gameObject = clone;
                if (c is MonoBehaviour b) b.started = false;
                clone.components.Add(c);
            }
            foreach (Transform child in original.transform.children.ToArray())
                Copy(child.gameObject, clone.transform);
            return clone;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
                foreach (Component c in o.components)
                    if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static List<BoxCollider2D> Boxes()
        {
            var list = new List<BoxCollider2D>();
            foreach (GameObject o in objects)
                if (o.activeInHierarchy && o.GetComponent<BoxCollider2D>() is BoxCollider2D box) list.Add(box);
            return list;
        }

        static GameObject Hit(Vector3 point)
        {
            List<BoxCollider2D> boxes = Boxes();
            for (int i = boxes.Count - 1; i >= 0; i--)
            {
                (Vector3 centre, Vector2 half) = Rect(boxes[i]);
                if (Math.Abs(point.x - centre.x) <= half.x && Math.Abs(point.y - centre.y) <= half.y) return boxes[i].gameObject;
            }
            return null;
        }

        static void Triggers()
        {
            List<BoxCollider2D> boxes = Boxes();
            (Vector3, Vector2)[] rects = boxes.ConvertAll(Rect).ToArray();
            var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    (Vector3 a, Vector2 ha) = rects[i];
                    (Vector3 b, Vector2 hb) = rects[j];
                    // Any two active boxes that overlap count here, with no trigger flag or
                    // Rigidbody2D needed as Unity requires. Boxes that only share an edge don't
                    // count, and no OnTriggerExit2D is ever sent.
                    if (Math.Abs(a.x - b.x) >= ha.x + hb.x || Math.Abs(a.y - b.y) >= ha.y + hb.y) continue;
                    now.Add((boxes[i], boxes[j]));
                    if (touching.Contains((boxes[i], boxes[j]))) continue;
                    Send(boxes[i].gameObject, "OnTriggerEnter2D", true, boxes[j]);
                    Send(boxes[j].gameObject, "OnTriggerEnter2D", true, boxes[i]);
                }
            touching = now;
        }

        /// <summary>The box's centre and half size; a quarter turn about z swaps width and height.</summary>
        static (Vector3, Vector2) Rect(BoxCollider2D box)
        {
            // Only quarter turns are handled. A z of 90 swaps width and height, while 45 gives
            // Math.Round(0.5) = 0 and is treated as unturned; Unity's colliders follow any angle.
            bool turned = Math.Round(box.transform.rotation.euler.z / 90) % 2 != 0;
            Vector2 half = turned ? new Vector2(box.size.y / 2, box.size.x / 2) : new Vector2(box.size.x / 2, box.size.y / 2);
            return (box.transform.position, half);
        }
    }
}
