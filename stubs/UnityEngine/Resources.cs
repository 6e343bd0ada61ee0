// Stand-in of the Unity engine: Resources and the assets it loads. Text files under Resources/ beside
// the running assembly are TextAssets, .png files Texture2Ds; a path with no file (the prefabs and art
// are not in the repository) gives a blank placeholder named after its last segment.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		string content;

		public TextAsset(string text)
		{
			content = text;
		}

		public string text { get { return content; } }
	}

	public class Texture : Object
	{
		public int width;
		public int height;
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture2D : Texture
	{
		public TextureFormat format;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
		}

		// 描画がないので何もしない
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		/// <summary>
		/// Nothing is uploaded; Unity's Apply copies changed pixels to the GPU texture.
		/// </summary>
		public void Apply()
		{
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public static class Resources
	{
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		static readonly string[] textExtensions = { ".csv", ".txt", ".json", ".bytes", ".xml" };

		internal static string Root
		{
			get { return Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources"); }
		}

		internal static void Reset()
		{
			cache.Clear();
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type kind = systemTypeInstance;
			string key = kind.Name + ":" + path;
			Object found;
			if (cache.TryGetValue(key, out found) && found) return found;
			found = LoadFile(path, kind);
			// 型なしの Load もプレハブは Load<GameObject> と同じもの
			if (found == null && kind == typeof(Object)) return Load(path, typeof(GameObject));
			if (found == null) found = Placeholder(path, kind);
			if (found != null) cache[key] = found;
			return found;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return new T[0];
			return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct()
				.Select(n => Load(path.TrimEnd('/') + "/" + n, typeof(T))).OfType<T>().ToArray();
		}

		static Object LoadFile(string path, Type kind)
		{
			string file = Path.Combine(Root, path);
			string name = Path.GetFileName(path);
			if (kind == typeof(Object) || kind == typeof(TextAsset))
			{
				foreach (string ext in textExtensions)
				{
					if (File.Exists(file + ext))
					{
						TextAsset asset = new TextAsset(File.ReadAllText(file + ext));
						asset.name = name;
						return asset;
					}
				}
			}
			if (File.Exists(file + ".png") && (kind == typeof(Object) || typeof(Texture).IsAssignableFrom(kind) || kind == typeof(Sprite)))
			{
				// A found .png becomes a 1 by 1 texture with no pixels read; Unity gives the
				// image's real width and height.
				Texture2D tex = new Texture2D(1, 1);
				tex.name = name;
				if (kind != typeof(Sprite)) return tex;
				Sprite sprite = new Sprite();
				sprite.name = name;
				return sprite;
			}
			return null;
		}

		static Object Placeholder(string path, Type kind)
		{
			string name = path.Split('/').Last();
			Object asset;
			if (kind == typeof(GameObject))
			{
				GameObject prefab = new GameObject(name, true, true);
				prefab.lenient = true;
				asset = prefab;
			}
			else if (kind == typeof(TextAsset)) return null;
			else if (kind == typeof(Texture) || kind == typeof(Texture2D)) asset = new Texture2D(1, 1);
			else asset = (Object)Activator.CreateInstance(kind, true);
			asset.name = name;
			return asset;
		}
	}
}
