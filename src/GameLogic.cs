/*
 * Runs one level of a lane-based tower-defence game, in a quest mode (tipoJuego 0) and a challenge
 * mode (tipoJuego 1). Awake reads saved progress and the chosen map from PlayerPrefs and sets up
 * scenery, mirroring and audio. Start resolves the object pools, copies the enemy, power and
 * ability tables for the mode, works out the wave count and active paths, then launches the
 * ManagerUpdate coroutine. ManagerUpdate ticks every ProcesTime seconds: it runs the opening
 * countdown, spawns enemies per path through Spawner, times powers through Poderes and regenerates
 * mana, while Update handles per-frame music fades, castle shake and the win tally in
 * ConteoPuntos. Other components call Damage, OnDespawned, Alimento, ManaResta and MoveTorre to
 * change castle health, close waves, adjust resources and place towers, and the state and stateJ
 * fields gate which of these paths run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Randomico;
using System;

/// <summary>
/// Music plays through the component's own AudioSource (the audio property). The inspector must
/// assign Interfaz, Plano, the castle sprites, funcion, PadreEne and Save, because Awake and Start
/// use them straight away.
/// </summary>
public class GameLogic : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it; Start sets it to the number of enemy types in the
	/// loaded table.
	/// </summary>
	public static int tipo=0;
	public int NivelMapa;
	public string NombreMapa = string.Empty;
	/// <summary>
	/// Five rows, one per power; Start fills row i with row ArrayUpgrades[i] of MatrizPoderes[i].
	/// Column 0 is read as the power's duration, column 1 as its damage or freeze limit, and column
	/// 2 as the arrow count.
	/// </summary>
	public int[][] ArrayPoderes = new int[5][];
	/// <summary>
	/// Filled in Start from upgrade slots 5, 9, 11, 10 and 12. Index 1 is the mana regeneration
	/// interval, 2 the boost sent to towers on cell type 4, 3 the tower range level, and 4 each
	/// enemy's rangoFruta.
	/// </summary>
	public float[] ArrayHabilidades = new float[5];
	/// <summary>
	/// Every tower placed by MoveTorre is added here and QuitarTorre removes it; wave, evil-ending
	/// and loss broadcasts go to each entry through SendMessage.
	/// </summary>
	public System.Collections.Generic.List<Transform> Torres = new System.Collections.Generic.List<Transform>();
	/// <summary>
	/// Compared against "PRayo", "PFire" and "PFlechas" in Crear and at the end of Poderes to
	/// choose the power-specific branch.
	/// </summary>
	public string ClaseEvento = string.Empty;
	/// <summary>
	/// Enemies hit by the freeze power; Aciertos removes them one by one, and once the list is
	/// empty Poderes ends the freeze early.
	/// </summary>
	public List<Enemy> Congelados = new List<Enemy>();

	/// <summary>
	/// One waypoint array per path: index 0 is the spawn point and index 1 sets the initial facing.
	/// Enemy paths use even indices plus an offset of 0 or 1.
	/// </summary>
	public Vector3[][] Caminos;
    public Vector3 testPosini=new Vector3(0f,0f,0f);//no borrar
	public float Intervalo;//no borrar
	public int[] ArrayUpgrades;//no borrar 
	public int NumeroOleada;//no borrar 
	public Transform Centro;//no borrar
	public Enemy  Enemigo;//no borrar
	public Poderes poderActivo; //no borrar
	public bool SpawnEnemy = true;//no borrar 
	public int[] C = new int[3];//no borrar 
	/// <summary>
	/// Remaining count per spawn slot, written by Spawner through ref; when all three are zero,
	/// ManagerUpdate treats the wave's spawning as finished.
	/// </summary>
	public int[] CantEnemigos = new int[3];//no borrar
	public FuncionesTouch funcion; //no borrar
	public Board Tabla; //no borrar
	public float tamano; //no borrar
	public float EspacioBotones;//no borrar
	public ControlState state; //no borrar
	public ControlState stateJ;//no borrar 
	public GameObject Load;//no borrar
	public float VidaCastillo; //no borrar
	public float VidaCasIni;//no borir 
	public Vector3 CasttleLook = new Vector3(0f,0f,0f);//no borrar
	/// <summary>
	/// Static, so it keeps its value between scene loads unless Awake (on resume) or Start (on a
	/// fresh quest level) overwrites it; the same holds for Comida.
	/// </summary>
	public static int Mana;//no borrar 
	public static int Comida;//no borrar
	public Transform BarraCastt;//no borrar
	/// <summary>
	/// Set once a wave's spawning has ended (or the challenge target is met); OnDespawned acts only
	/// while this is true.
	/// </summary>
	public bool FinalRespawm;//no borrar 
	/// <summary>
	/// Highest wave number found in the enemy table by Start; FinalOleada is this plus one.
	/// </summary>
	public int WaveCount;//no borrar
	public Vector3 PosIniCatillo = new Vector3(0f,0f,0f);//no borrar
	public Vector3 PosIniCatillo2 = new Vector3(0f,0f,0f);//no borrar
	public Vector3 CastilloInv = new Vector3(0f,0f,0f);//no borrar
	/// <summary>
	/// 1 mirrors the board: Awake flips the sprites, Start sets Signo to 1, and Spawner marks each
	/// enemy as Invertida.
	/// </summary>
	public int Orientacion;//no borrar
	public GameObject Plano;//no borrar
	public GUISkin guiSkin;//no borrar 
	public float Ancho;//no borrar
	public Vector2 MargenLetras = new Vector2(0f,0f);//nobo borrar

	public List<GameObject> CollidersEnemys;//no borrar
	public GameObject Arbol;//no borrar
	public Transform TemporalTransform;//no borrar
	/// <summary>
	/// While true, ManagerUpdate calls Esperar each tick to release a held boss.
	/// </summary>
	public bool Espera;//no borrar
	public int Puntaje;//no borrar
	public GameObject CastilloSprite;//no borrar
	public GameObject CastilloSprite2;//no borrar
	public AudioClip[] LogicSounds;//no borrar
	public AudioSource Efectos;//no borrar
	public AudioSource Efectos2;//no borrar
	public AudioSource Efectos3;//no borrar
	public bool CambioMusica;//no borrar
	public int Difucultad;//no borrar
	public Camera Camara;//no borrar
	public Transform RefComida;
	/// <summary>
	/// Indexed by tower button; Alimento and AlimentoResta enable a button only when Comida is at
	/// least its price.
	/// </summary>
	public int[] PrecioTorres;
	public int[] PrecioPoderes;
	public SaveAndLoad Save;//no borrar

	public bool Resume;//no borrar
	public Texture2D GLoboText;//no borrar
	public bool Playing; //no borrar

	public int[] Comparacion = new int[20];
	public string[] NombresAchieves = new string[20];
	public int[] NivelesPerfectos = new int[5];
	public int[] TorresDiferentes = new int[8];
	public int[] AchievementsLV1 = new int[20];

	public iGUICode_Loading ObjetoLoading;//no borrar
	public Transform[] TransformsPoderes;//no borrar
	public Transform[] TransformsTorres;//no borrar
	
	public iGUICode_GenericGame Interfaz;//no borrar
	[HideInInspector]
	public int[][,] MatrizEnemigo;//no borrar
	[HideInInspector]
	public int[][,] MNivelEnemigo;//no borrar
	[HideInInspector]
	public int[][,] MatrizPoderes;//no borrar
	[HideInInspector]
	public int CantidadEnemy;//no borrar
	[HideInInspector]
	public int[] StatsEnemigo = new int[2];//no borrar
	[HideInInspector]
	public int CaminoEnemy;//no borrar
	[HideInInspector]
	public float AuxMana;//no borrar
	[HideInInspector]
	public bool PoderActivado;//no borrar
	[HideInInspector]
	public string NuevoEvento = string.Empty;//no borrar
	[HideInInspector]
	public bool Evento;
	[HideInInspector]
	public float Timer;//no borrar
	[HideInInspector]
	public float velocity = 1;//no borrar
	[HideInInspector]
	public float velocity2 = 1;//no borrar
	[HideInInspector]
	public int dano = 0;//no borrar
	[HideInInspector]
	public int LugarFlechas = 1;//no borrar
	[HideInInspector]
	public int flechas;//no borrar
	[HideInInspector]
	public float barDisplay = 1;//no borrar
	[HideInInspector]
	public float hide;//no borrar
	[HideInInspector]
	public float mantener;//no borrar
	[HideInInspector]
	public Vector3 Pos = new Vector3(0f,0f,0f);//no borrar
	[HideInInspector]
	public Vector2 Size = new Vector2(0f,0f);//no borrar
	[HideInInspector]
	public Vector2 Resolucion = new Vector2(0f,0f);//no borrar
	[HideInInspector]
	public Vector2 Offset = new Vector2(0f,0f);//no borrar
	[HideInInspector]
	public float PosInicial;//no borrar
	[HideInInspector]
	public float deslizar;//no borrar
	[HideInInspector]
	public bool colocar = true; //no borrar
	[HideInInspector]
	public Vector3 PosTorre = new Vector3(0f,0f,0f);//no borrar
	[HideInInspector]
	public bool TerminarPoder;//no borrar
	[HideInInspector]
	public bool WaitFlechas;//no borrar
	[HideInInspector]
	public float DuracionExtra;//no borrar
	[HideInInspector]
	public Vector3 TorreSuperior = new Vector3(0f,0f,0f);//no borrar
	[HideInInspector]
	public int Duracion;//no borrar
	[HideInInspector]
	public int EnemigosActivados;//no borrar
	[HideInInspector]
	public Vector3[] Puntospawn = new Vector3[3];
	[HideInInspector]
	public Transform[] UltimosEnemigos = new Transform[3];
	[HideInInspector]
	public int[] A=new int[3];//no borrar
	[HideInInspector]
	public int[] B=new int[3];//no borrar
	/// <summary>
	/// Set in Start from the highest path value in the table; only active slots are spawned.
	/// </summary>
	public bool[] CaminoActivos = new bool[3];
	[HideInInspector]
	public bool inicioOleada = true;//no borrar
	/// <summary>
	/// Wave counter shown as "wave : x/FinalOleada"; OnDespawned and the challenge loop raise it
	/// but never past FinalOleada.
	/// </summary>
	[HideInInspector]
	public int OleadaActual = 1;//no borrar
	[HideInInspector]
	public float total;

	[HideInInspector]
	public GameObject Carga;//no borrar
	[HideInInspector]
	public float ManaIni; //no borrar
	[HideInInspector]
	public int VelocidadJuego = 1;//no borrar
	[HideInInspector]
	public float tiempoRecarga;//no borrar
	[HideInInspector]
	public Transform Torre; //no borrar
	[HideInInspector]
	public int tipoTorre; //no borrar
	[HideInInspector]
	public Vector3 EscalaInvertida = new Vector3(0f,0f,0f);//no borrar
	[HideInInspector]
	public int tipocubo;//no borrar
	[HideInInspector]
	public Vector3 PosicionTemporal= new Vector3(0f,0f,0f);//no borrar
	[HideInInspector]
	public int RelacionZoom; //no borrar
	[HideInInspector]
	public bool BoolWaveCount;//no borrar
	[HideInInspector]
	public Vector2 Margen = new Vector2(0f,0f);//no borrar

	[HideInInspector]
	public bool IteradorDeActiviacion=false;//no borrar
	/// <summary>
	/// WaveCount + 1; used both as the displayed wave total and as the cap on OleadaActual.
	/// </summary>
	[HideInInspector]
	public int FinalOleada;//no borrar
	[HideInInspector]
	public float AumentoGUI;//no borrar
	[HideInInspector]
	public int Signo;//no borrar

	[HideInInspector]
	public float TiempoOver;//no
	[HideInInspector]
	public int CastilloEstrellas;//no borrar
	[HideInInspector]
	public bool FirstDamage;//no borrar
	[HideInInspector]
	public float TiempoEsperaFE;//no borrar
	[HideInInspector]
	public int Score;//no borrar
	[HideInInspector]
	public int TotalScore;//no borrar
	[HideInInspector]
	public float TiempoWin;//no borrar
	[HideInInspector]
	public bool Vibrar;//no borrar
	[HideInInspector]
	public float TiempoVibracion; //no borrar
	[HideInInspector]
	public bool Once;//no borrar
	/// <summary>
	/// One flag per ConteoPuntos tally stage, set in order 0 to 5; each stage runs only after the
	/// previous flag is true.
	/// </summary>
	public bool[] TerminarSonido = new bool[6];

	[HideInInspector]
	public bool PosicionComida;//no borrar
	[HideInInspector]
	public bool AnimacionComida;//no borrar
	[HideInInspector]
	public bool AnimacionMana;//no borrar
	[HideInInspector]
	public int index;//no borrar
	[HideInInspector]
	public int index2;//no borrar
    [HideInInspector]
    public List<Enemy> Aux = new List<Enemy>();
    [HideInInspector]
	public int indexAux=8;//no borrar
	[HideInInspector]
	public float TiempoInicio;//no borrar
	[HideInInspector]
	public float TiempoInicio2;//no borrar
	[HideInInspector]
	public float TiempoInicio3;//no borrar
	[HideInInspector]
	public int Ax;//no borrar
	[HideInInspector]
	public int Ay;//no borrar
	[HideInInspector]
	public int Ax2;//no borrar
	[HideInInspector]
	public int Ay2;//no borrar
	[HideInInspector]
	public int Ax3;//no borrar
	[HideInInspector]
	public int Ay3;//no borrar
	[HideInInspector]
	public int resta;//no borrar
	[HideInInspector]
	public int resta2;//no borrar
	[HideInInspector]
	public int resta3;//no borrar
	[HideInInspector]
	public int indexPrecios;//no borrar
	[HideInInspector]
	public int EnemigosXoleada;//no borrar
	[HideInInspector]
	public float AltoYAncho;//no borrar
	[HideInInspector]
	public int TamanoFuente;//no borrar
	[HideInInspector]
	public bool CrearFuego;//no borrar
	[HideInInspector]
	public ParticleEmitter[] ParticulasT;//no borrar
	[HideInInspector]
	public Poderes PoderFuego;//no borrar
	[HideInInspector]
	public float AumentoGui2;//no borrar
	[HideInInspector]
	public GameObject[] ObjetoParticulas;//no borrar
	[HideInInspector]
	public int espacios;//no borrar
	[HideInInspector]
	public string Profile = string.Empty;//no borrar
	[HideInInspector]
	public GameObject AbientacionParticulas;//no borrar
	[HideInInspector]
	public float SegundosEspera;//no borrar
	[HideInInspector]
	public Transform[] Transformsenemies;//noborrar
	[HideInInspector]
	public string NombrePool = string.Empty;//no borrar
	[HideInInspector]
	public SpawnPool PoolEnemies;//no borrar
	[HideInInspector]
	public SpawnPool PoolMuniciones;//no borrar
	[HideInInspector]
	public SpawnPool PoolUtilities;//no borrar
	[HideInInspector]
	public SpawnPool PoolPoderes;//no borrar
	[HideInInspector]
	public SpawnPool PoolTorres;//no borrar
	[HideInInspector]
	public bool CastilloTocado;//no borrar

	public Material[] MatrialEnemies;//no borrar
	public LinkedSpriteManager ManagerInfoComida;//no borrar
	public LinkedSpriteManager ManagerComida;//no borrar


	[HideInInspector]
	public Quaternion VistaCamara = new Quaternion(0.002538401f,0.8849745f,-0.4656077f,0.00482471f);//no borrar
	[HideInInspector]
	public Quaternion VistaFrente = new Quaternion(0f,1f,0f,-1.629207e-07f);//no borrar
	/// <summary>
	/// Per-achievement unlock flag (0 or 1); AchievementsLV1 holds progress, and Comparacion holds
	/// the threshold used by AumentoUpgrade.
	/// </summary>
	[HideInInspector]
	public int[] AchievementsLock = new int[20];//no borrar
	/// <summary>
	/// Lets only the first sub-boss of each wave trigger its announcement and music crossfade;
	/// OnDespawned sets it back to true for the next wave.
	/// </summary>
	[HideInInspector]
	public bool OnceXoleada = true;//no borrar

	
	[HideInInspector]
	public int KillsCount;
	/// <summary>
	/// Ensures the half-health castle message is shown only once per level.
	/// </summary>
	private bool OnceDamage;
	
	
	public GameObject Fix;
	public GameObject SalidaBoss; //no borrar
	
	private bool OnceSalidaBoss; //no borrar
	
	
	public ParticleEmitter Portal; //no borrar
	public GameObject Rayo; //no borrar
	
	public Enemy BigBoss;//no borrar
	public PadreEnemigos PadreEne;//no borrar
	public ManagerSelect MAnagerPoderes;//no borrar

	
	public string[] NombresGestos;//no borrar
	
	
	/// <summary>
	/// Zero until the first ManagerUpdate tick stamps it; the countdown measures from this time.
	/// </summary>
	private float startTime;//no borrar
	public bool AutoStart;//no borrar
	/// <summary>
	/// Seconds-style countdown value from 6 down to 0, derived from startTime.
	/// </summary>
	private int ContadorRegre;//no borrar
	
	
	//Variables de Audio
	public static float VolumeEfectos;//no borrar
	/// <summary>
	/// Base music volume from the prefs; the fades raise the music back to this level and raise
	/// EntradaBoss to twice it.
	/// </summary>
	private float VolumeMusic;//no borrar
	public AudioSource EntradaBoss;//no borrar
	public AudioSource Corno; //no borrar
	private bool FadeOut;//no borrar
	private bool FadeIn;	//no borrar
	private bool Boss;//no borrar
	private bool SubBoss;//no borrar
	private float TiempoMusica;//no borrar
	public bool terminarSonido;//no borrar
	
	
	public GameObject HumoCastillo;//no borrar
	
	private ParticleEmitter Agua;//no borrar
	private float tiempoFuente;//no borrar
	
	private bool OnceHumo;//no borrar
	
	private GameObject OnjetoAgua;//no borrar
	/// <summary>
	/// Indexed by RealNivel + NivelMapa, where RealNivel is 0, 4, 8, 12 or 16 by map. For example,
	/// Isla level 2 uses slot 10.
	/// </summary>
	private int[] NumeroEstrellasxMapas = new int[20];//guarda numero de estrellas por cada mapa
	private int Estrellas; //no borrar
	public int CurrentLevel;//no borrar
	private int ExPuntajeMax;//no borrar
	private bool OncePuntaje;//no borrar
	private int RealNivel;//no borrar
	
	public bool Premio; //no borrar
	
	public List<string> EnemigosBestiario = new List<string>();//no borrar
	/// <summary>
	/// Fixed 47-slot storage form of EnemigosBestiario; Awake loads it and SaveBestiario writes the
	/// list back into it by position.
	/// </summary>
	private string[] ArrayEnemigosBestiario = new string[47];//no borrar
	public int tipoJuego;//no borrar
	
	//Variables del misterioso
	private float ETime;
	/// <summary>
	/// Set by EvilTorres; from then on ManagerUpdate forces castle health down over the next ten
	/// seconds, timed from ETime.
	/// </summary>
	private bool EvilEnd;
	private float EDamage;
	/// <summary>
	/// Best total score per slot, using the same RealNivel + NivelMapa index as the star array.
	/// </summary>
	private int[] ScoresMapas = new int[20];//guarda el puntaje de cada mapa
	
	
	//Variables del misterioso
	
	public ParticleEmitter AgujeroGrande;//no borrar
	public GameObject Challenge;//no borrar
	public float SubTiempo;//no borrar
	public float VelocidadScore;//no borrar
	
	public ManagerSelect ManagerPoderes;//no borrar
	
	public float Retochallenge; //no borrar
	
	public GigantTower GTorre;//nobo borrar
	
	public int BonusScore; //no borrar
	public float SumaTotalScores; //no borrar
	
	public long TotalQuest; //no borrar
	public long TotalChallenge; //no borrar
	public long TotalTotal; //no borrar
	
	private bool WinChallenge;//no borrar
	private bool Cambio;//no borrar
	
	private GameObject SonidoPer;//no borrar
	private GameObject SonidoPer2;//no borrar
	
	public AudioClip SonidoMapa;//no borrar
	public AudioSource Garra; //no borrar
	
	public int XBonus;//nobo borrar
	
	/// <summary>
	/// Round-robin path index for challenge spawns; it wraps to 0 after the last path.
	/// </summary>
	private int indexCaminoChallenge;//nobo borrar
	
	public bool TorreSeleccionada;//no borrar
	
	public Vector3 PosicionTorreCha = Vector3.zero;//no borrar
	
	void Awake()
	{
		// Stored names are copied into the list with empty slots skipped, so the list holds only
		// real entries.
		ArrayEnemigosBestiario = PlayerPrefsX.GetStringArray("EnemigosBestiario",string.Empty,47);
		for(int i = 0; i < ArrayEnemigosBestiario.Length; i++)
		{
			if(ArrayEnemigosBestiario[i] != string.Empty)
			{
				EnemigosBestiario.Add(ArrayEnemigosBestiario[i]);
			}
		}
		
		SonidoPer = GameObject.FindGameObjectWithTag("Sonido1");
		if(SonidoPer != null)
		{
			Destroy(SonidoPer);
		}
		SonidoPer2 = GameObject.FindGameObjectWithTag("Sonido2");
		if(SonidoPer2 != null)
		{
			Destroy(SonidoPer2);
		}
		// tipoJuego chooses the save keys: 0 reads EstrellasxNiveles and ScoresMapas, and any
		// other value reads the C-suffixed keys and the Challenge target.
		tipoJuego = PlayerPrefs.GetInt("TipoJuego",0);
		CurrentLevel =  PlayerPrefs.GetInt ("CLevel",0);
		
		if(tipoJuego == 0)
		{
			NumeroEstrellasxMapas = PlayerPrefsX.GetIntArray("EstrellasxNiveles",0,20);
			ScoresMapas = PlayerPrefsX.GetIntArray("ScoresMapas",0,20);
		}
		else
		{
			Retochallenge = PlayerPrefs.GetInt("Challenge",0);
			NumeroEstrellasxMapas = PlayerPrefsX.GetIntArray("EstrellasxNivelesC",0,20);
			ScoresMapas = PlayerPrefsX.GetIntArray("ScoresMapasC",0,20);
		}
		Estrellas = PlayerPrefs.GetInt("Estrellas",0);
		
		Profile = PlayerPrefs.GetString("Profile",string.Empty);
		
		// A nonzero ResumeGame means OnDespawned saved mid-level at the end of a wave. The *Save
		// keys restore resources, castle health, wave counters, score and kills, and Resume tells
		// Start not to reset resources.
		if(PlayerPrefs.GetInt("ResumeGame") == 0)//Para cargar partida sino se ha ganado un nivel
		{
			NivelMapa = PlayerPrefs.GetInt("Nivel",0);
			NombreMapa = PlayerPrefs.GetString("Mapa","Bosque");
			ArrayUpgrades = PlayerPrefsX.GetIntArray("Upgrades",0,13);
			Orientacion = PlayerPrefs.GetInt("Orientacion",0);
			Difucultad = PlayerPrefs.GetInt("Dificultad",0);
			
		}
		else
		{
			Resume = true;
			NivelMapa = PlayerPrefs.GetInt("NivelSave",0);
			NombreMapa = PlayerPrefs.GetString("MapaSave","Bosque");
			ArrayUpgrades = PlayerPrefsX.GetIntArray("Upgrades",0,13);
			Orientacion = PlayerPrefs.GetInt("Orientacion",0);
			Difucultad = PlayerPrefs.GetInt("DificultadSave",0);
			Comida = PlayerPrefs.GetInt("ComidaSave",0);
			Mana = PlayerPrefs.GetInt("ManaSave",0);
			VidaCastillo = PlayerPrefs.GetFloat("VidaCastilloSave",0f);
			NumeroOleada = PlayerPrefs.GetInt("OleadaSave");
			Puntaje = PlayerPrefs.GetInt("ScoreSave",0);
			OleadaActual = PlayerPrefs.GetInt("OleadaActSave");
			KillsCount = PlayerPrefs.GetInt("KillsCount",0);
			
			TorresDiferentes = PlayerPrefsX.GetIntArray("TorresDiferentes",0,8);
		}
		
		// Challenge setup: an extra munitions pool is loaded, the Challenge object is shown,
		// AutoStart skips the countdown, and difficulty is fixed at 0.
		if(tipoJuego == 1)
		{
			Instantiate((GameObject)Resources.Load("Logic/PoolMunicionesChallenge"));
			Challenge.active = true;
			AutoStart = true;
			Difucultad = 0;// ********************* HARDCODE
		}
		AchievementsLock = PlayerPrefsX.GetIntArray("Achievements",0,20);
		AchievementsLV1 = PlayerPrefsX.GetIntArray("CantidadAchievements",0,20);
		NivelesPerfectos = PlayerPrefsX.GetIntArray("NivelesPerfectos",0,5);
		
		// The map name picks the interface map index (Bosque 0, Hielo 1, Isla 2, Fuego 3,
		// Ancestral 4) and an ambient particle prefab, which most maps suffix with NivelMapa.
		if(NombreMapa == "Bosque")
		{
			Interfaz.Mapa=0;
			AbientacionParticulas = (GameObject)Instantiate((GameObject)Resources.Load("ParticulasMapas/Bosque"+NivelMapa));
			
			if(NivelMapa == 3)
			{
				Arbol = (GameObject)Instantiate((GameObject)Resources.Load("Utilities/Arbol"));
			}
			// The first Bosque level, on a fresh quest run, always plays unmirrored whatever the
			// saved orientation.
			if(NivelMapa == 0 && tipoJuego == 0 && !Resume)
			{
				Orientacion = 0;
			}
		}
		else if(NombreMapa == "Hielo")
		{
			Interfaz.Mapa=1;
			AbientacionParticulas = (GameObject)Instantiate((GameObject)Resources.Load("ParticulasMapas/Snow"));
			
			Plano.renderer.material.mainTextureOffset = new Vector2(0,0.01f);
		}
		else if(NombreMapa == "Fuego")
		{
			Interfaz.Mapa=3;
			AbientacionParticulas = (GameObject)Instantiate((GameObject)Resources.Load("ParticulasMapas/Fuego"+NivelMapa));
		}
		else if(NombreMapa == "Isla")
		{
			Interfaz.Mapa=2;
			AbientacionParticulas = (GameObject)Instantiate((GameObject)Resources.Load("ParticulasMapas/Isla"+NivelMapa));
		}
		else if(NombreMapa == "Ancestral")
		{
			Interfaz.Mapa=4;
			AbientacionParticulas = (GameObject)Instantiate((GameObject)Resources.Load("ParticulasMapas/Ancestral"+NivelMapa));
			// On Ancestral level 0, one of the two objects tagged AbismoI or AbismoD is disabled,
			// chosen by orientation.
			if(NivelMapa == 0)
			{
				if(Orientacion == 0)
				{
					GameObject.FindGameObjectWithTag("AbismoI").SetActiveRecursively(false);
				}
				else
				{
					GameObject.FindGameObjectWithTag("AbismoD").SetActiveRecursively(false);
				}
			}
			
			
		}
		
		OnjetoAgua = GameObject.FindGameObjectWithTag("Fuente");
		if(OnjetoAgua != null)
		{
			Agua = OnjetoAgua.GetComponent<ParticleEmitter>();
		}
		
		// Mirroring negates the x scale of Plano and both castle sprites, moves the ambient
		// particles to Centro and gives them a mirrored scale.
		if(Orientacion == 1)
		{
			EscalaInvertida = Plano.transform.localScale;
			EscalaInvertida.x *= -1;
			Plano.transform.localScale = EscalaInvertida;
			
			EscalaInvertida = CastilloSprite.transform.localScale;
			EscalaInvertida.x *= -1;
			CastilloSprite.transform.localScale = EscalaInvertida;
			EscalaInvertida = CastilloSprite2.transform.localScale;
			EscalaInvertida.x *= -1;
			CastilloSprite2.transform.localScale = EscalaInvertida;
			AbientacionParticulas.transform.position = Centro.position;
			AbientacionParticulas.transform.localScale = new Vector3(-1,1,1);
		}
		// Both castle sprites share one texture, loaded by map name.
		CastilloSprite.renderer.material.mainTexture = (Texture2D)Resources.Load("GUI/HD/Castillos/R_"+NombreMapa);
		CastilloSprite2.renderer.material.mainTexture = CastilloSprite.renderer.material.mainTexture;
		
		// The map's enemy pool prefab is created here, before Start fetches the pools from
		// PoolManager by name.
		Instantiate((GameObject)Resources.Load("Logic/Pool"+NombreMapa+"Enemies"));
		
		
		
		// Music volume comes from the prefs (default 0.5); EntradaBoss starts silent and is raised
		// only by the boss fades. The effects volume scales the volume Efectos already has.
		audio.volume = PlayerPrefs.GetFloat("MusicVolumen",.5f);
		EntradaBoss.volume = 0;
		VolumeMusic = audio.volume;
		Corno.volume = VolumeMusic;
		VolumeEfectos = PlayerPrefs.GetFloat("FXVolumen",.5f);
		Efectos.volume =  Efectos.volume * VolumeEfectos;
	}
	
	void Start ()
	{
		RandomRange.SetSeedFromSystemTime();
		
		NombrePool = "PoolEnemies";
		PoolEnemies = PoolManager.Pools[NombrePool];
		PoolMuniciones = PoolManager.Pools["PoolMuniciones"];
		PoolUtilities = PoolManager.Pools["PoolUtilities"];
		PoolPoderes = PoolManager.Pools["PoolPoderes"];
		PoolTorres = PoolManager.Pools["PoolTorres"];
		// Each enemy name in the mode's table is mapped to its pool prefab; the index matches
		// MatrizEnemigo, so Spawner can use the type index directly.
		if(tipoJuego == 0)
		{
			Transformsenemies = new Transform[MatrizMapas.Enemigos.Length];
			for(int i = 0; i < MatrizMapas.Enemigos.Length; i++)
			{
				Transformsenemies[i] = PoolEnemies.prefabs[MatrizMapas.Enemigos[i]];	
			}
		}
		else
		{
			Transformsenemies = new Transform[MatrizMapasC.Enemigos.Length];
			for(int i = 0; i < MatrizMapasC.Enemigos.Length; i++)
			{
				Transformsenemies[i] = PoolEnemies.prefabs[MatrizMapasC.Enemigos[i]];	
			}
		}
		audio.Play();
		
		Offset.y = 0;
		
		state = ControlState.EnJuego;
		
		Resolucion.x = Screen.width;
		Resolucion.y = Screen.height;
		
		if(tipoJuego == 0)
		{
			MatrizPoderes = MatrizMapas.MatrizPoderes;
			MatrizEnemigo = MatrizMapas.MatrizEnemigos;
			MNivelEnemigo = MatrizMapas.NivelEnemigos;
		}
		else
		{
			MatrizPoderes = MatrizMapasC.MatrizPoderes;
			MatrizEnemigo = MatrizMapasC.MatrizEnemigos;
			MNivelEnemigo = MatrizMapasC.NivelEnemigos;
		}
		tipo = MatrizEnemigo.Length;
		Pos.y = Resolucion.y;
		
		barDisplay = 0;
		// Row i copies row ArrayUpgrades[i] of MatrizPoderes[i]; for example, upgrade level 2 for
		// power 0 copies MatrizPoderes[0][2, *]. ArrayUpgrades needs the 13 entries Awake loads,
		// because indices up to 12 are read here.
		for(int i = 0; i < ArrayPoderes.Length; i++)
		{
			if(tipoJuego == 0)
				ArrayPoderes[i] = new int[MatrizMapas.MatrizPoderes[i].GetLength(1)];
			else
				ArrayPoderes[i] = new int[MatrizMapasC.MatrizPoderes[i].GetLength(1)];
			for(int j = 0; j < MatrizPoderes[i].GetLength(1); j++)
			{
				ArrayPoderes[i][j] = MatrizPoderes[i][ArrayUpgrades[i],j];
			}
		}
		// Cap for mana regeneration in ManagerUpdate.
		ManaIni = 150;
		
		if(tipoJuego == 0)
		{
			// Abilities come from upgrade slots 5, 9, 11, 10 and 12, in that order, not
			// sequentially.
			ArrayHabilidades[0] = MatrizMapas.Habilidades[0,ArrayUpgrades[5]];
			ArrayHabilidades[1] = MatrizMapas.Habilidades[1,ArrayUpgrades[9]];
			ArrayHabilidades[2] = MatrizMapas.Habilidades[2,ArrayUpgrades[11]];
			ArrayHabilidades[3] = MatrizMapas.Habilidades[3,ArrayUpgrades[10]];
			ArrayHabilidades[4] = MatrizMapas.Habilidades[4,ArrayUpgrades[12]];
			
			// A fresh quest level takes castle health, food and mana from HabilidadesBase, using
			// upgrade slots 6, 8 and 7.
			if(!Resume)
			{
				VidaCastillo = MatrizMapas.HabilidadesBase[0,ArrayUpgrades[6]];
				Comida = MatrizMapas.HabilidadesBase[1,ArrayUpgrades[8]];
				Mana = MatrizMapas.HabilidadesBase[2,ArrayUpgrades[7]];
				VidaCasIni = VidaCastillo;
				if(NivelMapa == 0 && Interfaz.Mapa == 0)
				{
					AutoStart = true;
				}
			}
			else
			{
				// On resume only the maximum health is recomputed. Damage(0) removes no health,
				// but while Playing is set it refreshes the castle sprites and the health bar for
				// the restored value.
				VidaCasIni = MatrizMapas.HabilidadesBase[0,ArrayUpgrades[6]];
				Damage(0);
			}
		}
		else
		{
			ArrayHabilidades[0] = MatrizMapasC.Habilidades[0,ArrayUpgrades[5]];
			ArrayHabilidades[1] = MatrizMapasC.Habilidades[1,ArrayUpgrades[9]];
			ArrayHabilidades[2] = MatrizMapasC.Habilidades[2,ArrayUpgrades[11]];
			ArrayHabilidades[3] = MatrizMapasC.Habilidades[3,ArrayUpgrades[10]];
			ArrayHabilidades[4] = MatrizMapasC.Habilidades[4,ArrayUpgrades[12]];
			
			// Challenge levels always start with 300 castle health and no food.
			VidaCastillo = 300;
			VidaCasIni = VidaCastillo;
			if(NivelMapa == 0 && Interfaz.Mapa == 0 && tipoJuego == 0)
			{
				AutoStart = true;
			}
			
			Comida = 0;
		}
		
		if(Orientacion == 0)
		{
			Signo = -1;
		}
		else
		{
			Signo = 1;
		}
		
		// Scans every entry for the highest wave number and the highest path value. For example,
		// entries on paths 0 and 2 give j2 = 2, which activates slots 0 and 1.
		int j2 = 0;
		for(int i = 0; i < MatrizEnemigo.Length;i++)
		{
			for(int j = 0; j < MatrizEnemigo[i].GetLength(1);j++)
			{
				if(!BoolWaveCount)
				{
					if(MatrizEnemigo[i][0,j] > WaveCount)
					{
						WaveCount = MatrizEnemigo[i][0,j];
					}
					/////////////Determinar la cantidad de caminos 
					if(MatrizEnemigo[i][2,j] > j2)
					{
						j2 = MatrizEnemigo[i][2,j];
					}
				}
				
			}
		}
		// Only j2 values of 0, 2 and 4 activate slots; slot i spawns on path value i*2.
		if(j2 == 0)
		{
			CaminoActivos[0] = true;
		}
		if(j2 == 2)
		{
			CaminoActivos[0] = true;
			CaminoActivos[1] = true;
		}
		if(j2 == 4)
		{
			CaminoActivos[0] = true;
			CaminoActivos[1] = true;
			CaminoActivos[2] = true;
		}
		
		// The fire power is spawned once and kept for the whole level. Its first two particle
		// emitters stay off until Crear starts them, so the prefab needs at least two.
		PoderFuego = ((Transform)PoolPoderes.Spawn(TransformsPoderes[2])).GetComponent<Poderes>();
		PoderFuego.dano = ArrayPoderes[3][1];
		PoderFuego.SetNivel(ArrayUpgrades[3]);
		ParticulasT = PoderFuego.GetComponentsInChildren<ParticleEmitter>();
		ParticulasT[0].emit = false;
		ParticulasT[1].emit = false;
		
		// Starts the float regeneration value in step with the starting mana.
		AuxMana = Mana;

        FinalOleada = WaveCount+1;
		
		Interfaz.TextosD[1].text = string.Empty+Comida;
		Interfaz.TextosD[2].text = string.Empty+Mana;
		tiempoRecarga = Time.time;
		ProcesTime = 0.5f;
		// The coroutine interval is set just before the loop starts.
		StartCoroutine("ManagerUpdate");
	}
	
	public IEnumerator DesGC()
	{
		yield return new WaitForSeconds(2f);
		// Re-arms the end-of-clip check two seconds later; that is longer than the 0.7 s window,
		// so it fires once per pass.
		OnceGC =false;
		
	}
	
	/// <summary>
	/// Interval between ManagerUpdate ticks, so every timing checked there has this granularity.
	/// </summary>
	float ProcesTime ;
    bool OnceGC;
	int Proces = 0;
	/// <summary>
	/// Toggled on each end-of-clip pass, so System.GC.Collect runs on every second time the music
	/// nears its end.
	/// </summary>
	bool Garage;
 
	IEnumerator ManagerUpdate()
	{
		// Nothing here changes Proces, so the loop runs for the life of the component.
		while(Proces == 0)
		{
			// Runs when the music has less than 0.7 s left; OnceGC blocks repeats until DesGC
			// clears it.
			if(audio.clip !=null && audio.time >= audio.clip.length-.7f && !OnceGC)
			{
				 if(Garage)
				 {
					System.GC.Collect();
					Garage = false;
				 }
				 else
				 {
					Garage = true;
				 }
			    OnceGC = true;
				StartCoroutine("DesGC");
				
			}
			// Countdown: ContadorRegre = clamp(6 - elapsed/2, 0, 6). For example, 3 s in gives
			// 4.5, truncated to 4, shown as "Get Ready : 4". After 10 s it reaches 0 and
			// "Incoming!!!" shows.
			if(! AutoStart)
			{
				if(startTime == 0)
				startTime = Time.time;
				else
				{
					ContadorRegre = Mathf.Clamp((int)(6-(Time.time - startTime)/2f),0,6);
					if(ContadorRegre == 0)
					{
						Interfaz.StartLabel.label.text = "Incoming!!!";
					}
					else if(ContadorRegre < 6)
					{
						if(!Interfaz.StartLabel.enabled)
						{
							Interfaz.StartLabel.enabled = true;
							Interfaz.StartLabel.enableAnimation[0].act(Interfaz.StartLabel);
						}
						Interfaz.StartLabel.label.text = "Get Ready : "+ContadorRegre;
					}
					// After 12 s play begins: stateJ becomes Play, the regeneration timer
					// restarts, and each tower receives EstadoOleadas with 0.
					if(Time.time - startTime >= 12)
					{
						Interfaz.StartLabel.enabled = false;
						stateJ = ControlState.Play;
						tiempoRecarga = Time.time;
						Playing = true;
						SpawnEnemy = true;
					
						int Zero = 0;
						for(int i = 0; i < Torres.Count; i++)
						{
							Torres[i].SendMessage("EstadoOleadas",Zero);
						}
						Interfaz.StartLabel.enabled = false;
						AutoStart = true;
					}
				}
			}
			if(SpawnEnemy  && stateJ == ControlState.Play)
			{
				// An active slot spawns when it has no last enemy, when its last enemy has moved
				// more than 40 units from its spawn point, or when that enemy has been
				// deactivated.
				for(int i = 0; i < 3; i++)
				{
					if(CaminoActivos[i])
					{
						if(UltimosEnemigos[i] != null)
						{
							if(Vector3.Distance(Puntospawn[i],UltimosEnemigos[i].position) > 40)
							{
								Spawner(i*2,ref Puntospawn[i],ref UltimosEnemigos[i],ref A[i],ref B[i],ref C[i],ref CantEnemigos[i]);
							}
							else
							{
								if(!UltimosEnemigos[i].gameObject.active)
								{
									Spawner(i*2,ref Puntospawn[i],ref UltimosEnemigos[i],ref A[i],ref B[i],ref C[i],ref CantEnemigos[i]);
								}
							}
						}
						else
						{
							Spawner(i*2,ref Puntospawn[i],ref UltimosEnemigos[i],ref A[i],ref B[i],ref C[i],ref CantEnemigos[i]);
						}
					}
				}
				// All three counts are zero once Spawner has exhausted this wave on every slot;
				// inactive slots stay at zero, so they never hold this up.
				if(CantEnemigos[0] == 0 && CantEnemigos[1] == 0 && CantEnemigos[2] == 0)
				{
					for(int i = 0; i < 3; i++)
					{
						A[i] = 0;
						B[i] = 0;
						CantEnemigos[i] = 0;
						C[i] = 0;
					}
					
					
					// In quest mode spawning stops and the wave number advances; OnDespawned
					// starts the next wave once FinalRespawm is set. In challenge mode spawning
					// continues and only the displayed wave advances.
					if(tipoJuego == 0)
					{
						SpawnEnemy = false;
						NumeroOleada++;
					
						BoolWaveCount = false;
					
						FinalRespawm = true;
						
						PadreEne.FinOleada = true;
					}
					else
					{
						if(OleadaActual < FinalOleada)
						{
							OleadaActual++;
						}
						Interfaz.TextosD[3].text = "wave : "+OleadaActual+"/"+FinalOleada;
					}
					
					
				}
			}
			if(PoderActivado)
			{
				this.Poderes(ClaseEvento);
			}
			// Adds one mana each time ArrayHabilidades[1] seconds have passed, checked at tick
			// granularity, until 150. For example, an interval of 2 gives about one mana every 2
			// to 2.5 s. ManaResta(0) only refreshes the power buttons.
			if(Playing && Time.time > tiempoRecarga + ArrayHabilidades[1])
			{
				if(AuxMana < ManaIni)
				{
					AuxMana++;
					Mana = (int)AuxMana;
					Interfaz.TextosD[2].text = string.Empty+Mana;
					ManaResta(0);
				}
				tiempoRecarga = Time.time;
			}
			if(Espera)
			{
				Esperar ();
			}
			// The fountain emitter Spawner starts for a Triton is switched off 3 s later.
			if(tiempoFuente != 0)
			{
				if(Time.time - tiempoFuente > 3)
				{
					Agua.emit = false;
					tiempoFuente =0;
				}
			}
			// From 5 to 10 s after ETime, health above half is cut to 10 below half; Damage(-1)
			// shakes the castle without removing more. For example, a maximum of 300 leaves 140.
			// After 10 s, health becomes -1 and Damage(0) ends the game.
			if(EvilEnd)
			{
				if(Time.time - ETime > 10)
				{
					if(VidaCastillo > 0)
					{
						VidaCastillo = -1;
						Damage(0);
					}
				}
				else if(Time.time - ETime > 5)
				{
					if(VidaCastillo > VidaCasIni *.5f)
					{
						VidaCastillo = VidaCasIni *.5f-10;
						Damage(-1);
					}
				}
				
			}
		
			yield return new WaitForSeconds(ProcesTime);
		}
	}
	
	void Update()
	{
		if(Playing)
		{
			if(Vibrar)
			{
				FunVibrar();
			}
			if(PoderActivado)
			{
				if(!WaitFlechas)
				{
					// Percentage of the power time used. For example, Duracion 10 and
					// DuracionExtra 2 at 6 s elapsed gives 50. Once arrows have fired, Duracion is
					// zeroed so Poderes ends the power.
					Interfaz.progressBarPoder.value = (Time.time - Timer)*100f/(Duracion + DuracionExtra);
				}
				else
				{
					Duracion = 0;
				}
			}
			// Sub-boss crossfade. Spawner sets FadeIn true and FadeOut false, so only fadeOut(0)
			// runs until the music is silent. OnDespawned later swaps the flags so fadeIn(0)
			// brings the music back and clears SubBoss.
			if(SubBoss)
			{
				if(!FadeIn)
				{
					fadeIn(0);
				}
				if(!FadeOut)
				{
					fadeOut(0);
				}
			}
			// Boss music: the first frame stamps TiempoMusica. After 5 s EntradaBoss plays and
			// FadeIn clears, so fadeIn(2) raises it while fadeOut(1) slowly lowers the music.
			if(Boss)
			{
				if(TiempoMusica == 0)
				{
					TiempoMusica = Time.time;
				}
				else
				{
					if(Time.time - TiempoMusica > 5 && FadeIn)
					{
						FadeIn = false;
						EntradaBoss.Play();
					}
					if(!FadeIn)
					{
						fadeIn(2);
					}
					if(!FadeOut)
					{
						fadeOut(1);
					}
				}
			}
		}
		if(state == ControlState.Win)
		{
			ConteoPuntos();
		}
		// After a win, the boss track and the music fade every frame.
		if(terminarSonido)
		{
			fadeOut(3);
			fadeOut(2);
		}
		// On game over both tracks fade at 0.5 per second. Once both are silent and 0.5 s have
		// passed since TiempoOver, LogicSounds[1] plays once and CambioMusica stops this block.
		if(state == ControlState.GameOver && !CambioMusica)
		{
			if(audio.volume > 0 || EntradaBoss.volume > 0)
			{
				audio.volume -= .5f*Time.deltaTime;
				EntradaBoss.volume -= .5f*Time.deltaTime;
			}
			else if(Time.time - TiempoOver > .5f)
			{
				audio.clip = LogicSounds[1];
				audio.volume = .5f;
				audio.Play();
				audio.loop = false;
				CambioMusica = true;
			}
		}
		// The Jump button cancels a tower being placed. It returns the tower to the pool and
		// restores the UI, the same way an invalid drop does in MoveTorre.
		if(TorreSeleccionada && Input.GetButtonDown("Jump"))
		{
			funcion.QuitarTorre();
			Torre.SendMessage("Limpiar");
			PoolTorres.Despawn(Torre);
			Interfaz.InfoTorre(false);
			Interfaz.containerTorresPoderes.enabled = true;
			Interfaz.ShowPo();
			Torre = null;
			colocar = true;
		}
	}
	
	/// <summary>
	/// Per-frame fade chosen by tipoS: 0, 1 and 2 lower the music, and any other value lowers
	/// EntradaBoss. FadeOut is set once the faded source reaches zero.
	/// </summary>
	public void fadeOut(int tipoS)
	{
		if(tipoS == 0)
		{
			if(audio.volume > 0)
			{
				audio.volume -= Time.deltaTime;
				// Mirrors the music fade onto the boss track: boss = 2 × (VolumeMusic - music).
				// For example, VolumeMusic 0.5 and music 0.3 give 0.4.
				EntradaBoss.volume = VolumeMusic*2 - audio.volume*2;
			}
			else
			{
				FadeOut = true;
			}
		}
		else if(tipoS == 1)
		{
			if(audio.volume > 0)
			{
				audio.volume -= Time.deltaTime*.3f;
			}
			else
			{
				FadeOut = true;
			}
			// During the slow boss fade, Corno starts once the music drops below 0.25.
			if(audio.volume < .25f && !Corno.isPlaying)
			{
				Corno.Play();
			}
		}
		else if(tipoS == 2)
		{
			if(audio.volume > 0)
			{
				audio.volume -= Time.deltaTime;
			}
			else
			{
				FadeOut = true;
			}
		}
		else
		{
			if(EntradaBoss.volume > 0)
			{
				EntradaBoss.volume -= Time.deltaTime;
			}
			else
			{
				FadeOut = true;
			}
		}
	}
	
	/// <summary>
	/// Per-frame fade-in: 0 and 1 raise the music to VolumeMusic, and any other value raises
	/// EntradaBoss to twice VolumeMusic. On completion, 0 clears SubBoss and the last branch clears
	/// Boss.
	/// </summary>
	public void fadeIn(int tipoS)
	{
		if(tipoS == 0)
		{
			if(audio.volume < VolumeMusic)
			{
				audio.volume += Time.deltaTime;
				// The same mirror as in fadeOut(0), so the boss track drops as the music returns.
				EntradaBoss.volume = VolumeMusic*2 - audio.volume*2;
			}
			else
			{
				SubBoss = false;
				FadeIn = true;
			}
		}
		else if(tipoS == 1)
		{
			if(audio.volume < VolumeMusic)
			{
				audio.volume += Time.deltaTime;
			}
			else
			{
				FadeIn = true;
			}
		}
		else
		{
			if(EntradaBoss.volume < VolumeMusic*2)
			{
				EntradaBoss.volume += Time.deltaTime;
			}
			else
			{
				FadeIn = true;
				Boss = false;
			}
		}
	}
	
	public void NewEnemy(bool BossAdd)
	{
		// Adds one of two fixed bestiary names; the Contains check keeps duplicates out and
		// notifies the interface only on the first add.
		if(!BossAdd)
		{
			if(!EnemigosBestiario.Contains("OrcoMini_Ancestral"))
			{
				EnemigosBestiario.Add("OrcoMini_Ancestral");
				Interfaz.BestiarioCall ();
			}
		}
		else
		{
			if(!EnemigosBestiario.Contains("Boss2_Ancestral"))
			{
				EnemigosBestiario.Add("Boss2_Ancestral");
				Interfaz.BestiarioCall ();
			}
		}
		
	}
	
	
	public void FinalFinal()
	{
		
		// Restores normal time, hides the play button, shows SalidaBoss, starts the interface's
		// YieldBoss2 coroutine and disables the touch controls.
		Time.timeScale = 1f;
		Interfaz.buttonAtlasPlay.opacity = 0;
		SalidaBoss.SetActiveRecursively(true);
		Interfaz.StartCoroutine("YieldBoss2");
		funcion.enabled = false;
	}
	
	public IEnumerator MatarBoss()
	{
		
		// Uses the first tracked enemy, so PadreEne.Enemigos must not be empty. The enemy is
		// raised 5 units, the large hole is placed 15 units ahead of it at height -3, and AcabarG
		// is called after 5 s.
		PadreEne.Enemigos[0].transform.position +=Vector3.up * 5;
		AgujeroGrande.transform.parent.gameObject.SetActiveRecursively (true);
		Vector3 Posicion = PadreEne.Enemigos[0].transform.position +PadreEne.Enemigos[0].transform.forward*15;
		Posicion.y = -3;
		AgujeroGrande.transform.parent.position = Posicion;
		AgujeroGrande.emit =true;
		yield return new WaitForSeconds(5f);
		PadreEne.Enemigos[0].AcabarG();
	}
	
	public void ConteoPuntos()
	{
		// Win tally, staged by TerminarSonido[0..5], that starts 5 s after TiempoWin. Each stage
		// counts a label up as target × (elapsed × VelocidadScore). For example, 20000 at speed
		// 0.5 shows 10000 after 1 s and finishes at 2 s.
		if(Time.time - TiempoWin > 5)
		{
			if(!TerminarSonido[0])
			{
				// Stage 0 counts up the play score; the count sound starts with Efectos at half
				// the effects volume.
				if(Score < Puntaje && !Once)
				{
					if(SubTiempo == 0)
					{
						SubTiempo = Time.time;
						audio.loop = false;
						Efectos.volume = VolumeEfectos*.5f;
						Efectos.clip = LogicSounds[9];
						Efectos.Play();
					}
					
					Score = (int)(Puntaje * ((Time.time - SubTiempo) * VelocidadScore ));
					
					
					Interfaz.labelScoreIniW.label.text = "   "+Score;
				}
				else
				{
					// Finishing takes two frames: the first sets Once, and the next resets Score
					// and SubTiempo and marks the stage done.
					if(!Once)
					{
						Once = true;
					}
					
					else
					{
						if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
						{
							TerminarSonido[0] = true;
							Once = false;
							Score = 0;
							SubTiempo = 0;
				
	
						}
					}
				}
			}
			else if(!TerminarSonido[1])
			{
				// Stage 1 counts castle health times 1000 in quest mode, or times 100 in challenge
				// mode.
				if(tipoJuego == 0)
				{
					if(Score < VidaCastillo*1000 && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}
						Score = (int)(VidaCastillo*1000 * ((Time.time - SubTiempo) * VelocidadScore ));
					
						Interfaz.labelCastilloW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Once = true;
						}
					
						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
							{
								TerminarSonido[1] = true;
								Once = false;
								Score = 0;
								SubTiempo = 0;
								
							}
						}
					}
				}
				else
				{
					if(Score < VidaCastillo*100 && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}
						Score = (int)(VidaCastillo*100 * ((Time.time - SubTiempo) * VelocidadScore ));
					
						Interfaz.labelCastilloW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Once = true;
						}
					
						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
							{
								TerminarSonido[1] = true;
								Once = false;
								Score = 0;
								SubTiempo = 0;
								
							}
						}
					}
				}
			}
			else if(!TerminarSonido[2])
			{
				// Stage 2 counts food times 1000 in quest mode; challenge mode counts the
				// Retochallenge target instead.
				if(tipoJuego == 0)
				{
					if(Score < Comida*1000 && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}

						Score = (int)(Comida*1000 * ((Time.time - SubTiempo) * VelocidadScore ));

						Interfaz.labelFruitW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Once = true;
						}

						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
							{
								TerminarSonido[2] = true;
								Once = false;
								Score = 0;
								SubTiempo = 0;
						
							}
						}
					}
				}
				else
				{

					if(Score < Retochallenge && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}

						Score = (int)(Retochallenge * ((Time.time - SubTiempo) * VelocidadScore ));

						Interfaz.labelFruitW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Once = true;
						}

						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
							{
								TerminarSonido[2] = true;
								Once = false;
								Score = 0;
								SubTiempo = 0;
						
							}
						}
					}
				}
			}
			else if(!TerminarSonido[3])
			{
				// Stage 3 counts mana times 1000 in quest mode; challenge mode counts the raw food
				// value on the mana label.
				if(tipoJuego == 0)
				{
					if(Score < Mana*1000 && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}
						Score = (int)(Mana*1000 * ((Time.time - SubTiempo) * VelocidadScore ));
					
						Interfaz.labelManaW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Once = true;
						}
					
						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
							{
								TerminarSonido[3] = true;
								Once = false;
								SubTiempo = 0;
								Score = 0;
							}
						}
					}
				}
				else
				{
					if(Score < Comida && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}
						Score = (int)(Comida * ((Time.time - SubTiempo) * VelocidadScore ));
					
						Interfaz.labelManaW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Once = true;
						}
					
						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 0)
							{
								TerminarSonido[3] = true;
								Once = false;
								SubTiempo = 0;
								Score = 0;
							}
						}
					}
				}
			}
			else if(!TerminarSonido[4])
			{
				// Stage 4 shows the difficulty multiplier for 1.5 s in quest mode, or counts
				// BonusScore in challenge mode; both copy TotalScore into SumaTotalScores for the
				// last stage.
				if(tipoJuego == 0)
				{
					if(SubTiempo == 0)
					{
						SubTiempo = Time.time;
						
						Efectos.Stop();
						Efectos.clip = LogicSounds[5];
						Efectos.Play();
						Interfaz.labelDifficultyW.label.text = "x  "+(Difucultad+1);
					}

					if(Time.time - SubTiempo > 1.5f)
					{
						TerminarSonido[4] = true;
						Once = false;
						SubTiempo = 0;
						SumaTotalScores = TotalScore;
					}
				}
				else
				{
					if(Score < BonusScore && !Once)
					{
						if(SubTiempo == 0)
						{
							SubTiempo = Time.time;
							
							audio.loop = false;
						}
						Score = (int)(BonusScore * ((Time.time - SubTiempo) * VelocidadScore ));
					
						Interfaz.labelDifficultyW.label.text = "+  "+Score;
					}
					else
					{
						if(!Once)
						{
							Efectos.Stop();
							Efectos.clip = LogicSounds[5];
							Efectos.Play();
							Once = true;
						}
					
						else
						{
							if(((Time.time - SubTiempo) * VelocidadScore ) > 1f)
							{
								TerminarSonido[4] = true;
								Once = false;
								SubTiempo = 0;
								Score = 0;
								SumaTotalScores = TotalScore;
							}
						}
					}
				}
			}
			else if(!TerminarSonido[5])
			{
				// Stage 5 drains each label toward zero as value × (1 - elapsed × 0.5), floored at
				// 0, while the total counts up at the same rate. For example, after 1 s each label
				// is halved and the total is half, and it finishes at 2 s.
				if(Score < SumaTotalScores && !Once)
				{
					if(SubTiempo == 0)
					{
						SubTiempo = Time.time;

						audio.loop = false;
					
						Efectos.volume = VolumeEfectos*2;
						Efectos.clip = LogicSounds[9];
						Efectos.Play();
					}
					// Score is reused as scratch for each label in turn before it holds the
					// running total.
					if(tipoJuego == 1)
					{
						
						Score = (int)(BonusScore - (BonusScore * ((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						Interfaz.labelDifficultyW.label.text = "  "+Score;
						Score = (int)(VidaCastillo*100 - (VidaCastillo*100* ((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						Interfaz.labelCastilloW.label.text = "  "+Score;
						Score = (int)(Retochallenge - (Retochallenge * ((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						
						
						Interfaz.labelManaW.label.text = "  "+Score;
						Score = (int)(Comida- (Comida *((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						
						Interfaz.labelFruitW.label.text = "  "+Score;
					}
					else
					{
						Score = (int)(Mana*1000 - (Mana*1000 * ((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						
						Interfaz.labelManaW.label.text = "  "+Score;
						Score = (int)(VidaCastillo*1000 - (VidaCastillo * 1000* ((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						
						Interfaz.labelCastilloW.label.text = "  "+Score;
						Score = (int)(Comida*1000 - (Comida * 1000* ((Time.time - SubTiempo) * .5f )));
						if(Score < 0)
						{
							Score = 0;
						}
						
						Interfaz.labelFruitW.label.text = "  "+Score;
					}
					Score = (int)(Puntaje - (Puntaje * ((Time.time - SubTiempo) * .5f )));
					if(Score < 0)
					{
						Score = 0;
					}
					
					Interfaz.labelScoreIniW.label.text = "  "+Score;
					Score = (int)(SumaTotalScores*((Time.time - SubTiempo) * .5f ));
					Interfaz.labelScoreW.label.text = string.Empty + Score;
					
					// Once the running total passes the previous best, the new-score label shows
					// once and the high-score label follows the count.
					if(Score > ExPuntajeMax)
					{
						if(!OncePuntaje)
						{
							Interfaz.labelNewScore.enabled = true;
							Interfaz.labelNewScore.enableAnimation[0].act(Interfaz.labelNewScore);
							OncePuntaje = true;
						}
						Interfaz.labelHiScore.label.text = string.Empty + Score;
					}
					
					
				}
				else
				{
					if(!Once)
					{
						Efectos.Stop();
						Efectos.clip = LogicSounds[5];
						Efectos.Play();
						Interfaz.labelDifficultyW.label.text = "  "+0;
						Once = true;
					}
					
					else
					{
						// Finishes 2 s after the stage began and starts the interface's
						// NewEstrellas coroutine.
						if(((Time.time - SubTiempo) * .5f ) > 1f)
						{
							TerminarSonido[5] = true;
							Once = false;
							SubTiempo = 0;
							Interfaz.StartCoroutine("NewEstrellas");
						}
					}
				}
			}
			
		}
		else
		{
			// During the first 5 s of the win, only the music fades.
			if(audio.volume > 0 ||EntradaBoss.volume > 0)
			{
				audio.volume -= .5f*Time.deltaTime;
				EntradaBoss.volume -= .5f*Time.deltaTime;
			}
		}
	}
	
	
	public void CallDespawn(bool PreFinal)
	{
		StartCoroutine("OnDespawned",PreFinal);
		
	}
	public IEnumerator SetMensaje()
	{
		yield return new WaitForSeconds(1f);
		// Waits a second, then creates an interface message for each placed tower.
		for(int i = 0; i < Torres.Count; i++)
		{
			Interfaz.CreateMensaje(Torres[i]);
		}
	}
	

    public void OnDespawned(bool final)
    {
		// Acts only after a wave's spawning has ended and the caller passes true. Past the last
		// wave it records the win; otherwise it saves and starts the next wave.
		if(FinalRespawm && final)
		{
			if(NumeroOleada >= WaveCount+1)
			{
				if(tipoJuego != 1)
				{
					// Stars from remaining health: at least 75% gives 3, at least 50% gives 2, and
					// anything less gives 1. For example, 200 of 300 is 66.7%, so 2 stars.
					// Challenge wins always give 1.
					if(VidaCastillo >= VidaCasIni *0.75f)
					{
						CastilloEstrellas = 3;
					}
					else if(VidaCastillo >= VidaCasIni*0.5f)
					{
						CastilloEstrellas = 2;
					}
					else
					{
						CastilloEstrellas  = 1;
					}
				}
				else
				{
					CastilloEstrellas = 1;
				}
				
				// Guards the win bookkeeping so it runs only once, even if called again.
				if(state != ControlState.Win && state != ControlState.GameOver)
				{
					// Mirrored wins advance achievement 7 through AumentoUpgrade.
					if(Orientacion == 1)
					{
						AumentoUpgrade(7);
					}
					
					Interfaz.WinCall ();
					terminarSonido = true;
					
					Corno.clip = LogicSounds[0];
					Corno.volume = VolumeMusic*2;
					Corno.Play();
					funcion.gameObject.active = false;
					state = ControlState.Win;
					stateJ = ControlState.Win;
					TiempoWin = Time.time;
					// These locals hide the fields of the same names. C becomes a level code of 10
					// × map + level, and RealNivel is the map's first slot. For example, Isla
					// level 2 gives C 32 and slot 10.
					bool A = false;
					bool B = false;
					int C = 0;

					if(NombreMapa == "Bosque")
					{
						C = 10+NivelMapa;
						RealNivel = 0;
					}
					else if(NombreMapa == "Hielo")
					{
						C = 20+NivelMapa;
						RealNivel = 4;
					}
					else if(NombreMapa == "Isla")
					{
						C = 30+NivelMapa;
						RealNivel = 8;
					}
					else if(NombreMapa == "Fuego")
					{
						C = 40+NivelMapa;
						RealNivel = 12;
					}
					else if(NombreMapa == "Ancestral")
					{
						C = 50+NivelMapa;
						RealNivel = 16;
					}
					// In quest mode, levels 0 to 2 show the unlocked reward image Premio_(slot +
					// 1); level 3 instead announces the map's challenge mode.
					if(tipoJuego != 1)
					{
						if(NivelMapa != 3)
						{
							Interfaz.imagePremio.enabled = true;
							Interfaz.labelTituloPremio.enabled = true;
							
							
							Interfaz.imagePremio.image =(Texture2D) Resources.Load("GUI/HD/Locked/Premio_"+(RealNivel+ NivelMapa +1));
						
							if(NivelMapa == 0)
							{
								Interfaz.labelTituloPremio.label.text = "New Hero\n Unlocked";
							}
							else if(NivelMapa == 1)
							{
								Interfaz.labelTituloPremio.label.text = "New Power\n Unlocked";
								Interfaz.labelPowerIndication.enabled = true;
							}
							else if(NivelMapa == 2)
							{
								Interfaz.labelTituloPremio.label.text = "New Skill\n Unlocked";
							}
						}
						else
						{
							Interfaz.labelTituloPremio.enabled = false;
							Interfaz.labelMundo.enabled = true;
							if(RealNivel == 0)
							{
								Interfaz.labelMundo.label.text = "Challenge Mode of Ancient Forest was unlocked";
							}
							else if(RealNivel == 4)
							{
								Interfaz.labelMundo.label.text = "Challenge Mode of Frozen Hills was unlocked";
							}
							else if(RealNivel == 8)
							{
								Interfaz.labelMundo.label.text = "Challenge Mode of Lost Island was unlocked";
							}
							else if(RealNivel == 12)
							{
								Interfaz.labelMundo.label.text = "Challenge Mode of Volcano Lair was unlocked";
							}
							else if(RealNivel == 16)
							{
								Interfaz.labelMundo.label.text = "Challenge Mode of Mystic Land was unlocked";
							}
						}
					}
					
					//Comprobando los premios
					if(NumeroEstrellasxMapas[RealNivel+NivelMapa] == 0 && tipoJuego == 0 )
					{
						Premio = true;
					}
					else
					{
						Premio = false;
					}
					
					
					// Only an improvement adds stars: stored 1 and new 3 adds 2, while stored 3
					// and new 2 adds none.
					if(CastilloEstrellas > NumeroEstrellasxMapas[RealNivel+NivelMapa])
					{
					
							Estrellas += CastilloEstrellas - NumeroEstrellasxMapas[RealNivel+NivelMapa];
							NumeroEstrellasxMapas[RealNivel+NivelMapa] = CastilloEstrellas;
						
					}
					if(tipoJuego == 0)
					{
						// CurrentLevel advances to the next slot index; slot 19, the last
						// Ancestral level, also shows the ending text.
						if(RealNivel+NivelMapa+1 > CurrentLevel)
						{
						
							CurrentLevel = RealNivel+NivelMapa+1;
						}
					
					
						if(RealNivel+NivelMapa == 19)
						{
							AgujeroGrande.emit = false;
							Interfaz.labelYouWin.label.text = "You saved the world!!!";
						}
					}
					Interfaz.labelHiScore.label.text = string.Empty + ScoresMapas[RealNivel+NivelMapa];
					if(tipoJuego == 0)
					{
						// Quest total = (score + health×1000 + food×1000 + mana×1000) ×
						// (difficulty + 1). For example, 50000 + 200000 + 30000 + 100000 at
						// difficulty 1 gives 760000.
						TotalScore = (int)(Puntaje + VidaCastillo* 1000 + Comida *1000 + Mana * 1000)* (Difucultad+1);
						ExPuntajeMax = ScoresMapas[RealNivel+NivelMapa];
						if(TotalScore > ExPuntajeMax)
						{
							ScoresMapas[RealNivel+NivelMapa] = TotalScore;
						}
						
						PlayerPrefs.SetInt("CLevel",CurrentLevel);
						
						PlayerPrefsX.SetIntArray("EstrellasxNiveles",NumeroEstrellasxMapas);
						
						PlayerPrefsX.SetIntArray("ScoresMapas",ScoresMapas);
						
						// Achievement 9 tracks clears of level 3 by map index; clearing it on map
						// 4 unlocks it.
						if(AchievementsLock[9] == 0 && NivelMapa == 3)
						{
							if(Interfaz.Mapa+1 < 5)
							{
								AchievementsLV1[9] = Interfaz.Mapa+1;
							}
							else
							{
								AchievementsLV1[9] = 5;
								AchievementsLock[9] = 1;
								Estrellas ++;
								Interfaz.AchievementCall(9);
							}
						}
						if(Orientacion == 1 && AchievementsLock[7] == 0)
						{
							AchievementsLV1[7] = 1;
							AchievementsLock[7] = 1;
							Estrellas ++;
							Interfaz.AchievementCall(7);
						}
					}
					else
					{
						// Challenge total = score + health×100 + food + Retochallenge +
						// BonusScore, with no difficulty multiplier.
						TotalScore = (int)(Puntaje + VidaCastillo* 100 + Comida + Retochallenge + BonusScore);
						ExPuntajeMax = ScoresMapas[RealNivel+NivelMapa];
						
						if(TotalScore > ExPuntajeMax)
						{
							ScoresMapas[RealNivel+NivelMapa] = TotalScore;
						}
						
						PlayerPrefsX.SetIntArray("EstrellasxNivelesC",NumeroEstrellasxMapas);

						PlayerPrefsX.SetIntArray("ScoresMapasC",ScoresMapas);
						
						// Achievement 8 unlocks once all four challenge slots of any one map have
						// a nonzero score; Aux counts each map's slots and resets between maps.
						if(AchievementsLock[8] == 0)
						{
							int Aux = 0;
							for(int i = 0; i < 5; i++)
							{
								for(int j = 0; j < 4; j++)
								{
									if(ScoresMapas[i*4+j] != 0)
									Aux++;
								}
							
								if(Aux == 4)
								{
									AchievementsLV1[8] = 1;
									AchievementsLock[8] = 1;
									Interfaz.AchievementCall(8);
									break;
								}
								else
								{
									Aux = 0;
								}
							}
						}
						
					}
					
					// Both modes sum all 20 scores of each mode, loading the other mode's array
					// from the prefs after saving the current one, then submit the Quest,
					// Challenge and Total stats.
					if(tipoJuego == 0)
					{
						SaveBestiario ();
						
						for(int i = 0; i <20; i++)
						{
							TotalQuest += ScoresMapas[i];
						}
						Kongregate.SubmitStat("Quest",TotalQuest);
						
						ScoresMapas = PlayerPrefsX.GetIntArray("ScoresMapasC",0,20);
						
						for(int i = 0; i <20; i++)
						{
							TotalChallenge += ScoresMapas[i];
						}
						Kongregate.SubmitStat("Challenge",TotalChallenge);
					}
					else
					{
						for(int i = 0; i <20; i++)
						{
							TotalChallenge += ScoresMapas[i];
						}
						Kongregate.SubmitStat("Challenge",TotalChallenge);
						
						ScoresMapas = PlayerPrefsX.GetIntArray("ScoresMapas",0,20);
						
						for(int i = 0; i <20; i++)
						{
							TotalQuest += ScoresMapas[i];
						}
						Kongregate.SubmitStat("Quest",TotalQuest);
					}
					TotalTotal = TotalQuest +TotalChallenge;
					Kongregate.SubmitStat("Total",TotalTotal);

					Playing = false;
					
					Interfaz.StartCoroutine("SegWinCall");
					

					/////VERIFICACION DE PERFECTOS
					if(!CastilloTocado && AchievementsLock[11] == 0)
					{
						int Aux = 0;
						for(int i = 0; i < 3; i++)
						{
							if(!B)
							{
								if(NivelesPerfectos[i] == 0)
								{
									if(!A)
									{
										NivelesPerfectos[i] = C;
										if(i == 2)
										{
											Interfaz.AchievementCall(11);
											AchievementsLock[11] = 1;
											Estrellas++;
											AchievementsLV1[11] = Comparacion[11];
										}
										B=true;
									}
								}
								else if(NivelesPerfectos[i] == C)
								{
									A = true;
								}
								else
								{
									Aux++;
									AchievementsLV1[11] = Aux;
								}
							}
						}
						
						PlayerPrefsX.SetIntArray("NivelesPerfectos",NivelesPerfectos);
					}
					
					
					// Stars and achievement arrays are persisted on every win, whether or not
					// anything changed.
					PlayerPrefs.SetInt("Estrellas",Estrellas);
					PlayerPrefsX.SetIntArray("CantidadAchievements",AchievementsLV1);
					PlayerPrefsX.SetIntArray("Achievements",AchievementsLock);
				}
				// Resets the time scale to normal once the wave end past the final wave has been
				// handled.
				Time.timeScale = 1f;
			}
			else
			{
				// On a wave end with a sub-boss, the fade flags swap so Update's fadeIn(0) brings
				// the music back.
				if(SubBoss)
				{
					FadeIn = false;
					FadeOut=true;
				}
				
				Save.Save();
				
				if(OleadaActual < FinalOleada)
				{
					OleadaActual++;
				}
				// Quest mode writes the resume keys and sets ResumeGame to 1, so the next Awake
				// restores this wave.
				if(tipoJuego == 0)
				{
					SaveBestiario ();
	
					PlayerPrefs.SetInt("ComidaSave",Comida);
					PlayerPrefs.SetInt("ManaSave",Mana);
					PlayerPrefs.SetFloat("VidaCastilloSave",VidaCastillo);
					PlayerPrefs.SetString("MapaSave",NombreMapa);
					PlayerPrefs.SetInt("OrientacionSave",Orientacion);
					PlayerPrefs.SetInt("NivelSave",NivelMapa);
					PlayerPrefs.SetInt("DificultadSave",Difucultad);
					PlayerPrefs.SetInt("OleadaSave",NumeroOleada);
					PlayerPrefs.SetInt("OleadaActSave",OleadaActual);//Guardar guardar numero oleada actual
					PlayerPrefs.SetInt("ScoreSave",Puntaje);
					PlayerPrefs.SetInt("ResumeGame" ,1);
					PlayerPrefs.SetInt("KillsCount",KillsCount);
					
					PlayerPrefsX.SetIntArray("Achievements",AchievementsLock);
					PlayerPrefsX.SetIntArray("CantidadAchievements",AchievementsLV1);
					PlayerPrefsX.SetIntArray("TorresDiferentes",TorresDiferentes);
				}
				
				// Towers receive the new wave number; spawning resumes, and the sub-boss
				// announcement is re-armed.
				for(int i = 0; i < Torres.Count; i++)
				{
					Torres[i].SendMessage("EstadoOleadas",OleadaActual);
				}
				OnceXoleada = true; 
				
				SpawnEnemy = true;
				FinalRespawm = false;
				inicioOleada = true;
				Interfaz.TextosD[3].text = "wave : "+OleadaActual+"/"+FinalOleada;
				// Shows message 0 between middle waves and message 1 on the final wave.
				if(inicioOleada && OleadaActual > 1 && OleadaActual < FinalOleada)
				{
					Interfaz.InfomativeCall(0);
				}
				else if(inicioOleada && OleadaActual == FinalOleada)
				{
					Interfaz.InfomativeCall(1);
				}
			}

		}
	}
	
	public void SaveBestiario()
	{
		// Names are copied by position into the 47-slot array loaded in Awake, so the list must
		// stay within 47 entries; later slots keep what they held.
		for(int i = 0; i < EnemigosBestiario.Count; i++)
		{
			ArrayEnemigosBestiario[i] = EnemigosBestiario[i];
		}
		PlayerPrefsX.SetStringArray("EnemigosBestiario",ArrayEnemigosBestiario);
	}
	
	
	
	void FunVibrar()
	{
		// Shake: for 0.04 s both castles move 20 units per second toward one side, set by
		// orientation, then back for 0.04 s, then snap to their stored start positions so
		// frame-time drift is discarded.
		if(Time.time - TiempoVibracion < .04f)
		{
			if(Orientacion == 0)
			{
				CastilloSprite.transform.position += Vector3.right * 20 * Time.deltaTime;
				CastilloSprite2.transform.position += Vector3.right * 20 * Time.deltaTime;
			}
			else
			{
				CastilloSprite.transform.position += Vector3.left * 20 * Time.deltaTime;
				CastilloSprite2.transform.position += Vector3.left * 20 * Time.deltaTime;
			}
		}
		else if(Time.time - TiempoVibracion < .08f)
		{
			if(Orientacion == 0)
			{
				CastilloSprite.transform.position -= Vector3.right * 20 * Time.deltaTime;
				CastilloSprite2.transform.position -= Vector3.right * 20 * Time.deltaTime;
			}
			else
			{
				CastilloSprite.transform.position -= Vector3.left * 20 * Time.deltaTime;
				CastilloSprite2.transform.position -= Vector3.left * 20 * Time.deltaTime;
			}
		}
		else
		{
			Vibrar = false;
			CastilloSprite.transform.position = PosIniCatillo;
			CastilloSprite2.transform.position = PosIniCatillo2;
		}
	}
	
	void Esperar()
	{
		// Releases the boss that Spawner hid 10000 units down. Because the first boss also
		// restarts TiempoEsperaFE at 2 s when SalidaBoss appears, it returns about 5 s after
		// spawning: 2 s plus the 3 s SegundosEspera.
		if(Time.time - TiempoEsperaFE > SegundosEspera)
		{
			Espera = false;
			Enemigo.transform.position = PosicionTemporal;
			Enemigo.Activacion = true;
		}
		
		if(Time.time - TiempoEsperaFE > 2 && !OnceSalidaBoss)
		{
			OnceSalidaBoss = true;
			SalidaBoss.SetActiveRecursively(true);
			TiempoEsperaFE=Time.time;
		}
	}
	
	public void Crear(Vector3 TargetPos,GameObject[] EnemigosSelec,bool touch)
	{
		// PRayo spawns a lightning power aimed at the target, using upgrade level 2 and the damage
		// that Poderes stored in dano.
		if(ClaseEvento == "PRayo")
		{
			
			poderActivo =(Poderes) MAnagerPoderes.SpawnPoderes(TransformsPoderes[1]);
			poderActivo.transform.parent.localPosition = Vector3.zero;
			poderActivo.Target = TargetPos;
			poderActivo.nivel =ArrayUpgrades[2];
			poderActivo.dano = dano;
		}
		if(ClaseEvento == "PFire")
		{
			// Fire: the first touch starts the kept fire power and its emitters, later touches
			// move its target, and a non-touch call stops it.
			if(touch && !CrearFuego)
			{
				if(!PoderFuego.gameObject.active)
				{
					PoderFuego.gameObject.SetActiveRecursively(true);
				}
					
				PoderFuego.audio.Play();
				PoderFuego.Activo = true;
				ParticulasT[0].emit = true;
				ParticulasT[1].emit = true;
				CrearFuego =true;
				
			}
			else if(touch)
			{
				PoderFuego.Target = TargetPos;
			}
			else
			{
				PoderFuego.audio.Stop();
				ParticulasT[0].emit = false;
				ParticulasT[1].emit = false;
				PoderFuego.Activo = false;
				CrearFuego = false;
			}
		}
		
		if(ClaseEvento == "PFlechas")
		{
			// Arrows are split evenly across the selected enemies and rounded down. For example,
			// 10 arrows and 3 enemies give 3 each, 9 in all, with lugar running 1 to 9.
			flechas = Mathf.FloorToInt((float)ArrayPoderes[0][2]/((float)EnemigosSelec.Length));
			for(int j = 0; j < EnemigosSelec.Length;j++)
			{
				for(int i = 0; i < flechas; i++)
				{
				
					poderActivo =(Poderes) MAnagerPoderes.SpawnPoderes(TransformsPoderes[0]);
					poderActivo.nivel =ArrayUpgrades[0];
					poderActivo.lugar = LugarFlechas;
					poderActivo.Targets = EnemigosSelec[j];
					poderActivo.dano = ArrayPoderes[0][1];
					LugarFlechas++;
				}
			}
			 
			funcion.Damage(0,false,0);
			LugarFlechas = 1;
			WaitFlechas = true;
			// Adds 0.2 s per arrow in the full count (10 arrows add 2 s) to the power's time;
			// WaitFlechas lets Poderes close the power on its next end check.
			DuracionExtra = ArrayPoderes[0][2] * 0.2f;
		}
	}
	
	public void ActivarTextorBoss()
	{
		
			// Restores normal time, shows the boss text, asks Poderes to end the current power,
			// and kills every tracked enemy except those marked BossV1 by zeroing Vida and calling
			// Damage(0).
			Time.timeScale =1f;
			Interfaz.buttonAtlasPlay.opacity = 0;
			SalidaBoss.SetActiveRecursively(true);
			Interfaz.CallBossText();
			TerminarPoder = true;
		
		for(int i = 0; i < PadreEne.Enemigos.Count; i++)
		{
			if(!PadreEne.Enemigos[i].BossV1)
			{
				PadreEne.Enemigos[i].Vida = 0;
				PadreEne.Enemigos[i].Damage(0);
			}
		}
	}
	
	public void ActivarBoss2()
	{
		SalidaBoss.SetActiveRecursively(true);
	}
	
	/// <summary>
	/// The final-boss banner has faded out; the choice already runs from the dialogue, so nothing waits on it.
	/// </summary>
	public void EsperaEvil()
	{
	}
	
	public IEnumerator EvilTorres()
	{
		// After a pop at the first enemy and 2 s of tower CallWild, starts the EvilEnd timeline
		// and sends each tower the evil state, the castle transform and the castle health at that
		// moment.
		Interfaz.CallBossPop (PadreEne.Enemigos[0].transform.position);
		for(int i = 0; i <Torres.Count; i++)
		{
			Torres[i].SendMessage("CallWild");
		}
		yield return new WaitForSeconds(2f);
		ETime = Time.time;
		EDamage = VidaCastillo;
		EvilEnd = true;
		for(int i = 0; i <Torres.Count; i++)
		{
			Torres[i].SendMessage("SeteEvil");
			Torres[i].SendMessage("SetCastillo",CastilloSprite.transform);
			Torres[i].SendMessage("SetEvilDamage",EDamage);
		}
	}

	
	public void getTorre(Enemy Enemigo2)
	{
		if(Torres.Count >0)
		{
			int indexT = 0;
			// Finds the tower nearest CastilloSprite2; the strict comparison keeps the earliest
			// tower on ties. With no towers, the enemy ends its attack.
			for(int i = 0; i < Torres.Count;i++)
			{
				if(Vector3.Distance(CastilloSprite2.transform.position,Torres[i].position)< Vector3.Distance(CastilloSprite2.transform.position,Torres[indexT].position))
				{
					indexT = i;
				}
			}
			Enemigo2.SetTorre(Torres[indexT]);
		}
		else
		{
			Enemigo2.EndAtack();
		}
	}
	
	
	public void CallGestoGUI()
	{
		Interfaz.GestoCall(0);
	}
	
    /// <summary>
    /// Spawns at most two enemies for one slot per call and returns. Cursors x (type), y (entry)
    /// and z (already spawned) persist by ref between ticks and resume the scan where it stopped. A
    /// match needs the entry's path value to equal CaminoAct and its wave to equal NumeroOleada.
    /// </summary>
    int Spawner(int CaminoAct,ref Vector3 PuntoSpawnAct,ref Transform UltimoEnemigoAct,ref int x ,ref int y, ref int z,ref int CantEnemigosAct)
    {
        for (int i = x; i < MatrizEnemigo.Length; i++)
        {
			x=i;
            for (int j = y; j < MatrizEnemigo[i].GetLength(1); j++)
            {
				y=j;
				if (MatrizEnemigo[i][2,j] == CaminoAct && MatrizEnemigo[i][0, j] == NumeroOleada)
				{
					
					if(tipoJuego == 0)
					{
						// Quest counts above 3 are halved with truncation. For example, 7 becomes
						// 3, spawned as 2 and then 1, with z reaching 3 and moving the cursor to
						// the next entry; a count of 4 gives 2.
						if(MatrizEnemigo[i][1,j] > 3)
						{
							CantidadEnemy = (int)(MatrizEnemigo[i][1,j]/2f);
						}
						else
						{
							CantidadEnemy = MatrizEnemigo[i][1,j];
						}
					}
					else
					{
						CantidadEnemy = MatrizEnemigo[i][1,j];
					}CantEnemigosAct =  CantidadEnemy;
					
					/////////Enemigos Flanco
					
					CaminoEnemy = MatrizEnemigo[i][2,j];
					
					
					
					// Health and attack come from column 0 of the type's level table; the Contains
					// check keeps the bestiary add to one entry per name.
					for(int k = 0; k <StatsEnemigo.Length;k++)
					{
						StatsEnemigo[k] = MNivelEnemigo[i][k,0];
						if(tipoJuego == 0 && !EnemigosBestiario.Contains(MatrizMapas.Enemigos[i]))
						{
							EnemigosBestiario.Add(MatrizMapas.Enemigos[i]);
							Interfaz.BestiarioCall ();
						}
					}
					
					if(z < CantidadEnemy)
					{
						
						// Two enemies when at least two remain for the entry, otherwise one.
						if(CantidadEnemy - z > 1)
						{
							EnemigosXoleada = 2;
						}
						else
						if(CantidadEnemy - z > 0)
						{
							EnemigosXoleada = 1;
						}
						for(int k = 0;k < EnemigosXoleada ; k++)
						{
						
							inicioOleada = false;
							if(tipoJuego == 1)
							{
								// Challenge mode ignores the table's type and picks a random
								// prefab with RandomRange.GetNormal over all types.
								Enemigo = ((Transform)PoolEnemies.Spawn(Transformsenemies[RandomRange.GetNormal(0,Transformsenemies.Length-1)])).GetComponent<Enemy>();
							}
							else
							{
								Enemigo = ((Transform)PoolEnemies.Spawn(Transformsenemies[i])).GetComponent<Enemy>();
							}
							// Pool references are assigned only the first time a pooled instance
							// is seen, then kept for later reuse.
							if(Enemigo.PoolEnemies == null)
							{
								Enemigo.PoolEnemies = PoolEnemies;
								Enemigo.PoolMuniciones = PoolMuniciones;
								Enemigo.PoolUtilities = PoolUtilities;
							}
							Enemigo.TipoJuego = tipoJuego;
							
							if(tipoJuego == 1)
							{
								Enemigo.Velocidad = 3;
								Enemigo.OriginalVelocidad = 3;
							}
								Enemigo.Poderes = ManagerPoderes;
							
							Enemigo.rangoFruta = ArrayHabilidades[4];
							// Both effect objects are switched off on every spawn, including
							// reused pool instances.
							Enemigo.Veneno.active = false;
							Enemigo.AfterBurn.active = false;
							
							
							
							if(tipoJuego == 1)
							{
								// A challenge spawn starts on the next path in turn, 35 units
								// behind the first waypoint, with its attack forced to 6.
								Enemigo.CaminoInicio = indexCaminoChallenge;
								TemporalTransform.position =Caminos[Enemigo.CaminoInicio][0];
								TemporalTransform.LookAt (Caminos[Enemigo.CaminoInicio][1]);
								if(indexCaminoChallenge < Caminos.Length-1)
								{
									indexCaminoChallenge++;
								}
								else
								{
									indexCaminoChallenge = 0;
								}
								TemporalTransform.position += TemporalTransform.forward*(-35);
								StatsEnemigo[1] = 6;
							}
							else
							{
								// The pair uses path value + k, so slot 1 (value 2) spawns on
								// paths 2 and 3. Bosses and sub-bosses step back 35 units and
								// ordinary enemies 15; a Triton, BossV1 or MonstruoMarino is
								// instead raised 1 unit, and a Triton also faces world back.
								TemporalTransform.position = Caminos[CaminoEnemy+k][0];
								TemporalTransform.LookAt (Caminos[CaminoEnemy+k][1]);
					
								if(!Enemigo.Triton && !Enemigo.BossV1 && !Enemigo.MonstruoMarino  && Enemigo.SubBoss)
								{
									TemporalTransform.position += TemporalTransform.forward*(-35);
								}
								else if(!Enemigo.Triton && !Enemigo.BossV1 && !Enemigo.MonstruoMarino  && Enemigo.Boss)
								{
									TemporalTransform.position += TemporalTransform.forward*(-35);
								}
								else if(!Enemigo.Boss && !Enemigo.SubBoss && !Enemigo.MonstruoMarino)
								{
									TemporalTransform.position += TemporalTransform.forward*(-15);
								}
								else
								{
									if(Enemigo.Triton)
									{
										TemporalTransform.forward = Vector3.back;
									}
									TemporalTransform.position += TemporalTransform.up*(1);
								}
							}
							if(Enemigo.Triton)
							{
								Agua.Emit();
								tiempoFuente = Time.time;
							}
							if(Enemigo.BossV1)
							{
								Enemigo.MiniAgujeroBoss = Portal;
								Enemigo.Rayo = Rayo;
							}
							Enemigo.transform.rotation = TemporalTransform.rotation;
							Enemigo.PosicionIni = TemporalTransform.position;
							// The wave's first sub-boss triggers the announcement and the music
							// crossfade. A boss is hidden far below until Esperar releases it, and
							// a BossV1 is also kept as BigBoss.
							if(Enemigo.SubBoss)
							{
								
								PosicionTemporal =TemporalTransform.position;
								if(OnceXoleada)
								{
									Interfaz.InfomativeCall(2);
									OnceXoleada =false;
									SubBoss = true;
									FadeIn  = true;
									FadeOut = false;
									EntradaBoss.Play();
								}
								
								
								
							}
							else  if(Enemigo.Boss)
							{
								TiempoEsperaFE = Time.time;
								Espera = true;
								PosicionTemporal =TemporalTransform.position;
								Enemigo.transform.position +=Vector3.down*10000;
								Interfaz.InfomativeCall(3);
								SegundosEspera = 3;
								if(Enemigo.BossV1)
								{
									BigBoss = Enemigo;
								}
								Boss = true;
								FadeOut  = false;
								FadeIn = true;
								
								funcion.entradaBoss();
							}
							if(Enemigo.Ciclope)
							{
								Enemigo.Arbol = Arbol;
							}
							// These feed the 40-unit spacing check in ManagerUpdate.
							UltimoEnemigoAct = Enemigo.transform;
							PuntoSpawnAct = TemporalTransform.position;
							// Each path's waypoints are copied into Vertices, so that array needs
							// at least Caminos.Length slots.
							for(int Car = 0 ; Car < Caminos.Length;Car++)
							{
								Enemigo.Vertices[Car] = Caminos[Car];
							}
						
							if(Orientacion == 0)
							{
								Enemigo.Invertida = false;
							}
							else
							{
								Enemigo.Invertida = true;
							}
						
							if(Enemigo.Troya || Enemigo.BossV1)
							{
								Enemigo.oleada = NumeroOleada;
							}
						
							if(tipoJuego == 0)
							{
								Enemigo.CaminoInicio = CaminoAct+k;
							}
							Enemigo.CasttleLook = CasttleLook;
							if(tipoJuego != 1)
							{
								// Health = base × MatrizMapas.Difucultad[wave]; challenge mode
								// divides the factor by 3 and truncates. For example, base 20 with
								// factor 3 gives 60 in quest mode and 20 in challenge mode.
								Enemigo.Vida = StatsEnemigo[0]*MatrizMapas.Difucultad[NumeroOleada];
							}
							else
							{
								Enemigo.Vida = (int)(StatsEnemigo[0]*(MatrizMapas.Difucultad[NumeroOleada]/3f));
							}
							Enemigo.Ataque = StatsEnemigo[1];
							Enemigo.Tipo = i;
							Enemigo.Logic = gameObject;
							PadreEne.Enemigos.Add(Enemigo);
						
							// Integer division: a base health of 20 gives 1, anything over 30
							// gives 0, and the base must not be 0.
							Intervalo = 30 / StatsEnemigo[0];
							// Cursor advance: when the entry's count is reached, move to the next
							// entry; after the last entry, move to the next type. When the types
							// run out, the slot's count is zeroed so ManagerUpdate sees it
							// finished.
							z = z + 1;
							if (z == CantidadEnemy)
							{
								y = j + 1;
								z = 0;
							}
							if (y == MatrizEnemigo[i].GetLength(1))
							{
								x = i + 1;
								y = 0;
							}
							if (x == MatrizEnemigo.Length)
							{
								CantEnemigosAct =  0;
								return 0;
							}
							// A MonstruoMarino is always spawned alone in its call.
							if(Enemigo.MonstruoMarino)
							{
								break;
							}
						}	
						return 0;
					}
				}
			}
			// The next type's scan starts from its first entry.
			y = 0;
		}
		// No matching entry remains for this path and wave, so the slot reports nothing left.
		z = 0;
		CantEnemigosAct =  0;
		return 0;
    }
	
	public void AddEnememi(Enemy EnemigotoAdd)
	{
		PadreEne.Enemigos.Add(EnemigotoAdd);
	}

   void Poderes(string evento)
    {
        // On its first tick with Timer at zero, the power configures itself. Rows are 2 for
        // lightning, 3 for fire, 0 for arrows, 1 for freeze and 4 for PAnegro, and column 0 gives
        // the duration. Lightning, fire and arrows set NuevoEvento to "Damage" and pass
        // funcion.Damage modes 0, 1 and 2.
        if (Timer == 0)
        {
            if (evento == "PRayo")
            {
                NuevoEvento = "Damage";
				Duracion = ArrayPoderes[2][0];
				
				
				dano = ArrayPoderes[2][1];
				funcion.Damage(dano,Evento,0);
            }
            if (evento == "PFire")
            {
                NuevoEvento = "Damage";
                Duracion = ArrayPoderes[3][0];
				
                dano = ArrayPoderes[3][1];
                funcion.Damage(dano, Evento, 1);
            }
            if (evento == "PFlechas")
            {
                NuevoEvento = "Damage";
                Duracion = ArrayPoderes[0][0];
				
                
                dano = 0;
                funcion.Damage(dano, Evento, 2);
            }
            if (NuevoEvento != "Damage")
            {
                if (evento == "PFrezze")
                {
                    Efectos.clip = LogicSounds[8];
                    Efectos.Play();
                    Efectos.loop = false;
					
                    // Aux now refers to the same list object as PadreEne.Enemigos.
                    Aux = PadreEne.Enemigos;
                    // Picks ArrayPoderes[1][1] distinct random enemies. On a repeat index it draws
                    // again and restarts the scan, because j = -1 becomes 0 after the loop step.
                    // With no more enemies than the limit, all of them are frozen.
                    if (Aux.Count > ArrayPoderes[1][1])
                    {
                        int R;
						
                        int[] indice = new int[ArrayPoderes[1][1]];
                        int[] Contador = new int[Aux.Count];
						
                        for (int i = 0; i < ArrayPoderes[1][1]; i++)
                        {
                            R = UnityEngine.Random.Range(0, Aux.Count);
                            for (int j = 0; j < Contador.Length; j++)
                            {
								if(R==j)
								{
									if(Contador[j]!=1)
									{
										indice[i]= j;
										Contador[j] = 1;
									}
									else
									{
										R = UnityEngine.Random.Range(0, Aux.Count);
										j=-1;
									}
								}
                            }
                        }
                        for(int j=0;j<ArrayPoderes[1][1];j++)
						{
							Congelados.Add(Aux[indice[j]]);
						}
                    }
                    else
                    {
                        for (int i = 0; i < Aux.Count; i++)
                        {
                            Congelados.Add(Aux[i]);
                        }
                    }
					Duracion = ArrayPoderes[1][0];
                    for (int i = 0; i < Congelados.Count; i++)
                    {
                        // Each frozen enemy receives a message named after the event, carrying
                        // Evento.
                        Congelados[i].SendMessage(evento + string.Empty, Evento, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (evento == "PAnegro")
                {
                    // PAnegro activates Centro with upgrade level 4 for the power's duration.
                    Centro.gameObject.SetActiveRecursively(true);
                    Centro.SendMessage("Nivel", ArrayUpgrades[4]);
                    Centro.SendMessage("Desactivate", true);
                    Duracion = ArrayPoderes[4][0];
                }
                funcion.SendMessage(evento + string.Empty, Evento);
            }
            // Stamps the start time, which also marks setup as done for later ticks.
            Timer = Time.time;
        }
        else
        {
			// A freeze ends early once Aciertos has emptied Congelados.
			if(evento == "PFrezze" && Congelados.Count == 0)
			{
				TerminarPoder = true;
			}
	
			// The duration is forced to zero, ending the power this tick, when a new wave starts
			// during play, when an end is requested, on a win or loss, or whenever stateJ is not
			// Play.
			if(inicioOleada && stateJ == ControlState.Play ||TerminarPoder || state ==ControlState.Win || state == ControlState.GameOver)
			{
				Duracion = 0;
				TerminarPoder = false;
			}
            if (stateJ != ControlState.Play)
            {
				Duracion =0;
            }
		}
        if (Time.time > Timer + Duracion + DuracionExtra)
        {
            // Non-damage powers end by clearing their flags and showing the UI. Frozen enemies
            // receive the same message now carrying false and the list is cleared, and PAnegro
            // restores the plane's white colour.
            if (NuevoEvento != "Damage")
            {
                Evento = false;
                Interfaz.Show();
                PoderActivado = false;
                Timer = 0;
                DuracionExtra = 0;
                if (evento == "PFrezze")
                {
                    for (int i = 0; i < Congelados.Count; i++)
                    {
                        Congelados[i].SendMessage(evento + string.Empty, Evento, SendMessageOptions.DontRequireReceiver);
                        
                    }
					Congelados.Clear();
                }
                else if (evento == "PAnegro")
                {
                    Plano.renderer.material.color = new Color32((byte)255, (byte)255, (byte)255, (byte)255);
                    Centro.SendMessage("Desactivate", false);
                }
				funcion.SendMessage(evento + string.Empty, Evento, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // Damage powers stop the fire if it is running. Arrows end only once WaitFlechas
                // has been set and then cleared; an unfired arrow power first resets the controls
                // and waits one more tick. All three damage modes are then reset.
                if (ClaseEvento == "PFire" && CrearFuego)
                {
                    PoderFuego.audio.Stop();
                    ParticulasT[0].emit = false;
                    ParticulasT[1].emit = false;
                    PoderFuego.Activo = false;
                    CrearFuego =false;
                }
				if(!WaitFlechas)
				{
					if (ClaseEvento == "PFlechas")
					{
						funcion.ResetControlState();
						WaitFlechas = true;
					}

				}
				else
				{
					WaitFlechas = false;
				}
				if (!WaitFlechas)
				{
					Evento = false;
					Interfaz.Show();
					PoderActivado = false;
					Timer = 0;
					DuracionExtra = 0;
					funcion.Damage(0, Evento, 0);
					funcion.Damage(0, Evento, 1);
					funcion.Damage(0, Evento, 2);
					NuevoEvento = string.Empty;
						
				} 
			}
		}
	}
    public void Damage(int dano)
    {
		// Ignored after a challenge win or when not playing. In challenge mode every call plays
		// Garra and shakes the camera, even with zero damage.
		if(!WinChallenge && Playing)
		{
			if(tipoJuego == 1)
			{
				Garra.Play();
				this.Camara.SendMessage("Shake");
			}
			// Positive damage shakes the castle and marks it as touched, which blocks the
			// perfect-level achievement. Negative values only shake and count as zero.
			if (dano > 0)
            {
                if (!Vibrar)
                {
                    Vibrar = true;
                    TiempoVibracion = Time.time;
                }
				CastilloTocado = true;
            }
			else if (dano < 0)
			{
				if (!Vibrar)
                {
                    Vibrar = true;
                    TiempoVibracion = Time.time;
                }
				dano = 0;
			}
			
			// The first call of the level, even with zero damage, shows the castle's first speech
			// balloon.
			if(!FirstDamage)
			{
				FirstDamage = true;
				Interfaz.CallCastillo ("Someone \nhelp me!");
			}
			
			// Health at -1 or below is never reduced further, so the -1 set by the evil ending
			// stays.
			if (VidaCastillo> -1)
			{
				VidaCastillo -= dano;
			}
			
			if(!OnceDamage && VidaCastillo <VidaCasIni/2f)
			{
				OnceDamage = true;
				Interfaz.CallCastillo ("Can anybody\nhear me");
			}
			
            // Sprite state from health, with a maximum of 300: 160 gives 3, 150 gives 1 with a
            // single smoke burst until health rises above half again, and 0 or less gives 2 with
            // sound and smoke on every call.
            if (VidaCastillo > VidaCasIni / 2f)
            {
                CastilloSprite.SendMessage("Actualizar", 3);
                CastilloSprite2.SendMessage("Actualizar", 3);
                if (OnceHumo)
                {
                    OnceHumo = false;
                }
            }
            else if (VidaCastillo > 0 && VidaCastillo <= VidaCasIni / 2f)
            {
                CastilloSprite.SendMessage("Actualizar", 1);
                CastilloSprite2.SendMessage("Actualizar", 1);
                if (!OnceHumo)
                {
                    HumoCastillo.active = true;
                    TiempoVibracion = Time.time;
                    Efectos3.clip= LogicSounds[6];
                    Efectos3.Play();
                    OnceHumo = true;
                    StartCoroutine("DesacHumo");
                }
            }
            else
            {
                CastilloSprite.SendMessage("Actualizar", 2);
                CastilloSprite2.SendMessage("Actualizar", 2);
				Efectos3.clip= LogicSounds[7];
				Efectos3.Play();
				HumoCastillo.active = true;
            }
            Interfaz.progressBarVidaCastillo.value = VidaCastillo;
            // Loss: towers are deactivated and enemies muted and made immune, the bestiary is
            // saved, any power is asked to end, the input is disabled and time returns to normal.
            if (VidaCastillo <= 0 && Playing)
            {
				MutearEnemigos();
				Interfaz.LoseCall();
				SaveBestiario ();
                TerminarPoder = true;
				Playing=false;
				funcion.gameObject.active = false;
                state = ControlState.GameOver;
                funcion.gameObject.active = false;
				TiempoOver = Time.time;
				Time.timeScale = 1;
            }
			
        }
    }
	
	public IEnumerator DesacHumo()
	{
		// Hides the smoke 1.5 s after the half-health burst.
		yield return new WaitForSeconds(1.5f);
		HumoCastillo.active = false;
	}
	
	public void MutearEnemigos()
	{
		for(int i = 0 ; i <Torres.Count; i ++)
		{
			Torres[i].SendMessage("Desactivacion",SendMessageOptions.DontRequireReceiver);
		}
		for(int i = 0; i < PadreEne.Enemigos.Count; i++)
		{
			PadreEne.Enemigos[i].audio.mute = true;
			PadreEne.Enemigos[i].SetInmune();
		}
		HumoCastillo.active= false;
	}
	
    public void Alimento(int plus)
    {
		// Quest mode adds the food, starts the food counter animation if idle and updates each
		// tower button; for example, a price of 100 with 99 food disables it. Challenge mode
		// always adds 1500 whatever the amount.
		if(tipoJuego == 0)
		{
	        Comida += plus;
	        if (!AnimacionComida)
	        {
	            TiempoInicio = Time.time;
	            Ay = 4;
	            Ax = 0;
	            resta = 0;
	             AnimacionComida = true;
	        }
	        Interfaz.TextosD[1].text = Comida + string.Empty;
			Interfaz.Refresh ();
			Interfaz.RefreshPopUp();
			
			for(int i = 0; i < Interfaz.IndexTorres;i++)
			{
				if(Comida < PrecioTorres[i])
				{
					Interfaz.BotonesTorres[i].enabled = false;
					Interfaz.BotonesTorresD[i].ActDes(.7875f);
				}
				else
				{
					Interfaz.BotonesTorres[i].enabled = true;
					Interfaz.BotonesTorresD[i].ActDes(.5731292f);
				}
			}
		}
		else
		{
			Comida += 1500;
		}
    }

    public void AlimentoResta(int Resta)
    {
        // Food is clamped at zero, then the tower buttons are re-evaluated against the new amount.
        Comida -= Resta;
		if(Comida < 0)
		{
			Comida =0;
		}
		Interfaz.TextosD[1].text = Comida + string.Empty;
		Interfaz.Refresh ();
		Interfaz.RefreshPopUp();
		for(int i = 0; i < Interfaz.IndexTorres;i++)
			{
				if(Comida < PrecioTorres[i])
				{
					Interfaz.BotonesTorres[i].enabled = false;
					Interfaz.BotonesTorresD[i].ActDes(.7875f);
				}
				else
				{
					Interfaz.BotonesTorres[i].enabled = true;
					Interfaz.BotonesTorresD[i].ActDes(.5731292f);
				}
		}
    }

    public void ManaResta(int Resta)
    {
        Mana -= Resta;
		if(Mana < 0)
		{
			Mana =0;
		}
        Interfaz.TextosD[2].text = Mana + string.Empty;
        AuxMana -= Resta;
		// Power buttons are re-evaluated only while no power event is running.
		if(!Evento)
		{
		for(int i = 0; i < Interfaz.IndexPoderes;i++)
			{
				if(Mana < PrecioPoderes[i])
				{
					Interfaz.BotonesPoderes[i].enabled = false;
					Interfaz.BotonesPoderesD[i].ActDes(.3747f);
				}
				else
				{
					Interfaz.BotonesPoderes[i].enabled = true;
					Interfaz.BotonesPoderesD[i].ActDes(.174f);
				}
		}
		}
    }
    public void SpawnTorre(int TipoT)
    {
        // Starts placement: the held tower follows MoveTorre's drag branch until TorreSeleccionada
        // is cleared, and the tower/power panel stays hidden.
        TorreSeleccionada = true;
        funcion.TorreA();
		Torre = PoolTorres.Spawn(TransformsTorres[TipoT]);
		Interfaz.containerTorresPoderes.enabled = false;
		Interfaz.ActivarPanel(Torre.GetComponent<TorreDefensiva>());
		Interfaz.Hide();
		Torre.rotation = VistaFrente;
        Torre.SendMessage("NivelRango",ArrayHabilidades[3]);
		Torre.SendMessage("SetLogic", gameObject);
        colocar = false;
    }
	public void ActiGUI()
	{
		Interfaz.containerTorresPoderes.enabled = true;
		Interfaz.ShowPo();
		colocar = true;
	}
    public void MoveTorre(Vector3 TorreTrans,float zoom)
    {
        // While dragging, the tower snaps to the board cell from Tabla.CuboSuperior at height 0.
        // The integer part of the returned y is the cell type, which colours the range; for
        // example, y 2.0 gives type 2.
        if (TorreSeleccionada)
        {
			RelacionZoom =0;
			TorreSuperior = Tabla.CuboSuperior(TorreTrans,RelacionZoom);		
			tipocubo = Mathf.FloorToInt(TorreSuperior.y);
			Torre.SendMessage("ColorRango",tipocubo,SendMessageOptions.DontRequireReceiver)	;	
			PosTorre = TorreSuperior;
            PosTorre.y = 0;
            Torre.position = PosTorre;
		}
        else
        {
			// On drop, cell types 0, 2 and 4 place the tower at height -1, register it with the
			// board, Torres and Save, charge PrecioTorres[indexPrecios] in food and add score
			// (1000 for type 0, 5000 otherwise). Any other type returns the tower to the pool.
			TorreSuperior = Tabla.CuboSuperior(TorreTrans,RelacionZoom);
			
            tipocubo = Mathf.FloorToInt(TorreSuperior.y);
			if (tipocubo == 0)
			{
				
                PosTorre = TorreSuperior;
                PosTorre.y = -1;
                Torre.position = PosTorre;
               	Torre.SendMessage("SpawnMap",Caminos[0][0]);
				Torre.SendMessage("Activacion",gameObject);
                Torre.SendMessage("ObjetoTablero",Tabla);
				Tabla.TorreAmatriz(Torre);
                Torre.SendMessage("SaveObject",Save.gameObject);
                Torres.Add(Torre);
                
                AlimentoResta(PrecioTorres[indexPrecios]);
                
                Save.SumaTorres(Torre.gameObject);
				Torre.SendMessage("SetProfile",Profile);
				Torre.SendMessage("SetCamara",Camara.gameObject);
				Torre.SendMessage("ObjetoTorre",funcion.transform);
                Interfaz.CreateMensaje(Torre);
                sumaPuntaje(1000); 
			}
			else if (tipocubo == 2)
			{
                PosTorre = TorreSuperior;
                PosTorre.y = -1;
                Torre.position = PosTorre;
               	Torre.SendMessage("SpawnMap",Caminos[0][0]);
				Torre.SendMessage("Activacion",gameObject);
                Torre.SendMessage("ObjetoTablero",Tabla);
				Tabla.TorreAmatriz(Torre);
                Torre.SendMessage("SaveObject",Save.gameObject);
                Torres.Add(Torre);
                
                AlimentoResta(PrecioTorres[indexPrecios]);
               
                Save.SumaTorres(Torre.gameObject);
				Torre.SendMessage("SetProfile",Profile);
				Torre.SendMessage("SetCamara",Camara.gameObject);
				Torre.SendMessage("ObjetoTorre",funcion.transform);
                Interfaz.CreateMensaje(Torre);
				sumaPuntaje(5000);
			}
			else if (tipocubo == 4)
			{
				PosTorre = TorreSuperior;
                PosTorre.y = -1;
                Torre.position = PosTorre;
               	Torre.SendMessage("SpawnMap",Caminos[0][0]);
				Torre.SendMessage("Activacion",gameObject);
                Torre.SendMessage("ObjetoTablero",Tabla);
				Tabla.TorreAmatriz(Torre);
				// Only cell type 4 also applies the ability boost to the tower.
				Torre.SendMessage("PorcentajeBoost",ArrayHabilidades[2]);
                Torre.SendMessage("SaveObject",Save.gameObject);
                Torres.Add(Torre);
                
                AlimentoResta(PrecioTorres[indexPrecios]);
                Save.SumaTorres(Torre.gameObject);
                Torre.SendMessage("SetProfile",Profile);
				Torre.SendMessage("SetCamara",Camara.gameObject);
				Torre.SendMessage("ObjetoTorre",funcion.transform);
                Interfaz.CreateMensaje(Torre);
                sumaPuntaje(5000);
			}
			else
			{
                Torre.SendMessage("Limpiar");
                PoolTorres.Despawn(Torre);
			}
			Interfaz.InfoTorre (false);
			Interfaz.containerTorresPoderes.enabled = true;
			Interfaz.ShowPo();
            Torre = null;
			colocar = true;

    
    }
    
	}
	
	public void TerminarWild()
	{
		if (Evento)
        {
			Evento = false;
        } 
	}

	    public void Aciertos(Enemy Enem)
    {
        // Removing enemies one by one lets Poderes end the freeze early once none are left.
        Congelados.Remove(Enem);
    }

    public void sumaPuntaje(int Score)
    {
		// Score changes only in quest mode; challenge score comes from SumaKills.
		if(tipoJuego == 0)
		{
	        Puntaje += Score;
	        Interfaz.TextosD[0].text = "Score: " + Puntaje;
		}
    }
	

	public void SumaKills(int Score)
    {
		KillsCount ++;
		// Quest mode adds 1000 per kill. Challenge mode sets the score to kills × 500 and the bar
		// to Retochallenge - (kills × 400 + XBonus); for example, a target of 10000 with no bonus
		// empties it at 25 kills.
		if(tipoJuego == 0)
		{
			Puntaje += 1000;
			Interfaz.TextosD[0].text = "Score: "+ Puntaje;
		}
		else
		{
			Puntaje = KillsCount *500;
			Interfaz.TextosD[0].text = "Score: "+ Puntaje;
			Interfaz.progressBarTorre.value = Retochallenge - (KillsCount *400+XBonus);
			// Emptying the bar ends the challenge. Spawning stops, NumeroOleada 100 makes
			// OnDespawned treat it as past the final wave while WaveCount is below 99, and
			// WinChallenge blocks further castle damage.
			if(Interfaz.progressBarTorre.value <= 0 && SpawnEnemy)
			{
				SpawnEnemy = false;	
				FinalRespawm = true;
				NumeroOleada=100;
				funcion.enabled = false;
				WinChallenge = true;
				GTorre.WildT ();
			}
		}
    }

    public void MatarEnemigos()
    {
        // Kills every tracked enemy by zeroing Vida and calling Damage(0), then runs the wave-end
        // handling with the final flag set.
        for (int i = 0; i < PadreEne.Enemigos.Count; i++)
        {
            PadreEne.Enemigos[i].Vida = 0;
            PadreEne.Enemigos[i].Damage(0);
        }
		CallDespawn (true);
    }

	public void QuitarTorre(Transform TorreAquitar)
	{
		Torres.Remove(TorreAquitar);
	}
	
	public void AumentoUpgrade(int indexA)
	{
		Cambio = false;
		// Checks every achievement with a nonzero threshold that is still locked. It increments
		// indexA's progress and unlocks any whose progress has reached its threshold, including
		// ones other than indexA. Changes are saved only if something unlocked.
		for(int i = 0; i < 20; i++)
		{
			if(Comparacion[i] != 0 && AchievementsLock[i] == 0)
			{
				if(indexA == i)
				{
					AchievementsLV1[indexA]++;
				}
				if(AchievementsLV1[i] >= Comparacion[i])
				{
					AchievementsLock[i] = 1;
					Estrellas ++;
					Interfaz.AchievementCall(i);
					Cambio=true;
				}
			}
		}
		if(Cambio)
		{
			PlayerPrefs.SetInt("Estrellas",Estrellas);
			PlayerPrefsX.SetIntArray("Achievements",AchievementsLock);
			PlayerPrefsX.SetIntArray("CantidadAchievements",AchievementsLV1);
		}
	}
	
	public void ClasesTorres(int index)
	{
		// Counts placements per tower type across 8 types; achievement 3 unlocks once every type
		// has at least one. The counts themselves are saved with the wave-end resume data.
		if(AchievementsLock[3] == 0)
		{
			TorresDiferentes[index]++;
			bool Proceso = true;
			for(int i = 0; i < TorresDiferentes.Length; i++)
			{
				if(TorresDiferentes[i] == 0)
				{
					Proceso = false;
				}
			}
			if(Proceso)
			{
				Interfaz.AchievementCall(3);
				AchievementsLock[3] = 1;
				AchievementsLV1[3] = 8;
				Estrellas ++;
				PlayerPrefsX.SetIntArray("CantidadAchievements",AchievementsLV1);
				PlayerPrefsX.SetIntArray("Achievements",AchievementsLock);
				PlayerPrefs.SetInt("Estrellas",Estrellas);
			}
		}
	}
	
	/// <summary>
	/// state is tested for Win and GameOver, while stateJ is tested for Play by spawning and
	/// powers, so the two can differ, as during the opening countdown.
	/// </summary>
	public enum ControlState
    {
        EnJuego, Pausa, GameOver, Poderes, Torre , Play ,Win
        //En juego es cuando se controla el juego, el personaje,
        //Estado de pausa cuando esta detenido por pausa
        //GameOver cuando se acaba el juego
        //Poderes es mientras el poder este activo y no se pueda mover Nada
        //Torre es cuando se este colocando la torre
    }
}
