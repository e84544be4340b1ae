using UnityEngine;

public class MousePointer : MonoBehaviour
{
	public Texture2D cursorImage;		//the image/texture 

	private bool showCursor;
	/// <summary>
	/// The cursor is drawn at 16x16 px whatever the texture's size.
	/// </summary>
	int cursorWidth = 16;
		int cursorHeight = 16;
	private string defaultResource = "Hand";
		
	void Start ()
	{
			if(!cursorImage)
			{
			   //if ur cursor image is already located in Resources Folder
			    cursorImage = (Texture2D)Resources.Load(defaultResource);//Load it using ur given path & name
				Debug.Log (cursorImage);
			}
	}

	void OnMouseEnter ()
	{
		Debug.Log ("Entered");
		// Fires only while over this object's collider, so the custom cursor applies to this
		// object alone.
		Screen.showCursor = false;	//hide the default mouse
		showCursor = true;	//start to draw
	}
	
	void OnGUI ()
	{
			if(showCursor)
				GUI.DrawTexture(new Rect(Input.mousePosition.x,Screen.height - Input.mousePosition.y,cursorWidth,cursorHeight),cursorImage);	//draw it
	}
	
	void OnMouseExit ()
	{	
		Debug.Log ("Left");
		showCursor = false;	//stop to draw
		Screen.showCursor = true; //show the default mouse
	}
}
