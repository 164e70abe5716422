/*
 * Drives a Unity menu scene built with iGUI that has three parts: a horizontally scrolling world
 * map for choosing one of five maps and one of four levels, an upgrade shop that spends saved
 * stars on thirteen three-step upgrades, and a bestiary that spawns hero and enemy models the
 * player can rotate. Awake loads saved progress from PlayerPrefs and binds the two texture
 * atlases. Start draws that progress into stars, pips, unlocked buttons and the initial scroll
 * position. Update handles the map's snap-scrolling, the tilt-driven sky and touch rotation of the
 * shown model. Map choice flows through BusquedaMundo and DesactivarFlechas into NombreMapa,
 * IndexRandom and IntNivel, which the Play button saves before handing off to the loading object,
 * while upgrade purchases stay staged until the confirmation accepts them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using iGUI;

/// <summary>
/// Every button handler receives the iGUI element that raised it but never reads it; each acts only
/// on this component's fields.
/// </summary>
public class iGUICode_Quest : MonoBehaviour {
        [HideInInspector]
        public iGUIContainer container8;
        [HideInInspector]
        public iGUIContainer container1;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasQuit;
        [HideInInspector]
        public iGUIContainer containerAncestral;
        [HideInInspector]
        public iGUIContainer containerFuego;
        [HideInInspector]
        public iGUIContainer containerIsla;
        [HideInInspector]
        public iGUIContainer containerHielo;
        [HideInInspector]
        public iGUIImage imageRelleno;
    /// <summary>
    /// Current scroll x of the snap animation, advanced each frame by SmoothMove; only its x is
    /// written to the list box.
    /// </summary>
    private Vector2 CurrentPosicionFinal = Vector2.zero;
    /// <summary>
    /// Target scroll x chosen by BusquedaMundo; its y is forced to 0 there.
    /// </summary>
    private Vector2 PosicionFinal = Vector2.zero;
        [HideInInspector]
        public iGUIPanel panelDone;
        [HideInInspector]
        public iGUIPanel panelIUpgrades;
        [HideInInspector]
        public iGUIPanel panelIMapas;
        [HideInInspector]
        public iGUILabel labelMaxI;
        [HideInInspector]
        public iGUILabel labelContenidoBes;
        [HideInInspector]
        public iGUILabel labelNombrePersonaje;
        [HideInInspector]
        public iGUILabel label5;
        [HideInInspector]
        public iGUILabel label3;
        [HideInInspector]
        public iGUILabel labelDescripcion;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasBackBestiario;
        [HideInInspector]
        public iGUIContainer container7;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasTransformation;
        [HideInInspector]
        public iGUIPanel panelLoading;
        [HideInInspector]
        public iGUITextureUV textureUVCH;
        [HideInInspector]
        public iGUITextureUV textureUVCF;
        [HideInInspector]
        public iGUITextureUV textureUVCB;
        [HideInInspector]
        public iGUITextureUV textureUVCA;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasHSK;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasFSK;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasBSK;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasASK;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasWild;
        [HideInInspector]
        public iGUIButton buttonDragonH;
        [HideInInspector]
        public iGUIButton buttonSalamande;
        [HideInInspector]
        public iGUIButton buttonAbyssal;
        [HideInInspector]
        public iGUIButton buttonPenguin;
        [HideInInspector]
        public iGUIButton buttonSnake;
        [HideInInspector]
        public iGUIButton buttonCat;
        [HideInInspector]
        public iGUIButton buttonTurtle;
        [HideInInspector]
        public iGUIButton buttonDog;
        [HideInInspector]
        public iGUIButton buttonBoss;
        [HideInInspector]
        public iGUIButton buttonDragon;
        [HideInInspector]
        public iGUIButton buttonGrifo;
        [HideInInspector]
        public iGUIButton buttonYeti;
        [HideInInspector]
        public iGUIButton buttonCyclops;
        [HideInInspector]
        public iGUIButton buttonTroya;
        [HideInInspector]
        public iGUIButton buttonTriton;
        [HideInInspector]
        public iGUIButton buttonMinotauro;
        [HideInInspector]
        public iGUIButton buttonGolem;
        [HideInInspector]
        public iGUIButton buttonDigger;
        [HideInInspector]
        public iGUIButton buttonTreant;
        [HideInInspector]
        public iGUIButton buttonOrc;
        [HideInInspector]
        public iGUIButton buttonSeaMonster;
        [HideInInspector]
        public iGUIButton buttonGoblin;
        [HideInInspector]
        public iGUIButton buttonFairy;
        [HideInInspector]
        public iGUIButton buttonBrownie;
        [HideInInspector]
        public iGUITextureUV textureUVCI;
        [HideInInspector]
        public iGUILabel label4;
        [HideInInspector]
        public iGUIScrollView scrollView1;
        [HideInInspector]
        public iGUIButton buttonMiniOrc;
        [HideInInspector]
        public iGUIContainer container3;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasISK;
        [HideInInspector]
        public iGUITextureUV textureUV7;
        [HideInInspector]
        public iGUITextureUV textureUV6;
        [HideInInspector]
        public iGUITextureUV textureUV5;
        [HideInInspector]
        public iGUIContainer containerBestiario;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlaaHeroes;
        [HideInInspector]
        public iGUIButtonAtlas buttonInfoMapa;
        [HideInInspector]
        public iGUIContainer containerMapaAll;
        [HideInInspector]
        public iGUIButton buttonMapaInfoNo;
        [HideInInspector]
        public iGUIButtonAtlas buttonInfoUP;
        [HideInInspector]
        public iGUIButton buttonUpYes;
        [HideInInspector]
        public iGUIButton buttonUpNo;
        [HideInInspector]
        public iGUIContainer containerUPall;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasDone;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasUndo;
        [HideInInspector]
        public iGUITextureUV textureUVPrecioEstrella;
        [HideInInspector]
        public iGUIContainer containerBotonUpgade;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasUpPower;
        [HideInInspector]
        public iGUILabel label11;
        [HideInInspector]
        public iGUILabel label9;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasMG;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasCI;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasMI;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasMR;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasCA;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasFX;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasBH;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasFU;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasRA;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasHI;
        [HideInInspector]
        public iGUILabel labelEstrellasUpPower;
        [HideInInspector]
        public iGUILabel labelDescripcionUP;
        [HideInInspector]
        public iGUITextureUV textureUVAvatar;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasFE;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasPB;
        [HideInInspector]
        public iGUIButtonAtlas buttonBackUpgrades;
        [HideInInspector]
        public iGUITextureUV textureUV25;
        [HideInInspector]
        public iGUITextureUV textureUVSeleE;
        [HideInInspector]
        public iGUITextureUV textureUVSeleM;
        [HideInInspector]
        public iGUITextureUV textureUVSeleH;
        [HideInInspector]
        public iGUIContainer container6;
        [HideInInspector]
        public iGUIContainer container5;
        [HideInInspector]
        public iGUITextureUV textureUV24;
        [HideInInspector]
        public iGUIContainer container4;
        [HideInInspector]
        public iGUILabel labelEstrellasUp;
        [HideInInspector]
        public iGUITextureUV textureUV23;
        [HideInInspector]
        public iGUITextureUV textureUV22;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasCR;
        [HideInInspector]
        public iGUILabel labelEstrellas;
        [HideInInspector]
        public iGUIContainer container2;
        [HideInInspector]
        public iGUILabel label7;
        [HideInInspector]
        public iGUITextureUV textureUV21;
        [HideInInspector]
        public iGUITextureUV textureUVAtardecerUpdrades;
        [HideInInspector]
        public iGUITextureUV textureUV15;
        [HideInInspector]
        public iGUIPanel panel2;
        [HideInInspector]
        public iGUITextureUV textureUV14;
        [HideInInspector]
        public iGUILabel labelProfile;
        [HideInInspector]
        public iGUITextureUV textureUV13;
        [HideInInspector]
        public iGUITextureUV textureUV12;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasPlay;
        [HideInInspector]
        public iGUITextureUV textureUV11;
        [HideInInspector]
        public iGUIContainer containerUpgrades;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasA3;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasA2;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasA1;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasA0;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaA3;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaA2;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaA1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaA0;
        [HideInInspector]
        public iGUIContainer containerFlechasA;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasF3;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasF2;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasF1;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasF0;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaF3;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaF2;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaF1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaF0;
        [HideInInspector]
        public iGUIContainer containerFlechasF;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasI3;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasI2;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasI1;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasI0;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaI3;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaI2;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaI1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaI0;
        [HideInInspector]
        public iGUIContainer containerFlechasI;
        [HideInInspector]
        public iGUIContainer containerFlechasH;
        [HideInInspector]
        public iGUIContainer containerFlechasB;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasH2;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasH1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaH3;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaH2;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaH1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaH0;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaB3;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaB1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaB0;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasB3;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasB2;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasB1;
        [HideInInspector]
        public iGUITextureUV textureUVFlechaB2;
        [HideInInspector]
        public iGUITextureUV textureUVDia;
        [HideInInspector]
        public iGUIContainer containerMapaMenu;
        [HideInInspector]
        public iGUIButtonAtlas buttonBackMundos;
        [HideInInspector]
        public iGUILabel labelMapa;
        [HideInInspector]
        public iGUIPanel panel1;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasH3;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasH0;
        [HideInInspector]
        public iGUITextureUV textureUVMiniMapa;
        [HideInInspector]
        public iGUITextureUV textureUV4;
        [HideInInspector]
        public iGUITextureUV textureUV3;
        [HideInInspector]
        public iGUITextureUV textureUV2;
        [HideInInspector]
        public iGUIButtonAtlas buttonAtlasB0;
        [HideInInspector]
        public iGUITextureUV textureUV1;
        [HideInInspector]
        public iGUIListBox listBoxMundos;
        [HideInInspector]
        public iGUIContainer containerBosque;
        [HideInInspector]
        public iGUIPanel panelReset;
        [HideInInspector]
        public iGUILabel label1;
    /// <summary>
    /// Root of this menu's GUI; made passive to block input during Play and Bloquear, and disabled
    /// once the loading screen takes over.
    /// </summary>
    public iGUIRoot GameRoot;
    /// <summary>
    /// Set in Awake so getInstance returns this component; a later instance of the scene overwrites
    /// it.
    /// </summary>
    private static iGUICode_Quest instance;
    public Camera Camara;
    /// <summary>
    /// Set true when the finger or mouse is released over the map or upgrade screen, and cleared on
    /// press or when a snap finishes. It gates both the settle detection and the SmoothMove
    /// animation in Update.
    /// </summary>
    private bool MoverMundos = false;
    /// <summary>
    /// Direction of the snap: +1 when the target lies to the right of the current scroll x, -1 when
    /// it lies to the left. SmoothMove multiplies its step by this value.
    /// </summary>
    private int Velocidad;
    /// <summary>
    /// Spawned hero models, one slot per hero index 0 to 7, filled lazily by PutHeroes and reused
    /// on later selections.
    /// </summary>
    public GameObject[] ListaHeroes = new GameObject[8];
    /// <summary>
    /// Spawned enemy models by index 0 to 17, filled lazily by PutEnemie; 16 and 17 are the two
    /// boss forms swapped by the transformation button.
    /// </summary>
    public GameObject[] ListaEnemies = new GameObject[18];
    public GameObject ParentEnemies;
    public GameObject ParentHeroes;
    public string[] PrefabsHeros;
    public string[] PrefabsEnemies;
    private Vector3 RotacionPersonaje = Vector3.zero;
    /// <summary>
    /// Two trail objects: buttonAtlasWild_Click gives index 1 to hero 5 and index 0 to every other
    /// hero.
    /// </summary>
    public Luz[] Estela = new Luz[2];
    /// <summary>
    /// Highlight elements, one per world in Extenciones order; ADBotones shows at most one of them.
    /// </summary>
    public iGUIElement[] Select;
    /// <summary>
    /// Set once ADBotones has picked the first available world, so later worlds only get their
    /// buttons enabled and are not selected.
    /// </summary>
    private bool Once = false;
    public Renderer Plano;
    /// <summary>
    /// Index of the hero or enemy last put on display; buttonAtlasWild_Click reads indexHeroes and
    /// ADBotones reads indexEnemies.
    /// </summary>
    private int indexHeroes;
    private int indexEnemies;
    /// <summary>
    /// Marks which bestiary tab is active. Update allows touch rotation only while one of these is
    /// true, and the tab handlers read the old value to decide whether to shift the backdrop
    /// texture.
    /// </summary>
    private bool Heroes = false;
    private bool enemies = false;
    /// <summary>
    /// The model currently on display; every selection handler calls Desactivate on it before
    /// replacing it.
    /// </summary>
    private Bestiario ObjetoPersonaje;
    /// <summary>
    /// Three pips per upgrade, indexed upgrade*3 + step, for the thirteen upgrades; the u
    /// coordinate picks the look among Vacio, Medio and Lleno.
    /// </summary>
    public iGUITextureUV[] BolitasUpgrades;
    /// <summary>
    /// Distance left to the snap target, recomputed on each SmoothMove call.
    /// </summary>
    private float RestaX;
    /// <summary>
    /// Signed scroll step of the current frame in SmoothMove.
    /// </summary>
    private float DegradeVelocidad;
    /// <summary>
    /// Gain of the snap easing; together with the 1.5 factor, each frame moves 4.5 × remaining
    /// distance × deltaTime.
    /// </summary>
    private float VelocidadNormalizada = 3;
    /// <summary>
    /// Sky drift factor in MoverCielo. It is reset to 0.1 while the device is tilted and decays
    /// toward 0 afterwards, so the sky coasts to a stop.
    /// </summary>
    private float speed = 0.15f;
    /// <summary>
    /// Tilt relative to the calibration baseline, rebuilt every Update frame while the map or
    /// upgrade screen is open; only x and z are used.
    /// </summary>
    private Vector3 dir = Vector3.zero;
    /// <summary>
    /// While true, Update calls Bloquear every frame until the TDelay interval has passed.
    /// </summary>
    private bool BloquearMenus = false;
    /// <summary>
    /// Marks that Bloquear has already stamped the start time of the current lock.
    /// </summary>
    private bool PedirTiempo = false;
    private float CurrentTime;
    /// <summary>
    /// Map index 0 to 4 on which the last snap landed.
    /// </summary>
    private int OnceMapa = 0;
    /// <summary>
    /// Last map index whose labels were refreshed. Starting at 10, outside 0 to 4, makes the first
    /// snap on a fresh save always refresh.
    /// </summary>
    private int OnceMapaAux = 10;
    private float TDelay = 0;
    private GameObject SonidoDeMainMenu;
    public GameObject Sonido;
    private Vector3 RotacionCamara;
    public iGUICode_Loading ObjetoLoading;
    private int IndexRandom;
    private GameObject ObjetoRandom;
    private Touch Toque;
    private Texture PrimerAtlas;
    private Texture SegundoAtlas;
    private iGUITextureUV[] ObjetosTexturas;
    private iGUIButtonAtlas[] ObjetosBotones;
    private Vector3 AccelerometroCalibrate = Vector3.zero;
    private bool Transformacion = false;
    /// <summary>
    /// Selected level within the current map, 0 to 3.
    /// </summary>
    private int IntNivel = 0;
    /// <summary>
    /// Upgrade index 0 to 12 selected in the shop; set by the avatar buttons.
    /// </summary>
    private int IndexNivelUpgrade = 0;
    /// <summary>
    /// Star price of steps one, two and three of the selected upgrade, indexed by its pending
    /// level.
    /// </summary>
    private int[] PrecioUpgrade = new int[3];
    /// <summary>
    /// Stars committed by staged purchases in this shop session and not yet subtracted from
    /// Estrellas.
    /// </summary>
    private int IntSumaEstrellas = 0;
    /// <summary>
    /// Saved star balance; in the shop only buttonUpYes_ClickUp changes it.
    /// </summary>
    private int Estrellas;
    /// <summary>
    /// 0, 1 or 2, set by the difficulty buttons and written to PlayerPrefs by the Play button.
    /// </summary>
    private int Dificultad;
    /// <summary>
    /// Running total of stars spent, used for achievement slot 14 and capped at 50 when that
    /// achievement unlocks.
    /// </summary>
    private int EstrellasGastadas = 0;
    /// <summary>
    /// Saved level, 0 to 3, of each of the thirteen upgrades.
    /// </summary>
    public int[] NivelUpgradeGuardados = new int[13];
    /// <summary>
    /// Working copy of NivelUpgradeGuardados that purchases raise. It is reset from the saved array
    /// by Start, Back and Undo, and copied into it on confirmation.
    /// </summary>
    public int[] NivelUpgradePorGuardar = new int[13];
    /// <summary>
    /// Scroll x sampled at the start of the current half-second window, used to measure how far the
    /// list box moved.
    /// </summary>
    private float referenceScrollPos;
    /// <summary>
    /// Becomes true once the list box moved less than 15 units in one half-second window, which
    /// starts the snap.
    /// </summary>
    private bool EqualScrollPos = false;
    /// <summary>
    /// Start time of the current sampling window; 0 means no window is open.
    /// </summary>
    private float TiempoPregunta = 0;
    /// <summary>
    /// Distance scrolled during the last sampling window.
    /// </summary>
    private float VelocidadScroll = 0F;
    /// <summary>
    /// Map name saved as Mapa when Play is pressed; always one of the Extenciones entries.
    /// </summary>
    private string NombreMapa = string.Empty;
    private string Profile = string.Empty;
    /// <summary>
    /// u coordinates of the three pip looks: Vacio for steps not owned, Medio for steps staged in
    /// the open session, Lleno for saved steps.
    /// </summary>
    private float Vacio = 0.81f;
    private float Medio = 0.83f;
    private float Lleno = 0.848f;
    /// <summary>
    /// Base atlas coordinates of the upgrade avatar; each upgrade button offsets x and y by
    /// multiples of 0.125.
    /// </summary>
    private Vector2 PosIni = new Vector2(0.5005f, 0.4995f);
    /// <summary>
    /// Per-achievement lock flags and progress amounts, twenty each; this class only updates slot
    /// 14.
    /// </summary>
    private int[] AchievementsLock = new int[20];
    private int[] AchievementsLV1 = new int[20];
    /// <summary>
    /// Three small stars per level, indexed level*3 + star; a star shows the earned look when its u
    /// coordinate is MiniEstrella.y.
    /// </summary>
    public iGUITextureUV[] EstrellasMapas;
    private Vector2 MiniEstrella = new Vector2(0.8475f, 0.8305f);
    /// <summary>
    /// Highest level reached, read from CLevel. It gates maps, hero buttons, upgrade avatars and
    /// enemy skins.
    /// </summary>
    public int CurrentLevel;
    /// <summary>
    /// Stars earned per level, indexed map*4 + level, for twenty levels.
    /// </summary>
    public int[] NumeroEstrellasxMapas = new int[20];
    public iGUIButtonAtlas[] AvatarsUpgrades;
    public iGUITextureUV[] MarcosUpgrades;
    /// <summary>
    /// The three large stars of the selected level: a u of NormalEstrella.y marks a star earned,
    /// NormalEstrella.x unearned.
    /// </summary>
    public iGUITextureUV[] EstrellasGrandes;
    private Vector2 NormalEstrella = new Vector2(0.897f, 0.9263f);
    /// <summary>
    /// Level buttons in CurrentLevel order; Start enables those at or below CurrentLevel.
    /// </summary>
    public iGUIButtonAtlas[] Mapas;
    /// <summary>
    /// Level at which each upgrade avatar becomes selectable, kept parallel to AvatarsUpgrades and
    /// MarcosUpgrades.
    /// </summary>
    public int[] CurrentxPoderes;
    /// <summary>
    /// Always 0 in this class; saved as TipoJuego when Play is pressed.
    /// </summary>
    private int TipoJuego;
    /// <summary>
    /// Names of enemies already met, in the form Name_World; loaded in Awake and searched by
    /// ChequeoBestiario.
    /// </summary>
    public List<string> EnemigosBestiario = new List<string>();
    private string[] ArrayEnemigosBestiario;
    /// <summary>
    /// Set once the second boss form has been met; lets the boss button show the transformation
    /// button.
    /// </summary>
    public bool TransformEnabled = false;
    /// <summary>
    /// Scratch flag in ChequeoBestiario. It is set when any world variant of the enemy being
    /// checked is found and cleared after that enemy's button is unlocked.
    /// </summary>
    private bool Contiene = false;
    /// <summary>
    /// Maximum horizontal scroll of the world list; every snap point is a fraction of it over 3173.
    /// </summary>
    public float LimiteScroll;
    /// <summary>
    /// Per-world availability built by PutEnemie and passed to ADBotones.
    /// </summary>
    private int[] RealSelect = new int[5];
    /// <summary>
    /// Rows are enemy indices and columns are worlds in Extenciones order; 1 means that enemy was
    /// met in that world.
    /// </summary>
    private int[,] EnemigosAgregados = new int[47, 5];
    /// <summary>
    /// World name suffixes, in the column order used by EnemigosAgregados, Select and the skin
    /// buttons.
    /// </summary>
    private string[] Extenciones = new string[] { "Bosque", "Hielo", "Isla", "Fuego", "Ancestral" };
    public Material[] Materiales;

	private void Awake(){
        // The tag finds music left running from the main menu scene. If there is none, this
        // scene's Sonido is kept alive across scene loads and started. Otherwise the existing
        // track is retagged so that a later search for Sonido1 will not find it.
        SonidoDeMainMenu = GameObject.FindGameObjectWithTag("Sonido1");
        TipoJuego = 0;
        if(SonidoDeMainMenu == null){
            DontDestroyOnLoad(Sonido);
            Sonido.audio.Play();
        }else{
            SonidoDeMainMenu.tag = "Sonido2";
        }
        // Progress loads before anything uses it: CurrentLevel and the per-level star counts drive
        // the map decoding below and everything Start draws.
        CurrentLevel = PlayerPrefs.GetInt("CLevel", 0);
        NumeroEstrellasxMapas = PlayerPrefsX.GetIntArray("EstrellasxNiveles", 0, 20);
        // The saved bestiary names are copied into a List so that ChequeoBestiario can use
        // Contains.
        ArrayEnemigosBestiario = PlayerPrefsX.GetStringArray("EnemigosBestiario", "", 47);
        for(int i = 0;i < ArrayEnemigosBestiario.Length;i++){
            EnemigosBestiario.Add(ArrayEnemigosBestiario[i]);
        }
        // Every active iGUITextureUV and iGUIButtonAtlas in the scene takes its texture from one
        // of two shared materials, chosen by TextureType: 0 takes the first atlas, 1 the second,
        // and other values keep their texture. FindObjectsOfType returns only active objects, so
        // elements inactive at this point are not assigned.
        PrimerAtlas = Materiales[0].mainTexture;
        SegundoAtlas = Materiales[1].mainTexture;
        ObjetosTexturas = (iGUITextureUV[])FindObjectsOfType(typeof(iGUITextureUV));
        for(int j = 0;j < ObjetosTexturas.Length;j++){
            if(ObjetosTexturas[j].TextureType == 0){
                ObjetosTexturas[j].texture = PrimerAtlas;
            }else if(ObjetosTexturas[j].TextureType == 1){
                ObjetosTexturas[j].texture = SegundoAtlas;    
            }
        }
        ObjetosBotones = (iGUIButtonAtlas[])FindObjectsOfType(typeof(iGUIButtonAtlas));
        for(int x = 0;x < ObjetosBotones.Length;x++){
            if(ObjetosBotones[x].TextureType == 0){
                ObjetosBotones[x].Normal = PrimerAtlas;
            }else if(ObjetosBotones[x].TextureType == 1){
                ObjetosBotones[x].Normal = SegundoAtlas;    
            }
        }
        instance = this;
		IntNivel = PlayerPrefs.GetInt ("Nivel", 0);
        // CurrentLevel is decoded into map and level, four levels per map: 1-3 Bosque, 4-7 Hielo,
        // 8-11 Isla, 12-15 Fuego, 16 and up Ancestral. For example, CurrentLevel 9 gives Isla,
        // IndexRandom 2 and IntNivel 1. CurrentLevel 22 gives Ancestral with IntNivel 6, which is
        // clamped to 3 below.
        if(CurrentLevel > 0){
            if(CurrentLevel < 4){
                IntNivel = CurrentLevel;
                NombreMapa = "Bosque";
                IndexRandom = 0;
            }else if(CurrentLevel < 8){
                IntNivel = CurrentLevel - 4;
                NombreMapa = "Hielo";
                IndexRandom = 1;
            }else if(CurrentLevel < 12){
                IntNivel = CurrentLevel - 8;
                NombreMapa = "Isla";
                IndexRandom = 2;
            }else if(CurrentLevel < 16){
                IntNivel = CurrentLevel - 12;
                NombreMapa = "Fuego";
                IndexRandom = 3;
            }else{
                IntNivel = CurrentLevel - 16;
                NombreMapa = "Ancestral";
                IndexRandom = 4;
            }
            // Recording this map as already shown stops the first BusquedaMundo from resetting the
            // level arrow to 0 when the snap lands on this same map.
            OnceMapa = IndexRandom;
            OnceMapaAux = OnceMapa;
            if(IntNivel > 3){
                IntNivel = 3;
            }
        }else{
            // With no progress the menu opens on level 0 of Bosque; IndexRandom and OnceMapa keep
            // their default 0, and OnceMapaAux keeps 10.
            NombreMapa = "Bosque";
            IntNivel = 0;
        }
		// Profile name, star balance, upgrade levels, difficulty (default 1), spent-star total and
		// both achievement arrays are read here so that Start can draw them.
		Profile = PlayerPrefs.GetString ("Profile", "Put your nick here");
		Estrellas = PlayerPrefs.GetInt ("Estrellas", 0);
        NivelUpgradeGuardados = PlayerPrefsX.GetIntArray("Upgrades",0,13);
		Dificultad = PlayerPrefs.GetInt ("Dificultad", 1);
        EstrellasGastadas = PlayerPrefs.GetInt ("EstrellasGas", 0);
        AchievementsLock = PlayerPrefsX.GetIntArray("Achievements",0,20);
        AchievementsLV1 = PlayerPrefsX.GetIntArray("CantidadAchievements",0,20);
	}

	private void Start(){
        // The FX volume scales this object's AudioSource, which every button handler plays as its
        // click sound; the music volume is set absolutely on Sonido.
        audio.volume = audio.volume*PlayerPrefs.GetFloat("FXVolumen", 0.5f);
        Sonido.audio.volume = PlayerPrefs.GetFloat("MusicVolumen", 0.5f);
        // The bestiary opens on the heroes tab, so the rotation check in Update is already live.
        Heroes = true;
        // Pending levels start equal to the saved ones, and the first saved-level pips of each
        // upgrade get the saved look. For example, saved level 2 of upgrade 4 fills
        // BolitasUpgrades 12 and 13.
        for(int i = 0;i < 13;i++){
            NivelUpgradePorGuardar[i] = NivelUpgradeGuardados[i];
            if(NivelUpgradeGuardados[i] == 0){
                for(int j = 0; j < 3; j++){
                    BolitasUpgrades[i*3 + j].coords.x = Vacio;
                }
            }else{
                for(int j = 0; j < NivelUpgradeGuardados[i]; j++){
                    BolitasUpgrades[i*3 + j].coords.x = Lleno;
                }
            }
        }
        // The current tilt becomes the neutral pose; Update subtracts it, so the sky only moves
        // when the device is tilted away from how it was held at start.
        AccelerometroCalibrate.x = -Input.acceleration.y;
        AccelerometroCalibrate.z = Input.acceleration.x;
		labelEstrellas.label.text = "" + Estrellas;
        labelEstrellasUp.label.text = "" + Estrellas;
		labelProfile.label.text = Profile;
		// Only the highlight of the saved difficulty is enabled here; the others keep their scene
		// state.
		if(Dificultad == 0){
            textureUVSeleE.enabled = true;
		}else if(Dificultad == 1){
            textureUVSeleM.enabled = true;
		}else if(Dificultad == 2){
            textureUVSeleH.enabled = true;
		}
        // Maximum scroll distance is five map containers plus the filler image, minus the screen
        // width. With containers 800 wide, filler 200 and a 1024-pixel screen this is 3176, so
        // Hielo's stop at 770/3173 of it lands near 770.7.
        LimiteScroll = (containerBosque.getAbsoluteRect().width*5) + imageRelleno.getAbsoluteRect().width - Screen.width;
        // The list opens scrolled to the stop of the saved map and shows that map's arrow set at
        // the saved level. These stops match the targets BusquedaMundo snaps to.
        if(NombreMapa == "Bosque"){
            listBoxMundos.setHorizontalScrollPosition(0f);
            containerFlechasB.enabled = true;
            DesactivarFlechas(0,IntNivel);
        }else if(NombreMapa == "Hielo"){
            listBoxMundos.setHorizontalScrollPosition(770f * LimiteScroll / 3173f);
            containerFlechasH.enabled = true;
            DesactivarFlechas(1,IntNivel);
        }else if(NombreMapa == "Isla"){
            listBoxMundos.setHorizontalScrollPosition(1565f * LimiteScroll / 3173f);
            containerFlechasI.enabled = true;
            DesactivarFlechas(2,IntNivel);
        }else if(NombreMapa == "Fuego"){
            listBoxMundos.setHorizontalScrollPosition(2355f * LimiteScroll / 3173f);
            containerFlechasF.enabled = true;
            DesactivarFlechas(3,IntNivel);
        }else if(NombreMapa == "Ancestral"){
            listBoxMundos.setHorizontalScrollPosition(3172f * LimiteScroll / 3173f);
            containerFlechasA.enabled = true;
            DesactivarFlechas(4,IntNivel);
        }
        // The main-screen star counter is hidden when the balance is zero.
        if(Estrellas > 0){
            labelEstrellas.enabled = true;
            labelEstrellas.label.text = "" + Estrellas;
        }else{
            labelEstrellas.enabled = false;
        }
        // The bestiary backdrop plane uses the second atlas.
        Plano.material.mainTexture = SegundoAtlas;
        // Mapas[i] is enabled for i <= CurrentLevel, so CurrentLevel 5 enables six level buttons,
        // 0 through 5.
        for(int i = 0;i < Mapas.Length;i++){
            if(i <= CurrentLevel){
                Mapas[i].enabled = true;
            }else{
                Mapas[i].enabled = false;
            }
        }
        // Earned small stars take MiniEstrella.y; level 3 with two stars sets EstrellasMapas 9 and
        // 10.
        for(int i = 0;i < NumeroEstrellasxMapas.Length;i++){
            for(int j = 1;j <= NumeroEstrellasxMapas[i];j++){
                EstrellasMapas[(i*3) + j - 1].coords.x = MiniEstrella.y;
            }
        }
        // The large stars show the earned count of the starting level at index IndexRandom*4 +
        // IntNivel; unearned ones keep their scene look here.
        for(int j = 0;j < 3;j++){
            if((j + 1) <= NumeroEstrellasxMapas[IndexRandom*4 + IntNivel]){
                EstrellasGrandes[j].coords.x = NormalEstrella.y;
            }
        }
        // Every upgrade avatar and frame stays visible. Those whose unlock level exceeds
        // CurrentLevel are drawn at half opacity, and their avatar is made passive so it cannot be
        // selected.
        for(int i = 0; i < CurrentxPoderes.Length;i++){
            if(CurrentLevel >= CurrentxPoderes[i]){
                AvatarsUpgrades[i].enabled = true;
                MarcosUpgrades[i].enabled = true;
            }else{
                AvatarsUpgrades[i].enabled = true;
                AvatarsUpgrades[i].opacity = 0.5f;
                AvatarsUpgrades[i].passive = true;
                MarcosUpgrades[i].enabled = true;
                MarcosUpgrades[i].opacity = 0.5f;
            }
        }
        // Unlocking the bestiary buttons needs CurrentLevel and EnemigosBestiario, both loaded in
        // Awake.
        ChequeoBestiario();
	}

    /// <summary>
    /// Returns the component registered in Awake; null until some Awake has run.
    /// </summary>
    public static iGUICode_Quest getInstance()
    {
        return instance;
    }
    #region Update Update
    /// <summary>
    /// Each frame runs three independent parts: map scroll settling and snapping, the optional GUI
    /// lock, and touch rotation of the bestiary model. The settling part runs even when the map is
    /// hidden, but MoverMundos only changes on input while the map or upgrade screen is enabled.
    /// </summary>
    private void Update(){
        if(containerMapaMenu.enabled || containerUpgrades.enabled){
            // A release arms the snap logic; a press cancels any snap in progress and closes the
            // sampling window, so the animation never fights a drag.
            if(Input.GetMouseButtonUp(0) && !MoverMundos){
                MoverMundos = true;
            }
            if(Input.GetMouseButtonDown(0)){
                MoverMundos = false;
                EqualScrollPos = false;
                TiempoPregunta = 0;
            }
            // x comes from minus acceleration.y and z from acceleration.x, the same mapping used
            // when the calibration baseline was taken.
            dir.x = -Input.acceleration.y - AccelerometroCalibrate.x;
            dir.z = Input.acceleration.x - AccelerometroCalibrate.z;
            // The map screen drifts the daytime sky; the upgrade screen drifts the sunset one.
            if(containerMapaMenu.enabled){
                MoverCielo(textureUVDia);
            }else{
                MoverCielo(textureUVAtardecerUpdrades);
            }
        }
        // Every half second the distance scrolled since the last sample is measured. Once it falls
        // under 15 units, the list counts as settled: BusquedaMundo picks the nearest map stop and
        // SmoothMove takes over. For example, positions 400 and then 410 half a second apart give
        // 10, which settles.
        if( !EqualScrollPos && MoverMundos) {
            if(TiempoPregunta == 0) {
                TiempoPregunta = Time.time;
                referenceScrollPos = listBoxMundos.scrollPosition.x;
            }else if(Time.time - TiempoPregunta > 0.5f){
                VelocidadScroll = Mathf.Abs(referenceScrollPos - listBoxMundos.scrollPosition.x);
                referenceScrollPos = listBoxMundos.scrollPosition.x;
                TiempoPregunta = Time.time;
                if(VelocidadScroll < 15){
                    EqualScrollPos = true;
                    BusquedaMundo();
                    TiempoPregunta = 0;
                    VelocidadScroll = 0;
                }
            }
        }
        // Runs every frame from settling until SmoothMove reports arrival and clears both flags.
        if( MoverMundos && EqualScrollPos) {
            SmoothMove();
        }
        if(BloquearMenus){
            Bloquear(TDelay);
        }
        // A one-finger drag turns the model around y by the finger's horizontal pixel delta, so a
        // 30-pixel swipe to the right subtracts 30 degrees. Models with LastBoss set rotate their
        // root transform; others rotate only their Animacion child.
        if(Heroes || enemies){
            if(ObjetoPersonaje != null){
                if(Input.touchCount>0){
                    Toque = Input.GetTouch(0);
                    if(Toque.phase == TouchPhase.Moved){
                        RotacionPersonaje.y -= Input.GetTouch(0).deltaPosition.x; 
                        if(!ObjetoPersonaje.LastBoss){
                            ObjetoPersonaje.Animacion.transform.localEulerAngles = RotacionPersonaje;
                        }else{
                            ObjetoPersonaje.transform.localEulerAngles = RotacionPersonaje;
                        }
                    }
                }
            }
        }
    }
    #endregion
    
    public void DesbloqueoCosas(){
    }
    /// <summary>
    /// Scrolls a sky texture's atlas window by the tilt in dir, clamping u to 0.49–0.68 and v to
    /// 0.63–0.75. An axis tilted beyond 0.1 moves at speed 0.1. Under that threshold it still moves
    /// by its small current tilt while speed decays by deltaTime/5 per call, reaching 0 within half
    /// a second.
    /// </summary>
    public void MoverCielo(iGUITextureUV ObjetoTextura)
    {
        // A tilt longer than 1 is normalized, so a strong tilt moves no faster than a unit one.
        // dir is multiplied by deltaTime for the step and divided back afterwards, leaving the
        // tilt unchanged for the other axis. With dir.x 0.5, deltaTime 0.02 and speed 0.1, the
        // step is 0.001 per frame.
        if(Mathf.Abs(dir.x) > 0.1f){
        if(dir.sqrMagnitude > 1) dir.Normalize();
            speed = 0.1f;
            dir *= Time.deltaTime;
            if((ObjetoTextura.coords.x + dir.x * speed >= 0.49f) && (ObjetoTextura.coords.x + dir.x * speed <= 0.68f)){
                ObjetoTextura.coords.x = ObjetoTextura.coords.x + dir.x * speed;
            }else if(ObjetoTextura.coords.x + dir.x * speed < 0.49f){
                ObjetoTextura.coords.x = 0.49f;
            }else{
                ObjetoTextura.coords.x = 0.68f;
            }
            dir /= Time.deltaTime;
        }else if(speed > 0){
            speed -= Time.deltaTime/5;
            if(speed < 0)speed = 0;
            dir *= Time.deltaTime;
            if((ObjetoTextura.coords.x + dir.x * speed >= 0.49f) && (ObjetoTextura.coords.x + dir.x * speed <= 0.68f)){
                ObjetoTextura.coords.x = ObjetoTextura.coords.x + dir.x * speed;
            }else if(ObjetoTextura.coords.x + dir.x * speed < 0.49f){
                ObjetoTextura.coords.x = 0.49f;
            }else{
                ObjetoTextura.coords.x = 0.68f;
            }
            dir /= Time.deltaTime;
        }
        // The vertical axis repeats the same logic with dir.z and the v coordinate. speed is
        // shared, so a strong x tilt also resets the decay for z in the same call.
        if(Mathf.Abs(dir.z) > 0.1f){
        if(dir.sqrMagnitude > 1) dir.Normalize();
            speed = 0.1f;
            dir *= Time.deltaTime;
            if((ObjetoTextura.coords.y + dir.z * speed >= 0.63f) && (ObjetoTextura.coords.y + dir.z * speed <= 0.75f)){
                ObjetoTextura.coords.y = ObjetoTextura.coords.y + dir.z * speed;
            }else if(ObjetoTextura.coords.y + dir.z * speed < 0.63f){
                ObjetoTextura.coords.y = 0.63f;
            }else{
                ObjetoTextura.coords.y = 0.75f;
            }
            dir /= Time.deltaTime;
        }else if(speed > 0){
            speed -= Time.deltaTime/5;
            if(speed < 0)speed = 0;
            dir *= Time.deltaTime;
            if((ObjetoTextura.coords.y + dir.z * speed >= 0.63f) && (ObjetoTextura.coords.y + dir.z * speed <= 0.75f)){
                ObjetoTextura.coords.y = ObjetoTextura.coords.y + dir.z * speed;
            }else if(ObjetoTextura.coords.y + dir.z * speed < 0.63f){
                ObjetoTextura.coords.y = 0.63f;
            }else{
                ObjetoTextura.coords.y = 0.75f;
            }
            dir /= Time.deltaTime;
        }
    }
    /// <summary>
    /// Locks all input on GameRoot for TiempoBloqueo seconds and must be called every frame, as
    /// Update does while BloquearMenus is true. The first call of a lock stamps the start time.
    /// Later calls check the elapsed time and, once it is reached, clear BloquearMenus, restore
    /// input and set full opacity.
    /// </summary>
    public void Bloquear(float TiempoBloqueo)
    {
        if (!PedirTiempo){
            CurrentTime = Time.time;
            GameRoot.passive = true;
            PedirTiempo = true;
        }
        if (Time.time >= CurrentTime + TiempoBloqueo){
            BloquearMenus = false;
            PedirTiempo = false;
            GameRoot.passive = false;
            GameRoot.opacity = 1;
        }
    }
    #region Scroll Scroll
    /// <summary>
    /// Picks the map stop nearest the current scroll x, sets the snap target and direction, and
    /// shows only that map's arrow set. Stops lie at 0, 770, 1565, 2355 and 3172 out of 3173, and
    /// each owns the band up to the next boundary. With LimiteScroll 3173, a scroll x of 1000 falls
    /// under 1155, targets 770 and snaps left.
    /// </summary>
    public void BusquedaMundo(){
        containerFlechasH.enabled = false;
        containerFlechasB.enabled = false;
        containerFlechasI.enabled = false;
        containerFlechasF.enabled = false;
        containerFlechasA.enabled = false;
        // Bosque always snaps left toward 0 and Ancestral always right toward its stop, since
        // nothing lies beyond either.
        if(listBoxMundos.scrollPosition.x <= (385*LimiteScroll/3173f)){
            CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
            PosicionFinal.x = 0;
            Velocidad = -1;
            containerFlechasB.enabled = true;
            OnceMapa = 0;
        }else if(listBoxMundos.scrollPosition.x <= (1155*LimiteScroll/3173f)){
            if(listBoxMundos.scrollPosition.x > (770*LimiteScroll/3173f)){
                CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
                PosicionFinal.x = 770*LimiteScroll/3173f;
                Velocidad = -1;
            }else{
                CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
                PosicionFinal.x = 770*LimiteScroll/3173f;
                Velocidad = 1;
            }
            PosicionFinal.x = 770*LimiteScroll/3173f;
            containerFlechasH.enabled = true;
            OnceMapa = 1;
        }else if(listBoxMundos.scrollPosition.x <= (1960*LimiteScroll/3173f)){
            if(listBoxMundos.scrollPosition.x > (1565*LimiteScroll/3173f)){
                CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
                PosicionFinal.x = 1565*LimiteScroll/3173f;
                Velocidad = -1;
            }else{
                CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
                PosicionFinal.x = 1565*LimiteScroll/3173f;
                Velocidad = 1;
            }
            containerFlechasI.enabled = true;
            OnceMapa = 2;
            PosicionFinal.x = 1565*LimiteScroll/3173f;
        }else if(listBoxMundos.scrollPosition.x <= (2745*LimiteScroll/3173f)){
            if(listBoxMundos.scrollPosition.x > (2355*LimiteScroll/3173f)){
                CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
                PosicionFinal.x = 2355*LimiteScroll/3173f;
                Velocidad = -1;
            }else{
                CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
                PosicionFinal.x = 2355*LimiteScroll/3173f;
                Velocidad = 1;
            }
            PosicionFinal.x = 2355*LimiteScroll/3173f;
            containerFlechasF.enabled = true;
            OnceMapa = 3;
        }else if(listBoxMundos.scrollPosition.x <= (3173*LimiteScroll/3173f)){
            CurrentPosicionFinal.x = listBoxMundos.scrollPosition.x;
            PosicionFinal.x = 3172*LimiteScroll/3173f;
            Velocidad = 1;
            containerFlechasA.enabled = true;
            OnceMapa = 4;
        }
        // Only a change of map refreshes the selection, so resting again on the same map keeps the
        // chosen level. A map whose first level is not yet reached (CurrentLevel below 4, 8, 12 or
        // 16) shows the locked text, resets the stars and makes Play passive; NombreMapa and
        // IndexRandom then keep the last unlocked map.
        if(OnceMapa != OnceMapaAux){
            OnceMapaAux = OnceMapa;
            buttonAtlasPlay.passive = false;
            if(OnceMapa == 0){
                //Bosque
                NombreMapa = "Bosque";
                IndexRandom = 0;
                // IndexRandom is set before DesactivarFlechas, which reads the map texts through
                // it; a newly reached map always starts on level 0.
                DesactivarFlechas(OnceMapa,0);
            }else if(OnceMapa == 1 && CurrentLevel >= 4){
                //Hielo
                NombreMapa = "Hielo";
                IndexRandom = 1;
                DesactivarFlechas(OnceMapa,0);
            }else if(OnceMapa == 2 && CurrentLevel >= 8){
                //Isla
                NombreMapa = "Isla";
                IndexRandom = 2;
                DesactivarFlechas(OnceMapa,0);
            }else if(OnceMapa == 3 && CurrentLevel >= 12){
                //Fuego
                NombreMapa = "Fuego";
                IndexRandom = 3;
                DesactivarFlechas(OnceMapa,0);
            }else if(OnceMapa == 4 && CurrentLevel >= 16){
                //Ancestral
                NombreMapa = "Ancestral";
                IndexRandom = 4;
                DesactivarFlechas(OnceMapa,0);
            }else{
                labelMapa.label.text = "locked Map";
                labelDescripcion.label.text = string.Empty;
                buttonAtlasPlay.passive = true;
                textureUVMiniMapa.enabled = false;
                for(int i = 0;i < 3;i++){
                    EstrellasGrandes[i].coords.x = NormalEstrella.x;
                }
            }
        }
        // MoverMundos stays true, so the animation Update starts through SmoothMove runs until
        // arrival.
        PosicionFinal.y = 0;
        MoverMundos = true;
    }
    
    /// <summary>
    /// Eases the list box toward PosicionFinal. Each frame it moves Velocidad × 4.5 × remaining
    /// distance × deltaTime, so the approach slows as it nears; from 100 units away at deltaTime
    /// 0.02 the first step is 9 units. Under 0.01 units it lands exactly on the target and clears
    /// MoverMundos and EqualScrollPos, which ends the cycle until the next release.
    /// </summary>
    public void SmoothMove(){
        if(Velocidad > 0){
            RestaX = PosicionFinal.x - CurrentPosicionFinal.x;
        }else{
            RestaX = CurrentPosicionFinal.x - PosicionFinal.x;
        }
        // RestaX stays positive only while the target is still ahead in the Velocidad direction;
        // an overshoot makes it negative and ends the move at once.
        if(RestaX > 0.01f){
            DegradeVelocidad = Velocidad*((RestaX * 1.5f) * Time.deltaTime * VelocidadNormalizada);
            CurrentPosicionFinal.x += DegradeVelocidad;
            CurrentPosicionFinal.y = 0;
            if(MoverMundos){
                listBoxMundos.scrollPosition.x = CurrentPosicionFinal.x;
            }
        }else{
            CurrentPosicionFinal = PosicionFinal;
            if(MoverMundos){
                listBoxMundos.scrollPosition.x = CurrentPosicionFinal.x;
                MoverMundos = false;
                EqualScrollPos = false;
            }
        }
    }
    #endregion
    
    
    #region Button Botones Mapas
    /// <summary>
    /// Selects level nivel of map Mapa. It hides that map's four arrows, shows the chosen level's
    /// arrow, sets IntNivel, and fills the name, description, mini map and large stars. The text
    /// and star lookups use IndexRandom*4 + nivel rather than Mapa, so callers set IndexRandom to
    /// the same map first. A nivel outside 0 to 3 leaves every arrow of the map hidden.
    /// </summary>
    public void DesactivarFlechas(int Mapa, int nivel){
        if(Mapa == 0){
            textureUVFlechaB0.enabled = false;
            textureUVFlechaB1.enabled = false;
            textureUVFlechaB2.enabled = false;
            textureUVFlechaB3.enabled = false;
            if(nivel == 0){
                textureUVFlechaB0.enabled = true;
            }else if(nivel == 1){
                textureUVFlechaB1.enabled = true;
            }else if(nivel == 2){
                textureUVFlechaB2.enabled = true;
            }else if(nivel == 3){
                textureUVFlechaB3.enabled = true;
            }
        }else if(Mapa == 1){
            textureUVFlechaH0.enabled = false;
            textureUVFlechaH1.enabled = false;
            textureUVFlechaH2.enabled = false;
            textureUVFlechaH3.enabled = false;
            if(nivel == 0){
                textureUVFlechaH0.enabled = true;
            }else if(nivel == 1){
                textureUVFlechaH1.enabled = true;
            }else if(nivel == 2){
                textureUVFlechaH2.enabled = true;
            }else if(nivel == 3){
                textureUVFlechaH3.enabled = true;
            }
        }else if(Mapa == 2){
            textureUVFlechaI0.enabled = false;
            textureUVFlechaI1.enabled = false;
            textureUVFlechaI2.enabled = false;
            textureUVFlechaI3.enabled = false;
            if(nivel == 0){
                textureUVFlechaI0.enabled = true;
            }else if(nivel == 1){
                textureUVFlechaI1.enabled = true;
            }else if(nivel == 2){
                textureUVFlechaI2.enabled = true;
            }else if(nivel == 3){
                textureUVFlechaI3.enabled = true;
            }
        }else if(Mapa == 3){
            textureUVFlechaF0.enabled = false;
            textureUVFlechaF1.enabled = false;
            textureUVFlechaF2.enabled = false;
            textureUVFlechaF3.enabled = false;
            if(nivel == 0){
                textureUVFlechaF0.enabled = true;
            }else if(nivel == 1){
                textureUVFlechaF1.enabled = true;
            }else if(nivel == 2){
                textureUVFlechaF2.enabled = true;
            }else if(nivel == 3){
                textureUVFlechaF3.enabled = true;
            }
        }else if(Mapa == 4){
            textureUVFlechaA0.enabled = false;
            textureUVFlechaA1.enabled = false;
            textureUVFlechaA2.enabled = false;
            textureUVFlechaA3.enabled = false;
            if(nivel == 0){
                textureUVFlechaA0.enabled = true;
            }else if(nivel == 1){
                textureUVFlechaA1.enabled = true;
            }else if(nivel == 2){
                textureUVFlechaA2.enabled = true;
            }else if(nivel == 3){
                textureUVFlechaA3.enabled = true;
            }
        }
        IntNivel = nivel;
        textureUVMiniMapa.enabled = true;
        labelMapa.label.text = Texts.Mapas[IndexRandom*4 + nivel];
        labelDescripcion.label.text = Texts.Descripcion[IndexRandom*4 + nivel];
        // Mini map thumbnails sit on an atlas grid, with the column chosen by level and the row by
        // map; map 2, level 1 gives u 0.6044 and v 0.7042.
        textureUVMiniMapa.coords.x = .4726f + (nivel * 0.1318f);
        textureUVMiniMapa.coords.y = 1f - ((Mapa+1) * 0.0986f);
        // Stars beyond the earned count are set back to the unearned look, so switching levels
        // never leaves stars from the previous one.
        for(int i = 0;i < 3;i++){
            if((i + 1) <= NumeroEstrellasxMapas[IndexRandom*4 + IntNivel]){
                EstrellasGrandes[i].coords.x = NormalEstrella.y;
            }else{
                EstrellasGrandes[i].coords.x = NormalEstrella.x;
            }
        }
    }
    
	/// <summary>
	/// Difficulty changes only in memory; the Play button saves it.
	/// </summary>
	public void buttonAtlasEasy_Click (iGUIButtonAtlas caller)
	{
        audio.Play();
		Dificultad = 0;
    }
    public void buttonAtlasMediun_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        Dificultad = 1;
    }
    public void buttonAtlasHard_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        Dificultad = 2;
    }
    /// <summary>
    /// Buttons B, H, I, F and A select maps 0 to 4 in Extenciones order, and the digits 0 to 3
    /// select the level. They leave IndexRandom unchanged, relying on BusquedaMundo to have set it
    /// for the map on screen.
    /// </summary>
    public void buttonAtlasB0_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(0, 0);
    }
    public void buttonAtlasB1_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(0, 1);
    }
    public void buttonAtlasB2_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(0, 2);
    }
    public void buttonAtlasB3_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(0, 3);
    }
    public void buttonAtlasH0_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(1, 0);
    }
    public void buttonAtlasH1_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(1, 1);
    }
    public void buttonAtlasH2_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(1, 2);
    }
    public void buttonAtlasH3_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(1, 3);
    }
    public void buttonAtlasI0_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(2, 0);
    }
    public void buttonAtlasI1_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(2, 1);
    }
    public void buttonAtlasI2_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(2, 2);
    }
    public void buttonAtlasI3_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(2, 3);
    }
    public void buttonAtlasF0_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(3, 0);
    }
    public void buttonAtlasF1_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(3, 1);
    }
    public void buttonAtlasF2_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(3, 2);
    }
    public void buttonAtlasF3_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(3, 3);
    }
    public void buttonAtlasA0_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(4, 0);
    }
    public void buttonAtlasA1_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(4, 1);
    }
    public void buttonAtlasA2_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(4, 2);
    }
    public void buttonAtlasA3_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        DesactivarFlechas(4, 3);
    }
    
    /// <summary>
    /// Returns to scene 0. Map input is blocked and the loading panel's show animation is
    /// triggered. Each spawned bestiary model is set active and sent Descargar.
    /// </summary>
    public IEnumerator buttonBackMundos_Click(iGUIButtonAtlas caller){
        audio.Play();
        containerMapaMenu.passive = true;
        panelLoading.enabled = true;
        panelLoading.enableAnimation[0].act(panelLoading);
        for(int i = 0; i < ListaHeroes.Length;i++){
            if(ListaHeroes[i] != null){
                ListaHeroes[i].active = true;
                ListaHeroes[i].SendMessage("Descargar");
            }
        }
        for(int i = 0; i < ListaEnemies.Length;i++){
            if(ListaEnemies[i] != null){
                ListaEnemies[i].active = true;
                ListaEnemies[i].SendMessage("Descargar");
            }
        }
        // The scene load starts half a second after the loading animation was triggered, with
        // background loading at low priority.
        yield return new WaitForSeconds(0.5f);
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        Application.LoadLevelAsync(0);
    }
    #endregion

    #region Button botones Upgrades
    /// <summary>
    /// Leaving the upgrade screen discards staged purchases: pending levels and pips are rebuilt
    /// from the saved arrays, IntSumaEstrellas returns to 0, and the tilt baseline is taken again
    /// for the next screen.
    /// </summary>
    public void buttonBackUpgrades_Click(iGUIButtonAtlas caller){
        audio.Play();
        if(Estrellas > 0){
            labelEstrellas.enabled = true;
            labelEstrellas.label.text = "" + Estrellas;
        }else{
            labelEstrellas.enabled = false;
        }
        // The shop counter shows the full saved balance again, because the staged stars are
        // released.
        labelEstrellasUp.label.text = "" + Estrellas;
        for(int i = 0;i < 13;i++){
            NivelUpgradePorGuardar[i] = NivelUpgradeGuardados[i];
            if(NivelUpgradeGuardados[i] == 0){
                for(int j = 0; j < 3; j++){
                    BolitasUpgrades[i*3 + j].coords.x = Vacio;
                }
            }else{
                for(int j = 0; j < 3; j++){
                    if(j < NivelUpgradeGuardados[i]){
                        BolitasUpgrades[i*3 + j].coords.x = Lleno;
                    }else{
                        BolitasUpgrades[i*3 + j].coords.x = Vacio;
                    }
                }
            }
        }
        IntSumaEstrellas = 0;
        AccelerometroCalibrate.x = -Input.acceleration.y;
        AccelerometroCalibrate.z = Input.acceleration.x;
    }
    
    /// <summary>
    /// Each avatar button points the preview at its atlas cell, selects its upgrade index, loads
    /// that upgrade's prices for steps one to three, then refreshes the buy button. The indices are
    /// FE 0, HI 1, RA 2, FU 3, BH 4, FX 5, CA 6, MI 7, CI 8, MG 9, MR 10, PB 11 and CR 12. PB's
    /// cell is PosIni moved down one 0.125 row.
    /// </summary>
    public void buttonAtlasPB_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x;
        textureUVAvatar.coords.y = PosIni.y - (0.125f);
        IndexNivelUpgrade = 11;
        PrecioUpgrade[0] = 1;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasFE_Click (iGUIButtonAtlas caller){
        audio.Play();
		textureUVAvatar.coords.x = PosIni.x;
		textureUVAvatar.coords.y = PosIni.y - (0.375f);
        IndexNivelUpgrade = 0;
        PrecioUpgrade[0] = 1;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 3;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasHI_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x;
		textureUVAvatar.coords.y = PosIni.y - (0.25f);
        IndexNivelUpgrade = 1;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 3;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasRA_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.125f);
		textureUVAvatar.coords.y = PosIni.y - (0.25f);
        IndexNivelUpgrade = 2;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 3;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasFU_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.25f);
		textureUVAvatar.coords.y = PosIni.y - (0.25f);
        IndexNivelUpgrade = 3;
        PrecioUpgrade[0] = 1;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 3;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasBH_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.375f);
		textureUVAvatar.coords.y = PosIni.y - (0.25f);
        IndexNivelUpgrade = 4;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasFX_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.375f);
		textureUVAvatar.coords.y = PosIni.y - (0.125f);
        IndexNivelUpgrade = 5;
        PrecioUpgrade[0] = 1;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasCA_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.125f);
		textureUVAvatar.coords.y = PosIni.y - (0f);
        IndexNivelUpgrade = 6;
        PrecioUpgrade[0] = 1;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasMR_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.125f);
		textureUVAvatar.coords.y = PosIni.y - (0.125f);
        IndexNivelUpgrade = 10;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 3;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasMI_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.25f);
		textureUVAvatar.coords.y = PosIni.y - (0.0f);
        IndexNivelUpgrade = 7;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 3;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasCI_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.375f);
		textureUVAvatar.coords.y = PosIni.y - (0.0f);
        IndexNivelUpgrade = 8;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 3;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasMG_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0.25f);
		textureUVAvatar.coords.y = PosIni.y - (0.125f);
        IndexNivelUpgrade = 9;
        PrecioUpgrade[0] = 2;
        PrecioUpgrade[1] = 2;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    public void buttonAtlasCR_Click (iGUIButtonAtlas caller){
        audio.Play();
        textureUVAvatar.coords.x = PosIni.x + (0f);
		textureUVAvatar.coords.y = PosIni.y - (0f);
        IndexNivelUpgrade = 12;
        PrecioUpgrade[0] = 1;
        PrecioUpgrade[1] = 3;
        PrecioUpgrade[2] = 4;
        BloquearBotonUpgrade(IndexNivelUpgrade);
    }
    
    /// <summary>
    /// Refreshes the buy controls for upgrade NU, whose prices must already be in PrecioUpgrade.
    /// Below level 3 it shows the next step's price and greys the button out when that price
    /// exceeds the stars left. At level 3 the price is hidden and labelMaxI shows; the button stays
    /// enabled, but buttonAtlasUpPower_Click ignores it.
    /// </summary>
    public void BloquearBotonUpgrade(int NU){
        labelDescripcionUP.label.text = Texts.Upgrades[NU];
        if(NivelUpgradePorGuardar[NU] < 3){
            textureUVPrecioEstrella.enabled = true;
            labelEstrellasUpPower.enabled = true;
            labelMaxI.enabled = false;
            // Stars left are the saved balance minus everything staged, so staged purchases across
            // different upgrades share one budget: 5 stars with 3 staged leave 2, and a price of 3
            // is greyed out.
            if(PrecioUpgrade[NivelUpgradePorGuardar[NU]] > (Estrellas - IntSumaEstrellas)){
                containerBotonUpgade.passive = true;
                containerBotonUpgade.opacity = 0.5f;
            }else{
                containerBotonUpgade.passive = false;
                containerBotonUpgade.opacity = 1f;
            }
            labelEstrellasUpPower.label.text = "" + PrecioUpgrade[NivelUpgradePorGuardar[NU]];
        }else{
            containerBotonUpgade.passive = false;
            containerBotonUpgade.opacity = 1f;
            labelEstrellasUpPower.enabled = false;
            labelMaxI.enabled = true;
            textureUVPrecioEstrella.enabled = false;
        }
    }
    
    /// <summary>
    /// Stages one step of the selected upgrade: its price joins IntSumaEstrellas, the counter shows
    /// the balance minus staged stars, and Done and Undo become usable. The next step's
    /// affordability is then rechecked. For FE with 3 stars, step one costs 1 and leaves 2, step
    /// two costs 2 and leaves 0, and step three costs 3 and is greyed out.
    /// </summary>
    public void buttonAtlasUpPower_Click (iGUIButtonAtlas caller){
        audio.Play();
        if(NivelUpgradePorGuardar[IndexNivelUpgrade] < 3){
            labelMaxI.enabled = false;
            labelEstrellasUpPower.enabled = true;
            textureUVPrecioEstrella.enabled = true;
            IntSumaEstrellas += PrecioUpgrade[NivelUpgradePorGuardar[IndexNivelUpgrade]];
            labelEstrellasUp.label.text = "" + (Estrellas - IntSumaEstrellas);
            // The pip marked is the one for the step just bought, at index upgrade*3 + old level;
            // buying step two of upgrade 5 marks pip 16.
            BolitasUpgrades[IndexNivelUpgrade*3 + NivelUpgradePorGuardar[IndexNivelUpgrade]].coords.x = Medio;
            NivelUpgradePorGuardar[IndexNivelUpgrade]++;
            buttonAtlasDone.passive = false;
            buttonAtlasDone.opacity = 1f;
            buttonAtlasUndo.passive = false;
            buttonAtlasUndo.opacity = 1f;
            if(NivelUpgradePorGuardar[IndexNivelUpgrade] < 3){
                labelEstrellasUpPower.label.text = "" + PrecioUpgrade[NivelUpgradePorGuardar[IndexNivelUpgrade]];
                if(PrecioUpgrade[NivelUpgradePorGuardar[IndexNivelUpgrade]] > (Estrellas - IntSumaEstrellas)){
                    containerBotonUpgade.passive = true;
                    containerBotonUpgade.opacity = 0.5f;
                }else{
                    containerBotonUpgade.passive = false;
                    containerBotonUpgade.opacity = 1f;
                }
            }else{
                containerBotonUpgade.passive = false;
                containerBotonUpgade.opacity = 1f;
                labelEstrellasUpPower.enabled = false;
                labelMaxI.enabled = true;
                textureUVPrecioEstrella.enabled = false;
            }
        }
    }
    
    /// <summary>
    /// Discards every staged step across all upgrades. Pending levels and pips are restored from
    /// the saved arrays and the counter from the saved balance, then Undo and Done are disabled.
    /// </summary>
    public void buttonAtlasUndo_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        buttonAtlasUndo.passive = true;
        labelEstrellasUpPower.enabled = true;
        labelMaxI.enabled = false;
        buttonAtlasUndo.opacity = 0.5f;
        labelEstrellasUp.label.text = "" + (Estrellas);
        for(int i = 0;i < 13;i++){
            NivelUpgradePorGuardar[i] = NivelUpgradeGuardados[i];
            if(NivelUpgradeGuardados[i] == 0){
                for(int j = 0; j < 3; j++){
                    BolitasUpgrades[i*3 + j].coords.x = Vacio;
                }
            }else{
                for(int j = 0; j < 3; j++){
                    if(j < NivelUpgradeGuardados[i]){
                        BolitasUpgrades[i*3 + j].coords.x = Lleno;
                    }else{
                        BolitasUpgrades[i*3 + j].coords.x = Vacio;
                    }
                }
            }
        }
        IntSumaEstrellas = 0;
        // The refresh shows the next price, or the maximum for an upgrade saved at level 3.
        BloquearBotonUpgrade(IndexNivelUpgrade);
        buttonAtlasDone.passive = true;
        buttonAtlasDone.opacity = 0.5f;
    }
    
    /// <summary>
    /// Dims and freezes the upgrade screen. buttonUpYes_ClickUp and buttonUpNo_ClickUp both play
    /// panelDone's hide animations and restore it.
    /// </summary>
    public void buttonAtlasDone_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        containerUPall.passive = true;
        containerUPall.opacity = 0.5f;
    }
    
    /// <summary>
    /// Cancelling keeps the staged steps, so they can still be undone or confirmed.
    /// </summary>
    public void buttonUpNo_ClickUp (iGUIButton caller)
    {
        audio.Play();
        panelDone.disableAnimation[0].act(panelDone);
        panelDone.disableAnimation[1].act(panelDone);
        containerUPall.passive = false;
        containerUPall.opacity = 1f;
    }
    
    /// <summary>
    /// Commits the staged purchases: staged stars leave the balance, pending levels become saved,
    /// and every owned pip takes the saved look.
    /// </summary>
    public void buttonUpYes_ClickUp (iGUIButton caller)
    {
        audio.Play();
        panelDone.disableAnimation[0].act(panelDone);
        panelDone.disableAnimation[1].act(panelDone);
        Estrellas = Estrellas - IntSumaEstrellas;
        for(int i = 0;i < 13;i++){
            NivelUpgradeGuardados[i] = NivelUpgradePorGuardar[i];
            for(int j = 0; j < NivelUpgradeGuardados[i]; j++){
                BolitasUpgrades[i*3 + j].coords.x = Lleno;
            }
        }
        // Spent stars count toward achievement 14. When the total reaches 50 it is capped there,
        // the achievement unlocks, one bonus star is added, and a progress of (50/50.0)*100 = 100
        // is reported through Unity's Social API. The spent total and progress are saved only if
        // the achievement was locked when this call began, so later purchases no longer update
        // them.
        EstrellasGastadas += IntSumaEstrellas;
        if(AchievementsLock[14] == 0){
            if(EstrellasGastadas >= 50){
                EstrellasGastadas = 50;
                AchievementsLock[14] = 1;
                Estrellas += 1;
                labelEstrellasUp.label.text = "" + Estrellas;
                PlayerPrefsX.SetIntArray("Achievements", AchievementsLock);
                Social.ReportProgress ("grp.WH_A_15", (EstrellasGastadas/50.0)*100, null);
            }
            PlayerPrefs.SetInt("EstrellasGas", EstrellasGastadas);
            AchievementsLV1[14] = EstrellasGastadas;
            PlayerPrefsX.SetIntArray("CantidadAchievements", AchievementsLV1);
        }
        PlayerPrefs.GetInt("EstrellasGas", 0);
        // Upgrade levels and the star balance, including any bonus star, are saved. The staging
        // state is then cleared, and Done and Undo stay disabled until the next purchase.
        PlayerPrefsX.SetIntArray("Upgrades", NivelUpgradeGuardados);
        PlayerPrefs.SetInt("Estrellas", Estrellas);
        IntSumaEstrellas = 0;
        containerUPall.passive = false;
        containerUPall.opacity = 1f;
        buttonAtlasDone.passive = true;
        buttonAtlasDone.opacity = 0.5f;
        buttonAtlasUndo.passive = true;
        buttonAtlasUndo.opacity = 0.5f;
    }
    
    /// <summary>
    /// Dims and freezes the upgrade screen while its info panel is up; buttonUpInfoNo_ClickUp plays
    /// that panel's hide animations and restores the screen.
    /// </summary>
    public void buttonInfoUP_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        containerUPall.passive = true;
        containerUPall.opacity = 0.5f;
    }
    
    public void buttonUpInfoNo_ClickUp (iGUIButton caller)
    {
        audio.Play();
        panelIUpgrades.disableAnimation[0].act(panelIUpgrades);
        panelIUpgrades.disableAnimation[1].act(panelIUpgrades);
        containerUPall.passive = false;
        containerUPall.opacity = 1f;
    }
    #endregion
    
    /// <summary>
    /// The map info panel works the same way on containerMapaAll, with buttonMapaInfoNo_Click
    /// restoring it.
    /// </summary>
    public void buttonInfoMapa_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        containerMapaAll.passive = true;
        containerMapaAll.opacity = 0.5f;
    }
    public void buttonMapaInfoNo_Click (iGUIButton caller)
    {
        audio.Play();
        panelIMapas.disableAnimation[0].act(panelIMapas);
        panelIMapas.disableAnimation[1].act(panelIMapas);
        containerMapaAll.passive = false;
        containerMapaAll.opacity = 1f;
    }
    
    #region Botones de heroes y enemigos
    //Heroes
    public void buttonAtlaaHeroes_Click(iGUIButtonAtlas caller){
        // Switching to heroes clears the text and hides the current model. Coming from the enemies
        // tab, the backdrop offset moves to 1 - 2 × scale.y; with scale.y 0.25 that is 0.5,
        // against 0.75 for enemies.
        audio.Play();
        labelContenidoBes.label.text = string.Empty;
        labelNombrePersonaje.label.text = string.Empty;
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        if(enemies){
            Plano.material.mainTextureOffset = new Vector2(0f, 1f - (Plano.material.mainTextureScale.y*2));
        }
        Heroes = true;
        enemies = false;
    }
    /// <summary>
    /// Hero buttons map to indices Dog 0, Cat 1, Turtle 2, Snake 3, Penguin 4, Abyssal 5, Salamande
    /// 6 and DragonH 7; each hides the current model before PutHeroes shows the next.
    /// </summary>
    public void buttonDog_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(0);
    }

    public void buttonTurtle_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(2);
    }
    public void buttonCat_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(1);
    }
    public void buttonSnake_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(3);
    }
    public void buttonPenguin_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(4);
    }
    public void buttonAbyssal_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(5);
    }
    public void buttonSalamande_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(6);
    }
    public void buttonDragonH_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutHeroes(7);
    }
    /// <summary>
    /// Shows hero tipo: the Wild button appears, and the description and prefab name fill the
    /// labels. The first pick loads the model from Resources under BestiarioPref/Heroes and parents
    /// it to ParentHeroes; later picks reactivate the stored one. The drag rotation starts from the
    /// model's current y angle, so the first drag does not jump.
    /// </summary>
    public void PutHeroes(int tipo){
        buttonAtlasWild.enabled = true;
        indexHeroes = tipo;
        labelContenidoBes.label.text = Texts.Heroes[indexHeroes];
        labelNombrePersonaje.label.text = PrefabsHeros[indexHeroes];
        if(ListaHeroes[indexHeroes] == null){
            ListaHeroes[indexHeroes] = (GameObject)Instantiate((GameObject)Resources.Load("BestiarioPref/Heroes/" + PrefabsHeros[indexHeroes]));
            ListaHeroes[indexHeroes].transform.parent = ParentHeroes.transform;
        }else{
            ListaHeroes[indexHeroes].SetActiveRecursively(true);
        }
        ObjetoPersonaje = ListaHeroes[indexHeroes].GetComponent<Bestiario>();
        RotacionPersonaje.y = ObjetoPersonaje.Animacion.transform.localEulerAngles.y;
    }
    //Enemies
    public void buttonAtlasEnemies_Click(iGUIButtonAtlas caller){
        // The Wild button is hero-only, so it is hidden here. Coming from the heroes tab, the
        // backdrop moves to the enemies band at 1 - scale.y.
        buttonAtlasWild.enabled = false;
        audio.Play();
        labelContenidoBes.label.text = string.Empty;
        labelNombrePersonaje.label.text = string.Empty;
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        if(Heroes){
            Plano.material.mainTextureOffset = new Vector2(0f, 1f - Plano.material.mainTextureScale.y);
        }
        enemies = true;
        Heroes = false;
    }
    /// <summary>
    /// Starts the last shown hero's wild mode with one of two trails. Heroes 2, 3, 4 and 6 get
    /// trail 0 with mode 1, hero 5 gets trail 1 with mode 0, and heroes 0, 1 and 7 get trail 0 with
    /// mode 2.
    /// </summary>
    public void buttonAtlasWild_Click (iGUIButtonAtlas caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            if(indexHeroes == 2 || indexHeroes == 3 || indexHeroes == 6 || indexHeroes == 4){
                ObjetoPersonaje.Estela = Estela[0];
                ObjetoPersonaje.WildActivate(1);
                Estela[0].gameObject.SetActiveRecursively(true);
            }else if(indexHeroes == 5){
                ObjetoPersonaje.Estela = Estela[1];
                ObjetoPersonaje.WildActivate(0);
                Estela[1].gameObject.SetActiveRecursively(true);
            }else{
                ObjetoPersonaje.Estela = Estela[0];
                ObjetoPersonaje.WildActivate(2);
                Estela[0].gameObject.SetActiveRecursively(true);
            }
        }
    }

    /// <summary>
    /// Enemy buttons map Brownie 0, Fairy 1, Goblin 2, MiniOrc 3, SeaMonster 4, Orc 5, Treant 6,
    /// Digger 7, Golem 8, Minotauro 9, Triton 10, Troya 11, Cyclops 12, Yeti 13, Grifo 14, Dragon
    /// 15 and Boss 16. Index 17 is reached only through the transformation button.
    /// </summary>
    public void buttonBrownie_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(0);
    }
    public void buttonFairy_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(1);
    }
    public void buttonGoblin_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(2);
    }
    public void buttonMiniOrc_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(3);
    }
    public void buttonSeaMonster_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(4);
    }
    public void buttonOrc_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(5);
    }
    public void buttonTreant_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(6);
    }
    public void buttonDigger_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(7);
    }
    public void buttonGolem_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(8);
    }
    public void buttonMinotauro_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(9);
    }
    public void buttonTriton_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(10);
    }
    public void buttonTroya_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(11);
    }
    public void buttonCyclops_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(12);
    }
    public void buttonYeti_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(13);
    }

    public void buttonGrifo_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(14);
    }

    public void buttonDragon_ClickUp (iGUIButton caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(15);
    }
    /// <summary>
    /// The boss always opens in its first form, and the transformation button appears only once the
    /// second form has been met.
    /// </summary>
    public void buttonBoss_ClickUp (iGUIButton caller){
        audio.Play();
        if(TransformEnabled){
            buttonAtlasTransformation.enabled = true;
        }
        Transformacion = false;
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Desactivate();
        }
        PutEnemie(16);
    }
    /// <summary>
    /// Shows enemy tipo the way PutHeroes does, under BestiarioPref/Enemies and ParentEnemies, then
    /// decides which world skins can be chosen. A model marked Unico passes its Mundos flags
    /// straight to ADBotones. For any other model, world w is available only when the model has
    /// that world, the enemy was met there according to EnemigosAgregados, and CurrentLevel has
    /// reached CurrentUnlock[w].
    /// </summary>
    public void PutEnemie(int tipo){
        indexEnemies = tipo;
        labelContenidoBes.label.text = Texts.Enemies[indexEnemies];
        labelNombrePersonaje.label.text = PrefabsEnemies[indexEnemies];
        if(ListaEnemies[indexEnemies] == null){
            ListaEnemies[indexEnemies] = (GameObject)Instantiate((GameObject)Resources.Load("BestiarioPref/Enemies/" + PrefabsEnemies[indexEnemies]));
            ListaEnemies[indexEnemies].transform.parent = ParentEnemies.transform;
        }else{
            ListaEnemies[indexEnemies].SetActiveRecursively(true);
        }
        ObjetoPersonaje = ListaEnemies[indexEnemies].GetComponent<Bestiario>();
        RotacionPersonaje.y = ObjetoPersonaje.Animacion.transform.localEulerAngles.y;
        if(!ObjetoPersonaje.Unico){
            // For example, an Orc with Mundos set for Bosque and Isla, met in both, with
            // CurrentUnlock 0 and 8 for them, gives RealSelect {1,0,1,0,0} at CurrentLevel 9 but
            // {1,0,0,0,0} at CurrentLevel 5.
            if(ObjetoPersonaje.Mundos[0] == 1 && EnemigosAgregados[indexEnemies,0] == 1){
                if(CurrentLevel >= ObjetoPersonaje.CurrentUnlock[0]){
                    RealSelect[0] = 1;
                }else{
                    RealSelect[0] = 0;
                }
            }else{
                RealSelect[0] = 0;
            }
            if(ObjetoPersonaje.Mundos[1] == 1 && EnemigosAgregados[indexEnemies,1] == 1){
                if(CurrentLevel >= ObjetoPersonaje.CurrentUnlock[1]){
                    RealSelect[1] = 1;
                }else{
                    RealSelect[1] = 0;
                }
            }else{
                RealSelect[1] = 0;
            }
            if(ObjetoPersonaje.Mundos[2] == 1 && EnemigosAgregados[indexEnemies,2] == 1){
                if(CurrentLevel >= ObjetoPersonaje.CurrentUnlock[2]){
                    RealSelect[2] = 1;
                }else{
                    RealSelect[2] = 0;
                }
            }else{
                RealSelect[2] = 0;
            }
            if(ObjetoPersonaje.Mundos[3] == 1 && EnemigosAgregados[indexEnemies,3] == 1){
                if(CurrentLevel >= ObjetoPersonaje.CurrentUnlock[3]){
                    RealSelect[3] = 1;
                }else{
                    RealSelect[3] = 0;
                }
            }else{
                RealSelect[3] = 0;
            }
            if(ObjetoPersonaje.Mundos[4] == 1 && EnemigosAgregados[indexEnemies,4] == 1){
                if(CurrentLevel >= ObjetoPersonaje.CurrentUnlock[4]){
                    RealSelect[4] = 1;
                }else{
                    RealSelect[4] = 0;
                }
            }else{
                RealSelect[4] = 0;
            }
            
            ADBotones(RealSelect);
        }else{
            ADBotones(ObjetoPersonaje.Mundos);
        }
    }
    /// <summary>
    /// Skin buttons B, H, I, F and A pass worlds 0 to 4 to Change on the shown model; ADBotones
    /// makes the unavailable ones passive.
    /// </summary>
    public void buttonAtlasBSK_Click(iGUIButtonAtlas caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Change(0);
        }
    }
    public void buttonAtlasHSK_Click(iGUIButtonAtlas caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Change(1);
        }
    }
    public void buttonAtlasISK_Click(iGUIButtonAtlas caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Change(2);
        }
    }
    public void buttonAtlasFSK_Click(iGUIButtonAtlas caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Change(3);
        }
    }
    public void buttonAtlasASK_Click(iGUIButtonAtlas caller){
        audio.Play();
        if(ObjetoPersonaje != null){
            ObjetoPersonaje.Change(4);
        }
    }

    public void ADBotones(int[] Activador){
        if(indexEnemies != 16 && indexEnemies != 17){
            buttonAtlasTransformation.enabled = false;
        }
        //Desactivamos todos los select
        
        for(int i = 0; i != Select.Length; i++){
            Select[i].enabled = false;
            Once = false;
        }
        if(Activador[0] != 0){
            if(!Once){
                Select[0].enabled = true;
                ObjetoPersonaje.Change(0);
                Once = true;
            }
            buttonAtlasBSK.passive = false;
            buttonAtlasBSK.opacity = 1;
            textureUVCB.opacity = 1;
        }else{
            buttonAtlasBSK.passive = true;
            buttonAtlasBSK.opacity = 0.3f;
            textureUVCB.opacity = 0.3f;
        }
        if(Activador[1] != 0){
            if(!Once){
                Select[1].enabled = true;
                ObjetoPersonaje.Change(1);
                Once = true;
            }
            buttonAtlasHSK.passive = false;
            buttonAtlasHSK.opacity = 1;
            textureUVCH.opacity = 1;
        }else{
            buttonAtlasHSK.passive = true;
            buttonAtlasHSK.opacity = 0.3f;
            textureUVCH.opacity = 0.3f;
        }
        if(Activador[2] != 0){
            if(!Once){
                Select[2].enabled = true;
                ObjetoPersonaje.Change(2);
                Once = true;
            }
            buttonAtlasISK.passive = false;
            buttonAtlasISK.opacity = 1;
            textureUVCI.opacity = 1;
        }else{
            buttonAtlasISK.passive = true;
            buttonAtlasISK.opacity = 0.3f;
            textureUVCI.opacity = 0.3f;
        }
        if(Activador[3] != 0){
            if(!Once){
                Select[3].enabled = true;
                ObjetoPersonaje.Change(3);
                Once = true;
            }
            buttonAtlasFSK.passive = false;
            buttonAtlasFSK.opacity = 1;
            textureUVCF.opacity = 1;
        }else{
            buttonAtlasFSK.passive = true;
            buttonAtlasFSK.opacity = 0.3f;
            textureUVCF.opacity = 0.3f;
        }
        if(Activador[4] != 0){
            if(!Once){
                Select[4].enabled = true;
                ObjetoPersonaje.Change(4);
                Once = true;
            }
            buttonAtlasASK.passive = false;
            buttonAtlasASK.opacity = 1;
            textureUVCA.opacity = 1;
        }else{
            buttonAtlasASK.passive = true;
            buttonAtlasASK.opacity = 0.3f;
            textureUVCA.opacity = 0.3f;
        }
    }
    #endregion
    
    /// <summary>
    /// Disables Done and Undo, then selects upgrade FE through its own handler, which plays the
    /// click sound a second time.
    /// </summary>
    public void buttonAtlasUpUpgrade_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        buttonAtlasDone.passive = true;
        buttonAtlasDone.opacity = 0.5f;
        buttonAtlasUndo.passive = true;
        buttonAtlasUndo.opacity = 0.5f;
        buttonAtlasFE_Click(buttonAtlasFE);
    }
    
    /// <summary>
    /// After 0.2 seconds, swaps the displayed boss between indices 16 and 17. Transformacion
    /// records which form is up, and buttonBoss_ClickUp resets it to the first.
    /// </summary>
    public IEnumerator buttonAtlasTransformation_Click (iGUIButtonAtlas caller){
        audio.Play();
        yield return new WaitForSeconds(0.2f);
        if(!Transformacion){
            if(ObjetoPersonaje != null){
                ObjetoPersonaje.Desactivate();
            }
            
            PutEnemie(17);
            Transformacion = true;
        }else{
            if(ObjetoPersonaje != null){
                ObjetoPersonaje.Desactivate();
            }
            
            PutEnemie(16);
            Transformacion = false;
        }
    }
    /// <summary>
    /// Starts a game. Input is locked, and after half a second the camera is turned to y 90 and
    /// moved to (0, 0.69, -10.5). Game type, level, map, difficulty and ResumeGame 0 are saved to
    /// PlayerPrefs. The loading object receives IndexRandom, and spawned bestiary models are sent
    /// Descargar. The loading GUI is enabled, the music is destroyed and this GUI root is switched
    /// off.
    /// </summary>
    public IEnumerator buttonAtlasPlay_Click (iGUIButtonAtlas caller){
        audio.Play();
        GameRoot.passive = true;
        yield return new WaitForSeconds(0.5f);
        RotacionCamara.y = 90;
        Camara.transform.eulerAngles = RotacionCamara;
        Camara.transform.position = new Vector3(0f, 0.69f, -10.5f);
        PlayerPrefs.SetInt("TipoJuego", TipoJuego);
        PlayerPrefs.SetInt("Nivel", IntNivel);
        PlayerPrefs.SetString("Mapa", NombreMapa);
        PlayerPrefs.SetInt("Dificultad", Dificultad);
        PlayerPrefs.SetInt("ResumeGame",0);
        ObjetoLoading.IndexRandom = IndexRandom;
        for(int i = 0; i < ListaHeroes.Length;i++){
            if(ListaHeroes[i] != null){
                ListaHeroes[i].active = true;
                ListaHeroes[i].SendMessage("Descargar");
            }
        }
        for(int i = 0; i < ListaEnemies.Length;i++){
            if(ListaEnemies[i] != null){
                ListaEnemies[i].active = true;
                ListaEnemies[i].SendMessage("Descargar");
            }
        }
        ObjetoLoading.GameRootLoading.enabled = true;
        ObjetoLoading.enabled = true;
        // If the main menu's track was found in Awake, that track is destroyed; otherwise this
        // scene's own Sonido is.
        if(SonidoDeMainMenu == null){
            Destroy(Sonido);
        }else{
            Destroy(SonidoDeMainMenu);
        }
        GameRoot.enabled = false;
    }
    
    /// <summary>
    /// Leaving the bestiary hides the Wild button and text, deactivates every spawned model under
    /// both parents, and hides the backdrop after half a second. The models stay in ListaHeroes and
    /// ListaEnemies, and PutHeroes or PutEnemie reactivate them.
    /// </summary>
    public IEnumerator buttonAtlasBackBestiario_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        buttonAtlasWild.enabled = false;
        labelContenidoBes.label.text = string.Empty;
        ParentHeroes.SetActiveRecursively(false);
        ParentEnemies.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.5f);
        Plano.enabled = false;
    }
    
    /// <summary>
    /// Shows the backdrop plane for the bestiary.
    /// </summary>
    public void buttonAtlasBestiario_Click (iGUIButtonAtlas caller)
    {
        Plano.enabled = true;
        audio.Play();
    }
    
    /// <summary>
    /// Unlocks bestiary buttons from saved progress. Snake, Penguin, Abyssal, Salamande and DragonH
    /// unlock at CurrentLevel 1, 5, 9, 13 and 17; the other three hero buttons are not touched
    /// here. Each enemy is searched as its name plus a world suffix from Extenciones. Every hit
    /// marks EnemigosAgregados at that enemy's row and world's column, and any hit unlocks the
    /// button and sets its label.
    /// </summary>
    public void ChequeoBestiario(){
        if(CurrentLevel >= 1){
            buttonSnake.passive = false;
            buttonSnake.opacity = 1f;
            buttonSnake.label.text = "Snake";
        }
        if(CurrentLevel >= 5){
            buttonPenguin.passive = false;
            buttonPenguin.opacity = 1f;
            buttonPenguin.label.text = "Penguin";
        }
        if(CurrentLevel >= 9){
            buttonAbyssal.passive = false;
            buttonAbyssal.opacity = 1f;
            buttonAbyssal.label.text = "Abyssal";
        }
        if(CurrentLevel >= 13){
            buttonSalamande.passive = false;
            buttonSalamande.opacity = 1f;
            buttonSalamande.label.text = "Salamander";
        }
        if(CurrentLevel >= 17){
            buttonDragonH.passive = false;
            buttonDragonH.opacity = 1f;
            buttonDragonH.label.text = "Dragon";
        }
        // Contiene carries the "any world found" result from each search to its unlock block, and
        // every block resets it, so one enemy's hit never unlocks the next.
        for(int i = 0;i < 5;i++){
            if(EnemigosBestiario.Contains("Brownie_" + Extenciones[i])){
                EnemigosAgregados[0,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonBrownie.passive = false;
            buttonBrownie.opacity = 1f;
            buttonBrownie.label.text = "Brownie";
            Contiene = false;
        }
        for(int i = 0;i < 5;i++){
            if(EnemigosBestiario.Contains("Fairy_" + Extenciones[i])){
                EnemigosAgregados[1,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonFairy.passive = false;
            buttonFairy.opacity = 1f;
            buttonFairy.label.text = "Fairy";
            Contiene = false;
        }
        for(int i = 0;i < 5;i++){
            if(EnemigosBestiario.Contains("Orco_" + Extenciones[i])){
                EnemigosAgregados[5,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonOrc.passive = false;
            buttonOrc.opacity = 1f;
            buttonOrc.label.text = "Orc";
            Contiene = false;
        }
        for(int i = 0;i < 5;i++){
            if(EnemigosBestiario.Contains("GoblinI_" + Extenciones[i])){
                EnemigosAgregados[2,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonGoblin.passive = false;
            buttonGoblin.opacity = 1f;
            buttonGoblin.label.text = "Goblin";
            Contiene = false;
        }
        // Single-world enemies check one suffix only: MiniOrc, Troya and Boss in Ancestral,
        // Cyclops in Bosque, Yeti in Hielo, Grifo in Isla and Dragon in Fuego.
        if(EnemigosBestiario.Contains("OrcoMini_" + Extenciones[4])){
            EnemigosAgregados[3,4] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonMiniOrc.passive = false;
            buttonMiniOrc.opacity = 1f;
            buttonMiniOrc.label.text = "Mini Orc";
            Contiene = false;
        }
        for(int i = 0;i < 5;i++){
            if(EnemigosBestiario.Contains("Treant_" + Extenciones[i])){
                EnemigosAgregados[6,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonTreant.passive = false;
            buttonTreant.opacity = 1f;
            buttonTreant.label.text = "Treant";
            Contiene = false;
        }
        // Multi-world enemies search only some worlds: SeaMonster and Triton from Isla on, Golem
        // from Hielo on, Minotauro in Fuego and Ancestral, and Digger, stored as GoblinII, from
        // Bosque through Fuego.
        for(int i = 2;i < 5;i++){
            if(EnemigosBestiario.Contains("MonstruoMarino_" + Extenciones[i])){
                EnemigosAgregados[4,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonSeaMonster.passive = false;
            buttonSeaMonster.opacity = 1f;
            buttonSeaMonster.label.text = "Sea Monster";
            Contiene = false;
        }
        for(int i = 0;i < 4;i++){
            if(EnemigosBestiario.Contains("GoblinII_" + Extenciones[i])){
                EnemigosAgregados[7,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonDigger.passive = false;
            buttonDigger.opacity = 1f;
            buttonDigger.label.text = "Digger";
            Contiene = false;
        }
        if(EnemigosBestiario.Contains("Ciclope_" + Extenciones[0])){
            EnemigosAgregados[12,0] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonCyclops.passive = false;
            buttonCyclops.opacity = 1f;
            buttonCyclops.label.text = "Cyclops";
            Contiene = false;
        }
        for(int i = 1;i < 5;i++){
            if(EnemigosBestiario.Contains("Golem_" + Extenciones[i])){
                EnemigosAgregados[8,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonGolem.passive = false;
            buttonGolem.opacity = 1f;
            buttonGolem.label.text = "Golem";
            Contiene = false;
        }
        if(EnemigosBestiario.Contains("Yeti_" + Extenciones[1])){
            EnemigosAgregados[13,1] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonYeti.passive = false;
            buttonYeti.opacity = 1f;
            buttonYeti.label.text = "Yeti";
            Contiene = false;
        }
        for(int i = 2;i < 5;i++){
            if(EnemigosBestiario.Contains("Triton_" + Extenciones[i])){
                EnemigosAgregados[10,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonTriton.passive = false;
            buttonTriton.opacity = 1f;
            buttonTriton.label.text = "Triton";
            Contiene = false;
        }
        if(EnemigosBestiario.Contains("Grifo_" + Extenciones[2])){
            EnemigosAgregados[14,2] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonGrifo.passive = false;
            buttonGrifo.opacity = 1f;
            buttonGrifo.label.text = "Grifo";
            Contiene = false;
        }
        for(int i = 3;i < 5;i++){
            if(EnemigosBestiario.Contains("Minotauro_" + Extenciones[i])){
                EnemigosAgregados[9,i] = 1;
                Contiene = true;
            }
        }
        if(Contiene){
            buttonMinotauro.passive = false;
            buttonMinotauro.opacity = 1f;
            buttonMinotauro.label.text = "Minotauro";
            Contiene = false;
        }
        if(EnemigosBestiario.Contains("Dragon_" + Extenciones[3])){
            EnemigosAgregados[15,3] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonDragon.passive = false;
            buttonDragon.opacity = 1f;
            buttonDragon.label.text = "Dragon";
            Contiene = false;
        }
        if(EnemigosBestiario.Contains("Troya_" + Extenciones[4])){
            EnemigosAgregados[11,4] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonTroya.passive = false;
            buttonTroya.opacity = 1f;
            buttonTroya.label.text = "Troya";
            Contiene = false;
        }
        if(EnemigosBestiario.Contains("Boss_" + Extenciones[4])){
            EnemigosAgregados[16,4] = 1;
            Contiene = true;
        }
        if(Contiene){
            buttonBoss.passive = false;
            buttonBoss.opacity = 1f;
            buttonBoss.label.text = "Dark King";
            Contiene = false;
        }
        // The second boss form has no button of its own; meeting it only enables the
        // transformation from the boss view.
        if(EnemigosBestiario.Contains("Boss2_Ancestral")){
            TransformEnabled = true;
        }
    }
    
    /// <summary>
    /// Plays the click and opens an external page through Application.OpenURL.
    /// </summary>
    public void buttonAtlasQuit_Click (iGUIButtonAtlas caller)
    {
        audio.Play();
        Application.OpenURL("https://itunes.apple.com/us/app/wild-heroes/idAPP_STORE_ID?l=es&ls=1&mt=8");
    }
}
