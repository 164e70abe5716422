// Replacement of the iGUI add-on (namespace iGUI): a tree of elements under an iGUIRoot, drawn by the
// root in OnGUI. Events go by name to the root's GameObject as <element>_<Event>(element); actions show,
// hide or toggle elements at once. Written from the screen scripts' calls.
using System.Collections.Generic;
using UnityEngine;

namespace iGUI
{
    public delegate void iGUIEventCallback(iGUIElement caller);

    public class iGUIAction : MonoBehaviour
    {
        public iGUIElement caller;
        public virtual void act(iGUIElement caller) { }
    }

    /// <summary>Shows, hides or toggles the elements it is given; with none given it shows or hides its caller.</summary>
    public class iGUIEnableDisableAction : iGUIAction
    {
        public iGUIElement[] enableElements = new iGUIElement[0];
        public iGUIElement[] disableElements = new iGUIElement[0];
        public iGUIElement[] toggleElements = new iGUIElement[0];
        public bool showCaller = true;

        public override void act(iGUIElement caller)
        {
            if (enableElements.Length + disableElements.Length + toggleElements.Length == 0)
            {
                if (caller != null) caller.enabled = showCaller;
                return;
            }
            foreach (iGUIElement e in enableElements) e.enabled = true;
            foreach (iGUIElement e in disableElements) e.enabled = false;
            foreach (iGUIElement e in toggleElements) e.enabled = !e.enabled;
        }
    }

    public class iGUIElement : MonoBehaviour
    {
        /// <summary>Position and size in the parent: values within -1..1 are fractions, larger ones pixels.</summary>
        public Rect positionAndSize = new Rect(0, 0, 1, 1);
        public GUIContent label = new GUIContent();
        public bool passive;
        public float opacity = 1, rotation, scale = 1;
        public Color labelColor = Color.white;
        public iGUIAction[] enableAnimation = new iGUIAction[0];
        public iGUIAction[] disableAnimation = new iGUIAction[0];
        public iGUIAction[] onEnable = new iGUIAction[0];
        public iGUIAction[] onDisable = new iGUIAction[0];
        protected List<string> eventNames = new List<string>();

        void Awake()
        {
            onCreate();
            getEventNames();
            afterInit();
        }

        public virtual void onCreate() { }
        protected virtual void afterInit() { }
        protected virtual void customDraw() { }

        public virtual List<string> getEventNames()
        {
            eventNames = new List<string>();
            eventNames.Add("MouseOver");
            return eventNames;
        }

        protected void initActions(iGUIAction[] actions)
        {
            foreach (iGUIAction a in actions) if (a != null) a.caller = this;
        }

        public iGUIElement parentElement
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    iGUIElement e = t.GetComponent<iGUIElement>();
                    if (e != null) return e;
                }
                return null;
            }
        }

        public iGUIRoot root
        {
            get
            {
                iGUIElement e = this;
                while (e != null && !(e is iGUIRoot)) e = e.parentElement;
                return (iGUIRoot)e;
            }
        }

        /// <summary>
        /// Runs the element's actions for the event (its on&lt;Event&gt; array, where it has one), then sends
        /// the event to the screen script on the root's GameObject: name_Event(this).
        /// </summary>
        public void triggerEvent(string eventName)
        {
            System.Reflection.FieldInfo field = GetType().GetField("on" + eventName);
            iGUIAction[] actions = field == null ? null : field.GetValue(this) as iGUIAction[];
            if (actions != null) foreach (iGUIAction a in actions) if (a != null) a.act(this);
            iGUIRoot r = root;
            if (r != null) r.gameObject.SendMessage(name + "_" + eventName, this, SendMessageOptions.DontRequireReceiver);
        }

        public void setPosition(Vector2 position) { positionAndSize.x = position.x; positionAndSize.y = position.y; }
        public void setX(float x) { positionAndSize.x = x; }
        public void setY(float y) { positionAndSize.y = y; }
        public void setHeight(float height) { positionAndSize.height = height; }
        public void setScale(float value) { scale = value; }
        /// <summary>
        /// Ignores both names and gives a blank style, unlike iGUI, which copies the named style of
        /// its skin.
        /// </summary>
        public GUIStyle getCopyStyle(string styleName, string fallback) { return new GUIStyle(); }

        static float Size(float v, float parent) { return Mathf.Abs(v) <= 1 ? v * parent : v; }
        static float Place(float v, float parent, float size) { return Mathf.Abs(v) <= 1 ? v * (parent - size) : v; }

        /// <summary>The element's rect on the screen in pixels, from its parents' rects and scroll positions.</summary>
        public Rect getAbsoluteRect()
        {
            iGUIElement p = parentElement;
            Rect pr = p == null ? new Rect(0, 0, Screen.width, Screen.height) : p.getAbsoluteRect();
            Vector2 scroll = p == null ? Vector2.zero : p.ContentOffset;
            float w = Size(positionAndSize.width, pr.width) * scale, h = Size(positionAndSize.height, pr.height) * scale;
            return new Rect(pr.x - scroll.x + Place(positionAndSize.x, pr.width, w), pr.y - scroll.y + Place(positionAndSize.y, pr.height, h), w, h);
        }
        public Rect rect { get { return getAbsoluteRect(); } }

        protected virtual Vector2 ContentOffset { get { return Vector2.zero; } }

        /// <summary>Shown when it and every element above it are enabled on active objects.</summary>
        public bool visible
        {
            get
            {
                for (iGUIElement e = this; e != null; e = e.parentElement)
                    if (!e.enabled || !e.gameObject.active) return false;
                return true;
            }
        }

        internal void Draw(bool passiveAbove)
        {
            if (!enabled || !gameObject.active) return;
            bool isPassive = passive || passiveAbove;
            GUI.enabled = !isPassive;
            DrawSelf();
            for (int i = 0; i < transform.childCount; i++)
            {
                iGUIElement child = transform.GetChild(i).GetComponent<iGUIElement>();
                if (child != null) child.Draw(isPassive);
            }
            GUI.enabled = true;
        }

        /// <summary>
        /// Draws nothing but customDraw, so labels, images, bars and fields show no text or
        /// picture, unlike iGUI, which renders them.
        /// </summary>
        protected virtual void DrawSelf() { customDraw(); }
    }

    public class iGUIContainer : iGUIElement { }
    public class iGUIPanel : iGUIContainer { }
    public class iGUILabel : iGUIElement { }
    public class iGUIImage : iGUIElement { public Texture2D image; }
    public class iGUILoadingIndicator : iGUIElement { }
    public class iGUICustomElement : iGUIElement { }

    public class iGUICustomContainer : iGUIContainer
    {
        protected virtual void beforeInitItems() { }
        protected virtual void afterInitItems() { }
        protected virtual void beforeDrawItems() { }
        protected virtual void afterDrawItems() { }
        void Start() { beforeInitItems(); afterInitItems(); }
        protected override void DrawSelf() { beforeDrawItems(); afterDrawItems(); }
    }

    public class iGUIRoot : iGUIContainer
    {
        void OnGUI()
        {
            Pointer.Track();
            Draw(false);
        }
    }

    /// <summary>Where the pointer was pressed and how far it moved since the last frame.</summary>
    static class Pointer
    {
        static Vector2 pressAt, lastPos, framePos;
        static int frame = -1, pressFrame = -1;

        internal static void Track()
        {
            Vector2 p = Event.current.mousePosition;
            if (Time.frameCount != frame) { frame = Time.frameCount; lastPos = framePos; framePos = p; }
            if (Event.current.type == EventType.MouseDown && pressFrame != frame) { pressFrame = frame; pressAt = p; lastPos = p; }
        }

        static bool PressedIn(Rect r) { return GUI.enabled && r.Contains(pressAt); }

        internal static bool ReleasedOn(Rect r)
        {
            return Event.current.type == EventType.MouseUp && PressedIn(r) && r.Contains(Event.current.mousePosition);
        }

        internal static bool Dragging(Rect r)
        {
            return Event.current.type == EventType.Repaint && Input.GetMouseButton(0) && PressedIn(r);
        }

        internal static bool DragDelta(Rect r, out Vector2 delta)
        {
            delta = framePos - lastPos;
            return Dragging(r) && (delta.x != 0 || delta.y != 0);
        }
    }

    public class iGUIButton : iGUIElement
    {
        protected override void DrawSelf()
        {
            Rect r = rect;
            if (Event.current.type == EventType.MouseDown && GUI.enabled && r.Contains(Event.current.mousePosition)) triggerEvent("ClickDown");
            if (!Pointer.ReleasedOn(r)) return;
            triggerEvent("Click");
            triggerEvent("ClickUp");
        }
    }

    public class iGUIProgressBar : iGUIElement
    {
        public float value, max = 1;
    }

    public class iGUISwitch : iGUIElement
    {
        public bool value;
        protected override void DrawSelf()
        {
            if (Pointer.ReleasedOn(rect))
            {
                value = !value;
                triggerEvent("ValueChange");
            }
        }
    }

    public class iGUIFloatHorizontalSlider : iGUIElement
    {
        public float value, min, max = 1;
        protected override void DrawSelf()
        {
            Rect r = rect;
            if (!Pointer.Dragging(r)) return;
            float v = min + Mathf.Clamp01((Event.current.mousePosition.x - r.x) / r.width) * (max - min);
            if (v == value) return;
            value = v;
            triggerEvent("ValueChange");
        }
    }

    public class iGUITextfield : iGUIElement
    {
        public string value = "";
        public int maxLength;
        bool focused;

        public void setValue(string text) { value = text; label.text = text; }

        protected override void DrawSelf()
        {
            EventType type = Event.current.type;
            if (Pointer.ReleasedOn(rect) && !focused)
            {
                focused = true;
                triggerEvent("Focus");
            }
            else if (type == EventType.MouseDown && !rect.Contains(Event.current.mousePosition)) focused = false;
            if (type != EventType.Repaint || !focused || Input.inputString.Length == 0) return;
            string text = value + Input.inputString;
            if (maxLength > 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            value = text;
            label.text = text;
            triggerEvent("ValueChange");
        }
    }

    public class iGUIListBox : iGUIContainer
    {
        public Vector2 scrollPosition;
        public void setHorizontalScrollPosition(float x) { scrollPosition.x = x; }
        protected override Vector2 ContentOffset { get { return scrollPosition; } }
        protected override void DrawSelf()
        {
            Vector2 delta;
            if (Pointer.DragDelta(getAbsoluteRect(), out delta)) { scrollPosition.x -= delta.x; scrollPosition.y -= delta.y; }
        }
    }

    public class iGUIScrollView : iGUIContainer
    {
        public Vector2 scrollPosition;
        public void setScrollPosition(Vector2 position) { scrollPosition = position; }
        protected override Vector2 ContentOffset { get { return scrollPosition; } }
        protected override void DrawSelf()
        {
            Vector2 delta;
            if (Pointer.DragDelta(getAbsoluteRect(), out delta)) { scrollPosition.x -= delta.x; scrollPosition.y -= delta.y; }
        }
    }
}
