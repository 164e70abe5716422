// Engine stand-in: immediate-mode GUI. OnGUI runs once for each input event of the frame (mouse down,
// mouse up) and once for Repaint, with Event.current set; buttons hit-test the pointer against their rect.
// Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown = 0, MouseUp = 1, Repaint = 7 }

    public class Event
    {
        public EventType type;
        public Vector2 mousePosition;
        public static Event current { get; internal set; }
    }

    [Serializable]
    public class GUIContent
    {
        public string text = "";
    }

    [Serializable]
    public class GUIStyle { }

    public class GUISkin : Object { }

    public static class GUI
    {
        static string hotControl;
        public static bool enabled = true;

        /// <summary>
        /// Press state is keyed by this rect string, so two RepeatButtons with the same rect share
        /// one hot control in this stub, unlike Unity, which gives each control its own ID.
        /// </summary>
        static string Id(Rect r) { return r.x + "," + r.y + "," + r.width + "," + r.height; }

        static bool Contains(Rect r) { return r.Contains(Event.current.mousePosition); }

        public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style)
        {
            Event e = Event.current;
            string id = Id(position);
            if (!enabled) return false;
            switch (e.type)
            {
                case EventType.MouseDown:
                    if (Contains(position)) hotControl = id;
                    return false;
                case EventType.MouseUp:
                    if (hotControl != id) return false;
                    hotControl = null;
                    return Contains(position);
                case EventType.Repaint:
                    return hotControl == id && Contains(position);
            }
            return false;
        }

        public static void Box(Rect position, GUIContent content, GUIStyle style) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }

        internal static void RunEvents(List<MonoBehaviour> live)
        {
            List<EventType> events = new List<EventType>();
            if (Input.GetMouseButtonDown(0)) events.Add(EventType.MouseDown);
            if (Input.GetMouseButtonUp(0)) events.Add(EventType.MouseUp);
            events.Add(EventType.Repaint);
            foreach (EventType type in events)
            {
                Event e = new Event();
                e.type = type;
                e.mousePosition = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
                Event.current = e;
                foreach (MonoBehaviour mb in live)
                    if (World.Runs(mb) && mb.started) World.Call(mb, "OnGUI");
            }
            Event.current = null;
        }

        internal static void Reset() { hotControl = null; enabled = true; }
    }
}
