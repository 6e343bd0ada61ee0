// Stand-in of the iOS native plug-in's singleton base, ISN_Singleton<T>, as the game's scripts call it
// (Instance and instance). Written from those callers. It works as the Android one, SA_Singleton<T>:
// the one instance lives on its own GameObject and goes with the engine's reset.

public abstract class ISN_Singleton<T> : SA_Singleton<T> where T : UnityEngine.MonoBehaviour
{
}
