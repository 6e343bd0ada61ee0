// Stand-in of the Unity engine: Object, Component, Behaviour, MonoBehaviour, GameObject.
// Written for the game's scripts to run without Unity; Unity's behaviour for the members they call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal bool pendingDestroy;
		string objectName = "";

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			if (other == null) return IsNull(this);
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			Runtime.ScheduleDestroy(obj, t);
		}

		/// <summary>
		/// Destroys prefab assets too; Unity refuses to destroy an asset with DestroyImmediate
		/// unless allowDestroyingAssets is true.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			Runtime.DestroyNow(obj);
		}

		/// <summary>
		/// Does nothing here; in Unity it keeps the root object alive when a new scene is loaded.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static Object Instantiate(Object original)
		{
			return Runtime.Clone(original, null, false, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Runtime.Clone(original, null, false, t => { t.position = position; t.rotation = rotation; });
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponentNoCreate(type);
				if (c != null) return c;
			}
			return null;
		}

	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				Runtime.EnabledChanged(this);
			}
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver,
		DontRequireReceiver
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
		internal bool onEnableCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Runtime.StartCoroutine(this, routine);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform transformRef;
		internal bool activeFlag = true;
		// 資産(プレハブ)はシーンに入らない: スクリプトは動かず、Find にも見えない
		internal bool isAsset;
		// プレースホルダーのプレハブとそのインスタンス: 足りない子とコンポーネントを作って答える
		internal bool lenient;

		/// <summary>
		/// Any string is accepted as a tag here; Unity throws when the tag is not defined in the
		/// tag manager.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset, bool rect = false)
		{
			this.name = name;
			isAsset = asset;
			Transform t = rect ? new RectTransform() : new Transform();
			t.owner = this;
			transformRef = t;
			components.Add(t);
			Runtime.Register(this);
		}

		public Transform transform { get { return transformRef; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeFlag) return false;
				Transform p = transformRef.parentRef;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		internal bool InScene { get { return !isAsset && !destroyed; } }

		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			bool before = activeInHierarchy;
			activeFlag = value;
			bool after = activeInHierarchy;
			if (before != after) Runtime.HierarchyActivationChanged(this, after);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			// Transform は作る時に決まる(RectTransform はコンストラクタで頼む)
			if (typeof(Transform).IsAssignableFrom(type)) return transformRef;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			Serialization.ApplyDefaults(c);
			components.Add(c);
			Runtime.ComponentAdded(c);
			return c;
		}

		internal Component GetComponentNoCreate(Type type)
		{
			foreach (Component c in components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			}
			return null;
		}

		public Component GetComponent(Type type)
		{
			Component c = GetComponentNoCreate(type);
			// On a lenient object a missing non-abstract component type is added and returned,
			// waking a script as AddComponent does; Unity's GetComponent never adds a component
			// and returns null instead.
			if (c == null && lenient && !destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				c = AddComponent(type);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return components.Where(c => !c.destroyed).OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(this, found);
			return found.ToArray();
		}

		static void CollectInChildren<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy && go.InScene) return;
			found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			foreach (Transform child in go.transformRef.children.ToList()) CollectInChildren(child.gameObject, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy || isAsset)
			{
				foreach (Component c in components.ToList())
				{
					if (c is MonoBehaviour && !c.destroyed)
					{
						received |= Runtime.CallMethod(c, methodName, value);
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool fromRoot = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Runtime.SceneObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (fromRoot && go.transformRef.parentRef != null) continue;
				Transform t = go.transformRef;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					t = t.children.FirstOrDefault(c => c.gameObject.name == parts[i] && c.gameObject.activeInHierarchy);
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Runtime.SceneObjects().Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waiting;
		internal bool done;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Method)]
	public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
	{
	}
}
