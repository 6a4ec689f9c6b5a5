using UnityEngine;

namespace BigFruits
{
	/// <summary>
	/// A button on this object's tk2dUIItem that can be switched off: it then takes no clicks and
	/// shows its disabled sprite.
	/// </summary>
	public class DisabledButton : MonoBehaviour
	{
		// The button's look; left as it is when unset or a name is empty.
		public tk2dSprite sprite;
		public string enabledSprite;
		public string disabledSprite;

		// hide: a disabled button is hidden rather than shown greyed.
		public void EnableButton(bool enable, bool hide)
		{
			tk2dUIItem item = GetComponent<tk2dUIItem>();
			if (item != null)
				item.enabled = enable;
			string name = enable ? enabledSprite : disabledSprite;
			if (sprite != null && !string.IsNullOrEmpty(name))
				sprite.SetSprite(name);
			gameObject.SetActive(enable || !hide);
		}
	}
}
