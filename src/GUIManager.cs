/*
 * Draws the minimap render texture through its material into a 256-pixel square at the top left.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	public  RenderTexture MiniMapTexture;
	public Material MiniMapMaterial;
	private float offset;
	// Use this for initialization
	void Awake () {
		offset = 10f;
	}
	
	void OnGUI () {
		// Drawing only on Repaint events.
		if(Event.current.type.Equals(EventType.Repaint))
		{
			Graphics.DrawTexture(new Rect(0,0, 256, 256), MiniMapTexture, MiniMapMaterial);
		}
	}
}
