// Prefabs of the game scene, built in code in their plainest working form: batched sprites, sheet
// animations, enemies (one per kind and map, in the map's enemy pool) and the utility objects.
using System.Collections.Generic;
using UnityEngine;

public static class GamePrefabs
{
    public static readonly string[] Maps = { "Bosque", "Hielo", "Isla", "Fuego", "Ancestral" };
    // The enemies of each map, as the level tables name them.
    static readonly string[][] MapEnemies = {
        new[] { "Brownie", "Fairy", "Orco", "GoblinI", "Treant", "GoblinII", "Ciclope" },
        new[] { "Brownie", "Fairy", "Orco", "GoblinI", "Treant", "GoblinII", "Golem", "Yeti" },
        new[] { "Brownie", "Fairy", "Orco", "GoblinI", "Treant", "MonstruoMarino", "GoblinII", "Golem", "Triton", "Grifo" },
        new[] { "Brownie", "Fairy", "Orco", "GoblinI", "Treant", "MonstruoMarino", "GoblinII", "Golem", "Triton", "Minotauro", "Dragon" },
        new[] { "Brownie", "Fairy", "Orco", "GoblinI", "Treant", "MonstruoMarino", "Golem", "Triton", "Minotauro", "Troya", "Boss", "OrcoMini", "Boss2" } };
    static readonly string[] SubBosses = { "GoblinII", "Golem", "Triton", "Minotauro", "Troya" };
    static readonly string[] Bosses = { "Ciclope", "Yeti", "Grifo", "Dragon", "Boss", "Boss2" };

    /// <summary>A batched sprite: a SimpleImage drawn by the given manager, or by its pool's manager when none is given.</summary>
    public static SimpleImage Image(GameObject parent, string name, LinkedSpriteManager manager, Transform padre)
    {
        GameObject go = Assets.Child(parent, name);
        SimpleImage s = go.AddComponent<SimpleImage>();
        s.Manager = manager;
        s.Padre = padre;
        s.Ancho = 10;
        s.Alto = 2;
        s.Dimencion = new Vector2(0.1f, 0.02f);
        s.BillBoard = true;
        return s;
    }

    /// <summary>A sprite-sheet animation drawn by a sprite manager: four cells in a row, looping for ever or
    /// played once as the mode says. Padre is a transform whose parent is the pool's ManagerSelect.</summary>
    public static Gif SpriteSheet(GameObject go, Gif.Mode mode, Transform padre, int size)
    {
        Gif g = go.AddComponent<Gif>();
        g.TipoReproduccion = mode;
        g.Padre = padre;
        g.Ancho = g.Alto = size;
        g.Dimencion = new[] { new Vector2(0.05f, 0.05f) };
        g.Posicionsprite = new[] { new Vector2(0.5f, 0.95f) };
        g.SpriteName = go.name;
        g.Columnas = g.TotalCeldas = 4;
        g.Filas = 1;
        g.Fps = 12;
        g.Loop = mode == Gif.Mode.Loop ? -1 : 0;
        return g;
    }

    /// <summary>A sheet animation on its own material (Gif without sprite cells).</summary>
    public static Gif Sheet(GameObject go, Gif.Mode mode, int columns, int rows)
    {
        Assets.Renderer(go, go.name);
        Gif g = go.AddComponent<Gif>();
        g.TipoReproduccion = mode;
        g.CuadrosSprite = new int[] { columns, rows };
        g.Dimencion = new Vector2[0];
        g.Posicionsprite = new Vector2[0];
        return g;
    }

    public static void Register()
    {
        for (int m = 0; m < Maps.Length; m++)
        {
            string map = Maps[m];
            string[] enemies = MapEnemies[m];
            EngineHost.RegisterResource("Logic/Pool" + map + "Enemies", () => EnemyPool(map, enemies));
            EngineHost.RegisterResource("GUI/HD/Castillos/R_" + map, () => Assets.Blank("castle " + map));
            for (int l = 0; l < 4; l++)
            {
                string name = map == "Hielo" ? "Snow" : map + l;
                EngineHost.RegisterResource("ParticulasMapas/" + name, () => Particles(name));
            }
        }
        for (int n = 1; n <= 20; n++)
        {
            string path = "GUI/HD/Locked/Premio_" + n;
            EngineHost.RegisterResource(path, () => Assets.Blank(path));
        }
        EngineHost.RegisterResource("Utilities/Arbol", () => Tree());
        foreach (string boss in new[] { "Ciclope", "Yeti", "Grifo", "Dragon", "Boss", "Boss2" })
        {
            string path = "GUI/HD/Boss/R_" + boss;
            EngineHost.RegisterResource(path, () => Assets.Blank(path));
        }
    }

    static GameObject Particles(string name)
    {
        GameObject go = new GameObject("Particulas " + name);
        go.AddComponent<ParticleEmitter>();
        return go;
    }

    static GameObject Tree()
    {
        GameObject go = new GameObject("Arbol");
        Assets.Renderer(go, "tree");
        Assets.Animation(go, "Sacar", 2f);
        go.active = false;
        return go;
    }

    /// <summary>The pool "PoolEnemies" of a map, holding its enemies, with a selector that hands their sprites a manager.</summary>
    static GameObject EnemyPool(string map, string[] enemies)
    {
        GameObject go = new GameObject("Pool" + map + "Enemies");
        SpawnPool pool = go.AddComponent<SpawnPool>();
        pool.poolName = "PoolEnemies";
        go.AddComponent<ManagerSelect>().Managers = new LinkedSpriteManager[4];
        Dictionary<string, Enemy> made = new Dictionary<string, Enemy>();
        foreach (string e in enemies)
        {
            PrefabPool p = new PrefabPool();
            made[e] = Enemy(e + "_" + map, e).GetComponent<Enemy>();
            p.prefab = made[e].transform;
            p.preloadAmount = System.Array.IndexOf(Bosses, e) >= 0 ? 1 : e == "OrcoMini" ? 10 : 4;
            pool.prefabPools.Add(p);
        }
        // Troya releases the small orcs; the Dark King's portals bring them too, and he turns into his second form.
        if (made.ContainsKey("Troya")) made["Troya"].ObjetosUso[6] = made["OrcoMini"].transform;
        if (made.ContainsKey("Boss")) made["Boss"].ObjetosUso[6] = made["OrcoMini"].transform;
        if (made.ContainsKey("Boss")) made["Boss"].ObjetosUso[7] = made["Boss2"].transform;
        return go;
    }

    /// <summary>An enemy: the Enemy script on a walking body with its colliders, clips, bars, sprites and lane probe.</summary>
    public static GameObject Enemy(string name, string kind)
    {
        GameObject go = new GameObject(name);
        go.tag = "enemyH";
        go.layer = 12;
        Enemy e = go.AddComponent<Enemy>();
        go.AddComponent<Rigidbody>();
        CapsuleCollider body = go.AddComponent<CapsuleCollider>();
        body.radius = 6;
        body.height = 20;
        body.center = new Vector3(0, 10, 0);
        bool boss = System.Array.IndexOf(Bosses, kind) >= 0, sub = System.Array.IndexOf(SubBosses, kind) >= 0;
        if (boss || sub)
        {
            BoxCollider box = go.AddComponent<BoxCollider>();
            box.size = new Vector3(20, 30, 20);
            box.center = new Vector3(0, 15, 0);
        }
        go.AddComponent<AudioSource>();
        // The second form's special lasts past the 6.43 s at which its laser strikes the tower, the dragon's
        // through its refill (4.53 s, then 3.6 s), and the goblin stays under past the 4 s at which its shadow goes.
        e.ThisAnimation = Assets.Animation(go, "Caminata", 1f, "Caminata2", 1f, "Ataque", 2f, "Muerte", 1.5f, "Pose", 1f,
            "Especial", kind == "Boss2" ? 7f : kind == "Dragon" ? 8.2f : 2f, "Entrada", 3f, "Reconstruccion", 2f, "Sacar", 2f, "Enterrado", 4.5f, "Desenterrado", 1f, "Enojo", 1f, "idle", 1f);
        e.ThisAnimation.wrapMode = WrapMode.Loop;
        // "idle" plays once too: the Dark King waits for it to end before his next portal, and Yes() loops it.
        foreach (string once in new[] { "Ataque", "Muerte", "Especial", "Entrada", "Reconstruccion", "Sacar", "Enterrado", "Desenterrado", "Enojo", "Pose", "idle" })
            e.ThisAnimation[once].wrapMode = WrapMode.Once;
        GameObject model = Assets.Child(go, "Model");
        SkinnedMeshRenderer skin = model.AddComponent<SkinnedMeshRenderer>();
        skin.material = Assets.Material(name);
        skin.materials = new Material[] { skin.material, Assets.Material(name + " 2") };
        e.Skin = skin;
        e.Boss = boss;
        e.SubBoss = sub;
        e.Fairy = kind == "Fairy";
        e.MonstruoMarino = kind == "MonstruoMarino";
        e.Goblin = kind == "GoblinII";
        e.Golem = kind == "Golem";
        e.Triton = kind == "Triton";
        e.Minotauro = kind == "Minotauro";
        e.Troya = kind == "Troya";
        e.Ciclope = kind == "Ciclope";
        e.yeti = kind == "Yeti";
        e.Grifo = kind == "Grifo";
        e.Dragon = kind == "Dragon";
        e.BossV1 = kind == "Boss";
        e.BossV2 = kind == "Boss2";
        e.Velocidad = 1;
        e.relacion = 10;
        e.RateHit = 1f;
        e.Comida = boss ? 100 : sub ? 5 : 2;
        e.Activacion = !boss || kind == "Boss2";
        e.SonidosEnemy = new AudioClip[] { Assets.Clip("death", 1), Assets.Clip("attack", 0.5f), Assets.Clip("hit", 0.5f), Assets.Clip("special", 1), Assets.Clip("boss2", 1) };
        e.Energi = Image(go, "Energi", null, go.transform).transform;
        e.Energi.localPosition = new Vector3(0, 30, 0);
        e.Sombra = Image(go, "Sombra", null, go.transform).gameObject;
        e.Veneno = SpriteSheet(Assets.Child(go, "Veneno"), Gif.Mode.Loop, go.transform, 20).gameObject;
        e.AfterBurn = SpriteSheet(Assets.Child(go, "AfterBurn"), Gif.Mode.Loop, go.transform, 20).gameObject;
        e.Hielo = Image(go, "Hielo", null, go.transform).gameObject;
        e.Hielos = new GameObject[0];
        e.Renders = new Renderer[] { skin };
        e.ChildrenBoxGO = Assets.Child(go, kind);
        e.ObjetosUso = new Transform[9];
        e.ObjetosUso[0] = Heroes.Popup;
        e.ObjetosUso[1] = Heroes.Fruit;
        e.ObjetosUso[2] = Heroes.Shatter;
        e.ObjetosUso[3] = Heroes.Sparkle;
        e.ObjetosUso[4] = Heroes.Doom;
        e.ObjetosUso[5] = Heroes.Snowball;
        e.ObjetosUso[7] = Heroes.Sparkle;
        e.ObjetosUso[8] = Heroes.Sparkle;
        // The parts the special kinds use: rocks, flame, smoke, explosions, hand bolts, laser, tree.
        e.Rocas = Sheet(Assets.Child(go, "Rocas"), Gif.Mode.Loop, 1, 1).gameObject;
        e.FlamaDragon = Assets.Child(go, "Flama");
        e.ParticulasDragon = e.FlamaDragon.AddComponent<ParticleSystem>();
        e.Humo = Assets.Child(go, "Humo");
        e.Explosiones = new[] { Assets.Child(go, "Explosion0"), Assets.Child(go, "Explosion1"), Assets.Child(go, "Explosion2") };
        e.RayoManos = new electro[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject hand = Assets.Child(go, "RayoMano" + i);
            hand.AddComponent<TrailRenderer>();
            e.RayoManos[i] = hand.AddComponent<electro>();
        }
        e.GOEspecialBoss2 = Assets.Child(go, "Especial");
        e.Laser = Assets.Child(e.GOEspecialBoss2, "Laser").AddComponent<electro>();
        e.RenderArbol = Assets.Child(go, "Arbol en mano").AddComponent<SkinnedMeshRenderer>();

        // The lane probe sits on layer 8, with the heroes' ranges, so that touch rays pass through it.
        GameObject probe = Assets.Child(go, "Colisiones");
        probe.layer = 8;
        SphereCollider ring = probe.AddComponent<SphereCollider>();
        ring.isTrigger = true;
        ring.radius = 12;
        ring.center = new Vector3(0, 10, 0);
        EnemyColliders ec = probe.AddComponent<EnemyColliders>();
        ec.Padre = e;
        ec.Centro = Assets.Child(probe, "Centro").transform;
        ec.Derecha = Assets.Child(probe, "Derecha").transform;
        ec.Izquierda = Assets.Child(probe, "Izquierda").transform;
        return go;
    }
}
