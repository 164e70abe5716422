// Scene 2, the game: GameLogic and what it references, the HUD (iGUICode_GenericGame), touch controls,
// the orthographic camera, the board with its ground collider, saving, the enemy parent, the four
// sprite managers, the pools with their selectors, the castle, and the loading overlay.
using UnityEngine;

/// <summary>
/// Builds the whole game scene in one Build call. The helpers below make pools, markers, castles,
/// the banner and the HUD, and Build wires their results into GameLogic, the touch controls and
/// each other.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// The eight hero button names. Hud parents, places, collects and hides them by these names,
    /// and their count matches TowerLevels and TowerPrices.
    /// </summary>
    static readonly string[] TowerButtons = { "buttonAtlasPerro", "buttonAtlasGato", "buttonAtlasTurtle", "buttonAtlasSerpiente",
        "buttonAtlasPinguino", "buttonAtlasAbisal", "buttonAtlasSalamandra", "buttonAtlasDragon" };
    /// <summary>
    /// The six power buttons, as many as PowerLevels and PowerPrices have entries.
    /// </summary>
    static readonly string[] PowerButtons = { "buttonAtlasFlechas", "buttonAtlasHeal", "buttonAtlasHielo", "buttonAtlasRayo", "buttonAtlasFuego", "buttonAtlasHoyo" };
    /// <summary>
    /// Parented into containerChallenge, collected as ChallengeBotones and hidden at the start.
    /// </summary>
    static readonly string[] ChallengeButtons = { "buttonPerroChallenge", "buttonGatoChallenge", "buttonTortugaChallenge", "buttonSerpienteChallenge",
        "buttonPinguinoChallenge", "buttonAbisalChallenge", "buttonSalamandraChallenge", "buttonDragonChallenge" };
    /// <summary>The level (CLevel) each hero and each power needs.</summary>
    public static readonly int[] TowerLevels = { 0, 0, 1, 3, 5, 9, 13, 17 };
    /// <summary>
    /// Handed to the HUD as currentPoderes, the array itself rather than a copy.
    /// </summary>
    public static readonly int[] PowerLevels = { 0, 1, 2, 4, 8, 12 };
    /// <summary>
    /// Passed to GameLogic as PrecioTorres by reference, so the static array and the logic's prices
    /// are one and the same.
    /// </summary>
    public static readonly int[] TowerPrices = { 100, 120, 150, 180, 200, 250, 300, 350 };
    public static readonly int[] PowerPrices = { 30, 40, 50, 60, 70, 80 };

    /// <summary>
    /// Order matters. The sprite managers come first because Hud and Heroes.Build take them, and
    /// the pools exist before anything preloads prefabs into them.
    /// </summary>
    public static void Build()
    {
        new GameObject("Texts").AddComponent<Texts>();
        // Four managers tagged Manager1 to Manager4, each with a renderer for its own sprite
        // material. Index 0 draws the heroes and the bottom bar.
        LinkedSpriteManager[] managers = new LinkedSpriteManager[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject m = new GameObject("Manager" + (i + 1));
            m.tag = "Manager" + (i + 1);
            Assets.Renderer(m, "sprites " + (i + 1));
            managers[i] = m.AddComponent<LinkedSpriteManager>();
        }

        GameObject gl = new GameObject("GameLogic");
        gl.tag = "GL";
        AudioSource music = gl.AddComponent<AudioSource>();
        music.clip = Assets.Clip("level music", 90f);
        // The level music loops for the whole level.
        music.loop = true;
        GameLogic logic = gl.AddComponent<GameLogic>();

        // Each Pool call makes a SpawnPool named as its object, plus a selector with four empty
        // manager slots. The flags then set what each selector is for.
        ManagerSelect ammo = Pool("PoolMuniciones", null);
        ManagerSelect utilities = Pool("PoolUtilities", null);
        utilities.Utilities = true;
        ManagerSelect powers = Pool("PoolPoderes", null);
        powers.Poderes = true;
        ManagerSelect towers = Pool("PoolTorres", null);
        towers.Municion = true;
        // Links the hero pool's selector to the shot pool.
        towers.SelectMuniciones = ammo;

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        // The camera sits at x = 150, the same x as the map plane and the ground box, so the map
        // is centred horizontally.
        cam.transform.position = new Vector3(150, 99.2236f, -413);
        Camera camera = cam.AddComponent<Camera>();
        camera.orthographic = true;
        // An orthographic size of 110 shows 110 units above and below the centre, so the view is
        // 220 world units tall.
        camera.orthographicSize = 110;
        Camara camara = cam.AddComponent<Camara>();
        cam.AddComponent<Quaternions>();
        camara.limite = 280.88f;
        camara.ShakeInensiy = 3;
        camara.ShakeDecay = 6;
        camara.seekTime = 0.3f;
        camara.seekTimeSlide = 0.3f;

        // Callbacks let Heroes put its utility prefabs into PoolUtilities, and its shots into
        // PoolMuniciones, without knowing the pools.
        Heroes.FillUtilities((prefab, n) => Preload(utilities, prefab, n));
        Transform[] heroes = Heroes.Build(managers[0], (prefab, n) => Preload(ammo, prefab, n));
        // Each hero gets its shot spawner only if it is in the pool at the start, so the pool holds
        // one of each kind for every cell of the board that takes a hero (types 0, 2 and 4).
        int cells = 0;
        // For example, a map table with twelve cells of type 0, 2 or 4 gives cells = 12, and each
        // hero is then preloaded twelve times into PoolTorres.
        foreach (int cell in MatrizMapas.Mapas) if (cell == 0 || cell == 2 || cell == 4) cells++;
        foreach (Transform hero in heroes) Preload(towers, hero, cells);

        GameObject board = new GameObject("Board");
        board.transform.position = new Vector3(8.3558f, 0, -82.5844f);
        Board tabla = board.AddComponent<Board>();
        // Marker preloads three of each marker into PoolUtilities before the board gets the
        // prefabs.
        tabla.PowerYrango = new Transform[] { Marker("Boost", utilities), Marker("Rango", utilities) };
        GameObject plano = new GameObject("Plano");
        plano.tag = "MapaAcargar";
        // Centred at (150, 0, -270), the same x and z as the ground box below.
        plano.transform.position = new Vector3(150, 0, -270);
        Assets.Renderer(plano, "map");
        GameObject ground = new GameObject("Suelo");
        // Layer 9 holds only this collider here.
        ground.layer = 9;
        BoxCollider groundBox = ground.AddComponent<BoxCollider>();
        groundBox.center = new Vector3(150, -1, -270);
        // The box is 2 thick with its centre at y = -1, so its top lies at y = 0. It spans x 0 to
        // 300 and z -480 to -60.
        groundBox.size = new Vector3(300, 2, 420);

        SaveAndLoad save = new GameObject("SaveAndLoad").AddComponent<SaveAndLoad>();
        // The same hero array later goes to logic.TransformsTorres, so saving and the logic share
        // one list of prefabs.
        save.TransformsTorres = heroes;
        PadreEnemigos padre = new GameObject("PadreEnemigos").AddComponent<PadreEnemigos>();
        // The enemy list starts empty.
        padre.Enemigos = new System.Collections.Generic.List<Enemy>();
        padre.Logic = gl;

        GameObject touch = new GameObject("FuncionesTouch");
        FuncionesTouch ft = touch.AddComponent<FuncionesTouch>();
        ft.Logica = gl;
        ft.Cam = camara;
        ft.PadreE = padre;
        ft.zoomEpsilon = 5;
        ft.zoomRate = 10;
        ft.AnchoMarco = 0.1f;
        // The beam is made before the giants because each giant keeps it as its Linea.
        ft.Rayo = ChallengeParts.Beam();
        ft.Gigantes = ChallengeParts.Giants(logic, ft.Rayo);
        ft.SpriteFlechas = Powers.Marker();
        // Ten arrow markers are preloaded into PoolUtilities.
        Preload(utilities, ft.SpriteFlechas, 10);

        // The HUD needs the logic, the touch object and the managers. It is then handed to both
        // the touch controls and the logic.
        iGUICode_GenericGame hud = Hud(logic, touch, managers);
        ft.Interfaz = hud;

        logic.Interfaz = hud;
        logic.funcion = ft;
        logic.Tabla = tabla;
        logic.Save = save;
        logic.Camara = camera;
        logic.PadreEne = padre;
        logic.MAnagerPoderes = powers;
        // The names are used as they stand: MAnagerPoderes gets PoolPoderes and ManagerPoderes
        // gets PoolUtilities.
        logic.ManagerPoderes = utilities;
        logic.Plano = plano;
        logic.ObjetoLoading = LoadingOverlay.Build();
        logic.Centro = Powers.BlackHole();
        logic.TemporalTransform = new GameObject("TemporalTransform").transform;
        // As a child of the camera, this reference point moves with the camera.
        logic.RefComida = Assets.Child(cam, "RefComida").transform;
        // Two castle sprites, each a stopped three-column, one-row sheet made by Castle.
        logic.CastilloSprite = Castle("CastilloSprite");
        logic.CastilloSprite2 = Castle("CastilloSprite2");
        // These helper objects start inactive.
        logic.HumoCastillo = new GameObject("HumoCastillo");
        logic.HumoCastillo.active = false;
        logic.Fix = new GameObject("Fix");
        logic.Fix.active = false;
        logic.Challenge = new GameObject("Challenge");
        logic.Challenge.active = false;
        // Each effect source sits on its own child of the GameLogic object, so several sounds can
        // play at once.
        logic.Efectos = Source(gl, "Efectos");
        logic.Efectos2 = Source(gl, "Efectos2");
        logic.Efectos3 = Source(gl, "Efectos3");
        logic.EntradaBoss = Source(gl, "EntradaBoss");
        logic.EntradaBoss.clip = Assets.Clip("boss music", 60f);
        logic.EntradaBoss.loop = true;
        logic.Corno = Source(gl, "Corno");
        logic.Corno.clip = Assets.Clip("horn", 2f);
        logic.Garra = Source(gl, "Garra");
        logic.LogicSounds = new AudioClip[11];
        // Eleven placeholder clips, each one second long.
        for (int i = 0; i < 11; i++) logic.LogicSounds[i] = Assets.Clip("logic sound " + i, 1f);
        // Powers.Build puts the power prefabs into PoolPoderes through the callback and returns
        // their transforms.
        logic.TransformsPoderes = Powers.Build((prefab, n) => Preload(powers, prefab, n));
        logic.TransformsTorres = heroes;
        logic.PrecioTorres = TowerPrices;
        logic.PrecioPoderes = PowerPrices;
        logic.Comparacion = MainMenuScene.Goals;
        // Writes into the existing NombresAchieves array, which must hold at least 20 entries:
        // "Achievement 1" to "Achievement 20".
        for (int i = 0; i < 20; i++) logic.NombresAchieves[i] = "Achievement " + (i + 1);
        logic.NombresGestos = new[] { "Tap", "Drag", "Hold" };
        logic.VelocidadScore = 1;
        // Each emitter sits on an "Agujero" child under its own root object.
        logic.Portal = Assets.Child(new GameObject("Portal"), "Agujero").AddComponent<ParticleEmitter>();
        logic.AgujeroGrande = Assets.Child(new GameObject("AgujeroGrande"), "Agujero").AddComponent<ParticleEmitter>();
        logic.Rayo = new GameObject("Rayo");
        logic.Rayo.active = false;

        // The fountain the Triton starts, the two chasms of the first ancestral level, and the boss banner.
        GameObject fountain = new GameObject("Fuente");
        fountain.tag = "Fuente";
        // The fountain emits nothing until it is started.
        fountain.AddComponent<ParticleEmitter>().emit = false;
        // Only their tags mark these two objects; they have no components.
        new GameObject("AbismoI").tag = "AbismoI";
        new GameObject("AbismoD").tag = "AbismoD";
        logic.SalidaBoss = Banner(gl);

        // The helpers placed in the scene: the frame-rate readout, and the collector every 300 frames.
        GameObject fps = new GameObject("FPS");
        fps.AddComponent<GUIText>();
        fps.AddComponent<FPS>();
        // The same FPS object also carries the frame-rate text and its script.
        fps.AddComponent<GarbageCollectManager>().frameFreq = 300;
    }

    static AudioSource Source(GameObject parent, string name)
    {
        // An AudioSource on a new child with the given name, placed at the parent's origin.
        return Assets.Child(parent, name).AddComponent<AudioSource>();
    }

    /// <summary>A pool by name on its own object, with the selector that renames and hands out its instances.</summary>
    static ManagerSelect Pool(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the pool at the scene root. Only PoolMensajes is given a parent,
        // the HUD root.
        if (parent != null) go.transform.parent = parent.transform;
        go.AddComponent<SpawnPool>().poolName = name;
        ManagerSelect select = go.AddComponent<ManagerSelect>();
        // Four empty slots, the same count as the scene's sprite managers.
        select.Managers = new LinkedSpriteManager[4];
        return select;
    }

    static void Preload(ManagerSelect pool, Transform prefab, int count)
    {
        // Each call adds one PrefabPool entry to the selector's SpawnPool, preloading count
        // instances of the prefab.
        PrefabPool p = new PrefabPool();
        p.prefab = prefab;
        p.preloadAmount = count;
        pool.GetComponent<SpawnPool>().prefabPools.Add(p);
    }

    /// <summary>The blue (range) and red (boost) spot markers the board places on its spots.</summary>
    static Transform Marker(string name, ManagerSelect pool)
    {
        // BuildAsset wraps the built object, which gets a renderer with a material named like
        // itself. Three of each are preloaded.
        Transform prefab = EngineHost.BuildAsset(() => Assets.Renderer(new GameObject(name), name).gameObject).transform;
        Preload(pool, prefab, 3);
        return prefab;
    }

    /// <summary>The boss banner: name text, portrait and backdrop; it hides itself when it starts.</summary>
    static GameObject Banner(GameObject logic)
    {
        GameObject go = new GameObject("SalidaBoss");
        SalidaBoss banner = go.AddComponent<SalidaBoss>();
        banner.Logica = logic;
        // Six resolution entries, all 552.
        banner.Resoluciones = new[] { 552, 552, 552, 552, 552, 552 };
        GameObject name = Assets.Child(go, "Nombre");
        Assets.Renderer(name, "banner text");
        name.AddComponent<TextMesh>();
        // Holds the name text, the portrait and the backdrop, in that order.
        banner.SombraBossLetras = new[] { name, Assets.Renderer(Assets.Child(go, "Retrato"), "portrait").gameObject,
            Assets.Renderer(Assets.Child(go, "Fondo"), "backdrop").gameObject };
        return go;
    }

    static GameObject Castle(string name)
    {
        GameObject go = new GameObject(name);
        // Mode Stop with three columns and one row.
        GamePrefabs.Sheet(go, Gif.Mode.Stop, 3, 1);
        return go;
    }

    static iGUICode_GenericGame Hud(GameLogic logic, GameObject touch, LinkedSpriteManager[] managers)
    {
        // The bottom bar's sprites come first, so that they have their sprites before the HUD starts.
        GameObject bar = new GameObject("BarraInferior");
        // 8 tower, 6 power and 3 static images, all drawn by managers[0]. Images lines each group
        // up in a row.
        SimpleImage[] torresD = Images(bar, "BotonTorre", 8, managers[0]);
        SimpleImage[] poderesD = Images(bar, "BotonPoder", 6, managers[0]);
        SimpleImage[] statics = Images(bar, "BotonStatic", 3, managers[0]);
        SimpleImage estrella = GamePrefabs.Image(bar, "Estrella", managers[0], null);
        SimpleImage torre = GamePrefabs.Image(bar, "Torre", managers[0], null);
        TextMesh[] textos = new TextMesh[4];
        string[] texts = { "Score", "Fruit", "Mana", "Wave" };
        for (int i = 0; i < 4; i++)
        {
            GameObject t = Assets.Child(bar, "Texto" + texts[i]);
            Assets.Renderer(t, "font");
            textos[i] = t.AddComponent<TextMesh>();
        }
        // The builder makes the HUD screen under "root1". b.Script is the iGUICode_GenericGame
        // component it creates.
        ScreenBuilder b = new ScreenBuilder(typeof(iGUICode_GenericGame), "root1");
        iGUICode_GenericGame hud = (iGUICode_GenericGame)b.Script;
        b.Parent("containerAll", "containerGame", "containerTorresPoderes", "containerTutorial", "containerGesto", "containerBoss",
            "containerAchievement", "containerBestiario", "containerChallenge", "containerUpgradeHorizontal", "containerUpgradeVertical",
            "containerPopUpInfoIzquierda", "containerPopUpInfoDerecha", "containerGood", "containerGreat", "containerExcellent",
            "containerAwesome", "containerIncredible", "containerOutstanding");
        // The in-game labels, bars and alert textures all sit in containerGame, the one container
        // that is not hidden below.
        b.Parent("containerGame", "labelMana", "labelFruit", "labelHP", "labelBonus", "progressBarVidaCastillo", "progressBarPoder",
            "imageProgresPoder", "progressBarTorre", "imageProgresTorre", "StartLabel", "textureUVAlert", "textureUVNextWave",
            "textureUVFinalWave", "textureUVFinalBoss", "MensajeCastillo", "labelCombo", "labelPowerIndication", "textureUVEs1",
            "textureUVEs2", "buttonAtlasPausa", "buttonAtlasPlay");
        b.Parent("containerTorresPoderes", "containerTorres", "containerPoderes", "buttonAtlasTorres", "buttonAtlasPoderes");
        b.Parent("containerTorres", TowerButtons);
        b.Parent("containerPoderes", PowerButtons);
        // The hero and power buttons are slots of a bar along the bottom edge; the HUD packs the
        // unlocked ones into the rightmost slots.
        for (int i = 0; i < TowerButtons.Length; i++) b[TowerButtons[i]].positionAndSize = new Rect(470 + 68 * i, 1, 58, 20);
        for (int i = 0; i < PowerButtons.Length; i++) b[PowerButtons[i]].positionAndSize = new Rect(606 + 68 * i, 1, 58, 20);
        // The Torres and Poderes toggles sit 70 apart, left of the slots.
        b["buttonAtlasTorres"].positionAndSize = new Rect(330, 1, 58, 20);
        b["buttonAtlasPoderes"].positionAndSize = new Rect(400, 1, 58, 20);
        b.Parent("containerTutorial", "containerDesTutorial", "buttonAtlasNext", "buttonAtlasSkip", "textureUVFlecha1", "textureUVFlecha2");
        b.Parent("containerDesTutorial", "labelDesTutorial");
        b.Parent("containerGesto", "labelGesto");
        b.Parent("containerBoss", "labelBossText", "buttonAtlasBossYes", "buttonAtlasBossNo");
        // Either answer to the final boss plays both buttons' click action, which hides them.
        foreach (string answer in new[] { "buttonAtlasBossYes", "buttonAtlasBossNo" })
            b.Get<iGUIButtonAtlas>(answer).onClick = new iGUI.iGUIAction[] { b.Action(answer, null, new[] { answer }, null) };
        b.Parent("containerAchievement", "labelNombreAchievement");
        b.Parent("containerChallenge", ChallengeButtons);
        // The tower panel sits on the tower: its buttons lie within the box around the tower that keeps it open.
        b.Parent("containerUpgradeHorizontal", "buttonAtlasSell", "buttonAtlasUpgrade", "textureUVMax");
        b["buttonAtlasSell"].positionAndSize = new Rect(0.3f, 0.5f, 58, 20);
        b["buttonAtlasUpgrade"].positionAndSize = new Rect(0.7f, 0.5f, 58, 20);
        // The Max texture takes the Upgrade button's spot and starts hidden.
        b["textureUVMax"].positionAndSize = new Rect(0.7f, 0.5f, 58, 20);
        // The vertical panel, used at the screen's edges, is narrow: Upgrade lies above the tower and Sell below it.
        b.Duplicate("buttonAtlasSell", "containerUpgradeVertical").positionAndSize = new Rect(0.5f, 0.9f, 58, 20);
        b.Duplicate("buttonAtlasUpgrade", "containerUpgradeVertical").positionAndSize = new Rect(0.5f, 0.1f, 58, 20);
        // The info popups sit in the bottom corners; the one on the right (Derecha) serves towers
        // on the left half and shows the "Izquierda" labels and the "Derecha" targets.
        string[] targets = { "buttonAtlasFirst", "buttonAtlasLast", "buttonAtlasStrong", "buttonAtlasWeak" };
        b.Parent("containerPopUpInfoDerecha", "labelTipoIzquierda", "labelDescripcionIzquierda");
        b.Parent("containerPopUpInfoDerecha", targets);
        b.Parent("containerPopUpInfoIzquierda", "labelTipoDerecha", "labelDescripcionDerecha");
        iGUIButtonAtlas[] left = new iGUIButtonAtlas[4];
        for (int i = 0; i < 4; i++)
        {
            // The targets are spread at x = 0.1, 0.35, 0.6 and 0.85. Each is placed before
            // Duplicate, so its copy for the left popup is made from the placed button.
            b[targets[i]].positionAndSize = new Rect(0.1f + 0.25f * i, 0.9f, 58, 20);
            left[i] = (iGUIButtonAtlas)b.Duplicate(targets[i], "containerPopUpInfoIzquierda");
        }
        // The copies become TargetsIzquierda; the originals become TargetsDerecha below.
        b.Set("TargetsIzquierda", left);
        // containerPause, containerWin and containerLose are not in containerAll's list.
        b.Parent("containerPause", "buttonAtlasResume", "buttonAtlasMenu", "buttonAtlasRestart", "labelWaveInfo", "labelTowersInfo",
            "labelKillsInfo", "labelMundoInfo", "labelStageInfo", "labelDifficultyinfo", "textureUVMiniBosque", "textureUVMiniHielo",
            "textureUVMiniIsla", "textureUVMiniFuego", "textureUVMiniAncestral");
        b.Parent("containerWin", "containerPanoWin", "containerPanoPremio", "buttonAtlasWNrestart", "buttonAtlasWNmenu");
        b.Parent("containerPanoWin", "labelYouWin", "labelScoreW", "labelHiScore", "labelNewScore", "labelScoreIniW", "labelManaW",
            "labelFruitW", "labelCastilloW", "labelDifficultyW", "labelStageW", "textureUVEstrella1", "textureUVEstrella2", "textureUVEstrella3");
        b.Parent("containerPanoPremio", "imagePremio", "labelTituloPremio", "labelMundo");
        b.Parent("containerLose", "buttonAtlasGOyes", "buttonAtlasGOno");
        b["MensajeCastillo"].positionAndSize = new Rect(0, 0, 0.2f, 0.08f);
        // GameLogic fills the power bar with the elapsed share of the power in percent.
        b.Get<iGUI.iGUIProgressBar>("progressBarPoder").max = 100;
        b["containerUpgradeHorizontal"].positionAndSize = new Rect(0, 0, 0.3f, 0.3f);
        b["containerUpgradeVertical"].positionAndSize = new Rect(0, 0, 0.15f, 0.4f);
        // The right popup is anchored at (1, 1) and the left at (0, 1), each 0.36 by 0.22.
        b["containerPopUpInfoDerecha"].positionAndSize = new Rect(1, 1, 0.36f, 0.22f);
        b["containerPopUpInfoIzquierda"].positionAndSize = new Rect(0, 1, 0.36f, 0.22f);

        // These calls fill the HUD's arrays with named elements. The generic forms instead create
        // eight new elements in the given container.
        b.Array("BotonesTorres", TowerButtons);
        b.Array("BotonesPoderes", PowerButtons);
        b.Array("ChallengeBotones", ChallengeButtons);
        b.Array("TargetsDerecha", targets);
        b.Array<iGUITextureUV>("ElementosAtaquesDerecha", 8, "containerPopUpInfoDerecha");
        b.Array<iGUITextureUV>("ElementosAvatarsTorresDerecha", 8, "containerPopUpInfoDerecha");
        b.Array<iGUITextureUV>("ElementosAtaquesIzquierda", 8, "containerPopUpInfoIzquierda");
        b.Array<iGUITextureUV>("ElementosAvatarsTorresIzquierda", 8, "containerPopUpInfoIzquierda");
        b.Array<iGUITextureUV>("ChallengeHeroes", 8, "containerChallenge");
        b.Array<iGUI.iGUILabel>("ChallengeLabel", 8, "containerChallenge");

        // Everything starts hidden except the main game parts. The pause, win and lose screens,
        // the popups and the rating banners appear only when shown.
        b.Hide("containerPause", "containerWin", "containerLose", "containerTutorial", "containerGesto", "containerBoss", "containerAchievement",
            "containerBestiario", "containerChallenge", "containerUpgradeHorizontal", "containerUpgradeVertical", "containerPopUpInfoIzquierda",
            "containerPopUpInfoDerecha", "containerGood", "containerGreat", "containerExcellent", "containerAwesome", "containerIncredible",
            "containerOutstanding", "containerPoderes", "containerPanoPremio", "buttonAtlasTorres", "progressBarPoder", "imageProgresPoder",
            "progressBarTorre", "imageProgresTorre", "StartLabel", "textureUVAlert", "textureUVNextWave", "textureUVFinalWave",
            "textureUVFinalBoss", "MensajeCastillo", "labelCombo", "imageFondoNegro", "imageWild", "imageEvilWild", "labelVictori",
            "textureUVMiniBosque", "textureUVMiniHielo", "textureUVMiniIsla", "textureUVMiniFuego", "textureUVMiniAncestral",
            "textureUVMax", "imagePremio", "buttonAtlasBossYes", "buttonAtlasBossNo");
        b.Hide(TowerButtons);
        b.Hide(PowerButtons);
        b.Hide(ChallengeButtons);

        hud.Logic = logic;
        hud.FTouch = touch;
        // Speech bubbles come from a message pool that sits under the HUD root with its own
        // container.
        GameObject messages = Pool("PoolMensajes", b.Root).gameObject;
        messages.AddComponent<iGUI.iGUIContainer>();
        hud.Mensaje = EngineHost.BuildAsset(() => Message()).transform;
        hud.Descarga = Assets.Material("download");
        hud.LoadMiss = Assets.Material("load miss");
        hud.Materiales = new Material[] { Assets.Material("hud atlas 1"), Assets.Material("hud atlas 2") };
        hud.BotonesTorresD = torresD;
        hud.BotonesPoderesD = poderesD;
        hud.BotonesStatic = statics;
        hud.EstrellaD = estrella;
        hud.TorreD = torre;
        hud.TextosD = textos;
        // The unlock tables are passed as they are, not copied.
        hud.currentTorres = TowerLevels;
        hud.currentPoderes = PowerLevels;
        // An empty array, so no abilities.
        hud.currentHAbilities = new int[0];
        // Inactive roots for the win, wild and evil-wild particles.
        hud.ParticulasWin = Inactive("ParticulasWin");
        hud.ParticulasWild = Inactive("ParticulasWild");
        hud.ParticulasEvilWild = Inactive("ParticulasEvilWild");
        hud.ExploEstrella1 = new GameObject("ExploEstrella1").AddComponent<ParticleEmitter>();
        hud.ExploEstrella2 = new GameObject("ExploEstrella2").AddComponent<ParticleEmitter>();
        hud.ExploEstrella3 = new GameObject("ExploEstrella3").AddComponent<ParticleEmitter>();
        hud.ExplosionGrande = new GameObject("ExplosionGrande").AddComponent<ParticleEmitter>();
        hud.Shine = new GameObject("Shine").AddComponent<ParticleEmitter>();
        hud.Pano = Assets.Renderer(new GameObject("Pano"), "fog");
        hud.Managers = new GameObject[4];
        // The HUD keeps the managers' GameObjects, in the same order as the managers.
        for (int i = 0; i < 4; i++) hud.Managers[i] = managers[i].gameObject;
        return hud;
    }

    /// <summary>A hero's speech bubble: a label that shows itself and hides again after three seconds.</summary>
    static GameObject Message()
    {
        GameObject go = new GameObject("Mensaje");
        iGUI.iGUILabel label = go.AddComponent<iGUI.iGUILabel>();
        // The label is 0.2 by 0.05 of the screen.
        label.positionAndSize = new Rect(0, 0, 0.2f, 0.05f);
        iGUI.iGUIEnableDisableAction show = go.AddComponent<iGUI.iGUIEnableDisableAction>();
        MensajeAction hide = go.AddComponent<MensajeAction>();
        hide.Tiempo = 3;
        // Enabling the label runs the show action, and onEnable runs the hide action with its
        // three-second Tiempo.
        label.enableAnimation = new iGUI.iGUIAction[] { show };
        label.onEnable = new iGUI.iGUIAction[] { hide };
        return go;
    }

    static SimpleImage[] Images(GameObject parent, string name, int n, LinkedSpriteManager manager)
    {
        SimpleImage[] images = new SimpleImage[n];
        for (int i = 0; i < n; i++)
        {
            images[i] = GamePrefabs.Image(parent, name + i, manager, null);
            // A row at y = 50 and z = -450, from x = 20 in steps of 30: the third image sits at x
            // = 80.
            images[i].transform.position = new Vector3(20 + i * 30, 50, -450);
        }
        return images;
    }

    static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        // Built already inactive, so it stays hidden until something turns it on.
        go.active = false;
        return go;
    }
}
