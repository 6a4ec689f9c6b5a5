namespace Util
{
	/// <summary>
	/// Row labels of the machine info window; a number goes before the first three ("5% Bonus Game").
	/// </summary>
	public static class Tags
	{
		public const string bonusGame = "Bonus Game";
		public const string diamonds = "Diamonds";
		public const string payLines = "Pay Lines";
		public const string superWild = "Super Wild";
		public const string mystery = "Mystery Symbol";
		public const string specialGame = "Special Game";
	}
}
