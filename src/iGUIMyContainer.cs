/*
 * A custom iGUI container that draws a box with its label behind its items, using a style copied
 * from the "panel"/"window" style when it is created.
 */
using UnityEngine;
using iGUI;
public class iGUIMyContainer : iGUICustomContainer
{
	 public GUIStyle style;
     public override void onCreate()
     {
         base.onCreate();
         style = getCopyStyle("panel","window");
     }
     protected override void beforeInitItems()
     {
            
     }
     protected override void afterInitItems()
     {
            
     }
     protected override void beforeDrawItems()
     {
         GUI.Box(rect,label, style);
     }
     protected override void afterDrawItems()
     {}
 }
