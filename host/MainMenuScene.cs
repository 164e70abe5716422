// Scene 0, the main menu: the iGUICode_MainMenu screen with its containers, the values its code reads
// from the inspector, the menu music, camera, clouds, materials, and the loading overlay.
using UnityEngine;

public static class MainMenuScene
{
    /// <summary>Goal of each achievement counter; the menu shows counter / goal as a percentage.</summary>
    public static readonly int[] Goals = { 1, 10, 5, 3, 100, 500, 1, 1, 5, 5, 20, 3, 250, 1000, 50, 1, 1, 30, 1, 10 };

    /// <summary>
    /// Wires the menu. Parent nests each named child under its container, and Hide turns off every
    /// screen but the download and tap-to-start views. The inspector fields of iGUICode_MainMenu
    /// are then filled from built objects.
    /// </summary>
    public static void Build()
    {
        ScreenBuilder b = new ScreenBuilder(typeof(iGUICode_MainMenu), "GameRoot");
        iGUICode_MainMenu mm = (iGUICode_MainMenu)b.Script;

        b.Parent("containerDownload", "labelDownloading", "progressBarCarga", "loadingIndicator1");
        b.Parent("containerBuffon", "BuffonTexture", "imageIntro", "imageDorraTec");
        // containerSMenu sits inside containerTrick, so hiding containerTrick also hides the menu
        // buttons.
        b.Parent("containerTrick", "containerSMenu");
        b.Parent("containerSMenu", "buttonQuest", "buttonChallenge", "buttonOptions", "buttonAchievements",
            "buttonHelp", "buttonCredits", "buttonAtlas2");
        b.Parent("containerStaticAll", "buttonAtlasResume", "buttonAtlasGameCenter", "buttonAtlasFaceBook",
            "buttonAtlasGP", "buttonAtlasQuit");
        b.Parent("containerOptions", "imageOptions", "containerSOptions");
        b.Parent("containerSOptions", "floatHorizontalSliderMusic", "floatHorizontalSliderFX", "switchLeftMod",
            "buttonReset", "buttonInfo", "buttonBackOptions");
        b.Parent("panelReset", "buttonYes", "buttonNo");
        b.Parent("panel1", "buttonXintfo");
        b.Parent("containerAchievements", "imageAchievement", "buttonBackAchieve", "scrollViewAchie");
        b.Parent("containerHelp", "imageHelp", "containerSHelp", "containerHelp1", "containerHelp2", "containerHelp3",
            "containerHelp4", "containerHelp5", "containerHelp6", "containerHelp7");
        b.Parent("containerSHelp", "buttonNext", "buttonPrev", "buttonBackHelp", "labelPaguinaHelp");
        b.Parent("containerCredits", "listBoxCredits", "buttonAtlasBackCredits");
        b.Parent("listBoxCredits", "label1", "label2", "label3", "label4", "label5", "label6", "label7", "label8");
        b.Parent("containerProfile", "textfieldProfile", "buttonOk");
        b.Parent("panelLoading", "textureFondoLoading");
        b.Hide("containerBuffon", "containerTapToStart", "containerTrick", "containerStaticAll",
            "containerOptions", "containerSOptions", "panelReset", "panel1", "containerAchievements", "containerHelp",
            "containerSHelp", "containerHelp2", "containerHelp3", "containerHelp4", "containerHelp5", "containerHelp6",
            "containerHelp7", "containerCredits", "containerProfile", "panelLoading", "textureFondoLoading",
            "buttonAtlasResume", "containerPasto2");

        b.Text("labelDownloading", "Downloading...");
        b.Text("labelPaguinaHelp", "1 / 7");
        // The download bar counts up to 6.
        b.Get<iGUI.iGUIProgressBar>("progressBarCarga").max = 6;
        // The FX slider gets its own AudioSource with a sample clip.
        b.Get<iGUI.iGUIFloatHorizontalSlider>("floatHorizontalSliderFX").gameObject.AddComponent<AudioSource>().clip = Assets.Clip("fx sample", 0.5f);
        // Seven help pages in order, matching the "1 / 7" page label above.
        b.Array("ElementosHelp", "containerHelp1", "containerHelp2", "containerHelp3", "containerHelp4",
            "containerHelp5", "containerHelp6", "containerHelp7");
        b.Array<iGUITextureUV>("ElementosAchievements", 20, "scrollViewAchie");
        iGUI.iGUILabel[] labels = b.Array<iGUI.iGUILabel>("LabelsAchievements", 20, "scrollViewAchie");
        // The labels are numbered from 1: "Achievement 1" to "Achievement 20".
        for (int i = 0; i < labels.Length; i++) labels[i].label.text = "Achievement " + (i + 1);
        mm.Comparacion = Goals;

        // The title's action takes the tap-to-start screen away; the credits button's opens and closes the credits.
        b.Action("imageWildHeroes", null, new[] { "containerTapToStart" }, null);
        b.Action("buttonCredits", null, null, new[] { "containerCredits" });
        // The reset and info actions are also set as their buttons' onClick. Each one enables its
        // panel (panelReset, panel1).
        b.Get<iGUIButtonAtlas>("buttonReset").onClick = new iGUI.iGUIAction[] { b.Action("buttonReset", new[] { "panelReset" }, null, null) };
        b.Get<iGUIButtonAtlas>("buttonInfo").onClick = new iGUI.iGUIAction[] { b.Action("buttonInfo", new[] { "panel1" }, null, null) };

        GameObject cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        // The camera sits at z -10 and is tagged MainCamera.
        mm.Camara = cam.AddComponent<Camera>();

        mm.Sonido = new GameObject("Sonido");
        // The menu music uses tag "Sonido1"; the map scenes use "Sonido2".
        mm.Sonido.tag = "Sonido1";
        AudioSource music = mm.Sonido.AddComponent<AudioSource>();
        music.clip = Assets.Clip("menu music", 90f);
        music.loop = true;

        // Four cloud objects, each with the clouds renderer and a "Nubes" clip.
        mm.Nubes = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            mm.Nubes[i] = new GameObject("Nubes" + i);
            Assets.Renderer(mm.Nubes[i], "clouds");
            Assets.Animation(mm.Nubes[i], "Nubes", 40f);
        }
        // renders holds the sky first and the grass second.
        mm.renders = new Renderer[] { Assets.Renderer(new GameObject("Fondo"), "sky"), Assets.Renderer(new GameObject("Pasto"), "grass") };
        mm.Materiales = new Material[30];
        // Thirty materials named "atlas material 0" to "atlas material 29".
        for (int i = 0; i < 30; i++) mm.Materiales[i] = Assets.Material("atlas material " + i);
        mm.Planos = new GameObject("Planos");
        // Planos is made inactive; the loading overlay is created in its disabled state.
        mm.Planos.active = false;
        mm.ObjetoLoading = LoadingOverlay.Build();
    }
}
