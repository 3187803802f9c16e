// Stand-in for the Unity player itself. HOST SIDE: what the example and the tests use to do
// Unity's part: load a scene, feed the input device, run frames, and read back what was drawn,
// clicked or opened. The scripts never call this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        static readonly List<KeyValuePair<string, AsyncOperation>> asyncLoads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
        static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
        static List<Component> pending;
        internal static bool buildingPrefab;

        // The input device: what the host holds down for the next frame.
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        // What the frames did, for the host to read.
        public static readonly List<string> openedUrls = new List<string>();
        public static readonly List<KeyValuePair<Mesh, Matrix4x4>> drawnMeshes = new List<KeyValuePair<Mesh, Matrix4x4>>();
        public static readonly List<GuiControl> gui = new List<GuiControl>();
        public static Texture2D cursor;
        public static Vector2 cursorHotspot;
        public static bool quitRequested;
        static string clickText;

        public sealed class GuiControl
        {
            public string kind, text;
            public bool state;
            public override string ToString() { return kind + ": " + text + (kind == "Toggle" ? (state ? " [x]" : " [ ]") : ""); }
        }

        /// <summary>Clicks the GUI control with this text in the next frame's OnGUI pass.</summary>
        public static void Click(string text) { clickText = text; }

        internal static bool Clicked(string text)
        {
            if (clickText == null || text == null || clickText.Trim() != text.Trim()) return false;
            clickText = null;
            return true;
        }

        /// <summary>Registers a level: a name and the code that creates its objects.</summary>
        public static void RegisterLevel(string name, Action build) { levels[name] = build; }

        /// <summary>Builds a scene into the running one. Awake and OnEnable wait until all of its objects exist.</summary>
        public static void LoadScene(Action build)
        {
            List<Component> outer = pending;
            pending = new List<Component>();
            List<Component> mine;
            try { build(); }
            finally { mine = pending; pending = outer; }
            foreach (Component c in mine) c.loading = false;
            if (outer != null) outer.AddRange(mine);
            else Refresh(mine);
        }

        /// <summary>Builds a prefab asset: an object outside the scene that only Instantiate copies.</summary>
        public static GameObject Prefab(Func<GameObject> build)
        {
            buildingPrefab = true;
            try { return build(); }
            finally { buildingPrefab = false; }
        }

        internal static void LoadLevel(string name)
        {
            Action build;
            if (levels.TryGetValue(name, out build)) LoadScene(build);
            else Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
        }

        internal static AsyncOperation LoadLevelAsync(string name)
        {
            // The level is built whole at the start of the next frame; Unity loads it in the
            // background, often over several frames.
            var op = new AsyncOperation();
            asyncLoads.Add(new KeyValuePair<string, AsyncOperation>(name, op));
            return op;
        }

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

        /// <summary>Runs one frame with the input that is held now.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // Time advances by deltaTime whatever Time.timeScale holds, and WaitForSeconds follows
            // it; in Unity timeScale scales Time.time and Time.deltaTime, and 0 pauses them.
            Time.time += Time.deltaTime;
            Input.NextFrame();
            var loads = asyncLoads.ToList();
            asyncLoads.Clear();
            foreach (var load in loads)
            {
                LoadLevel(load.Key);
                load.Value.isDone = true;
            }
            foreach (Component c in Behaviours())
            {
                if (c.enabledCalled && !c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
            }
            foreach (Component c in Behaviours()) if (c.started && c.enabledCalled) Call(c, "Update");
            foreach (Coroutine co in coroutines.ToList()) Resume(co);
            coroutines.RemoveAll(co => co.done);
            foreach (Component c in Behaviours()) if (c.started && c.enabledCalled) Call(c, "LateUpdate");
            // Trigger messages come after LateUpdate here; Unity runs physics and its trigger
            // messages before Update.
            Physics.UpdateTriggers(touching);
            drawnMeshes.Clear();
            foreach (Camera cam in Live().OfType<Camera>().Where(cam => cam.enabled).ToList())
                foreach (Component c in cam.gameObject.components.ToList())
                    if (c.enabledCalled && c is MonoBehaviour) Call(c, "OnPostRender");
            gui.Clear();
            // OnGUI runs once per frame here; Unity calls it at least twice, for layout and
            // repaint, and again for each input event.
            foreach (Component c in Behaviours()) if (c.enabledCalled) Call(c, "OnGUI");
            clickText = null;
            // Destruction happens after OnPostRender and OnGUI here; Unity finishes it after the
            // update loop, before rendering.
            ProcessDestroys();
        }

        /// <summary>Destroys every scene object and puts the engine back as it starts.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToList()) if (go.transform.parent == null) Destroy(go);
            ProcessDestroys();
            objects.Clear();
            levels.Clear();
            asyncLoads.Clear();
            coroutines.Clear();
            touching.Clear();
            keys.Clear(); buttons.Clear(); mouseButtons.Clear(); axes.Clear();
            mousePosition = Vector3.zero;
            openedUrls.Clear(); drawnMeshes.Clear(); gui.Clear();
            cursor = null; cursorHotspot = Vector2.zero; quitRequested = false; clickText = null;
            Time.time = 0; Time.frameCount = 0; Time.deltaTime = 0.02f;
            Screen.width = 1024; Screen.height = 768;
            GUI.skin = new GUISkin();
            Input.NextFrame();
            Input.NextFrame();
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

        /// <summary>Components on active scene objects.</summary>
        internal static IEnumerable<Object> Live()
        {
            foreach (GameObject go in SceneObjects().Where(o => o.activeInHierarchy))
            {
                yield return go;
                foreach (Component c in go.components.ToList()) yield return c;
            }
        }

        static List<Component> Behaviours()
        {
            return SceneObjects().SelectMany(o => o.components).Where(c => c is MonoBehaviour).ToList();
        }

        internal static void Register(GameObject go) { if (!go.prefab) objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c.gameObject.prefab) return;
            if (pending != null)
            {
                c.loading = true;
                pending.Add(c);
            }
            else Refresh(new[] { c });
        }

        /// <summary>Runs Awake, OnEnable and OnDisable so that each script matches its object's state.</summary>
        internal static void Refresh(IEnumerable<Component> list)
        {
            foreach (Component c in list.ToList())
            {
                GameObject go = c.gameObject;
                Func<bool> live = () => !go.prefab && !c.destroyed && !c.loading && go.activeInHierarchy;
                if (live() && !c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
                bool on = live() && c.awoken && (!(c is Behaviour) || ((Behaviour)c).enabled);
                if (on && !c.enabledCalled)
                {
                    c.enabledCalled = true;
                    Call(c, "OnEnable");
                }
                else if (!on && c.enabledCalled)
                {
                    c.enabledCalled = false;
                    Call(c, "OnDisable");
                }
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!ReferenceEquals(obj, null) && !obj.destroyed && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                if (obj.destroyed) continue;
                var go = obj as GameObject;
                List<Component> comps = go != null ? go.transform.SelfAndDescendantComponents().ToList() : new List<Component> { (Component)obj };
                foreach (Component c in comps)
                {
                    if (c.enabledCalled) { c.enabledCalled = false; Call(c, "OnDisable"); }
                    if (c.awoken) Call(c, "OnDestroy");
                    c.destroyed = true;
                }
                if (go != null)
                {
                    foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.destroyed = true;
                    go.transform.SetParentRaw(null);
                    objects.RemoveAll(o => o.destroyed);
                }
                else ((Component)obj).gameObject.components.Remove((Component)obj);
            }
        }

        #region Messages

        static MethodInfo[] Methods(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo[] found;
            if (!methodCache.TryGetValue(key, out found))
            {
                // The most derived declaration of each arity wins, public or not.
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(l => l.GetParameters().Length == m.GetParameters().Length))
                            list.Add(m);
                methodCache[key] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Calls a message on one script. An exception is printed like Unity prints it.</summary>
        internal static bool Call(Component c, string name, bool hasArg = false, object arg = null)
        {
            if (!(c is MonoBehaviour)) return false;
            MethodInfo[] ms = Methods(c.GetType(), name);
            MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == (hasArg ? 1 : 0)) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator) ((MonoBehaviour)c).StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void LogException(Exception e)
        {
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static void SendMessage(GameObject go, string name, bool hasArg, object arg, SendMessageOptions options)
        {
            if (!go.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in go.components.ToList()) received |= Call(c, name, hasArg, arg);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void Resume(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; return; }
            if (co.lastStep >= Time.frameCount) return;
            if (co.waitFor is WaitForSeconds && Time.time < co.resumeAt) return;
            if (co.waitFor is AsyncOperation && !((AsyncOperation)co.waitFor).isDone) return;
            if (co.waitFor is Coroutine && !((Coroutine)co.waitFor).done) return;
            Step(co);
        }

        static void Step(Coroutine co)
        {
            co.lastStep = Time.frameCount;
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e)
            {
                co.done = true;
                LogException(e);
                return;
            }
            co.waitFor = co.routine.Current;
            var wait = co.waitFor as WaitForSeconds;
            if (wait != null) co.resumeAt = Time.time + wait.seconds;
        }

        #endregion

        #region Serializer and Instantiate

        /// <summary>Gives null public fields of serializable types an empty value, as Unity's serializer does.</summary>
        internal static void FillSerializedDefaults(Component c)
        {
            // Only public fields are filled here; Unity also fills private fields marked
            // SerializeField.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (f.GetValue(c) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t == typeof(GUIStyle)) f.SetValue(c, new GUIStyle());
                else if (t.IsClass && !t.IsAbstract && t.IsSerializable && !typeof(Object).IsAssignableFrom(t)
                         && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System")
                         && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        /// <summary>Copies an object, its children and its components' fields. References that lead
        /// inside the copy point at the copied objects.</summary>
        internal static GameObject Instantiate(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copies = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneTree(original, null, map, copies);
            root.name = original.name + "(Clone)";
            foreach (var pair in copies) CopyFields(pair.Key, pair.Value, map);
            List<Component> all = copies.Select(p => p.Value).ToList();
            foreach (Component c in all) c.loading = pending != null;
            if (pending != null) pending.AddRange(all);
            else Refresh(all);
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> copies)
        {
            bool wasBuilding = buildingPrefab;
            buildingPrefab = false;
            var dst = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            buildingPrefab = wasBuilding;
            if (!src.activeSelf) dst.SetActive(false);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.SetParentRaw(parent);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = dst;
                copy.loading = true;
                dst.components.Add(copy);
                map[c] = copy;
                copies.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, dst.transform, map, copies);
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (engine || f.IsPublic) f.SetValue(dst, Remap(f.GetValue(src), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            if (!ReferenceEquals(obj, null)) { Object to; return map.TryGetValue(obj, out to) ? to : obj; }
            var array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        #endregion
    }
}
