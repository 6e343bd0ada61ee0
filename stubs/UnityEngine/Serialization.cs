// Stand-in of the Unity engine: serialized fields (defaults on AddComponent, the copy Instantiate
// makes) and JsonUtility, which fills them from JSON; an asset field takes its Resources path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	internal static class Serialization
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Assembly engine = typeof(Object).Assembly;

		// スクリプト(このアセンブリの外)の保存されるフィールド: public か [SerializeField]
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(object) && t.Assembly != engine; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) yield return f;
				}
			}
		}

		// エンジン側のコンポーネントの状態: Object/Component/MonoBehaviour の管理用を除く全部
		static IEnumerable<FieldInfo> EngineFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				if (t.Assembly != engine) continue;
				foreach (FieldInfo f in t.GetFields(Fields))
				{
					if (!f.IsInitOnly && !f.IsLiteral) yield return f;
				}
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && t != typeof(string) && !typeof(Object).IsAssignableFrom(t)
				&& t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null
				&& !typeof(Delegate).IsAssignableFrom(t);
		}

		static bool IsList(Type t)
		{
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		}

		internal static void ApplyDefaults(object obj)
		{
			ApplyDefaults(obj, 0);
		}

		static void ApplyDefaults(object obj, int depth)
		{
			// Nested serializable objects get defaults down to depth seven here, and one made at
			// depth eight keeps null fields; Unity's own limit on nesting serializable classes is
			// ten levels.
			if (depth > 7) return;
			foreach (FieldInfo f in SerializedFields(obj.GetType()))
			{
				if (f.GetValue(obj) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(obj, "");
				else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
				else if (IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
				else if (IsSerializableClass(t))
				{
					object inner = Activator.CreateInstance(t);
					ApplyDefaults(inner, depth + 1);
					f.SetValue(obj, inner);
				}
			}
		}

		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			IEnumerable<FieldInfo> fields = SerializedFields(from.GetType()).Concat(EngineFields(from.GetType()));
			foreach (FieldInfo f in fields)
			{
				f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
			if (from is Behaviour b) ((Behaviour)to).enabledFlag = b.enabledFlag;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o)
			{
				object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array src = (Array)v;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map), i);
				return dst;
			}
			if (IsList(t))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) dst.Add(CopyValue(e, map));
				return dst;
			}
			if (IsSerializableClass(t))
			{
				object dst = Activator.CreateInstance(t);
				foreach (FieldInfo f in SerializedFields(t)) f.SetValue(dst, CopyValue(f.GetValue(v), map));
				return dst;
			}
			return v;
		}

		// --- JSON ---

		internal static void Overwrite(JsonElement json, object obj)
		{
			Dictionary<string, FieldInfo> byName = new Dictionary<string, FieldInfo>();
			foreach (FieldInfo f in SerializedFields(obj.GetType()))
			{
				if (!byName.ContainsKey(f.Name)) byName[f.Name] = f;
			}
			foreach (JsonProperty p in json.EnumerateObject())
			{
				FieldInfo f;
				if (!byName.TryGetValue(p.Name, out f)) continue;
				f.SetValue(obj, Read(p.Value, f.FieldType, f.GetValue(obj)));
			}
		}

		static object Read(JsonElement e, Type t, object existing)
		{
			if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
			if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
			if (t == typeof(bool)) return e.ValueKind == JsonValueKind.Number ? e.GetInt32() != 0 : e.GetBoolean();
			if (t.IsPrimitive) return Convert.ChangeType(e.GetDouble(), t);
			if (typeof(Object).IsAssignableFrom(t))
			{
				return e.ValueKind == JsonValueKind.String ? Resources.Load(e.GetString(), t) : null;
			}
			if (t.IsArray)
			{
				List<object> items = e.EnumerateArray().Select(x => Read(x, t.GetElementType(), null)).ToList();
				Array arr = Array.CreateInstance(t.GetElementType(), items.Count);
				for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
				return arr;
			}
			if (IsList(t))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0], null));
				return list;
			}
			object target = existing ?? Activator.CreateInstance(t);
			if (!t.IsValueType && existing == null) ApplyDefaults(target);
			if (t.IsValueType)
			{
				foreach (JsonProperty p in e.EnumerateObject())
				{
					FieldInfo f = t.GetField(p.Name, BindingFlags.Instance | BindingFlags.Public);
					if (f != null) f.SetValue(target, Read(p.Value, f.FieldType, f.GetValue(target)));
				}
				return target;
			}
			Overwrite(e, target);
			return target;
		}
	}

	public static class JsonUtility
	{
		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				Serialization.Overwrite(doc.RootElement, objectToOverwrite);
			}
		}
	}
}
