using UnityEngine;

public class TextManager {
	/// <summary>
	/// Greedy word wrap that measures each candidate line with rotation zeroed, so the width is in
	/// unrotated world units. The rotation is restored afterwards.
	/// </summary>
	public static void GetTextToMatchWidth(string stringId, TextMesh mesh, float width)
	{
		string str = string.Empty;
		string str2 = string.Empty;
		string str3 = stringId;
		string[] strArray = str3.Split(new char[] { ' ' });
		for (int i = 0; i < strArray.Length; i++)
		{
			str2 = str2 + strArray[i] + " ";
			mesh.text = str2;
			Vector3 eulerAngles = mesh.transform.eulerAngles;
			mesh.transform.eulerAngles = new Vector3(0f, 0f, 0f);
			float x = mesh.renderer.bounds.size.x;
			mesh.transform.eulerAngles = eulerAngles;
			if (x > width)
			{
				// The overflowing word starts the next line. A single word wider than width still
				// gets its own line.
				str2 = strArray[i] + " ";
				str = str + "\n" + strArray[i] + " ";
			}
			else
			{
				str = str + strArray[i] + " ";
			}
		}
		mesh.text = str;
	}

	public static void GetTextToMatchCollider(string stringId, TextMesh mesh)
	{
		string str = string.Empty;
		string str2 = string.Empty;
		string str3 = stringId;
		string[] strArray = str3.Split(new char[] { ' ' });
		mesh.text = str3;
		int num2 = 0;
		// Each failed check shrinks characterSize by 0.001 and the text is rewrapped. The loop is
		// capped at 100 passes, about a 0.1 total reduction.
		while (!IsTextInsideMesh(mesh) && (num2 < 100))
		{
			num2++;
			str2 = string.Empty;
			str = string.Empty;
			for (int i = 0; i < strArray.Length; i++)
			{
				str2 = str2 + strArray[i] + " ";
				mesh.text = str2;
				Vector3 eulerAngles = mesh.transform.eulerAngles;
				mesh.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				float x = mesh.renderer.bounds.size.x;
				mesh.transform.eulerAngles = eulerAngles;
				if (x > mesh.gameObject.collider.bounds.size.x)
				{
					str2 = strArray[i] + " ";
					str = str + "\n" + strArray[i] + " ";
				}
				else
				{
					str = str + strArray[i] + " ";
				}
			}
			mesh.text = str;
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
		// Without a collider the text is treated as fitting, and no shrinking happens.
		return true;
	}


}
