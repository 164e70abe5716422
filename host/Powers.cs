// The powers of the game scene: the fire that follows a held touch, the arrows that rain on marked
// enemies, the lightning beam that strikes where a tap lands (PoolPoderes, in that order, so that the
// lightning parents are renamed by the selector), the arrow marker, and the black hole (Centro).
using UnityEngine;

public static class Powers
{
    /// <summary>The three power prefabs GameLogic spawns (arrows, lightning, fire), preloaded in PoolPoderes.</summary>
    public static Transform[] Build(System.Action<Transform, int> preload)
    {
        Transform fire = EngineHost.BuildAsset(() => Fire()).transform;
        Transform arrow = EngineHost.BuildAsset(() => Arrow()).transform;
        Transform lightning = EngineHost.BuildAsset(() => Lightning()).transform;
        preload(fire, 1);
        preload(arrow, 30);
        preload(lightning, 10);
        return new[] { arrow, lightning, fire };
    }

    static GameObject Fire()
    {
        GameObject go = new GameObject("Fuego");
        go.AddComponent<AudioSource>().clip = Assets.Clip("fire", 2f);
        Poderes p = go.AddComponent<Poderes>();
        p.Fuego = true;
        p.nivel = -1;
        SphereCollider area = go.AddComponent<SphereCollider>();
        area.isTrigger = true;
        area.radius = 25;
        CollisionTrigger trigger = go.AddComponent<CollisionTrigger>();
        trigger.poder = true;
        trigger.F = true;
        p.ObjetosxNiveles = new[] { Assets.Child(go, "Llamas"), Assets.Child(go, "Humo") };
        foreach (GameObject e in p.ObjetosxNiveles) e.AddComponent<ParticleEmitter>();
        return go;
    }

    static GameObject Arrow()
    {
        GameObject go = new GameObject("Flecha");
        go.AddComponent<AudioSource>().clip = Assets.Clip("arrow", 0.3f);
        Poderes p = go.AddComponent<Poderes>();
        p.Flechas = true;
        p.Speed = 400;
        p.LineaFlecha = Assets.Child(go, "Linea").AddComponent<LineRenderer>();
        return go;
    }

    /// <summary>The beam: a parent that the power scales along the strike, holding the power and its two sprites.</summary>
    static GameObject Lightning()
    {
        GameObject root = new GameObject("Rayo");
        GameObject beam = Assets.Child(root, "Poder");
        Poderes p = beam.AddComponent<Poderes>();
        p.Rayo = true;
        p.PadreSprite = root.transform;
        CapsuleCollider reach = beam.AddComponent<CapsuleCollider>();
        reach.isTrigger = true;
        reach.direction = 2;
        reach.height = 22;
        reach.radius = 15;
        beam.AddComponent<CollisionTrigger>().poder = true;
        p.Child = Sprite(root, "Destello");
        p.ComidaInf = Sprite(root, "Impacto").transform;
        return root;
    }

    static Gif Sprite(GameObject root, string name)
    {
        Gif g = GamePrefabs.SpriteSheet(Assets.Child(root, name), Gif.Mode.Loop, root.transform, 0);
        g.CuadrosSprite = new[] { 1, 1 };
        g.Ancho = 75;
        g.Alto = 250;
        g.Dimencion = new[] { new Vector2(0.1f, 0.3f) };
        g.Posicionsprite = new[] { new Vector2(0, 0.7f) };
        return g;
    }

    /// <summary>The marker that follows an enemy chosen for the arrows, from PoolUtilities.</summary>
    public static Transform Marker()
    {
        return EngineHost.BuildAsset(() =>
        {
            GameObject go = new GameObject("Marca");
            Gif g = go.AddComponent<Gif>();
            g.TargetFlechas = true;
            g.TipoReproduccion = Gif.Mode.Loop;
            g.CuadrosSprite = new[] { 1, 1 };
            g.Dimencion = new Vector2[0];
            g.Posicionsprite = new Vector2[0];
            g.Child = Assets.Child(go, "Anillo");
            g.OtherChild = GamePrefabs.SpriteSheet(Assets.Child(go, "Brillo"), Gif.Mode.Loop, go.transform, 20).transform;
            return go;
        }).transform;
    }

    /// <summary>The black hole: pulls in what its trigger holds while the power lasts.</summary>
    public static Transform BlackHole()
    {
        GameObject go = new GameObject("Centro");
        go.transform.position = new Vector3(150, 0, -270);
        Poderes p = go.AddComponent<Poderes>();
        p.Agujero = true;
        SphereCollider pull = go.AddComponent<SphereCollider>();
        pull.isTrigger = true;
        pull.radius = 80;
        CollisionTrigger trigger = go.AddComponent<CollisionTrigger>();
        trigger.poder = true;
        trigger.BH = true;
        p.ObjetosxNiveles = new GameObject[5];
        for (int i = 0; i < 5; i++) p.ObjetosxNiveles[i] = Assets.Child(go, "Nivel" + i);
        Assets.Renderer(p.ObjetosxNiveles[4], "black hole");
        go.active = false;
        return go.transform;
    }
}
