using System.Xml.Linq;

namespace BigFruits
{
	/// <summary>
	/// The bonus game named royal; it reads the same entry as the others.
	/// </summary>
	public class BonusGameRoyalInfo : BonusGameInfo
	{
		public BonusGameRoyalInfo(XElement el) : base(el)
		{
		}
	}
}
