// Stand-in for the Unity player itself, not a Unity API: it runs frames (Start, FixedUpdate,
// Update, coroutines, Invoke, end of frame), loads the registered scene builders, keeps prefab
// templates out of the scene, and resets everything between tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Unscaled seconds that one frame lasts.
        /// </summary>
        public const float FrameTime = 0.02f;

        /// <summary>
        /// Every line that Debug.Log wrote since the last Reset.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Exceptions that scripts threw in engine messages since the last Reset; like Unity, the
        /// host logs them and goes on.
        /// </summary>
        public static int Errors;

        /// <summary>
        /// Set by Application.Quit: the player ends at the end of that frame.
        /// </summary>
        public static bool Quitting { get; internal set; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Component> pendingAwake = new List<Component>();
        static readonly SortedDictionary<int, KeyValuePair<string, Action>> scenes = new SortedDictionary<int, KeyValuePair<string, Action>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly List<Action> resets = new List<Action>();
        static int deferring;
        static int frameCount;
        static int pendingLoad = -1;
        static float fixedTime;
        static bool temporaryData;

        class InvokeCall
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeatRate;
        }

        /// <summary>
        /// Clears every object, scene, coroutine, PlayerPrefs key and stand-in state, and gives
        /// persistentDataPath a new empty folder; or, given the player's data folder, keeps it and
        /// reads the PlayerPrefs saved there.
        /// </summary>
        public static void Reset(string dataFolder = null)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            pendingAwake.Clear();
            scenes.Clear();
            Log.Clear();
            Errors = 0;
            Quitting = false;
            deferring = 0;
            frameCount = 0;
            pendingLoad = -1;
            fixedTime = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.fixedDeltaTime = 0.02f;
            // Every Reset reseeds Random with 0, so each run draws the same sequence, whereas
            // Unity's player starts from a varying seed.
            Random.generator = new System.Random(0);
            PlayerPrefs.DeleteAll();
            Camera.current = null;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
            RenderSettings.fogColor = new Color(0.5f, 0.5f, 0.5f);
            RenderSettings.skybox = new Material();
            Application.loadedLevel = -1;
            Application.loadedLevelName = "";
            if (temporaryData) Directory.Delete(Application.persistentDataPath, true);
            temporaryData = dataFolder == null;
            Application.persistentDataPath = dataFolder ?? Path.Combine(Path.GetTempPath(), "unity-stand-in", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Application.persistentDataPath);
            // PlayerPrefs live in a plain text file inside the data folder, where Unity keeps them
            // in a platform store such as the Windows registry.
            if (dataFolder != null) PlayerPrefs.Read(PrefsFile);
            foreach (Action reset in resets) reset();
        }

        /// <summary>
        /// Writes the PlayerPrefs into the player's data folder, as the player does when the game ends.
        /// </summary>
        public static void SavePlayerPrefs()
        {
            PlayerPrefs.Write(PrefsFile);
        }

        static string PrefsFile
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        /// <summary>
        /// Registers the builder that creates a scene's objects, under its build index.
        /// </summary>
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);
        }

        /// <summary>
        /// Loads the first scene as the player does at launch: no OnLevelWasLoaded.
        /// </summary>
        public static void Start(string sceneName)
        {
            LoadNow(IndexOf(sceneName), false);
        }

        /// <summary>
        /// Marks an object built outside any scene as a prefab template: it gets no messages and is
        /// not found, until Instantiate copies it into the scene.
        /// </summary>
        public static GameObject Prefab(GameObject template)
        {
            template.template = true;
            return template;
        }

        /// <summary>
        /// Runs build as a scene load does: components get Awake and OnEnable once it is done, with
        /// the fields it set.
        /// </summary>
        public static void Build(Action build)
        {
            deferring++;
            try { build(); }
            finally { deferring--; }
            while (pendingAwake.Count > 0)
            {
                Component[] batch = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (Component c in batch)
                    if (!c.awoken && c.gameObject.InScene && c.gameObject.activeInHierarchy) Enable(c);
            }
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !Quitting; i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            // Every frame lasts exactly FrameTime, scaled by timeScale, however long the scripts
            // take; Unity's frames follow real elapsed time.
            float delta = FrameTime * Time.timeScale;
            Time.time += delta;
            foreach (Component c in Updatable().Where(c => !c.started))
            {
                c.started = true;
                Call(c, "Start");
            }
            fixedTime += delta;
            for (int steps = 0; Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f && steps < 50; steps++)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Component c in Updatable()) Call(c, "FixedUpdate");
                // Bodies move by velocity alone, with no gravity, drag or collisions, whereas a
                // Unity Rigidbody falls under gravity by default.
                foreach (Rigidbody body in LiveComponents().OfType<Rigidbody>())
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
            }
            Time.deltaTime = delta;
            foreach (Component c in Updatable().Where(c => c.started)) Call(c, "Update");
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && !co.atEndOfFrame && (co.waitFor != null ? co.waitFor.done : frameCount >= co.resumeFrame && Time.time >= co.resumeAt - 1e-4f))
                    Step(co);
            foreach (InvokeCall call in invokes.ToArray())
            {
                if (call.owner.destroyed) invokes.Remove(call);
                else if (Time.time >= call.at - 1e-4f)
                {
                    if (call.repeatRate > 0) call.at += call.repeatRate;
                    else invokes.Remove(call);
                    Call(call.owner, call.method);
                }
            }
            // End-of-frame coroutines resume here, before the camera pass below; in Unity they
            // resume only after every camera has rendered.
            foreach (Coroutine co in coroutines.ToArray())
                if (!co.done && co.atEndOfFrame) Step(co);
            // Every enabled camera calls OnWillRenderObject on every active object with an enabled
            // Renderer, seen or not; Unity calls it only when the object is visible to that
            // camera.
            foreach (Camera camera in LiveComponents().OfType<Camera>().Where(c => c.enabled).ToArray())
            {
                Camera.current = camera;
                foreach (GameObject g in LiveObjects().Where(g => g.components.OfType<Renderer>().Any(r => r.enabled)))
                    g.components.ToList().ForEach(c => Call(c, "OnWillRenderObject"));
                Camera.current = null;
            }
            DestroyQueued();
            if (pendingLoad >= 0) LoadNow(pendingLoad, true);
        }

        internal static void RequestLoad(string sceneName)
        {
            int index = IndexOf(sceneName);
            if (index < 0) Debug.Log("Scene '" + sceneName + "' couldn't be loaded: it is not in the build");
            else pendingLoad = index;
        }

        internal static void RequestLoad(int buildIndex)
        {
            pendingLoad = buildIndex;
        }

        static int IndexOf(string sceneName)
        {
            foreach (var scene in scenes)
                if (scene.Value.Key == sceneName) return scene.Key;
            return -1;
        }

        static void LoadNow(int index, bool announce)
        {
            pendingLoad = -1;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.keptOnLoad).ToArray())
                DestroyNow(g);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].Key;
            Build(scenes[index].Value);
            DestroyQueued();
            if (announce)
                foreach (Component c in LiveComponents()) Call(c, "OnLevelWasLoaded", index);
        }

        /// <summary>
        /// The first scene object with that name, active or not.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Inactive objects are found too, while Unity's GameObject.Find returns active objects
            // only.
            return objects.FirstOrDefault(g => g.InScene && g.name == name);
        }

        internal static void Register(GameObject g)
        {
            objects.Add(g);
        }

        internal static List<GameObject> LiveObjects()
        {
            return objects.Where(g => g.InScene && g.activeInHierarchy).ToList();
        }

        internal static List<Component> LiveComponents()
        {
            return LiveObjects().SelectMany(g => g.components).ToList();
        }

        static IEnumerable<Component> Updatable()
        {
            return LiveComponents().Where(IsLive);
        }

        static bool IsLive(Component c)
        {
            return c.gameObject.InScene && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        internal static void ComponentAdded(Component c)
        {
            if (deferring > 0) pendingAwake.Add(c);
            else if (c.gameObject.InScene && c.gameObject.activeInHierarchy) Enable(c);
        }

        static void Enable(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (IsLive(c)) Call(c, "OnEnable");
        }

        internal static void ActivationChanged(Dictionary<GameObject, bool> before)
        {
            foreach (var pair in before)
            {
                GameObject g = pair.Key;
                if (deferring > 0 || !g.InScene || g.activeInHierarchy == pair.Value) continue;
                foreach (Component c in g.components.ToArray())
                {
                    if (g.activeInHierarchy) Enable(c);
                    else
                    {
                        if (c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable");
                        StopCoroutines(c);
                    }
                }
            }
        }

        /// <summary>
        /// Copies a GameObject with its children and components. References that point inside the
        /// copied hierarchy are pointed at the copies, as Unity does.
        /// </summary>
        internal static GameObject Clone(GameObject original, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map)
            {
                if (!(pair.Value is Component c) || c is Transform) continue;
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(c);
                        // Only fields typed as Object or Object[] are repointed; a List of
                        // references keeps pointing at the originals, where Unity also repoints
                        // serialized lists.
                        if (value is Object o && map.TryGetValue(o, out Object mapped)) field.SetValue(c, mapped);
                        else if (value is Object[] array && array.Any(e => e is object && map.ContainsKey(e)))
                        {
                            var remapped = (Object[])array.Clone();
                            for (int i = 0; i < remapped.Length; i++)
                                if (remapped[i] is object && map.TryGetValue(remapped[i], out Object m)) remapped[i] = m;
                            field.SetValue(c, remapped);
                        }
                    }
                }
            }
            place?.Invoke(copy.transform);
            foreach (Transform t in copy.transform.Subtree())
                if (t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components.ToArray()) ComponentAdded(c);
            return copy;
        }

        static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, activeSelfFlag = original.activeSelfFlag };
            copy.transform.parent = parent;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var component = (Component)c.CloneAsset();
                component.gameObject = copy;
                component.awoken = component.started = false;
                component.OnCloned();
                copy.components.Add(component);
                map[c] = component;
            }
            foreach (Transform child in original.transform.children.ToArray())
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform t in g.transform.Subtree().ToArray())
                    foreach (Component c in t.gameObject.components.ToArray()) DestroyComponent(c);
                foreach (Transform t in g.transform.Subtree().ToArray())
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
                g.transform.parent?.children.Remove(g.transform);
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c.awoken && IsLive(c)) Call(c, "OnDisable");
            if (c.awoken) Call(c, "OnDestroy");
            StopCoroutines(c);
            CancelInvokes(c);
            c.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner, routine = routine };
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                // This is a plain log line and does not count in Errors, whereas Unity reports it
                // as an error.
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more)
            {
                co.done = true;
                coroutines.Remove(co);
                return;
            }
            object yielded = co.routine.Current;
            // Any yielded value other than WaitForSeconds, WaitForEndOfFrame or a Coroutine just
            // waits one frame as null does, so Unity's other yield instructions get no timing of
            // their own here.
            co.resumeFrame = frameCount + 1;
            co.resumeAt = yielded is WaitForSeconds wait ? Time.time + wait.seconds : float.MinValue;
            co.atEndOfFrame = yielded is WaitForEndOfFrame;
            co.waitFor = yielded as Coroutine;
        }

        static void StopCoroutines(Component owner)
        {
            foreach (Coroutine co in coroutines.Where(co => co.owner == owner).ToArray())
            {
                co.done = true;
                coroutines.Remove(co);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeatRate)
        {
            invokes.Add(new InvokeCall { owner = owner, method = method, at = Time.time + time, repeatRate = repeatRate });
        }

        internal static void CancelInvokes(Component owner)
        {
            invokes.RemoveAll(call => call.owner == owner);
        }

        /// <summary>
        /// Calls a message by name whatever its access; an IEnumerator result runs as a coroutine.
        /// </summary>
        internal static void Call(Component c, string method, params object[] args)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m == null) return;
            try
            {
                object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
                if (result is IEnumerator routine && c is MonoBehaviour owner) StartCoroutine(owner, routine);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != null && t != typeof(Object); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                             .FirstOrDefault(m => m.Name == name);
                methods[key] = found;
            }
            return found;
        }

        static void Report(Exception e)
        {
            Errors++;
            // Only the first stack-trace line is logged, where Unity logs the whole trace.
            Debug.Log(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }
    }
}
