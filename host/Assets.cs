// Missing art and sound: blank placeholder textures, materials and clips with lengths, made in code.
using UnityEngine;

/// <summary>
/// Static helpers that build placeholder assets and wire them onto GameObjects; Material, Renderer
/// and Child build on each other, so a renderer always gets a fresh material with its own blank
/// texture.
/// </summary>
public static class Assets
{
    public static AudioClip Clip(string name, float length) { return new AudioClip(name, length); }

    public static Texture2D Blank(string name)
    {
        // A single 1×1 texture, named after the asset it stands in for.
        Texture2D t = new Texture2D(1, 1);
        t.name = name;
        return t;
    }

    public static Material Material(string name)
    {
        Material m = new Material();
        m.name = name;
        m.mainTexture = Blank(name);
        return m;
    }

    public static Renderer Renderer(GameObject go, string name)
    {
        Renderer r = go.AddComponent<Renderer>();
        r.material = Material(name);
        return r;
    }

    /// <summary>An Animation holding the named clips, each with its length in seconds.</summary>
    public static Animation Animation(GameObject go, params object[] clipsAndLengths)
    {
        Animation a = go.AddComponent<Animation>();
        // Arguments come in name/length pairs, and the i + 1 bound drops a trailing name with no
        // length: ("idle", 2f, "Wild") adds only idle.
        for (int i = 0; i + 1 < clipsAndLengths.Length; i += 2)
        {
            string name = (string)clipsAndLengths[i];
            // Convert.ToSingle lets a length be passed as an int or a double as well as a float.
            a.AddClip(new AnimationClip(name, System.Convert.ToSingle(clipsAndLengths[i + 1])), name);
        }
        return a;
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        // The child starts at its parent's origin with no rotation of its own.
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        return go;
    }
}
