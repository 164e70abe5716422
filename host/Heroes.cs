// The heroes of the game scene: the eight TorreDefensiva types with their range trigger, model and
// clips, sounds, badges and numbers; their shots (Ammo of every kind: strike, flying, area, freeze,
// poison, burn, lightning, laser); and the utility prefabs (food popups, fruit, effects, spot badges).
using UnityEngine;

public static class Heroes
{
    /// <summary>
    /// Index in this array is the hero type used everywhere below: Shots, BaseDamage,
    /// TorreDefensiva.TipoTorre and the model, material and sound names all follow it.
    /// </summary>
    public static readonly string[] Names = { "Perro", "Gato", "Tortuga", "Serpiente", "Pinguino", "Abisal", "Salamandra", "Dragon" };
    // Shot kinds of each hero: normal, wild and special (the Ammo tipo numbers the scripts switch on).
    static readonly int[][] Shots = { new[] { 1, 1, 35 }, new[] { 6, 36, 36 }, new[] { 5, 38, 37 }, new[] { 10, 39, 39 },
        new[] { 11, 41, 41 }, new[] { 7, 7, 42 }, new[] { 12, 44, 45 }, new[] { 9, 43, 43 } };
    /// <summary>
    /// Level-one damage of each hero, in Names order; Tower scales it to four upgrade levels.
    /// </summary>
    static readonly float[] BaseDamage = { 400, 280, 320, 240, 120, 600, 320, 160 };

    /// <summary>
    /// Shared prefabs filled by Utilities. Each public getter calls it first, so any of them can be
    /// the first one read.
    /// </summary>
    static Transform popup, fruit, shatter, sparkle, extraPower, extraRange, effect, trail, doom, snowball;

    /// <summary>The utility prefabs the enemies and heroes spawn from PoolUtilities, made once.</summary>
    public static Transform Popup { get { Utilities(); return popup; } }
    /// <summary>
    /// Popup is built before fruit in Utilities, because fruit's ComidaInf points at it.
    /// </summary>
    public static Transform Fruit { get { Utilities(); return fruit; } }
    public static Transform Shatter { get { Utilities(); return shatter; } }
    public static Transform Sparkle { get { Utilities(); return sparkle; } }
    /// <summary>The Yeti's snowball (EspecialBoss), rolled from PoolUtilities at the castle.</summary>
    public static Transform Snowball { get { Utilities(); return snowball; } }
    /// <summary>The poison cloud a doomed enemy leaves (Ammo tipo 40), spawned in PoolMuniciones.</summary>
    public static Transform Doom { get { Utilities(); return doom; } }

    /// <summary>
    /// Builds every utility prefab through one EngineHost.BuildAsset call. The guard tests popup,
    /// which the lambda sets first, so later calls return at once after that lambda has run.
    /// </summary>
    static void Utilities()
    {
        if (popup != null) return;
        EngineHost.BuildAsset(() =>
        {
            popup = Info("Popup", 0).transform;
            fruit = Info("Fruta", 0).transform;
            // The fruit starts as an Info sprite and is turned into a drop: Info off, Drop on,
            // ComidaInf pointing at the popup, the "Comida" tag, and a 14-unit box collider.
            Poderes drop = fruit.GetComponent<Poderes>();
            drop.Info = false;
            drop.Drop = true;
            drop.ComidaInf = popup;
            fruit.tag = "Comida";
            fruit.gameObject.AddComponent<BoxCollider>().size = new Vector3(14, 14, 14);
            shatter = Effect("Hielo roto").transform;
            sparkle = Effect("Brillo").transform;
            // The two spot badges use TipoComida 3, while popup and fruit use 0.
            extraPower = Info("ExtraPower", 3).transform;
            extraRange = Info("ExtraRango", 3).transform;
            effect = Effect("Efecto").transform;
            trail = Bestiary.Trail("Estela").transform;
            // The trail from Bestiary.Trail is switched active and set up for the pool (Pool on,
            // BBestiario off) before it is preloaded.
            trail.gameObject.active = true;
            trail.GetComponent<Luz>().Pool = true;
            trail.GetComponent<Luz>().BBestiario = false;
            // The doom cloud is a tipo 40 shot. Shot gives it its trigger box and
            // CollisionTrigger.
            doom = Shot("Condena", 40).transform;
            // The snowball is built by hand from an EspecialBoss with a "Bola" child, the "snow"
            // renderer, an idle clip, speed 60, damage 10, and two clips (hit and roll).
            GameObject ball = new GameObject("Bola de nieve");
            ball.AddComponent<AudioSource>();
            EspecialBoss roll = ball.AddComponent<EspecialBoss>();
            roll.Bola = Assets.Child(ball, "Bola");
            Assets.Renderer(roll.Bola, "snow");
            Assets.Animation(roll.Bola, "idle", 3.6f);
            roll.Speed = 60;
            roll.Dano = 10;
            roll.Sonidos = new[] { Assets.Clip("snow hit", 0.5f), Assets.Clip("snow roll", 1f) };
            snowball = ball.transform;
            return popup;
        });
    }

    /// <summary>A rising sprite (Poderes Info): food won, or the spot badges.</summary>
    static GameObject Info(string name, int kind)
    {
        // The sprite's AudioSource clip takes the same name as the object.
        GameObject go = new GameObject(name);
        go.AddComponent<AudioSource>().clip = Assets.Clip(name, 0.5f);
        Poderes p = go.AddComponent<Poderes>();
        p.Info = true;
        p.TipoComida = kind;
        p.Ancho = 10;
        p.Alto = 6;
        // Three equal cells stepping 0.05 along x on the atlas row at y 0.9.
        p.Dimencion = new[] { new Vector2(0.05f, 0.05f), new Vector2(0.05f, 0.05f), new Vector2(0.05f, 0.05f) };
        p.Posicionsprite = new[] { new Vector2(0, 0.9f), new Vector2(0.05f, 0.9f), new Vector2(0.1f, 0.9f) };
        return go;
    }

    /// <summary>A short effect that lets its particles go and returns to PoolUtilities after a second.</summary>
    static GameObject Effect(string name)
    {
        GameObject go = new GameObject(name);
        Gif g = GamePrefabs.Sheet(go, Gif.Mode.Loop, 1, 1);
        g.TiempoReciclaje = true;
        g.TiempoDesPArticula = 0.5f;
        g.TiempoEliminacion = 1;
        Assets.Child(go, "Particulas").AddComponent<ParticleEmitter>();
        return go;
    }

    /// <summary>Preloads the utility prefabs into PoolUtilities (Poderes first, fewer than 31 of them).</summary>
    public static void FillUtilities(System.Action<Transform, int> preload)
    {
        // Utilities runs first so that none of the references handed to preload is null.
        Utilities();
        // The four Poderes prefabs come first: 12 + 6 + 3 + 3 = 24 copies, which stays under the
        // 31 in the summary. The effect prefabs follow, making 52 copies in all.
        preload(popup, 12);
        preload(fruit, 6);
        preload(extraPower, 3);
        preload(extraRange, 3);
        preload(shatter, 6);
        preload(sparkle, 4);
        preload(effect, 12);
        preload(trail, 4);
        preload(snowball, 2);
    }

    /// <summary>The eight hero prefabs, with their shots preloaded in PoolMuniciones.</summary>
    public static Transform[] Build(LinkedSpriteManager manager, System.Action<Transform, int> ammo)
    {
        // Utilities must run before any Shot or Tower call, because those read effect, trail,
        // extraPower and extraRange.
        Utilities();
        Transform[] towers = new Transform[8];
        for (int t = 0; t < 8; t++)
        {
            // Three shots per hero, from Shots[t]: normal, wild and special.
            Transform[] shots = new Transform[3];
            for (int k = 0; k < 3; k++)
            {
                shots[k] = EngineHost.BuildAsset(() => Shot(Names[t] + " shot " + k, Shots[t][k])).transform;
                // The conditional binds looser than ||, so the whole test chooses the count: tipo
                // 36, 42 and 43 get 12 copies, the rest 6. For Gato {6, 36, 36} that gives 6, 12
                // and 12.
                ammo(shots[k], Shots[t][k] == 36 || Shots[t][k] == 43 || Shots[t][k] == 42 ? 12 : 6);
            }
            // A copy of t made inside the loop body. A for-loop variable is one variable shared by
            // all closures, so the tower lambda captures type instead.
            int type = t;
            towers[t] = EngineHost.BuildAsset(() => Tower(type, shots, manager)).transform;
        }
        return towers;
    }

    /// <summary>
    /// Puts together one TorreDefensiva: shot kinds and numbers, the range trigger and disc, the
    /// model with clips and wild material, sounds, the level badge, and the "No", shadow and box
    /// children.
    /// </summary>
    static GameObject Tower(int type, Transform[] shots, LinkedSpriteManager manager)
    {
        // SaveAndLoad reads up to ten letters of a hero's name, so each is longer than that.
        GameObject go = new GameObject(Names[type] + " defender");
        go.tag = "Torre";
        // A hero taken from the bar is handed out here, far above the camera's view, so the panel that
        // SpawnTorre opens for it lies off the screen (a place past 1 is read by iGUI as pixels).
        go.transform.position = new Vector3(150, 100000, -270);
        TorreDefensiva td = go.AddComponent<TorreDefensiva>();
        td.TipoTorre = type;
        // The Perro, toruga and Dagon flags are true only for hero indexes 0, 2 and 5.
        td.Perro = type == 0;
        td.toruga = type == 2;
        td.Dagon = type == 5;
        // The current tipo starts at the normal shot kind.
        td.tipoNormal = td.tipo = Shots[type][0];
        td.tipoWild = Shots[type][1];
        td.tipoEspecial = Shots[type][2];
        float d = BaseDamage[type];
        // Four levels from the base: for Perro's 400 that is 400, 600, 880 and 1200.
        td.Damage = new[] { d, d * 1.5f, d * 2.2f, d * 3f };
        // Cost of level 0 is 0; Sell has one value per level as well.
        td.Cost = new float[] { 0, 80, 120, 180 };
        td.Sell = new[] { 50, 90, 150, 240 };
        td.RateAmmo = 1.2f;
        td.TiempoHit = 0.3f;
        td.VelocidadAnimacion = 1;
        td.WildChange = 1;
        td.RangoRandom = 25;
        td.Idle = new[] { "Good job", "Here they come!", "Stay sharp", "Get ready", "For the castle!" };
        td.Ataque = new[] { "Take this!", "Gotcha!" };
        td.Especial = "Wild attack!";
        td.ColorEspecial = new Color32(255, 200, 0, 255);
        td.TransformsMuniciones = shots;
        // Five utility slots: trail sits in slot 2, and effect fills slots 0, 1, 3 and 4.
        td.TransformsUtilities = new[] { effect, effect, trail, effect, effect };
        td.ExtraPower = extraPower;
        td.ExtraRango = extraRange;

        td.Hijo = Assets.Child(go, "Rango colision");
        // The range trigger lives on its own child on layer 8. TorreColliders' Padre links its
        // hits back to this tower.
        td.Hijo.layer = 8;
        td.Colider = td.Hijo.AddComponent<CapsuleCollider>();
        td.Colider.isTrigger = true;
        td.Colider.radius = 55;
        td.Colider.height = 90;
        td.Hijo.AddComponent<TorreColliders>().Padre = td;
        td.Rango = Assets.Child(go, "Rango").transform;
        // The disc is 110 across, twice the capsule's 55 radius.
        td.Rango.localScale = new Vector3(110, 1, 110);
        Assets.Renderer(td.Rango.gameObject, "range");
        // Three range materials, in the order green, blue, red.
        td.Rangos = new[] { Assets.Material("range green"), Assets.Material("range blue"), Assets.Material("range red") };

        td.GeometriaAnimal = Assets.Child(go, "Modelo");
        Animation anim = Assets.Animation(td.GeometriaAnimal, "Ataque", 0.8f, "idle", 2f, "Wild", 2f);
        // Only idle is set to loop; Ataque and Wild keep the default wrap mode.
        anim["idle"].wrapMode = WrapMode.Loop;
        td.RendersTorre = Assets.Renderer(td.GeometriaAnimal, Names[type]);
        // Slot 0 holds the model's own shared material and slot 1 the "<name> wild" material.
        td.TexturasTorre = new[] { td.RendersTorre.sharedMaterial, Assets.Material(Names[type] + " wild") };
        // Only hero 0 gets the Estela line, with 8 points.
        if (td.Perro)
        {
            LineRenderer line = Assets.Child(td.GeometriaAnimal, "Estela").AddComponent<LineRenderer>();
            line.positions = new Vector3[8];
        }
        td.spawn = Assets.Child(td.GeometriaAnimal, "Spawn").transform;
        // Shots leave 15 units up and 5 forward from the model's origin.
        td.spawn.localPosition = new Vector3(0, 15, 5);
        td.ManagerSonidos = new[] { Assets.Child(go, "Sonido0").AddComponent<AudioSource>(), Assets.Child(go, "Sonido1").AddComponent<AudioSource>() };
        td.Sonidos = new AudioClip[5];
        // Clips are named "<hero> sound 0" to "<hero> sound 4".
        for (int i = 0; i < 5; i++) td.Sonidos[i] = Assets.Clip(Names[type] + " sound " + i, 0.5f);

        GameObject badge = Assets.Child(go, "Nivel");
        Gif level = badge.AddComponent<Gif>();
        // The badge stays on one cell (Stop). Its four atlas cells at y 0.8 match the four entries
        // of Damage, Cost and Sell.
        level.TipoReproduccion = Gif.Mode.Stop;
        level.Manager = manager;
        level.Ancho = 8;
        level.Alto = 8;
        level.CuadrosSprite = new[] { 1, 1 };
        level.Dimencion = new[] { new Vector2(0.05f, 0.05f) };
        level.Posicionsprite = new[] { new Vector2(0, 0.8f), new Vector2(0.05f, 0.8f), new Vector2(0.1f, 0.8f), new Vector2(0.15f, 0.8f) };
        td.ObjetoUpgrade = badge;
        td.No = GamePrefabs.Image(go, "No", manager, null).gameObject;
        td.Sombra = GamePrefabs.Image(go, "Sombra", manager, null).gameObject;
        // The "Caja" child is tagged "Torre" like the root. Its box is 20 high with its center at
        // 10, so the box's base sits at the child's origin.
        td.Box = Assets.Child(go, "Caja");
        td.Box.tag = "Torre";
        BoxCollider box = td.Box.AddComponent<BoxCollider>();
        box.size = new Vector3(14, 20, 14);
        box.center = new Vector3(0, 10, 0);
        return go;
    }

    /// <summary>A shot of the given Ammo tipo, with what that kind reads: emitters, trails, triggers, lines.</summary>
    static GameObject Shot(string name, int tipo)
    {
        // The sprite settings are shared by all kinds: 12x12, four cells in one row at 12 fps. The
        // tipo then chooses the hit mode and the extra parts.
        GameObject go = new GameObject(name);
        Ammo a = go.AddComponent<Ammo>();
        a.tipo = tipo;
        a.Speed = 150;
        a.TiempoAtaque = 0.4f;
        // The shot's sprite: four cells that a strike plays once.
        a.Dimencion = new[] { new Vector2(0.05f, 0.05f) };
        a.Posicionsprite = new[] { new Vector2(0.5f, 0.9f) };
        a.Ancho = a.Alto = 12;
        a.SpriteName = name;
        a.Columnas = a.TotalCeldas = 4;
        a.Filas = 1;
        a.Fps = 12;
        a.PadreSprite = go.transform;
        go.AddComponent<AudioSource>();
        // Each shot gets one mode. Strike kinds (1, 35, 10, 39) set Cortar, 7 and 42 set Rayo, 9
        // and 43 set Laser, and all others fire (Disparar). Tipo 6, for example, fires.
        bool strike = tipo == 1 || tipo == 35 || tipo == 10 || tipo == 39;
        bool lightning = tipo == 7 || tipo == 42;
        bool laser = tipo == 9 || tipo == 43;
        a.Cortar = strike;
        a.Rayo = lightning;
        a.Laser = laser;
        a.Disparar = !strike && !lightning && !laser;
        GameObject fx = Assets.Child(go, "Particulas");
        fx.AddComponent<ParticleEmitter>();
        fx.AddComponent<ParticleRenderer>();
        if (tipo == 6 || tipo == 36) Assets.Child(go, "Estela").AddComponent<LineRenderer>();
        if (tipo == 12 || tipo == 44 || tipo == 45)
        {
            a.Child = Assets.Child(go, "Fuego").transform;
            a.Child.gameObject.AddComponent<ParticleEmitter>();
        }
        a.Cortar = a.Cortar || tipo == 40;
        a.Disparar = a.Disparar && tipo != 40;
        if (tipo == 40)
        {
            // The cloud trigger is 40x20x40 and centered 50 below the shot. TiempoAtaque rises
            // from 0.4 to 1.
            BoxCollider cloud = go.AddComponent<BoxCollider>();
            cloud.isTrigger = true;
            cloud.size = new Vector3(40, 20, 40);
            cloud.center = new Vector3(0, -50, 0);
            go.AddComponent<CollisionTrigger>();
            a.TiempoAtaque = 1;
        }
        if (laser)
        {
            BoxCollider beam = go.AddComponent<BoxCollider>();
            beam.isTrigger = true;
            // 300 long with its center at z 150, so the beam reaches from the shot's origin to 300
            // ahead.
            beam.size = new Vector3(12, 30, 300);
            beam.center = new Vector3(0, 0, 150);
            go.AddComponent<CollisionTrigger>();
        }
        // Area kinds get a 30-radius trigger sphere. Tipo 45 also has the Fuego child from above.
        if (tipo == 5 || tipo == 37 || tipo == 38 || tipo == 11 || tipo == 41 || tipo == 45)
        {
            SphereCollider area = go.AddComponent<SphereCollider>();
            area.isTrigger = true;
            area.radius = 30;
            go.AddComponent<CollisionTrigger>();
            // Only tipo 37 gets a third sub-shot: "<name> shard" of tipo 5. That shard takes this
            // branch again, but its third slot is effect, so the nesting stops after one level.
            a.TransformsMuniciones = new[] { effect, effect, tipo == 37 ? EngineHost.BuildAsset(() => Shot(name + " shard", 5)).transform : effect };
        }
        if (lightning)
        {
            // CantRayos and the Rayo line both use 5.
            a.CantRayos = 5;
            LineRenderer line = Assets.Child(go, "Rayo").AddComponent<LineRenderer>();
            line.positions = new Vector3[5];
            a.Child = GamePrefabs.Sheet(Assets.Child(go, "Impacto"), Gif.Mode.Loop, 1, 1).transform;
            a.Child2 = GamePrefabs.Sheet(Assets.Child(go, "Chispa"), Gif.Mode.Loop, 1, 1).transform;
        }
        if (laser)
        {
            go.AddComponent<LineRenderer>();
            a.Lasers = new LineRenderer[6];
            // Six laser lines besides the root's own, spaced 20 apart along z: 0, 20 … 100.
            for (int i = 0; i < 6; i++)
            {
                GameObject part = Assets.Child(go, "Laser" + i);
                part.transform.localPosition = new Vector3(0, 0, 20 * i);
                a.Lasers[i] = part.AddComponent<LineRenderer>();
            }
        }
        return go;
    }
}
