using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using WelsarioEngine;

namespace BigFruits
{
	/// <summary>
	/// The machine's pay lines: for each line, the row it takes on each slot (0 is the top row).
	/// </summary>
	public class PayLines
	{
		private List<int[]> lines = new List<int[]>();
		public List<int[]> Lines { get { return lines; } }

		public void Load(XElement payLinesEl)
		{
			// The object is shared between machines, so the previous machine's lines go first.
			lines.Clear();
			foreach (XElement lineEl in payLinesEl.Elements("line"))
			{
				string[] parts = lineEl.StringAttribute("rows", string.Empty).Split(',');
				int[] rows = new int[parts.Length];
				for (int i = 0; i < parts.Length; ++i)
				{
					rows[i] = int.Parse(parts[i].Trim(), CultureInfo.InvariantCulture);
				}
				lines.Add(rows);
			}
		}
	}
}
