namespace BigFruits
{
	/// <summary>
	/// The special symbols a machine file can list; they key MachineConfig.specialItems.
	/// </summary>
	public enum Symbols
	{
		bonus,
		wild,
		mystery,
		specGame
	}
}
