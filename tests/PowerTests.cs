/*
 * Play-mode tests of the six powers: each test starts a level through the Play harness, drives it
 * with text commands (keys, taps, drags, waits) and then checks GameLogic, the enemies and the
 * iGUI widgets. Most tests first call Armed, which loads a level, waits for enemies and sets the
 * mana. Screen positions for taps and drags come from At. Burn reads private per-tick damage
 * fields by reflection so the damage-over-time amounts can be checked.
 */
using iGUI;
using UnityEngine;
using Xunit;

public class PowerTests
{
    /// <summary>
    /// Looked up again on every access, so a test always reaches the GameLogic of the scene that is
    /// loaded now.
    /// </summary>
    static GameLogic Logic { get { return (GameLogic)Object.FindObjectOfType(typeof(GameLogic)); } }

    /// <summary>A level with every power, its first enemies walking, and the mana given.</summary>
    static Play Armed(int mana)
    {
        Play p = new Play("Mapa Bosque", "Nivel 1", "CLevel 20").Game();
        p.Do("wait 30");
        // Both the instance AuxMana and the static Mana are set; ManaResta(0) is then called with
        // zero, so nothing is taken from the given amount.
        Logic.AuxMana = mana;
        GameLogic.Mana = mana;
        Logic.ManaResta(0);
        return p;
    }

    static string At(Enemy e)
    {
        // The viewport point runs from 0 to 1; scaling by the screen size gives pixels, e.g. (0.5,
        // 0.25) on 800x600 gives "400 150".
        Vector3 v = Logic.Camara.WorldToViewportPoint(e.transform.position);
        // Invariant culture keeps a dot as the decimal mark in the command text whatever the
        // machine's locale.
        return (v.x * Screen.width).ToString(System.Globalization.CultureInfo.InvariantCulture) + " "
            + (v.y * Screen.height).ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    [Fact]
    public void APowerIsRefusedWithoutManaElseItPaysRunsItsBarAndHidesTheOtherButtonsUntilItEnds()
    {
        using (Play p = Armed(20))
        {
            // With 20 mana the key-q power does not start and no mana is taken; the upper bound of
            // 21 allows for mana gained during the half-second wait.
            p.Do("key q", "wait 0.5");
            Assert.False(Logic.PoderActivado);
            Assert.InRange(GameLogic.Mana, 20, 21);
            Logic.AuxMana = 150;
            GameLogic.Mana = 150;
            Logic.ManaResta(0);
            p.Do("key a", "wait 1");
            Assert.True(Logic.PoderActivado);
            // Starting from 150, a result of 90 to 91 means the key-a power costs 60.
            Assert.InRange(GameLogic.Mana, 90, 91);
            iGUIProgressBar bar = p.Get<iGUIProgressBar>("progressBarPoder");
            // One second in, the bar has moved but is not past half, so the power lasts more than
            // two seconds.
            Assert.InRange(bar.value, 1, bar.max / 2);
            Assert.False(Logic.Interfaz.BotonesPoderes[0].enabled);
            p.Do("wait 6");
            Assert.False(Logic.PoderActivado);
            Assert.False(p.Visible("progressBarPoder"));
            Assert.True(Logic.Interfaz.BotonesPoderes[0].enabled);
        }
    }

    [Fact]
    public void ArrowsAreSharedOverTheEnemiesADragMarksAndPoisonThem()
    {
        // The first forest level's second wave, four enemies walking in at the left, two dogs further on.
        using (Play p = new Play("Mapa Bosque", "Nivel 0", "CLevel 20", "NewGame 1").Game())
        {
            p.Do("wait 1", "click buttonAtlasSkip", "wait 13");
            // Two dogs are placed on the grid before the enemies come in.
            p.Do("click buttonAtlasPerro", "tap " + Play.Cell(4, 5), "click buttonAtlasPerro", "tap " + Play.Cell(3, 8));
            System.Predicate<Enemy> entering = x => x.gameObject.active && x.Vida > 0 && x.transform.position.x > 5 && x.transform.position.x < 90;
            // Polls every 0.2 s, at most 600 times (120 s of game time), until three living
            // enemies are between x 5 and 90.
            for (int i = 0; i < 600 && Logic.PadreEne.Enemigos.FindAll(entering).Count < 3; i++) p.Do("wait 0.2");
            Logic.AuxMana = GameLogic.Mana = 150;
            p.Do("key q", "wait 1");
            System.Collections.Generic.List<Enemy> three = Logic.PadreEne.Enemigos.FindAll(entering).GetRange(0, 3);
            p.Do("drag " + At(three[0]) + " " + At(three[1]) + " " + At(three[2]) + " 0.1");
            Assert.Equal(3, Logic.funcion.ObjetosTarget.Count);
            Poderes[] arrows = System.Array.FindAll((Poderes[])Object.FindObjectsOfType(typeof(Poderes)), a => a.gameObject.active && a.Flechas);
            // Every one of the three dragged-over enemies is the target of exactly three active
            // arrows.
            Assert.All(three, e => Assert.Equal(3, System.Array.FindAll(arrows, a => a.Targets == e.gameObject).Length));
            // Waits up to two seconds for the first enemy's poison effect to show.
            for (int i = 0; i < 20 && !three[0].Veneno.active; i++) p.Do("wait 0.1");
            // Expected per-tick poison damage: 400 / (100 * 4) = 1.
            Assert.Equal(400f / (100 * 4), Burn(three[0], "danoE"));
        }
    }

    static float Burn(Enemy e, string field)
    {
        // If no field has that name, GetField returns null and GetValue throws; the cast also
        // fails if the field is not a float.
        return (float)typeof(Enemy).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(e);
    }

    [Fact]
    public void FreezeStopsTheLevelsNumberOfEnemiesAndATapShattersOne()
    {
        using (Play p = Armed(150))
        {
            p.Do("wait 15");
            int walking = Logic.PadreEne.Enemigos.Count;
            p.Do("key e", "wait 1");
            // Freeze takes at most three enemies, fewer when fewer are on the map.
            Assert.Equal(System.Math.Min(3, walking), Logic.Congelados.Count);
            Enemy frozen = Logic.Congelados[0];
            Assert.True(frozen.Frezze);
            Vector3 still = frozen.transform.position;
            p.Do("wait 1");
            Assert.Equal(still, frozen.transform.position);
            int kills = Logic.KillsCount;
            p.Do("tap " + At(frozen), "wait 1");
            Assert.Equal(kills + 1, Logic.KillsCount);
            Enemy shot = Logic.Congelados.Find(x => x.Vida > 0);
            Vector3 at = shot.transform.position;
            shot.Damage(100000);
            p.Do("wait 0.6");
            // One second-one can't be tapped, so it is killed directly; its position is kept
            // first, because exactly one active info effect must then appear at that spot.
            Assert.Single(System.Array.FindAll((Poderes[])Object.FindObjectsOfType(typeof(Poderes)), x => x.gameObject.active && x.Info && x.Target == at));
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
            // Expected per-tick burn damage: 200 / 25 = 8.
            Assert.Equal(200f / 25, Burn(e, "danoQ"));
        }
    }

    [Fact]
    public void TheBlackHolePullsEnemiesInAndTheyDie()
    {
        using (Play p = Armed(150))
        {
            // Moving Centro onto the first enemy makes sure the black hole has something to pull
            // in.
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
            // From 50 the castle gains 20; mana going from 150 to 110 or 111 means the heal costs
            // 40.
            Assert.Equal(70f, Logic.VidaCastillo);
            Assert.InRange(GameLogic.Mana, 110, 111);
            Logic.VidaCastillo = 95;
            p.Do("key w", "wait 0.5");
            // From 95 the same heal stops at 100 instead of reaching 115.
            Assert.Equal(100f, Logic.VidaCastillo);
        }
    }

    [Fact]
    public void ChillSlowsForItsTimeBurnAndPoisonHurtOverTimeThenStop()
    {
        // Armed with zero mana, so no power can start; the effects are sent straight to the enemy.
        using (Play p = Armed(0))
        {
            Enemy e = Logic.PadreEne.Enemigos[0];
            // 1000 life keeps the enemy alive through all the ticks below.
            e.Vida = 1000;
            e.SendMessage("Congelar", 2);
            Assert.True(e.Velocidad < e.OriginalVelocidad);
            p.Do("wait 3");
            Assert.Equal(e.OriginalVelocidad, e.Velocidad);
            e.SendMessage("Quemar", 10f);
            p.Do("wait 1.1");
            // One second of burning takes between 10 and 40 life.
            Assert.InRange(e.Vida, 960f, 990f);
            float first = e.Vida;
            e.SendMessage("Quemar", 10f);
            p.Do("wait 4");
            Assert.True(e.Vida <= first - 60);
            float burnt = e.Vida;
            p.Do("wait 2");
            // Two more seconds with no change show the burn has ended.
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
