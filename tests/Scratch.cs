using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch
{
    readonly ITestOutputHelper o;
    public Scratch(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Debug()
    {
        if (Environment.GetEnvironmentVariable("SCRATCH") == null) return;
        using (Play p = new Play("Mapa Bosque", "Nivel 1", "CLevel 8", "TipoJuego 1", "Challenge 4000"))
        {
            p.Game().Do("wait 1");
            o.WriteLine(Runner.Show());
            p.Do("click buttonPerroChallenge", "wait 2");
            GameLogic g = (GameLogic)UnityEngine.Object.FindObjectOfType(typeof(GameLogic));
            o.WriteLine("giant " + g.GTorre + " pos " + (g.GTorre != null ? g.GTorre.transform.position.ToString() : "") + " autostart " + g.AutoStart);
            for (int k = 0; k < 30; k++)
            {
                p.Do("wait 2");
                string es = "";
                foreach (Enemy e in g.PadreEne.Enemigos) es += e.ChildrenBoxGO.name + " ";
                o.WriteLine(Time.time.ToString("0") + " hp " + g.VidaCastillo + " kills " + g.KillsCount + " bar " + g.Interfaz.progressBarTorre.value + " en " + es);
                if (g.PadreEne.Enemigos.Count >= 3)
                {
                    string path = "";
                    foreach (Enemy e in g.PadreEne.Enemigos) { Vector3 v = g.Camara.WorldToViewportPoint(e.transform.position); path += (v.x*Screen.width) + " " + (v.y*Screen.height) + " "; }
                    o.WriteLine("enemies at " + path);
                }
            }
            o.WriteLine(string.Join("\n", p.Log.FindAll(l => l.Contains("Exception") || l.Contains("Error"))));
        }
    }
}
