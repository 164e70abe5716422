// The loading overlay that lives in every scene: iGUICode_Loading, disabled until a screen enables it,
// with its own root (also disabled), a spot for the monster model, and level 2 as the level it loads.
using UnityEngine;

public static class LoadingOverlay
{
    public static iGUICode_Loading Build()
    {
        GameObject go = new GameObject("Loading");
        ScreenBuilder b = new ScreenBuilder(typeof(iGUICode_Loading), "GameRootLoading", go);
        iGUICode_Loading loading = (iGUICode_Loading)b.Script;
        b.Parent("containerLoading", "Tip", "labelLoading", "textureUVWH");
        loading.GameRootLoading = (iGUI.iGUIRoot)b["GameRootLoading"];
        loading.GameRootLoading.enabled = false;
        loading.Nivel = 2;
        loading.PrefabsEnemies = Bestiary.Enemies;
        loading.Spawn = Assets.Child(go, "Spawn").transform;
        loading.enabled = false;
        return loading;
    }
}
