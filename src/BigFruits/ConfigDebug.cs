namespace BigFruits
{
	/// <summary>
	/// Debug switches, from Resources/ConfigDebug.asset when there is one; both off otherwise.
	/// </summary>
	public class ConfigDebug : AutoSerializedAsset<ConfigDebug>
	{
		// Shows the settings window's reset button.
		public bool debugMode;
		// Unlocks every machine icon whatever the level.
		public bool allAutomatUnlocked;
	}
}
