using UnityEngine;

public class MiniMapManager : MonoBehaviour {
	
	const int pos = 9; // the position of the minimap starting in the HUD
	public RenderTexture MiniMapTexture;	// It will draw the texture.
	public Material MiniMapMaterial;		//the material with the mask created.
	public Texture texturaPeste;
	float scaleInter; // It will scale the image to see a beautiful minimap
	
	void Awake () {		
		// Scales the minimap size with aspect ratio. For 1920x1080, A = 240 and size = 135 px.
		float A = Screen.width*135f/Screen.height;
		float B = 0.5625f;
		scaleInter = A*B;
	}
	
	void OnGUI () {
		//The minimap texture is drawn on every repaint, the texturaPeste frame over it
		if(Event.current.type == EventType.Repaint) {
			Graphics.DrawTexture(new Rect(pos, pos, scaleInter, scaleInter), MiniMapTexture, MiniMapMaterial);
		}

		// Drawn on every GUI event, not only on repaint, and offset so it frames the map by about
		// 11 px on each side.
		Graphics.DrawTexture(new Rect(-2, -2, scaleInter + 22, scaleInter + 22), texturaPeste);
	}
}
