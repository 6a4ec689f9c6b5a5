using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	public abstract class ProbabilityReader
	{
		/// <summary>
		/// The named attribute of the element, or the default when it is missing, times the
		/// multiplier: a stored percent of 40 with 0.01 gives 0.4.
		/// </summary>
		protected float LoadValue(XElement element, string name, float def, float multiplier)
		{
			return element.FloatAttribute(name, def) * multiplier;
		}
	}
}
