using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using iGUI;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    static GameLogic Logic { get { return (GameLogic)Object.FindObjectOfType(typeof(GameLogic)); } }

    static Play Challenge(int goal)
    {
        Play p = new Play("Mapa Bosque", "Nivel 1", "CLevel 8", "TipoJuego 1", "Challenge " + goal).Game();
        p.Do("wait 1");
        return p;
    }

    /// <summary>The screen point the touch controls map to an enemy's place on the field.</summary>
    static string Point(Enemy e)
    {
        Vector3 w = e.transform.position;
        return (w.x / 299.88f * Screen.width).ToString("0", CultureInfo.InvariantCulture) + " "
            + ((w.z + 470.7f) / 400.2f * Screen.height).ToString("0", CultureInfo.InvariantCulture);
    }

    /// <summary>The most numerous kind on the field, up to count of them, left to right.</summary>
    static List<Enemy> Kind(int count)
    {
        return Logic.PadreEne.Enemigos.Where(e => !e.muerte && e.transform.position.x < 200 && e.transform.position.z < -80 && e.transform.position.z > -460)
            .GroupBy(e => e.ChildrenBoxGO.name).OrderByDescending(k => k.Count()).First()
            .OrderBy(e => e.transform.position.x).Take(count).ToList();
    }

    static void Chain(Play p, List<Enemy> chain)
    {
        p.Do("drag " + string.Join(" ", chain.Select(Point)) + " 0.05");
    }

    [Fact]
    public void AChallengeAsksForAGiantThatDropsOntoTheCastleAndTurnsTowardsThePointer()
    {
        using (Play p = Challenge(50000))
        {
            Assert.True(p.Visible("buttonPinguinoChallenge"));
            Assert.False(p.Visible("buttonAbisalChallenge"));
            Assert.Empty(Logic.PadreEne.Enemigos);
            p.Do("click buttonGatoChallenge");
            GigantTower giant = Logic.GTorre;
            Assert.Equal("Gato gigante", giant.name);
            Assert.True(giant.transform.parent.position.y > 10);
            p.Do("wait 2");
            Assert.True(giant.transform.parent.position.y <= 1);
            Assert.False(p.Visible("containerChallenge"));
            p.Do("drag 100 700 100 700 0.3");
            Assert.True(giant.transform.forward.x < 0 && giant.transform.forward.z > 0);
            p.Do("wait 14");
            Assert.NotEmpty(Logic.PadreEne.Enemigos);
        }
    }

    [Fact]
    public void ADragOverThreeOrMoreOfAKindStrikesThemWithTheComboBonusWhileTwoDoNothing()
    {
        using (Play p = Challenge(50000))
        {
            p.Do("click buttonPerroChallenge", "wait 20");
            List<Enemy> two = Kind(2);
            Chain(p, two);
            p.Do("wait 0.5");
            Assert.Equal(0, Logic.KillsCount);
            Assert.Equal(0, Logic.BonusScore);
            List<Enemy> four = Kind(4);
            Assert.Equal(4, four.Count);
            Chain(p, four);
            p.Do("wait 0.5");
            Assert.All(four, e => Assert.True(e.muerte || !e.gameObject.active));
            Assert.True(Logic.BonusScore >= 6000);
            Assert.Equal(Logic.BonusScore / 5, Logic.XBonus);
            Assert.Contains(new[] { "containerGood", "containerGreat", "containerExcellent", "containerAwesome", "containerIncredible", "containerOutstanding" }, p.Visible);
        }
    }

    [Fact]
    public void PausingWhileAStrikeShakesTheCameraPutsItsTiltBack()
    {
        using (Play p = Challenge(50000))
        {
            p.Do("click buttonPerroChallenge", "wait 20");
            Chain(p, Kind(3));
            Assert.True(Logic.Camara.GetComponent<Camara>().shake_intensity > 0);
            p.Do("click buttonAtlasPausa");
            Assert.Equal(34f, Logic.Camara.transform.eulerAngles.x, 1);
        }
    }

    [Fact]
    public void KillsFillTheGoalBarWhoseEmptyingWinsWithTheWildAttackAndEnemiesAtTheCastleHurtIt()
    {
        using (Play p = Challenge(3000))
        {
            p.Do("click buttonPerroChallenge", "wait 16");
            for (int i = 0; i < 30 && Logic.VidaCastillo == 300f; i++) p.Do("wait 1");
            Assert.True(Logic.VidaCastillo < 300f);
            float bar = p.Get<iGUIProgressBar>("progressBarTorre").value;
            Chain(p, Kind(4));
            p.Do("wait 2.5");
            Assert.True(p.Get<iGUIProgressBar>("progressBarTorre").value < bar);
            for (int i = 0; i < 5 && Logic.state != GameLogic.ControlState.Win; i++)
            {
                Chain(p, Kind(4));
                p.Do("wait 2.5");
            }
            Assert.Equal(GameLogic.ControlState.Win, Logic.state);
            p.Do("wait 4");
            Assert.All(Logic.PadreEne.Enemigos, e => Assert.True(e.muerte || !e.gameObject.active));
            Assert.Equal(1, PlayerPrefsX.GetIntArray("EstrellasxNivelesC")[1]);
            Assert.True(PlayerPrefsX.GetIntArray("ScoresMapasC")[1] > 0);
            Assert.True(p.Logged("[stat] Challenge " + PlayerPrefsX.GetIntArray("ScoresMapasC")[1]));

            p.Do("wait 6", "click buttonAtlasWNmenu", "wait 4");
            Assert.Equal(3, EngineHost.LoadedLevel);
            Assert.Equal(0.926f, p.Get<iGUITextureUV>("EstrellasMapas1").coords.x, 3);
        }
    }
}
