using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests
{
    static GameLogic Logic { get { return (GameLogic)Object.FindObjectOfType(typeof(GameLogic)); } }

    /// <summary>An enemy out on the board and still alive.</summary>
    static bool Walking(Enemy e) { return e.OP == 1 && e.Vida > 0 && e.gameObject.active; }

    [Fact]
    public void AMapsBossComesInTheLastWaveWithItsAlertItsBannerAndItsMusic()
    {
        using (Play p = new Play("Mapa Bosque", "Nivel 3", "CLevel 20").Game())
        {
            p.Do("wait 13");
            Logic.NumeroOleada = Logic.WaveCount - 1;
            Enemy boss = null;
            for (int i = 0; i < 40 && boss == null; i++)
            {
                p.Do("wait 1");
                foreach (Enemy e in Logic.PadreEne.Enemigos.ToArray())
                    if (e.Boss) boss = e;
                    else if (Walking(e)) e.Damage(1000);
            }
            Assert.NotNull(boss);
            Assert.True(boss.Ciclope);
            Assert.True(p.Visible("textureUVFinalBoss"));
            p.Do("wait 2.5");
            Assert.True(Logic.SalidaBoss.active);
            Assert.Equal("Cyclops", Logic.SalidaBoss.GetComponentInChildren<TextMesh>().text);
            p.Do("wait 4");
            Assert.True(Logic.EntradaBoss.isPlaying);
            Assert.True(boss.Activacion);
            Assert.False(Logic.SalidaBoss.active);
        }
    }

    [Theory]
    [InlineData("Yes")]
    [InlineData("No")]
    public void TheDarkKingBeatenOffersABargainYesLosesTheCastleNoBringsHisSecondFormWhoseLaserTakesAHero(string answer)
    {
        using (Play p = new Play("Mapa Ancestral", "Nivel 3", "CLevel 20").Game())
        {
            p.Do("wait 13");
            GameLogic.Comida = 1000;
            Logic.Alimento(0);
            p.Do("click buttonAtlasPerro", "tap " + Play.Cell(4, 5));
            Assert.Single(Logic.Torres);
            Logic.NumeroOleada = Logic.WaveCount - 1;
            bool boss = false, minions = false;
            for (int i = 0; i < 90 && !p.Visible("buttonAtlasBoss" + answer); i++)
            {
                p.Do("wait 1");
                boss |= Logic.PadreEne.Enemigos.Exists(e => e.Boss);
                minions |= Logic.PadreEne.Enemigos.Exists(e => e.name.StartsWith("OrcoMini"));
                // The waves before the boss fall at once; the boss falls while his portal's minions walk.
                foreach (Enemy e in Logic.PadreEne.Enemigos.ToArray())
                    if (Walking(e) && (e.Boss ? minions : !boss)) e.Damage(e.Boss ? 10000 : 1000);
                Logic.VidaCastillo = Mathf.Max(Logic.VidaCastillo, 60);
            }
            Assert.True(minions);
            Assert.DoesNotContain(Logic.PadreEne.Enemigos, e => !e.Boss && e.gameObject.active);
            Assert.Contains("Join me", p.Text("labelBossText"));
            p.Do("click buttonAtlasBoss" + answer, "wait 15");
            Assert.False(p.Visible("containerBoss"));
            if (answer == "Yes")
                Assert.Equal(GameLogic.ControlState.GameOver, Logic.state);
            else
            {
                Enemy second = Logic.PadreEne.Enemigos.Find(e => e.BossV2);
                for (int i = 0; i < 60 && Logic.Torres.Count > 0; i++) p.Do("wait 1");
                Assert.Empty(Logic.Torres);
                second.Damage(100000);
                for (int i = 0; i < 60 && Logic.state != GameLogic.ControlState.Win; i++) p.Do("wait 1");
                Assert.Equal(GameLogic.ControlState.Win, Logic.state);
            }
            Assert.False(p.Logged("Exception"));
            Assert.False(p.Logged("has no receiver"));
        }
    }

    [Fact]
    public void TheYetiThrowsASnowballThatHitsTheCastleFromAfar()
    {
        using (Play p = new Play("Mapa Hielo", "Nivel 3", "CLevel 20").Game())
        {
            p.Do("wait 13");
            Logic.NumeroOleada = Logic.WaveCount - 1;
            Enemy yeti = null;
            for (int i = 0; i < 120 && Logic.VidaCastillo == Logic.VidaCasIni; i++)
            {
                p.Do("wait 0.5");
                foreach (Enemy e in Logic.PadreEne.Enemigos.ToArray())
                    if (e.Boss) yeti = e;
                    else if (Walking(e)) e.Damage(1000);
            }
            Assert.True(yeti.yeti);
            Assert.True(Logic.VidaCastillo < Logic.VidaCasIni);
            Assert.True(Vector3.Distance(yeti.transform.position, yeti.Aux[yeti.Aux.Length - 1]) > 50);
        }
    }

    [Fact]
    public void AGolemTakenFromThePoolAgainRebuildsAgain()
    {
        using (Play p = new Play("Mapa Hielo", "Nivel 2", "CLevel 20").Game())
        {
            p.Do("wait 13");
            Logic.NumeroOleada = Logic.WaveCount - 2;
            Enemy first = null;
            for (int round = 0; round < 2; round++)
            {
                Enemy golem = null;
                bool rebuilt = false;
                for (int k = 0; k < 300 && !(rebuilt && !golem.gameObject.active); k++)
                {
                    p.Do("wait 0.5");
                    foreach (Enemy e in Logic.PadreEne.Enemigos.ToArray())
                    {
                        if (!e.Golem && Walking(e)) e.Damage(1000);
                        if (!e.Golem || !e.Activacion) continue;
                        golem = e;
                        if (e.Vida > 0 && k % 4 == 0) e.Damage(e.VidaInicial / 4 + 1);
                        rebuilt |= e.ThisAnimation.IsPlaying("Reconstruccion");
                    }
                    Logic.VidaCastillo = Mathf.Max(Logic.VidaCastillo, 60);
                }
                Assert.True(rebuilt);
                if (round == 1) Assert.Same(first, golem);
                first = golem;
                Logic.NumeroOleada = Logic.WaveCount - 2;
            }
        }
    }

    [Theory]
    [InlineData("Bosque", 2, "GoblinII", "Desenterrado")]
    [InlineData("Hielo", 2, "Golem", "Reconstruccion")]
    [InlineData("Isla", 2, "Triton", "Especial")]
    [InlineData("Fuego", 2, "Minotauro", "Caminata2")]
    [InlineData("Bosque", 3, "Ciclope", "Caminata2")]
    [InlineData("Isla", 3, "Grifo", "Especial")]
    [InlineData("Fuego", 3, "Dragon", "refill")]
    [InlineData("Ancestral", 2, "Troya", "minions")]
    [InlineData("Isla", 0, "MonstruoMarino", "rise")]
    [InlineData("Ancestral", 3, "Boss", "portal again")]
    public void EachSpecialEnemyDoesItsOwnThing(string map, int level, string kind, string mark)
    {
        using (Play p = new Play("Mapa " + map, "Nivel " + level, "CLevel 20").Game())
        {
            p.Do("wait 13");
            bool seen = false, halved = false, under = false, idled = false;
            for (int k = 0; k < 300 && !seen; k++)
            {
                p.Do("wait 0.5");
                foreach (Enemy e in Logic.PadreEne.Enemigos.ToArray())
                {
                    bool special = e.name.StartsWith(kind);
                    if (!special && kind != "Troya" && Walking(e)) e.Damage(1000);
                    if (!special || !e.Activacion) continue;
                    if (e.Vida > 0 && k % 10 == 0 && kind != "Boss") e.Damage(e.VidaInicial / 8 + 1);
                    idled |= e.ThisAnimation.IsPlaying("idle");
                    halved |= e.Vida <= e.VidaInicial / 2;
                    under |= e.transform.position.y < -1;
                    if (mark == "refill") seen = halved && e.Vida == e.VidaInicial;
                    else if (mark == "rise") seen = under && e.transform.position.y >= 0;
                    else if (mark == "minions") seen = Logic.PadreEne.Enemigos.Exists(m => m.name.StartsWith("OrcoMini"));
                    else if (mark == "portal again") seen = idled && e.ThisAnimation.IsPlaying("Ataque");
                    else seen |= e.ThisAnimation.IsPlaying(mark);
                }
                Logic.VidaCastillo = Mathf.Max(Logic.VidaCastillo, 60);
            }
            Assert.True(seen);
            Assert.False(p.Logged("Exception"));
        }
    }
}
