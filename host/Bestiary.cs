// The bestiary models the menus and the loading overlay show (Resources BestiarioPref/Heroes and
// BestiarioPref/Enemies): a Bestiario with a skin per world on a blank model with its clips.
using UnityEngine;

public static class Bestiary
{
    public static readonly string[] Enemies = { "Brownie", "Fairy", "GoblinI", "OrcoMini", "MonstruoMarino", "Orco",
        "Treant", "GoblinII", "Golem", "Minotauro", "Triton", "Troya", "Ciclope", "Yeti", "Grifo", "Dragon", "Boss", "Boss2" };

    public static void Register()
    {
        foreach (string name in Enemies)
        {
            string n = name;
            EngineHost.RegisterResource("BestiarioPref/Enemies/" + n, () => Model(n, false));
        }
    }

    public static GameObject Model(string name, bool hero)
    {
        GameObject go = new GameObject(name);
        Bestiario b = go.AddComponent<Bestiario>();
        b.Hero = hero;
        b.Nombre = name;
        GameObject body = Assets.Child(go, "Model");
        b.Targets = new Renderer[] { Assets.Renderer(body, name) };
        b.Materials = new Material[5];
        for (int i = 0; i < 5; i++) b.Materials[i] = Assets.Material(name + " skin " + i);
        b.Animacion = Assets.Animation(body, "idle", 2f, "Wild", 2f);
        b.Animacion.wrapMode = WrapMode.Loop;
        b.Mundos = new int[5];
        return go;
    }
}
