// What challenge mode adds to the game scene: the eight giant heroes (GigantTower) waiting above the
// castle, the chain beam (EspecialAmmo with 20 lines and markers), and the pool of the giants' blasts
// (Resources Logic/PoolMunicionesChallenge).
using UnityEngine;

public static class ChallengeParts
{
    public static void Register()
    {
        EngineHost.RegisterResource("Logic/PoolMunicionesChallenge", () =>
        {
            GameObject go = new GameObject("PoolMunicionesChallenge");
            SpawnPool pool = go.AddComponent<SpawnPool>();
            pool.poolName = "PoolMunicionesChallenge";
            PrefabPool blasts = new PrefabPool();
            blasts.prefab = Blast;
            blasts.preloadAmount = 10;
            pool.prefabPools.Add(blasts);
            return go;
        });
    }

    static Transform blast;

    /// <summary>A giant's blast: particles that return to their pool when spent.</summary>
    static Transform Blast
    {
        get
        {
            if (blast == null)
                blast = EngineHost.BuildAsset(() =>
                {
                    GameObject go = new GameObject("Golpe");
                    go.AddComponent<ParticleEmitter>().maxEnergy = 0.8f;
                    go.AddComponent<SonidoPool>().Particula = true;
                    return go;
                }).transform;
            return blast;
        }
    }

    /// <summary>The chain beam: a marker and a line for each of up to 20 chained enemies.</summary>
    public static EspecialAmmo Beam()
    {
        GameObject go = new GameObject("Rayo cadena");
        EspecialAmmo beam = go.AddComponent<EspecialAmmo>();
        beam.SonidosRayo = Assets.Child(go, "Sonidos");
        beam.Sonidos = new AudioSource[7];
        for (int i = 0; i < beam.Sonidos.Length; i++)
        {
            beam.Sonidos[i] = Assets.Child(beam.SonidosRayo, "Sonido" + i).AddComponent<AudioSource>();
            beam.Sonidos[i].clip = Assets.Clip("chain " + i, 0.4f);
        }
        beam.Linea = new LineRenderer[20];
        beam.Rayos = new GameObject[20];
        for (int i = 0; i < 20; i++)
        {
            beam.Linea[i] = Assets.Child(go, "Linea" + i).AddComponent<LineRenderer>();
            beam.Rayos[i] = Assets.Child(go, "Marca" + i);
            beam.Rayos[i].active = false;
        }
        go.active = false;
        return beam;
    }

    /// <summary>The eight giants, each under its own parent that drops onto the castle when chosen.</summary>
    public static GigantTower[] Giants(GameLogic logic, EspecialAmmo beam)
    {
        GigantTower[] giants = new GigantTower[8];
        for (int i = 0; i < 8; i++)
        {
            GameObject parent = new GameObject("Gigante " + Heroes.Names[i]);
            GameObject body = Assets.Child(parent, Heroes.Names[i] + " gigante");
            body.AddComponent<AudioSource>();
            Animation anim = Assets.Animation(body, "AtaqueChallenge", 0.8f, "idle", 2f, "Wild", 2f);
            anim["idle"].wrapMode = WrapMode.Loop;
            GigantTower g = body.AddComponent<GigantTower>();
            g.Municion = Blast;
            g.Linea = beam;
            g.Logic = logic;
            g.WildRate = 1;
            g.VelocidadAnimacion = 1;
            g.Skin = Assets.Renderer(body, Heroes.Names[i] + " giant");
            g.WildSkin = Assets.Material(Heroes.Names[i] + " giant wild");
            g.LuzWild = Bestiary.Trail("Estela gigante");
            g.LuzWild.transform.parent = body.transform;
            g.Humo = Assets.Child(body, "Humo");
            g.Humo.AddComponent<AudioSource>();
            g.Sonidos = new[] { Assets.Clip("giant attack", 0.8f), Assets.Clip("giant wild", 1f) };
            parent.SetActiveRecursively(false);
            giants[i] = g;
        }
        return giants;
    }
}
