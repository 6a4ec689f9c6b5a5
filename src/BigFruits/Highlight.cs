using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// Draws the eye to its object: pulse scales it up and down, shakeRotate wobbles it about z.
	/// </summary>
	public class Highlight : MonoBehaviour
	{
		// Strength: pulse grows by up to this share of the size, shakeRotate turns by up to this
		// angle in radians.
		public float value = 0.1f;

		HighlightMode mode = HighlightMode.none;
		Vector3 startScale;
		Vector3 startRotation;
		float startTime;

		public void StartEffect(HighlightMode newMode)
		{
			StopEffect();
			startScale = transform.localScale;
			startRotation = transform.localEulerAngles;
			startTime = Time.time;
			mode = newMode;
		}

		// Puts the scale and rotation back as they were at the start.
		public void StopEffect()
		{
			if (mode == HighlightMode.none)
				return;
			mode = HighlightMode.none;
			transform.localScale = startScale;
			transform.localEulerAngles = startRotation;
		}

		void Update()
		{
			float t = Time.time - startTime;
			if (mode == HighlightMode.pulse)
			{
				// One beat a second.
				transform.localScale = startScale * (1f + value * Mathf.Sin(t * 2f * Mathf.PI));
			}
			else if (mode == HighlightMode.shakeRotate)
			{
				// Four wobbles a second.
				float angle = value * Mathf.Sin(t * 8f * Mathf.PI) * 180f / Mathf.PI;
				transform.localEulerAngles = startRotation + new Vector3(0f, 0f, angle);
			}
		}
	}
}
