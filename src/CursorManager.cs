/*
 * Switches the mouse cursor between the system default and hoverCursor. The two flags make a
 * repeated call for the mode already shown do nothing, so Cursor.SetCursor runs only on a change.
 */
using UnityEngine;
 
public class CursorManager: MonoBehaviour {
	public Texture2D hoverCursor;
	
	bool hoverCursorActive = false;
	bool defaultCursorActive = false;
	
	void Start() {
		SetDefaultCursor();
	}
	public void SetDefaultCursor() { 
		if (!defaultCursorActive) {
			Cursor.SetCursor(null, Vector2.zero,CursorMode.Auto);
			defaultCursorActive = true;
			hoverCursorActive = false;
		}
	}
	public void SetHoverCursor() {
		if (!hoverCursorActive) {
			Cursor.SetCursor(hoverCursor, Vector2.zero, CursorMode.Auto);
			hoverCursorActive = true;
			defaultCursorActive = false;
		}
	}
}
