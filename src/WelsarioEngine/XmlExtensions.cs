using System.Globalization;
using System.Xml.Linq;

namespace WelsarioEngine
{
	/// <summary>
	/// Attribute readers for the config files: the attribute's value, or the default when the
	/// attribute is missing. Numbers are read with the invariant culture, so "0.5" reads the same
	/// on every device; a malformed number throws.
	/// </summary>
	public static class XmlExtensions
	{
		public static int IntAttribute(this XElement el, string name, int def)
		{
			XAttribute xa = el.Attribute(name);
			if (xa == null)
			{
				return def;
			}
			return int.Parse(xa.Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public static float FloatAttribute(this XElement el, string name, float def)
		{
			XAttribute xa = el.Attribute(name);
			if (xa == null)
			{
				return def;
			}
			return float.Parse(xa.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		public static string StringAttribute(this XElement el, string name, string def)
		{
			XAttribute xa = el.Attribute(name);
			if (xa == null)
			{
				return def;
			}
			return xa.Value;
		}
	}
}
