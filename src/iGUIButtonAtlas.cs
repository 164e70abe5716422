using UnityEngine;
using iGUI;
using System.Collections.Generic;
 
/// <summary>
/// An iGUI button that draws a UV sub-rectangle of Normal and raises "ClickDown" once when a press
/// starts and "Click" when the mouse is released over it. Once and BActivate carry the press state
/// between GUI calls. A release outside the button after a press runs the first onClick action only
/// when Halo is set.
/// </summary>
public class iGUIButtonAtlas : iGUICustomElement
{
    public override List<string> getEventNames()
    {
        // The base call fills eventNames first, and the two button events are appended to that
        // list.
        base.getEventNames();
        eventNames.Add("ClickDown");
        eventNames.Add("Click");
        return eventNames;
    }
	
    public new iGUIAction[] onClick = new iGUIAction[0];
    public new iGUIAction[] onClickDown = new iGUIAction[0];
    public iGUIEventCallback clickDownCallback;
    public iGUIEventCallback clickCallback;
   	Vector2 MousePos;
   
   	public Texture Normal;
   	public Rect coords = new Rect(0f, 0f, 1f, 1f);
	
   	public bool Halo;
	public GUIStyle Style;
	GUIContent Contenido;
	
	public bool BActivate = false;
	public bool Once = false;
	public int TextureType;
	
	protected override void afterInit()
        {
            base.initActions(onClick);
            base.initActions(onClickDown);
	}
	
    public override void onCreate()
    {
        base.onCreate();
		Style = new GUIStyle();
    }
    protected override void customDraw()
    {
		if(Normal != null)
		{
			// Drawing happens only on repaint events, while the RepeatButton below still receives
			// input events.
			if(Event.current.type == EventType.Repaint)
			{
                GUI.DrawTextureWithTexCoords(rect,Normal,coords);
                if(label.text != string.Empty)
                {
                    GUI.Box(rect, label, Style);
                }
			}
		}
		
        // RepeatButton returns true on each call while the button is held. A mouse-up in that call
        // fires Click, and otherwise Once limits ClickDown to one firing per press.
        if(GUI.RepeatButton(rect,label,Style))
        {
            if(Input.GetMouseButtonUp(0))
            {
                triggerEvent("Click"); Once = false; BActivate = false;
            }
            else
            {
                if(!Once){triggerEvent("ClickDown"); BActivate = true;  Once = true;}
            }
        }
        else
        {
            // Handles a press that was released off the button; the state is reset whether or not
            // Halo is set.
            if(Input.GetMouseButtonUp(0) && BActivate)
            {
                if(Halo){onClick[0].act(onClick[0].caller);}
                BActivate = false; Once = false;
            }
        }
    }
}
