using System.Collections;
using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// A burst of coins over the home screen: plays each time its object is activated, then hides.
	/// </summary>
	public class CoinsMegaEffect : MonoBehaviour
	{
		public float duration = 1.5f;

		Vector3 baseScale;

		void Awake()
		{
			baseScale = transform.localScale;
		}

		// Hidden until activated.
		public void Init()
		{
			gameObject.SetActive(false);
		}

		void OnEnable()
		{
			StartCoroutine(Play());
		}

		IEnumerator Play()
		{
			// Grows from half size, then hides.
			float start = Time.time;
			while (Time.time - start < duration)
			{
				transform.localScale = baseScale * Mathf.Lerp(0.5f, 1f, (Time.time - start) / duration);
				yield return null;
			}
			transform.localScale = baseScale;
			gameObject.SetActive(false);
		}
	}
}
