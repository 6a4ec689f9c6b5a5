namespace BigFruits
{
	/// <summary>
	/// One symbol of a machine: its sprite in the symbol collection and its odds (0..1).
	/// </summary>
	public class MachineItem
	{
		public string spriteName;
		public float probability;

		public MachineItem(string sprite, float prob)
		{
			spriteName = sprite;
			probability = prob;
		}
	}
}
