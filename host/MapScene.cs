// Scenes 1 and 3, the quest and challenge world maps: the screen (iGUICode_Quest or iGUICode_Challenge)
// with its map, upgrade and bestiary containers, the inspector values its code reads, a Texts
// component, the bestiary spots and trails, the map music, and the loading overlay.
using System;
using UnityEngine;

public static class MapScene
{
    /// <summary>
    /// Five worlds of four levels each give the 20 level buttons. Small star counts are 60 (quest)
    /// and 20 (challenge).
    /// </summary>
    static readonly string[] Worlds = { "B", "H", "I", "F", "A" };
    // Upgrade avatars in upgrade-slot order (Texts.Upgrades), with the level each one needs.
    static readonly string[] Avatars = { "FE", "HI", "RA", "FU", "BH", "FX", "CA", "MI", "CI", "MG", "MR", "PB", "CR" };
    /// <summary>
    /// One level per avatar: 13 avatars, 13 frames and 39 pips, three per avatar.
    /// </summary>
    static readonly int[] AvatarLevels = { 0, 2, 4, 8, 12, 1, 0, 0, 0, 3, 5, 6, 7 };
    static readonly string[] HeroButtons = { "buttonDog", "buttonCat", "buttonTurtle", "buttonSnake", "buttonPenguin", "buttonAbyssal", "buttonSalamande", "buttonDragonH" };
    static readonly string[] EnemyButtons = { "buttonBrownie", "buttonFairy", "buttonGoblin", "buttonMiniOrc", "buttonSeaMonster", "buttonOrc",
        "buttonTreant", "buttonDigger", "buttonGolem", "buttonMinotauro", "buttonTriton", "buttonTroya", "buttonCyclops", "buttonYeti",
        "buttonGrifo", "buttonDragon", "buttonBoss" };

    /// <summary>
    /// Quest gets 60 small and 3 big stars. Challenge gets 20 and 1, and adds labelGoal to its map
    /// menu through the returned builder.
    /// </summary>
    public static void BuildQuest() { Build(typeof(iGUICode_Quest), "panelIUpgrades", "panelIMapas", 60, 3); }
    public static void BuildChallenge() { Build(typeof(iGUICode_Challenge), "panelIUpgrade", "panelIMapa", 20, 1).Parent("containerMapaMenu", "labelGoal"); }

    /// <summary>
    /// Joins each part between prefix and suffix: Names("buttonAtlas", Worlds, "SK") gives
    /// "buttonAtlasBSK" and so on.
    /// </summary>
    static string[] Names(string prefix, string[] parts, string suffix)
    {
        string[] names = new string[parts.Length];
        for (int i = 0; i < parts.Length; i++) names[i] = prefix + parts[i] + suffix;
        return names;
    }

    /// <summary>
    /// Builds the shared map screen. The map, upgrade and bestiary containers are nested and
    /// hidden, the level buttons are placed along the scroll, and the inspector fields are set
    /// through b.Set. Only the screen type, dialog panel names and star counts differ.
    /// </summary>
    static ScreenBuilder Build(Type screen, string panelUpgrades, string panelMaps, int smallStars, int bigStars)
    {
        // A Texts component is added to a new object before the screen is built.
        new GameObject("Texts").AddComponent<Texts>();
        ScreenBuilder b = new ScreenBuilder(screen, "GameRoot");

        b.Parent("containerMapaAll", "containerMapaMenu");
        b.Parent("containerMapaMenu", "listBoxMundos", "textureUVDia", "labelMapa", "labelDescripcion", "textureUVMiniMapa",
            "buttonAtlasPlay", "buttonAtlasEasy", "buttonAtlasMediun", "buttonAtlasHard", "textureUVSeleE", "textureUVSeleM",
            "textureUVSeleH", "buttonBackMundos", "buttonInfoMapa", "buttonAtlasUpUpgrade", "buttonAtlasBestiario",
            "buttonAtlasQuit", "labelEstrellas", "labelProfile");
        b.Parent("listBoxMundos", "containerBosque", "imageRelleno");
        string[] levels = new string[20];
        foreach (string w in Worlds)
        {
            b.Parent("listBoxMundos", "containerFlechas" + w);
            for (int l = 0; l < 4; l++)
            {
                // The slot is world index × 4 + level: world "I" (2), level 3 lands in slot 11 as
                // "buttonAtlasI3".
                levels[Array.IndexOf(Worlds, w) * 4 + l] = "buttonAtlas" + w + l;
                b.Parent("listBoxMundos", "buttonAtlas" + w + l);
                b.Parent("containerFlechas" + w, "textureUVFlecha" + w + l);
                b.Hide("textureUVFlecha" + w + l);
            }
            b.Hide("containerFlechas" + w);
        }
        // Each world's level buttons lie in the stretch of the list that the map scrolls to for that
        // world: 0, 770, 1565, 2355 and 3172 parts of 3173 of the scroll limit.
        float limit = b["containerBosque"].rect.width * 5 + b["imageRelleno"].rect.width - Screen.width;
        float[] stops = { 0, 770, 1565, 2355, 3172 };
        // x = stop × limit / 3173 + 200 + 180 × level, at y 400, size 58x20. For i = 5 (world 1,
        // level 1), with a limit of 3173, x = 770 + 380 = 1150.
        for (int i = 0; i < levels.Length; i++) b[levels[i]].positionAndSize = new Rect(stops[i / 4] * limit / 3173f + 200 + 180 * (i % 4), 400, 58, 20);
        // Mapas keeps level order before the buttons are hidden.
        b.Array("Mapas", levels);
        b.Hide(levels);
        b.Array<iGUITextureUV>("EstrellasMapas", smallStars, "listBoxMundos");
        b.Array<iGUITextureUV>("EstrellasGrandes", bigStars, "containerMapaMenu");
        b.Hide("textureUVSeleE", "textureUVSeleM", "textureUVSeleH");

        b.Parent("containerUpgrades", "textureUVAtardecerUpdrades", "containerUPall");
        b.Parent("containerUPall", Names("buttonAtlas", Avatars, ""));
        b.Parent("containerUPall", "textureUVAvatar", "labelDescripcionUP", "containerBotonUpgade", "labelMaxI",
            "buttonAtlasUndo", "buttonAtlasDone", "buttonBackUpgrades", "buttonInfoUP", "labelEstrellasUp");
        b.Parent("containerBotonUpgade", "buttonAtlasUpPower", "labelEstrellasUpPower", "textureUVPrecioEstrella");
        b.Array("AvatarsUpgrades", Names("buttonAtlas", Avatars, ""));
        b.Array<iGUITextureUV>("MarcosUpgrades", 13, "containerUPall");
        // The pips start on the atlas's empty pip (the scripts' Vacio); Start fills those bought.
        foreach (iGUITextureUV pip in b.Array<iGUITextureUV>("BolitasUpgrades", 39, "containerUPall")) pip.coords.x = 0.81f;
        // Each avatar's required level, in the same order as Avatars.
        b.Set("CurrentxPoderes", AvatarLevels);
        b.Parent("panelDone", "buttonUpYes", "buttonUpNo");
        // Each info panel gets its own close button.
        b.Parent(panelUpgrades, "buttonUpInfoNo");
        b.Parent(panelMaps, "buttonMapaInfoNo");

        b.Parent("containerBestiario", "buttonAtlaaHeroes", "buttonAtlasEnemies", "buttonAtlasWild", "buttonAtlasTransformation",
            "labelContenidoBes", "labelNombrePersonaje", "buttonAtlasBackBestiario");
        b.Parent("containerBestiario", HeroButtons);
        b.Parent("containerBestiario", EnemyButtons);
        b.Parent("containerBestiario", Names("buttonAtlas", Worlds, "SK"));
        b.Parent("containerBestiario", Names("textureUVC", Worlds, ""));
        b.Array<iGUITextureUV>("Select", 5, "containerBestiario");
        // Heroes from index 3 on (Snake onward), and every enemy, start locked.
        for (int i = 3; i < HeroButtons.Length; i++) Lock(b, HeroButtons[i]);
        foreach (string e in EnemyButtons) Lock(b, e);
        // Substring(6) drops "button": "Dog", "Cat" and "Turtle".
        foreach (string h in new[] { "buttonDog", "buttonCat", "buttonTurtle" }) b.Text(h, h.Substring(6));

        b.Hide("containerUpgrades", "containerBestiario", "panelDone", panelUpgrades, panelMaps, "panelLoading", "panelReset",
            "panel1", "panel2", "labelMaxI", "buttonAtlasWild", "buttonAtlasTransformation");
        // The five Select markers built above start hidden.
        b.Hide("Select0", "Select1", "Select2", "Select3", "Select4");

        // The buttons' own actions move between the map, the upgrades and the bestiary, and open the dialogs.
        OnClick(b, "buttonAtlasUpUpgrade", new[] { "containerUpgrades" }, new[] { "containerMapaMenu" });
        OnClick(b, "buttonBackUpgrades", new[] { "containerMapaMenu" }, new[] { "containerUpgrades" });
        OnClick(b, "buttonAtlasBestiario", new[] { "containerBestiario" }, new[] { "containerMapaMenu" });
        OnClick(b, "buttonAtlasBackBestiario", new[] { "containerMapaMenu" }, new[] { "containerBestiario" });
        OnClick(b, "buttonAtlasDone", new[] { "panelDone" }, null);
        OnClick(b, "buttonInfoUP", new[] { panelUpgrades }, null);
        OnClick(b, "buttonInfoMapa", new[] { panelMaps }, null);

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        b.Set("Camara", cam.AddComponent<Camera>());
        GameObject music = new GameObject("Sonido");
        // The map music uses tag "Sonido2".
        music.tag = "Sonido2";
        AudioSource source = music.AddComponent<AudioSource>();
        source.clip = Assets.Clip("map music", 90f);
        source.loop = true;
        b.Set("Sonido", music);
        b.Set("ObjetoLoading", LoadingOverlay.Build());
        b.Set("Materiales", new Material[] { Assets.Material("atlas 1"), Assets.Material("atlas 2") });
        Renderer plano = Assets.Renderer(new GameObject("Plano"), "bestiary backdrop");
        // The backdrop shows half the texture height and starts disabled.
        plano.material.mainTextureScale = new Vector2(1, 0.5f);
        plano.enabled = false;
        b.Set("Plano", plano);
        b.Set("ParentHeroes", new GameObject("ParentHeroes"));
        b.Set("ParentEnemies", new GameObject("ParentEnemies"));
        b.Set("PrefabsHeros", Bestiary.Heroes);
        b.Set("PrefabsEnemies", Bestiary.Enemies);
        // Two trails from Bestiary.Trail.
        b.Set("Estela", new Luz[] { Bestiary.Trail("Estela0"), Bestiary.Trail("Estela1") });
        return b;
    }

    /// <summary>
    /// A locked entry ignores input, is drawn at half opacity, and shows "???".
    /// </summary>
    static void Lock(ScreenBuilder b, string name)
    {
        b[name].passive = true;
        b[name].opacity = 0.5f;
        b.Text(name, "???");
    }

    /// <summary>
    /// Replaces the button's onClick with the single action that enables and disables the given
    /// containers.
    /// </summary>
    static void OnClick(ScreenBuilder b, string button, string[] enable, string[] disable)
    {
        b.Get<iGUIButtonAtlas>(button).onClick = new iGUI.iGUIAction[] { b.Action(button, enable, disable, null) };
    }
}
