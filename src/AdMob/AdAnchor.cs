namespace AdMob
{
	/// <summary>
	/// The screen corner a banner is placed from; only the default is used.
	/// </summary>
	public enum AdAnchor
	{
		BOTTOM_LEFT
	}
}
