/*
 * Runs the main menu scene. On a first entry it downloads texture atlases into shared materials,
 * shows a splash and a tap-to-start screen, then slides the camera and GUI containers between the
 * main menu and its Options, Achievements and Help panels. Button handlers pick a direction flag,
 * a start offset and a Target, and raise BloquearMenus. Update then eases AbsoluteRect toward
 * Target and calls Bloquear, which enables panels on its first call and swaps them once the slide
 * has arrived. Settings, the nickname and achievement progress live in PlayerPrefs. Leaving the
 * menu either loads another scene asynchronously or hands over to the loading object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iGUICode_MainMenu : MonoBehaviour
{

	
    /// <summary>
    /// Camera position written during each slide. Its z is forced to -10, and x or y is derived
    /// from the slide offset in Update.
    /// </summary>
    Vector3 CurrentPosicionFinal = Vector3.zero;
    /// <summary>
    /// Scratch value for container positions in Update, reused for two different containers within
    /// one slide step.
    /// </summary>
    Vector2 CurrentGUIPos = Vector2.zero;
    Vector3 PosicionFinal = Vector3.zero;
    /// <summary>
    /// Screen size captured once in Awake. Slide distances and camera offsets are measured against
    /// it, so a later resolution change is not picked up.
    /// </summary>
    Vector2 Resolucion = Vector2.zero;
    /// <summary>
    /// Nickname held in memory; it is written to PlayerPrefs only when buttonOk accepts it.
    /// </summary>
    string Profile = string.Empty;
    /// <summary>
    /// One entry per achievement, where 1 means unlocked; ChequeoAchievements reads it and the
    /// reset handler zeroes it.
    /// </summary>
    public int[] AchievementsLock = new int[20];
    /// <summary>
    /// Velocity carried by SmoothDamp between frames. Each slide button sets it back to 1, so a new
    /// slide does not start with the speed left over from the previous one.
    /// </summary>
    private float Velocity = 1f;
    /// <summary>
    /// Per-achievement progress counts, divided by Comparacion to show a percentage.
    /// </summary>
    private int[] AchievementsLV1 = new int[20];
    /// <summary>
    /// Label texts as authored, captured in Start. ChequeoAchievements appends a fresh percentage
    /// to these rather than to the current label text, so suffixes do not stack up.
    /// </summary>
    string[] Originaltexts = new string[20];
    int[] HiScores = new int[20];

    /// <summary>
    /// Six atlas requests, filled in order by CargaTexturas; Update sums their progress for the
    /// loading bar.
    /// </summary>
    UnityEngine.WWW[] Descargas = new UnityEngine.WWW[6];

    [HideInInspector]
    public iGUI.iGUILabel label2;
    [HideInInspector]
    public iGUI.iGUIImage image10;
    [HideInInspector]
    public iGUI.iGUILabel labelDownloading;
    [HideInInspector]
    public iGUI.iGUIProgressBar progressBarCarga;
    [HideInInspector]
    public iGUIButtonAtlas buttonAtlasQuit;
    [HideInInspector]
    public iGUI.iGUIImage imageIntro;
    [HideInInspector]
    public iGUI.iGUIImage imageDorraTec;
    [HideInInspector]
    public iGUI.iGUIContainer containerDownload;
    [HideInInspector]
    public iGUI.iGUILabel button1;
    [HideInInspector]
    public iGUIButtonAtlas buttonAtlasGameCenter;
    [HideInInspector]
    public iGUI.iGUILabel labelPaguinaHelp;
    [HideInInspector]
    public iGUIButtonAtlas buttonAtlasBackCredits;
    [HideInInspector]
    public iGUI.iGUIContainer containerSOptions;
    [HideInInspector]
    public iGUI.iGUILabel label8;
    [HideInInspector]
    public iGUIButtonAtlas buttonChallenge;
    [HideInInspector]
    public iGUITextureUV textureFondoLoading;
    [HideInInspector]
    public iGUITextureUV imageAchievement;
    [HideInInspector]
    public iGUITextureUV imageOptions;
    [HideInInspector]
    public iGUI.iGUIContainer containerSHelp;
    [HideInInspector]
    public iGUI.iGUIContainer containerSMenu;
    [HideInInspector]
    public iGUIButtonAtlas buttonHelp;
    [HideInInspector]
    public iGUI.iGUIContainer containerTrick;
    [HideInInspector]
    public iGUIButtonAtlas buttonInfo;
    [HideInInspector]
    public iGUI.iGUIButton buttonXintfo;
    [HideInInspector]
    public iGUI.iGUIPanel panel1;
    [HideInInspector]
    public iGUI.iGUIScrollView scrollViewAchie;
    [HideInInspector]
    public iGUI.iGUIPanel panelLoading;
    [HideInInspector]
    public iGUI.iGUILabel label7;
    [HideInInspector]
    public iGUI.iGUILabel label6;
    [HideInInspector]
    public iGUITextureUV imageHelp;
    [HideInInspector]
    public iGUI.iGUILoadingIndicator loadingIndicator1;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp2;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp3;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp4;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp5;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp6;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp7;
    [HideInInspector]
    public iGUIButtonAtlas buttonAtlasFaceBook;
    [HideInInspector]
    public iGUIButtonAtlas buttonAtlasGP;
    [HideInInspector]
    public iGUIButtonAtlas buttonAtlasResume;
    [HideInInspector]
    public iGUI.iGUILabel label5;
    [HideInInspector]
    public iGUITextureUV textureUV18;
    [HideInInspector]
    public iGUI.iGUIListBox listBoxCredits;
    [HideInInspector]
    public iGUI.iGUILabel label4;
    [HideInInspector]
    public iGUITextureUV textureUV17;
    [HideInInspector]
    public iGUI.iGUIContainer containerCredits;
    [HideInInspector]
    public iGUITextureUV textureUV16;
    [HideInInspector]
    public iGUI.iGUIContainer containerBuffon;
    [HideInInspector]
    public iGUITextureUV textureUV9;
    [HideInInspector]
    public iGUITextureUV textureUV8;
    [HideInInspector]
    public iGUITextureUV textureUV7;
    [HideInInspector]
    public iGUI.iGUIContainer containerStaticAll;
    [HideInInspector]
    public iGUITextureUV textureUV6;
    [HideInInspector]
    public iGUITextureUV textureUV5;
    [HideInInspector]
    public iGUITextureUV BuffonTexture;
    [HideInInspector]
    public iGUI.iGUITextfield textfieldProfile;
    [HideInInspector]
    public iGUI.iGUIContainer containerProfile;
    public iGUI.iGUIContainer containerTapToStart;
    [HideInInspector]
    public iGUITextureUV imageWildHeroes;
    [HideInInspector]
    public iGUI.iGUISwitch switchLeftMod;
    [HideInInspector]
    public iGUI.iGUIFloatHorizontalSlider floatHorizontalSliderFX;
    [HideInInspector]
    public iGUI.iGUILabel label3;
    [HideInInspector]
    public iGUITextureUV textureUV3;
    [HideInInspector]
    public iGUITextureUV textureUV2;
    [HideInInspector]
    public iGUITextureUV textureUV1;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp1;
    [HideInInspector]
    public iGUI.iGUIContainer containerPasto2;
    [HideInInspector]
    public iGUITextureUV image9;
    [HideInInspector]
    public iGUITextureUV image8;
    [HideInInspector]
    public iGUITextureUV image7;
    [HideInInspector]
    public iGUI.iGUIFloatHorizontalSlider floatHorizontalSliderMusic;
    [HideInInspector]
    public iGUIButtonAtlas buttonPrev;
    [HideInInspector]
    public iGUIButtonAtlas buttonBackHelp;
    [HideInInspector]
    public iGUI.iGUIContainer containerHelp;
    [HideInInspector]
    public iGUI.iGUIButton buttonNo;
    [HideInInspector]
    public iGUI.iGUIPanel panelReset;
    [HideInInspector]
    public iGUIButtonAtlas buttonReset;
    [HideInInspector]
    public iGUI.iGUIContainer containerOptions;
    [HideInInspector]
    public iGUIButtonAtlas buttonCredits;
    [HideInInspector]
    public iGUIButtonAtlas buttonOptions;
    [HideInInspector]
    public iGUIButtonAtlas buttonAchievements;
    [HideInInspector]
    public iGUIButtonAtlas buttonBackAchieve;
    [HideInInspector]
    public iGUIButtonAtlas buttonQuest;
    [HideInInspector]
    public iGUI.iGUILabel label1;
    [HideInInspector]
    public iGUI.iGUIContainer containerAchievements;
    [HideInInspector]
    public iGUI.iGUIRoot GameRoot;
    

    /// <summary>
    /// Set in Awake to the latest instance; getInstance returns it.
    /// </summary>
    static iGUICode_MainMenu instance;
    public iGUICode_Loading ObjetoLoading;
    public Camera Camara;
    /// <summary>
    /// Update checks Options, Achieve and Helps in that order and moves along the first one that is
    /// set. Menu marks a slide back toward the main menu. Bloquear clears all four when a
    /// transition ends.
    /// </summary>
    public bool Options = false;
    public bool Achieve = false;
    public bool Helps = false;
    public bool Menu = false;

    public iGUI.iGUIContainer[] ElementosHelp;
    public iGUITextureUV[] ElementosAchievements;
	/// <summary>
	/// Current help page, 0 to 6, shown to the player as index + 1 of 7.
	/// </summary>
	int index=0;
    /// <summary>
    /// Makes PlayMovie start only once, even though Update keeps seeing CargaCompleta on every
    /// later frame.
    /// </summary>
    private bool Once=true;
	
	/// <summary>
	/// While true, Update calls Bloquear every frame; Bloquear clears it when the transition ends.
	/// </summary>
	public bool BloquearMenus=false;
    /// <summary>
    /// Marks that Bloquear has already run its first phase for the current transition.
    /// </summary>
    bool PedirTiempo=false;
    public float CurrentTime;

    private int indexNubes=0;
    private int RandomNubes=0;

    /// <summary>
    /// True once the menu is live; after that, Update skips the download and tap-to-start handling.
    /// </summary>
    bool inicio = false;
	/// <summary>
	/// Credits auto-scroll state. ScrollRefPos tracks where the auto-scroll last put the list, so a
	/// manual drag shows up as a difference between the two.
	/// </summary>
	bool AutoSlice=false;
    float ScrollRefPos=0.0f;
    float CurrentAumento=0.0f;

    public float TDelay;

    public GameObject Planos;
    public GameObject[] Nubes;
    public GameObject Sonido;

    GameObject SonidoDeMainMapa;

    int IntNivel;
    int Resume;
    int NewGame;

    Texture PrimerAtlas;
    Texture SegundoAtlas;
	iGUITextureUV[] ObjetosTexturas;
	iGUIButtonAtlas[] ObjetosBotones;
    public Renderer[] renders;
	
	//-------Variables para la Camara-------//
	public float Target=0f;
    /// <summary>
    /// AbsoluteRect uses only x and y, as the current slide offset in pixels; Update zeroes the
    /// axis that is not moving. Target is its destination: one screen width for Achievements, minus
    /// one width for Help, one screen height for Options, and 0 for the way back.
    /// </summary>
    public Rect AbsoluteRect;
    /// <summary>
    /// Set by Bloquear's first phase and cleared by Update once the offset reaches Target. Bloquear
    /// finishes the transition only after it has been cleared.
    /// </summary>
    bool LLegada=false;
	/// <summary>
	/// Per-achievement goal counts; the shown percentage is AchievementsLV1[i] / Comparacion[i].
	/// </summary>
	public int[] Comparacion;
    public iGUI.iGUIElement[] LabelsAchievements;
    int Orientacion=0;
    public MovieTexture Video;
    /// <summary>
    /// Set by PlayMovie once the tap-to-start screen is up; before that, Update ignores taps.
    /// </summary>
    bool BoolTapTo=false;

    public Material[] Materiales;
    /// <summary>
    /// Sum of download progress values, about one unit per finished atlas, so the bar runs from 0
    /// to 6.
    /// </summary>
    float Progreso;
    /// <summary>
    /// Count of finished downloads. Update also reads the entry at this index, which is the request
    /// still in flight.
    /// </summary>
    int NumeroDescargas;

    /// <summary>
    /// Set at the end of CargaTexturas. Update then stops polling the downloads and starts the
    /// intro.
    /// </summary>
    public bool CargaCompleta=false;


    /// <summary>
    /// Reads saved state before Start runs, so that Start can set panels, buttons and labels from
    /// it.
    /// </summary>
    void Awake()
    {
        instance = this;
        Resolucion.x = Screen.width;
        Resolucion.y = Screen.height;
        PosicionFinal.z = CurrentPosicionFinal.z;
        IntNivel = PlayerPrefs.GetInt("Nivel", IntNivel);
        Resume = PlayerPrefs.GetInt("ResumeGame",0);
        NewGame = PlayerPrefs.GetInt("NewGame", 0);
        Profile = PlayerPrefs.GetString("Profile", "Put your nick here");
        AchievementsLock = PlayerPrefsX.GetIntArray("Achievements", 0, 20);
        AchievementsLV1 = PlayerPrefsX.GetIntArray("CantidadAchievements", 0, 20);
        Orientacion = PlayerPrefs.GetInt("Orientacion", 0);
      
        
    }
    
    /// <summary>
    /// Sets up volumes, the cloud animation, achievement labels and which containers are visible.
    /// The path taken depends on whether this is a first entry or a return from another scene.
    /// </summary>
    void Start()
    {
        // Parks the three slide-in panels just off screen: Options above, Achievements to the
        // left, Help to the right. This matches the offsets Update applies later during each
        // slide.
        containerOptions.setY(-Screen.height);
        containerAchievements.setX(-Screen.width);
        containerHelp.setX(Screen.width);
 
        floatHorizontalSliderMusic.value = PlayerPrefs.GetFloat("MusicVolumen", 0.2f);
        floatHorizontalSliderFX.value = PlayerPrefs.GetFloat("FXVolumen", 0.5f);
        // Whether an object tagged Sonido2 exists decides everything below: when found, the
        // download and intro are skipped.
        SonidoDeMainMapa = GameObject.FindGameObjectWithTag("Sonido2");
        floatHorizontalSliderFX.audio.volume = floatHorizontalSliderFX.value;
        // Re-entry: the menu starts live, the download panel is hidden, and the textures already
        // held by the materials are applied again.
        if (SonidoDeMainMapa != null)
        {
            inicio = true;
            SonidoDeMainMapa.tag = "Sonido1";
            SonidoDeMainMapa.audio.volume = floatHorizontalSliderMusic.value;
            containerDownload.enabled = false;
            AsignacionTexturas();
        }
        else
        {
            // First entry: download the atlases and keep Sonido alive across scene loads.
            // StartCoroutine runs CargaTexturas up to its first yield right away, so Descargas[0]
            // exists before the first Update reads it.
            StartCoroutine("CargaTexturas");
            DontDestroyOnLoad(Sonido);
        }
        Sonido.audio.volume = floatHorizontalSliderMusic.value;
        audio.volume = 0.3f * floatHorizontalSliderFX.value;
        // Integer Random.Range excludes its upper bound, so this yields 0 to 77. Buckets of 20 map
        // to cloud sets 0 to 3, with 60 to 77 all going to set 3. For example, 45 gives set 2.
        RandomNubes = UnityEngine.Random.Range(0,78);
        if (RandomNubes >= 0 && RandomNubes < 20)
        {
            indexNubes = 0;
        }
        else if (RandomNubes >= 20 && RandomNubes < 40)
        {
            indexNubes = 1;
        }
        else if (RandomNubes >= 40 && RandomNubes < 60)
        {
            indexNubes = 2;
        }
        else if (RandomNubes >= 60 && RandomNubes < 79)
        {
            indexNubes = 3;
        }
        // Only the chosen cloud object stays active and animated; Nubes needs at least four
        // entries.
        for (int i = 0; i < Nubes.Length; i++)
        {
            Nubes[i].active = false;
            Nubes[i].animation.Stop();
        }
        Nubes[indexNubes].active = true;
        Nubes[indexNubes].animation.Play();

        // The resume button appears only when the saved ResumeGame flag is 1.
        if (Resume == 1)
        {
            buttonAtlasResume.enabled = true;
        }
        // LabelsAchievements must have at most 20 entries, the size of Originaltexts.
        for (int i = 0; i < LabelsAchievements.Length; i++)
        {

            Originaltexts[i] = LabelsAchievements[i].label.text;
        }

        // Must run after the original texts are captured, because it appends percentages to them.
        ChequeoAchievements();

        // A first entry shows the splash container; a re-entry shows the menu backdrops
        // immediately.
        if (SonidoDeMainMapa == null)
        {
            containerBuffon.enabled = true;
        }
        else
        {
            containerTrick.enabled = true;
            containerPasto2.enabled = true;
            containerStaticAll.enabled = true;

        }
        // A saved orientation of 0 turns the left-mode switch off; any other value turns it on.
        if (Orientacion == 0)
        {
            switchLeftMod.value = false;
        }
        else
        {
            switchLeftMod.value = true;
        }
        
        
   

    }

    public static iGUICode_MainMenu getInstance()
    {

        return instance;
    }

    /// <summary>
    /// Each frame this drives the loading and intro sequence, the credits auto-scroll, the Bloquear
    /// state machine and the slide animation.
    /// </summary>
    void Update()
    {
        // Before the menu is live: poll the downloads, then play the intro once, then wait for a
        // tap.
        if (inicio == false)
        {
            if (CargaCompleta)
            {
                if (BoolTapTo == false)
                {
                    if (Once == true)
                    {
                        StartCoroutine("PlayMovie");
                        Once = false;
                    }
                }
                else
                {
                    // A mouse button release counts only while the tap-to-start container is
                    // showing.
                    if (Input.GetMouseButtonUp(0) && containerTapToStart.enabled == true)
                    {
                        inicio = true;
                        imageWildHeroes.GetComponent<iGUI.iGUIEnableDisableAction>().act(imageWildHeroes);
                        imageWildHeroes.disableAnimation[0].act(imageWildHeroes);
                        containerSMenu.enabled = true;
                        containerTrick.enabled = true;
                        containerStaticAll.enabled = true;

                    }
                }
            }
            else
            {
                {
                    Progreso = 0;
                    // Finished requests contribute 1 each, plus the one in flight. For example,
                    // after two atlases and halfway through the third, NumeroDescargas is 2 and
                    // the bar reads 2.5.
                    for (int i = 0; i < NumeroDescargas + 1; i++)
                    {
                        Progreso += Descargas[i].progress;
                    }
                    progressBarCarga.value = Progreso;
                }
            }        
        }
        // Credits scroll at 15 units per second while AutoSlice is on, and ScrollRefPos advances
        // with them. A difference in whole units while the button is held means the list was
        // dragged by hand, which stops the auto-scroll. A later press while stopped resumes
        // scrolling from the current position.
        if(containerCredits.enabled)
        {
            if (AutoSlice == true)
            {
                // At 60 frames per second this adds 0.25 per frame.
                CurrentAumento = Time.deltaTime * 15;
                ScrollRefPos += CurrentAumento;
                listBoxCredits.scrollPosition.y += CurrentAumento;
            }
            if (Input.GetMouseButton(0) && Mathf.FloorToInt(ScrollRefPos) != Mathf.FloorToInt(listBoxCredits.scrollPosition.y))
            {
                AutoSlice = false;
            }

            if (Input.GetMouseButtonDown(0) && AutoSlice == false)
            {
                ScrollRefPos = listBoxCredits.scrollPosition.y;
                AutoSlice = true;
            }
        }
        // Bloquear runs before the arrival test below. A transition that is already at its Target
        // therefore has LLegada cleared in this same frame and finishes on the next call.
        if (BloquearMenus == true)
        {
            Bloquear();
        }
        // The slide keeps moving while the rounded sum x + y is more than 0.1 away from Target,
        // compared in absolute value; summing works because each direction zeroes the other axis.
        // Example: Achievements on a screen 1024 wide keeps moving until x is within 0.1 of 1024.
        if (Mathf.Abs(Mathf.Round((AbsoluteRect.x + AbsoluteRect.y) * 100f) / 100f) < Mathf.Abs(Mathf.Round(Target * 100f) / 100f) - 0.1f || Mathf.Abs(Mathf.Round((AbsoluteRect.x + AbsoluteRect.y) * 100f) / 100f) > Mathf.Abs(Mathf.Round(Target * 100f) / 100f) + 0.1f)
        {

            CurrentPosicionFinal.z = -10;
            if (Options == true)
            {
                // Options slides vertically. At y = 0 the panel sits one screen height above; at y
                // = height it is at 0 and the camera has risen to y = 4. containerPasto2 moves 1.4
                // times as far as containerTrick.
                AbsoluteRect.x = 0;
                AbsoluteRect.y=Mathf.SmoothDamp(AbsoluteRect.y, Target,ref Velocity,0.2f);

                containerTrick.setY(AbsoluteRect.y);
                CurrentGUIPos.x = AbsoluteRect.x;
                CurrentGUIPos.y = AbsoluteRect.y - Resolucion.y;
 
                containerOptions.setY(CurrentGUIPos.y);
                CurrentPosicionFinal.x = 0f;
                CurrentPosicionFinal.y = AbsoluteRect.y * 4 / Resolucion.y;
                CurrentGUIPos.y = AbsoluteRect.y * 1.4f;
                containerPasto2.setY(CurrentGUIPos.y);
            }
            else if (Achieve == true)
            {
                // Achievements: the panel's x is the offset minus one width, so it enters from the
                // left. The camera's x goes from 0 to -5.5 when the offset reaches the width.
                AbsoluteRect.y = 0;
                AbsoluteRect.x = Mathf.SmoothDamp(AbsoluteRect.x, Target, ref Velocity, 0.2f);
                containerTrick.setX(AbsoluteRect.x);
                CurrentGUIPos.x = AbsoluteRect.x - Resolucion.x;
                CurrentGUIPos.y = AbsoluteRect.y;
                containerAchievements.setX(CurrentGUIPos.x);
                CurrentPosicionFinal.y = 0f;
                CurrentPosicionFinal.x = -(AbsoluteRect.x * 5.5f / Resolucion.x);
                CurrentGUIPos.x = AbsoluteRect.x * 1.4f;
                containerPasto2.setX(CurrentGUIPos.x);
            }
            else if (Helps == true)
            {



                // Help mirrors Achievements with Target = -width. The panel's x is the offset plus
                // one width, so it enters from the right, and the camera's x ends at +5.5.
                AbsoluteRect.y = 0;
                AbsoluteRect.x = Mathf.SmoothDamp(AbsoluteRect.x, Target, ref Velocity, 0.2f);
                containerTrick.setX(AbsoluteRect.x);
                CurrentGUIPos.x = AbsoluteRect.x + Resolucion.x;
                CurrentGUIPos.y = AbsoluteRect.y;
                containerHelp.setX(CurrentGUIPos.x);
                CurrentPosicionFinal.y = 0f;
                CurrentPosicionFinal.x = -(AbsoluteRect.x * 5.5f / Resolucion.x);
                CurrentGUIPos.x = AbsoluteRect.x * 1.4f;
                containerPasto2.setX(CurrentGUIPos.x);
            }

            // The camera is written even when no direction flag is set, using the last computed
            // position with z = -10.
            Camara.transform.position = CurrentPosicionFinal;

        }
        else
        {
            // Arrival: this allows Bloquear's second phase to run on its next call.
            LLegada = false;
        }



        
    }

    /// <summary>
    /// Shows the splash container for two seconds, then the tap-to-start screen, starts the music,
    /// and sets BoolTapTo so Update accepts the tap.
    /// </summary>
    public IEnumerator PlayMovie()
    {
        containerDownload.enabled = false;
        containerBuffon.enabled = true;
        yield return new WaitForSeconds(2.0f);
        containerBuffon.enabled = false;
        containerTapToStart.enabled = true;
        Sonido.audio.Play();
        BoolTapTo = true;

    }

    /// <summary>
    /// Picks a new cloud set with the same 0 to 77 bucket scheme as Start, but only once the
    /// current set's animation has ended; otherwise the current set keeps playing.
    /// </summary>
    public void NubesFuncion()
    {
        if (Nubes[indexNubes].animation.isPlaying == false)
        {
            RandomNubes = UnityEngine.Random.Range(0, 78);
            if (RandomNubes >= 0 && RandomNubes < 20)
            {
                indexNubes = 0;
            }
            else if (RandomNubes >= 20 && RandomNubes < 40)
            {
                indexNubes = 1;
            }
            else if (RandomNubes >= 40 && RandomNubes < 60)
            {
                indexNubes = 2;
            }
            else if (RandomNubes >= 60 && RandomNubes < 79)
            {
                indexNubes = 3;
            }
            for (int i = 0; i < Nubes.Length; i++)
            {
                Nubes[i].active = false;
                Nubes[i].animation.Stop();
            }
            Nubes[indexNubes].active = true;
            Nubes[indexNubes].animation.Play();
        }
    }

    /// <summary>
    /// Two-phase transition, called every frame by Update while BloquearMenus is set. The first
    /// call marks GameRoot passive, hides the small menu and, on a forward slide (Menu false),
    /// enables the destination panel, then sets LLegada. Calls made while LLegada stays true do
    /// nothing. Once Update clears LLegada, the second phase shows the panel's own controls or
    /// hides the panel left behind, restores the main menu on a way back, clears all flags and
    /// makes GameRoot active again.
    /// </summary>
    public void Bloquear()
    {
        if (PedirTiempo == false)
        {
            // Records the time the transition started.
            CurrentTime = Time.time;
            GameRoot.passive = true;
            PedirTiempo = true;
            containerSMenu.enabled = false;
            if (Achieve == true && Menu == false)
            {
                containerAchievements.enabled = true;
            }
            else if (Achieve == true)
            {
                // On the way back from Achievements, the back button is hidden during the slide.
                buttonBackAchieve.enabled = false;
            }
            if (Menu == false)
            {
                containerSMenu.enabled = false;
            }
            if (Options == true && Menu == false)
            {
                containerOptions.enabled = true;
            }
            else if (Options == true)
            {
                containerSOptions.enabled = false;
            }
            if (Helps == true && Menu == false)
            {
                containerHelp.enabled = true;
            }
            else if (Helps == true)
            {
                containerSHelp.enabled = false;
            }
            LLegada = true;
            NubesFuncion();
        }
        else if (LLegada == false)
        {
         
            if (Achieve == true && Menu == false)
            {
                containerSMenu.enabled = false;
                buttonBackAchieve.enabled = true;
            }
            else if (Achieve == true)
            {
                containerAchievements.enabled = false;
            }
            if (Helps == true && Menu == false)
            {
                containerSHelp.enabled = true;
                containerSMenu.enabled = false;
            }
            else if (Helps == true)
            {
                containerHelp.enabled = false;
            }              
            if (Options == true && Menu == false)
            {
                containerSOptions.enabled = true;
                containerSMenu.enabled = false;
            }
            else if (Options == true)
            {
                containerOptions.enabled = false;
            }

            // Way back: the offset is snapped to zero and containerTrick is placed there, which
            // drops any residual SmoothDamp error. Credits uses this too: its button sets
            // BloquearMenus with Menu false, so containerSMenu stays hidden, and its back button
            // sets Menu so the main menu returns here.
            if (Menu == true)
            {
                

                AbsoluteRect.x = 0;
                AbsoluteRect.y = 0;
                containerTrick.setX(AbsoluteRect.x);
                containerSMenu.enabled = true;

                
            }
            Menu = false;
            BloquearMenus = false;
            Options = false;
            Achieve = false;
            Helps = false;
            PedirTiempo = false;
            GameRoot.passive = false;
        }
    }
   
    /// <summary>
    /// Confirms a reset. After giving the click sound 0.4 s, it hides panelReset, releases the
    /// options containers and deletes all PlayerPrefs. It then writes the arrays back explicitly
    /// zeroed and re-reads Resume, NewGame and Profile, which fall back to their defaults. NewGame
    /// becomes 0, so the next play asks for a nickname again.
    /// </summary>
    public IEnumerator buttonYes_ClickUp(iGUI.iGUIButton caller)
    {
        audio.Play();
        yield return new WaitForSeconds(0.4f);
        panelReset.disableAnimation[0].act(panelReset);
        panelReset.disableAnimation[1].act(panelReset);
        containerOptions.passive = false;
        containerSOptions.passive = false;
        PlayerPrefs.DeleteAll();
        HandleAchievementsReset(true);
        Resume = PlayerPrefs.GetInt("ResumeGame", 0);
        NewGame = PlayerPrefs.GetInt("NewGame", 0);
        Profile = PlayerPrefs.GetString("Profile", "Put your nick here");
        PlayerPrefs.SetInt("Estrellas", 0);
        // Orientation is saved as 0 so the stored value matches the switch that was just turned
        // off.
        switchLeftMod.value = false;
        PlayerPrefs.SetInt("Orientacion", 0);

        int[] NivelUpgradeGuardados = PlayerPrefsX.GetIntArray("Upgrades", 0, 13);
        System.Array.Clear(NivelUpgradeGuardados, 0, 13);
        PlayerPrefsX.SetIntArray("Upgrades", NivelUpgradeGuardados);

        int[] NivelesPerfectos = PlayerPrefsX.GetIntArray("NivelesPerfectos", 0, 5);
        System.Array.Clear(NivelesPerfectos, 0, 5);
        PlayerPrefsX.SetIntArray("NivelesPerfectos", NivelesPerfectos);

        // The same zeroed array is saved under both EstrellasxNiveles and EstrellasxNivelesC.
        int[] NumeroEstrellasxMapas = new int[20];
        PlayerPrefs.SetInt("CLevel", 0);
        NumeroEstrellasxMapas = PlayerPrefsX.GetIntArray("EstrellasxNiveles", 0, 20);
        System.Array.Clear(NumeroEstrellasxMapas, 0, 20);
        PlayerPrefsX.SetIntArray("EstrellasxNiveles", NumeroEstrellasxMapas);

        HiScores = PlayerPrefsX.GetIntArray("ScoresMapas", 0, 20);
        System.Array.Clear(HiScores, 0,20);
        PlayerPrefsX.SetIntArray("ScoresMapas", HiScores);


        string[] EnemigosBestiario = PlayerPrefsX.GetStringArray("EnemigosBestiario",string.Empty,47);
        System.Array.Clear(EnemigosBestiario, 0, 47);
        PlayerPrefsX.SetStringArray("EnemigosBestiario",EnemigosBestiario);

        PlayerPrefsX.SetIntArray("EstrellasxNivelesC", NumeroEstrellasxMapas);

        // With the saved data gone, the resume and reset buttons are both turned off.
        buttonAtlasResume.enabled = false;

        buttonReset.passive = true;
        buttonReset.opacity = 0.25f;
    }

    /// <summary>
    /// Zeroes the unlock flags and progress counts, saves both, then refreshes the labels so
    /// progress drops back to 0%.
    /// </summary>
    void HandleAchievementsReset(bool status)
    {
        System.Array.Clear(AchievementsLock, 0, 20);
        PlayerPrefsX.SetIntArray("Achievements", AchievementsLock);
        AchievementsLV1 = PlayerPrefsX.GetIntArray("CantidadAchievements", 0, 20);
        System.Array.Clear(AchievementsLV1, 0, 20);
        PlayerPrefsX.SetIntArray("CantidadAchievements", AchievementsLV1);
        ChequeoAchievements();
    }

    /// <summary>
    /// Cancels the reset: it hides panelReset and releases the options containers as buttonYes
    /// does, but leaves saved data untouched.
    /// </summary>
    public IEnumerator buttonNo_ClickUp(iGUI.iGUIButton caller)
    {
        audio.Play();
        yield return new WaitForSeconds(0.4f);
        panelReset.disableAnimation[0].act(panelReset);
        panelReset.disableAnimation[1].act(panelReset);
        containerOptions.passive = false;
        containerSOptions.passive = false;

    }
    /// <summary>
    /// Applies the volume to whichever music object is live: the surviving object on re-entry, or
    /// Sonido on a first entry. The value is saved only by buttonBackOptions.
    /// </summary>
    public void floatHorizontalSliderMusic_ValueChange(iGUI.iGUIFloatHorizontalSlider caller)
    {
        if (SonidoDeMainMapa != null)
        {
            SonidoDeMainMapa.audio.volume = floatHorizontalSliderMusic.value;
        }
        else
        {
            Sonido.audio.volume = floatHorizontalSliderMusic.value;
        }
    }
    public void floatHorizontalSliderFX_ValueChange(iGUI.iGUIFloatHorizontalSlider caller)
    {
        // Menu click sounds play at 30% of the effects volume; for example, a slider at 0.5 gives
        // 0.15.
        floatHorizontalSliderFX.audio.volume = floatHorizontalSliderFX.value;
        audio.volume = 0.3f * floatHorizontalSliderFX.value;
        // The sample plays only when idle, so dragging the slider does not restart it every frame.
        if (floatHorizontalSliderFX.audio.isPlaying == false)
        {
            floatHorizontalSliderFX.audio.Play();
        }
    }

    public void textfieldProfile_ValueChange(iGUI.iGUITextfield caller)
    {
               
            Profile = textfieldProfile.value;
       
    }
    /// <summary>
    /// Clearing the field on focus removes any placeholder text. The 11-character cap applies to
    /// the typed nickname; buttonOk raises it to 22 to fit its prompt text.
    /// </summary>
    public void textfieldProfile_Focus(iGUI.iGUITextfield caller)
    {
        audio.Play();
        textfieldProfile.label.text = string.Empty;
       
        textfieldProfile.setValue(string.Empty);
        Profile = string.Empty;
        textfieldProfile.maxLength = 11;
    }
    /// <summary>
    /// Starts a leftward slide, with the offset going from 0 to minus one screen width, which
    /// brings the Help panel in from the right.
    /// </summary>
    public void buttonHelp_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Velocity = 1.0f;
        Helps = true;
        AbsoluteRect.x = 0;
        Target = -Resolucion.x;
        BloquearMenus = true;
        TDelay = 1.3f;
        imageHelp.enabled = true;
        containerProfile.enabled = false;
    }
    /// <summary>
    /// Reset is offered only when NewGame is 1, which buttonOk sets when a nickname is accepted.
    /// The slide then runs the offset from 0 to the screen height.
    /// </summary>
    public void buttonOptions_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Velocity = 1.0f;
        if (NewGame == 1)
        {
            buttonReset.passive = false;
            buttonReset.opacity = 1f;
        }
        else
        {
            buttonReset.passive = true;
            buttonReset.opacity = 0.25f;
        }
        AbsoluteRect.y = 0;
        Target = Resolucion.y;
        Options = true;
        BloquearMenus = true;
        TDelay = 1.3f;
        imageOptions.enabled = true;
        containerProfile.enabled = false;
    }
    /// <summary>
    /// Returns the achievements list to the top, then slides the offset from 0 to one screen width.
    /// </summary>
    public void buttonAchievements_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Velocity = 1.0f;
        scrollViewAchie.setScrollPosition(new Vector2(0, 0));
		Achieve = true;
		AbsoluteRect.x = 0;
		Target = Resolucion.x;
		BloquearMenus = true;
        TDelay = 1.3f;
        imageAchievement.enabled = true;
        containerProfile.enabled = false;
    }
    /// <summary>
    /// Without a saved profile (NewGame 0), this opens the nickname panel and leaves the rest to
    /// buttonOk. Otherwise it shows the loading panel, waits 0.5 s, and loads scene 1
    /// asynchronously at low background priority.
    /// </summary>
    public IEnumerator buttonQuest_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        if (NewGame == 0)
        {
            textfieldProfile.value = Profile;
            containerProfile.enabled = true;
            containerProfile.enableAnimation[0].act(containerProfile);
            containerProfile.enableAnimation[1].act(containerProfile);
        }
        else
        {
            containerStaticAll.enabled = false;
            panelLoading.enabled = true;
            panelLoading.enableAnimation[0].act(panelLoading);
            textureFondoLoading.enabled = true;
            textureFondoLoading.enableAnimation[0].act(textureFondoLoading);
            yield return new WaitForSeconds(0.5f);
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            Application.LoadLevelAsync(1);
        }
    }

    /// <summary>
    /// Return slide with the offset going from one width to 0. Setting Menu makes Bloquear hide
    /// Achievements and restore the main menu at the end.
    /// </summary>
    public void buttonBackAchieve_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Velocity = 1.0f;
        Achieve = true;
        AbsoluteRect.x = Resolucion.x;
        Target = 0;
		TDelay=1.3f;
		Menu = true;
		BloquearMenus = true;
    }
    /// <summary>
    /// Refreshes the 20 achievement icons and labels from the current arrays. Unlocked entries show
    /// 100% with one atlas region; the rest show progress truncated to a whole percent with another
    /// region. Example: 3 against a goal of 12 gives (int)(0.25 * 100) = 25%. The four arrays it
    /// reads need at least 20 entries.
    /// </summary>
    public void ChequeoAchievements()
    {

        for (int i = 0; i < 20; i++)
        {

            if (AchievementsLock[i] == 1)
            {
                ElementosAchievements[i].coords.x = 0.788f;

                ElementosAchievements[i].coords.y = 0.806f;
                LabelsAchievements[i].label.text = Originaltexts[i] + "\n100%";
            }
            else
            {
                LabelsAchievements[i].label.text = Originaltexts[i] + "\n" + (int)((float)AchievementsLV1[i] / (float)Comparacion[i] * 100) + "%";
                ElementosAchievements[i].coords.x = 0.722f;

                ElementosAchievements[i].coords.y = 0.806f;
            }
        }


    }

    /// <summary>
    /// Saves the music volume, effects volume and orientation to PlayerPrefs, then slides the
    /// offset back from the screen height to 0.
    /// </summary>
    public void buttonBackOptions_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Velocity = 1.0f;
        BloquearMenus = true;
        AbsoluteRect.y = Resolucion.y;
        Target = 0;
        TDelay = 1.4f;
        Options = true;
        Menu = true;
        PlayerPrefs.SetFloat("MusicVolumen", floatHorizontalSliderMusic.value);
        PlayerPrefs.SetFloat("FXVolumen", floatHorizontalSliderFX.value);
        if (switchLeftMod.value == true)
        {
            PlayerPrefs.SetInt("Orientacion", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Orientacion", 0);
        }
    }
    /// <summary>
    /// Only marks the options containers passive; buttonYes and buttonNo undo this.
    /// </summary>
    public IEnumerator buttonReset_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        yield return new WaitForSeconds(0.1f);
        containerOptions.passive = true;
        containerSOptions.passive = true;
    }
    /// <summary>
    /// Slides the offset from minus one width back to 0 and returns the help pages to the first, so
    /// Help reopens on page 1 of 7.
    /// </summary>
    public void buttonBackHelp_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Velocity = 1.0f;
        BloquearMenus = true;
        AbsoluteRect.x = -Resolucion.x;
        Target = 0;
        TDelay = 1.3f;
        Helps = true;
        Menu = true;
        ElementosHelp[index].enabled = false;
        index = 0;
        labelPaguinaHelp.label.text = "1 / 7";
        ElementosHelp[index].enabled = true;
    }
    /// <summary>
    /// Steps forward through pages 0 to 6, hiding the current page and showing the next. On the
    /// last page the click is ignored without a sound. ElementosHelp needs at least seven entries.
    /// </summary>
    public void buttonNext_Click(iGUIButtonAtlas caller)
    {

        if (index < 6)
        {
            audio.Play();
            ElementosHelp[index].enabled = false;
            index++;
            labelPaguinaHelp.label.text = (index + 1) + " / 7";
            ElementosHelp[index].enabled = true;
        }
    }
    /// <summary>
    /// Mirror of buttonNext, stopping at page 0.
    /// </summary>
    public void buttonPrev_Click(iGUIButtonAtlas caller)
    {

        if (index > 0)
        {
            audio.Play();
            ElementosHelp[index].enabled = false;
            index--;
            labelPaguinaHelp.label.text = (index + 1) + " / 7";
            ElementosHelp[index].enabled = true;
        }
    }
    /// <summary>
    /// An empty nickname, or one still equal to either placeholder, is rejected by writing the
    /// prompt text into the field. The 22-character limit fits that 22-character prompt exactly.
    /// </summary>
    public IEnumerator buttonOk_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        if (Profile == string.Empty || Profile == "Put your nick here" || Profile == "come on, put something")
        {
            textfieldProfile.maxLength = 22;
            textfieldProfile.value = "come on, put something";
        }
        else
        {
            // Accepting the nickname marks a game as started, saves it, and loads scene 1 once the
            // loading panel is up. This branch loads scene 1 even when the panel was opened from
            // buttonChallenge.
            containerStaticAll.passive = true;
            NewGame = 1;
            Profile = textfieldProfile.value;
            // This one nickname also seeds CLevel with 12 and Estrellas with 100.
            if (Profile == "tester01")
            {
                PlayerPrefs.SetInt("CLevel", 12);
                PlayerPrefs.SetInt("Estrellas", 100);
            }
            PlayerPrefs.SetInt("NewGame", 1);
            PlayerPrefs.SetString("Profile", Profile);
            containerProfile.disableAnimation[0].act(containerProfile);
            containerProfile.disableAnimation[1].act(containerProfile);
            panelLoading.enabled = true;
            panelLoading.enableAnimation[0].act(panelLoading);
            textureFondoLoading.enabled = true;
            textureFondoLoading.enableAnimation[0].act(textureFondoLoading);
            yield return new WaitForSeconds(0.5f);
            Application.backgroundLoadingPriority = ThreadPriority.Low;
            Application.LoadLevelAsync(1);
        }
        
    }

    /// <summary>
    /// Toggles the credits through the button's enable/disable action, makes the resume button
    /// passive, and starts the auto-scroll from the top. BloquearMenus with no direction flag makes
    /// Bloquear hide the main menu, and with Menu false it stays hidden until the back button is
    /// pressed.
    /// </summary>
    public IEnumerator buttonCredits_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        buttonCredits.GetComponent<iGUI.iGUIEnableDisableAction>().act(buttonCredits);
        buttonAtlasResume.passive = true;
        
            AutoSlice=true;
            BloquearMenus = true;
            listBoxCredits.scrollPosition.y = 0;
            ScrollRefPos = 0;
            TDelay = 0.5f;
            yield return new WaitForSeconds(0.7f);
       
    }
    /// <summary>
    /// Toggles the credits back with the same action, releases the resume button and stops the
    /// scroll. It sets Menu with a zero offset, so Bloquear's second phase enables the main menu
    /// again.
    /// </summary>
    public void buttonAtlasBackCredits_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        buttonCredits.GetComponent<iGUI.iGUIEnableDisableAction>().act(buttonCredits);
        buttonAtlasResume.passive = false;
        
           AutoSlice=false;
            Menu = true;
            Target = 0;
            AbsoluteRect.x = 0;
            AbsoluteRect.y = 0;
            BloquearMenus = true;
            containerPasto2.enabled = true;
    
    }
    /// <summary>
    /// Activates Planos and all its children, stops the credits auto-scroll, and runs a Bloquear
    /// transition with no direction flag, which hides the main menu.
    /// </summary>
    public void buttonAtlas2_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Planos.SetActiveRecursively(true);
		TDelay=0.5f;
		BloquearMenus=true;
		AutoSlice=false;
    }

    /// <summary>
    /// In this handler and the next two, the short wait follows audio.Play, so the click sound has
    /// started before the leaderboard or external page opens.
    /// </summary>
    public IEnumerator buttonAtlasGameCenter_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        yield return new WaitForSeconds(0.2f);
        Social.ShowLeaderboardUI();
    }
    public IEnumerator buttonAtlasFaceBook_Click(iGUIButtonAtlas caller)
    {

        audio.Play();
        yield return new WaitForSeconds(0.2f);
        Application.OpenURL("https://www.facebook.com/SampleGameStudio");
    }
    public IEnumerator buttonAtlasGP_Click(iGUIButtonAtlas caller)
    {

        audio.Play();
        yield return new WaitForSeconds(0.2f);
        Application.OpenURL("http://www.studio.example/");
    }
    public IEnumerator buttonInfo_Click(iGUIButtonAtlas caller)
    {

        audio.Play();
        yield return new WaitForSeconds(0.1f);
        containerOptions.passive = true;
    }
    
    public void buttonXintfo_ClickUp(iGUI.iGUIButton caller)
    {
        audio.Play();
        panel1.disableAnimation[0].act(panel1);
        panel1.disableAnimation[1].act(panel1);
        containerOptions.passive = false;

    }

  
    /// <summary>
    /// Same flow as buttonQuest, except that with a saved profile it loads scene 3 at high
    /// background priority.
    /// </summary>
    public IEnumerator buttonChallenge_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        if (NewGame == 0)
        {
            textfieldProfile.value = Profile;
            containerProfile.enabled = true;
            containerProfile.enableAnimation[0].act(containerProfile);
            containerProfile.enableAnimation[1].act(containerProfile);
        }
        else
        {
            containerStaticAll.enabled = false;
            panelLoading.enabled = true;
            panelLoading.enableAnimation[0].act(panelLoading);
            textureFondoLoading.enabled = true;
            textureFondoLoading.enableAnimation[0].act(textureFondoLoading);
            yield return new WaitForSeconds(0.5f);
            Application.backgroundLoadingPriority = ThreadPriority.High;
            Application.LoadLevelAsync(3);
        }
    }
    /// <summary>
    /// Maps the saved map name to an index; unknown names fall back to 0, as does the default
    /// "Bosque". It then destroys whichever music object is live, passes the index to ObjetoLoading
    /// and switches from the menu root to the loading root. No scene is loaded here.
    /// </summary>
    public IEnumerator buttonAtlasResume_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        textureFondoLoading.enabled = true;
        textureFondoLoading.enableAnimation[0].act(textureFondoLoading);
        yield return new WaitForSeconds(0.2f);
        // Sets a 60-degree field of view and turns the camera 90 degrees around Y.
        Camara.fieldOfView = 60;
        Camara.transform.eulerAngles = new Vector3(0, 90, 0);
        string NombreMapa = PlayerPrefs.GetString("Mapa", "Bosque");
        int IndexMapa=0;
        if (NombreMapa == "Bosque")
        {
            IndexMapa = 0;
        }
        else if (NombreMapa == "Hielo")
        {
            IndexMapa = 1;
        }
        else if (NombreMapa == "Isla")
        {
            IndexMapa = 2;
        }
        else if (NombreMapa == "Fuego")
        {
            IndexMapa = 3;
        }
        else if (NombreMapa == "Ancestral")
        {
            IndexMapa = 4;
        }
        if (SonidoDeMainMapa != null)
        {
            Destroy(SonidoDeMainMapa);
        }
        else
        {
            Destroy(Sonido);
        }
        ObjetoLoading.IndexRandom=IndexMapa;
        ObjetoLoading.GameRootLoading.enabled=true;
        ObjetoLoading.enabled=true;
        GameRoot.enabled = false;

    }
    /// <summary>
    /// Opens an external web page; the application is not closed here.
    /// </summary>
    public void buttonAtlasQuit_Click(iGUIButtonAtlas caller)
    {
        audio.Play();
        Application.OpenURL("https://itunes.apple.com/us/app/wild-heroes/id561621293?l=es&ls=1&mt=8");
        
    }

    /// <summary>
    /// Downloads the six atlases one after another. Each request is awaited, and while it reports
    /// an error it is replaced by a new request for the same address, with no retry limit. Each
    /// finished texture is clamped and assigned to its materials, NumeroDescargas advances for the
    /// progress bar, and the status label changes. At the end, AsignacionTexturas spreads the
    /// atlases to the GUI and CargaCompleta lets Update start the intro.
    /// </summary>
    public IEnumerator CargaTexturas()
    {
         Descargas[0] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas1.png");

        yield return Descargas[0];
        
       
        
        
        while (Descargas[0].error != null)
        {
            Descargas[0] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas1.png");
            
            yield return(Descargas[0]);
        }
        
       
        
        // Clamp keeps sampling at the atlas edges from wrapping around to the opposite side.
        Descargas[0].texture.wrapMode = TextureWrapMode.Clamp;
        Materiales[0].mainTexture = Descargas[0].texture;
        
        // Updated after a request finishes and before the next one is created, with no yield in
        // between, so the slot Update reads has always been assigned.
        NumeroDescargas = 1;

        Descargas[1] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas2.png");
        yield return Descargas[1];
         while (Descargas[1].error != null)
         {
             Descargas[1] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas2.png");
             yield return(Descargas[1]);
         }

        labelDownloading.label.text="Heroes gearing up for combat...";
         Descargas[1].texture.wrapMode = TextureWrapMode.Clamp;
         Materiales[1].mainTexture = Descargas[1].texture;
         NumeroDescargas = 2;

         Descargas[2] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas3.png");
         yield return Descargas[2];
         while (Descargas[2].error != null)
         {
             Descargas[2] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas3.png");
             yield return(Descargas[2]);
         }
         labelDownloading.label.text="Cleaning the battlefields...";
         Descargas[2].texture.wrapMode = TextureWrapMode.Clamp;
         Materiales[2].mainTexture = Descargas[2].texture;
         NumeroDescargas = 3;

         Descargas[3] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas4.png");
         yield return Descargas[3];
         while (Descargas[3].error != null)
         {
             Descargas[3] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas4.png");
             yield return(Descargas[3]);
         }
         labelDownloading.label.text="Repairing castles...";
         Descargas[3].texture.wrapMode = TextureWrapMode.Clamp;
         Materiales[3].mainTexture = Descargas[3].texture;
         NumeroDescargas = 4;

         Descargas[4] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas5.png");
         yield return Descargas[4];
         while (Descargas[4].error != null)
         {
             Descargas[4] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas5.png");
             yield return(Descargas[4]);
         }
         labelDownloading.label.text="Checking and testing powers...";
         Descargas[4].texture.wrapMode = TextureWrapMode.Clamp;
         // The fifth atlas is shared by materials 4 through 25.
         Materiales[4].mainTexture = Descargas[4].texture;
         Materiales[5].mainTexture = Descargas[4].texture;
         Materiales[6].mainTexture = Descargas[4].texture;
         Materiales[7].mainTexture = Descargas[4].texture;
         Materiales[8].mainTexture = Descargas[4].texture;
         Materiales[9].mainTexture = Descargas[4].texture;
         Materiales[10].mainTexture = Descargas[4].texture;
         Materiales[11].mainTexture = Descargas[4].texture;
         Materiales[12].mainTexture = Descargas[4].texture;
         Materiales[13].mainTexture = Descargas[4].texture;
         Materiales[14].mainTexture = Descargas[4].texture;
         Materiales[15].mainTexture = Descargas[4].texture;
         Materiales[16].mainTexture = Descargas[4].texture;
         Materiales[17].mainTexture = Descargas[4].texture;
         Materiales[18].mainTexture = Descargas[4].texture;
         Materiales[19].mainTexture = Descargas[4].texture;
         Materiales[20].mainTexture = Descargas[4].texture;
         Materiales[21].mainTexture = Descargas[4].texture;
         Materiales[22].mainTexture = Descargas[4].texture;
         Materiales[23].mainTexture = Descargas[4].texture;
         Materiales[24].mainTexture = Descargas[4].texture;
         Materiales[25].mainTexture = Descargas[4].texture;
         NumeroDescargas = 5;

         Descargas[5] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas7.png");
         yield return Descargas[5];
         while (Descargas[5].error != null)
         {
             Descargas[5] = new UnityEngine.WWW("http://textures.example/WH_Texturas/Atlas7.png");
             yield return(Descargas[5]);
         }
         Progreso = 6;
         Descargas[5].texture.wrapMode = TextureWrapMode.Clamp;
         // The sixth download is assigned only to material 29.
         Materiales[29].mainTexture = Descargas[5].texture;
         AsignacionTexturas();
         CargaCompleta = true;
        
    }
    /// <summary>
    /// Applies the first two materials' textures to the iGUITextureUV and iGUIButtonAtlas objects
    /// found in the scene, chosen by TextureType: 0 gets the first atlas, 1 the second, and any
    /// other value keeps its texture. On re-entry, Start calls this directly, reusing whatever
    /// textures the materials currently hold. It needs renders to have two entries and Nubes four.
    /// </summary>
    public void AsignacionTexturas()
    {
        PrimerAtlas = Materiales[0].mainTexture;
        SegundoAtlas = Materiales[1].mainTexture;
        ObjetosTexturas=(iGUITextureUV[]) FindObjectsOfType(typeof(iGUITextureUV));
        for (int i = 0; i < ObjetosTexturas.Length; i++)
        {
            if (ObjetosTexturas[i].TextureType == 0)
            {
                ObjetosTexturas[i].texture = PrimerAtlas;
            }
            else if (ObjetosTexturas[i].TextureType == 1)
            {
                ObjetosTexturas[i].texture = SegundoAtlas;
            }
            
        }
        ObjetosBotones=(iGUIButtonAtlas[]) FindObjectsOfType(typeof(iGUIButtonAtlas));
        for (int i = 0; i < ObjetosBotones.Length; i++)
        {
            if (ObjetosBotones[i].TextureType == 0)
            {
               ObjetosBotones[i].Normal = PrimerAtlas;
            }
            else if (ObjetosBotones[i].TextureType == 1)
            {
                ObjetosBotones[i].Normal = SegundoAtlas;
            }

        }

        renders[0].material.mainTexture = SegundoAtlas;
        renders[1].material.mainTexture = SegundoAtlas;
        Nubes[0].renderer.material.mainTexture = SegundoAtlas;
        Nubes[1].renderer.material.mainTexture = SegundoAtlas;
        Nubes[2].renderer.material.mainTexture = SegundoAtlas;
        Nubes[3].renderer.material.mainTexture = SegundoAtlas;

    }

    public void imageAchievement_MouseOver(iGUITextureUV caller)
    {
        
    }

    

}
