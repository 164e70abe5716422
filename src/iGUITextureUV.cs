/*
 * Draws the coords UV sub-rectangle of texture inside the element's rect on repaint events, with
 * the label text on top when it is non-empty. Nothing is drawn without a texture.
 */
using UnityEngine;
using iGUI;
 
public class iGUITextureUV : iGUICustomElement
{
	public Texture texture;
	public Rect coords = new Rect(0f, 0f, 1f, 1f);
	public int TextureType;
	public GUIStyle Style;
	
	public override void onCreate()
	{
		base.onCreate();
		Style = new GUIStyle();
	}
	
	protected override void customDraw()
	{
		if(texture != null)
		{
			if(Event.current.type == EventType.Repaint)
			{
				GUI.DrawTextureWithTexCoords(rect,texture,coords);
                if(label.text.Length > 0){GUI.Label(rect,label.text,Style);}
			}
		}
	}
}
