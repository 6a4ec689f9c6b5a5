namespace AdMob
{
	/// <summary>
	/// The screen corner or edge a banner is placed from. BOTTOM_LEFT, 0, is the default.
	/// </summary>
	public enum AdAnchor
	{
		BOTTOM_LEFT,
		BOTTOM_CENTER,
		BOTTOM_RIGHT,
		TOP_LEFT,
		TOP_CENTER,
		TOP_RIGHT
	}
}
