// Stand-in of the iOS native plug-in's singleton base, ISN_Singleton<T>, as the game's scripts call it
// (Instance and instance). Written from those callers. The one instance lives on its own GameObject, so
// it (and the plug-in state kept on it) goes with the engine's reset and a fresh boot gets a fresh one.
using UnityEngine;

public abstract class ISN_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T current;

	public static T Instance
	{
		get
		{
			if (current == null)
			{
				GameObject holder = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(holder);
				current = holder.AddComponent<T>();
			}
			return current;
		}
	}

	public static T instance
	{
		get { return Instance; }
	}

	// The instance if one is alive, else null (for taking a handler off without making one).
	protected static T Live
	{
		get { return current == null ? null : current; }
	}
}
