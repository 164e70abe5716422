/*
 * Runs the in-level HUD of a tower-defence stage built on iGUI, plus the sprite bars (SimpleImage)
 * and TextMesh labels that sit beside it. Awake points every atlas-type texture and button at the
 * first material's texture. Start then sets the world, stage and difficulty labels and the
 * unlocked tower and power buttons, either for the normal mode (tipoJuego 0) or for the challenge
 * mode. Update advances the typewriter text of the boss dialogues and the tutorial, and reads
 * keyboard shortcuts for powers. Click handlers hand the actual game work to GameLogic, while
 * Estado (0 towers, 1 powers), NoShow and iterador decide which button groups Hide and ShowPo
 * touch. The tower popup keeps the selected TorreDefensiva in iTorre from ActivarPanel until sell,
 * upgrade or an outside touch clears it, and the win, lose, restart and menu paths all finish by
 * unloading textures and enabling the loading object.
 */
using UnityEngine;
using System.Collections;
using iGUI;

/// <summary>
/// Awake stores this component in a static field that getInstance returns, so only one copy per
/// scene is expected; a second copy would replace the first.
/// </summary>
public class iGUICode_GenericGame : MonoBehaviour 
{
	// create a variable for each object with iGUIItemEvents attached that has no animations.
	//DO NOT TOUCH
	[HideInInspector]
	public iGUILabel labelPowerIndication;
	[HideInInspector]
	public iGUILabel labelMana;
	[HideInInspector]
	public iGUILabel labelFruit;
	[HideInInspector]
	public iGUILabel labelYouWin;
	[HideInInspector]
	public iGUILabel labelHP;
	[HideInInspector]
	public iGUILabel label9;
	[HideInInspector]
	public iGUITextureUV textureUVMiniSalamandra;
	[HideInInspector]
	public iGUITextureUV textureUVMiniAbisal;
	[HideInInspector]
	public iGUITextureUV textureUVMiniPinguino;
	[HideInInspector]
	public iGUITextureUV textureUVMiniSerpiente;
	[HideInInspector]
	public iGUITextureUV textureUVMiniDragon;
	[HideInInspector]
	public iGUITextureUV textureUVMiniTortuga;
	[HideInInspector]
	public iGUITextureUV textureUVMiniGato;
	[HideInInspector]
	public iGUILabel label8;
	[HideInInspector]
	public iGUIButton buttonDragonChallenge;
	[HideInInspector]
	public iGUIButton buttonSalamandraChallenge;
	[HideInInspector]
	public iGUIButton buttonAbisalChallenge;
	[HideInInspector]
	public iGUIButton buttonPinguinoChallenge;
	[HideInInspector]
	public iGUIButton buttonSerpienteChallenge;
	[HideInInspector]
	public iGUIButton buttonTortugaChallenge;
	[HideInInspector]
	public iGUIButton buttonGatoChallenge;
	[HideInInspector]
	public iGUIButton buttonPerroChallenge;
	[HideInInspector]
	public iGUIContainer containerChallenge;
	[HideInInspector]
	public iGUIImage imageProgresTorre;
	[HideInInspector]
	public iGUILabel labelBonus;
	[HideInInspector]
	public iGUIProgressBar progressBarTorre;
	[HideInInspector]
	public iGUIContainer containerOutstanding;
	[HideInInspector]
	public iGUIContainer containerIncredible;
	[HideInInspector]
	public iGUIContainer containerAwesome;
	[HideInInspector]
	public iGUIContainer containerExcellent;
	[HideInInspector]
	public iGUIContainer containerGreat;
	[HideInInspector]
	public iGUIContainer containerGood;
	[HideInInspector]
	public iGUILabel label7;
	[HideInInspector]
	public iGUILabel labelCombo;
	[HideInInspector]
	public iGUIContainer containerAll;
	[HideInInspector]
	public iGUILabel label5;
	[HideInInspector]
	public iGUILabel labelVictori;
	[HideInInspector]
	public iGUILabel labelScoreIniW;
	[HideInInspector]
	public iGUILabel label2;
	[HideInInspector]
	public iGUILabel labelManaW;
	[HideInInspector]
	public iGUILabel labelFruitW;
	[HideInInspector]
	public iGUITextureUV textureUVEs2;
	[HideInInspector]
	public iGUITextureUV textureUVEs1;
	[HideInInspector]
	public iGUITextureUV textureUVMiniPerro;
	[HideInInspector]
	public iGUIContainer containerBestiario;
	[HideInInspector]
	public iGUILabel labelNewScore;
	[HideInInspector]
	public iGUILabel labelMundo;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasPlay;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasNext;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasSkip;
	[HideInInspector]
	public iGUIContainer containerTutorial;
	[HideInInspector]
	public iGUITextureUV textureUVFlecha2;
	[HideInInspector]
	public iGUITextureUV textureUVFlecha1;
	[HideInInspector]
	public iGUIContainer containerDesTutorial;
	[HideInInspector]
	public iGUILabel labelDesTutorial;
	[HideInInspector]
	public iGUIContainer containerGesto;
	[HideInInspector]
	public iGUILabel labelGesto;
	[HideInInspector]
	public iGUIContainer containerBoss;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasBossNo;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasBossYes;
	[HideInInspector]
	public iGUILabel labelBossText;
	[HideInInspector]
	public iGUILabel labelDescripcionDerecha;
	[HideInInspector]
	public iGUILabel labelTipoDerecha;
	[HideInInspector]
	public iGUIContainer containerPopUpInfoIzquierda;
	[HideInInspector]
	public iGUIContainer containerUpgradeVertical;
	[HideInInspector]
	public iGUILabel StartLabel;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasGOno;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasGOyes;
	[HideInInspector]
	public iGUIImage imageWild;
	[HideInInspector]
	public iGUITextureUV textureUV4;
	[HideInInspector]
	public iGUILabel labelFrames;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasSell;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasUpgrade;
	[HideInInspector]
	public iGUITextureUV textureUVMax;
	[HideInInspector]
	public iGUIContainer containerUpgradeHorizontal;
	[HideInInspector]
	public iGUILabel labelNombreAchievement;
	[HideInInspector]
	public iGUILabel label6;
	[HideInInspector]
	public iGUIContainer containerAchievement;
	[HideInInspector]
	public iGUITextureUV textureUVFinalBoss;
	[HideInInspector]
	public iGUITextureUV textureUVAlert;
	[HideInInspector]
	public iGUITextureUV textureUVFinalWave;
	[HideInInspector]
	public iGUIImage imagePremio;
	[HideInInspector]
	public iGUILabel labelTituloPremio;
	[HideInInspector]
	public iGUIContainer containerPanoPremio;
	[HideInInspector]
	public iGUIContainer containerPanoWin;
	[HideInInspector]
	public iGUILabel labelHiScore;
	[HideInInspector]
	public iGUITextureUV textureUVMiniIsla;
	[HideInInspector]
	public iGUITextureUV textureUVMiniAncestral;
	[HideInInspector]
	public iGUITextureUV textureUVMiniFuego;
	[HideInInspector]
	public iGUITextureUV textureUVMiniBosque;
	[HideInInspector]
	public iGUITextureUV textureUVMiniHielo;
	[HideInInspector]
	public iGUIImage imageProgresPoder;
	[HideInInspector]
	public iGUIProgressBar progressBarPoder;
	[HideInInspector]
	public iGUILabel label4;
	[HideInInspector]
	public iGUILabel labelScoreW;
	[HideInInspector]
	public iGUILabel label3;
	/// <summary>
	/// Unlike its neighbours, this label has no HideInInspector attribute, so it appears in the
	/// Inspector.
	/// </summary>
	public iGUILabel labelCastilloW;
	[HideInInspector]
	public iGUILabel labelDifficultyW;
	[HideInInspector]
	public iGUILabel labelStageW;
	[HideInInspector]
	public iGUITextureUV textureUVEstrella3;
	[HideInInspector]
	public iGUITextureUV textureUVEstrella2;
	[HideInInspector]
	public iGUITextureUV textureUVEstrella1;
	[HideInInspector]
	public iGUITextureUV textureUVGatoW;
	[HideInInspector]
	public iGUITextureUV textureUVTortugaW;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasWNrestart;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasWNmenu;
	[HideInInspector]
	public iGUITextureUV textureUV23;
	[HideInInspector]
	public iGUIContainer containerWin;
	[HideInInspector]
	public iGUIImage image4;
	[HideInInspector]
	public iGUITextureUV textureUV21;
	[HideInInspector]
	public iGUIImage image3;
	[HideInInspector]
	public iGUIContainer containerLose;
	[HideInInspector]
	public iGUIImage imageEvilWild;
	[HideInInspector]
	public iGUILabel labelKillsInfo;
	[HideInInspector]
	public iGUILabel labelTowersInfo;
	[HideInInspector]
	public iGUILabel labelWaveInfo;
	[HideInInspector]
	public iGUILabel labelDifficultyinfo;
	[HideInInspector]
	public iGUILabel labelStageInfo;
	[HideInInspector]
	public iGUILabel labelMundoInfo;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasResume;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasRestart;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasMenu;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasStrong;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasWeak;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasFirst;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasLast;
	[HideInInspector]
	public iGUITextureUV textureUV20;
	[HideInInspector]
	public iGUITextureUV textureUV19;
	[HideInInspector]
	public iGUITextureUV textureUV18;
	[HideInInspector]
	public iGUITextureUV textureUV16;
	[HideInInspector]
	public iGUITextureUV textureUV15;
	[HideInInspector]
	public iGUIContainer containerPause;
	[HideInInspector]
	public iGUILabel label1;
	[HideInInspector]
	public iGUIImage imageFondoNegro;
	[HideInInspector]
	public iGUIContainer containerTorres;
	[HideInInspector]
	public iGUIContainer containerPoderes;
	[HideInInspector]
	public iGUILabel labelTipoIzquierda;
	[HideInInspector]
	public iGUILabel labelDescripcionIzquierda;
	[HideInInspector]
	public iGUITextureUV textureUVFuego;
	[HideInInspector]
	public iGUITextureUV textureUVflechas;
	[HideInInspector]
	public iGUITextureUV textureUVSlide;
	[HideInInspector]
	public iGUITextureUV textureUVFrezze;
	[HideInInspector]
	public iGUITextureUV textureUVRayoA;
	[HideInInspector]
	public iGUITextureUV textureUVBazoca;
	[HideInInspector]
	public iGUITextureUV textureUV17;
	[HideInInspector]
	public iGUITextureUV textureUVPoison;
	[HideInInspector]
	public iGUIContainer containerPopUpInfoDerecha;
	[HideInInspector]
	public iGUIContainer containerPauseB;
	[HideInInspector]
	public iGUIContainer containerGame;
	[HideInInspector]
	public iGUIContainer containerTorresPoderes;
	[HideInInspector]
	public iGUITextureUV textureUVLaser;
	[HideInInspector]
	public iGUITextureUV textureUV13;
	[HideInInspector]
	public iGUITextureUV textureUVDragon;
	[HideInInspector]
	public iGUITextureUV textureUVSalamandra;
	[HideInInspector]
	public iGUITextureUV textureUVAbisal;
	[HideInInspector]
	public iGUITextureUV textureUVSerpiente;
	[HideInInspector]
	public iGUITextureUV textureUVTortuga;
	[HideInInspector]
	public iGUITextureUV textureUVGato;
	[HideInInspector]
	public iGUITextureUV textureUVPerro;
	[HideInInspector]
	public iGUIButton buttonAtlasHeal;
	[HideInInspector]
	public iGUIButton buttonAtlasHoyo;
	[HideInInspector]
	public iGUIButton buttonAtlasFuego;
	[HideInInspector]
	public iGUIButton buttonAtlasRayo;
	[HideInInspector]
	public iGUIButton buttonAtlasHielo;
	[HideInInspector]
	public iGUIButton buttonAtlasFlechas;
	[HideInInspector]
	public iGUITextureUV textureUVNextWave;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasPausa;
	[HideInInspector]
	public iGUIButton buttonAtlasTorres;
	[HideInInspector]
	public iGUIButton buttonAtlasPoderes;
	[HideInInspector]
	public iGUIButton buttonAtlasDragon;
	[HideInInspector]
	public iGUIButton buttonAtlasSalamandra;
	[HideInInspector]
	public iGUIButton buttonAtlasAbisal;
	[HideInInspector]
	public iGUIButton buttonAtlasPinguino;
	[HideInInspector]
	public iGUIButton buttonAtlasSerpiente;
	[HideInInspector]
	public iGUIButton buttonAtlasTurtle;
	[HideInInspector]
	public iGUIButton buttonAtlasGato;
	[HideInInspector]
	public iGUIButton buttonAtlasPerro;
	[HideInInspector]
	public iGUIProgressBar progressBarVidaCastillo;
	/// <summary>
	/// Every restart, menu and game-over coroutine disables this root as its last step, after the
	/// loading object has been enabled.
	/// </summary>
	[HideInInspector]
	public iGUIRoot root1;
	
	//Variables
	public GameLogic Logic; //referencia a la funcion de Logic del mapa
	/// <summary>
	/// Index of the power in use. Hide(int) stores it, Show moves that power's sprite back to
	/// OriginalPos, and during a Logic.Evento only BotonesPoderesD[iterador] is shown again.
	/// </summary>
	private int iterador;//bloqueador del primer mana descontado
	public int Mapa;//el mapa actual
	public float  PosicionFinal;//posicion final del Pano
	public GameObject ParticulasWin;//Particulas del WinScreen
	public GameObject ParticulasWild;//particulas de la Secuencia Wild
	public GameObject ParticulasEvilWild;//particulas de la Secuencia EvilWild
	public GameObject Cortina; //no se esta usando esta por pcpia
	public GameObject FTouch;//Referecia al objeto que detecta los toques del Jugador
	public Transform Mensaje;//objeto de Mensaje de inicio
	private SpawnPool PoolMensaje;//referencia al pool de Mensaje de Inicio
	/// <summary>
	/// Overwritten by every CreateMensaje call, so it only ever holds the most recent spawned
	/// label.
	/// </summary>
	private iGUILabel TemporalLabel; //Label temporal para el mensaje de inicio (se le agrega el mensaje desde la propia label).
	/// <summary>
	/// ActivarPanel sets it, and sell, upgrade and Recuadro set it back to null. Refresh,
	/// RefreshPopUp, InfoTorre and the four target buttons check it for null before use.
	/// </summary>
	private TorreDefensiva iTorre; //Torre que se activó en el Boton de la torre
	/// <summary>
	/// Read from Materiales[0] in Awake, so Materiales must be assigned before the scene starts.
	/// </summary>
	private Texture PrimerAtlas; //Primer Atlas del Juego es el de los Botones y el de la musica para cambiar rapidamente.+
	private iGUITextureUV[] ObjetosTexturas;//Lista de todas las TextureUV
	private iGUIButtonAtlas[] ObjetosBotones;//Lista de todos los botones
	/// <summary>
	/// Index into the avatar and attack element arrays for the open popup. DesactivarPopUp disables
	/// the entries at this index and then sets it back to 0.
	/// </summary>
	private int TipoTorre;//variabel auxiliar para poder el Popup del boton de torre
	/// <summary>
	/// Index i matches BotonesTorresD[i] and currentTorres[i]. Start enables only the buttons whose
	/// unlock level has been reached.
	/// </summary>
	public iGUIButton[] BotonesTorres;//Botones de las torres
	public iGUIButton[] BotonesPoderes;//Botones de los poderes
	/// <summary>
	/// Both target arrays need four entries, in the order First, Last, Strong, Weak. The target
	/// buttons, cleanTargets and InfoTorre all use indices 0 to 3.
	/// </summary>
	public iGUIButtonAtlas[] TargetsDerecha;//Botones de los targets del de derecha
	public iGUIButtonAtlas[] TargetsIzquierda;//Botones de los targets del PopUp de la izquierda
	/// <summary>
	/// These element arrays are indexed by the tower's TipoTorre, so each needs one entry per tower
	/// type.
	/// </summary>
	public iGUIElement[] ElementosAtaquesIzquierda;//Ataques del PopUp de la izquierda
	public iGUIElement[] ElementosAvatarsTorresIzquierda;//Avatars del PopUp de la izquierda
	public iGUIElement[] ElementosAtaquesDerecha;//Ataques del PopUp de la derecha
	public iGUIElement[] ElementosAvatarsTorresDerecha;//Avatars del PopUp de la derecha
	/// <summary>
	/// InfoTorre sets it to true when the tower's world x is below 150. True uses
	/// containerPopUpInfoDerecha and TargetsDerecha; false uses the Izquierda container and
	/// TargetsIzquierda.
	/// </summary>
	private bool izquierda;//True si es pop a la izquierda
	/// <summary>
	/// ActivarPanel sets it to either the horizontal or the vertical upgrade container. Recuadro
	/// uses its size for the touch hit test, so it must be set before Recuadro runs.
	/// </summary>
	private iGUIContainer containerUpgrade;//Container para poder gestionar el popUp de la torre
	private iGUIContainer containerPopUpInfo;//Container para poder gestionar el popUp informatico de la torre
	private static iGUICode_GenericGame instance;//instancia stitica de este script
	/// <summary>
	/// Awake assigns the first atlas texture to this material as well.
	/// </summary>
	public Material Descarga; //el Material de descarga dentro del shader
	public iGUILabel MensajeCastillo;//Label que manda los mensajes de poco mana o fruta.
	
	
	//Tutorial
	public bool Tutorial; //si estamo o no en juego del tutorial 
	/// <summary>
	/// While true, Update waits four seconds from the first frame it sees and then presses Next
	/// once, which shows the first lesson.
	/// </summary>
	public bool inicioTutorial; // si esta comenzando el tutorial
	/// <summary>
	/// A value of zero means idle. Otherwise it first holds the start of the four-second wait and
	/// later the time the last tutorial letter was typed.
	/// </summary>
	public float TiempoTutorial; //tiempo de escritura
	public bool PRemioOnce; //para cuando se gana un desbloqueo, si no se ha ganado ninguno aun muestra la pagina completa mas los eventos. en adelante solo enseña las pragrafs
	//Eventos de los textos del tutorial
	private int indexDescripciones; //fase del tutorial
	/// <summary>
	/// Shared by the tutorial and both boss typewriters. Each one resets it to 0 before typing a
	/// new text.
	/// </summary>
	private int indexLetras; //index de las letras que se muestran
	/// <summary>
	/// A value of 0 on the first typing frame makes Update set timeScale to 1 and start the clock.
	/// A value in the future delays the next letter.
	/// </summary>
	private float Tiempo; //control de tiempos
	//Texto Boss (conversacion cn el bosse final
	private bool BoolTextoBoss; //si estamos en la antesala del último enfrentamiento
	private bool PausaTexto; //primera pausa de texto, después de escribir la oferta
	/// <summary>
	/// Index into TextoBoss: 0 and 1 are the opening lines, 2 follows a Yes click and 3 follows a
	/// No click.
	/// </summary>
	private int numeroTexto; //descicion tomado por si ponerio o no
	/// <summary>
	/// Set after text 1 finishes, so the end-of-dialogue branch in Update runs only for text 2 or
	/// text 3.
	/// </summary>
	private bool finTextos; //true cuado todos los textos se acabaron
	//Ocultado
	private bool NoShow; // para esconder todos los botones cuando ocurre alguna accion
	/// <summary>
	/// YieldBoss2 sets it to true. Update then types TextoBoss2 and starts Logic's MatarBoss when
	/// the text is done.
	/// </summary>
	private bool BoolTextoBoss2; //si la evolucion de wild de falso cambiara a true este bool
	//Estados Normales 
	//Controles grupal de Botones
	//Torres;
	public SimpleImage[] BotonesTorresD;
	public SimpleImage[] BotonesPoderesD;
	/// <summary>
	/// Challenge mode and the challenge pause hide entries 0 and 2. HidSho shows or hides all of
	/// them.
	/// </summary>
	public SimpleImage[] BotonesStatic;
	public SimpleImage EstrellaD;
	public SimpleImage TorreD;
	/// <summary>
	/// Entry 0 holds the score and entry 3 the wave. Challenge mode hides entries 0 to 2, and
	/// normal-mode pause copies entry 3 into the pause panel.
	/// </summary>
	public TextMesh[] TextosD; //Labls de "atack","defense", tenerlo separados incluso si se combinaran las labels es mejor tenerlos asi por si se cambia
	/// <summary>
	/// Set by the Poderes and Torres buttons and by CallShortCuts. Hide, ShowPo and DesactivarPopUp
	/// read it to pick the group they act on.
	/// </summary>
	private int Estado; // 0 si estan las torres abajo, 1 si estan los poderes abajo
	/// <summary>
	/// Sent to FTouch with SetGigante when a challenge hero is picked: 0 is the dog, up to 7 for
	/// the dragon.
	/// </summary>
	private int indexGT; // la variable que me indica el indicador de gigante para que este se prenda y apague en tiempo real
	/// <summary>
	/// Unlock level for each tower button. A button is enabled when Logic.CurrentLevel is greater
	/// than or equal to its value.
	/// </summary>
	public int[] currentTorres;
	public int[] currentPoderes;
	public int[] currentHAbilities;
	/// <summary>
	/// Count of unlocked towers. Start moves buttons 0 to IndexTorres-1, so these line up with the
	/// unlocked buttons only when the unlock levels do not decrease from one index to the next.
	/// </summary>
	public int IndexTorres; //el tamaño actual de la lista torres disponibles recibe su valor despues de hacer start
	public int IndexPoderes;//el tamaño actual de la lista Poderes disponibles recibe su valor despues de hacer start
	//Particulas
	public ParticleEmitter ExploEstrella1;
	public ParticleEmitter ExploEstrella2;
	public ParticleEmitter ExploEstrella3;
	public ParticleEmitter ExplosionGrande;
	public ParticleEmitter Shine;
	//Pano
	public Renderer Pano; // el pano que quitara la niebla
	//Managers
	public GameObject[] Managers; // la lista de managers donde se cargaran los materiales
	//valorCambio
	public Vector3 PosicionTorre = Vector3.zero;
	public Vector2 PosicionPantalla = Vector2.zero;
	/// <summary>
	/// Position of the chosen power sprite before Hide(int) moves it. Show puts the sprite back
	/// here.
	/// </summary>
	private Vector3 OriginalPos = Vector3.zero;
	//Texturas challenge
	public iGUITextureUV[] ChallengeHeroes;
	public iGUIButton[] ChallengeBotones;
	public iGUILabel[] ChallengeLabel;
	
	/// <summary>
	/// Start copies the texture of Materiales[1] into this material, so Materiales needs at least
	/// two entries.
	/// </summary>
	public Material LoadMiss; //cuelga tu padre para no borrar la load screen
	public Material[] Materiales;
	
	/// <summary>
	/// Eleven lessons. The typewriter in Update reads entry indexDescripciones-1.
	/// </summary>
	private string[] TextosTutorial = new string[11] { //todos los textos del tutorial
													"Press skip to close the tutorial or next to see the next lesson",
													"Defend the magic castle by placing the heroes on the field",
													"Click a hero's avatar to spawn a hero, move the hero with me mouse and click again to place it on the battlefield",
													"Click a tower to display its menu. You can upgrade it or sell it there. Upgrading it 3 times reaches Wild Mode, unleashing their true power!",
													"Placing your heroes on the red energy spot increaces attack power, while the blue spot increases range",
													"Click this button to select a special power, click again to go back",
													"Use your fruits to buy more towers and mana to use the special powers",
													"This is Castle HP, remember: less damage means more stars",
													"This button pauses the game",
													"This button increases the speed of the game", 
													"Now you are on your own. Develop a strategy and protect the kingdom!"
													};
	/// <summary>
	/// Typed at one character every 0.05 s. The trailing spaces in entries 2 and 3 lengthen the
	/// typing, which delays the branch that runs once the text is finished.
	/// </summary>
	string[] TextoBoss = new string[4] { "You think I'm done? I haven't even started!...","This is your last chance... Join me or face my full power!","MUAHAHAHA, wise choise!        ",
										"Don't forget I was also trained to be a hero! Dark magic makes my Wild Mode stronger than you can even imagine.              "};

										

	/// <summary>
	/// Typed at one character every 0.08 s. The "\n" breaks the line inside the boss label.
	/// </summary>
	string TextoBoss2 = "you beat me this time, but I will \n    .............return!!!                     ";
	//posiciones originales de los botones
	private Vector3[] PosicionesTorres = new Vector3[8];
	private Vector3[] PosicionesPoderes = new Vector3[6];
	/// <summary>
	/// The x of each iGUI button's positionAndSize, captured so the same rightward packing can be
	/// applied to the iGUI buttons.
	/// </summary>
	private float[] FlotantesBotonesTorres = new float[8];
	private float[] FlotantesBotonesPoderes = new float[6];
	private Vector3 ShinePos = Vector3.zero;


	/// <summary>
	/// Runs before Start. It registers the instance and retextures atlas-type elements so that
	/// every one of them shares the texture of Materiales[0].
	/// </summary>
	void Awake()
	{
		instance = this;
		PrimerAtlas = Materiales[0].mainTexture;
		// FindObjectsOfType returns only active, loaded objects, so elements that are inactive at
		// this point keep their own texture.
		ObjetosTexturas = (iGUITextureUV[])FindObjectsOfType(typeof(iGUITextureUV));
		for(int i = 0; i < ObjetosTexturas.Length; i++)
		{
			// TextureType 0 marks elements drawn from the first atlas; elements of any other type
			// keep their assigned texture.
			if(ObjetosTexturas[i].TextureType == 0)
			{
				ObjetosTexturas[i].texture = PrimerAtlas;
			}
		}
		ObjetosBotones = (iGUIButtonAtlas[])FindObjectsOfType(typeof(iGUIButtonAtlas));
		for(int j = 0; j < ObjetosBotones.Length; j++)
		{
			if(ObjetosBotones[j].TextureType == 0)
			{
				ObjetosBotones[j].Normal = PrimerAtlas;
			}
		}
		Descarga.mainTexture = PrimerAtlas;
	}

	public static iGUICode_GenericGame getInstance(){
		return instance;
	}//Sentencia static para poder referenciar los metodos que uso en otros teportjaon, castillo, etc
	

	//INICIALIZACION
	void Start ()
	{
		
		// Normal mode picks the world mini-map and world name from Mapa; Mapa values outside 0 to
		// 4 leave both unset. The challenge mode skips this block.
		if(Logic.tipoJuego == 0 ){//normal
			if(Mapa == 0)
			{
				textureUVMiniBosque.enabled = true;
				labelMundoInfo.label.text = "World : Ancient Forest";
				
				// The tutorial runs only on the first stage of world 0, in normal mode, and when
				// the game is not being resumed.
				if(Logic.NivelMapa == 0 && Logic.Resume == false && Logic.tipoJuego == 0){
					Tutorial = true;
					containerTutorial.enabled = true;
					inicioTutorial = true;
				}
			}
			else if(Mapa == 1)
			{
				textureUVMiniHielo.enabled = true;
				labelMundoInfo.label.text = "World : Frozen Hills";
			}
			else if(Mapa == 2)
			{
				textureUVMiniIsla.enabled = true;
				labelMundoInfo.label.text = "World : Lost Island";
			}
			else if(Mapa == 3)
			{
				textureUVMiniFuego.enabled = true;
				labelMundoInfo.label.text = "World : Volcano Lair";
			}
			else if(Mapa == 4)
			{
				textureUVMiniAncestral.enabled = true;
				labelMundoInfo.label.text = "World : Mystic Land";
			}
		}
		
		// Difficulty values other than 0, 1 and 2 leave the label as authored.
		if(Logic.Difucultad == 0){
			labelDifficultyinfo.label.text = "Difficulty : Easy";
		}else if (Logic.Difucultad == 1){
			labelDifficultyinfo.label.text = "Difficulty : Mediun";
		}else if (Logic.Difucultad == 2){
			labelDifficultyinfo.label.text = "Difficulty : Hard";
		}
		
		// Four stage names per world. For example, Mapa 2 with NivelMapa 1 reads Texts.Mapas[9].
		labelStageInfo.label.text = "Stage: " + Texts.Mapas[(Mapa*4) + Logic.NivelMapa];
		labelStageW.label.text = "''" + Texts.Mapas[(Mapa*4) + Logic.NivelMapa] + "''";
		TextosD[3].text = "Wave: " + Logic.OleadaActual + "/" + Logic.FinalOleada;
		TextosD[0].text = "Score: " + Logic.Puntaje;
		progressBarVidaCastillo.max = Logic.VidaCasIni;
		progressBarVidaCastillo.value = Logic.VidaCastillo;
		// The zero-amount calls spend nothing. The same zero calls are made later whenever the
		// powers or towers bar is shown again.
		Logic.ManaResta(0);
		Logic.Alimento(0);
		// The pool must exist under this name. CreateMensaje spawns from it and relies on this
		// lookup having run.
		PoolMensaje = PoolManager.Pools["PoolMensajes"];
		
		if(Logic.tipoJuego == 0 ){//normal
			// Unlocked towers get their iGUI button enabled and are counted. Locked ones have
			// their sprite hidden and deactivated.
			for(int i = 0; i < BotonesTorresD.Length;i++){
				if(Logic.CurrentLevel >= currentTorres[i]){
					BotonesTorres[i].enabled = true;
					IndexTorres++;
				}else{
					BotonesTorresD[i].Hide();
					BotonesTorresD[i].gameObject.active = false;
				}
			}
			
			for(int i = 0; i < BotonesPoderesD.Length;i++){
				if(Logic.CurrentLevel >= currentPoderes[i]){
					BotonesPoderes[i].enabled = true;
					IndexPoderes++;
				}else{
					BotonesPoderesD[i].Hide();
					BotonesPoderesD[i].gameObject.active = false;
				}
			}
		}else{//challenge
		
			// Challenge mode replaces the tower and power bars with the tower progress bar. The
			// bar starts full at Logic.Retochallenge.
			buttonAtlasPoderes.enabled = false;//la cambio con el indice
			buttonAtlasTorres.enabled = false;//la cambio con el indice
			containerTorres.enabled = false;
			progressBarTorre.enabled = true;
			progressBarTorre.max = Logic.Retochallenge;
			progressBarTorre.value = Logic.Retochallenge;
			imageProgresTorre.enabled = true;
			TextosD[0].renderer.enabled = false;
			TextosD[1].renderer.enabled = false;
			TextosD[2].renderer.enabled = false;
			BotonesStatic[0].Hide();
			containerGame.enabled = false;
			BotonesStatic[1].Hide();
			BotonesStatic[2].Hide();
			containerChallenge.enabled = true;
			// The same HUD labels are renamed for the challenge meaning of each value.
			labelBonus.label.text = "Combo Bonus:";
			labelHP.label.text = "Hero HP:";
			labelFruit.label.text = "Challenge Points:";
			labelMana.label.text = "Extra Fruit:";
			for(int i = 0; i<BotonesTorresD.Length;i++){
				BotonesTorresD[i].Hide();
				BotonesTorresD[i].gameObject.active = false;
			}
			
			for(int i = 0; i < BotonesPoderesD.Length;i++){
				BotonesPoderesD[i].Hide();
				BotonesPoderesD[i].gameObject.active = false;
			}
			
			
			// This nulls the first eight tower and six power sprite slots. IndexTorres and
			// IndexPoderes stay 0 in this branch, so Hide and ShowPo loop over none of them.
			System.Array.Clear(BotonesTorresD,0,8);
			System.Array.Clear(BotonesPoderesD,0,6);
			
			
			
			// The first four challenge heroes are always available. Heroes 4 to 7 unlock above
			// levels 4, 8, 12 and 16. For example, CurrentLevel 10 enables buttons 0 to 5.
			ChallengeBotones[0].enabled = true;
			ChallengeBotones[1].enabled = true;
			ChallengeBotones[2].enabled = true;
			ChallengeBotones[3].enabled = true;
			
			if(Logic.CurrentLevel > 16){
				ChallengeBotones[7].enabled = true;
			}
			
			if(Logic.CurrentLevel > 12){
				ChallengeBotones[6].enabled = true;
			}
			
			if(Logic.CurrentLevel > 8){
				ChallengeBotones[5].enabled = true;
			}
			
			if(Logic.CurrentLevel > 4){
				ChallengeBotones[4].enabled = true;
			}
			
			// Shows a hero's portrait and label only when its button was enabled above.
			for(int i = 0; i < 8; i++){
				if(ChallengeBotones[i].enabled){
					ChallengeHeroes[i].enabled = true;
					ChallengeLabel[i].enabled = true;
				}
			}
		}
		// Records each iGUI button's original x before any repositioning. This runs in both modes.
		for(int i = 0 ; i < BotonesTorres.Length; i++){
			FlotantesBotonesTorres[i] = BotonesTorres[i].positionAndSize.x;
		}
		for(int i = 0 ; i < BotonesPoderes.Length; i++){
			FlotantesBotonesPoderes[i] = BotonesPoderes[i].positionAndSize.x;
		}
		// Sprite positions are captured only when tipoJuego is not 1. The challenge branch nulled
		// the sprite arrays, so these loops would not work on it.
		if(Logic.tipoJuego != 1){
		for(int i = 0 ; i < BotonesTorresD.Length; i++){
			PosicionesTorres[i] = BotonesTorresD[i].transform.position;
		}
		for(int i = 0 ; i < BotonesPoderesD.Length; i++){
			PosicionesPoderes[i] = BotonesPoderesD[i].transform.position;
		}
		}
		// Packs the unlocked buttons into the rightmost slots. With IndexTorres 3 and 8 slots,
		// button 0 takes slot 5, button 1 slot 6 and button 2 slot 7.
		for(int i = 0 ; i < IndexTorres; i++){
			BotonesTorresD[i].transform.position = PosicionesTorres[PosicionesTorres.Length - (IndexTorres - i)];
			BotonesTorres[i].setX(FlotantesBotonesTorres[FlotantesBotonesTorres.Length - (IndexTorres - i)]);
		}
		for(int i = 0 ; i < IndexPoderes; i++){
			BotonesPoderesD[i].transform.position = PosicionesPoderes[PosicionesPoderes.Length - (IndexPoderes - i)];
			BotonesPoderes[i].setX(FlotantesBotonesPoderes[FlotantesBotonesPoderes.Length - (IndexPoderes - i)]);
		}
		
		
		// Normal mode starts with the tower bar (Estado 0), so the power sprites are hidden. The
		// challenge mode hides the wave text and the star instead.
		if(Logic.tipoJuego == 0){
			for(int i = 0; i < BotonesPoderesD.Length; i++){
				BotonesPoderesD[i].Hide();
			}
			Pano.enabled = false;
		}else{
			TextosD[3].renderer.enabled = false;
			EstrellaD.Hide();
		}
		TorreD.Hide();
		Logic.Alimento(0);
		// On stage index 3, the shine and explosion emitters are moved to a fixed point.
		if(Logic.NivelMapa == 3){
			ShinePos.x = 0;
			ShinePos.y = 0;
			ShinePos.z = -6.11f;
			Shine.transform.position = ShinePos;
			ExplosionGrande.transform.position = ShinePos;
		}
		// Scales this source's volume by the global effects volume each time Start runs.
		audio.volume = audio.volume * GameLogic.VolumeEfectos;
		LoadMiss.mainTexture = Materiales[1].mainTexture;
	}



	//ACTUALIZACIONES
	void Update ()
	{
				
		 //texto de la escritura del texto inicial del Boss
		 if(BoolTextoBoss){//inicio
			// The first typing frame forces normal speed and starts the clock, so the typewriter
			// runs even if the game was sped up or paused.
			if(Tiempo  == 0 ){//si el tiempo  es 0
				Time.timeScale = 1; 
				Tiempo = Time.time; //igualamos el t2 al tiempo
			}else if(Time.time - Tiempo > 0.05f && PausaTexto == false){//si aun no se ha pasado el tiempo de escritura y el tiempo actual - el tiempo guardado (t2) es mayor qie 0.25f
				// On the first tick indexLetras is 0, so the label is set to an empty string.
				labelBossText.label.text = TextoBoss[numeroTexto].Substring(0,indexLetras); //le agregamos la fase como texto
				indexLetras++; //sumamos el index de la o las letras desplegadas
				Tiempo = Time.time; // igualamos el tiempo a t2 para reiniciar el proceso
				if(indexLetras >= TextoBoss[numeroTexto].Length){ //si ese index es igual o pasa el largo de la frase capturada en la fase actual
					indexLetras = 0; //las letras se reinician para la siguiente fase del texto
					// Reached only after text 1 set finTextos, so numeroTexto here is 2 or 3.
					if(finTextos){ //si es el fin del los textos
						BoolTextoBoss = false;
						// After the No text, control, the game container and the HUD return, and
						// the boss starts its attack. After the Yes text, Logic runs EvilTorres
						// instead.
						if(numeroTexto == 3){// si es el ultimo texto
							Logic.funcion.enabled = true; // activa el control desde el inicio
							containerGame.enabled = true;
							Logic.BigBoss.No(); //manda a iniciar el ataque
							HidSho(1);//muestra los datos de arriba incluso de los botones pero esconde a las torres y poderes.
							ShowPo();//muestra los poderes o las torres de abajo
							labelBossText.label.text = string.Empty;
						}else if(numeroTexto == 2){//si es el ante ultimo texto entonces llama a la decicion que tomo
							Logic.StartCoroutine("EvilTorres"); //llamada de causar efecto de la decicion tomada.
						}
						containerBoss.enabled = false; // desactiva el container donde esta toda la informacion
						// This send uses the default option, so it expects a receiver on
						// SalidaBoss. The second boss text's send at the end of its branch uses
						// DontRequireReceiver.
						Logic.SalidaBoss.SendMessage("SetOcultar"); //manda a llamar el mensaje de que ya no es necesario el castillo y puede salir
						
					}
					// Setting Tiempo three seconds ahead makes Time.time - Tiempo negative, so the
					// first letter of text 1 waits about 3.05 s.
					if(numeroTexto == 0){ //si estamos en la primera fase entonces cambiamos a la siguiente texto
						numeroTexto = 1; 
						Tiempo = Time.time + 3; // ponemos un tiempo de espera entre texto y texto
					}else if(numeroTexto == 1){ // la pausa del texto cuadno se le ofrece al jugador tomar la oferta
						PausaTexto = true; // activa la pausa
						finTextos = true; //activa el fin de los textos
						buttonAtlasBossNo.enabled = true; // enciende los botones
						buttonAtlasBossYes.enabled = true; // enciende los botones
					}
				}
			}
		 }
		 // The closing boss line uses the same typewriter at 0.08 s per character. YieldBoss2 has
		 // already set Tiempo to a nonzero time, so the zero branch is skipped.
		 if(BoolTextoBoss2){
			if(Tiempo  == 0 ){//si el tiempo  es 0
				Time.timeScale = 1; 
				Tiempo = Time.time; //igualamos el t2 al tiempo
			}else if(Time.time - Tiempo > 0.08f){//si aun no se ha pasado el tiempo de escritura y el tiempo actual - el tiempo guardado (t2) es mayor qie 0.25f
				labelBossText.label.text = TextoBoss2.Substring(0,indexLetras); //le agregamos la fase como texto
				indexLetras++; //sumamos el index de la o las letras desplegadas
				Tiempo = Time.time; // igualamos el tiempo a t2 para reiniciar el proceso
				
				if(indexLetras >= TextoBoss2.Length){ //si ese index es igual o pasa el largo de la frase capturada en la fase actual
					indexLetras = 0; //las letras se reinician para la siguiente fase del texto
					BoolTextoBoss2 = false;
					// Both coroutines are started by name on Logic, so they run on that component
					// and not on this one.
					Logic.StartCoroutine("MatarBoss");
					Logic.SalidaBoss.SendMessage("SetOcultar",SendMessageOptions.DontRequireReceiver); //manda a llamar el mensaje de que ya no es necesario el castillo y puede salir
					containerBoss.enabled = false; // desactiva el container donde esta toda la informacion
				}
			}
		 }
		//segmento del tutorial
		if(Tutorial == true){
			
			// The four-second delay before the first lesson is measured from the first Update in
			// which the tutorial is active.
			if(inicioTutorial == true){ //hacer el movimietno hacia abajo del pop del tutorial
				if(TiempoTutorial == 0){
				TiempoTutorial = Time.time;
				}else if(Time.time - TiempoTutorial > 4){
					buttonAtlasNext_Click(buttonAtlasNext);
					inicioTutorial = false;
				}
			}
			
			// Types the current lesson at one character every 0.025 s. For a 60-character lesson
			// the label reaches all 60 characters, then indexLetras 61 passes the length and sets
			// TiempoTutorial to 0, which stops typing.
			if((TiempoTutorial != 0) && indexDescripciones > 0){
				if(Time.time - TiempoTutorial >  0.025f){//aumenta las letras dependiendo el indexDescripciones
					labelDesTutorial.label.text = TextosTutorial[indexDescripciones-1].Substring(0,indexLetras);
					indexLetras++;
					TiempoTutorial = Time.time;
					if(indexLetras > TextosTutorial[indexDescripciones-1].Length){
						TiempoTutorial = 0;
						indexLetras = 0;
					}
				}
			}
		}
		// Keyboard shortcuts for powers, in normal mode and while playing, each only when its
		// power button is enabled. q, w, e, a, s and d map to powers 0 to 5; the last argument
		// picks the gesture hint.
		if(Logic.tipoJuego == 0 && Logic.Playing){//llamado de cheats
			if(Input.GetKeyDown("q")&& BotonesPoderes[0].enabled){//flechas
				CallShortCuts("PFlechas",0,1);
			}
			if(Input.GetKeyDown("w")&& BotonesPoderes[1].enabled){//Heal
				// The empty event name makes CallShortCuts run the heal path, which only calls
				// Hide(1).
				CallShortCuts("",1,0);
			}
			if(Input.GetKeyDown("e")&& BotonesPoderes[2].enabled){//Frezze
				CallShortCuts("PFrezze",2,0);
			}
			if(Input.GetKeyDown("a")&& BotonesPoderes[3].enabled){//Rayo
				CallShortCuts("PRayo",3,0);
			}
			if(Input.GetKeyDown("s")&& BotonesPoderes[4].enabled){//Fuego
				CallShortCuts("PFire",4,2);
			}
			if(Input.GetKeyDown("d")&& BotonesPoderes[5].enabled){//hoyo
				CallShortCuts("PAnegro",5,1);
			}
		}
	}
	
	
	//Botones
	//Play
	public void buttonAtlasPlay_Click(iGUIButtonAtlas caller)// Ctrl + R para cambiar cualquier Click_Up por Click o Cualquier otro.
	{
		// Toggles between normal and double speed. Any speed other than 1, such as 0 while paused,
		// is set back to 1. The opacity marks the fast state.
		audio.Play();
	    if(Time.timeScale == 1)
		{
			Time.timeScale = 2;
			buttonAtlasPlay.opacity = 1;
		}
		else
		{
			Time.timeScale = 1;
			buttonAtlasPlay.opacity = 0;
		}
	}


	//CommonButtons
	//Hide
	public void Hide(){
		// Hides the group in use: the first IndexTorres tower sprites and the star when Estado is
		// 0, otherwise the first IndexPoderes power sprites and the tower icon.
		if(Estado == 0){
			for(int i = 0; i < IndexTorres; i++)
			{
				BotonesTorresD[i].Hide();
			}
		EstrellaD.Hide();	
		}else{
			for(int i = 0; i < IndexPoderes; i++)
			{
				BotonesPoderesD[i].Hide();
			}
			TorreD.Hide();
		}
	}
	/// <summary>
	/// An Est of 0 hides the static sprites and every TextMesh label. Any other value shows them
	/// all again.
	/// </summary>
	public void HidSho(int Est){
		if(Est == 0){
			for(int i = 0; i < BotonesStatic.Length; i++)
			{
				BotonesStatic[i].Hide();
			}
			for(int i = 0; i < TextosD.Length; i++){
				TextosD[i].renderer.enabled = false;
			}
		}else{
			for(int i = 0; i < BotonesStatic.Length; i++)
			{
				BotonesStatic[i].Show();
			}
			for(int i = 0; i < TextosD.Length; i++){
				TextosD[i].renderer.enabled = true;
			}
		}
	}
	/// <summary>
	/// Reverse of Hide, skipped after a win or loss (NoShow). It ends with the same zero-amount
	/// Alimento or ManaResta call that the matching bar switch makes.
	/// </summary>
	public void ShowPo(){
		if(!NoShow){
			if(Estado == 0){
				for(int i = 0; i < IndexTorres; i++)
				{
					BotonesTorresD[i].Show();
				}
			EstrellaD.Show();
			Logic.Alimento(0);
			}else{
				for(int i = 0; i < IndexPoderes; i++)
				{
					BotonesPoderesD[i].Show();
				}
				
				TorreD.Show();
				Logic.ManaResta(0);
			}
		}
	}
	
	//BotonesPerro
	public void buttonAtlasPerro_ClickUp(iGUIButton caller)
	{
		// Tower buttons only act while Logic.colocar is true. Button k calls SpawnTorre(k) and
		// sets indexPrecios to k, with the dog as 0 and up to 7 for the dragon. SpawnTorre runs
		// before indexPrecios is updated.
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(0);
			Logic.indexPrecios = (int)0;
		}
	}//torre1
	public void buttonAtlasGato_ClickUp(iGUIButton caller)
	{
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(1);
			Logic.indexPrecios = (int)1;
		}
	}//torre2
	public void buttonAtlasTurtle_ClickUp(iGUIButton caller)
	{
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(2);
			Logic.indexPrecios = (int)2;
		}
	}//Torre3
	public void buttonAtlasSerpiente_ClickUp(iGUIButton caller)
	{
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(3);
			Logic.indexPrecios = (int)3;
		}
	}//Torre4
	public void buttonAtlasPinguino_ClickUp(iGUIButton caller)
	{ 
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(4);
			Logic.indexPrecios = (int)4;
		}
	}//Torre5
	public void buttonAtlasAbisal_ClickUp(iGUIButton caller)
	{
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(5);
			Logic.indexPrecios = (int)5;
		}
	}//Torre6
	public void buttonAtlasSalamandra_ClickUp(iGUIButton caller)
	{
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(6);
			Logic.indexPrecios = (int)6;
		}
	}//Torre7
	public void buttonAtlasDragon_ClickUp(iGUIButton caller)
	{
		if(Logic.colocar)
		{
		    audio.Play();
			Logic.SpawnTorre(7);
			Logic.indexPrecios = (int)7;
		}
	}//Torre8
	
	/// <summary>
	/// Switches the bottom bar to powers. While a power event is running, only the active power's
	/// sprite (iterador) is shown, so the shrunk button stays alone in its slot.
	/// </summary>
	public void buttonAtlasPoderes_ClickUp(iGUIButton caller)
	{
		audio.Play();
		
		containerPoderes.enabled = true;
		containerTorres.enabled = false;
		buttonAtlasPoderes.enabled = false;
		buttonAtlasTorres.enabled = true;
		for(int i = 0; i < BotonesTorresD.Length; i++){
			BotonesTorresD[i].Hide();
		}
		EstrellaD.Hide();
		if(!Logic.Evento){
		for(int i = 0; i < BotonesPoderesD.Length; i++){
			BotonesPoderesD[i].Show();
		}
		}else{
			// iterador holds the power chosen in Hide(int), so this shows the same sprite that
			// Hide(int) kept visible.
			BotonesPoderesD[iterador].Show();
		}
		TorreD.Show();
		Logic.ManaResta(0);
		Estado = 1;
	}
	/// <summary>
	/// Switches back to towers. It loops over the full sprite array, not just IndexTorres, and
	/// refreshes with AlimentoResta(0), whereas ShowPo uses Alimento(0).
	/// </summary>
	public void buttonAtlasTorres_ClickUp(iGUIButton caller)
	{
		audio.Play();
		
		containerTorres.enabled = true;
		containerPoderes.enabled = false;
		buttonAtlasTorres.enabled = false;
		buttonAtlasPoderes.enabled = true;
		for(int i = 0; i < BotonesPoderesD.Length; i++){
			BotonesPoderesD[i].Hide();
		}
		TorreD.Hide();
		for(int i = 0; i < BotonesTorresD.Length; i++){
			BotonesTorresD[i].Show();
		}
		EstrellaD.Show();
		Logic.AlimentoResta(0);
		Estado = 0;
	}
	

	//BotonesPoder
	void CallShortCuts(string evento, int hide,int gescall){
		// With an event name, the shortcut first switches the bar to powers exactly as the Poderes
		// button does, then starts the power and its gesture hint. An empty name is the heal,
		// which only calls Hide.
		audio.Play();
			if(evento != string.Empty){
				containerPoderes.enabled = true;
				containerTorres.enabled = false;
				buttonAtlasPoderes.enabled = false;
				buttonAtlasTorres.enabled = true;
				for(int i = 0; i < BotonesTorresD.Length; i++){
					BotonesTorresD[i].Hide();
				}
				EstrellaD.Hide();
				if(!Logic.Evento){
				for(int i = 0; i < BotonesPoderesD.Length; i++){
					BotonesPoderesD[i].Show();
				}
				}else{
					BotonesPoderesD[iterador].Show();
				}
				TorreD.Show();
				Logic.ManaResta(0);
				Estado = 1;	
				// ClaseEvento must be set before Hide(hide) marks Logic.Evento, so the game logic
				// knows which power the event is.
				Logic.ClaseEvento = evento;
				Hide(hide);
				GestoCall(gescall);	
			}else{
				Hide(hide);
			}
	}

	/// <summary>
	/// Each power button sets its event name, starts the power through Hide with its index, and
	/// shows a gesture hint: arrows 0/1, ice 2/0, lightning 3/0, fire 4/2, hole 5/1. The keyboard
	/// shortcuts use the same pairs.
	/// </summary>
	public void buttonAtlasFlechas_ClickUp(iGUIButton caller)
	{
		audio.Play();
		Logic.ClaseEvento = "PFlechas";
		Hide(0);
		GestoCall(1);//llamada de gestos
	}
	public void buttonAtlasHielo_ClickUp(iGUIButton caller)
	{
		audio.Play();
		Logic.ClaseEvento = "PFrezze";
		Hide(2);
		GestoCall(0);
	}
	public void buttonAtlasRayo_ClickUp(iGUIButton caller)
	{
		audio.Play();
		Logic.ClaseEvento = "PRayo";
		Hide(3);
		GestoCall(0);
	}
	public void buttonAtlasFuego_ClickUp(iGUIButton caller)
	{
		audio.Play();
		Logic.ClaseEvento = "PFire";
		Hide(4);
		GestoCall(2);
	}
	public void buttonAtlasHoyo_ClickUp(iGUIButton caller)
	{
		audio.Play();
		Logic.ClaseEvento = "PAnegro";
		Hide(5);
		GestoCall(1);
	}
	/// <summary>
	/// Heal has no event name or gesture. Hide(1) applies it at once.
	/// </summary>
	public void buttonAtlasHeal_ClickUp(iGUIButton caller)
	{
		audio.Play();
		Hide(1);
	}
	
	//outside
	public void Hide(int index)
	{
		// Any index other than 1 starts a targeted power, but only while playing. It charges
		// PrecioPoderes[index], flags the event, disables every unlocked power button and keeps
		// only the chosen sprite, shrunk by ActDes.
		if(index != 1)
		{
			if(Logic.Playing){
				iterador = index;
				progressBarPoder.enabled = true;
				imageProgresPoder.enabled = true;
				Logic.ManaResta(Logic.PrecioPoderes[iterador]);
				Logic.Evento = true;
				Logic.PoderActivado = true;
				for(int i = 0; i < IndexPoderes; i++)
				{
					BotonesPoderes[i].enabled = false;
					if(i != index){
						 BotonesPoderesD[i].Hide();
					}else{
						// The position is saved before ActDes and before the move below, so Show
						// can restore it.
						OriginalPos = BotonesPoderesD[i].transform.position;
						BotonesPoderesD[i].ActDes(0.174f);
					}
					
					// On the last unlocked slot, the chosen sprite takes that slot's position.
					// With IndexPoderes 4 and index 2, sprite 2 moves to where sprite 3 was;
					// sprite 3 itself is hidden.
					if(i == IndexPoderes - 1){
						BotonesPoderesD[index].transform.position = BotonesPoderesD[i].transform.position;
					}
				}
			}
		}else{
			// Heal works only below full health, so nothing is charged at full HP. Example:
			// VidaCasIni 100, ArrayHabilidades[0] 0.25 and VidaCastillo 90 gives 115, which is
			// clamped to 100.
			if(Logic.VidaCastillo < Logic.VidaCasIni){
			Logic.VidaCastillo = Mathf.Clamp((Logic.VidaCastillo + (Logic.VidaCasIni* Logic.ArrayHabilidades[0])),0,Logic.VidaCasIni);
			Logic.Damage(0);
			Logic.Efectos.clip = Logic.LogicSounds[10];
			Logic.Efectos.Play();
			Logic.Efectos.loop = false;
			Logic.Fix.SetActiveRecursively(true);
			iterador = index;
			// Heal finishes at once. Evento is cleared and the power buttons are never disabled,
			// so Show is not needed afterwards.
			Logic.Evento = false;
			Logic.HumoCastillo.gameObject.active = false;
			Logic.ManaResta(Logic.PrecioPoderes[iterador]);
			// The Fix object is shown for 2.2 s. DesFix hides it again, by name, so a second heal
			// within that time starts another timer alongside the first.
			StartCoroutine("DesFix");
			}
		}
		
	}
	
	public System.Collections.IEnumerator DesFix(){
		yield return new WaitForSeconds(2.2f);
		Logic.Fix.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Ends a targeted power: hides the power progress display, restores the bar and moves the used
	/// sprite back from the last slot. All of this is skipped after a win or loss.
	/// </summary>
	public void Show()
	{
		if(!NoShow){
			progressBarPoder.enabled = false;
			imageProgresPoder.enabled = false;
			ShowPo();
			BotonesPoderesD[iterador].transform.position = OriginalPos;
			Logic.ManaResta(0);
		}
	}
	
	
	/// <summary>
	/// Bound to button-down. A press while the pause container is already enabled is ignored. The
	/// bestiary is saved before the game stops.
	/// </summary>
	public void buttonAtlasPausa_ClickDown(iGUIButtonAtlas caller)
	{
		if(!containerPause.enabled){
		Logic.SaveBestiario();
		audio.Play();
		Logic.Playing = false;
		containerGame.enabled = false;
		containerTutorial.enabled = false;
		imageFondoNegro.enabled = true;
		imageFondoNegro.enableAnimation[0].act(imageFondoNegro);
		containerPause.enabled = true;
		containerPause.enableAnimation[0].act(containerPause);
		containerPause.enableAnimation[1].act(containerPause);
		// With timeScale 0, any WaitForSeconds in scaled time stalls until Resume or a menu button
		// sets the scale back.
		Time.timeScale = 0;
		buttonAtlasPausa.opacity = 1;
		if(Logic.tipoJuego == 0){
		//actualizar data del pause
		labelWaveInfo.label.text = TextosD[3].text;
		labelTowersInfo.label.text = "Towers : "+ Logic.Torres.Count;
		labelKillsInfo.label.text = "Kills : "+ Logic.KillsCount;
		Logic.funcion.enabled = false;
		// Recuadro is handed the viewport origin as if it were a touch. It is only called when a
		// tower is selected, because it uses iTorre.
		if(iTorre != null)
		{
		Recuadro(Vector2.zero);
		}
		HidSho(0);
		Hide();
		}else{
		(Camera.mainCamera).SendMessage("Stop");
			labelWaveInfo.enabled = false;
			labelTowersInfo.enabled = false;
			labelKillsInfo.enabled = false;
			TextosD[0].renderer.enabled = false;
			BotonesStatic[0].Hide();
			BotonesStatic[2].Hide();
		}
		}
		
	}
	
	/// <summary>
	/// Disables the game logic and drops texture and audio references from the level's materials
	/// and managers before forcing a collection.
	/// </summary>
	public void Unload(){
		Logic.enabled = false;
		
		Logic.Plano.renderer.material.mainTexture = null;
		Logic.CastilloSprite.renderer.material.mainTexture = null;
		Logic.CastilloSprite2.renderer.material.mainTexture = null;
		Logic.audio.clip = null;
		Logic.AbientacionParticulas = null;
		for(int i = 0; i < Managers.Length; i++){
			Managers[i].renderer.material.mainTexture = null;
		}
		System.GC.Collect();
	}
	public System.Collections.IEnumerator buttonAtlasMenu_Click(iGUIButtonAtlas caller)
	{
		containerTutorial.enabled = false;
		Logic.MutearEnemigos();
		Logic.terminarSonido = true;
		audio.Play();
		// Resetting timeScale before the wait matters: WaitForSeconds counts scaled time, so from
		// the pause menu (scale 0) the one-second wait would never end.
		Time.timeScale = 1;
		yield return new WaitForSeconds(1);
		(Logic.Camara.transform.GetComponent(typeof(Camara)) as Camara).enabled = false;
		Logic.Camara.isOrthoGraphic = false;
		Logic.Camara.transform.position = new Vector3(2000,400,400);
		Logic.Camara.transform.eulerAngles = new Vector3(0,0,0);
		Unload();
		// The loading object receives the world index and a Nivel target: 1 from normal mode, 3
		// from challenge; restart paths use 2.
		Logic.ObjetoLoading.IndexRandom = Mapa;
		Logic.ObjetoLoading.GameRootLoading.enabled = true;
		Logic.ObjetoLoading.enabled = true;
		if(Logic.tipoJuego == 0){
		Logic.ObjetoLoading.Nivel = 1;
		}else{
		Logic.ObjetoLoading.Nivel = 3;
		}
		root1.enabled = false;
		
	}
	
	public System.Collections.IEnumerator buttonAtlasRestart_Click(iGUIButtonAtlas caller)
	{
		Logic.MutearEnemigos();
		Logic.terminarSonido = true;
		audio.Play();
		// The loading fields and the cleared ResumeGame key are set before the wait; the camera
		// and unload steps come after it, as in the menu path.
		Logic.ObjetoLoading.IndexRandom = Mapa;
		Logic.ObjetoLoading.Nivel = 2;
		PlayerPrefs.SetInt("ResumeGame",0);
		Time.timeScale = 1;
		containerTutorial.enabled = false;
		yield return new WaitForSeconds(1);
		(Logic.Camara.transform.GetComponent(typeof(Camara)) as Camara).enabled = false;
		Logic.Camara.isOrthoGraphic = false;
		Logic.Camara.transform.position = new Vector3(2000,400,400);
		Logic.Camara.transform.eulerAngles = new Vector3(0,0,0);
		Unload();
		Logic.ObjetoLoading.GameRootLoading.enabled = true;
		Logic.ObjetoLoading.enabled = true;
		root1.enabled = false;
	}

	public void buttonAtlasResume_Click(iGUIButtonAtlas caller)
	{
		audio.Play();
		containerPause.enabled = false;
		Time.timeScale = 1;
		buttonAtlasPlay.opacity = 0;
		buttonAtlasPausa.opacity = 0;
		imageFondoNegro.disableAnimation[0].act(imageFondoNegro);
		containerPause.disableAnimation[0].act(containerPause);
		containerPause.disableAnimation[1].act(containerPause);
		containerGame.enabled = true;
		
		// In normal mode, Playing comes back only if Logic is still in the Play control state, and
		// the tutorial reappears only if it has not finished.
		if(Logic.tipoJuego == 0){
			if(Logic.stateJ == GameLogic.ControlState.Play){
			Logic.Playing = true;
			}
			
			if(Tutorial == true){
			containerTutorial.enabled = true;
			}
			
			Logic.funcion.enabled = true;
			HidSho(1);
			ShowPo();
		}else{
			Logic.Playing = true;
			TextosD[0].renderer.enabled = true;
			BotonesStatic[0].Show();
			BotonesStatic[2].Show();
		}
	}

	
	//WinMenu
	public void PremioCall(){
		StartCoroutine("Premio");
	}
	
	/// <summary>
	/// Swaps the win panel for the prize panel. The intro animations run only on elements that are
	/// already enabled. After 0.2 s a burst and sound start; the burst stops 0.2 s later while
	/// Shine keeps emitting.
	/// </summary>
	public IEnumerator Premio(){
		containerPanoWin.enabled = false;
		containerPanoPremio.enabled = true;
		buttonAtlasWNrestart.enabled = true;
		buttonAtlasWNmenu.enabled = true;
		if(imagePremio.enabled){
		imagePremio.enableAnimation[0].act(imagePremio);
		}
		if(labelMundo.enabled){
			labelMundo.enableAnimation[0].act(labelMundo);
		}
		yield return new WaitForSeconds(0.2f);
		Logic.Efectos2.Play();
		ExplosionGrande.emit = true;
		Shine.emit = true;
		yield return new WaitForSeconds(0.2f);
		ExplosionGrande.emit = false;
	}
	
	/// <summary>
	/// NoShow is set first so that nothing brings the bars back during the victory. Win shows the
	/// results four seconds later.
	/// </summary>
	public void WinCall(){
		NoShow = true;
		containerAll.enabled = false;
		Time.timeScale = 1;
		if(Logic.tipoJuego != 0){
		textureUVEs2.enabled = false;
		textureUVEs1.enabled = false;
		}
		buttonAtlasPausa.enabled = false;
		buttonAtlasPlay.enabled = false;
		containerTorresPoderes.enabled = false;
		ParticulasWin.SetActiveRecursively(true);
		labelVictori.enabled = true;//activa la animacion de victoria.
		labelVictori.enableAnimation[0].act(labelVictori);
		//esperar tiempo y mostrar resultados
		StartCoroutine("Win");
	}
	
	/// <summary>
	/// A two-second fallback. It repeats WinCall only if ParticulasWin is still inactive, so after
	/// a WinCall it does nothing.
	/// </summary>
	public IEnumerator SegWinCall(){
		yield return new WaitForSeconds(2.0f);
		if(!ParticulasWin.active){
		NoShow = true;
		containerAll.enabled = false;
		Time.timeScale = 1;
		if(Logic.tipoJuego != 0){
		textureUVEs2.enabled = false;
		textureUVEs1.enabled = false;
		}
		buttonAtlasPausa.enabled = false;
		buttonAtlasPlay.enabled = false;
		containerTorresPoderes.enabled = false;
		ParticulasWin.SetActiveRecursively(true);
		labelVictori.enabled = true;//activa la animacion de victoria.
		labelVictori.enableAnimation[0].act(labelVictori);
		//esperar tiempo y mostrar resultados
		
		StartCoroutine("Win");
		}
	}
	
	/// <summary>
	/// After four seconds, swaps the game HUD for the win container, the fog plane and the two hero
	/// animations.
	/// </summary>
	public System.Collections.IEnumerator Win(){
		yield return new WaitForSeconds(4);
		Hide();
		HidSho(0);
		containerGame.enabled = false;
		labelVictori.enabled = false;
		containerWin.enabled = true;
		Pano.enabled = true;
		textureUVGatoW.enabled = true;
		textureUVGatoW.enableAnimation[0].act(textureUVGatoW);
		textureUVTortugaW.enabled = true;
		textureUVTortugaW.enableAnimation[0].act(textureUVTortugaW);
		
	}

	/// <summary>
	/// Reveals stars in steps of 0.2 s. An even step shows the next star and then starts its burst
	/// and sound; the odd step after it stops the burst. Three stars take six steps, or 1.2 s. A
	/// star count outside the handled values skips to the final wait.
	/// </summary>
	public System.Collections.IEnumerator NewEstrellas(){ // parte de las estrellas como encajan
		if(Logic.tipoJuego == 0){
		if(Logic.CastilloEstrellas == 3){//aparue la tercera
			for(int i = 0; i < 6; i++){
				if(i == 0){//aparece la primera
					textureUVEstrella1.enabled = true;
					textureUVEstrella1.enableAnimation[0].act(textureUVEstrella1);
				}else if(i == 2){//aparece la segunda
					textureUVEstrella2.enabled = true;
					textureUVEstrella2.enableAnimation[0].act(textureUVEstrella2);
				}else if (i == 4){//aparece la tercera
					textureUVEstrella3.enabled = true;
					textureUVEstrella3.enableAnimation[0].act(textureUVEstrella3);
				}
				yield return new WaitForSeconds(0.2f);
				if(i == 0){ // aparece la explosion de la primera
					ExploEstrella1.emit = true;
					// Efectos2's volume is multiplied by 3 on each call of this method, before the
					// first star's sound.
					Logic.Efectos2.volume*=3;
					Logic.Efectos2.clip = Logic.LogicSounds[2];
					Logic.Efectos2.Play();
				}else if(i == 1){//desaperece la explosion de la primera
					ExploEstrella1.emit = false;
				}else if(i == 2){//aparece la explosion de la segunda
					ExploEstrella2.emit = true;
					Logic.Efectos2.clip = Logic.LogicSounds[3];
					Logic.Efectos2.Play();
				}else if(i == 3){//desaparece la explosion de la segunda
					ExploEstrella2.emit = false;
				}else if(i == 4){//aparece la explosion de la tercera
					ExploEstrella3.emit = true;
					Logic.Efectos2.clip = Logic.LogicSounds[4];
					Logic.Efectos2.Play();
				}else if(i == 5){//desaparece la explosion de la tercera
					ExploEstrella3.emit = false;
				}
			}
		}else if(Logic.CastilloEstrellas == 2){
			for(int i = 0; i < 4; i++){
				if(i == 0){
					textureUVEstrella1.enabled = true;
					textureUVEstrella1.enableAnimation[0].act(textureUVEstrella1);
				}else if(i == 2){
					textureUVEstrella2.enabled = true;
					textureUVEstrella2.enableAnimation[0].act(textureUVEstrella2);
				}
				yield return new WaitForSeconds(0.2f);
				if(i == 0){
					ExploEstrella1.emit = true;
					Logic.Efectos2.volume*=3;
					Logic.Efectos2.clip = Logic.LogicSounds[2];
					Logic.Efectos2.Play();
				}else if(i == 1){
					ExploEstrella1.emit = false;
				}else if(i == 2){
					ExploEstrella2.emit = true;
					Logic.Efectos2.clip = Logic.LogicSounds[3];
					Logic.Efectos2.Play();
				}else if(i == 3){
					ExploEstrella2.emit = false;
				}
			}
		}else if(Logic.CastilloEstrellas == 1){
			for(int i = 0; i < 2; i++){
				if(i == 0){
					textureUVEstrella1.enabled = true;
					textureUVEstrella1.enableAnimation[0].act(textureUVEstrella1);
				}
				yield return new WaitForSeconds(0.2f);
				if(i == 0){
					ExploEstrella1.emit = true;
					Logic.Efectos2.volume*=3;
					Logic.Efectos2.clip = Logic.LogicSounds[2];
					Logic.Efectos2.Play();
				}else if(i == 1){
					ExploEstrella1.emit = false;
				}
			}
		}
		}else{
		// In challenge mode, a single star is drawn in the middle slot (Estrella2).
		if(Logic.CastilloEstrellas == 1){
			for(int i = 0; i < 2; i++){
				if(i == 0){
					textureUVEstrella2.enabled = true;
					textureUVEstrella2.enableAnimation[0].act(textureUVEstrella2);
				}
				yield return new WaitForSeconds(0.2f);
				if(i == 0){
					ExploEstrella2.emit = true;
					Logic.Efectos2.volume*=3;
					Logic.Efectos2.clip = Logic.LogicSounds[2];
					Logic.Efectos2.Play();
				}else if(i == 1){
					ExploEstrella2.emit = false;
				}
			}
		}
		}
		yield return new WaitForSeconds(1);
		// After a one-second pause the prize panel is shown if one was earned, and the win buttons
		// are enabled.
		if(Logic.Premio){
			PremioCall();
		}
		buttonAtlasWNrestart.enabled = true;
		buttonAtlasWNmenu.enabled = true;
	}
	
	public System.Collections.IEnumerator buttonAtlasWNrestart_ClickDown(iGUIButtonAtlas caller)
	{
		audio.Play();
		ParticulasWin.SetActiveRecursively(false);
		// Shine's object is deactivated at once, and its emit flag is cleared after the
		// half-second wait.
		Shine.gameObject.active = false;
		yield return new WaitForSeconds(0.5f);
		Shine.emit = false;
		Pano.enabled = false;
		(Logic.Camara.transform.GetComponent(typeof(Camara)) as Camara).enabled = false;
		Logic.Camara.isOrthoGraphic = false;
		Logic.Camara.transform.position = new Vector3(2000,400,400);
		Logic.Camara.transform.eulerAngles = new Vector3(0,0,0);
		Unload();
		Logic.ObjetoLoading.IndexRandom = Mapa;
		// The win-screen restart is the only path here that sets Restart on the loading object.
		Logic.ObjetoLoading.Restart = true;
		Logic.ObjetoLoading.GameRootLoading.enabled = true;
		Logic.ObjetoLoading.enabled = true;
		Logic.ObjetoLoading.Nivel = 2;
		PlayerPrefs.SetInt("ResumeGame",0);
		root1.enabled = false;
	}

	public System.Collections.IEnumerator buttonAtlasWNmenu_ClickDown(iGUIButtonAtlas caller)
	{
		audio.Play();
		ParticulasWin.SetActiveRecursively(false);
		Shine.gameObject.active = false;
		yield return new WaitForSeconds(0.5f);
		Shine.emit = false;
		Pano.enabled = false;
		(Logic.Camara.transform.GetComponent(typeof(Camara)) as Camara).enabled = false;
		Logic.Camara.isOrthoGraphic = false;
		Logic.Camara.transform.position = new Vector3(2000,400,400);
		Logic.Camara.transform.eulerAngles = new Vector3(0,0,0);
		Unload();
		Logic.ObjetoLoading.IndexRandom = Mapa;
		Logic.ObjetoLoading.GameRootLoading.enabled = true;
		Logic.ObjetoLoading.enabled = true;
		PlayerPrefs.SetInt("ResumeGame",0);
		if(Logic.tipoJuego == 0){
		Logic.ObjetoLoading.Nivel = 1;
		}else{
		Logic.ObjetoLoading.Nivel = 3;
		}
		root1.enabled = false;
	}

	//GameOverMenu
	public System.Collections.IEnumerator buttonAtlasGOyes_Click(iGUIButtonAtlas caller)
	{
		// LoseCall has already set timeScale to 1, so this half-second wait completes; the same
		// holds for GOno.
		Logic.MutearEnemigos();
		audio.Play();
		yield return new WaitForSeconds(0.5f);
		(Logic.Camara.transform.GetComponent(typeof(Camara)) as Camara).enabled = false;
		Logic.Camara.isOrthoGraphic = false;
		Logic.Camara.transform.position = new Vector3(2000,400,400);
		Logic.Camara.transform.eulerAngles = new Vector3(0,0,0);
		Unload();
		Logic.ObjetoLoading.IndexRandom = Mapa;
		Logic.ObjetoLoading.GameRootLoading.enabled = true;
		Logic.ObjetoLoading.enabled = true;
		Logic.ObjetoLoading.Nivel = 2;
		PlayerPrefs.SetInt("ResumeGame",0);
		root1.enabled = false;
	}
	
	public System.Collections.IEnumerator buttonAtlasGOno_Click(iGUIButtonAtlas caller)
	{
		Logic.MutearEnemigos();
		audio.Play();
		yield return new WaitForSeconds(0.5f);
		(Logic.Camara.transform.GetComponent(typeof(Camara)) as Camara).enabled = false;
		Logic.Camara.isOrthoGraphic = false;
		Logic.Camara.transform.position = new Vector3(2000,400,400);
		Logic.Camara.transform.eulerAngles = new Vector3(0,0,0);
		Unload();
		Logic.ObjetoLoading.IndexRandom = Mapa;
		Logic.ObjetoLoading.GameRootLoading.enabled = true;
		Logic.ObjetoLoading.enabled = true;
		if(Logic.tipoJuego == 0){
		Logic.ObjetoLoading.Nivel = 1;
		}else{
		Logic.ObjetoLoading.Nivel = 3;
		}
		PlayerPrefs.SetInt("ResumeGame",0);
		root1.enabled = false;
	}
	
	/// <summary>
	/// Same NoShow guard as a win, then the lose sequence: the HUD is hidden, the black backdrop
	/// fades in and the lose panel appears after one second.
	/// </summary>
	public void LoseCall(){
		Time.timeScale = 1;
		NoShow = true;
		containerAll.enabled = false;
		StartCoroutine("Lose");
	}
	
	public System.Collections.IEnumerator Lose(){
		Hide();
		HidSho(0);
		containerGame.enabled = false;
		imageFondoNegro.enabled = true;
		imageFondoNegro.enableAnimation[1].act(imageFondoNegro);
		yield return new WaitForSeconds(1);
		containerLose.enabled = true;
		containerLose.enableAnimation[0].act(containerLose);
		containerLose.enableAnimation[1].act(containerLose);

	}
	
	//Infomativo anims
	public void InfomativeCall(int tipo){
		StartCoroutine("Informative",tipo);
	}
	
	/// <summary>
	/// tipo 0 is next wave, 1 final wave, 2 alert and 3 final boss. Each banner plays for two
	/// seconds before its disable animation. Other values only wait.
	/// </summary>
	public IEnumerator Informative(int tipo){

		
		if(tipo ==0){
			textureUVNextWave.enabled = true;
			textureUVNextWave.enableAnimation[0].act(textureUVNextWave);
		}else if(tipo ==1){
			textureUVFinalWave.enabled = true;
			textureUVFinalWave.enableAnimation[0].act(textureUVFinalWave);	
		}
		if(tipo == 2){
			textureUVAlert.enabled = true;
			textureUVAlert.enableAnimation[0].act(textureUVAlert);
			textureUVAlert.enableAnimation[1].act(textureUVAlert);
		}else if(tipo == 3){
			textureUVFinalBoss.enabled = true;
			textureUVFinalBoss.enableAnimation[0].act(textureUVFinalBoss);
			textureUVFinalBoss.enableAnimation[1].act(textureUVFinalBoss);
		}
		yield return new WaitForSeconds(2);
		if(tipo ==0){
			textureUVNextWave.disableAnimation[0].act(textureUVNextWave);
		}else if(tipo ==1){
			textureUVFinalWave.disableAnimation[0].act(textureUVFinalWave);
		}
		if(tipo == 2){
			textureUVAlert.disableAnimation[0].act(textureUVAlert);
			textureUVAlert.disableAnimation[1].act(textureUVAlert);
		}else if(tipo == 3){
			textureUVFinalBoss.disableAnimation[0].act(textureUVFinalBoss);
			textureUVFinalBoss.disableAnimation[1].act(textureUVFinalBoss);	
		}
	}
	
	/// <summary>
	/// Fills the name before starting the coroutine. A second call within four seconds starts
	/// another run, and the earlier run's disable steps act on the same container.
	/// </summary>
	public void AchievementCall(int index){
		labelNombreAchievement.label.text = "''" + Logic.NombresAchieves[index] + "''"; 
		StartCoroutine("Achievement");
	}
	
	public IEnumerator Achievement(){
		containerAchievement.enabled = true;
		containerAchievement.enableAnimation[0].act(containerAchievement);
		yield return new WaitForSeconds(3);
		containerAchievement.disableAnimation[0].act(containerAchievement);
		yield return new WaitForSeconds(1);
		containerAchievement.enabled = false;
	}
	
	public void BestiarioCall(){
		StartCoroutine("Bestiario");
	}
	
	/// <summary>
	/// Shows for five seconds, then plays the close animation and disables the container one second
	/// later.
	/// </summary>
	public IEnumerator Bestiario(){
		containerBestiario.enabled = true;
		containerBestiario.enableAnimation[0].act(containerBestiario);
		yield return new WaitForSeconds(5);
		containerBestiario.disableAnimation[0].act(containerBestiario);
		yield return new WaitForSeconds(1);
		containerBestiario.enabled = false;
	}
	
	//METODOS DE DESPELGUE HORIZONTAL 
	//Activacion del popup de torres
	public void ActivarPanel(TorreDefensiva Torre)
	{
		// Opens the upgrade popup for the touched tower and shows its range.
		iTorre = Torre;
    	audio.Play();
    	iTorre.Rango.gameObject.renderer.enabled = true;
		
		PosicionTorre = Logic.Camara.WorldToViewportPoint(iTorre.transform.position);
		// Converts the tower's viewport x into an iGUI x for a container of width w: (vx - w/2)/(1
		// - w), so 0 is flush left and 1 is flush right. With w 0.4, vx 0.5 gives 0.5 and vx 0.1
		// gives about -0.17, which falls back to the vertical container.
		PosicionPantalla.x = PosicionTorre.x/(1f-containerUpgradeHorizontal.positionAndSize.width)-containerUpgradeHorizontal.positionAndSize.width/2/(1f-containerUpgradeHorizontal.positionAndSize.width);
		
		if(PosicionPantalla.x < 0){
			containerUpgrade = containerUpgradeVertical;
			// Recomputed with the vertical container's width, then clamped to the 0 to 1 range.
			PosicionPantalla.x = PosicionTorre.x/(1f-containerUpgrade.positionAndSize.width)-containerUpgrade.positionAndSize.width/2/(1f-containerUpgrade.positionAndSize.width);
			if(PosicionPantalla.x < 0){
				PosicionPantalla.x = 0f;
			} 
		}else if(PosicionPantalla.x > 1){
			containerUpgrade = containerUpgradeVertical;
			PosicionPantalla.x = PosicionTorre.x/(1f-containerUpgrade.positionAndSize.width)-containerUpgrade.positionAndSize.width/2/(1f-containerUpgrade.positionAndSize.width);
			if(PosicionPantalla.x > 1){
				PosicionPantalla.x = 1f;
			}
		}else{
			containerUpgrade = containerUpgradeHorizontal;
		}

		// The same mapping on y, subtracted from 1 because viewport y grows upwards while the iGUI
		// position grows downwards.
		PosicionPantalla.y = 1 - (PosicionTorre.y/(1f-containerUpgrade.positionAndSize.height)-containerUpgrade.positionAndSize.height/2/(1f-containerUpgrade.positionAndSize.height));
		
		containerUpgrade.enabled = true;
		
		containerUpgrade.setPosition(PosicionPantalla);
		buttonAtlasSell.label.text = "" + iTorre.Sell[iTorre.NivelUpgrade];
		// Cost is indexed with level+1 clamped to 3, so a fully upgraded tower still reads a valid
		// entry. Sell uses the current level.
		buttonAtlasUpgrade.label.text = "" + iTorre.Cost[Mathf.Clamp(iTorre.NivelUpgrade + 1, 0, 3)];
		textureUVMax.enabled = false;
		buttonAtlasUpgrade.enabled = true;
		
		
		InfoTorre(true); //despelgamos el container de informacion lateral.
		
		// Upgrade is active when affordable. Below level 3 and short of food it is passive and
		// half transparent. At level 3 it is replaced by the Max marker.
		if(GameLogic.Comida >= iTorre.Cost[Mathf.Clamp(iTorre.NivelUpgrade + 1, 0, 3)])
		{
			buttonAtlasUpgrade.passive = false;
			buttonAtlasUpgrade.opacity = 1f;
		}
		else if(iTorre.NivelUpgrade < 3)
		{
			buttonAtlasUpgrade.passive = true;
			buttonAtlasUpgrade.opacity = 0.5f;
		}
		if(iTorre.NivelUpgrade == 3)
		{
			buttonAtlasUpgrade.enabled = false;
			textureUVMax.enabled = true;
		}
		
	}
	
	/// <summary>
	/// Repeats the price and affordability part of ActivarPanel without moving the popup. It does
	/// nothing when no tower is selected.
	/// </summary>
	public void Refresh(){ //refrescar el panel de la torre elegida.
		if(iTorre != null){
		buttonAtlasSell.label.text = "" + iTorre.Sell[iTorre.NivelUpgrade];
		buttonAtlasUpgrade.label.text = "" + iTorre.Cost[Mathf.Clamp(iTorre.NivelUpgrade + 1, 0, 3)];
		textureUVMax.enabled = false;
		buttonAtlasUpgrade.enabled = true;
		if(GameLogic.Comida >= iTorre.Cost[Mathf.Clamp(iTorre.NivelUpgrade + 1, 0, 3)])
		{
			buttonAtlasUpgrade.passive = false;
			buttonAtlasUpgrade.opacity = 1f;
		}
		else if(iTorre.NivelUpgrade < 3)
		{
			buttonAtlasUpgrade.passive = true;
			buttonAtlasUpgrade.opacity = 0.5f;
		}
		if(iTorre.NivelUpgrade == 3)
		{
			buttonAtlasUpgrade.enabled = false;
			textureUVMax.enabled = true;
		}
		}
	}
	
	public void buttonAtlasSell_Click(iGUIButtonAtlas caller)//boton de vender de popup de la torre
	{
		// InfoTorre returns early when iTorre is null, so it must run before iTorre is cleared.
		// The same order is used in upgrade and Recuadro.
		iTorre.Venta();//se le manda el mesaje de la venta directa y esperar la destrucion
		InfoTorre(false);//se desactiva el informatino lateral
		FTouch.SendMessage("EndTowerTouch"); //mensaje para no pintar una torre
		iTorre = null; //se limpia esta torre
		containerUpgrade.enabled = false;
	}
	
	public void buttonAtlasUpgrade_Click(iGUIButtonAtlas caller)//boton de hacer upgrade desde el pop de la torre
	{
		// Going from level 2 is the third upgrade. The tower's own Wild coroutine starts and the
		// HUD flash is restarted: stopping it by name first makes a new one-second flash begin
		// from the start.
		if(iTorre.NivelUpgrade == 2){ //el wild solo es en el tercer upgrade
			iTorre.StartCoroutine("Wild");
			iTorre.Upgrade();//aqui se manda el mensaje de subida de habilidades
			imageWild.enabled = false;//quitar el wild de wild
			ParticulasWild.active = false;
			StopCoroutine("Wild");
			StartCoroutine("Wild");
		}else if(iTorre.NivelUpgrade < 2){
			iTorre.Upgrade();
		}
		// Any upgrade press closes the popup, even when the tower is already at level 3 and
		// nothing was upgraded.
		iTorre.Rango.gameObject.renderer.enabled = false;
		InfoTorre(false);
		FTouch.SendMessage("EndTowerTouch"); //mensaje para no pintar una torre
		containerUpgrade.enabled = false;
		iTorre = null;
	}

	/// <summary>
	/// Each target button changes the tower's targeting if one is selected, then greens its own
	/// entry, 0 to 3, on the side that InfoTorre chose through izquierda.
	/// </summary>
	public void buttonAtlasFirst_Click(iGUIButtonAtlas caller)
	{
		if(iTorre != null)
		{
		iTorre.TargetS = TorreDefensiva.OpTarget.Primero;
		}
		cleanTargets();
		if(izquierda)
		{
			TargetsDerecha[0].labelColor = Color.green;
			
		}else{
			TargetsIzquierda[0].labelColor = Color.green;
		}
	}
	public void buttonAtlasLast_Click(iGUIButtonAtlas caller)
	{
		if(iTorre != null)
		{
		iTorre.TargetS = TorreDefensiva.OpTarget.Ultimo;
		}
		cleanTargets();
		if(izquierda)
		{
			
			TargetsDerecha[1].labelColor = Color.green;
		}else{
			TargetsIzquierda[1].labelColor = Color.green;
		}
	}
	public void buttonAtlasStrong_Click(iGUIButtonAtlas caller)
	{
		if(iTorre != null)
		{
		iTorre.TargetS = TorreDefensiva.OpTarget.Fuerte;
		}
		cleanTargets();
		if(izquierda)
		{
			
			TargetsDerecha[2].labelColor = Color.green;
		}else{
			
			TargetsIzquierda[2].labelColor = Color.green;
		}
	}
	public void buttonAtlasWeak_Click(iGUIButtonAtlas caller)
	{
		if(iTorre != null)
		{
		iTorre.TargetS = TorreDefensiva.OpTarget.Debil;
		}
		cleanTargets();
		if(izquierda)
		{
			
			TargetsDerecha[3].labelColor = Color.green;
		}else{
			TargetsIzquierda[3].labelColor = Color.green;
		}
	}
	
	/// <summary>
	/// Whitens only the four entries on the side in use. The other side's colours are left
	/// unchanged.
	/// </summary>
	private void cleanTargets()
	{
		if(izquierda)
		{
			for (int i = 0; i < 4; i++)
			{
			   	TargetsDerecha[i].labelColor = Color.white;
			} 
			
		}else{
			for (int i = 0; i < 4; i++)
			{
			   	TargetsIzquierda[i].labelColor = Color.white;
			}
		}
	}
	
	/// <summary>
	/// Closes the popup when the touch (viewport coordinates) falls outside a box around
	/// PosicionTorre and outside an exempt bottom corner. The box's half-width is w/3/(1-w) and its
	/// half-height is h/2/(1-h); with w 0.4 the half-width is about 0.22. Requires iTorre and
	/// containerUpgrade to be set.
	/// </summary>
	public void Recuadro(Vector2 TouchDedo){
		if(!(TouchDedo.x > PosicionTorre.x - containerUpgrade.positionAndSize.width/3/(1-containerUpgrade.positionAndSize.width) && TouchDedo.x < PosicionTorre.x +containerUpgrade.positionAndSize.width/3/(1-containerUpgrade.positionAndSize.width) && TouchDedo.y > PosicionTorre.y - containerUpgrade.positionAndSize.height/2/(1-containerUpgrade.positionAndSize.height)  &&  TouchDedo.y < PosicionTorre.y + containerUpgrade.positionAndSize.height/2/(1-containerUpgrade.positionAndSize.height) )){
			if(!izquierda){
				// The exempt corner is on the same side as the info container InfoTorre picked:
				// lower-left when izquierda is false, lower-right when it is true.
				if(!(TouchDedo.x < 0.38f && TouchDedo.y < 0.23f)){
					iTorre.Rango.gameObject.renderer.enabled = false;
					InfoTorre(false);
					FTouch.SendMessage("EndTowerTouch");
					containerUpgrade.enabled = false;
					iTorre = null;
				}
			}else{
				if(!(TouchDedo.x > 0.62f && TouchDedo.y < 0.23f)){
					iTorre.Rango.gameObject.renderer.enabled = false;
					InfoTorre(false);
					FTouch.SendMessage("EndTowerTouch");
					containerUpgrade.enabled = false;
					iTorre = null;
				}
			}
		}
	}
	//evolucion de wild
	
	public System.Collections.IEnumerator Wild(){
		// A one-second flash of the wild image and particles.
		imageWild.enabled = true;
		ParticulasWild.active = true;
		yield return new WaitForSeconds(1);
		imageWild.enabled = false;
		ParticulasWild.active = false;
	}
	
	//Habilidad Evil de cuatro torres
	//llamar a la evil
	public void CallEvilWild(){
		// The evil-wild image and particles stay on for two seconds.
		ParticulasEvilWild.active = true;
		imageEvilWild.enabled = true;
		StartCoroutine("EvilWild");
	}
	public System.Collections.IEnumerator EvilWild(){
		yield return new WaitForSeconds(2);
		ParticulasEvilWild.active = false;
		imageEvilWild.enabled = false;
	}
	
	//Mensajes de las torres
	
	public void CreateMensaje(Transform Target)
	{
		// The spawned label is disabled and its GameObject deactivated after being handed over, so
		// the target has to activate it. The plain SendMessage expects the target to have a
		// SetMensaje receiver.
		TemporalLabel = (PoolMensaje.Spawn(Mensaje)).GetComponent<iGUILabel>();
		TemporalLabel.enabled = false;
		Target.SendMessage("SetMensaje",TemporalLabel);
		TemporalLabel.gameObject.active = false;
	}
	
	/// <summary>
	/// Started after the close animation begins. The bottom bar container comes back at once; after
	/// 0.15 s the side's targets and the tower's elements are disabled, and the bar is refilled.
	/// </summary>
	public IEnumerator DesactivarPopUp()
	{
		containerTorresPoderes.enabled = true;
		yield return new WaitForSeconds(0.15f);
		if(izquierda)
		{for (int i = 0; i < 4; i++)
			{
			   	TargetsDerecha[i].enabled = false;
			}
			ElementosAvatarsTorresDerecha[TipoTorre].enabled = false;
			ElementosAtaquesDerecha[TipoTorre].enabled = false;
			containerPopUpInfo.enabled = false;
			TipoTorre = 0;//termina en 0;
			
		}else{
			for (int i = 0; i < 4; i++)
			{
			   	TargetsIzquierda[i].enabled = false;
			}
			ElementosAvatarsTorresIzquierda[TipoTorre].enabled = false;
			ElementosAtaquesIzquierda[TipoTorre].enabled = false;
			containerPopUpInfo.enabled = false;
			TipoTorre = 0;
		}
		// In powers mode during an event, only the active power and the tower icon come back, as
		// in buttonAtlasPoderes_ClickUp.
		if(Estado == 1){
			if(!Logic.Evento){
			ShowPo();
			}else{
				BotonesPoderesD[iterador].Show();
				TorreD.Show();
			}
		}else{
			ShowPo();
		}
	}
	/// <summary>
	/// Rewrites the popup name and damage. Damage shows as the truncated current dano plus the next
	/// Damage entry, or MAX at the last entry. With four Damage entries, level 2 shows Damage[3]
	/// and level 3 shows MAX.
	/// </summary>
	public void RefreshPopUp(){
		if(iTorre != null)
		{
		if(izquierda)
		{
			TipoTorre = iTorre.TipoTorre;
			labelTipoIzquierda.label.text = Texts.NombreAvatars[TipoTorre];
			if(iTorre.NivelUpgrade < iTorre.Damage.Length - 1){
				labelDescripcionIzquierda.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " Next " + iTorre.Damage[iTorre.NivelUpgrade + 1]; // mostrar next damage no multiplicar por 2
			}else{
				labelDescripcionIzquierda.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " MAX";
			}
			
		}else{
			TipoTorre = iTorre.TipoTorre;
			labelTipoDerecha.label.text = Texts.NombreAvatars[TipoTorre];
			if(iTorre.NivelUpgrade < iTorre.Damage.Length - 1){
				labelDescripcionDerecha.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " Next " + iTorre.Damage[iTorre.NivelUpgrade + 1]; // mostrar next damage no multiplicar por 2
			}else{
				labelDescripcionDerecha.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " MAX";
			}
		}
		}
	}
	
	/// <summary>
	/// The parameter Estado hides the field of the same name inside this method: here true opens
	/// the popup and false closes it. Hide(), called below, still reads the field.
	/// </summary>
	public void InfoTorre(bool Estado){
		if(iTorre != null){
			
			if(Estado)
			{
				
				// The side is chosen by the tower's world x rather than its screen position, with
				// 150 as the cut.
				if(iTorre.transform.position.x < 150f){
					containerPopUpInfo = containerPopUpInfoDerecha;
					izquierda = true;
				}else{
					containerPopUpInfo = containerPopUpInfoIzquierda;
					izquierda = false;
				}
				containerPopUpInfo.enabled = true;
				containerPopUpInfo.enableAnimation[0].act(containerPopUpInfo);
				containerTorresPoderes.enabled = false;
				
				Hide();
				
				if(izquierda)
				{
					TipoTorre = iTorre.TipoTorre;
					labelTipoIzquierda.label.text = Texts.NombreAvatars[TipoTorre];
					if(iTorre.NivelUpgrade < iTorre.Damage.Length - 1){
						// A dano below 1 is shown as Damage at the current level instead, since
						// the int cast would print 0.
						if(iTorre.dano < 1){
							labelDescripcionIzquierda.label.text = Texts.InfoAvatars[TipoTorre] + (int)iTorre.Damage[iTorre.NivelUpgrade] + " Next " + (int)iTorre.Damage[iTorre.NivelUpgrade + 1];
						}else{
							labelDescripcionIzquierda.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " Next " + (int)iTorre.Damage[iTorre.NivelUpgrade + 1];
						}// mostrar next damage no multiplicar por 2
					}else{
						labelDescripcionIzquierda.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " MAX";
					}
					
					for (int i = 0; i < 4; i++)
					{
					   	TargetsDerecha[i].enabled = true;
					}
					cleanTargets();
					
					// An OpTarget whose int value is 0 lights button 0. The others are matched by
					// name to buttons 1 to 3.
					if((int)iTorre.TargetS == 0)
					{
						TargetsDerecha[0].labelColor = Color.green;
					}else if(iTorre.TargetS ==  TorreDefensiva.OpTarget.Ultimo){
						TargetsDerecha[1].labelColor = Color.green;
					}else if(iTorre.TargetS ==  TorreDefensiva.OpTarget.Fuerte){
						TargetsDerecha[2].labelColor = Color.green;
					}else if(iTorre.TargetS ==  TorreDefensiva.OpTarget.Debil){
						TargetsDerecha[3].labelColor = Color.green;
					}
					ElementosAvatarsTorresDerecha[TipoTorre].enabled = true;
					ElementosAtaquesDerecha[TipoTorre].enabled = true;
				}else{
					TipoTorre = iTorre.TipoTorre;
					labelTipoDerecha.label.text = Texts.NombreAvatars[TipoTorre];
					if(iTorre.NivelUpgrade < iTorre.Damage.Length - 1){
					if(iTorre.dano < 1)
					{
						labelDescripcionDerecha.label.text = Texts.InfoAvatars[TipoTorre] + (int)iTorre.Damage[iTorre.NivelUpgrade] + " Next " + (int)iTorre.Damage[iTorre.NivelUpgrade + 1];
					}else{
						labelDescripcionDerecha.label.text = Texts.InfoAvatars[TipoTorre] + (int)iTorre.dano + " Next " + (int)iTorre.Damage[iTorre.NivelUpgrade + 1];
					}// mostrar next damage no multiplicar por 2
					}else{
						labelDescripcionDerecha.label.text = Texts.InfoAvatars[TipoTorre] + (int) iTorre.dano + " MAX";
					}
					for (int i = 0; i < 4; i++)
					{
					   	TargetsIzquierda[i].enabled = true;
					}
					cleanTargets();
					
					if((int)iTorre.TargetS == 0)
					{
						TargetsIzquierda[0].labelColor = Color.green;
					}else if(iTorre.TargetS ==  TorreDefensiva.OpTarget.Ultimo){
						TargetsIzquierda[1].labelColor = Color.green;
					}else if(iTorre.TargetS ==  TorreDefensiva.OpTarget.Fuerte){
						TargetsIzquierda[2].labelColor = Color.green;
					}else if(iTorre.TargetS ==  TorreDefensiva.OpTarget.Debil){
						TargetsIzquierda[3].labelColor = Color.green;
					}
					
					ElementosAvatarsTorresIzquierda[TipoTorre].enabled = true;
					ElementosAtaquesIzquierda[TipoTorre].enabled = true;
				}
			}else{
				
				// Closing needs containerPopUpInfo from an earlier open. DesactivarPopUp finishes
				// the teardown after the animation has started.
				containerPopUpInfo.disableAnimation[0].act(containerPopUpInfo);
				StartCoroutine("DesactivarPopUp");
				
			}
		}
	}
	
	//HELPOFCASTLE
	
	public void CallCastillo(string TextoCastillo){
		StartCoroutine("HelpCastillo", TextoCastillo);
	}
	
	/// <summary>
	/// Normal mode only. Places the message above the castle: the castle position is pushed 20
	/// units forward, then the x is centred as in ActivarPanel.
	/// </summary>
	public System.Collections.IEnumerator HelpCastillo(string TextoCas){
		if(Logic.tipoJuego == 0){
		PosicionTorre = Logic.Camara.WorldToViewportPoint(Logic.CastilloSprite.transform.position + (Vector3.forward *20f)); 
		//la de altura se cambia segun el tipo de torre.
		PosicionPantalla.x = PosicionTorre.x/(1f-MensajeCastillo.positionAndSize.width)-MensajeCastillo.positionAndSize.width/2/(1f-MensajeCastillo.positionAndSize.width);
		// y = 1 - (vy + h)/(1 - h), which puts the label a full height higher than the popup
		// formula. With h 0.1 and vy 0.3 this gives about 0.56.
		PosicionPantalla.y = 1 - (PosicionTorre.y/(1f-MensajeCastillo.positionAndSize.height) + MensajeCastillo.positionAndSize.height/(1f-MensajeCastillo.positionAndSize.height));
		MensajeCastillo.setPosition(PosicionPantalla);
		MensajeCastillo.label.text = TextoCas;
		MensajeCastillo.enabled = true;
		MensajeCastillo.gameObject.active = true;
		MensajeCastillo.enableAnimation[0].act(MensajeCastillo);
		yield return new WaitForSeconds(2);
		// After two seconds only the label is disabled; its GameObject stays active.
		MensajeCastillo.enabled = false;
		}
	}
	
	/// <summary>
	/// Same placement as the castle message, at the boss position, with fixed text. No timer hides
	/// it.
	/// </summary>
	public void CallBossPop(Vector3 BossPos){
		PosicionTorre = Logic.Camara.WorldToViewportPoint(BossPos + (Vector3.forward *20f)); 
		//la de altura se cambia segun el tipo de torre.
		PosicionPantalla.x = PosicionTorre.x/(1f-MensajeCastillo.positionAndSize.width)-MensajeCastillo.positionAndSize.width/2/(1f-MensajeCastillo.positionAndSize.width);
		PosicionPantalla.y = 1 - (PosicionTorre.y/(1f-MensajeCastillo.positionAndSize.height) + MensajeCastillo.positionAndSize.height/(1f-MensajeCastillo.positionAndSize.height));
		MensajeCastillo.setPosition(PosicionPantalla);
		MensajeCastillo.label.text = "Destroy the castle";
		MensajeCastillo.enabled = true;
		MensajeCastillo.gameObject.active = true;
		MensajeCastillo.enableAnimation[0].act(MensajeCastillo);
	}
	
	//Evento granja
	public void CallBossText(){
		StartCoroutine("YieldBoss");
	}
	
	/// <summary>
	/// The closing line starts two seconds later. Tiempo is set to the current time so Update skips
	/// its zero branch, and the HUD and input are disabled while it types.
	/// </summary>
	public System.Collections.IEnumerator YieldBoss2(){
		yield return new WaitForSeconds(2);
		indexLetras = 0;
		Tiempo = Time.time;
		BoolTextoBoss2 = true;
		containerBoss.enabled = true;
		HidSho(0);
				
		Hide();
		containerGame.enabled = false;
		Logic.funcion.enabled = false;
	}
	
	
	
	/// <summary>
	/// Starts the boss dialogue after one second and removes the HUD, the game container and player
	/// control until the No text ends.
	/// </summary>
	public System.Collections.IEnumerator YieldBoss(){
		yield return new WaitForSeconds(1);
		BoolTextoBoss = true;
		containerBoss.enabled = true;
		HidSho(0);
				
		Hide();
		containerGame.enabled = false;
		Logic.funcion.enabled = false;
	}
	
	/// <summary>
	/// Chooses text 2 and lets typing resume from letter 0. Both buttons become passive, the No
	/// button's first click action runs, and BigBoss receives Yes.
	/// </summary>
	public void buttonAtlasBossYes_Click(iGUIButtonAtlas caller){ //se le ofrecio la decicion si
		audio.Play();
		numeroTexto = 2;
		PausaTexto = false;
		buttonAtlasBossYes.passive = true;
		buttonAtlasBossNo.passive = true;
		buttonAtlasBossNo.onClick[0].act(buttonAtlasBossNo);
		Logic.BigBoss.Yes();
	}
	
	/// <summary>
	/// Chooses text 3. The mirror action runs on the Yes button. BigBoss.No is called by Update
	/// once this text finishes typing.
	/// </summary>
	public void buttonAtlasBossNo_Click(iGUIButtonAtlas caller){ // se le ofrecio la decicion no
		audio.Play();
		numeroTexto = 3;
		PausaTexto = false;
		buttonAtlasBossYes.passive = true;
		buttonAtlasBossNo.passive = true;
		buttonAtlasBossYes.onClick[0].act(buttonAtlasBossYes);
		
	}
	
	//Nuevo Estilo de Cheats, se llama verificando si no esta pausado o detenido el juego y despues 
	//sale el grafico y ese enseña lo que hace
	//causal
	public void GestoCall(int index1){
		// Shown only while playing. The label text comes from Logic.NombresGestos, which the power
		// buttons index with 0 to 2.
		if(Logic.Playing){
		labelGesto.label.text = Logic.NombresGestos[index1];
		StartCoroutine("Gesto");
		}
	}

	/// <summary>
	/// The gesture hint stays for three seconds, then plays its close animation and is disabled one
	/// second later.
	/// </summary>
	public IEnumerator Gesto(){
		containerGesto.enabled = true;
		containerGesto.enableAnimation[0].act(containerGesto);
		yield return new WaitForSeconds(3);
		containerGesto.disableAnimation[0].act(containerGesto);
		yield return new WaitForSeconds(1);
		containerGesto.enabled = false;
	}
	
	
	//METODOS TUTORIAL 
	public void buttonAtlasSkip_Click(iGUIButtonAtlas caller)
	{
		// Turning off Tutorial stops the tutorial block in Update, and AutoStart is cleared on
		// Logic.
		audio.Play();
		containerTutorial.enabled = false;
		Logic.AutoStart = false;
		Tutorial = false;
		
	}
	/// <summary>
	/// Moves to the next lesson and starts its typewriter by stamping TiempoTutorial. Each case
	/// places the two arrows (rotation in degrees) and the description box at that lesson's fixed
	/// coordinates; lesson 12 closes the tutorial as Skip does.
	/// </summary>
	public void buttonAtlasNext_Click(iGUIButtonAtlas caller)
	{
		audio.Play();
		indexDescripciones++;
		TiempoTutorial = Time.time;
		labelDesTutorial.label.text = string.Empty;
		indexLetras = 0;
		
		
		if(indexDescripciones == 1){
			
			// Lesson 1 is also where the Next and Skip buttons first appear.
			buttonAtlasNext.enabled = true;
			buttonAtlasSkip.enabled = true;
			Vector2 VTemp;
			VTemp.x = 0.15941f;
			VTemp.y = 0.29645f;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 90;
			textureUVFlecha1.enabled = true;
			VTemp.y = 0.17275f;
			textureUVFlecha2.setPosition(VTemp);
			textureUVFlecha2.rotation = 90;
			textureUVFlecha2.enabled = true;
			VTemp.x = 0.38f;
			VTemp.y = 0.2222377f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 2){
			Vector2 VTemp;
			VTemp.x = 0.7375f;
			VTemp.y = 0.3244f;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 270;
			textureUVFlecha1.enabled = true;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.499f;
			VTemp.y = 0.3088f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 3){
			Vector2 VTemp;
			VTemp.x = 0.5777713f;
			VTemp.y = 0.7126494f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 0;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.93f;
			VTemp.y = 0.72f;
			containerDesTutorial.setHeight(0.23f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 4){
			Vector2 VTemp;
			textureUVFlecha1.enabled = false;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.93f;
			VTemp.y = 0.65f;
			containerDesTutorial.setHeight(0.27f);
			containerDesTutorial.setPosition(VTemp);	
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 5){
			Vector2 VTemp;
			VTemp.x = 0.4461f;
			VTemp.y = 0.3185f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 90;
			VTemp.x = 0.7705771f;
			VTemp.y = 0.3636f;
			textureUVFlecha2.enabled = true;
			textureUVFlecha2.setPosition(VTemp);
			textureUVFlecha2.rotation = 0;
			VTemp.x = 0.68f;
			VTemp.y = 0.14f;
			containerDesTutorial.setHeight(0.23f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 6){
			Vector2 VTemp;
			VTemp.x = 0.90439f;
			VTemp.y = 0.7158f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 0;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.77f;
			VTemp.y = 0.72f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 7){
			Vector2 VTemp;
			VTemp.x = 0.4332f;
			VTemp.y = 0.117f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 180;
			VTemp.x = 0.6578f;
			VTemp.y = 0.117f;
			textureUVFlecha2.enabled = true;
			textureUVFlecha2.setPosition(VTemp);
			textureUVFlecha2.rotation = 180;
			VTemp.x = 0.565f;
			VTemp.y = 0.25f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 8){
			Vector2 VTemp;
			VTemp.x = 0.19f;
			VTemp.y = 0.117f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 180;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.24f;
			VTemp.y = 0.25f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 9){
			Vector2 VTemp;
			VTemp.x = 0.8137425f;
			VTemp.y = 0.117f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 180;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.93f;
			VTemp.y = 0.25f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 10){
			Vector2 VTemp;
			VTemp.x = 0.9029512f;
			VTemp.y = 0.117f;
			textureUVFlecha1.enabled = true;
			textureUVFlecha1.setPosition(VTemp);
			textureUVFlecha1.rotation = 180;
			textureUVFlecha2.enabled = false;
			VTemp.x = 0.93f;
			VTemp.y = 0.25f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 11){
			Vector2 VTemp;
			textureUVFlecha2.enabled = false;
			textureUVFlecha1.enabled = false;
			VTemp.x = 0.5f;
			VTemp.y = 0.5f;
			containerDesTutorial.setHeight(0.17f);
			containerDesTutorial.setPosition(VTemp);
			containerDesTutorial.onEnable[0].act(containerDesTutorial);
		}else if(indexDescripciones == 12){//fin del tutorial
		containerTutorial.enabled = false;
		Logic.AutoStart = false;
		Tutorial = false;
			
		}
		
	
		
	}
	
	//mostrar bonus
	
	public void AlagoSimple()
	{
		// Random.Range with ints returns 0 to 99, so values above 50 (51 to 99) pick the first
		// banner 49 times in 100 and the second 51 times. AlagoMedio and AlagoCompleto split the
		// same way.
		if(Random.Range((int)0, (int)100) > 50)
		{
			StartCoroutine("Good");
		}else{
			StartCoroutine("Great");
		}
		
	}
	public void AlagoMedio()
	{ 
		if(Random.Range((int)0, (int)100) > 50)
		{
		StartCoroutine("Excellent");
		}else{
		StartCoroutine("Awesome");
		}
	}
	public void AlagoCompleto()
	{
		if(Random.Range((int)0, (int)100) > 50)
		{
		StartCoroutine("Incredible");
		}else{
		StartCoroutine("Outstanding");
		}
	}
	
	/// <summary>
	/// Each praise banner stays for 1.5 s, plays its first onDisable action, and is disabled 0.5 s
	/// later.
	/// </summary>
	public IEnumerator Good()
	{
		containerGood.enabled = true;
		containerGood.onEnable[0].act(containerGood);
		yield return new WaitForSeconds(1.5f);
		containerGood.onDisable[0].act(containerGood);
		yield return new WaitForSeconds(0.5f);	
		containerGood.enabled = false;
		 
	}
	public IEnumerator Great()
	{
		containerGreat.enabled = true;
		containerGreat.onEnable[0].act(containerGreat);
		yield return new WaitForSeconds(1.5f);
		containerGreat.onDisable[0].act(containerGreat);
		yield return new WaitForSeconds(0.5f);	
		containerGreat.enabled = false;
	}
	public IEnumerator Excellent()
	{
		containerExcellent.enabled = true;
		containerExcellent.onEnable[0].act(containerExcellent);
		yield return new WaitForSeconds(1.5f);
		containerExcellent.onDisable[0].act(containerExcellent);
		yield return new WaitForSeconds(0.5f);	
		containerExcellent.enabled = false;
	}
	public IEnumerator Awesome()
	{
		containerAwesome.enabled = true;
		containerAwesome.onEnable[0].act(containerAwesome);
		yield return new WaitForSeconds(1.5f);
		containerAwesome.onDisable[0].act(containerAwesome);
		yield return new WaitForSeconds(0.5f);	
		containerAwesome.enabled = false;
	}
	public IEnumerator Incredible()
	{
		containerIncredible.enabled = true;
		containerIncredible.onEnable[0].act(containerIncredible);
		yield return new WaitForSeconds(1.5f);
		containerIncredible.onDisable[0].act(containerIncredible);
		yield return new WaitForSeconds(0.5f);	
		containerIncredible.enabled = false;
	}
	public IEnumerator Outstanding()
	{
		containerOutstanding.enabled = true;
		containerOutstanding.onEnable[0].act(containerOutstanding);
		yield return new WaitForSeconds(1.5f);
		containerOutstanding.onDisable[0].act(containerOutstanding);
		yield return new WaitForSeconds(0.5f);	
		containerOutstanding.enabled = false;
	}
	
	//challenge.
	public void buttonPerroChallenge_ClickUp(iGUIButton caller)
	{
		// Each challenge hero button shows its mini portrait, writes the hero name into the
		// difficulty label (reused in challenge mode) and sends its index, 0 to 7, to FTouch with
		// SetGigante.
		audio.Play();
		indexGT = 0;
		textureUVMiniPerro.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Dog";
		FTouch.SendMessage("SetGigante",indexGT);
	}
	public void buttonGatoChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 1;
		textureUVMiniGato.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Cat";
		FTouch.SendMessage("SetGigante",indexGT);
	}
	public void buttonTortugaChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 2;
		textureUVMiniTortuga.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Tortoise";
		FTouch.SendMessage("SetGigante",indexGT);
	}
	public void buttonSerpienteChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 3;
		textureUVMiniSerpiente.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Snake";
		FTouch.SendMessage("SetGigante",indexGT);
	}
	public void buttonPinguinoChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 4;
		textureUVMiniPinguino.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Penguin";
		FTouch.SendMessage("SetGigante",indexGT);		  	
	}
	public void buttonAbisalChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 5;
		textureUVMiniAbisal.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Abbysal";
		FTouch.SendMessage("SetGigante",indexGT);
	}
	public void buttonSalamandraChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 6;
		textureUVMiniSalamandra.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Salamander";
		FTouch.SendMessage("SetGigante",indexGT);
	}
	public void buttonDragonChallenge_ClickUp(iGUIButton caller)
	{
		audio.Play();
		indexGT = 7;
		textureUVMiniDragon.enabled = true;
		labelDifficultyinfo.label.text = "Hero : Dragon";
		FTouch.SendMessage("SetGigante",indexGT);
	}
}
