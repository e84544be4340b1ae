/*
 * Wraps a string into a TextMesh by adding one word at a time, measuring the rendered width and
 * starting a new line when that width overflows. The collider variant also shrinks the character
 * size until the text fits the object's collider.
 */
using UnityEngine;

public class TextManager {
	public static void GetTextToMatchWidth(string text, TextMesh mesh, float width)
	{
		string wrappedText = string.Empty;
		string currentLine = string.Empty;
		string[] words = text.Split(' ');
		for (int i = 0; i < words.Length; i++)
		{
			currentLine = currentLine + words[i] + " ";
			mesh.text = currentLine;
			// Rotation is zeroed while measuring because renderer bounds are world-aligned, and a
			// rotated mesh would report a different x extent.
			Vector3 eulerAngles = mesh.transform.eulerAngles;
			mesh.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			float lineWidth = mesh.renderer.bounds.size.x;
			mesh.transform.eulerAngles = eulerAngles;
			if (lineWidth > width)
			{
				// The overflowing word starts the new line, so a single word wider than the limit
				// still stands alone on its line.
				currentLine = words[i] + " ";
				wrappedText = wrappedText + "\n" + words[i] + " ";
			}
			else
			{
				wrappedText = wrappedText + words[i] + " ";
			}
		}
		mesh.text = wrappedText;
	}

	public static void GetTextToMatchCollider(string text, TextMesh mesh)
	{
		string wrappedText = string.Empty;
		string currentLine = string.Empty;
		string[] words = text.Split(' ');
		mesh.text = text;
		int passes = 0;
		// IsTextInsideMesh shrinks characterSize by 0.001 on each failed check, so 100 passes
		// reduce it by about 0.1. A mesh without a collider counts as fitting.
		while (!IsTextInsideMesh(mesh) && (passes < 100))
		{
			passes++;
			currentLine = string.Empty;
			wrappedText = string.Empty;
			for (int i = 0; i < words.Length; i++)
			{
				currentLine = currentLine + words[i] + " ";
				mesh.text = currentLine;
				Vector3 eulerAngles = mesh.transform.eulerAngles;
				mesh.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				float lineWidth = mesh.renderer.bounds.size.x;
				mesh.transform.eulerAngles = eulerAngles;
				if (lineWidth > mesh.gameObject.collider.bounds.size.x)
				{
					currentLine = words[i] + " ";
					wrappedText = wrappedText + "\n" + words[i] + " ";
				}
				else
				{
					wrappedText = wrappedText + words[i] + " ";
				}
			}
			mesh.text = wrappedText;
		}
	}

	private static bool IsTextInsideMesh(TextMesh mesh)
	{
		if (mesh.gameObject.collider)
		{
			if (mesh.renderer.bounds.size.x > mesh.gameObject.collider.bounds.size.x)
			{
				mesh.characterSize -= 0.001f;
				return false;
			}
			if (mesh.renderer.bounds.size.y > mesh.gameObject.collider.bounds.size.y)
			{
				mesh.characterSize -= 0.001f;
				return false;
			}
			return true;
		}
		return true;
	}


}
