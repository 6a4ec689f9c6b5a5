/*
 * Lets an info object fill itself from one XML element.
 */
using System.Xml.Linq;

namespace BigFruits
{
	public interface IXmlInfo
	{
		void Load(XElement xel);
	}
}
