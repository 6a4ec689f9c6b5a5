namespace AdMob
{
	/// <summary>
	/// The kind of banner asked of the plug-in; AUTO lets the plug-in choose.
	/// </summary>
	public enum AdType
	{
		AUTO
	}
}
