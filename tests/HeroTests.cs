using System.Reflection;
using iGUI;
using UnityEngine;
using Xunit;

public class HeroTests
{
    static readonly string[] Buttons = { "buttonAtlasPerro", "buttonAtlasGato", "buttonAtlasTurtle", "buttonAtlasSerpiente",
        "buttonAtlasPinguino", "buttonAtlasAbisal", "buttonAtlasSalamandra", "buttonAtlasDragon" };

    static GameLogic Logic { get { return (GameLogic)Object.FindObjectOfType(typeof(GameLogic)); } }

    /// <summary>A quest level played past its countdown, with plenty of fruit when asked.</summary>
    static Play Level(string map, int level, int clevel, int food)
    {
        Play p = new Play("Mapa " + map, "Nivel " + level, "CLevel " + clevel).Game();
        p.Do("wait 13");
        if (food > 0)
        {
            GameLogic.Comida = food;
            Logic.Alimento(0);
        }
        return p;
    }

    static TorreDefensiva Place(Play p, int type, int row, int col)
    {
        p.Do("click " + Buttons[type], "tap " + Play.Cell(row, col));
        Transform last = Logic.Torres.Count > 0 ? Logic.Torres[Logic.Torres.Count - 1] : null;
        return last == null ? null : last.GetComponent<TorreDefensiva>();
    }

    static int Cell(int row, int col)
    {
        int[,] board = (int[,])typeof(Board).GetField("Tablero", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Logic.Tabla);
        return board[row, col];
    }

    [Fact]
    public void AHeroFollowsThePointerAndATapPlacesItOnAFreeCellOrASpotWhileOtherCellsRefuseIt()
    {
        using (Play p = Level("Bosque", 1, 0, 0))
        {
            Assert.True(p.Visible("buttonAtlasPerro") && p.Visible("buttonAtlasGato"));
            Assert.False(p.Visible("buttonAtlasTurtle"));
            p.Do("click buttonAtlasPerro", "tap " + Play.Cell(5, 10));
            Assert.Empty(Logic.Torres);
            Assert.Equal(300, GameLogic.Comida);
            p.Do("click buttonAtlasPerro");
            Input.mousePosition = Vector3.zero;
            p.Do("tap " + Play.Cell(4, 5));
            TorreDefensiva dog = Logic.Torres[0].GetComponent<TorreDefensiva>();
            Assert.Equal(91.7f, dog.transform.position.x, 1);
            Assert.True(dog.activar);
            Assert.Equal(200, GameLogic.Comida);
            Assert.Equal(1000, Logic.Puntaje);
            Assert.Equal(1, Cell(4, 5));
            TorreDefensiva blue = Place(p, 0, 3, 3);
            Assert.Equal(55 * 1.2f, blue.Colider.radius, 1);
            Assert.Equal(6000, Logic.Puntaje);
            Assert.Equal(5, Cell(3, 3));
            Assert.False(p.Visible("buttonAtlasGato"));
        }
        using (Play p = Level("Bosque", 1, 0, 300))
        {
            TorreDefensiva red = Place(p, 0, 7, 3);
            Assert.Equal(400 * 1.2f, red.dano, 1);
            Assert.Equal(6, Cell(7, 3));
        }
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    public void EachHeroCatchesEnemiesInItsRangeAndItsShotsHurtThem(int type)
    {
        using (Play p = Level("Bosque", 1, 20, 5000))
        {
            TorreDefensiva hero = Place(p, type, 3, 8);
            Enemy target = null;
            for (int i = 0; i < 120 && target == null; i++)
            {
                p.Do("wait 0.5");
                if (hero.ListaEnemies.Count > 0) target = hero.ListaEnemies[0];
            }
            Assert.NotNull(target);
            float life = target.Vida;
            p.Do("wait 3");
            if (type == 4) Assert.True(target.Velocidad < target.OriginalVelocidad || target.Vida < life);
            else Assert.True(target.Vida < life || !target.gameObject.active);
        }
    }

    [Fact]
    public void TheTargetButtonsChooseWhichEnemyInRangeIsShotFirst()
    {
        using (Play p = Level("Bosque", 1, 0, 0))
        {
            TorreDefensiva dog = Place(p, 0, 4, 8);
            dog.Damage[0] = dog.dano = 0.1f;
            for (int i = 0; i < 300 && dog.lista.Count < 2; i++) p.Do("wait 0.2");
            Assert.Equal(2, dog.lista.Count);
            p.Do("tap " + Play.Cell(4, 8), "click buttonAtlasLast");
            Assert.Equal(TorreDefensiva.OpTarget.Ultimo, dog.TargetS);
            Assert.Equal(Color.green, p.Get<iGUIButtonAtlas>("buttonAtlasLast").labelColor);
            p.Do("wait 1.2");
            Assert.True(dog.ListaEnemies[0].Metros >= dog.ListaEnemies[dog.ListaEnemies.Count - 1].Metros);
        }
    }

    [Fact]
    public void KillsGiveFoodAndScoreAndATapCollectsTheFruitTheyDrop()
    {
        using (Play p = new Play("Mapa Bosque", "Nivel 1").Game())
        {
            p.Do("wait 1");
            Logic.ArrayHabilidades[4] = 100;
            p.Do("wait 12");
            Place(p, 0, 3, 8);
            Place(p, 0, 4, 5);
            int food = GameLogic.Comida, score = Logic.Puntaje;
            for (int i = 0; i < 120 && Logic.KillsCount == 0; i++) p.Do("wait 0.5");
            Assert.Equal(food + 2, GameLogic.Comida);
            Assert.Equal(score + 1000, Logic.Puntaje);
            Poderes fruit = null;
            for (int i = 0; i < 50 && fruit == null; i++)
            {
                p.Do("wait 0.2");
                foreach (Poderes f in (Poderes[])Object.FindObjectsOfType(typeof(Poderes)))
                    if (f.Drop && f.transform.position.y > 0) fruit = f;
            }
            Assert.NotNull(fruit);
            p.Do("wait 0.6");
            Vector3 v = Logic.Camara.WorldToViewportPoint(fruit.transform.position);
            food = GameLogic.Comida;
            score = Logic.Puntaje;
            p.Do("tap " + v.x * Screen.width + " " + v.y * Screen.height, "wait 2");
            Assert.True(GameLogic.Comida >= food + 5);
            Assert.True(Logic.Puntaje >= score + 50);
        }
    }

    [Fact]
    public void ThePanelUpgradesForItsCostRefusesWithoutFruitTurnsTheThirdLevelWildAndSellsBack()
    {
        using (Play p = Level("Bosque", 1, 0, 0))
        {
            TorreDefensiva dog = Place(p, 0, 4, 5);
            GameLogic.Comida = 50;
            p.Do("tap " + Play.Cell(4, 5));
            Assert.Equal("50", p.Text("buttonAtlasSell"));
            Assert.Equal("80", p.Text("buttonAtlasUpgrade"));
            Assert.True(p.Get<iGUIButtonAtlas>("buttonAtlasUpgrade").passive);
            p.Do("tap 900 700");
            GameLogic.Comida = 1000;
            p.Do("tap " + Play.Cell(4, 5), "click buttonAtlasUpgrade");
            Assert.Equal(1, dog.NivelUpgrade);
            Assert.Equal(920, GameLogic.Comida);
            Assert.Equal(600, dog.dano, 1);
            p.Do("tap " + Play.Cell(4, 5), "click buttonAtlasUpgrade", "tap " + Play.Cell(4, 5), "click buttonAtlasUpgrade", "wait 3");
            Assert.Equal(3, dog.NivelUpgrade);
            Assert.Equal(dog.tipoWild, dog.tipo);
            Assert.Same(dog.TexturasTorre[1], dog.RendersTorre.sharedMaterial);
            int food = GameLogic.Comida;
            p.Do("tap " + Play.Cell(4, 5), "click buttonAtlasSell", "wait 0.5");
            Assert.True(GameLogic.Comida >= food + 240);
            Assert.Empty(Logic.Torres);
            Assert.Equal(0, Cell(4, 5));
        }
    }

    [Fact]
    public void AHeroTakenFromTheBarAfterASaleIsHandedOutOutOfViewSoThePanelItOpensCannotBeTouched()
    {
        using (Play p = Level("Bosque", 1, 0, 1000))
        {
            Place(p, 0, 4, 5);
            p.Do("tap " + Play.Cell(4, 5), "click buttonAtlasSell", "wait 0.5");
            int food = GameLogic.Comida;
            p.Do("click buttonAtlasPerro", "tap " + Play.Cell(5, 10), "click buttonAtlasSell");
            Assert.Empty(Logic.Torres);
            Assert.Equal(food, GameLogic.Comida);
        }
    }

    [Fact]
    public void AtTheScreensEdgeTheVerticalPanelKeepsItsButtonsOffTheHeroSoTapsOnItBuyNothing()
    {
        using (Play p = Level("Bosque", 1, 0, 1000))
        {
            TorreDefensiva dog = Place(p, 0, 3, 1);
            int food = GameLogic.Comida;
            p.Do("tap " + Play.Cell(3, 1), "tap " + Play.Cell(3, 1));
            Assert.Equal(0, dog.NivelUpgrade);
            Assert.Equal(food, GameLogic.Comida);
            Assert.True(Logic.Interfaz.containerUpgradeVertical.visible);
            Rect upgrade = Logic.Interfaz.containerUpgradeVertical.transform.GetChild(1).GetComponent<iGUIButtonAtlas>().rect;
            p.Do("tap " + (int)(upgrade.x + upgrade.width / 2) + " " + (int)(Screen.height - upgrade.y - upgrade.height / 2));
            Assert.Equal(1, dog.NivelUpgrade);
            Assert.Equal(food - 80, GameLogic.Comida);
        }
    }

    [Fact]
    public void ManaRefillsUpToAHundredAndFiftyAndFruitEnablesTheHeroButtons()
    {
        using (Play p = Level("Bosque", 1, 0, 0))
        {
            int mana = GameLogic.Mana;
            p.Do("wait 3");
            Assert.True(GameLogic.Mana > mana);
            Logic.AuxMana = 148;
            p.Do("wait 5");
            Assert.Equal(150, GameLogic.Mana);
            Place(p, 1, 4, 5);
            Assert.True(p.Visible("buttonAtlasGato"));
            Place(p, 1, 3, 5);
            Assert.Equal(60, GameLogic.Comida);
            Assert.False(p.Visible("buttonAtlasGato") || p.Visible("buttonAtlasPerro"));
            p.Do("tap " + Play.Cell(4, 5), "click buttonAtlasSell", "wait 0.5");
            Assert.True(p.Visible("buttonAtlasPerro"));
            Assert.False(p.Visible("buttonAtlasGato"));
        }
    }
}

public class WinAndResumeTests
{
    static GameLogic Logic { get { return (GameLogic)Object.FindObjectOfType(typeof(GameLogic)); } }

    /// <summary>The first forest level played with two dogs by the path, tutorial skipped.</summary>
    static Play Defended(params string[] prefs)
    {
        Play p = new Play(prefs).Game();
        p.Do("wait 1", "click buttonAtlasSkip", "wait 13");
        p.Do("click buttonAtlasPerro", "tap " + Play.Cell(4, 5), "click buttonAtlasPerro", "tap " + Play.Cell(3, 8));
        return p;
    }

    [Fact]
    public void ClearingTheLastWaveWinsWithStarsScoreAndUnlocksSavedAndTheMenuButtonLeaves()
    {
        using (Play p = Defended("Mapa Bosque", "Nivel 0", "CLevel 0", "NewGame 1"))
        {
            for (int i = 0; i < 60 && Logic.state != GameLogic.ControlState.Win; i++) p.Do("wait 5");
            Assert.Equal(GameLogic.ControlState.Win, Logic.state);
            for (int i = 0; i < 150 && !(p.Visible("labelFruitW") && p.Text("labelFruitW") != ""); i++) p.Do("wait 0.1");
            float castle = Logic.VidaCastillo * 1000;
            Assert.InRange(int.Parse(p.Text("labelCastilloW").TrimStart('+', ' ')), castle, castle * 31 / 30 + 1);
            p.Do("wait 10");
            Assert.Equal(3, Logic.CastilloEstrellas);
            Assert.Equal(1, PlayerPrefs.GetInt("CLevel"));
            Assert.Equal(3, PlayerPrefsX.GetIntArray("EstrellasxNiveles")[0]);
            Assert.True(PlayerPrefsX.GetIntArray("ScoresMapas")[0] > 0);
            Assert.True(PlayerPrefs.GetInt("Estrellas") >= 3);
            Assert.Contains("Brownie_Bosque", PlayerPrefsX.GetStringArray("EnemigosBestiario"));
            Assert.True(p.Logged("[stat] Quest"));
            Assert.True(p.Visible("buttonAtlasWNmenu"));
            p.Do("click buttonAtlasWNmenu", "wait 3");
            Assert.Equal(1, EngineHost.LoadedLevel);
            Assert.Equal(0, PlayerPrefs.GetInt("ResumeGame"));
        }
    }

    [Fact]
    public void EachWaveEndSavesTheGameAndResumeBringsItBackWithTheHeroesOnTheirCells()
    {
        using (Play p = Defended("Mapa Bosque", "Nivel 0", "CLevel 20", "NewGame 1"))
        {
            GameLogic.Comida = 2000;
            Logic.Alimento(0);
            p.Do("click buttonAtlasGato", "tap " + Play.Cell(4, 9), "click buttonAtlasDragon", "tap " + Play.Cell(7, 9));
            p.Do("click buttonAtlasPerro", "tap " + Play.Cell(7, 11), "click buttonAtlasPerro", "tap " + Play.Cell(3, 1));
            TorreDefensiva fourth = Logic.Torres[5].GetComponent<TorreDefensiva>();
            bool shot = false;
            for (int i = 0; i < 600 && PlayerPrefs.GetInt("ResumeGame") == 0; i++)
            {
                p.Do("wait 0.1");
                foreach (Ammo a in Object.FindObjectsOfType(typeof(Ammo))) shot |= a.gameObject.active && a.Padre == fourth;
            }
            Assert.Equal(1, PlayerPrefs.GetInt("ResumeGame"));
            Assert.True(shot);
            Assert.False(p.Logged("Exception"));
            int wave = PlayerPrefs.GetInt("OleadaSave"), food = PlayerPrefs.GetInt("ComidaSave");
            Assert.Equal(Logic.NumeroOleada, wave);
            string[] saved = PlayerPrefsX.GetStringArray("SaveTorres");
            Assert.Equal(new[] { 4, 1, 0, 0, 0, 0, 0, 1 }, System.Array.ConvertAll(saved, s => s.Length / 6));

            p.Restart().ToMenu().Do("click buttonAtlasResume", "wait 3");
            Assert.Equal(2, EngineHost.LoadedLevel);
            Assert.Equal(wave, Logic.NumeroOleada);
            Assert.Equal(food, GameLogic.Comida);
            Assert.Equal(6, Logic.Torres.Count);
            Assert.Contains(Logic.Torres, t => t.name.StartsWith("Dragon") && Mathf.Abs(t.position.z + 314) < 1);
            Assert.Contains(Logic.Torres, t => Mathf.Abs(t.position.x - 91.7f) < 1 && Mathf.Abs(t.position.z + 213.9f) < 1);
            Assert.Contains(Logic.Torres, t => Mathf.Abs(t.position.x - 141.6f) < 1 && Mathf.Abs(t.position.z + 180.5f) < 1);
        }
    }
}
