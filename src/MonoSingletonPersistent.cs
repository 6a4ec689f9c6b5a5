using UnityEngine;

/// <summary>
/// One instance for the whole run: the one in the scene, or a new object named after T, kept
/// across scenes.
/// </summary>
public class MonoSingletonPersistent<T> : MonoSingleton<T> where T : MonoSingletonPersistent<T>
{
	public static new T Instance
	{
		get
		{
			T found = MonoSingleton<T>.Instance;
			// Kept here too, for subclasses whose Awake does not call the base.
			DontDestroyOnLoad(found.gameObject);
			return found;
		}
	}

	public static T GetInstance()
	{
		return Instance;
	}

	// True while no instance is known; it does not make one.
	public static bool IsNull
	{
		get { return instance == null; }
	}

	protected virtual void Awake()
	{
		if (instance == null)
		{
			instance = (T)this;
			DontDestroyOnLoad(gameObject);
		}
		else if (instance != this)
		{
			// A later scene's copy: the kept one stays the instance.
			Destroy(this);
		}
	}
}
