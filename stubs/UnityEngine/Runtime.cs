// Stand-in of the Unity engine: the player loop behind the scripts (lifecycle messages, frames,
// coroutines, deferred Destroy, Instantiate's copy of a hierarchy, a plain physics step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			scripts.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static IEnumerable<GameObject> SceneObjects()
		{
			// 根から深さ優先: Unity の階層の順
			foreach (GameObject root in objects.Where(o => o.InScene && o.transformRef.parentRef == null).ToList())
			{
				foreach (GameObject go in Walk(root)) yield return go;
			}
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transformRef.children.ToList())
			{
				foreach (GameObject g in Walk(child.gameObject)) yield return g;
			}
		}

		internal static void MarkAsset(GameObject go)
		{
			foreach (GameObject g in Walk(go)) g.isAsset = true;
		}

		internal static void MarkLenient(GameObject go)
		{
			foreach (GameObject g in Walk(go)) g.lenient = true;
		}

		// --- lifecycle ---

		internal static bool Live(Component c)
		{
			return !c.destroyed && c.owner != null && c.owner.InScene && c.owner.activeInHierarchy;
		}

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			scripts.Add(mb);
			if (Live(mb)) Wake(mb);
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallMethod(mb, "Awake", null);
			}
			if (mb.enabledFlag && !mb.onEnableCalled && Live(mb))
			{
				mb.onEnableCalled = true;
				CallMethod(mb, "OnEnable", null);
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.onEnableCalled)
			{
				mb.onEnableCalled = false;
				CallMethod(mb, "OnDisable", null);
			}
		}

		internal static void HierarchyActivationChanged(GameObject go, bool active)
		{
			if (!go.InScene) return;
			foreach (GameObject g in Walk(go))
			{
				if (g.activeInHierarchy != active) continue;
				foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
				{
					if (mb.destroyed) continue;
					if (active) Wake(mb); else Sleep(mb);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null || !Live(mb)) return;
			if (mb.enabledFlag) Wake(mb); else Sleep(mb);
		}

		internal static bool CallMethod(object target, string methodName, object value)
		{
			MethodInfo best = null;
			object[] bestArgs = null;
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (m.Name != methodName) continue;
					ParameterInfo[] ps = m.GetParameters();
					object[] args;
					if (ps.Length == 0) args = new object[0];
					else if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) args = new object[] { value };
					else continue;
					// 引数の数が合うものを先に
					if (best == null || (args.Length == 1) == (value != null)) { best = m; bestArgs = args; }
				}
				if (best != null) break;
			}
			if (best == null) return false;
			try
			{
				best.Invoke(target, bestArgs);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		// --- frames ---

		internal static void Frame()
		{
			Time.Advance();
			RunStarts();
			foreach (MonoBehaviour mb in scripts.ToList())
			{
				if (mb.started && mb.enabledFlag && Live(mb)) CallMethod(mb, "Update", null);
			}
			RunStarts();
			StepCoroutines(false);
			// Gravity and velocity move bodies once per frame after Update, with that frame's
			// deltaTime and no collisions, and no script's FixedUpdate or LateUpdate is called;
			// Unity steps physics at a fixed timestep before Update, possibly several times a
			// frame.
			StepPhysics();
			StepCoroutines(true);
			ProcessDestroyQueue();
		}

		static void RunStarts()
		{
			bool any = true;
			while (any)
			{
				any = false;
				foreach (MonoBehaviour mb in scripts.ToList())
				{
					if (mb.started || !mb.enabledFlag || !Live(mb)) continue;
					mb.started = true;
					any = true;
					CallMethod(mb, "Start", null);
				}
			}
		}

		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		static void StepPhysics()
		{
			float dt = Time.deltaTime;
			foreach (GameObject go in SceneObjects().ToList())
			{
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = (Rigidbody)go.GetComponentNoCreate(typeof(Rigidbody));
				if (rb == null) continue;
				if (rb.useGravity) rb.velocity += gravity * dt;
				go.transform.position += rb.velocity * dt;
			}
		}

		// --- coroutines ---

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			// The first step runs even when the owner's GameObject is inactive; Unity refuses to
			// start a coroutine there and logs an error.
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					coroutines.Remove(co);
					continue;
				}
				// Every yielded value other than WaitForEndOfFrame, a yielded Coroutine included,
				// resumes the routine on the next frame; Unity waits for a yielded Coroutine to
				// finish first.
				bool atEnd = co.waiting is WaitForEndOfFrame;
				if (atEnd != endOfFrame) continue;
				Advance(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		static void Advance(Coroutine co)
		{
			try
			{
				if (co.routine.MoveNext())
				{
					co.waiting = co.routine.Current;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			co.done = true;
		}

		// --- destroy ---

		internal static void ScheduleDestroy(Object obj, float t)
		{
			if (obj.pendingDestroy) return;
			obj.pendingDestroy = true;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void ProcessDestroyQueue()
		{
			foreach (KeyValuePair<Object, float> entry in destroyQueue.ToList())
			{
				if (entry.Value > Time.time + 1e-4f) continue;
				destroyQueue.Remove(entry);
				DestroyNow(entry.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (GameObject g in Walk(go).Reverse().ToList())
				{
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go.transformRef.parentRef != null) go.transformRef.parentRef.children.Remove(go.transformRef);
			}
			else if (obj is Transform tr)
			{
				// Destroying a Transform destroys its whole GameObject here; Unity refuses to
				// destroy a Transform component and logs an error.
				DestroyNow(tr.gameObject);
			}
			else if (obj is Component comp)
			{
				DestroyComponent(comp);
				comp.owner.components.Remove(comp);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null)
			{
				Sleep(mb);
				if (mb.awoken) CallMethod(mb, "OnDestroy", null);
				scripts.Remove(mb);
			}
			c.destroyed = true;
		}

		// --- Instantiate ---

		internal static Object Clone(Object original, Transform parent, bool worldStays, Action<Transform> place)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			List<Component> sources = new List<Component>();
			GameObject copy = CopyTree(source, map, sources);
			copy.name = source.name + "(Clone)";
			if (place != null) place(copy.transform);
			if (parent != null) copy.transform.SetParent(parent, worldStays);
			foreach (Component from in sources) Serialization.CopyFields(from, map[from], map);
			List<MonoBehaviour> copies = sources.Select(c => map[c]).OfType<MonoBehaviour>().ToList();
			scripts.AddRange(copies);
			foreach (MonoBehaviour mb in copies)
			{
				if (Live(mb)) Wake(mb);
			}
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<Component> sources)
		{
			GameObject copy = new GameObject(source.name, false, source.transformRef is RectTransform);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			copy.lenient = source.lenient;
			map[source] = copy;
			map[source.transformRef] = copy.transformRef;
			copy.transformRef.localPosition = source.transformRef.localPosition;
			copy.transformRef.localRotation = source.transformRef.localRotation;
			copy.transformRef.localScale = source.transformRef.localScale;
			if (source.transformRef is RectTransform srt)
			{
				RectTransform crt = (RectTransform)copy.transformRef;
				crt.offsetMin = srt.offsetMin;
				crt.offsetMax = srt.offsetMax;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				map[c] = cc;
				sources.Add(c);
			}
			foreach (Transform child in source.transformRef.children.ToList())
			{
				if (child.destroyed) continue;
				GameObject cc = CopyTree(child.gameObject, map, sources);
				cc.transformRef.parentRef = copy.transformRef;
				copy.transformRef.children.Add(cc.transformRef);
			}
			return copy;
		}
	}
}
