using UnityEngine;

/// <summary>
/// One instance a scene: the one in the scene, or a new object named after T. It goes with its
/// scene, so the next scene gets a new one.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	protected static T instance;

	public static T Instance
	{
		get
		{
			// A destroyed instance equals null, so a new scene finds or makes its own.
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}

	protected virtual void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
}
