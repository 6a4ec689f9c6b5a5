using System;
using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// Coins that fly from startObject to this object; when the last lands, onEnd gets the amount.
	/// </summary>
	public class CoinsEffect : MonoBehaviour
	{
		public enum EffectMode { objects }

		// How the coins show: as objects flying across.
		public EffectMode effectMode;
		// Where the coins start; this object itself when unset.
		public GameObject startObject;
		// The coins' sprite (a diamonds effect names its own).
		public string spriteName = "coin";
		public int coinCount = 5;
		// Seconds for the first coin; each next one lands a little later.
		public float flyTime = 0.8f;
		public float coinDelay = 0.1f;
		// Shows the amount that flies, where the effect has a label.
		public tk2dTextMesh amountText;

		public void Show(int amount)
		{
			Show(amount, null);
		}

		public void Show(int amount, Action<int> onEnd)
		{
			if (amountText != null)
				amountText.text = "+" + Utils.GetNumberWithSign(amount);
			Vector3 from = startObject != null ? startObject.transform.position : transform.position;
			if (coinCount <= 0)
			{
				if (onEnd != null)
					onEnd(amount);
				return;
			}
			for (int i = 0; i < coinCount; i++)
			{
				GameObject coin = new GameObject("coin");
				coin.AddComponent<tk2dSprite>().SetSprite(spriteName);
				coin.transform.parent = transform;
				// A small spread along x at the start.
				coin.transform.position = from + new Vector3((i - coinCount / 2) * 10f, 0f, 0f);
				bool last = i == coinCount - 1;
				LeanTween.move(coin, transform.position, flyTime + i * coinDelay).setEase(LeanTweenType.easeInOutQuad).setOnComplete(delegate
				{
					Destroy(coin);
					if (last && onEnd != null)
						onEnd(amount);
				});
			}
		}
	}
}
