/*
 * Drives the challenge-mode menu scene: a horizontally scrolling world selector, an upgrade shop
 * paid in stars, and a bestiary that shows 3D hero and enemy models. Awake loads saved progress
 * from PlayerPrefs and binds each atlas-based widget to one of two material textures. Start then
 * paints the unlocked maps, stars and upgrades from that state. In Update, a released drag is
 * watched until the scroll settles; BusquedaMundo then picks the nearest world and SmoothMove
 * eases the list onto it, while device tilt pans the sky backdrop. Upgrade purchases build up as
 * pending levels and reserved stars until the Yes handler saves them, and both Play and back
 * unload cached bestiary models before the scene is left.
 */
using UnityEngine;
using System.Collections;
using iGUI;

public class iGUICode_Challenge : MonoBehaviour {
	
	//Generated IDs
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasQuit;
	[HideInInspector]
	public iGUIImage imageRelleno;
	[HideInInspector]
	public iGUIPanel panelDone;
	[HideInInspector]
	public iGUIPanel panelIUpgrade;
	[HideInInspector]
	public iGUIPanel panelIMapa;
	[HideInInspector]
	public iGUILabel labelMaxI;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlas1;
	[HideInInspector]
	public iGUITextureUV textureUV10;
	[HideInInspector]
	public iGUITextureUV textureUV8;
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
	public iGUITextureUV textureUVSeleH;
	[HideInInspector]
	public iGUITextureUV textureUVSeleE;
	[HideInInspector]
	public iGUITextureUV textureUVSeleM;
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
	public iGUILabel label6;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasHard;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasMediun;
	[HideInInspector]
	public iGUIButtonAtlas buttonAtlasEasy;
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
	public iGUILabel labelGoal;
	[HideInInspector]
	public iGUIPanel panelReset;
	[HideInInspector]
	public iGUILabel label1;

	/// <summary>
	/// Root of the whole menu. Bloquear and the Play handler make it passive to swallow input, and
	/// Play disables it once the loading UI takes over.
	/// </summary>
	public iGUIRoot GameRoot;
	
	/// <summary>
	/// Set in Awake and returned by getInstance, so other scripts can reach the menu; it holds
	/// whichever instance woke last.
	/// </summary>
	static iGUICode_Challenge instance;
    public Camera Camara;
	/// <summary>
	/// True while the world list should be snapped. A press clears it, a release or BusquedaMundo
	/// sets it, and SmoothMove clears it again on arrival.
	/// </summary>
	bool MoverMundos;	
	/// <summary>
	/// Direction of the snap: 1 moves the scroll up toward the target, -1 moves it down.
	/// BusquedaMundo chooses it from the side of the anchor the scroll stopped on.
	/// </summary>
	int Velocidad;
	/// <summary>
	/// CurrentPosicionFinal is the eased scroll position written each frame, and PosicionFinal is
	/// the anchor it converges to; only their x parts drive the list.
	/// </summary>
	Vector2 CurrentPosicionFinal=Vector2.zero;
	Vector2 PosicionFinal=Vector2.zero;

	public GameObject ParentEnemies;
	public GameObject ParentHeroes;

	/// <summary>
	/// Caches of instantiated bestiary models, indexed like the hero and enemy buttons. A slot
	/// stays null until its model is first shown, and the leave-scene handlers message each
	/// non-null slot.
	/// </summary>
	public GameObject[] ListaHeroes=new GameObject[8];
	public GameObject[] ListaEnemies=new GameObject[18];
	/// <summary>
	/// Resource names under BestiarioPref/Heroes and BestiarioPref/Enemies, also shown as the
	/// character name label; their indices must match the cache arrays.
	/// </summary>
	public string[] PrefabsHeros;
	public string[] PrefabsEnemies;
	
	/// <summary>
	/// Highlight frames for the five world skins; ADBotones enables at most one, for the first
	/// world the current enemy may show.
	/// </summary>
	public iGUIElement[] Select;
	/// <summary>
	/// Within one ADBotones pass, records that a highlight and a skin were already chosen.
	/// </summary>
	bool Once;
	/// <summary>
	/// Drag rotation applied to the shown model. PutHeroes and PutEnemie seed its y from the model
	/// so the first drag continues from the current pose.
	/// </summary>
	Vector3 RotacionPersonaje=Vector3.zero;
	
	/// <summary>
	/// Remaining distance and per-frame step of the world-list snap, used as scratch by SmoothMove.
	/// </summary>
	float RestaX;
	float DegradeVelocidad;
	public Renderer Plano;

	int indexHeroes=0;
	int indexEnemies=0;
	/// <summary>
	/// Which bestiary tab is active. The tab handlers read the previous value to decide whether to
	/// shift Plano's texture offset.
	/// </summary>
	bool Heroes;
	bool enemies;
	/// <summary>
	/// Bestiario component of the model on screen; each character button deactivates it before a
	/// new model replaces it.
	/// </summary>
	Bestiario ObjetoPersonaje;
	
	/// <summary>
	/// Three level dots per upgrade, so upgrade i uses slots i*3 to i*3+2. Only coords.x changes,
	/// and it is set to Vacio, Medio or Lleno.
	/// </summary>
	public iGUITextureUV[] BolitasUpgrades;
	/// <summary>
	/// Trail objects handed to the model by the Wild button: slot 1 for hero index 5, slot 0 for
	/// the others.
	/// </summary>
	public Luz[] Estela=new Luz[2];
	
	/// <summary>
	/// Gain of the snap easing; together with the 1.5 in SmoothMove, each frame moves 4.5 times the
	/// remaining distance times deltaTime.
	/// </summary>
	float VelocidadNormalizada=3;
	/// <summary>
	/// When set, Update calls Bloquear each frame until TDelay seconds pass; PedirTiempo and
	/// CurrentTime hold the start of that window.
	/// </summary>
	bool BloquearMenus;
	bool PedirTiempo;
	float CurrentTime;
	/// <summary>
	/// World index chosen by the last BusquedaMundo, 0 to 4. OnceMapaAux keeps the previous index
	/// and starts at 10, so the first call always refreshes the map panel.
	/// </summary>
	int OnceMapa=0;
	int OnceMapaAux=10;
	float TDelay;
	/// <summary>
	/// Largest horizontal scroll of the world list, computed in Start. Each world anchor is a
	/// fraction of it over 3173.
	/// </summary>
	float LimiteScroll;
	
    /// <summary>
    /// Music object that survived from an earlier scene, found by tag in Awake. It is null when
    /// this scene's own Sonido becomes the persistent one.
    /// </summary>
    GameObject SonidoDeMainMenu; 
    public GameObject Sonido;
	
	Vector3 RotacionCamara;
	/// <summary>
	/// Loading screen controller; Play enables it and passes it IndexRandom.
	/// </summary>
	public iGUICode_Loading ObjetoLoading;
	/// <summary>
	/// Selected world index, 0 to 4. Together with IntNivel it forms the flat level index
	/// IndexRandom*4+IntNivel used for stars, map names and challenge targets.
	/// </summary>
	int IndexRandom;
	GameObject ObjetoRandom;
	Touch Toque;
    //For Join two atls 
    Texture PrimerAtlas;
    /// <summary>
    /// The two atlas textures, taken from Materiales[0] and Materiales[1] in Awake and used to bind
    /// the atlas widgets by their TextureType.
    /// </summary>
    Texture SegundoAtlas;
    iGUITextureUV[] ObjetosTexturas;
    iGUIButtonAtlas[] ObjetosBotones;
    public Material[] Materiales;

	/// <summary>
	/// Whether the boss on screen is the second form (index 17). The boss button resets it, so the
	/// first toggle goes to 17.
	/// </summary>
	bool Transformacion;

    int IntNivel; //guarda el nivel de acuerdo al mapa
	
	
	string NombreMapa=string.Empty;
	string Profile=string.Empty;
	/// <summary>
	/// Stars reserved by upgrades bought this session but not yet confirmed; the stars still
	/// available are Estrellas minus this value.
	/// </summary>
	int IntSumaEstrellas=0;
	/// <summary>
	/// Star cost to raise the selected upgrade from level 0, 1 and 2; each upgrade avatar handler
	/// sets it.
	/// </summary>
	int[] PrecioUpgrade=new int[3];
	/// <summary>
	/// Index of the upgrade on display, 0 to 12. It indexes both level arrays and the dot layout.
	/// </summary>
	int IndexNivelUpgrade=0;
	/// <summary>
	/// Saved level per upgrade, 0 to 3, and the pending copy that the buy button edits. Undo and
	/// back copy saved into pending; the Yes handler copies pending into saved.
	/// </summary>
	public int[] NivelUpgradeGuardados=new int[13];
	public int[] NivelUpgradePorGuardar=new int[13];
	/// <summary>
	/// Atlas x-coordinates for a dot: Vacio for an unbought level, Medio for a level bought but not
	/// confirmed, Lleno for a saved level.
	/// </summary>
	float Vacio=0.81f;
	float Medio=0.83f;
	float Lleno=0.848f;
	Vector2 PosIni=new Vector2(0.5005f,0.4995f); // posicion del primer boton de upgrades
	/// <summary>
	/// Saved star balance, and the difficulty set by the buttons as 0, 1 or 2.
	/// </summary>
	int Estrellas;
	int Dificultad;
	/// <summary>
	/// Total stars ever confirmed on upgrades, capped at 50 once achievement slot 14 unlocks.
	/// </summary>
	int EstrellasGastadas;
	/// <summary>
	/// Saved achievement unlock flags and progress counts, read as 20 entries each; only slot 14 is
	/// touched here.
	/// </summary>
	int[] AchievementsLock=new int[20];
	int[] AchievementsLV1=new int[20];
	/// <summary>
	/// One entry per flat level index, nonzero when that level has stars. It drives the small map
	/// stars and the big star.
	/// </summary>
	public int[] NumeroEstrellasxMapas=new int[20];
	
	/// <summary>
	/// Settle detection for the world list. referenceScrollPos is the position sampled at
	/// TiempoPregunta, and EqualScrollPos turns true once two samples 0.5 s apart differ by less
	/// than 20.
	/// </summary>
	float referenceScrollPos;
	bool EqualScrollPos;
	float TiempoPregunta;
	/// <summary>
	/// Atlas x-coordinates of a star: x (0.897) for none, y (0.9263) for earned.
	/// </summary>
	Vector2 NormalEstrella=new Vector2(0.897f,0.9263f);
	
	public iGUITextureUV[] EstrellasMapas;
	
	public iGUIButtonAtlas[] AvatarsUpgrades;
	public iGUITextureUV[] MarcosUpgrades;
	public iGUITextureUV[] EstrellasGrandes;
	public iGUIButtonAtlas[] Mapas;
	/// <summary>
	/// For each upgrade, the CurrentLevel needed to use it; indices match AvatarsUpgrades and
	/// MarcosUpgrades.
	/// </summary>
	public int[] CurrentxPoderes;
	
	/// <summary>
	/// Game-mode value stored for the game scene at Play; it is fixed at 1 here.
	/// </summary>
	int TipoJuego=1;
	/// <summary>
	/// Scroll distance covered over the last 0.5 s sample. Below 20, the list counts as stopped.
	/// </summary>
	float VelocidadScroll;
	/// <summary>
	/// Set by ChequeoBestiario when the second boss form has been met; it gates the transformation
	/// button on the boss page.
	/// </summary>
	public bool TransformEnabled;
	string[] ArrayEnemigosBestiario;
	/// <summary>
	/// Names of met enemies, each a type plus a world suffix from Extenciones; ChequeoBestiario
	/// searches this list.
	/// </summary>
	public System.Collections.Generic.List<string> EnemigosBestiario=new System.Collections.Generic.List<string>();
	bool Contiene;
	/// <summary>
	/// Per-world flags passed to ADBotones for a non-unique enemy.
	/// </summary>
	int[] RealSelect=new int[5];
	/// <summary>
	/// Rows are enemy indices as PutEnemie uses them, and columns are worlds in Extenciones order;
	/// 1 means that enemy was met in that world. Only rows 0 to 16 are written.
	/// </summary>
	private int[,] EnemigosAgregados=new int[47,5];
	/// <summary>
	/// World suffixes in column order 0 to 4, the same order as the world scroll anchors.
	/// </summary>
	string[] Extenciones=new string[]{"Bosque","Hielo","Isla","Fuego","Ancestral"};
	
	void Awake(){
        // If a music object tagged Sonido1 already exists from an earlier scene, it keeps playing
        // and this scene's Sonido is left alone. Otherwise this scene's Sonido is made to outlive
        // scene loads and is started.
        SonidoDeMainMenu=GameObject.FindGameObjectWithTag("Sonido1");
        if(SonidoDeMainMenu==null){
           DontDestroyOnLoad(Sonido);
           Sonido.audio.Play();
        }
        else{
           // After retagging, the surviving music object no longer matches the Sonido1 search; the
           // Play handler later destroys it.
           SonidoDeMainMenu.tag="Sonido2";
        }

        // Progress level, which gates the maps, upgrades and hero pages that unlock.
        CurrentLevel=PlayerPrefs.GetInt("CLevel",0);
		
		// Star flags for 20 levels: four per world across five worlds.
		NumeroEstrellasxMapas=PlayerPrefsX.GetIntArray("EstrellasxNivelesC",0,20);
		
		TipoJuego=1;
		
		// Met-enemy names, read as 47 entries and copied into a list so ChequeoBestiario can use
		// Contains.
		ArrayEnemigosBestiario=PlayerPrefsX.GetStringArray("EnemigosBestiario",string.Empty,47);
		
		for(int i=0;i<ArrayEnemigosBestiario.Length;i++){
			EnemigosBestiario.Add(ArrayEnemigosBestiario[i]);
		}

        //Scripts para combinar los atlases
        PrimerAtlas=Materiales[0].mainTexture;
        SegundoAtlas=Materiales[1].mainTexture;
        // Each active texture widget is bound to the first or second atlas by its TextureType, and
        // widgets with any other type keep their own texture. Buttons get the same treatment on
        // their Normal image below.
        ObjetosTexturas= (iGUITextureUV[])FindObjectsOfType(typeof(iGUITextureUV));
        for(int i=0;i<ObjetosTexturas.Length;i++){
            if(ObjetosTexturas[i].TextureType==0){
                  ObjetosTexturas[i].texture=PrimerAtlas;
            }
            else if(ObjetosTexturas[i].TextureType==1){
                  ObjetosTexturas[i].texture=SegundoAtlas;
            }
        }
        ObjetosBotones= (iGUIButtonAtlas[])FindObjectsOfType(typeof(iGUIButtonAtlas));
        for(int i=0;i<ObjetosBotones.Length;i++){
            if(ObjetosBotones[i].TextureType==0){
                  ObjetosBotones[i].Normal=PrimerAtlas;
            }
            else if(ObjetosBotones[i].TextureType==1){
                  ObjetosBotones[i].Normal=SegundoAtlas;
            }
        }


        // Set before the saved state loads; from here on, getInstance returns this object.
        instance = this;
		// Last chosen level, world, profile name, star balance, upgrade levels, difficulty and
		// spending are restored, with defaults for a first run.
		IntNivel=PlayerPrefs.GetInt("Nivel",0);
		NombreMapa=PlayerPrefs.GetString("Mapa","Bosque");
		Profile=PlayerPrefs.GetString("Profile","Put your nick here");
		Estrellas=PlayerPrefs.GetInt("Estrellas",0);
		NivelUpgradeGuardados=PlayerPrefsX.GetIntArray("Upgrades",0,13);
		Dificultad=PlayerPrefs.GetInt("Dificultad",0);
		EstrellasGastadas=PlayerPrefs.GetInt("EstrellasGas",0);
		AchievementsLock=PlayerPrefsX.GetIntArray("Achievements",0,20);
		AchievementsLV1=PlayerPrefsX.GetIntArray("CantidadAchievements",0,20);
	}
	// Use this for initialization
	void Start () {

       // The effects source is scaled by the saved effects volume, while the music volume is set
       // outright.
       audio.volume=audio.volume*PlayerPrefs.GetFloat("FXVolumen",0.5f);
       Sonido.audio.volume=PlayerPrefs.GetFloat("MusicVolumen",0.5f);

		// The hero tab is the default, so touch rotation works for heroes before any tab is
		// pressed.
		Heroes=true;
		
		// Pending levels start equal to saved ones. Example: saved level 2 fills dots i*3 and
		// i*3+1 with Lleno, and the third dot keeps the coordinate the layout gave it.
		for(int i=0;i<13;i++){
			NivelUpgradePorGuardar[i]=NivelUpgradeGuardados[i];
			if(NivelUpgradeGuardados[i]==0){
				for(int j=0;j<3;j++){
					BolitasUpgrades[i*3+j].coords.x=Vacio;
				}
			}
			else{
								
				for(int j=0;j<NivelUpgradeGuardados[i];j++){
					BolitasUpgrades[i*3+j].coords.x=Lleno;
				}
			}
		}
		// The current device tilt becomes the neutral pose, so the sky pans only when the device
		// tilts away from how it was held at start.
		AccelerometroCalibrate.x=-Input.acceleration.y;
		AccelerometroCalibrate.z= Input.acceleration.x;
		
		labelEstrellas.label.text=string.Empty+(Estrellas);
		labelEstrellasUp.label.text=string.Empty+(Estrellas);
		labelProfile.label.text=Profile;
		
		// Five world panels plus the filler image, minus the screen width, give the scroll range.
		// Example: panels 1024 wide, filler 100, screen 1024 gives 5*1024+100-1024 = 4196.
		LimiteScroll=containerBosque.getAbsoluteRect().width*5+imageRelleno.getAbsoluteRect().width-Screen.width;

		//Map selection
		if(NombreMapa=="Bosque"){
			// The saved world scrolls the list to its anchor, a position out of 3173 scaled to
			// LimiteScroll; with 4196, the Hielo anchor is 770*4196/3173 ≈ 1018.2. BusquedaMundo
			// then selects that world.
			listBoxMundos.setHorizontalScrollPosition(0);
			BusquedaMundo();
		}
		else if(NombreMapa=="Hielo"){
			listBoxMundos.setHorizontalScrollPosition(770f*LimiteScroll/3173f);
			BusquedaMundo();
		}
		else if(NombreMapa=="Isla"){
			listBoxMundos.setHorizontalScrollPosition(1565f*LimiteScroll/3173f);
			BusquedaMundo();
		}
		else if(NombreMapa=="Fuego"){
			listBoxMundos.setHorizontalScrollPosition(2355f*LimiteScroll/3173f);
			BusquedaMundo();
		}
		else if(NombreMapa=="Ancestral"){
			listBoxMundos.setHorizontalScrollPosition(3172f*LimiteScroll/3173f);
			BusquedaMundo();
		}
		
		// The main star counter hides itself at zero.
		if(Estrellas>0){
			labelEstrellas.enabled=true;
			labelEstrellas.label.text=string.Empty+(Estrellas);
		}
		else{
			labelEstrellas.enabled=false;
		}
		// The bestiary backdrop plane uses the second atlas.
		Plano.material.mainTexture=SegundoAtlas;
		
		//Enable the maps unlocked by the current level
		if(CurrentLevel>=20){
			// Maps unlock four at a time, one world per four progress levels. Example:
			// CurrentLevel 10 reaches the >=8 branch and enables Mapas 0 to 7; below 4, none are
			// enabled here.
			for(int i=0;i<20;i++){
				Mapas[i].enabled=true;
			}
		}
		else if(CurrentLevel>=16){
			for(int i=0;i<16;i++){
				Mapas[i].enabled=true;
			}
		}
		else if(CurrentLevel>=12){
			for(int i=0;i<12;i++){
				Mapas[i].enabled=true;
			}
		}
		else if(CurrentLevel>=8){
			for(int i=0;i<8;i++){
				Mapas[i].enabled=true;
			}
		}
		else if(CurrentLevel>=4){
			for(int i=0;i<4;i++){
				Mapas[i].enabled=true;
			}
		}
		
		//Show Stars on the maps
		
		for(int i=0;i<NumeroEstrellasxMapas.Length;i++){
			// Each level with stars shows a filled small star. The big star follows the level
			// BusquedaMundo just selected, at IndexRandom*4+IntNivel.
			if(NumeroEstrellasxMapas[i]!=0){
				EstrellasMapas[i].coords.x=NormalEstrella.y;
				if(i==IndexRandom*4+IntNivel){
					EstrellasGrandes[0].coords.x=NormalEstrella.y;	
				}
			}
		}
		
		//Show the upgrades unlocked by the current level
		for(int i=0;i<CurrentxPoderes.Length;i++){
			// Locked upgrades are still shown, at half opacity, with the avatar passive so it
			// cannot be clicked.
			if(CurrentLevel>=CurrentxPoderes[i]){
				AvatarsUpgrades[i].enabled=true;
				MarcosUpgrades[i].enabled=true;
			}
			else{
				AvatarsUpgrades[i].enabled=true;
				AvatarsUpgrades[i].opacity=0.5f;
				AvatarsUpgrades[i].passive=true;
				MarcosUpgrades[i].enabled=true;
				MarcosUpgrades[i].opacity=0.5f;
			}
		}
		
		// Bestiary buttons are unlocked last, once CurrentLevel and the met list are loaded.
		ChequeoBestiario();
	}
	
	public static iGUICode_Challenge getInstance(){
		return instance;
	}
	// Update is called once per frame
	void Update () {
		
		// Input handling runs only while the map view or the upgrade view is open.
		if(containerMapaMenu.enabled || containerUpgrades.enabled){
			// Releasing the drag arms snapping, and pressing cancels it and restarts settle
			// detection, so the list is not pulled while the finger is on it.
			if(Input.GetMouseButtonUp(0)&& !MoverMundos){
				MoverMundos=true;
			}
			if(Input.GetMouseButtonDown(0)){
				MoverMundos=false;
				
				EqualScrollPos=false;
				TiempoPregunta=0;
			}
			// Tilt relative to the calibrated pose; MoverCielo reads this shared dir.
			dir.x=-Input.acceleration.y-AccelerometroCalibrate.x;
			dir.z= Input.acceleration.x-AccelerometroCalibrate.z;
			if(containerMapaMenu.enabled){
				MoverCielo(textureUVDia);
			}
			else{
				MoverCielo(textureUVAtardecerUpdrades);
			}
			
			
		}
		// After release, the scroll position is sampled every 0.5 s. Example: positions 400 then
		// 412 give a speed of 12, under 20, so the list counts as stopped and BusquedaMundo picks
		// the target.
		if(!EqualScrollPos && MoverMundos){
			if(TiempoPregunta==0){
				TiempoPregunta=Time.time;
				referenceScrollPos=listBoxMundos.scrollPosition.x;
			}
			else if(Time.time-TiempoPregunta>0.5f){
				VelocidadScroll=Mathf.Abs(referenceScrollPos-listBoxMundos.scrollPosition.x);
				referenceScrollPos=listBoxMundos.scrollPosition.x;
				TiempoPregunta=Time.time;
				if(VelocidadScroll<20){
					EqualScrollPos=true;
					BusquedaMundo();
					TiempoPregunta=0;
					VelocidadScroll=0;
				}
			}
		}
		// Snapping runs only after the scroll has settled, so it does not fight the list's own
		// inertia.
		if(MoverMundos && EqualScrollPos){
			SmoothMove();
		}
		if(BloquearMenus){
			Bloquear(TDelay);
		}
		// A horizontal finger drag turns the shown model about y. The last boss turns as a whole;
		// other models turn their Animacion child.
		if(Heroes||enemies){
			if(ObjetoPersonaje!=null && Input.touchCount>0){
				Toque= Input.GetTouch(0);
				
				if (Toque.phase == TouchPhase.Moved){
					RotacionPersonaje.y-= Input.GetTouch(0).deltaPosition.x;
					if(!ObjetoPersonaje.LastBoss)
						ObjetoPersonaje.Animacion.transform.localEulerAngles = RotacionPersonaje;
					else{
						ObjetoPersonaje.transform.localEulerAngles = RotacionPersonaje;
					}
				}
				
			}
		}
	}
	
	public void DesbloqueoCosas(){
	}
	
	Vector3 AccelerometroCalibrate=Vector3.zero;
	
	Vector3 dir = Vector3.zero;
    float speed = 0.15f;
    /// <summary>
    /// Pans a sky texture by tilt, clamping coords.x to 0.49 to 0.68 and coords.y to 0.63 to 0.75;
    /// a value that would pass a bound is pinned to it.
    /// </summary>
    public void MoverCielo(iGUITextureUV ObjetoTextura){
        // Above the 0.1 dead zone, speed resets to 0.1. Example: dir.x 0.5 at deltaTime 0.02
        // shifts x by 0.5*0.02*0.1 = 0.001 per frame.
        if (Mathf.Abs(dir.x) > 0.1f){ //here we do the actual movement
			
            if (dir.sqrMagnitude > 1)
                dir.Normalize();

            speed = 0.1f;
            // dir is scaled to this frame's time and divided back afterwards, so the field stays
            // in per-second units.
            dir *= Time.deltaTime;
			if(ObjetoTextura.coords.x+(dir.x*speed)>=0.49F && ObjetoTextura.coords.x+(dir.x*speed)<=0.68f){
            	ObjetoTextura.coords.x = ObjetoTextura.coords.x + dir.x * speed;
			}
			else if(ObjetoTextura.coords.x+(dir.x*speed)<0.49F){
				ObjetoTextura.coords.x = 0.49F;
			}
			else {
	            ObjetoTextura.coords.x = 0.68f;
			}
            dir /= Time.deltaTime;
        } else if (speed > 0) {
            // Inside the dead zone, speed decays by deltaTime/5, going from 0.1 to 0 in 0.5 s.
            // Speed is shared with the vertical axis, so when both axes decay in the same frame
            // that time halves.
            speed -= Time.deltaTime / 5;
            if (speed < 0)
                speed = 0;

            dir *= Time.deltaTime;
            if(ObjetoTextura.coords.x+(dir.x*speed)>=0.49F && ObjetoTextura.coords.x+(dir.x*speed)<=0.68f){
            	ObjetoTextura.coords.x = ObjetoTextura.coords.x + dir.x * speed;
			}
			else if(ObjetoTextura.coords.x+(dir.x*speed)<0.49F){
				ObjetoTextura.coords.x = 0.49F;
			}
			else {
	            ObjetoTextura.coords.x = 0.68f;
			}
            dir /= Time.deltaTime;
        }
		// The same pan for the vertical axis, using dir.z.
		if (Mathf.Abs(dir.z) > 0.1f){ //here we do the actual movement
			
            if (dir.sqrMagnitude > 1)
                dir.Normalize();

            speed = 0.1f;
            dir *= Time.deltaTime;
			if(ObjetoTextura.coords.y+(dir.z*speed)>=0.63F && ObjetoTextura.coords.y+(dir.z*speed)<=0.75f){
	            ObjetoTextura.coords.y = ObjetoTextura.coords.y + dir.z * speed;
			}
			else if(ObjetoTextura.coords.y+(dir.z*speed)<0.63F){
				ObjetoTextura.coords.y = 0.63F;
			}
			else {
	            ObjetoTextura.coords.y = 0.75f;
			}
			
            dir /= Time.deltaTime;
        } else if (speed > 0) {
            speed -= Time.deltaTime / 5;
            if (speed < 0)
                speed = 0;

            dir *= Time.deltaTime;
			if(ObjetoTextura.coords.y+(dir.z*speed)>=0.63F && ObjetoTextura.coords.y+(dir.z*speed)<=0.75f){
	            ObjetoTextura.coords.y = ObjetoTextura.coords.y + dir.z * speed;
			}
			else if(ObjetoTextura.coords.y+(dir.z*speed)<0.63F){
				ObjetoTextura.coords.y = 0.63F;
			}
			else {
	            ObjetoTextura.coords.y = 0.75f;
			}
            dir /= Time.deltaTime;
        }		
    }
	/// <summary>
	/// Makes GameRoot passive for TiempoBloqueo seconds from its first call. Update keeps calling
	/// it while BloquearMenus is set; the last call restores input and full opacity and clears the
	/// flags for the next use.
	/// </summary>
	public void Bloquear(float TiempoBloqueo){
		if(!PedirTiempo){
			CurrentTime=Time.time;
			GameRoot.passive=true;
			PedirTiempo=true;
		}
		if(Time.time>=CurrentTime+TiempoBloqueo){

			BloquearMenus=false;	
			PedirTiempo=false;
			GameRoot.passive=false;
			GameRoot.opacity=1;
		}
	}
	
	/// <summary>
	/// Maps the settled scroll position to one of five worlds, sets the snap target and direction,
	/// and shows that world's arrows. It refreshes the map panel only when the world changed.
	/// </summary>
	public void BusquedaMundo(){
		// All arrow groups are hidden first, so only the chosen world's group ends up visible.
		containerFlechasH.enabled=false;
		containerFlechasB.enabled=false;
		containerFlechasI.enabled=false;
		containerFlechasF.enabled=false;
		containerFlechasA.enabled=false;
		
		// Thresholds and anchors are positions out of 3173 scaled by LimiteScroll. Example with
		// LimiteScroll 3173: a scroll of 900 falls in the second band (385 to 1155) and is above
		// 770, so the target is 770 with Velocidad -1.
		if(listBoxMundos.scrollPosition.x<=385f*LimiteScroll/3173f){
			CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
			PosicionFinal.x=0;
			Velocidad=-1;
			containerFlechasB.enabled=true;
			OnceMapa=0;
		}
		else if(listBoxMundos.scrollPosition.x<=1155f*LimiteScroll/3173f){
			if(listBoxMundos.scrollPosition.x>770f*LimiteScroll/3173f){
			
				CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
				PosicionFinal.x=770f*LimiteScroll/3173f;
				Velocidad=-1;
			}
			else{
			
				CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
				PosicionFinal.x=770f*LimiteScroll/3173f;
				Velocidad=1;
			}
			PosicionFinal.x=770f*LimiteScroll/3173f;
			containerFlechasH.enabled=true;
			OnceMapa=1;
		}
		else if(listBoxMundos.scrollPosition.x<=1960f*LimiteScroll/3173f){
			if(listBoxMundos.scrollPosition.x>1565f*LimiteScroll/3173f){
		
				CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
				PosicionFinal.x=1565f*LimiteScroll/3173f;
				Velocidad=-1;
			}
			else{
			
				CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
				PosicionFinal.x=1565f*LimiteScroll/3173f;
				Velocidad=1;
			}
			containerFlechasI.enabled=true;
			OnceMapa=2;
			PosicionFinal.x=1565f*LimiteScroll/3173f;
		}
		else if(listBoxMundos.scrollPosition.x<=2745f*LimiteScroll/3173f){
			if(listBoxMundos.scrollPosition.x>2355f*LimiteScroll/3173f){
			
				CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
				PosicionFinal.x=2355f*LimiteScroll/3173f;
				Velocidad=-1;
			}
			else{
			
				CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
				PosicionFinal.x=2355f*LimiteScroll/3173f;
				Velocidad=1;
			}
			PosicionFinal.x=2355f*LimiteScroll/3173f;
			containerFlechasF.enabled=true;
			OnceMapa=3;
		}
		else if(listBoxMundos.scrollPosition.x<=3173f*LimiteScroll/3173f){
			// The last band targets 3172/3173 of the range rather than its very end.
			CurrentPosicionFinal.x=listBoxMundos.scrollPosition.x;
			PosicionFinal.x=3172f*LimiteScroll/3173f;
			Velocidad=1;
			containerFlechasA.enabled=true;
			OnceMapa=4;
		}
		
		// The panel refresh happens only on a world change. A locked world clears the goal,
		// disables Play and shows an empty big star.
		if(OnceMapa!=OnceMapaAux){
			OnceMapaAux=OnceMapa;
			buttonAtlasPlay.passive=false;
			// A world is playable once CurrentLevel reaches 4, 8, 12, 16 or 20 for worlds 0 to 4;
			// selecting it defaults to level 0.
			if(OnceMapa==0 && CurrentLevel>=4){
				NombreMapa="Bosque";
				IndexRandom=0;
				DesactivarFlechas(OnceMapa,0);
			}
			else if(OnceMapa==1 && CurrentLevel>=8){
				NombreMapa="Hielo";
				IndexRandom=1;
				DesactivarFlechas(OnceMapa,0);
			}
			else if(OnceMapa==2 && CurrentLevel>=12){
				NombreMapa="Isla";
				IndexRandom=2;
				DesactivarFlechas(OnceMapa,0);
			}
			else if(OnceMapa==3 && CurrentLevel>=16){
				NombreMapa="Fuego";
				IndexRandom=3;
				DesactivarFlechas(OnceMapa,0);
			}
			else if(OnceMapa==4 && CurrentLevel>=20){
				NombreMapa="Ancestral";
				IndexRandom=4;
				DesactivarFlechas(OnceMapa,0);
			}
			else{
				labelGoal.label.text=string.Empty;
				labelDescripcion.label.text="locked Map";
				buttonAtlasPlay.passive=true;
				textureUVMiniMapa.enabled=false;
				EstrellasGrandes[0].coords.x=NormalEstrella.x;
			}
		}
		
		// MoverMundos is set so that SmoothMove runs on the next frame while EqualScrollPos stays
		// true.
		PosicionFinal.y=0;
		MoverMundos=true;
	}

	/// <summary>
	/// Eases CurrentPosicionFinal toward PosicionFinal by 4.5*RestaX*deltaTime each frame. Example:
	/// 100 units away at deltaTime 0.02 moves 9, then 8.19, shrinking until it is within 0.01; it
	/// then snaps exactly and clears the snap flags.
	/// </summary>
	public void SmoothMove(){
		// RestaX is the remaining distance in the direction of travel. If the scroll overshoots,
		// it turns negative and the else branch snaps.
		if(Velocidad>0){
			RestaX=PosicionFinal.x-CurrentPosicionFinal.x;
		}
		else{
			RestaX=CurrentPosicionFinal.x-PosicionFinal.x;
		}
		if(RestaX>0.01f){
			
			DegradeVelocidad=Velocidad*(RestaX*1.5f*Time.deltaTime*VelocidadNormalizada);
			CurrentPosicionFinal.x+=DegradeVelocidad;			
			CurrentPosicionFinal.y=0;
			if(MoverMundos){
				listBoxMundos.scrollPosition.x=CurrentPosicionFinal.x;
			}
		}
		else{
			CurrentPosicionFinal=PosicionFinal;
			if(MoverMundos){
				listBoxMundos.scrollPosition.x=CurrentPosicionFinal.x;
				MoverMundos=false;
				EqualScrollPos=false;
			}
		}
	}

	/// <summary>
	/// Progress level loaded in Awake; because it is public, any value set in the scene is replaced
	/// at runtime.
	/// </summary>
	public int CurrentLevel;
	
	/// <summary>
	/// Selects level nivel in world Mapa. It shows only that level's arrow, stores IntNivel, and
	/// fills the name, description, goal, minimap and big star for level IndexRandom*4+nivel. A
	/// nivel outside 0 to 3 leaves all four arrows hidden.
	/// </summary>
	public void DesactivarFlechas(int Mapa,int nivel){
		if(Mapa==0){
			textureUVFlechaB0.enabled=false;
			textureUVFlechaB1.enabled=false;
			textureUVFlechaB2.enabled=false;
			textureUVFlechaB3.enabled=false;
			if(nivel==0){
				textureUVFlechaB0.enabled=true;
			}
			else if (nivel==1){
				textureUVFlechaB1.enabled=true;
			}
			else if(nivel==2){
				textureUVFlechaB2.enabled=true;
			}
			else if (nivel==3){
				textureUVFlechaB3.enabled=true;
			}
		}
		else if(Mapa==1){
			textureUVFlechaH0.enabled=false;
			textureUVFlechaH1.enabled=false;
			textureUVFlechaH2.enabled=false;
			textureUVFlechaH3.enabled=false;
			if(nivel==0){
				textureUVFlechaH0.enabled=true;
			}
			else if (nivel==1){
				textureUVFlechaH1.enabled=true;
			}
			else if(nivel==2){
				textureUVFlechaH2.enabled=true;
			}
			else if (nivel==3){
				textureUVFlechaH3.enabled=true;
			}
		}
		else if(Mapa==2){
			textureUVFlechaI0.enabled=false;
			textureUVFlechaI1.enabled=false;
			textureUVFlechaI2.enabled=false;
			textureUVFlechaI3.enabled=false;
			if(nivel==0){
				textureUVFlechaI0.enabled=true;
			}
			else if (nivel==1){
				textureUVFlechaI1.enabled=true;
			}
			else if(nivel==2){
				textureUVFlechaI2.enabled=true;
			}
			else if (nivel==3){
				textureUVFlechaI3.enabled=true;
			}
		}
		else if(Mapa==3){
			textureUVFlechaF0.enabled=false;
			textureUVFlechaF1.enabled=false;
			textureUVFlechaF2.enabled=false;
			textureUVFlechaF3.enabled=false;
			if(nivel==0){
				textureUVFlechaF0.enabled=true;
			}
			else if (nivel==1){
				textureUVFlechaF1.enabled=true;
			}
			else if(nivel==2){
				textureUVFlechaF2.enabled=true;
			}
			else if (nivel==3){
				textureUVFlechaF3.enabled=true;
			}
		}
		else if(Mapa==4){
			textureUVFlechaA0.enabled=false;
			textureUVFlechaA1.enabled=false;
			textureUVFlechaA2.enabled=false;
			textureUVFlechaA3.enabled=false;
			if(nivel==0){
				textureUVFlechaA0.enabled=true;
			}
			else if (nivel==1){
				textureUVFlechaA1.enabled=true;
			}
			else if(nivel==2){
				textureUVFlechaA2.enabled=true;
			}
			else if (nivel==3){
				textureUVFlechaA3.enabled=true;
			}
		}
		 IntNivel=nivel;
		textureUVMiniMapa.enabled=true;
		// The Texts indices use IndexRandom, not Mapa, so the world BusquedaMundo chose decides
		// the texts.
		labelMapa.label.text=Texts.Mapas[IndexRandom*4+nivel];
		labelDescripcion.label.text="The objective is to fill the fruit bar. Drag your finger over 3 or more enemies of the same kind to defeat them.";
		labelGoal.label.text="Obtain "+Texts.DescripcionChallenge[IndexRandom*4+nivel]+" points to fill the fruit bar.";
		
		// Minimap atlas cell: the column comes from the level, the row from the world. Example:
		// Mapa 2, nivel 3 gives x = 0.4726+3*0.1318 = 0.868 and y = 1-3*0.0986 = 0.7042.
		textureUVMiniMapa.coords.x=0.4726f+nivel*0.1318f;
		textureUVMiniMapa.coords.y=1-(Mapa+1)*0.0986f;
		if(NumeroEstrellasxMapas[IndexRandom*4+IntNivel]!=0){
			EstrellasGrandes[0].coords.x=NormalEstrella.y;	
		}
		else{
			EstrellasGrandes[0].coords.x=NormalEstrella.x;	
		}
	}
	
	/// <summary>
	/// Level buttons: the letter picks the world passed to DesactivarFlechas (B 0, H 1, I 2, F 3, A
	/// 4), and the digit picks the level within it.
	/// </summary>
	public void buttonAtlasB0_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(0,0);
	}

	public void buttonAtlasB1_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(0,1);
	}

	public void buttonAtlasB2_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(0,2);
	}
	
	public void buttonAtlasB3_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(0,3);
	}
	
	public void buttonAtlasH0_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(1,0);
	}

	public void buttonAtlasH1_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(1,1);
	}

	public void buttonAtlasH2_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(1,2);
	}
	
	public void buttonAtlasH3_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(1,3);
	}
	
	public void buttonAtlasI0_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(2,0);	
	}

	public void buttonAtlasI1_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(2,1);
	}

	public void buttonAtlasI2_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(2,2);
	}
	
	public void buttonAtlasI3_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(2,3);
	}
	
	public void buttonAtlasF0_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(3,0);	
	}

	public void buttonAtlasF1_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(3,1);
	}

	public void buttonAtlasF2_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(3,2);
	}
	
	public void buttonAtlasF3_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(3,3);	
	}
	
	public void buttonAtlasA0_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(4,0);	
	}

	public void buttonAtlasA1_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(4,1);
	}

	public void buttonAtlasA2_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(4,2);
	}
	
	public void buttonAtlasA3_Click (iGUIButtonAtlas caller){
		audio.Play();
		DesactivarFlechas(4,3);
	}
	

	/// <summary>
	/// Leaves for scene 0. It blocks the map view, starts the loading panel and sends Descargar to
	/// each cached bestiary model after activating it. It then waits 0.5 s and loads at low
	/// background priority.
	/// </summary>
	public IEnumerator buttonBackMundos_Click (iGUIButtonAtlas caller){
        audio.Play();

		containerMapaMenu.passive=true;
		panelLoading.enabled=true;
		panelLoading.enableAnimation[0].act(panelLoading);
		for(int i=0;i<ListaHeroes.Length;i++){
			if(ListaHeroes[i]!=null){
				ListaHeroes[i].active=true;
				ListaHeroes[i].SendMessage("Descargar");
			}
		}
		for(int i=0;i<ListaEnemies.Length;i++){
			if(ListaEnemies[i]!=null){
				ListaEnemies[i].active=true;
				ListaEnemies[i].SendMessage("Descargar");
			}
		}
		yield return new WaitForSeconds(0.5f);	
		Application.backgroundLoadingPriority=ThreadPriority.Low;
		Application.LoadLevelAsync(0);
	}
	

	/// <summary>
	/// Leaving the upgrade view discards unconfirmed purchases: pending levels reset to saved, the
	/// dots are redrawn, the pending star sum clears, and tilt is recalibrated for the next sky
	/// view.
	/// </summary>
	public void buttonBackUpgrades_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(Estrellas>0){
			labelEstrellas.enabled=true;
			labelEstrellas.label.text=string.Empty+(Estrellas);
			
		}
		else{
			labelEstrellas.enabled=false;
		}
		labelEstrellasUp.label.text=string.Empty+(Estrellas);
		for(int i=0;i<13;i++){
			NivelUpgradePorGuardar[i]=NivelUpgradeGuardados[i];
			if(NivelUpgradeGuardados[i]==0){
				for(int j=0;j<3;j++){
					BolitasUpgrades[i*3+j].coords.x=Vacio;
				}
			}
			else{
				for(int j=0;j<3;j++){
					if(j<NivelUpgradeGuardados[i]){
						BolitasUpgrades[i*3+j].coords.x=Lleno;
					}
					else{
						BolitasUpgrades[i*3+j].coords.x=Vacio;
					}
				}
			}
		}
		
		IntSumaEstrellas=0;
		
		AccelerometroCalibrate.x=-Input.acceleration.y;
		AccelerometroCalibrate.z= Input.acceleration.x;
		
	}

	/// <summary>
	/// Each upgrade avatar moves the preview to its cell on a 0.125 grid from PosIni, selects its
	/// index, sets its three level prices and refreshes the buy button. Here: index 11, prices 1,
	/// 2, 4.
	/// </summary>
	public void buttonAtlasPB_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x;
		textureUVAvatar.coords.y=PosIni.y-0.125f;
		IndexNivelUpgrade=11;
		PrecioUpgrade[0]=1;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	/// <summary>
	/// Index 0, prices 1, 2, 3; the upgrade-view entry handler preselects this one.
	/// </summary>
	public void buttonAtlasFE_Click (iGUIButtonAtlas caller){
		audio.Play();
		
		textureUVAvatar.coords.x=PosIni.x;
		textureUVAvatar.coords.y=PosIni.y-0.375f;
		IndexNivelUpgrade=0;
		PrecioUpgrade[0]=1;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=3;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasHI_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x;
		textureUVAvatar.coords.y=PosIni.y-0.25f;
		IndexNivelUpgrade=1;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=3;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasRA_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.125f;
		textureUVAvatar.coords.y=PosIni.y-0.25f;
		IndexNivelUpgrade=2;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=3;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasFU_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.25f;
		textureUVAvatar.coords.y=PosIni.y-0.25f;
		IndexNivelUpgrade=3;
		PrecioUpgrade[0]=1;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=3;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasBH_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.375f;
		textureUVAvatar.coords.y=PosIni.y-0.25f;
		IndexNivelUpgrade=4;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasFX_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.375f;
		textureUVAvatar.coords.y=PosIni.y-0.125f;
		IndexNivelUpgrade=5;
		PrecioUpgrade[0]=1;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasCA_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.125f;
		textureUVAvatar.coords.y=PosIni.y;
		IndexNivelUpgrade=6;
		PrecioUpgrade[0]=1;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasMR_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.125f;
		textureUVAvatar.coords.y=PosIni.y-0.125f;
		IndexNivelUpgrade=10;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=3;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasMI_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.25f;
		textureUVAvatar.coords.y=PosIni.y-0.00f;
		IndexNivelUpgrade=7;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=3;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasCI_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.375f;
		textureUVAvatar.coords.y=PosIni.y;
		IndexNivelUpgrade=8;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=3;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasMG_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x+0.25f;
		textureUVAvatar.coords.y=PosIni.y-0.125f;
		IndexNivelUpgrade=9;
		PrecioUpgrade[0]=2;
		PrecioUpgrade[1]=2;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}

	public void buttonAtlasCR_Click (iGUIButtonAtlas caller){
		audio.Play();
		textureUVAvatar.coords.x=PosIni.x;
		textureUVAvatar.coords.y=PosIni.y;
		IndexNivelUpgrade=12;
		PrecioUpgrade[0]=1;
		PrecioUpgrade[1]=3;
		PrecioUpgrade[2]=4;
		BloquearBotonUpgrade(IndexNivelUpgrade);
	}
	
	/// <summary>
	/// Shows upgrade NU's text and the price of its next pending level, dimming the buy button when
	/// that price exceeds Estrellas-IntSumaEstrellas. Example: 5 stars with 3 pending and a next
	/// price of 4 gives 4 &gt; 2, so the button goes passive at half opacity.
	/// </summary>
	public void BloquearBotonUpgrade(int NU){
        labelDescripcionUP.label.text=Texts.Upgrades[NU];
		if(NivelUpgradePorGuardar[NU]<3){
			textureUVPrecioEstrella.enabled=true;
			labelEstrellasUpPower.enabled=true;
			labelMaxI.enabled=false;
			if(PrecioUpgrade[NivelUpgradePorGuardar[NU]]> Estrellas-IntSumaEstrellas){
				containerBotonUpgade.passive=true;
				containerBotonUpgade.opacity=0.5f;
			}
			else{
				containerBotonUpgade.passive=false;
				containerBotonUpgade.opacity=1;
			}
			
			labelEstrellasUpPower.label.text=string.Empty+PrecioUpgrade[NivelUpgradePorGuardar[NU]];
		}
		else{
			
			// At level 3 the price is hidden and the max label shown; the container stays active,
			// and the buy handler's level check ignores further clicks.
			containerBotonUpgade.passive=false;
			containerBotonUpgade.opacity=1;
			labelEstrellasUpPower.enabled=false;
			labelMaxI.enabled=true;
			textureUVPrecioEstrella.enabled=false;
		}
	}

	/// <summary>
	/// Buys one pending level: it reserves the price, marks that dot Medio, raises the pending
	/// level and enables Done and Undo. Example: level 1 with prices 2, 3, 4 reserves 3 and marks
	/// dot IndexNivelUpgrade*3+1.
	/// </summary>
	public void buttonAtlasUpPower_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(NivelUpgradePorGuardar[IndexNivelUpgrade]<3){
			labelMaxI.enabled=false;
			labelEstrellasUpPower.enabled=true;
			textureUVPrecioEstrella.enabled=true;
			// The price must be read before the increment below, since it is indexed by the
			// current pending level.
			IntSumaEstrellas+=PrecioUpgrade[NivelUpgradePorGuardar[IndexNivelUpgrade]];
			
			labelEstrellasUp.label.text=string.Empty+(Estrellas-IntSumaEstrellas);
			BolitasUpgrades[IndexNivelUpgrade*3+NivelUpgradePorGuardar[IndexNivelUpgrade]].coords.x=Medio;
			NivelUpgradePorGuardar[IndexNivelUpgrade]++;
			buttonAtlasDone.passive=false;
			buttonAtlasDone.opacity=1;
			buttonAtlasUndo.passive=false;
			buttonAtlasUndo.opacity=1;
			
			// The button state is then recomputed for the next level, the same way
			// BloquearBotonUpgrade does it.
			if(NivelUpgradePorGuardar[IndexNivelUpgrade]<3){
				labelEstrellasUpPower.label.text=string.Empty+PrecioUpgrade[NivelUpgradePorGuardar[IndexNivelUpgrade]];
				if(PrecioUpgrade[NivelUpgradePorGuardar[IndexNivelUpgrade]]> Estrellas-IntSumaEstrellas){
					containerBotonUpgade.passive=true;
					containerBotonUpgade.opacity=0.5f;
				}
				else{
					containerBotonUpgade.passive=false;
					containerBotonUpgade.opacity=1;
				}
				
			}
			else{
			
				containerBotonUpgade.passive=false;
				containerBotonUpgade.opacity=1;
				labelEstrellasUpPower.enabled=false;
				labelMaxI.enabled=true;
				textureUVPrecioEstrella.enabled=false;
			}
		}
	}

	/// <summary>
	/// Drops all pending purchases back to the saved levels and redraws each dot; unlike Start,
	/// dots above the saved level are reset to Vacio.
	/// </summary>
	public void buttonAtlasUndo_Click (iGUIButtonAtlas caller){
		audio.Play();
		buttonAtlasUndo.passive=true;
		labelEstrellasUpPower.enabled=true;
		labelMaxI.enabled=false;
		buttonAtlasUndo.opacity=0.5f;
		labelEstrellasUp.label.text=string.Empty+Estrellas;
		for(int i=0;i<13;i++){
			NivelUpgradePorGuardar[i]=NivelUpgradeGuardados[i];
			if(NivelUpgradeGuardados[i]==0){
				for(int j=0;j<3;j++){
					BolitasUpgrades[i*3+j].coords.x=Vacio;
				}
			}
			else{
				for(int j=0;j<3;j++){
					if(j<NivelUpgradeGuardados[i]){
						BolitasUpgrades[i*3+j].coords.x=Lleno;
					}
					else{
						BolitasUpgrades[i*3+j].coords.x=Vacio;
					}
				}
			}
		}
		
		IntSumaEstrellas=0;
		// The refresh shows the next price, or the maximum for an upgrade saved at level 3.
		BloquearBotonUpgrade(IndexNivelUpgrade);
		buttonAtlasDone.passive=true;
		buttonAtlasDone.opacity=0.5f;
	}
	
	/// <summary>
	/// Dims the upgrade view. The Yes and No handlers close the confirmation panel and restore the
	/// view.
	/// </summary>
	public void buttonAtlasDone_Click (iGUIButtonAtlas caller){
		audio.Play();
		containerUPall.passive=true;
		containerUPall.opacity=0.5f;
	}

	/// <summary>
	/// Closes the confirmation panel with both of its disable animations and restores the upgrade
	/// view without saving.
	/// </summary>
	public void buttonUpNo_ClickUp (iGUIButton caller){
		audio.Play();
		panelDone.disableAnimation[0].act(panelDone);
		panelDone.disableAnimation[1].act(panelDone);
		containerUPall.passive=false;
		containerUPall.opacity=1;
	}

	/// <summary>
	/// Commits the pending purchases: the reserved stars leave the balance, pending levels become
	/// saved, and their dots fill.
	/// </summary>
	public void buttonUpYes_ClickUp (iGUIButton caller){
		audio.Play();
		panelDone.disableAnimation[0].act(panelDone);
		panelDone.disableAnimation[1].act(panelDone);
		Estrellas=Estrellas-IntSumaEstrellas;
		for(int i=0;i<13;i++){
			NivelUpgradeGuardados[i]=NivelUpgradePorGuardar[i];
			for(int j=0;j<NivelUpgradeGuardados[i];j++){
				BolitasUpgrades[i*3+j].coords.x=Lleno;
			}
		}

		// Spending counts toward achievement slot 14 until it unlocks. Example: 45 spent plus 7
		// gives 52, which is capped to 50; one bonus star is added, the slot is saved as unlocked,
		// and full progress is reported.
		EstrellasGastadas=EstrellasGastadas+IntSumaEstrellas;
		if(AchievementsLock[14]==0){
			if(EstrellasGastadas>=50){
				EstrellasGastadas=50;
				Estrellas++;
				labelEstrellasUp.label.text=string.Empty+Estrellas;
				AchievementsLock[14]=1;
				PlayerPrefsX.SetIntArray("Achievements",AchievementsLock);
				Social.ReportProgress ("grp.WH_A_15", EstrellasGastadas*100.0/50, null);
			}
			
			PlayerPrefs.SetInt("EstrellasGas",EstrellasGastadas);
			
			AchievementsLV1[14]=EstrellasGastadas;
			PlayerPrefsX.SetIntArray("CantidadAchievements",AchievementsLV1);
					
		}
		
		PlayerPrefs.GetInt("EstrellasGas",0);
		
		// Upgrade levels and star balance are saved after the bonus, so the bonus star persists.
		PlayerPrefsX.SetIntArray("Upgrades",NivelUpgradeGuardados);
		PlayerPrefs.SetInt("Estrellas",Estrellas);
		IntSumaEstrellas=0;
		
		// The view is re-enabled, and Done and Undo are dimmed until another purchase.
		containerUPall.passive=false;
		containerUPall.opacity=1;
		buttonAtlasDone.passive=true;
		buttonAtlasDone.opacity=0.5f;
		buttonAtlasUndo.passive=true;
		buttonAtlasUndo.opacity=0.5f;
	}

	/// <summary>
	/// Dims the upgrade view behind its info panel; the info close handler restores it.
	/// </summary>
	public void buttonInfoUP_Click (iGUIButtonAtlas caller){
		audio.Play();
		containerUPall.passive=true;
		containerUPall.opacity=0.5f;
	}

	public void buttonUpInfoNo_ClickUp (iGUIButton caller){
		audio.Play();
		panelIUpgrade.disableAnimation[0].act(panelIUpgrade);
		panelIUpgrade.disableAnimation[1].act(panelIUpgrade);
		containerUPall.passive=false;
		containerUPall.opacity=1;
	}
	/// <summary>
	/// Dims the map view behind its info panel; buttonMapaInfoNo_Click restores it.
	/// </summary>
	public void buttonInfoMapa_Click (iGUIButtonAtlas caller){
		audio.Play();
		containerMapaAll.passive=true;
		containerMapaAll.opacity=0.5f;
	}
	public void buttonMapaInfoNo_Click (iGUIButton caller){
		audio.Play();
		panelIMapa.disableAnimation[0].act(panelIMapa);
		panelIMapa.disableAnimation[1].act(panelIMapa);
		containerMapaAll.passive=false;
		containerMapaAll.opacity=1;
	}

	/// <summary>
	/// Switches the bestiary to heroes: it clears the texts, hides the current model and, only when
	/// coming from enemies, moves Plano's texture offset. Example: scale.y 0.25 gives offset y 0.5.
	/// </summary>
	public void buttonAtlaaHeroes_Click (iGUIButtonAtlas caller){
        audio.Play();
		labelContenidoBes.label.text=string.Empty;
		labelNombrePersonaje.label.text=string.Empty;
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		if(enemies){
			Plano.material.mainTextureOffset=new Vector2(0,1-Plano.material.mainTextureScale.y*2);
		}
		Heroes=true;
		enemies=false;
	}

	/// <summary>
	/// Hero buttons each hide the current model and then show a hero index from 0 to 7 through
	/// PutHeroes; Cat uses 1 and Turtle uses 2.
	/// </summary>
	public void buttonDog_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(0);
	}

	public void buttonTurtle_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(2);
	}

	public void buttonCat_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(1);
	}

	public void buttonSnake_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(3);
	}

	public void buttonPenguin_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(4);
	}

	public void buttonAbyssal_ClickUp (iGUIButton caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(5);
	}

	public void buttonSalamande_ClickUp (iGUIButton caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(6);
		
	}

	public void buttonDragonH_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutHeroes(7);
	}
	
	/// <summary>
	/// Shows hero tipo and its texts. On first use it instantiates the prefab from Resources under
	/// ParentHeroes; otherwise it reactivates the cached copy. The hero then becomes the model that
	/// drags rotate, and the Wild button is shown.
	/// </summary>
	public void PutHeroes(int tipo){
		buttonAtlasWild.enabled=true;
		indexHeroes=tipo;
		labelContenidoBes.label.text=Texts.Heroes[indexHeroes];
		labelNombrePersonaje.label.text=PrefabsHeros[indexHeroes];
		if(ListaHeroes[indexHeroes]==null){
			ListaHeroes[indexHeroes]=(GameObject) Instantiate(Resources.Load("BestiarioPref/Heroes/"+PrefabsHeros[indexHeroes]));
			ListaHeroes[indexHeroes].transform.parent=ParentHeroes.transform;
		}
		else{
			ListaHeroes[indexHeroes].SetActiveRecursively(true);
		}
		ObjetoPersonaje=ListaHeroes[indexHeroes].GetComponent<Bestiario>();
		// Seeding from the model's pose prevents a jump on the first drag.
		RotacionPersonaje.y=ObjetoPersonaje.Animacion.transform.localEulerAngles.y;
	}
	
	/// <summary>
	/// Mirror of the hero tab: it hides Wild and, when coming from heroes, sets the offset to
	/// 1-scale.y, for example 0.75 for a scale of 0.25.
	/// </summary>
	public void buttonAtlasEnemies_Click (iGUIButtonAtlas caller){
        audio.Play();
		buttonAtlasWild.enabled=false;
		labelContenidoBes.label.text=string.Empty;
		labelNombrePersonaje.label.text=string.Empty;
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		if(Heroes){
			Plano.material.mainTextureOffset=new Vector2(0,1-Plano.material.mainTextureScale.y);
		}
		enemies=true;
		Heroes=false;
	}
	
	/// <summary>
	/// Plays the shown hero's special. Heroes 2, 3, 4 and 6 use mode 1, hero 5 uses mode 0 with the
	/// second trail, and the rest use mode 2. The trail is handed to the model, then activated.
	/// </summary>
	public void buttonAtlasWild_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			if(indexHeroes==2 ||indexHeroes==3 || indexHeroes==6 || indexHeroes==4){
				ObjetoPersonaje.Estela=Estela[0];
				ObjetoPersonaje.WildActivate(1);
				Estela[0].gameObject.SetActiveRecursively(true);
			}
			else if(indexHeroes!=5){
				ObjetoPersonaje.Estela=Estela[0];
				ObjetoPersonaje.WildActivate(2);
				Estela[0].gameObject.SetActiveRecursively(true);
			}
			else{
				ObjetoPersonaje.Estela=Estela[1];
				ObjetoPersonaje.WildActivate(0);
				Estela[1].gameObject.SetActiveRecursively(true);
			}
		}
	}
	
	/// <summary>
	/// Enemy buttons pass the row index that ChequeoBestiario uses, 0 to 16.
	/// </summary>
	public void buttonBrownie_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(0);
	}
	public void buttonFairy_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(1);
	}
	public void buttonGoblin_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(2);
	}
	public void buttonMiniOrc_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(3);
	}
	public void buttonSeaMonster_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(4);
	}
	public void buttonOrc_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(5);
	}
	public void buttonTreant_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(6);
	}
	public void buttonDigger_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(7);
	}
	public void buttonGolem_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(8);
	}
	public void buttonMinotauro_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(9);
	}
	public void buttonTriton_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(10);
	}
	public void buttonTroya_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(11);
	}
	public void buttonCyclops_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(12);
	}
	public void buttonYeti_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(13);
	}
	public void buttonGrifo_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(14);
	}
	public void buttonDragon_ClickUp (iGUIButton caller){
		audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(15);
	}
	/// <summary>
	/// The boss page resets the form flag, so the first transformation goes to 17. It shows the
	/// transform button once the second form is known.
	/// </summary>
	public void buttonBoss_ClickUp (iGUIButton caller){
		audio.Play();
		if(TransformEnabled){
			buttonAtlasTransformation.enabled=true;
		}
		Transformacion=false;
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Desactivate();
		}
		PutEnemie(16);
	}
	
	/// <summary>
	/// Shows enemy tipo the same way PutHeroes shows a hero, then decides which world skins may be
	/// picked.
	/// </summary>
	public void PutEnemie(int tipo){
		indexEnemies=tipo;
		labelContenidoBes.label.text=Texts.Enemies[indexEnemies];
		labelNombrePersonaje.label.text=PrefabsEnemies[indexEnemies];
		if(ListaEnemies[indexEnemies]==null){
			ListaEnemies[indexEnemies]=(GameObject) Instantiate(Resources.Load("BestiarioPref/Enemies/"+PrefabsEnemies[indexEnemies]));
			ListaEnemies[indexEnemies].transform.parent=ParentEnemies.transform;
		}
		else{
			ListaEnemies[indexEnemies].SetActiveRecursively(true);
		}
		ObjetoPersonaje=ListaEnemies[indexEnemies].GetComponent<Bestiario>();
		RotacionPersonaje.y=ObjetoPersonaje.Animacion.transform.localEulerAngles.y;
		
		// A non-unique enemy offers world i only if its prefab lists that world, the player met it
		// there, and CurrentLevel reaches its unlock for that world. Example: listed and met in
		// world 1 with unlock 6 at CurrentLevel 4 leaves world 1 off. Unique enemies pass their
		// own Mundos flags as they are.
		if(!ObjetoPersonaje.Unico){
			if(ObjetoPersonaje.Mundos[0]==1 && EnemigosAgregados[indexEnemies,0]==1){
				if(CurrentLevel>=ObjetoPersonaje.CurrentUnlock[0]){
					RealSelect[0]=1;
				}
				else{
					RealSelect[0]=0;
				}
			}
			else{
				RealSelect[0]=0;
			}
			if(ObjetoPersonaje.Mundos[1]==1 && EnemigosAgregados[indexEnemies,1]==1){
				if(CurrentLevel>=ObjetoPersonaje.CurrentUnlock[1]){
					RealSelect[1]=1;
				}
				else{
					RealSelect[1]=0;
				}
			}
			else{
				RealSelect[1]=0;
			}
			if(ObjetoPersonaje.Mundos[2]==1 && EnemigosAgregados[indexEnemies,2]==1){
				if(CurrentLevel>=ObjetoPersonaje.CurrentUnlock[2]){
					RealSelect[2]=1;
				}
				else{
					RealSelect[2]=0;
				}
			}
			else{
				RealSelect[2]=0;
			}
			if(ObjetoPersonaje.Mundos[3]==1 && EnemigosAgregados[indexEnemies,3]==1){
				if(CurrentLevel>=ObjetoPersonaje.CurrentUnlock[3]){
					RealSelect[3]=1;
				}
				else{
					RealSelect[3]=0;
				}
			}
			else{
				RealSelect[3]=0;
			}
			if(ObjetoPersonaje.Mundos[4]==1 && EnemigosAgregados[indexEnemies,4]==1){
				if(CurrentLevel>=ObjetoPersonaje.CurrentUnlock[4]){
					RealSelect[4]=1;
				}
				else{
					RealSelect[4]=0;
				}
			}
			else{
				RealSelect[4]=0;
			}
			ADBotones(RealSelect);
		}
		else{
			ADBotones(ObjetoPersonaje.Mundos);
		}
	}
	
	
	/// <summary>
	/// World skin buttons ask the model to switch to skin 0 to 4.
	/// </summary>
	public void buttonAtlasBSK_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Change(0);
		}
	}
	public void buttonAtlasHSK_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Change(1);
		}
	}
	public void buttonAtlasISK_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Change(2);
		}
	}
	public void buttonAtlasFSK_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Change(3);
		}
	}
	public void buttonAtlasASK_Click (iGUIButtonAtlas caller){
        audio.Play();
		if(ObjetoPersonaje!=null){
			ObjetoPersonaje.Change(4);
		}
	}
	
	public void ADBotones(int[] Activador){
		if(indexEnemies!=16 && indexEnemies!=17){
			buttonAtlasTransformation.enabled=false;
		}
		for(int i=0;i<Select.Length;i++){
			Select[i].enabled=false;
			Once=false;
		}
		if(Activador[0]!=0){
			if(!Once){
				Select[0].enabled=true;
		 		ObjetoPersonaje.Change(0);
				Once=true;
			}
			buttonAtlasBSK.passive=false;
			buttonAtlasBSK.opacity=1;
			textureUVCB.opacity=1;
		}
		else{
			buttonAtlasBSK.passive=true;
			buttonAtlasBSK.opacity=0.3f;
			textureUVCB.opacity=0.3f;
		}
		if(Activador[1]!=0){
			if(!Once){
				Select[1].enabled=true;
	     		ObjetoPersonaje.Change(1);
				Once=true;
			}
			buttonAtlasHSK.passive=false;
			buttonAtlasHSK.opacity=1;
			textureUVCH.opacity=1;
		}
		else{
			buttonAtlasHSK.passive=true;
			buttonAtlasHSK.opacity=0.3f;
			textureUVCH.opacity=0.3f;
		}
		if(Activador[2]!=0){
			if(!Once){
				Select[2].enabled=true;
	     		ObjetoPersonaje.Change(2);
				Once=true;
			}
			buttonAtlasISK.passive=false;
			buttonAtlasISK.opacity=1;
			textureUVCI.opacity=1;
		}
		else{
			buttonAtlasISK.passive=true;
			buttonAtlasISK.opacity=0.3f;
			textureUVCI.opacity=0.3f;
		}
		if(Activador[3]!=0){
			if(!Once){
				Select[3].enabled=true;
	     		ObjetoPersonaje.Change(3);
				Once=true;
			}
			buttonAtlasFSK.passive=false;
			buttonAtlasFSK.opacity=1;
			textureUVCF.opacity=1;
		}
		else{
			buttonAtlasFSK.passive=true;
			buttonAtlasFSK.opacity=0.3f;
			textureUVCF.opacity=0.3f;
		}
		if(Activador[4]!=0){
			if(!Once){
				Select[4].enabled=true;
	    		ObjetoPersonaje.Change(4);
				Once=true;
			}
			buttonAtlasASK.passive=false;
			buttonAtlasASK.opacity=1;
			textureUVCA.opacity=1;
		}
		else{
			buttonAtlasASK.passive=true;
			buttonAtlasASK.opacity=0.3f;
			textureUVCA.opacity=0.3f;
		}
	}

	/// <summary>
	/// Entering the upgrade view dims Done and Undo and preselects the first upgrade, index 0.
	/// </summary>
	public void buttonAtlasUpUpgrade_Click (iGUIButtonAtlas caller){
        audio.Play();
        buttonAtlasDone.passive=true;
		buttonAtlasDone.opacity=0.5f;
		buttonAtlasUndo.passive=true;
		buttonAtlasUndo.opacity=0.5f;
        buttonAtlasFE_Click(buttonAtlasFE);
    }

	/// <summary>
	/// Toggles the boss between forms 16 and 17 after a 0.2 s delay, hiding the current model
	/// first.
	/// </summary>
	public IEnumerator buttonAtlasTransformation_Click (iGUIButtonAtlas caller){
        audio.Play();
		yield return new WaitForSeconds(0.2f);
		if(!Transformacion){
			if(ObjetoPersonaje!=null){
				ObjetoPersonaje.Desactivate();
			}
			PutEnemie(17);
			Transformacion=true;
		}
		else{
			if(ObjetoPersonaje!=null){
				ObjetoPersonaje.Desactivate();
			}
			PutEnemie(16);
			Transformacion=false;
		}
	}
		
	/// <summary>
	/// Starts the selected level. It blocks input, waits 0.5 s, stores the target, mode, level,
	/// world and difficulty for the game scene, and resets the camera. It then unloads cached
	/// models, hands off to the loading UI and disables this menu.
	/// </summary>
	public IEnumerator buttonAtlasPlay_Click (iGUIButtonAtlas caller){
        audio.Play();
		GameRoot.passive=true;
		yield return new WaitForSeconds(0.5f);
		// The target comes from the same flat index, IndexRandom*4+IntNivel, that the goal label
		// used.
		PlayerPrefs.SetInt("Challenge",Texts.DescripcionChallenge[IndexRandom*4+IntNivel]);
		RotacionCamara.y=90;
		Camara.transform.eulerAngles=RotacionCamara;
		Camara.transform.position= new Vector3(0,0.69f,-10.5f);
		
		PlayerPrefs.SetInt("TipoJuego",TipoJuego);
		PlayerPrefs.SetInt("Nivel",IntNivel);
		PlayerPrefs.SetString("Mapa",NombreMapa);
		PlayerPrefs.SetInt("Dificultad",Dificultad);
		PlayerPrefs.SetInt("ResumeGame",0);
		
		ObjetoLoading.IndexRandom=IndexRandom;
		for(int i=0;i<ListaHeroes.Length;i++){
			if(ListaHeroes[i]!=null){
				ListaHeroes[i].active=true;
				ListaHeroes[i].SendMessage("Descargar");
			}
		}
		for(int i=0;i<ListaEnemies.Length;i++){
			if(ListaEnemies[i]!=null){
				ListaEnemies[i].active=true;
				ListaEnemies[i].SendMessage("Descargar");
			}
		}
	
		ObjetoLoading.GameRootLoading.enabled=true;
		ObjetoLoading.enabled=true;
        // Destroys whichever music object Awake kept alive across scene loads: this scene's
        // Sonido, or the older one found by tag.
        if(SonidoDeMainMenu==null){
           Destroy(Sonido);
        }
        else{				
           Destroy(SonidoDeMainMenu);
        }
		GameRoot.enabled=false;
	}

	/// <summary>
	/// Difficulty is only stored here; it is saved when Play is pressed.
	/// </summary>
	public void buttonAtlasEasy_Click (iGUIButtonAtlas caller){
		audio.Play();
		Dificultad=0;
	}

	public void buttonAtlasMediun_Click (iGUIButtonAtlas caller){
		audio.Play();
		Dificultad=1;
	}

	public void buttonAtlasHard_Click (iGUIButtonAtlas caller){
		audio.Play();
		Dificultad=2;
	}
	/// <summary>
	/// Leaving the bestiary hides all models and the Wild button at once, and hides the backdrop
	/// plane after 0.5 s.
	/// </summary>
	public IEnumerator buttonAtlasBackBestiario_Click (iGUIButtonAtlas caller){
        audio.Play();
		buttonAtlasWild.enabled=false;
		labelContenidoBes.label.text=string.Empty;
		ParentHeroes.SetActiveRecursively(false);
		ParentEnemies.SetActiveRecursively(false);
		yield return new WaitForSeconds(0.5f);
		Plano.enabled=false;
	}
	/// <summary>
	/// Entering the bestiary shows the backdrop plane.
	/// </summary>
	public void buttonAtlasBestiario_Click (iGUIButtonAtlas caller){
		Plano.enabled=true;	
        audio.Play();
	}
	
	/// <summary>
	/// Unlocks bestiary buttons. Heroes unlock by CurrentLevel thresholds. An enemy unlocks when
	/// any of its checked world variants appears in the met list, and per-world flags are recorded
	/// in EnemigosAgregados. Contiene is shared and cleared after each enemy.
	/// </summary>
	public void ChequeoBestiario(){
		// Snake unlocks at 1, Penguin at 5, Abyssal at 9, Salamander at 13 and Dragon at 17; the
		// other heroes have no check here.
		if(CurrentLevel>=1){
			buttonSnake.passive=false;
			buttonSnake.opacity=1;
			buttonSnake.label.text="Snake";
		}
		if(CurrentLevel>=5){
			buttonPenguin.passive=false;
			buttonPenguin.opacity=1;
			buttonPenguin.label.text="Penguin";
		}
		if(CurrentLevel>=9){
			buttonAbyssal.passive=false;
			buttonAbyssal.opacity=1;
			buttonAbyssal.label.text="Abyssal";
		}
		if(CurrentLevel>=13){
			buttonSalamande.passive=false;
			buttonSalamande.opacity=1;
			buttonSalamande.label.text="Salamander";
		}
		if(CurrentLevel>=17){
			buttonDragonH.passive=false;
			buttonDragonH.opacity=1;
			buttonDragonH.label.text="Dragon";
		}
		
		// Each enemy is checked only in the worlds searched for it, for example Sea Monster in
		// columns 2 to 4 and Cyclops only in column 0.
		for(int i=0;i<5;i++){
			if(EnemigosBestiario.Contains("Brownie_"+Extenciones[i])){
				EnemigosAgregados[0,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonBrownie.passive=false;
			buttonBrownie.opacity=1;
			buttonBrownie.label.text="Brownie";
			Contiene=false;
		}

		for(int i=0;i<5;i++){
			if(EnemigosBestiario.Contains("Fairy_"+Extenciones[i])){
				EnemigosAgregados[1,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonFairy.passive=false;
			buttonFairy.opacity=1;
			buttonFairy.label.text="Fairy";
			Contiene=false;
		}
		
		for(int i=0;i<5;i++){
			// Orc flags go to row 5, matching buttonOrc's PutEnemie(5).
			if(EnemigosBestiario.Contains("Orco_"+Extenciones[i])){
				EnemigosAgregados[5,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonOrc.passive=false;
			buttonOrc.opacity=1;
			buttonOrc.label.text="Orc";
			Contiene=false;
		}
		
		for(int i=0;i<5;i++){
			// GoblinI feeds row 2, the Goblin button, while GoblinII feeds row 7, the Digger
			// button.
			if(EnemigosBestiario.Contains("GoblinI_"+Extenciones[i])){
				EnemigosAgregados[2,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonGoblin.passive=false;
			buttonGoblin.opacity=1;
			buttonGoblin.label.text="Goblin";
			Contiene=false;
		}
		
		if(EnemigosBestiario.Contains("OrcoMini_"+Extenciones[4])){
			EnemigosAgregados[3,4]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonMiniOrc.passive=false;
			buttonMiniOrc.opacity=1;
			buttonMiniOrc.label.text="Mini Orc";
			Contiene=false;
		}
		
		for(int i=0;i<5;i++){
			if(EnemigosBestiario.Contains("Treant_"+Extenciones[i])){
				EnemigosAgregados[6,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonTreant.passive=false;
			buttonTreant.opacity=1;
			buttonTreant.label.text="Treant";
			Contiene=false;
		}
		
		for(int i=2;i<5;i++){
			if(EnemigosBestiario.Contains("MonstruoMarino_"+Extenciones[i])){
				EnemigosAgregados[4,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonSeaMonster.passive=false;
			buttonSeaMonster.opacity=1;
			buttonSeaMonster.label.text="Sea Monster";
			Contiene=false;
		}

		for(int i=0;i<4;i++){
			if(EnemigosBestiario.Contains("GoblinII_"+Extenciones[i])){
				EnemigosAgregados[7,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonDigger.passive=false;
			buttonDigger.opacity=1;
			buttonDigger.label.text="Digger";
			Contiene=false;
		}
		if(EnemigosBestiario.Contains("Ciclope_"+Extenciones[0])){
			EnemigosAgregados[12,0]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonCyclops.passive=false;
			buttonCyclops.opacity=1;
			buttonCyclops.label.text="Cyclops";
			Contiene=false;
		}
		
		for(int i=1;i<5;i++){
			if(EnemigosBestiario.Contains("Golem_"+Extenciones[i])){
				EnemigosAgregados[8,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonGolem.passive=false;
			buttonGolem.opacity=1;
			buttonGolem.label.text="Golem";
			Contiene=false;
		}
		
		if(EnemigosBestiario.Contains("Yeti_"+Extenciones[1])){
			EnemigosAgregados[13,1]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonYeti.passive=false;
			buttonYeti.opacity=1;
			buttonYeti.label.text="Yeti";
			Contiene=false;
		}

		for(int i=2;i<5;i++){
			if(EnemigosBestiario.Contains("Triton_"+Extenciones[i])){
				EnemigosAgregados[10,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonTriton.passive=false;
			buttonTriton.opacity=1;
			buttonTriton.label.text="Triton";
			Contiene=false;
		}
		
		if(EnemigosBestiario.Contains("Grifo_"+Extenciones[2])){
			EnemigosAgregados[14,2]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonGrifo.passive=false;
			buttonGrifo.opacity=1;
			buttonGrifo.label.text="Grifo";
			Contiene=false;
		}

		for(int i=3;i<5;i++){
			if(EnemigosBestiario.Contains("Minotauro_"+Extenciones[i])){
				EnemigosAgregados[9,i]=1;
				Contiene=true;
			}
		}
		if(Contiene){
			buttonMinotauro.passive=false;
			buttonMinotauro.opacity=1;
			buttonMinotauro.label.text="Minotauro";
			Contiene=false;
		}
		
		if(EnemigosBestiario.Contains("Dragon_"+Extenciones[3])){
			EnemigosAgregados[15,3]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonDragon.passive=false;
			buttonDragon.opacity=1;
			buttonDragon.label.text="Dragon";
			Contiene=false;
		}
		
		if(EnemigosBestiario.Contains("Troya_"+Extenciones[4])){
			EnemigosAgregados[11,4]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonTroya.passive=false;
			buttonTroya.opacity=1;
			buttonTroya.label.text="Troya";
			Contiene=false;
		}
		
		if(EnemigosBestiario.Contains("Boss_"+Extenciones[4])){
			EnemigosAgregados[16,4]=1;
			Contiene=true;
		}
		if(Contiene){
			buttonBoss.passive=false;
			buttonBoss.opacity=1;
			buttonBoss.label.text="Dark King";
			Contiene=false;
		}	
		
		// The second boss form has no page of its own; finding it only allows the boss to
		// transform.
		if(EnemigosBestiario.Contains("Boss2_Ancestral")){
			TransformEnabled=true;
		}
		
	}

    /// <summary>
    /// Opens an external page in the browser through Application.OpenURL.
    /// </summary>
    public void buttonAtlasQuit_Click(iGUIButtonAtlas caller){
        audio.Play();
        Application.OpenURL("https://itunes.apple.com/us/app/wild-heroes/idAPP_ID?l=es&ls=1&mt=8");
    }
}
