// Replacement of the sprite batcher add-on: one mesh per manager holding four vertices per sprite.
// Sprites follow their client transforms; UV animations step their frames at their frame rate.
using System.Collections;
using UnityEngine;

/// <summary>
/// Unlike the add-on's manager, which writes its vertex, UV, color and triangle arrays into its
/// mesh and advances its playing animations in LateUpdate, this class has no update step of its
/// own. Here sprites and animations change only the arrays, the mesh keeps its empty arrays, and
/// playingAnimations is filled but never stepped.
/// </summary>
public class SpriteManager : MonoBehaviour
{
    protected ArrayList activeBlocks = new ArrayList();
    protected ArrayList activeBillboards = new ArrayList();
    protected ArrayList playingAnimations = new ArrayList();
    protected Vector3[] vertices = new Vector3[0];
    protected Vector2[] UVs = new Vector2[0];
    protected Color[] colors = new Color[0];
    protected int[] triIndices = new int[0];
    protected Mesh mesh = new Mesh();
    protected float animTimeElapsed;
    protected int i;
    protected Sprite tempSprite;
    protected bool uvsChanged, colorsChanged, vertCountChanged, updateBounds, autoUpdateBounds;
    int count;

    public Sprite AddSprite(GameObject client, float width, float height, Vector2 lowerLeftUV, Vector2 UVDimensions, bool billboarded = false)
    {
        int at = count++;
        System.Array.Resize(ref vertices, count * 4);
        System.Array.Resize(ref UVs, count * 4);
        System.Array.Resize(ref colors, count * 4);
        System.Array.Resize(ref triIndices, count * 6);
        int[] quad = { 0, 3, 1, 3, 2, 1 };
        for (int k = 0; k < 6; k++) triIndices[at * 6 + k] = at * 4 + quad[k];
        Sprite s = new Sprite(this, at * 4, billboarded);
        s.clientTransform = client.transform;
        s.SetSizeXY(width, height);
        s.SetColor(Color.white);
        s.uvDimensions = UVDimensions;
        s.lowerLeftUV = lowerLeftUV;
        (billboarded ? activeBillboards : activeBlocks).Add(s);
        vertCountChanged = true;
        return s;
    }

    public void HideSprite(Sprite s)
    {
        s.hidden = true;
        activeBlocks.Remove(s);
        activeBillboards.Remove(s);
        for (int k = 0; k < 4; k++) vertices[s.mv1 + k] = Vector3.zero;
    }

    public void ShowSprite(Sprite s)
    {
        s.hidden = false;
        ArrayList list = s.billboarded ? activeBillboards : activeBlocks;
        if (!list.Contains(s)) list.Add(s);
    }

    internal void Play(Sprite s) { if (!playingAnimations.Contains(s)) playingAnimations.Add(s); }
    internal void SetUV(int at, Vector2 uv) { UVs[at] = uv; uvsChanged = true; }
    internal void SetColor(int at, Color c) { colors[at] = c; colorsChanged = true; }
    internal void SetVertex(int at, Vector3 v) { vertices[at] = v; }
}

public class Sprite
{
    readonly SpriteManager manager;
    internal readonly bool billboarded;
    Vector2 lowerLeft, dimensions;
    UVAnimation animation;

    public Transform clientTransform;
    public int mv1, mv2, mv3, mv4;
    public Vector3 v1, v2, v3, v4;
    public bool hidden;

    internal Sprite(SpriteManager manager, int first, bool billboarded)
    {
        this.manager = manager;
        this.billboarded = billboarded;
        mv1 = first; mv2 = first + 1; mv3 = first + 2; mv4 = first + 3;
    }

    public Vector2 lowerLeftUV { get { return lowerLeft; } set { lowerLeft = value; SetUVs(); } }
    public Vector2 uvDimensions { get { return dimensions; } set { dimensions = value; SetUVs(); } }

    void SetUVs()
    {
        manager.SetUV(mv1, new Vector2(lowerLeft.x, lowerLeft.y + dimensions.y));
        manager.SetUV(mv2, new Vector2(lowerLeft.x, lowerLeft.y));
        manager.SetUV(mv3, new Vector2(lowerLeft.x + dimensions.x, lowerLeft.y));
        manager.SetUV(mv4, new Vector2(lowerLeft.x + dimensions.x, lowerLeft.y + dimensions.y));
    }

    public void SetSizeXY(float width, float height)
    {
        float w = width / 2, h = height / 2;
        v1 = new Vector3(-w, h, 0); v2 = new Vector3(-w, -h, 0); v3 = new Vector3(w, -h, 0); v4 = new Vector3(w, h, 0);
    }

    public void SetColor(Color c) { for (int k = 0; k < 4; k++) manager.SetColor(mv1 + k, c); }

    public void AddAnimation(UVAnimation anim) { animation = anim; }

    public void PlayAnim(UVAnimation anim)
    {
        animation = anim;
        anim.Reset();
        manager.Play(this);
    }

    /// <summary>Advances the playing animation; false once its loops are used up. An animation with no
    /// frames leaves the sprite's cell as it is.</summary>
    public bool StepAnim(float time)
    {
        if (animation == null) return false;
        Vector2 uv = lowerLeft;
        bool more = animation.Step(time, ref uv);
        lowerLeftUV = uv;
        return more;
    }

    public void Transform()
    {
        manager.SetVertex(mv1, clientTransform.TransformPoint(v1));
        manager.SetVertex(mv2, clientTransform.TransformPoint(v2));
        manager.SetVertex(mv3, clientTransform.TransformPoint(v3));
        manager.SetVertex(mv4, clientTransform.TransformPoint(v4));
    }
}

public class UVAnimation
{
    public string name;
    /// <summary>How many times the frames play; a negative number plays them for ever.</summary>
    public int loopCycles;
    Vector2[] frames = new Vector2[0];
    float framePeriod = 1f / 30f, elapsed;
    int cycles;

    public Vector2[] BuildUVAnim(Vector2 start, Vector2 cellSize, int cols, int rows, int totalCells, int fps)
    {
        framePeriod = 1f / Mathf.Max(1, fps);
        Vector2[] built = new Vector2[totalCells];
        for (int k = 0; k < totalCells; k++)
        {
            int col = cols > 0 ? k % cols : 0, row = cols > 0 ? k / cols : 0;
            built[k] = new Vector2(start.x + col * cellSize.x, start.y - row * cellSize.y);
        }
        return built;
    }

    public void SetAnim(Vector2[] anim) { frames = anim; }

    public void Reset() { elapsed = 0; cycles = 0; }

    internal bool Step(float time, ref Vector2 uv)
    {
        if (frames.Length == 0) return false;
        elapsed += time;
        int frame = (int)(elapsed / framePeriod);
        while (frame >= frames.Length)
        {
            cycles++;
            elapsed -= frames.Length * framePeriod;
            frame -= frames.Length;
            if (loopCycles >= 0 && cycles > loopCycles) { uv = frames[frames.Length - 1]; return false; }
        }
        uv = frames[frame];
        return true;
    }
}
