using iGUI;
using UnityEngine;
using Xunit;

public class PowerTests
{
    static GameLogic Logic { get { return (GameLogic)Object.FindObjectOfType(typeof(GameLogic)); } }

    /// <summary>A level with every power, its first enemies walking, and the mana given.</summary>
    static Play Armed(int mana)
    {
        Play p = new Play("Mapa Bosque", "Nivel 1", "CLevel 20").Game();
        p.Do("wait 30");
        Logic.AuxMana = mana;
        GameLogic.Mana = mana;
        Logic.ManaResta(0);
        return p;
    }

    static string At(Enemy e)
    {
        Vector3 v = Logic.Camara.WorldToViewportPoint(e.transform.position);
        return (v.x * Screen.width).ToString(System.Globalization.CultureInfo.InvariantCulture) + " "
            + (v.y * Screen.height).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void APowerIsRefusedWithoutManaElseItPaysRunsItsBarAndHidesTheOtherButtonsUntilItEnds()
    {
        using (Play p = Armed(20))
        {
            p.Do("key q", "wait 0.5");
            Assert.False(Logic.PoderActivado);
            Assert.InRange(GameLogic.Mana, 20, 21);
            Logic.AuxMana = 150;
            GameLogic.Mana = 150;
            Logic.ManaResta(0);
            p.Do("key a", "wait 1");
            Assert.True(Logic.PoderActivado);
            Assert.InRange(GameLogic.Mana, 90, 91);
            iGUIProgressBar bar = p.Get<iGUIProgressBar>("progressBarPoder");
            Assert.InRange(bar.value, 1, bar.max / 2);
            Assert.False(Logic.Interfaz.BotonesPoderes[0].enabled);
            p.Do("wait 6");
            Assert.False(Logic.PoderActivado);
            Assert.False(p.Visible("progressBarPoder"));
            Assert.True(Logic.Interfaz.BotonesPoderes[0].enabled);
        }
    }

    [Fact]
    public void ArrowsRainOnTheEnemiesADragMarked()
    {
        using (Play p = Armed(150))
        {
            Enemy e = Logic.PadreEne.Enemigos[0];
            p.Do("key q", "wait 1");
            string at = At(e);
            p.Do("drag " + at + " " + at + " 0.3");
            Assert.NotEmpty(Logic.funcion.ObjetosTarget);
            p.Do("wait 4");
            Assert.True(e.Vida <= 0 || !e.gameObject.active);
        }
    }

    [Fact]
    public void FreezeStopsTheLevelsNumberOfEnemiesAndATapShattersOne()
    {
        using (Play p = Armed(150))
        {
            p.Do("wait 15");
            int walking = Logic.PadreEne.Enemigos.Count;
            p.Do("key e", "wait 1");
            Assert.Equal(System.Math.Min(3, walking), Logic.Congelados.Count);
            Enemy frozen = Logic.Congelados[0];
            Assert.True(frozen.Frezze);
            Vector3 still = frozen.transform.position;
            p.Do("wait 1");
            Assert.Equal(still, frozen.transform.position);
            int kills = Logic.KillsCount;
            p.Do("tap " + At(frozen), "wait 1");
            Assert.Equal(kills + 1, Logic.KillsCount);
            p.Do("wait 5");
            Assert.Empty(Logic.Congelados);
        }
    }

    [Fact]
    public void LightningStrikesWhereATapLands()
    {
        using (Play p = Armed(150))
        {
            Enemy e = Logic.PadreEne.Enemigos[0];
            p.Do("key a", "wait 1");
            float life = e.Vida;
            p.Do("tap " + At(e), "wait 0.5");
            Assert.True(e.Vida < life);
        }
    }

    [Fact]
    public void FireBurnsWhatIsUnderTheHeldTouch()
    {
        using (Play p = Armed(150))
        {
            Enemy e = Logic.PadreEne.Enemigos[0];
            p.Do("key s", "wait 1");
            float life = e.Vida;
            p.Do("drag " + At(e) + " " + At(e) + " 0.5");
            Assert.True(e.Vida < life);
            Assert.True(e.AfterBurn.active);
        }
    }

    [Fact]
    public void TheBlackHolePullsEnemiesInAndTheyDie()
    {
        using (Play p = Armed(150))
        {
            Logic.Centro.position = Logic.PadreEne.Enemigos[0].transform.position;
            p.Do("key d", "wait 0.6");
            Assert.True(Logic.Centro.gameObject.active);
            p.Do("wait 4");
            Assert.True(Logic.KillsCount >= 1);
            p.Do("wait 4");
            Assert.False(Logic.Centro.gameObject.active);
        }
    }

    [Fact]
    public void HealGivesTheCastleItsShareBackWithoutPassingTheMaximum()
    {
        using (Play p = Armed(150))
        {
            Logic.VidaCastillo = 50;
            p.Do("key w", "wait 0.5");
            Assert.Equal(70f, Logic.VidaCastillo);
            Assert.InRange(GameLogic.Mana, 110, 111);
            Logic.VidaCastillo = 95;
            p.Do("key w", "wait 0.5");
            Assert.Equal(100f, Logic.VidaCastillo);
        }
    }

    [Fact]
    public void ChillSlowsForItsTimeBurnAndPoisonHurtOverTimeThenStop()
    {
        using (Play p = Armed(0))
        {
            Enemy e = Logic.PadreEne.Enemigos[0];
            e.Vida = 1000;
            e.SendMessage("Congelar", 2);
            Assert.True(e.Velocidad < e.OriginalVelocidad);
            p.Do("wait 3");
            Assert.Equal(e.OriginalVelocidad, e.Velocidad);
            e.SendMessage("Quemar", 10f);
            p.Do("wait 1.1");
            Assert.InRange(e.Vida, 960f, 990f);
            p.Do("wait 4");
            float burnt = e.Vida;
            p.Do("wait 2");
            Assert.Equal(burnt, e.Vida);
            e.SendMessage("Envenenar", 10f);
            p.Do("wait 1.1");
            Assert.True(e.Vida < burnt);
            p.Do("wait 4");
            float poisoned = e.Vida;
            p.Do("wait 2");
            Assert.Equal(poisoned, e.Vida);
        }
    }
}
