// Stand-in for 2D Toolkit's text mesh: a label's text and colour.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	// Rough glyph size, in local units, for the size estimate.
	private const float charWidth = 20f;
	private const float lineHeight = 30f;

	[SerializeField]
	private string textValue = "";
	[SerializeField]
	private Color colorValue = Color.white;

	public string text
	{
		get { return textValue; }
		set { textValue = value; }
	}

	public Color color
	{
		get { return colorValue; }
		set { colorValue = value; }
	}

	// The bounds the string would take, centred on the label: longest line by number of lines.
	public Bounds GetEstimatedMeshBoundsForString(string s)
	{
		int longest = 0;
		string[] lines = (s == null ? "" : s).Split('\n');
		foreach (string line in lines)
		{
			if (line.Length > longest)
				longest = line.Length;
		}
		float w = longest * charWidth;
		float h = lines.Length * lineHeight;
		Bounds b = new Bounds();
		b.SetMinMax(new Vector3(-w * 0.5f, -h * 0.5f, 0f), new Vector3(w * 0.5f, h * 0.5f, 0f));
		return b;
	}
}
