// Stand-in for the Unity engine (not Unity's code): the player loop that a host drives. It keeps the
// scene, sends the scripts their messages, runs frames, coroutines and invokes, and loads levels
// through the builders the host registers.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Type = System.Type;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every Frame adds exactly this much real time, unlike a Unity player, whose frame length
		/// varies with load.
		/// </summary>
		public const float FrameTime = 0.02f;

		static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static int pendingLevel = -1;

		/// <summary>Makes the objects of a level, as a loaded scene holds them.</summary>
		public static System.Action<int> LevelBuilder;
		/// <summary>Where Debug.Log lines and the plugin's calls go as they come.</summary>
		public static System.Action<string> Output = System.Console.WriteLine;
		public static readonly List<string> Log = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }
		internal static double time, realTime;

		class Invocation { public MonoBehaviour owner; public string method; public double at; public float repeat; }

		internal static IEnumerable<GameObject> Scene() { return scene.ToArray(); }

		/// <summary>Host: a scene object by name, active or not.</summary>
		public static GameObject FindAny(string name) { return scene.Find(go => go.name == name); }

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Output != null) Output(line);
		}

		/// <summary>A fresh world, as a newly started player: no objects, time zero, level -1.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) DestroyNow(go);
			scene.Clear(); kept.Clear(); toDestroy.Clear(); coroutines.Clear(); invokes.Clear();
			time = realTime = 0;
			FrameCount = 0;
			pendingLevel = -1;
			QuitRequested = false;
			Log.Clear();
			Time.timeScale = 1;
			AudioListener.pause = false;
			Application.loadedLevel = -1;
			Screen.orientation = ScreenOrientation.Portrait;
			Input.Clear();
			Physics.Clear();
			GUI.ClearInput();
			GUI.skin = null;
			// A fixed seed makes every reset replay the same random numbers, whereas a Unity
			// player does not start from one fixed seed.
			Random.InitState(12345);
		}

		/// <summary>Runs the action with waking held back, then wakes what it made, as a scene loads.</summary>
		public static void Build(System.Action make)
		{
			building++;
			try { make(); }
			finally
			{
				building--;
				if (building == 0)
					foreach (GameObject go in scene.ToArray()) if (go.transform.parent == null) Refresh(go);
			}
		}

		/// <summary>Loads a level at once: what DontDestroyOnLoad did not keep goes, the level's builder runs.</summary>
		public static void LoadLevel(int level)
		{
			pendingLevel = -1;
			foreach (GameObject go in scene.ToArray())
				if (go.transform.parent == null && !kept.Contains(go)) DestroyNow(go);
			Physics.Clear();
			Application.loadedLevel = level;
			Build(() => { if (LevelBuilder != null) LevelBuilder(level); });
		}

		internal static void RequestLoad(int level) { pendingLevel = level; }

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			FrameCount++;
			float dt = FrameTime * Time.timeScale;
			Time.deltaTime = dt;
			time += dt;
			realTime += FrameTime;
			SendStarts();
			// FixedUpdate and the physics step run once per frame with the frame's scaled time,
			// unlike Unity, which runs them on their own fixed step, zero or more times a frame.
			if (Time.timeScale > 0)
			{
				Send("FixedUpdate");
				Physics.Step(dt);
			}
			SendStarts();
			Send("Update");
			RunCoroutines();
			RunInvokes();
			AudioSource.Advance(FrameTime);
			GUI.BeginPass();
			Send("OnGUI");
			GUI.EndPass();
			Input.Clear();
			foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
			toDestroy.Clear();
			if (pendingLevel >= 0) LoadLevel(pendingLevel);
		}

		public static void Run(float seconds)
		{
			int frames = Mathf.RoundToInt(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		internal static void Register(GameObject go)
		{
			scene.Add(go);
		}

		/// <summary>Makes a prefab: kept out of the scene, never woken, never found.</summary>
		internal static void MakeAsset(GameObject go)
		{
			go.asset = true;
			scene.Remove(go);
			foreach (Transform child in go.transform.children) MakeAsset(child.gameObject);
		}

		internal static void Keep(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			if (go == null) return;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			kept.Add(go);
		}

		// ---- waking, enabling and disabling ----

		/// <summary>Brings an object and its children in line with whether they are active now.</summary>
		internal static void Refresh(GameObject go)
		{
			if (go == null || go.asset) return;
			bool shouldLive = go.activeInHierarchy && (building == 0 || go.live);
			if (shouldLive && !go.live) go.live = true;
			if (go.live)
			{
				foreach (Component c in go.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || c.destroyed) continue;
					bool on = shouldLive && b.isEnabled;
					MonoBehaviour mb = b as MonoBehaviour;
					if (shouldLive && mb != null && !mb.awoken)
					{
						mb.awoken = true;
						Call(mb, "Awake", null);
					}
					if (on && !b.enableSent && go.live)
					{
						b.enableSent = true;
						b.EngineEnable();
						if (mb != null) Call(mb, "OnEnable", null);
					}
					else if (!on && b.enableSent)
					{
						b.enableSent = false;
						b.EngineDisable();
						if (mb != null) Call(mb, "OnDisable", null);
						if (!shouldLive && mb != null) StopCoroutines(mb, null);
					}
				}
			}
			if (!shouldLive) go.live = false;
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		static void SendStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (GameObject go in scene.ToArray())
				{
					if (!go.live) continue;
					foreach (Component c in go.components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb == null || mb.started || !mb.enableSent || !go.live) continue;
						mb.started = true;
						any = true;
						object result = Call(mb, "Start", null);
						if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result, null);
					}
				}
				if (!any) return;
			}
		}

		static void Send(string message)
		{
			foreach (GameObject go in scene.ToArray())
			{
				if (!go.live) continue;
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && mb.started && mb.enableSent && go.live && !mb.destroyed) Call(mb, message, null);
				}
			}
		}

		/// <summary>Sends a message with one argument to every script of an active object.</summary>
		internal static void SendMessage(GameObject go, string message, object arg)
		{
			if (!go.live) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.enableSent && go.live) Call(mb, message, arg);
			}
		}

		static MethodInfo Find(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message by name whatever its access; an exception is logged and the loop goes on.</summary>
		internal static object Call(Behaviour target, string name, object arg)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			try
			{
				return m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Print("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException);
				return null;
			}
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner, methodName = name };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (System.Exception e) { Print("Exception in coroutine " + co.owner.GetType().Name + ": " + e); more = false; }
			if (!more) { co.done = true; return; }
			co.resumeFrame = FrameCount + 1;
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.resumeAt = wait != null ? time + wait.seconds - 1e-6 : 0;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.live) { co.done = true; continue; }
				Coroutine inner = co.routine.Current as Coroutine;
				if (inner != null && !inner.done) continue;
				if (FrameCount >= co.resumeFrame && time >= co.resumeAt) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == owner && (name == null || co.methodName == name)) co.done = true;
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = time + delay - 1e-6, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner)
		{
			invokes.RemoveAll(i => i.owner == owner);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (time < inv.at) continue;
				if (inv.repeat < 0) invokes.Remove(inv);
				else inv.at += System.Math.Max(inv.repeat, FrameTime);
				Call(inv.owner, inv.method, null);
			}
		}

		// ---- destroying and copying ----

		internal static void Destroy(Object obj)
		{
			if (obj != null && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				if (c is Behaviour && ((Behaviour)c).enableSent) { ((Behaviour)c).isEnabled = false; Refresh(c.gameObject); }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			go.selfActive = false;
			Refresh(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			scene.Remove(go);
			kept.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		/// <summary>Copies an object with its whole hierarchy; references inside it point at the copy.</summary>
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(source, map);
			foreach (Object made in map.Values)
			{
				Component c = made as Component;
				if (c == null) continue;
				foreach (FieldInfo f in Fields(c.GetType()))
				{
					object value = f.GetValue(c);
					Object o = value as Object;
					if (!ReferenceEquals(o, null) && map.ContainsKey(o)) f.SetValue(c, map[o]);
					else if (value is Object[])
					{
						Object[] array = (Object[])((Object[])value).Clone();
						for (int i = 0; i < array.Length; i++)
							if (!ReferenceEquals(array[i], null) && map.ContainsKey(array[i])) array[i] = map[array[i]];
						f.SetValue(c, array);
					}
				}
			}
			copy.transform.parentTransform = null;
			copy.transform.localPos = position;
			copy.transform.localRot = rotation;
			copy.name = source.name + "(Clone)";
			Refresh(copy);
			return original is Component ? (Object)copy.GetComponent(original.GetType()) : copy;
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.tag = source.tag;
			copy.selfActive = source.selfActive;
			map[source] = copy;
			foreach (Component c in source.components)
			{
				Component cc = (Component)System.Activator.CreateInstance(c.GetType(), true);
				foreach (FieldInfo f in Fields(c.GetType())) f.SetValue(cc, f.GetValue(c));
				if (c is Behaviour) ((Behaviour)cc).isEnabled = ((Behaviour)c).isEnabled;
				cc.Cloned();
				copy.Attach(cc);
				map[c] = cc;
			}
			Register(copy);
			foreach (Transform child in source.transform.children)
			{
				Transform copied = CopyTree(child.gameObject, map).transform;
				copied.parentTransform = copy.transform;
				copy.transform.children.Add(copied);
			}
			return copy;
		}

		/// <summary>The fields a component's own classes declare, below the engine's bookkeeping.</summary>
		static IEnumerable<FieldInfo> Fields(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}
	}
}
