// The bestiary models the menus and the loading overlay show (Resources BestiarioPref/Heroes and
// BestiarioPref/Enemies): a Bestiario with a skin per world on a blank model with its clips, and the
// wild-mode trails (Luz) of the bestiary.
using System;
using UnityEngine;

public static class Bestiary
{
    public static readonly string[] Heroes = { "Perro", "Gato", "Tortuga", "Serpiente", "Pinguino", "Abisal", "Salamandra", "Dragon" };
    public static readonly string[] Enemies = { "Brownie", "Fairy", "GoblinI", "OrcoMini", "MonstruoMarino", "Orco",
        "Treant", "GoblinII", "Golem", "Minotauro", "Triton", "Troya", "Ciclope", "Yeti", "Grifo", "Dragon", "Boss", "Boss2" };
    // The worlds (Bosque, Hielo, Isla, Fuego, Ancestral) each enemy lives in.
    static readonly string[] Worlds = { "11111", "11111", "11111", "00001", "00111", "11111",
        "11111", "11110", "01111", "00011", "00111", "00001", "10000", "01000", "00100", "00010", "00001", "00001" };

    public static void Register()
    {
        foreach (string name in Heroes)
        {
            string n = name;
            EngineHost.RegisterResource("BestiarioPref/Heroes/" + n, () => Model(n, true, "11111"));
        }
        for (int i = 0; i < Enemies.Length; i++)
        {
            string n = Enemies[i], worlds = Worlds[i];
            EngineHost.RegisterResource("BestiarioPref/Enemies/" + n, () => Model(n, false, worlds));
        }
    }

    static GameObject Model(string name, bool hero, string worlds)
    {
        GameObject go = new GameObject(name);
        Bestiario b = go.AddComponent<Bestiario>();
        b.Hero = hero;
        b.Nombre = name;
        b.Rate = 1f;
        GameObject body = Assets.Child(go, "Model");
        b.Targets = new Renderer[] { Assets.Renderer(body, name) };
        b.Materials = new Material[5];
        for (int i = 0; i < 5; i++) b.Materials[i] = Assets.Material(name + " skin " + i);
        b.Animacion = Assets.Animation(body, "idle", 2f, "Wild", 2f);
        b.Animacion.wrapMode = WrapMode.Loop;
        b.Animacion["Wild"].wrapMode = WrapMode.Once;
        b.Mundos = new int[5];
        for (int w = 0; w < 5; w++)
        {
            b.Mundos[w] = worlds[w] - '0';
            b.CurrentUnlock[w] = 4 * w;
        }
        b.Unico = worlds.IndexOf('1') == worlds.LastIndexOf('1');
        b.LastBoss = name.StartsWith("Boss");
        return go;
    }

    /// <summary>A wild-mode trail: a Luz with two cylinders, shown while a hero's wild preview runs.</summary>
    public static Luz Trail(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<AudioSource>();
        Luz luz = go.AddComponent<Luz>();
        luz.BBestiario = true;
        luz.Cilindros = new GameObject[] { Assets.Child(go, "Cilindro0"), Assets.Child(go, "Cilindro1") };
        foreach (GameObject c in luz.Cilindros) Assets.Renderer(c, "trail");
        luz.Minimo = new float[] { 0.5f, 0.5f };
        luz.Maximo = new float[] { 1f, 1f };
        luz.DistanciaEstela = 0.3f;
        luz.Rayo = Assets.Child(go, "Rayo");
        go.active = false;
        return luz;
    }
}
