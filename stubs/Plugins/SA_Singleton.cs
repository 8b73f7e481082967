// Stand-in for the sign-in plug-ins' shared parts: the self-making singleton base and the status bar text.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	static SA_Singleton()
	{
		EngineHost.OnReset += () => _instance = null;
	}

	public static T instance
	{
		get
		{
			if (!_instance)
			{
				GameObject go = new GameObject(typeof(T).Name);
				_instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return _instance;
		}
	}

	public static T Instance { get { return instance; } }
}

public static class SA_StatusBar
{
	public static string text = "";
}
