// Builds a screen's iGUI tree from the screen script's own element fields: one element per field,
// named after it, each with a rect of its own so that a click lands on one element; elements that only
// a handler names (name_Event) are made too. Containers fill their parent; the screen says which element
// sits in which container and which start hidden.
using System;
using System.Collections.Generic;
using System.Reflection;
using iGUI;
using UnityEngine;

public class ScreenBuilder
{
    public readonly GameObject Root;
    public readonly MonoBehaviour Script;
    readonly Dictionary<string, iGUIElement> elements = new Dictionary<string, iGUIElement>();
    readonly iGUIAction show, hide;
    int cell;

    /// <summary>The screen script sits on the root's GameObject, or on host when one is given.</summary>
    public ScreenBuilder(Type screenType, string rootField, GameObject host = null)
    {
        Root = new GameObject(rootField);
        iGUIRoot root = Root.AddComponent<iGUIRoot>();
        elements[rootField] = root;
        if (host == null) { host = Root; Root.AddComponent<AudioSource>().clip = Assets.Clip("click", 0.2f); }
        else Root.transform.parent = host.transform;
        Script = (MonoBehaviour)host.AddComponent(screenType);
        GameObject actions = new GameObject("actions");
        actions.transform.parent = Root.transform;
        show = actions.AddComponent<iGUIEnableDisableAction>();
        hide = actions.AddComponent<iGUIEnableDisableAction>();
        ((iGUIEnableDisableAction)hide).showCaller = false;
        Animate(root);
        foreach (FieldInfo f in screenType.GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.Name == rootField) { f.SetValue(Script, root); continue; }
            if (typeof(iGUIElement).IsAssignableFrom(f.FieldType)) f.SetValue(Script, Make(f.Name, f.FieldType));
        }
        foreach (MethodInfo m in screenType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            ParameterInfo[] ps = m.GetParameters();
            int cut = m.Name.LastIndexOf('_');
            if (cut <= 0 || ps.Length != 1 || !typeof(iGUIElement).IsAssignableFrom(ps[0].ParameterType)) continue;
            string name = m.Name.Substring(0, cut);
            if (!elements.ContainsKey(name)) Make(name, ps[0].ParameterType);
        }
    }

    static bool IsContainer(Type t)
    {
        return typeof(iGUIContainer).IsAssignableFrom(t);
    }

    iGUIElement Make(string name, Type type)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = Root.transform;
        iGUIElement e = (iGUIElement)go.AddComponent(type);
        if (IsContainer(type)) e.positionAndSize = new Rect(0, 0, 1, 1);
        else
        {
            e.positionAndSize = new Rect(8 + (cell % 16) * 63, 8 + (cell / 16) * 24, 58, 20);
            cell++;
        }
        Animate(e);
        elements[name] = e;
        return e;
    }

    void Animate(iGUIElement e)
    {
        e.enableAnimation = new iGUIAction[] { show, show };
        e.disableAnimation = new iGUIAction[] { hide, hide };
        e.onEnable = new iGUIAction[] { show };
        e.onDisable = new iGUIAction[] { hide };
    }

    /// <summary>A second element of the same name and kind in another container: it raises the same events.</summary>
    public iGUIElement Duplicate(string name, string parent)
    {
        iGUIElement e = (iGUIElement)new GameObject(name).AddComponent(elements[name].GetType());
        e.transform.parent = elements[parent].transform;
        e.positionAndSize = elements[name].positionAndSize;
        Animate(e);
        return e;
    }

    public iGUIElement this[string name] { get { return elements[name]; } }
    public T Get<T>(string name) where T : iGUIElement { return (T)elements[name]; }

    /// <summary>Puts the children, in order, inside the parent element.</summary>
    public void Parent(string parent, params string[] children)
    {
        foreach (string c in children) elements[c].transform.parent = elements[parent].transform;
    }

    public void Hide(params string[] names) { foreach (string n in names) elements[n].enabled = false; }

    public void Text(string name, string text) { elements[name].label.text = text; }

    /// <summary>Makes n elements name0..name(n-1) in the parent and sets the script's array field to them.</summary>
    public E[] Array<E>(string field, int n, string parent) where E : iGUIElement
    {
        E[] made = new E[n];
        for (int i = 0; i < n; i++)
        {
            made[i] = (E)Make(field + i, typeof(E));
            made[i].transform.parent = elements[parent].transform;
        }
        Script.GetType().GetField(field).SetValue(Script, made);
        return made;
    }

    /// <summary>Sets the script's array field to existing elements.</summary>
    public void Array(string field, params string[] names)
    {
        FieldInfo f = Script.GetType().GetField(field);
        System.Array a = System.Array.CreateInstance(f.FieldType.GetElementType(), names.Length);
        for (int i = 0; i < names.Length; i++) a.SetValue(elements[names[i]], i);
        f.SetValue(Script, a);
    }

    /// <summary>An action on the element's own object that shows, hides or toggles the given elements.</summary>
    public iGUIEnableDisableAction Action(string on, string[] enable, string[] disable, string[] toggle)
    {
        iGUIEnableDisableAction a = elements[on].gameObject.AddComponent<iGUIEnableDisableAction>();
        a.enableElements = Pick(enable);
        a.disableElements = Pick(disable);
        a.toggleElements = Pick(toggle);
        return a;
    }

    iGUIElement[] Pick(string[] names)
    {
        List<iGUIElement> list = new List<iGUIElement>();
        if (names != null) foreach (string n in names) list.Add(elements[n]);
        return list.ToArray();
    }

    public void Set(string field, object value) { Script.GetType().GetField(field).SetValue(Script, value); }
}
