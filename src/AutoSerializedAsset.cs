using UnityEngine;

/// <summary>
/// A settings asset: Resources/&lt;type name&gt;.asset, or a default instance where there is none.
/// Loaded once.
/// </summary>
public class AutoSerializedAsset<T> : ScriptableObject where T : AutoSerializedAsset<T>
{
	private static T asset;

	public static T Asset
	{
		get
		{
			if (asset == null)
			{
				asset = Resources.Load<T>(typeof(T).Name);
				if (asset == null)
					asset = CreateInstance<T>();
			}
			return asset;
		}
	}

	public static T Instance
	{
		get { return Asset; }
	}
}
