// Stands in for Space Graphics Toolkit's SgtTooltip: the text it draws goes to Engine.Drawn.
using UnityEngine;

public static class SgtTooltip
{
	public static void DrawText(string text, TextAnchor anchor, int size) => GUI.Record(new Rect(0, 0, 0, size), null, text);
}
