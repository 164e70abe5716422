/*
 * Moves one pooled enemy along waypoint lanes toward CasttleLook, attacks once it arrives, applies
 * chill, freeze, burn, poison and absorption effects, and runs type-specific routines for the boss
 * and sub-boss kinds selected by the bool flags. ManagerUpdate is public and is not called from
 * this class, so another object drives it. It runs at most once per intervaloUpdate seconds and
 * makes the slower decisions: first-time setup, arrival, attack start, death handling and effect
 * timers. Each decision raises a slot in NormalTime, and Unity's per-frame Update reads those
 * slots to move, lerp and time hits. On the first pass after each activation, ManagerStart runs
 * once per instance and Restart once per spawn; Restart builds Aux from Vertices and copies the
 * spawner-set Vida into VidaInicial. Death ends in Dead, which either resets every field and
 * returns the object to PoolEnemies or, for bosses, stops the enemy and signals Logic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One component covers every enemy kind, so most branches test the kind flags (yeti, Boss,
/// SubBoss, Troya, Golem and the rest). Several flags can be set together, as the tests Boss
/// &amp;&amp; !yeti and !Boss || BossV1 show, so a change to one kind's branch can reach another
/// kind that shares a flag.
/// </summary>
public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Index into Vertices of the lane being walked. Lanes come in pairs 0/1, 2/3 and 4/5; Cambio
    /// swaps within a pair, and spawned minions put their second member on the other lane of the
    /// pair.
    /// </summary>
    public int CaminoInicio;
    private Vector3 Posicion;
    private Vector3 CurrentPos;
    /// <summary>
    /// Index into Aux of the waypoint last passed. Walking lerps from Aux[Contador] toward
    /// Aux[Contador + 1]; at the path end it is clamped to the last index.
    /// </summary>
    public int Contador;
    public int Tipo;
    /// <summary>
    /// Gear index into Marchas, not a speed. It must stay between 0 and 3, because every movement,
    /// animation and pose calculation reads Marchas[Velocidad].
    /// </summary>
    public int Velocidad;
    /// <summary>
    /// Gear that CambioVelocidad restores once chill ends. It is captured from Velocidad in
    /// ManagerStart for TipoJuego 0 and overwritten by the Minotauro states.
    /// </summary>
    public int OriginalVelocidad;
    /// <summary>
    /// Chilled gear: one below the starting gear but never below 0, so 2 gives 1 and 0 stays 0.
    /// Congelar, CambioVelocidadDown and the cyclops' second walk all switch to it.
    /// </summary>
    private int CongeladoVelocidad;
    /// <summary>
    /// Current life. Spawners set it before activation, and Restart copies it into VidaInicial on
    /// the first pass, so the life bar, the 75% and 50% triggers and the kill value are all
    /// relative to that spawn value.
    /// </summary>
    public float Vida;
    public int Ataque;
    /// <summary>
    /// Lerp parameter along the current segment while walking, and later along the pose approach.
    /// Values above 1, such as the 5 set after recalculation, behave as 1 because Vector3.Lerp
    /// clamps t.
    /// </summary>
    public float Tiempo;
    /// <summary>
    /// Time the death sequence began; 0 means not started. PFrezze refuses to change state while it
    /// is non-zero, and the death branches use it to run their first step only once.
    /// </summary>
    private float TiempoMuerte;
    /// <summary>
    /// Length of the current segment, measured once per segment when Giro is set. At the path end
    /// it is reused as the x gap to the final waypoint, which NormalTime[4] keeps updating.
    /// </summary>
    private float DistanciaPuntos;
    /// <summary>
    /// Reference length set to 16.66 in ManagerStart. Dividing it by DistanciaPuntos makes Tiempo
    /// advance more slowly on longer segments, so travel speed follows the gear rather than the
    /// segment length.
    /// </summary>
    private float DistanciaInicial;
    /// <summary>
    /// Distance to the next waypoint. Once it drops below RangoGiro, Update advances Contador.
    /// </summary>
    private float DistanciaPlayer;
    public float VelocidadAnimacion;
    public bool Frezze;
    /// <summary>
    /// While true, the walk, pose and attack logic in ManagerUpdate and the walk in Update are
    /// skipped. Absorption sets it, as does the golem's fake death.
    /// </summary>
    public bool Mover;
    public bool ANegro;
    /// <summary>
    /// Set on reaching the path end. It switches ManagerUpdate from walking to the pose step;
    /// Recalcular and Dead clear it.
    /// </summary>
    public bool LLegada;
    /// <summary>
    /// Set once the pose step is done. ManagerUpdate then replays the Ataque clip and Update
    /// delivers the hits.
    /// </summary>
    public bool BoolAtaque;
    /// <summary>
    /// Set only through Muerte. Absorption treats a set dead as permission to remove the enemy once
    /// it reaches the pull point.
    /// </summary>
    public bool dead;
    /// <summary>
    /// Death-state flag that ManagerUpdate acts on. Damage, DamagePoder, FunGolem, MatarCall and
    /// the Troya arrival set it; Dead clears it.
    /// </summary>
    public bool muerte;
    /// <summary>
    /// Life bar. It receives "Call" to show or hide and "SetOffset" with Offset to show the current
    /// life fraction.
    /// </summary>
    public Transform Energi;
    public float VidaInicial;
    /// <summary>
    /// True once the first damage has shown the life bar. Clearing it, as the golem rebuild, the
    /// dragon heal and Dead do, makes the next hit show the bar again.
    /// </summary>
    public bool FirstDamage;
    /// <summary>
    /// x holds Vida * 0.5 / VidaInicial, so 0 means no life left and 0.5 full life; for example 50
    /// of 200 gives 0.125. y is set to 0.
    /// </summary>
    private Vector2 Offset;
    private Vector3 DireccionCamara;
    public GameObject Logic;
    public float TiempoAtaque;
    /// <summary>
    /// 0 until Restart runs and sets it to 1; Dead sets it back to 0, so a reused pooled instance
    /// runs Restart again. Damage and DamagePoder enter the death state only while it is 1.
    /// </summary>
    public int OP;
    /// <summary>
    /// Amount sent with "Alimento" on death. The values 2, 5 and 100 also choose which TipoComida
    /// (0, 1 or 2) the death pickup gets.
    /// </summary>
    public int Comida;
    private int RandomDrop;
    /// <summary>
    /// Chill, burn and poison flags. Each ends on its own timer in ManagerUpdate, and Dead clears
    /// all three.
    /// </summary>
    private bool BCongelado;
    private bool BQuemado;
    private bool BEnvenenado;
    private float danoE;
    private float danoQ;
    private float FTiempoC;
    private float FTiempoQ;
    private float FTiempoE;
    /// <summary>
    /// Seconds a burn or poison lasts from its latest application.
    /// </summary>
    private int IIntervalo = 3;
    /// <summary>
    /// Chill duration in seconds, passed to Congelar.
    /// </summary>
    private int IIntervaloC;
    private Poderes poderActivo;
    private Vector3 CorrecionCamino;
    /// <summary>
    /// Divisor that turns gear speed into walk animation speed: VelocidadAnimacion =
    /// Marchas[Velocidad] / relacion.
    /// </summary>
    public float relacion;
    public bool yeti;
    public bool Boss;
    public bool SubBoss;
    public bool Troya;
    public bool Golem;
    public bool Goblin;
    public bool Fairy;
    public bool Ciclope;
    public bool Triton;
    public bool BossV1;
    public bool BossV2;
    public bool MonstruoMarino;
    public bool Minotauro;
    public bool Dragon;
    public bool Grifo;
    public bool Morco;
    private bool EspecialYeti;
    private float TimeEspecialYeti;
    private bool DetenerYeti;
    /// <summary>
    /// Waypoints of the path being walked. For regular enemies it is the same array object as
    /// Vertices[CaminoInicio], so writes through Aux, such as those in Restart and CiclopeEsp,
    /// change that lane array for every enemy that holds it.
    /// </summary>
    public Vector3[] Aux;
    private Vector3 PosfinMasExtra;
    public bool FakeGolemDead;
    public bool FirstGolemDead;
    private float TiempoEspecialBoss;
    private float IncrementoVida;
    private bool LLegadaSubBoss;
    public bool Invertida;
    public Vector3 CasttleLook;
    private bool EspecialGoblin;
    private bool DetenerGoblin;
    private bool SalidaGoblin;
    private float TiempoEntradaGoblin;
    private bool Especial;
    private GameObject BolaYeti;
    /// <summary>
    /// Velocity handed to the rigidbody while walking. Comparing its |x| with its |z| also picks
    /// which Tiempo rate Update uses.
    /// </summary>
    public Vector3 Motor;
    /// <summary>
    /// Capsule center captured in ManagerStart for regular enemies. Dead puts it back after the
    /// death branch has moved the capsule up to y 150.
    /// </summary>
    private Vector3 Center;
    /// <summary>
    /// Seconds from the start of an attack swing to its hit. Chill doubles it from RateOriginal,
    /// and PortalBigBoss also uses it to time the portal.
    /// </summary>
    public float RateHit;
    public GameObject Veneno;
    public GameObject AfterBurn;
    public GameObject Sombra;
    public GameObject Hielo;
    public Vector3 HieloDire;
    /// <summary>
    /// Remaining path distance: from the current position to the next waypoint plus every later
    /// segment. ManagerUpdate recomputes it on each walking pass.
    /// </summary>
    public float Metros;
    public GameObject Rocas;
    public bool CiclopeEspecial;
    /// <summary>
    /// Distance to the next waypoint at which Contador advances. It is 15 for regular enemies, 30
    /// for Boss and SubBoss and 40 for BossV2, and Update resets it per segment for Ciclope and
    /// Goblin.
    /// </summary>
    private int RangoGiro;
    public GameObject Arbol;
    private float EsperaCiclope;
    public bool CambioCaminata;
    public SkinnedMeshRenderer RenderArbol;
    private bool OPHielo;
    public float AlturaHielo;
    public float DistanciaHielo;
    private float RangoGiroProporcional;
    private float RateOriginal;
    private bool EspecialTriton;
    private bool EntradaBoss;
    private float tiempoBossAttack;
    private bool AtaqueBoss;
    private bool AnimacionAtaqueBoss;
    public ParticleEmitter MiniAgujeroBoss;
    public GameObject Rayo;
    public bool Activacion;
    private bool EspecialMinotauro;
    private bool EnojoMinotauro;
    private bool EspecialDragon;
    private float AtaqueContinuo;
    private Vector3 PosSombra;
    private bool AnimacionVueloGrifo;
    public bool Absorcion;
    /// <summary>
    /// Point that absorption pulls toward. Update forces its y to 1.
    /// </summary>
    private Vector3 PosicionBH = Vector3.zero;
    private bool UbicacionBH;
    /// <summary>
    /// Point on the path that Recalcular chooses for rejoining it. The enemy walks there under
    /// NormalTime[5].
    /// </summary>
    private Vector3 PuntoRecalculacion;
    private bool RecalculacionActiva;
    /// <summary>
    /// Angle in degrees between the enemy's offset from the waypoint and the segment direction.
    /// Once PuntoRecalculacion is reached, 90 or more restarts the segment at Tiempo 0 and less
    /// sets Tiempo to 5, which heads straight for the next waypoint.
    /// </summary>
    private float AnguloEntreVec;
    private Vector3 VectorApunto2 = Vector3.zero;
    private float AnguloEntreVec2;
    /// <summary>
    /// Index 0 is played on death, 1 with attacks, 3 with entrances and specials, and 4 by
    /// SetTorre.
    /// </summary>
    public AudioClip[] SonidosEnemy;
    /// <summary>
    /// Prefabs spawned by index: 0 the death pickup, 1 the rangoFruta drop, 2 the Gif shown when
    /// ice breaks, 3 the Fairy effect, 4 Condena's ammo, 5 the yeti ball, 6 minions, 7 the BossV1
    /// replacement or Fairy death object, and 8 the object spawned by No.
    /// </summary>
    public Transform[] ObjetosUso;
    public SpawnPool PoolUtilities;
    public SpawnPool PoolEnemies;
    public SpawnPool PoolMuniciones;
    private bool MuerteXpoder;
    private int IntMensaje;
    private Transform ThisTransform;
    public Renderer[] Renders;
    public float rangoFruta;
    public Material SkinMaterial;
    public SkinnedMeshRenderer Skin;
    private BoxCollider Box;
    public GameObject ChildrenBoxGO;
    /// <summary>
    /// Per-frame switches that ManagerUpdate sets and Update runs. 0 walking, 1 golem healing, 3
    /// Troya's final approach, 4 the approach to the last waypoint's x, 5 walking to
    /// PuntoRecalculacion, 6 the pose lerp, 7 a single timed hit, 8 the dragon flame, 9 the death
    /// push-back, 10 and 11 boss routines. Only slots 0 to 11 are used.
    /// </summary>
    private bool[] NormalTime = new bool[15];
    private float DistanciaDePose;
    /// <summary>
    /// Where Restart places non-boss enemies and BossV1. Minion spawners set it beside the parent
    /// or the portal.
    /// </summary>
    public Vector3 PosicionIni = Vector3.zero;
    public GameObject FlamaDragon;
    /// <summary>
    /// Multiplier on the dragon's 0.75-second damage interval; Congelar sets it to 2, stretching
    /// the interval to 1.5 seconds.
    /// </summary>
    private int DragonX = 1;
    public int oleada;
    public GameObject Humo;
    public GameObject[] Explosiones;
    private float TiempoExplociones;
    private int interadorExplocion;
    /// <summary>
    /// Up to six lane arrays, paired 0/1, 2/3 and 4/5. Recalcular indexes both members of a pair
    /// with the first member's length, and the first null slot marks where the set ends.
    /// </summary>
    public Vector3[][] Vertices = new Vector3[6][];
    private bool Derecha;
    private Enemy Enemigo;
    private bool SubSpawn;
    public int numeroSubSpwans;
    private float SubTiempo;
    /// <summary>
    /// Waypoint index at which the last boss special started, so each index triggers the special at
    /// most once.
    /// </summary>
    private int StaticContadorBoos;
    public electro[] RayoManos;
    private float TiempoEntradaBoss;
    /// <summary>
    /// Set whenever a new segment begins, so Update measures that segment's length once and then
    /// clears it.
    /// </summary>
    public bool Giro = true;
    private CapsuleCollider Capsula1;
    /// <summary>
    /// Becomes 1 after ManagerStart and is never cleared, so components, clip names and the volume
    /// scale are set up once per instance across every pool reuse.
    /// </summary>
    private int ManagStart;
    private bool StopBoss;
    private bool NoBoss;
    private bool EsperaBoss2;
    /// <summary>
    /// How many waypoints short of the end walking stops: 1, or 3 for Troya.
    /// </summary>
    private int UltimoPunto = 1;
    /// <summary>
    /// Alternates between 1 and -1 so that consecutive minions spawn on opposite sides and on the
    /// two lanes of the pair.
    /// </summary>
    private int IntervaloTroya = 1;
    public Animation ThisAnimation;
    /// <summary>
    /// Names of every clip on ThisAnimation, gathered once in ManagerStart, so freezing and
    /// resetting can set every clip's speed.
    /// </summary>
    private List<string> animations = new List<string>();
    /// <summary>
    /// True while the dragon's one-time heal is still available; DragonFun clears it when the heal
    /// ends.
    /// </summary>
    private bool RecargaVida = true;
    private float SpawneoBoss;
    /// <summary>
    /// While true, Damage ignores every hit. ManagerStart sets it for BossV2 and FinalBossFun2
    /// clears it when the entrance clip starts; DamagePoder does not check it.
    /// </summary>
    private bool DamageBoss2;
    public GameObject GOEspecialBoss2;
    public electro Laser;
    private Transform PosTorre;
    private Vector3 PosVecTorre = Vector3.zero;
    /// <summary>
    /// Once SetInmune sets it, both Damage and DamagePoder ignore every hit.
    /// </summary>
    public bool inmune;
    public ParticleSystem ParticulasDragon;
    private bool EspecialGrifo = true;
    public GameObject[] Hielos;
    public int TipoJuego;
    private bool AcabarJuego;
    public Vector2 Textura = Vector2.zero;
    private Color32 CongeladoColor = new Color32(78, 218, 255, 255);
    private Color32 QuemadoColor = new Color32(255, 194, 114, 255);
    /// <summary>
    /// Tag read in ManagerStart and put back by Dead before the object returns to the pool.
    /// </summary>
    private string OriginalTag = string.Empty;
    public ManagerSelect Poderes;
    public bool Prueba;
    public Vector2 OtherTexture = Vector2.zero;
    private Vector3 PosShake = Vector3.zero;
    private TrailRenderer[] RayoTrail = new TrailRenderer[2];
    /// <summary>
    /// SmoothDamp velocity state. It persists between frames so the absorption pull keeps its
    /// smoothing.
    /// </summary>
    private Vector3 Velocity = new Vector3(1, 1, 1);
    /// <summary>
    /// Movement speed for each gear in units per second: gear 0 is 5 and gear 3 is 30.
    /// </summary>
    private float[] Marchas = {5, 10, 20, 30};
    /// <summary>
    /// Fixed rotation given to the pickups, Gif and effects spawned at death.
    /// </summary>
    private Quaternion VistaCamara = new Quaternion(0.002538401f, 0.8849745f, -0.4656077f, 0.00482471f);
    /// <summary>
    /// Direction given to portal minions: along the segment after the portal waypoint, or
    /// Vector3.right when no segment follows.
    /// </summary>
    private Vector3 FordwareEnemies = Vector3.zero;
    /// <summary>
    /// Offset in seconds from the start of the poison to its next tick; it grows by 0.5 after each
    /// tick.
    /// </summary>
    private float intervaloEntreV;
    /// <summary>
    /// The same tick offset for the burn.
    /// </summary>
    private float intervaloEntreQ;
    /// <summary>
    /// Time of the last ManagerUpdate pass. Setting it to 0 makes the next call run at once,
    /// whatever the throttle.
    /// </summary>
    private float LateUpdateManage;
    /// <summary>
    /// Throttle for ManagerUpdate: 0.03 s for Boss, 0.05 s for SubBoss, 0.5 s otherwise.
    /// </summary>
    private float intervaloUpdate;
    /// <summary>
    /// Number of yeti balls already thrown; FunYeti allows two.
    /// </summary>
    private int BolasYeti;

    /// <summary>
    /// Caches components and the skin material, records clip names, hides ice, and sets turn range
    /// and throttle by kind. It runs once per instance from the first ManagerUpdate pass, before
    /// Restart, which relies on ThisTransform, Box and Capsula1 being set.
    /// </summary>
    private void ManagerStart()
    {
        Capsula1 = gameObject.GetComponent<CapsuleCollider>();
        Box = gameObject.GetComponent<BoxCollider>();
        if (Skin == null)
        {
            Skin = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
        }

        // The Minotauro tint goes to the second material slot of Skin; every other kind uses its
        // main material.
        if (!Minotauro)
        {
            SkinMaterial = Skin.material;
        }
        else
        {
            SkinMaterial = Skin.materials[1];
        }
        if (ThisAnimation == null)
        {
            ThisAnimation = animation;
        }

        foreach (AnimationState state in ThisAnimation)
        {
            animations.Add(state.name);
        }

        ThisTransform = transform;
        OriginalTag = gameObject.tag;
        RateOriginal = RateHit;
        // An enemy has either a Hielos array or a single Hielo. Every ice routine in this class
        // branches the same way, so whichever one the Hielos array does not cover must be
        // assigned.
        if (Hielos.Length > 0)
        {
            for (int i = 0; i < Hielos.Length; i++)
            {
                Hielos[i].active = false;
            }
        }
        else
        {
            Hielo.active = false;
        }

        Offset.y = 0;
        DistanciaInicial = 16.66f;
        // HieloDire is offset by 180 in y and 60 in x. Because ManagerStart runs once per instance
        // the offset is applied once; FunGoblin later uses the result as the euler angles of the
        // rocks.
        HieloDire.y += 180;
        HieloDire.x += 60;
        if (Troya)
        {
            UltimoPunto = 3;
        }

        if (Ciclope)
        {
            RenderArbol.renderer.enabled = false;
        }

        // Boss and SubBoss boxes become triggers, so their box detects overlaps without blocking,
        // and they get a wider turn range of 30.
        if (Boss)
        {
            RangoGiro = 30;
            Box.isTrigger = true;
        }
        else if (SubBoss)
        {
            Box.isTrigger = true;
            RangoGiro = 30;
        }
        else
        {
            RangoGiro = 15;
        }

        // BossV2 starts unable to take damage until its entrance begins in FinalBossFun2, and its
        // special effect starts hidden.
        if (BossV2)
        {
            RangoGiro = 40;
            DamageBoss2 = true;
            GOEspecialBoss2.SetActiveRecursively(false);
        }

        if (TipoJuego == 0)
        {
            OriginalVelocidad = Velocidad;
            CongeladoVelocidad = Mathf.Max(Velocidad - 1, 0);
        }

        // The audio volume is scaled by GameLogic.VolumeEfectos here; since ManagerStart runs only
        // once per instance, the scaling does not compound on reuse.
        audio.volume *= GameLogic.VolumeEfectos;
        if (!BossV2)
        {
            ThisAnimation.Play("Caminata");
        }

        // Boss and SubBoss passes run far more often than regular ones. Only regular enemies save
        // the capsule center, because only their death moves it.
        if (Boss)
        {
            intervaloUpdate = 0.03f;
        }
        else if (SubBoss)
        {
            intervaloUpdate = 0.05f;
        }
        else
        {
            intervaloUpdate = 0.5f;
            Center = Capsula1.center;
        }
    }

    /// <summary>
    /// Throttled decision pass, running at most once per intervaloUpdate seconds. It handles first
    /// activation, settles hitboxes, moves between walk, arrival, pose and attack, handles death
    /// and drops, and runs the effect timers. Continuous motion is left to Update through
    /// NormalTime.
    /// </summary>
    public void ManagerUpdate()
    {
        if (Time.time - LateUpdateManage >= intervaloUpdate)
        {
            LateUpdateManage = Time.time;
            if (Activacion)
            {
                // With OP at 0 this is the first pass of a spawn. Motor is seeded with |x| < |z|,
                // so the first Tiempo step uses the faster rate Update applies when |z| is the
                // larger; walking is switched on; and Restart builds the path.
                if (OP == 0)
                {
                    if (ManagStart == 0)
                    {
                        ManagerStart();
                        ManagStart = 1;
                    }
                    Motor.x = 1;
                    Motor.z = 2;
                    NormalTime[0] = true;
                    Restart();
                    Tiempo = 0;
                }

                // Damage never sets muerte for a Golem, so at zero life FunGolem decides between
                // the fake death with rebuild and the real death.
                if (Vida <= 0 && !muerte && OP == 1 && Golem)
                {
                    FunGolem();
                }

                if (Dragon && RecargaVida)
                {
                    DragonFun();
                }

                if (Grifo)
                {
                    // The Grifo's shadow is pinned each pass to its parent's x and z at y 1 and
                    // turned flat.
                    PosVecTorre = Sombra.transform.parent.position;
                    PosVecTorre.y = 1;
                    Sombra.transform.position = PosVecTorre;
                    Sombra.transform.eulerAngles = Vector3.right * 90;
                    // The Grifo box center drops 25 per pass until it reaches 38; for example 100
                    // becomes 75, then 50, then 38 after clamping. The Ciclope and Triton blocks
                    // step the same way to 25 and 19, and the capsule block steps by 50 to 13.
                    if (Box.center.y > 38)
                    {
                        Box.center += Vector3.down * 25;
                        if (Box.center.y < 38)
                        {
                            Box.center = new Vector3(Box.center.x, 38, Box.center.z);
                        }
                    }
                }

                if (Ciclope)
                {
                    if (Box.center.y > 25)
                    {
                        Box.center += Vector3.down * 25;
                        if (Box.center.y < 25)
                        {
                            Box.center = new Vector3(Box.center.x, 25, Box.center.z);
                        }
                    }
                }

                if (Triton)
                {
                    if (Box.center.y > 19)
                    {
                        Box.center += Vector3.down * 25;
                        if (Box.center.y < 19)
                        {
                            Box.center = new Vector3(Box.center.x, 19, Box.center.z);
                        }
                    }
                }

                if (MonstruoMarino || Morco)
                {
                    if (Capsula1.center.y > 13)
                    {
                        Capsula1.center += Vector3.down * 50;
                        if (Capsula1.center.y < 13)
                        {
                            Capsula1.center = new Vector3(Capsula1.center.x, 13, Capsula1.center.z);
                        }
                    }
                }

                // While Reconstruccion plays, NormalTime[1] lets Update heal the golem. When the
                // clip stops, the bar is hidden, FirstGolemDead makes the next zero life final,
                // and a golem that was attacking drops back to the pose step (LLegada set,
                // LLegadaSubBoss cleared), so it plays Pose before attacking again.
                if (Golem && !FirstGolemDead && FakeGolemDead && Mover && TiempoEspecialBoss != 0)
                {
                    NormalTime[1] = true;
                    if (!(ThisAnimation.IsPlaying("Reconstruccion")))
                    {
                        FirstDamage = false;
                        Energi.SendMessage("Call", false);
                        FakeGolemDead = false;
                        FirstGolemDead = true;
                        if (BoolAtaque)
                        {
                            BoolAtaque = false;
                            LLegada = true;
                            LLegadaSubBoss = false;
                        }
                        NormalTime[1] = false;
                        Mover = false;
                    }
                }
                if (!muerte)
                {
                    NormalTime[2] = false;
                    if (!Frezze)
                    {
                        if (!Mover)
                        {
                            if (!BoolAtaque)
                            {
                                // The walk clip is replayed only when no special routine is
                                // holding its own animation; the cyclops switches to Caminata2
                                // after the tree grab.
                                if (!DetenerYeti
                                    && !LLegadaSubBoss
                                    && !EspecialGoblin
                                    && !CiclopeEspecial
                                    && !EspecialTriton
                                    && !EntradaBoss
                                    && !AnimacionAtaqueBoss
                                    && !EspecialMinotauro
                                    && !EspecialDragon
                                    && !AnimacionVueloGrifo)
                                {
                                    if (!CambioCaminata)
                                    {
                                        ThisAnimation.Play("Caminata");
                                    }
                                    else
                                    {
                                        ThisAnimation.Play("Caminata2");
                                    }
                                }

                                if (!LLegada)
                                {
                                    // Walking needs physics velocity, so the kinematic flag that
                                    // arrival or absorption set is cleared here.
                                    if (rigidbody.isKinematic)
                                    {
                                        rigidbody.isKinematic = false;
                                    }

                                    if (!RecalculacionActiva)
                                    {
                                        // Still short of the stopping waypoint. The per-type
                                        // routines called here run at the throttled rate, while
                                        // the boss routines behind NormalTime[10] and [11] run
                                        // every frame in Update.
                                        if (Contador < Aux.Length - UltimoPunto)
                                        {
                                            // The BossV1 and BossV2 entrance routine (slot 10)
                                            // runs while EntradaBoss is set; once it clears, slot
                                            // 11 switches on the attack routine.
                                            if (BossV1 || BossV2)
                                            {
                                                if (EntradaBoss)
                                                {
                                                    NormalTime[10] = true;
                                                }
                                                else
                                                {
                                                    NormalTime[10] = false;
                                                    NormalTime[11] = true;
                                                }
                                            }
                                            if (Grifo && EspecialGrifo)
                                            {
                                                GrifoFun();
                                            }

                                            if (Minotauro && EnojoMinotauro)
                                            {
                                                MinotauroFun();
                                            }

                                            if (Triton && EspecialTriton)
                                            {
                                                TritonFun();
                                            }

                                            if (Ciclope)
                                            {
                                                CiclopeEsp();
                                            }

                                            if (Goblin)
                                            {
                                                if (!Especial)
                                                {
                                                    NormalTime[10] = true;
                                                }
                                                else
                                                {
                                                    NormalTime[11] = false;
                                                }
                                            }

                                            if (yeti)
                                            {
                                                NormalTime[10] = true;
                                            }
                                        }
                                        else
                                        {
                                            // At or past the stopping waypoint. Contador is
                                            // clamped so that Aux[Contador] below stays in range.
                                            if (Contador >= Aux.Length)
                                            {
                                                Contador = Aux.Length - 1;
                                            }

                                            if (Troya)
                                            {
                                                // Troya walks straight at its final waypoint until
                                                // within 20 units, then enters its death sequence.
                                                // It never reaches the pose or attack steps.
                                                float DistaciaFallida = Vector3.Distance(ThisTransform.position,
                                                    Aux[Contador]);
                                                if (DistaciaFallida > 20)
                                                {
                                                    NormalTime[3] = true;
                                                }
                                                else
                                                {
                                                    NormalTime[3] = false;
                                                    muerte = true;
                                                }
                                            }
                                            else if (DistanciaPuntos > 5)
                                            {
                                                // On the first check DistanciaPuntos still holds the
                                                // last segment's length. Update then replaces it
                                                // with the x gap under NormalTime[4] until the gap
                                                // is 5 or less.
                                                NormalTime[4] = true;
                                            }
                                            else
                                            {
                                                NormalTime[4] = false;
                                                // Arrival. Bosses keep a dynamic body; regular
                                                // enemies also turn the capsule into a trigger.
                                                if (!Boss)
                                                {
                                                    rigidbody.isKinematic = true;
                                                }
                                                LLegada = true;
                                                if (!Boss && !SubBoss)
                                                {
                                                    Capsula1.isTrigger = true;
                                                }
                                                if (!Boss)
                                                {
                                                    // Pose point: z is CasttleLook.z plus an offset from
                                                    // GetNormal(-40, 80), and x is the final waypoint's
                                                    // x. DistanciaDePose then becomes the pose lerp
                                                    // speed, clamp((30 - |offset|) / 10, 1, 10). An
                                                    // offset of 10 gives 2, an offset of 0 gives 3, and
                                                    // 25 or -40 give 1, so points nearer CasttleLook.z
                                                    // are reached faster.
                                                    Posicion.z = CasttleLook.z;
                                                    DistanciaDePose = Randomico.RandomRange.GetNormal(-40, 80);
                                                    Posicion.z += DistanciaDePose;
                                                    Posicion.x = Aux[Contador].x;
                                                    Tiempo = 0;
                                                    DistanciaDePose = Mathf.Abs(DistanciaDePose);
                                                    DistanciaDePose = Mathf.Clamp((30 - DistanciaDePose)/10,1,10);
                                                }
                                                else
                                                {
                                                    // Bosses set Tiempo to 1, which skips the pose lerp
                                                    // and goes straight on to the attack decision.
                                                    Tiempo = 1;
                                                    DistanciaDePose = 1;
                                                }
                                                // In TipoJuego 1, arrival costs Ataque at once and
                                                // the enemy is removed without attacking. muerte is
                                                // still false, so Dead counts no kill.
                                                if (TipoJuego == 1)
                                                {
                                                    Logic.SendMessage("Damage", Ataque, SendMessageOptions.DontRequireReceiver);
                                                    BoolAtaque = false;
                                                    LLegada = false;
                                                    Dead();
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Walking back to the point chosen by Recalcular. Within 5
                                        // units, recalculation ends and the segment resumes.
                                        NormalTime[5] = true;
                                        if (Vector3.Distance(ThisTransform.position, PuntoRecalculacion) <= 5)
                                        {
                                            NormalTime[5] = false;
                                            RecalculacionActiva = false;
                                            if (AnguloEntreVec >= 90)
                                            {
                                                Tiempo = 0;
                                            }
                                            else
                                            {
                                                Tiempo = 5;
                                            }
                                        }
                                    }
                                }
                                else if (Tiempo <= 1)
                                {
                                    // Update runs the pose lerp until Tiempo passes 1.
                                    NormalTime[6] = true;
                                }
                                else
                                {
                                    NormalTime[6] = false;
                                    // Regular kinds attack at once. Golem, Goblin, Ciclope,
                                    // Minotauro, Grifo and BossV2 first play Pose once, at
                                    // Marchas[Velocidad] / relacion speed or 1 for Golem, and
                                    // attack when it finishes.
                                    if (!Golem && !Goblin && !Ciclope && !Minotauro && !Grifo &&!BossV2)
                                    {
                                        BoolAtaque = true;
                                    }
                                    else if (!LLegadaSubBoss)
                                    {
                                        if (!Golem)
                                        {
                                            ThisAnimation["Pose"].speed = Marchas[Velocidad]/relacion;
                                        }
                                        else
                                        {
                                            ThisAnimation["Pose"].speed = 1;
                                        }
                                        ThisAnimation.Play("Pose");
                                        LLegadaSubBoss = true;
                                    }
                                    else if (!ThisAnimation.IsPlaying("Pose"))
                                    {
                                        BoolAtaque = true;
                                    }
                                }
                                // Metros is rebuilt on every walking or pose pass. At Contador 1
                                // with four waypoints it is dist(position, Aux[2]) + dist(Aux[2],
                                // Aux[3]), for example 40 + 100 = 140. It is left unchanged while
                                // attacking.
                                for (int i = Contador; i < Aux.Length - 1; i++)
                                {
                                    if (i == Contador)
                                    {
                                        Metros = 0;
                                        Metros += Vector3.Distance(ThisTransform.position, Aux[i + 1]);
                                    }
                                    else
                                    {
                                        Metros += Vector3.Distance(Aux[i], Aux[i + 1]);
                                    }
                                }
                            }
                            else
                            {
                                // Attacking: sliding is stopped, and Ataque restarts each time it
                                // finishes; Update then lands one hit per swing after RateHit
                                // seconds.
                                if (!rigidbody.isKinematic)
                                {
                                    rigidbody.velocity = Vector3.zero;
                                }
                                if (!Troya)
                                { 
                                    if (!Dragon)
                                    {
                                        if (!ThisAnimation.IsPlaying("Ataque"))
                                        {
                                            ThisAnimation.Play("Ataque");
                                            TiempoAtaque = Time.time;
                                            NormalTime[7] = true;
                                            // Boss without yeti, Triton and Minotauro play the
                                            // attack sound when the swing starts. Every other kind
                                            // plays it at the hit in Update, whose test is the
                                            // exact complement of this one.
                                            if (Boss && !yeti || Triton || Minotauro)
                                            {
                                                audio.pitch = 1;
                                                audio.clip = SonidosEnemy[1];
                                                audio.Play();
                                            }
                                        }
                                    }
                                    else if (!EspecialDragon)
                                    {
                                        // For the dragon, a swing opens a flame window that
                                        // NormalTime[8] runs. AtaqueContinuo at 0 means the flame
                                        // has not yet been lit for this swing.
                                        if (!ThisAnimation.IsPlaying("Ataque"))
                                        {
                                            ThisAnimation.Play("Ataque");
                                            AtaqueContinuo = 0;
                                            TiempoAtaque = Time.time;
                                            NormalTime[8] = true;
                                            if (Boss)
                                            {
                                                audio.pitch = 1;
                                                audio.clip = SonidosEnemy[1];
                                                audio.Play();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // During the dragon's heal the flame timer is switched
                                        // off.
                                        NormalTime[8] = false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Held by Mover, for example while absorbed or during the golem's fake
                            // death: velocity is zeroed each pass.
                            if (!rigidbody.isKinematic)
                            {
                                rigidbody.velocity = Vector3.zero;
                            }
                        }
                    }
                    else
                    {
                        // Frozen: velocity is zeroed once per freeze. PFrezze sets OPHielo and
                        // this branch clears it.
                        if (OPHielo)
                        {
                            if (!rigidbody.isKinematic)
                            {
                                rigidbody.velocity = Vector3.zero;
                            }
                            OPHielo = false;
                        }
                    }
                }
                else
                {
                    // Death handling. Troya passes its death to FunTroya every frame through slot
                    // 10.
                    if (!rigidbody.isKinematic)
                    {
                        rigidbody.velocity = Vector3.zero;
                    }

                    if (Troya)
                    {
                        NormalTime[10] = true;
                    }
                    else if (!BossV1)
                    {
                        // First death pass: every per-frame slot except walking is cleared,
                        // lingering effects are removed, the death sound or animation starts, and
                        // drops are decided.
                        if (TiempoMuerte == 0)
                        {
                            for (int i = 1; i < 12; i++)
                            {
                                NormalTime[i] = false;
                            }
                            if (BossV2)
                            {
                                Time.timeScale = 1f;
                            }
                            if (yeti)
                            {
                                if(BolaYeti != null)
                                {
                                    if(BolaYeti.active)
                                    {
                                        PoolUtilities.Despawn(BolaYeti.transform);
                                        BolaYeti = null;
                                    }
                                }
                            }

                            if (Dragon)
                            {
                                FlamaDragon.SetActiveRecursively(false);
                            }
                            Sombra.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                            if (Veneno.active)
                            {
                                Veneno.SendMessage("DesSprite");
                            }
                            if (AfterBurn.active)
                            {
                                AfterBurn.SendMessage("DesSprite");
                            }

                            if (!Boss)
                            {
                                // A frozen regular enemy skips the death animation here, because
                                // it shatters further down. A Fairy also spawns ObjetosUso[7].
                                if (!Frezze)
                                {
                                    if (!Fairy)
                                    {
                                        audio.pitch = 1f;
                                        audio.clip = SonidosEnemy[0];
                                        audio.Play();
                                    }
                                    else
                                    {
                                        PoolUtilities.Spawn(ObjetosUso[7]);
                                    }
                                    ThisAnimation.Play("Muerte");
                                    audio.pitch = 1;
                                    audio.clip = SonidosEnemy[0];
                                    audio.Play();
                                }
                            }
                            else
                            {
                                // Bosses break their ice with DesSprite before playing Muerte.
                                if (Hielos.Length > 0)
                                {
                                    if (Hielos[0].active)
                                    {
                                        for (int i = 0; i < Hielos.Length; i++)
                                        {
                                            Hielos[i].SendMessage("DesSprite");
                                        }
                                    }
                                }
                                else
                                {
                                    if (Hielo.active)
                                    {
                                        Hielo.SendMessage("DesSprite");
                                    }
                                }
                                ThisAnimation.Play("Muerte");
                                audio.pitch = 1;
                                audio.clip = SonidosEnemy[0];
                                audio.Play();
                            }
                            TiempoMuerte = Time.time;
                            // The capsule of a regular enemy is moved up to y 150 for the rest of
                            // its death; Dead restores Center.
                            if (!Boss && !SubBoss)
                            {
                                Capsula1.center = new Vector3(Capsula1.center.x, 150, Capsula1.center.z);
                            }
                            // A frozen regular enemy drops its food as it shatters, below.
                            if (!Frezze || Boss || SubBoss)
                            {
                                // Comida 2, 5 and 100 map to TipoComida 0, 1 and 2; any other
                                // value drops nothing here.
                                if (Comida == 2)
                                {
                                    poderActivo = Poderes.SpawnPoderes(ObjetosUso[0]);
                                    poderActivo.Target = ThisTransform.position;
                                    poderActivo.TipoComida = 0;
                                }
                                else if (Comida == 5)
                                {
                                    poderActivo = Poderes.SpawnPoderes(ObjetosUso[0]);
                                    poderActivo.Target = ThisTransform.position;
                                    poderActivo.TipoComida = 1;
                                }
                                else if (Comida == 100)
                                {
                                    poderActivo = Poderes.SpawnPoderes(ObjetosUso[0]);
                                    poderActivo.Target = ThisTransform.position;
                                    poderActivo.TipoComida = 2;
                                }
                            }
                            // In TipoJuego 0, "Alimento" carries Comida for every death handled
                            // here, frozen ones included.
                            if (TipoJuego == 0)
                            {
                                Logic.SendMessage("Alimento", Comida);
                            }

                            poderActivo = null;
                        }
                        // BossV2, Minotauro and Grifo are pushed back in Update after death, but
                        // only at the path end.
                        if(BossV2 || Minotauro || Grifo)
                        {
                            NormalTime[9] = true;
                        }

                        // A frozen regular enemy shatters on the spot: a Gif matching the ice's
                        // scale and position, "Aciertos" to Logic, a pickup with the fixed
                        // rotation, then Dead with no death animation.
                        if (Frezze && !Boss && !SubBoss)
                        {
                            Gif Ocho = PoolUtilities.Spawn(ObjetosUso[2]).GetComponent<Gif>();
                            if (Hielos.Length > 0)
                            {
                                Hielos[0].SendMessage("PutScale", Ocho, SendMessageOptions.DontRequireReceiver);
                            }
                            else
                            {
                                Hielo.SendMessage("PutScale", Ocho, SendMessageOptions.DontRequireReceiver);
                            }
                            Logic.SendMessage("Aciertos", this);
                            if (Comida == 2)
                            {
                                poderActivo = Poderes.SpawnPoderes(ObjetosUso[0]);
                                poderActivo.Target = ThisTransform.position;
                                poderActivo.TipoComida = 0;
                                poderActivo.transform.rotation = VistaCamara;
                            }
                            else if (Comida == 5)
                            {
                                poderActivo = Poderes.SpawnPoderes(ObjetosUso[0]);
                                poderActivo.Target = ThisTransform.position;
                                poderActivo.TipoComida = 1;
                                poderActivo.transform.rotation = VistaCamara;
                    	    }
                    	    if(Hielos.Length > 0)
                    	    {
                                Ocho.transform.localScale = Hielos[0].transform.localScale;
                        	    Ocho.transform.position = Hielos[0].transform.position;
                            }
                            else
                            {
                                Ocho.transform.position = Hielo.transform.position;
                            }
                            Ocho.transform.rotation = VistaCamara;
                            Dead();
                        }
                        else if (!ThisAnimation.isPlaying)
                        {
                            // After the death animation, the drop roll compares RandomDrop from
                            // GetNormal(0, 100) with rangoFruta; a roll at or below it spawns a
                            // drop 30 up and 40 back from the enemy. TiempoMuerte is reset before
                            // Dead.
                            RandomDrop = Randomico.RandomRange.GetNormal(0, 100);
                            if (RandomDrop <= rangoFruta)
                            {
                                poderActivo = Poderes.SpawnPoderes(ObjetosUso[1]);
                                poderActivo.Target = ThisTransform.position + Vector3.up * 30 + Vector3.back * 40;
                                poderActivo.transform.rotation = VistaCamara;
                                poderActivo.SubSpawn = Poderes;
                                poderActivo.Comida = 5;
                                poderActivo.Logic = Logic;
                            }
                            TiempoMuerte = 0;
                            if (Fairy)
                            {
                                PoolUtilities.Spawn(ObjetosUso[3], ThisTransform.position + Vector3.up * 15, VistaCamara);
                            }
                            Dead();
                        }
                    }
                    else
                    {
                        // BossV1 death: the first pass plays Muerte, hides the shadow and shuts
                        // any portal attack that is still emitting.
                        if (TiempoMuerte == 0)
                        {
                            TiempoMuerte = Time.time;
                            ThisAnimation.Play("Muerte");
                            audio.pitch = 1;
                            audio.clip = SonidosEnemy[0];
                            audio.Play();
                            Sombra.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                            if (MiniAgujeroBoss.emit)
                            {
                                MiniAgujeroBoss.emit = false;
                                NormalTime[11] = false;
                                Rayo.SetActiveRecursively(false);
                                AtaqueBoss = false;
                                AnimacionAtaqueBoss = false;
                                RayoManos[0].enabled = false;
                                RayoManos[1].enabled = false;
                            }
                        }
                        else if (NoBoss && !ThisAnimation.IsPlaying("Muerte"))
                        {
                            // Once No has set NoBoss and Muerte has finished, it waits 3 seconds,
                            // then spawns ObjetosUso[7] in front with copies of the lanes, pools
                            // and path state and Vida = 3500 * MatrizMapas.Difucultad[oleada]. The
                            // replacement's Contador is one lower, so it starts a segment back. It
                            // registers the replacement with Logic and despawns itself.
                            if(SpawneoBoss == 0)
                            {
                                SpawneoBoss = Time.time;
                            }
                            else if(Time.time - SpawneoBoss > 3f)
                            {
                                Enemigo =
                                    PoolEnemies.Spawn(ObjetosUso[7], ThisTransform.position + ThisTransform.forward*25, ThisTransform.rotation)
                                        .GetComponent<Enemy>();
                                for (int i = 0; i < Vertices.Length; i++)
                                {
                                    Enemigo.Vertices[i] = Vertices[i];
                                }
                                Enemigo.transform.forward = ThisTransform.forward;
                                Enemigo.CaminoInicio = CaminoInicio;
                                if (Enemigo.PoolEnemies == null)
                                {
                                    Enemigo.PoolEnemies = PoolEnemies;
                                    Enemigo.PoolMuniciones = PoolMuniciones;
                                    Enemigo.PoolUtilities = PoolUtilities;
                                }
                                Enemigo.rangoFruta = rangoFruta;
                                if (Hielos.Length > 0)
                                {
                                    for (int i = 0; i < Enemigo.Hielos.Length; i++)
                                    {
                                        Enemigo.Hielos[i].active = false;
                                    }
                                }
                                else
                                {
                                    Enemigo.Hielo.active = false;
                                }
                                Enemigo.Veneno.active = false;
                                Enemigo.AfterBurn.active = false;
                                Enemigo.Tiempo = 0;
                                Enemigo.Tipo = GameLogic.tipo + 23;
                                Enemigo.Vida = 3500f * MatrizMapas.Difucultad[oleada];
                                Enemigo.Ataque = 10;
                                Enemigo.Poderes = Poderes;
                                Enemigo.Velocidad = 1;
                                Enemigo.Logic = Logic;
                                Enemigo.CasttleLook = CasttleLook;
                                Enemigo.Invertida = Invertida;
                                Enemigo.Contador = Contador - 1;
                                Enemigo.MiniAgujeroBoss = MiniAgujeroBoss;
                                Enemigo.Rayo = Rayo;
                                Logic.SendMessage("AddEnememi", Enemigo);
                                Logic.SendMessage("NewEnemy", BossV1);
                                PoolEnemies.Despawn(ThisTransform);
                            }
                        }
                        else if(Time.time - TiempoMuerte > 4.4f && !StopBoss)
                        {
                            // Without No, 4.4 seconds after the death began, the Muerte clip
                            // freezes at speed 0 and Logic gets "ActivarTextorBoss"; StopBoss
                            // keeps this from repeating. No later sets the clip speed back to 1.
                            ThisAnimation["Muerte"].speed = 0f;
                            Logic.SendMessage("ActivarTextorBoss");
                            StopBoss = true;
                        }
                    }
                }
                // Chill expiry is skipped while hard-frozen, so a chill that runs out during a
                // freeze ends on the first pass after thawing. Ciclope skips CambioVelocidad, so
                // it keeps the gear CiclopeEsp gave it.
                if (BCongelado)
                {
                    if (Time.time >= FTiempoC + IIntervaloC)
                    {
                        if(!Frezze)
                        {
                        BCongelado = false;
                        if (!Troya)
                        {
                            ThisAnimation["Ataque"].speed = 1;
                            RateHit = RateOriginal;
                            DragonX = 1;
                        }
                        SkinMaterial.color = Color.white;
                            if (!Ciclope)
                            {
                                CambioVelocidad();
                            }
                        }
                    }
                }
                if (BQuemado)
                {
                    // The burn ticks danoQ at offsets 0, 0.5, 1 and so on from FTiempoQ, at most
                    // one tick per pass. The tick test runs before the end test, so a pass at 3.0
                    // still ticks, giving at most seven ticks.
                    if (Time.time >= FTiempoQ + intervaloEntreQ)
                    {
                        Damage(danoQ);
                        intervaloEntreQ += 0.5f;
                    }

                    if (Time.time >= FTiempoQ + IIntervalo)
                    {
                        BQuemado = false;
                        MuerteXpoder = false;
                        intervaloEntreQ = 0;
                    }
                }
                else
                {
                    // A burn sprite still showing after the burn ended is removed and the tint is
                    // reset.
                    if (AfterBurn.active)
                    {
                        AfterBurn.SendMessage("DesSprite");
                        SkinMaterial.color = Color.white;
                    }
                }

                if (BEnvenenado)
                {
                    // The poison follows the same tick and end schedule as the burn, using danoE
                    // and intervaloEntreV.
                    if (Time.time >= FTiempoE + intervaloEntreV)
                    {
                        Damage(danoE);
                        intervaloEntreV += 0.5f;
                    }

                    if (Time.time >= FTiempoE + IIntervalo)
                    {
                        BEnvenenado = false;
                        MuerteXpoder = false;
                        intervaloEntreV = 0;
                    }
                }
                else
                {
                    if (Veneno.active)
                    {
                        Veneno.SendMessage("DesSprite");
                    }
                }
            }

            // Checked even when Activacion is false. Once the sinking in Update passes y -30,
            // Logic gets "CallDespawn" and the object goes back to PoolEnemies.
            if (AcabarJuego)
            {
                if (ThisTransform.position.y < -30)
                {
                    Logic.SendMessage("CallDespawn", true);
                    PoolEnemies.Despawn(ThisTransform);
                }
            }
        }
    }
    /// <summary>
    /// Per-frame execution of the NormalTime slots, plus absorption. Every branch except the
    /// AcabarJuego sink needs Activacion.
    /// </summary>
    void Update ()
    {
	    if (Activacion)
	    {
	        if (NormalTime[1])
	        {
	            // Golem healing: every 0.05 s, at most once per frame, Vida gains IncrementoVida
	            // capped at VidaInicial, and Damage(0) redraws the bar. With a 3-second clip and
	            // VidaInicial 900, IncrementoVida is 900 / 54 ≈ 16.7, so life is full after about
	            // 54 steps (2.7 s), before the clip ends.
	            if (Time.time > TiempoEspecialBoss + 0.05f)
	            {
	                Energi.SendMessage("Call", true, SendMessageOptions.DontRequireReceiver);
	                Vida += IncrementoVida;
	                if (Vida > VidaInicial)
	                {
	                    Vida = VidaInicial;
	                }
	                Damage(0);
	                TiempoEspecialBoss = Time.time;
	            }
	        }
	        if (NormalTime[0])
	        {
	            if (!muerte)
	            {
	                // Walking moves the body only when nothing holds it: not frozen, not held by
	                // Mover, not attacking and not yet arrived.
	                if (!Frezze && !Mover && !BoolAtaque && !LLegada)
	                {
	                    if (rigidbody.isKinematic)
	                    {
	                        rigidbody.isKinematic = false;
	                    }

	                    if (!RecalculacionActiva && Contador < Aux.Length - UltimoPunto)
	                    {
	                        DistanciaPlayer = Vector3.Distance(ThisTransform.position, Aux[Contador + 1]);
	                        // The cyclops turns early (30) after its first segment; the goblin
	                        // turns early except on the last two segments.
	                        if (Ciclope)
	                        {
	                            if (Contador > 0)
	                            {
	                                RangoGiro = 30;
	                            }
	                            else
	                            {
	                                RangoGiro = 15;
	                            }
	                        }

	                        if (Goblin)
	                        {
	                            if (Contador < Aux.Length - 2)
	                            {
	                                RangoGiro = 30;
	                            }
	                            else
	                            {
	                                RangoGiro = 15;
	                            }
	                        }

	                        RangoGiroProporcional = RangoGiro;
	                        // Far from the next waypoint, the enemy keeps walking; once within
	                        // RangoGiro, Contador advances.
	                        if (DistanciaPlayer >= RangoGiroProporcional)
	                        {
	                            if (BossV1)
	                            {
	                                if (NormalTime[10])
	                                {
	                                    FinalBossFun();
	                                }
	                                if (NormalTime[11])
	                                {
	                                    PortalBigBoss();
	                                }
	                            }
	                            if (BossV2)
	                            {
	                                if (NormalTime[10])
	                                {
	                                    FinalBossFun2();
	                                }
	                                if (NormalTime[11])
	                                {
	                                    EspecialBoss2();
	                                }
	                            }
	                            if (Goblin)
	                            {
	                                FunGoblin();
	                            }

	                            if (yeti)
	                            {
	                                FunYeti();
	                            }
	                            if (Giro)
	                            {
	                                DistanciaPuntos = Vector3.Distance(Aux[Contador], Aux[Contador + 1]);
	                                Giro = false;
	                            }
	                            if (!DetenerYeti && Contador < Aux.Length)
	                            {
	                                if (Contador + 1 < Aux.Length)
	                                {
	                                    // Per second, Tiempo grows by 16.66 / DistanciaPuntos *
	                                    // Marchas[Velocidad] / 12.5. On a 100-unit segment in gear
	                                    // 1 (10) that is 0.133, about 7.5 s per segment, or 5 s
	                                    // when |z| is the larger, where the 1.5 factor matches the
	                                    // 1.5 applied to velocity z.
	                                    Posicion = Vector3.Lerp(Aux[Contador], Aux[Contador + 1], Tiempo);
	                                    if (Mathf.Abs(Motor.x) > Mathf.Abs(Motor.z))
	                                    {
	                                        Tiempo += DistanciaInicial/DistanciaPuntos*Time.deltaTime*
	                                                  Marchas[Velocidad]/12.5f;
	                                    }
	                                    else
	                                    {
	                                        Tiempo += DistanciaInicial/DistanciaPuntos*Time.deltaTime*1.5f*
	                                                  Marchas[Velocidad]/12.5f;
	                                    }
	                                }

	                                else
	                                {
	                                    Posicion = Vector3.Lerp(PosicionBH, Aux[Contador], Tiempo);
	                                    Tiempo += DistanciaInicial/DistanciaPuntos*Time.deltaTime*1.5f*Marchas[Velocidad]/
	                                              12.5f;
	                                }
	                            }
	                        }

	                        else
	                        {
	                            // Tiempo and Giro are reset only while a further segment exists;
	                            // past that, the ManagerUpdate path-end branch takes over.
	                            Contador++;
	                            if (Contador < Aux.Length - 1)
	                            {
	                                Tiempo = 0;
	                                Giro = true;
	                            }
	                        }
	                        if (!DetenerYeti)
	                        {
	                            if (!EspecialGoblin
	                                && !CiclopeEspecial
	                                && !EspecialTriton
	                                && !EntradaBoss
	                                && !AnimacionAtaqueBoss
	                                && !EspecialMinotauro
	                                && !EspecialDragon
	                                && !AnimacionVueloGrifo)
	                            {
	                                // The enemy faces the lerp point at its own height, then
	                                // velocity is forward times the gear speed with z scaled by
	                                // 1.5. Facing +z in gear 2 gives (0, 0, 30).
	                                Posicion.y = ThisTransform.position.y;
	                                ThisTransform.LookAt(Posicion);
	                                if (TipoJuego == 0)
	                                {
	                                	// A sea monster that Restart sank 15 units rises at 15
	                                	// units per second while below y 1.
	                                	if(MonstruoMarino && ThisTransform.position.y < 1f)
	                                	{
	                            		    Motor.y = 15;
	                                	}
	                                	else
	                                	{
	                                        Motor.y = 0;
	                                	}
	                                }

	                                Motor.x = ThisTransform.forward.x*Marchas[Velocidad];
	                                Motor.z = ThisTransform.forward.z*Marchas[Velocidad]*1.5f;
	                                rigidbody.velocity = Motor;
	                                CurrentPos = ThisTransform.position;
	                            }
	                            else
	                            {
	                                rigidbody.velocity = Vector3.zero;
	                            }
	                        }
	                        else
	                        {
	                            // While the yeti is stopped for its throw, it stands still and
	                            // faces the last waypoint.
	                            rigidbody.velocity = Vector3.zero;
	                            ThisTransform.LookAt(Aux[Aux.Length - 1]);
	                        }
	                    }
	                }
	            }
	            else
	            {
	                // Once a dead Fairy's animation ends, LateUpdateManage is zeroed so the next
	                // ManagerUpdate call runs at once instead of waiting out the 0.5-second
	                // throttle.
	                if (Fairy)
	                {
	                    if (!ThisAnimation.isPlaying)
	                    {
	                        if (OP == 1)
	                        {
	                            LateUpdateManage = 0;
	                        }
	                    }
	                }
	            }
	        }
			
	        if (NormalTime[3])
	        {
	            // Troya's final approach moves the transform directly at full gear speed.
	            ThisTransform.LookAt(Aux[Contador]);
	            ThisTransform.position += ThisTransform.forward*(Marchas[Velocidad]*Time.deltaTime);
	            CurrentPos = ThisTransform.position;
	        }
	        if (NormalTime[4])
	        {
	            // The last-waypoint approach runs at 0.6 of the gear speed, 6 units per second in
	            // gear 1, until the x gap is 5 or less.
	            DistanciaPuntos = Mathf.Abs(ThisTransform.position.x - Aux[Contador].x);
	            if (DistanciaPuntos > 5)
	            {
	                ThisTransform.LookAt(Aux[Contador]);
	                ThisTransform.position += ThisTransform.forward*(Marchas[Velocidad]*0.6f*Time.deltaTime);
	                CurrentPos = ThisTransform.position;
	            }
	            else
	            {
	                NormalTime[4] = false;
	            }
	        }
	        if (NormalTime[5])
	        {
	            // Walking to PuntoRecalculacion uses the same velocity shape as normal walking, z
	            // scaled by 1.5.
	            PuntoRecalculacion.y = ThisTransform.position.y;
	            ThisTransform.LookAt(PuntoRecalculacion);
	            Motor.x = ThisTransform.forward.x*Marchas[Velocidad];
	            Motor.z = ThisTransform.forward.z*Marchas[Velocidad]*1.5f;
	            rigidbody.velocity = Motor;
	        }
	        if (NormalTime[6])
	        {
	            // Pose lerp from the final waypoint to Posicion at 0.8 * DistanciaDePose per
	            // second: about 1.25 s with DistanciaDePose 1 and 0.42 s with 3.
	            if (!rigidbody.isKinematic)
	            {
	                rigidbody.velocity = Vector3.zero;
	            }
	            ThisTransform.LookAt(CasttleLook);
	            ThisTransform.position = Vector3.Lerp(Aux[Contador], Posicion, Tiempo);
	            Tiempo += 0.8f*DistanciaDePose*Time.deltaTime;
	        }
	        if (NormalTime[7])
	        {
	            // Once RateHit has passed, the hit is sent to Logic. TiempoAtaque is pushed 100 s
	            // ahead so the same swing cannot hit again; the next swing is restarted by
	            // ManagerUpdate when the clip ends.
	            if (Time.time - TiempoAtaque >= RateHit)
	            {
	                TiempoAtaque += 100;
                    if (!Boss && !Triton && !Minotauro || yeti && !Triton && !Minotauro)
    	            {
    		            audio.pitch = 1;
    		            audio.clip = SonidosEnemy[1];
    		            audio.Play();
    	            }
                    Logic.SendMessage("Damage", Ataque, SendMessageOptions.DontRequireReceiver);
                    NormalTime[7] = false;
	            }
	        }
	        if (NormalTime[8])
	        {
	            // The flame window runs from RateHit to 6.76 s after the swing. The first frame
	            // lights the flame, and damage then repeats every 0.75 * DragonX seconds; with
	            // RateHit 1 that is about eight hits.
	            if (Time.time - TiempoAtaque >= RateHit && Time.time - TiempoAtaque <= 6.76f)
	            {
	                if (AtaqueContinuo == 0)
	                {
	                    AtaqueContinuo = Time.time;
	                    FlamaDragon.SetActiveRecursively(true);
	                }
	                else if (Time.time > AtaqueContinuo)
    				{
                        AtaqueContinuo = Time.time + (0.75f * DragonX);
                        Logic.SendMessage("Damage", Ataque);
                    }
                }
                else if (Time.time - TiempoAtaque > 6.76f && AtaqueContinuo != 0)
	            {
	                // After 6.76 s the flame goes out and TiempoAtaque is pushed 1000 s ahead, so
	                // the window stays shut until ManagerUpdate starts the next swing.
	                FlamaDragon.SetActiveRecursively(false);
	                TiempoAtaque = Time.time + 1000f;
                    AtaqueContinuo = 0;
                    NormalTime[8] = false;
	            }
	        }
	        if (NormalTime[9] && Contador >= Aux.Length - 1)
	        {
	            // Death push-back at the path end: 50 units per second for 0.667 s, about 33
	            // units, or 0.333 s for the Grifo, about 17 units.
	            if (!Grifo)
	            {
	                if (Time.time - TiempoMuerte <= 0.66666f)
	                {
	                    ThisTransform.position += -ThisTransform.forward*50*Time.deltaTime;
	                }
	            }
	            else
	            {
	                if (Time.time - TiempoMuerte <= 0.33333f)
	                {
	                    ThisTransform.position += -ThisTransform.forward*50*Time.deltaTime;
	                }
	            }
	        }
	        if (Troya)
	        {
	            if (NormalTime[10])
	            {
	                FunTroya();
	            }
	        }
	        if (Absorcion)
	        {
	            // A regular enemy is pulled toward PosicionBH by SmoothDamp with 0.1-second
	            // smoothing at y 1. While alive it also sets Mover to stop walking; once dead is
	            // set, it is removed within 15 units of the point.
	            if (!Boss && !SubBoss)
	            {
	                if (!dead)
	                {
	                    Mover = true;
	                    CurrentPos = ThisTransform.position;
	                    PosicionBH.y = 1;
	                    ThisAnimation.Stop();
	                    CurrentPos = Vector3.SmoothDamp(CurrentPos, PosicionBH, ref Velocity, 0.1f);
	                    CurrentPos.y = 1;
	                    ThisTransform.position = CurrentPos;
	                }
	                else
	                {
	                    PosicionBH.y = 1;
	                    ThisAnimation.Stop();
	                    // In the dead case CurrentPos is not read back from the transform, so the
	                    // pull continues from the previous frame's value.
	                    CurrentPos = Vector3.SmoothDamp(CurrentPos, PosicionBH, ref Velocity, 0.1f);
	                    CurrentPos.y = 1;
	                    ThisTransform.position = CurrentPos;

	                    if (Vector3.Distance(CurrentPos, PosicionBH) <= 15)
	                    {
	                        Dead();
	                    }
	                }
	            }
	            else
	            {
	                if (dead)
	                {
	                    // Boss and SubBoss are not moved by absorption; while dead is set they
	                    // lose 50 life per second through Damage.
	                    Damage(50*Time.deltaTime);
	                }
	            }
	        }
	    }
	    if (AcabarJuego)
	    {
	        // Runs outside the Activacion check, so stopped enemies sink too: 5 units per second,
	        // 6 s from y 0 down to the -30 limit in ManagerUpdate.
	        ThisTransform.position += Vector3.down*5*Time.deltaTime;
	    }
    }

    /// <summary>
    /// Sets idle to loop and plays it; no state flag changes.
    /// </summary>
    public void Yes()
    {
        ThisAnimation["idle"].wrapMode = WrapMode.Loop;
        ThisAnimation.Play("idle");
    }

    /// <summary>
    /// Starts the sink that ManagerUpdate ends with despawning.
    /// </summary>
    public void AcabarG()
    {
        AcabarJuego = true;
    }

    /// <summary>
    /// Restores Time.timeScale to 1, spawns ObjetosUso[8] below the enemy at y -2, lifts it 5 and
    /// moves it back 10, and restarts Muerte at speed 1. NoBoss then makes the BossV1 death branch
    /// spawn the replacement 3 seconds after Muerte ends.
    /// </summary>
    public void No()
    {
        Time.timeScale = 1;
        Posicion = ThisTransform.position;
        Posicion.y = -2;
        ThisTransform.position += Vector3.up*5;
        PoolUtilities.Spawn(ObjetosUso[8], Posicion, Quaternion.identity);
        ThisTransform.position += -ThisTransform.forward*10;
        ThisAnimation["Muerte"].speed = 1f;
        NoBoss = true;
    }

    /// <summary>
    /// Acts on the enemy according to its current state. A frozen regular enemy that is not dying
    /// shatters at once with drops and Dead; a frozen Boss or SubBoss loses VidaInicial / 25 and
    /// thaws; a regular enemy under ANegro starts being absorbed toward PosicionMapa.
    /// </summary>
    public void Selected(Vector3 PosicionMapa)
    {
        if (Frezze)
        {
            if (!Boss && !SubBoss)
            {
                if (!muerte)
                {
                    Gif Ocho = PoolUtilities.Spawn(ObjetosUso[2]).GetComponent<Gif>();
                    if (Hielos.Length > 0)
                    {
                        Hielos[0].SendMessage("PutScale", Ocho, SendMessageOptions.DontRequireReceiver);
                        Ocho.transform.position = Hielos[0].transform.position;
                    }
                    else
                    {
                        Hielo.SendMessage("PutScale", Ocho, SendMessageOptions.DontRequireReceiver);
                        Ocho.transform.position = Hielo.transform.position;
                    }
                    // Drops here use only Comida 2 and 5, spawned straight from PoolUtilities
                    // rather than through Poderes.SpawnPoderes.
                    if (Comida == 2)
                    {
                        poderActivo = PoolUtilities.Spawn(ObjetosUso[0]).GetComponent<Poderes>();
                        poderActivo.Target = ThisTransform.position;
                        poderActivo.TipoComida = 0;
                    }
                    else if (Comida == 5)
                    {
                        poderActivo = PoolUtilities.Spawn(ObjetosUso[0]).GetComponent<Poderes>();
                        poderActivo.Target = ThisTransform.position;
                        poderActivo.TipoComida = 1;
                    }
                    Logic.SendMessage("Alimento", Comida);
                    if (Veneno.active)
                    {
                        Veneno.SendMessage("DesSprite");
                    }
                    if (!Boss)
                    {
                        Dead();
                    }
                }
            }
            else
            {
                // A frozen boss loses 4% of its starting life per call, 200 when VidaInicial is
                // 5000, and the freeze is then lifted.
                Damage(VidaInicial/25);
                Gif Ocho = PoolUtilities.Spawn(ObjetosUso[2]).GetComponent<Gif>();
                if (Hielos.Length > 0)
                {
                    Hielos[0].SendMessage("PutScale", Ocho, SendMessageOptions.DontRequireReceiver);
                    Ocho.transform.position = Hielos[0].transform.position;
                }
                else
                {
                    Hielo.SendMessage("PutScale", Ocho, SendMessageOptions.DontRequireReceiver);
                    Ocho.transform.position = Hielo.transform.position;
                }
                PFrezze(false);
            }
        }
        else if (ANegro)
        {
            if (!Boss && !SubBoss)
            {
                // While alive the pull point follows each call. Once dead, UbicacionBH keeps the
                // first point until Dead or MatarCall clears it.
                if (!dead)
                {
                    Absorcion = true;
                    PosicionBH = PosicionMapa;
                }
                else
                {
                    if (!UbicacionBH)
                    {
                        Absorcion = true;
                        PosicionBH = PosicionMapa;
                        UbicacionBH = true;
                    }
                }
            }
        }
    } 

    /// <summary>
    /// Runs MatarCall by name as a coroutine, so the kill lands 0.2 seconds later.
    /// </summary>
    public void Matar()
    {
        StartCoroutine("MatarCall");
    }
    /// <summary>
    /// Sets Vida and muerte directly instead of going through Damage, so the bar is not redrawn and
    /// no "AumentoUpgrade" is sent. It also ends any absorption so the death branch handles the
    /// enemy.
    /// </summary>
    public IEnumerator MatarCall()
    {
        yield return new WaitForSeconds(0.2f);
        Vida = 0;
        rigidbody.isKinematic = true;
       	Capsula1.isTrigger = true;
        muerte = true;
        UbicacionBH = false;
        Absorcion = false;
    }

    /// <summary>
    /// Removes life, updates the bar and, once per life on OP 1, moves into the death state. Zero
    /// damage redraws the bar, or kills an enemy whose Vida was already set to 0. DamageBoss2 blocks
    /// all damage until the second boss's entrance.
    /// </summary>
    public void Damage(float dano)
    {
        if (!inmune)
        {
            if (!DamageBoss2)
            {
                Vida -= dano;
                if (Vida <= 0)
                {
                    Vida = 0;
                    if (MuerteXpoder)
                    {
                        IntMensaje = 13;
                        Logic.SendMessage("AumentoUpgrade", IntMensaje);
                        if (BEnvenenado)
                        {
                            IntMensaje = 15;
                            Logic.SendMessage("AumentoUpgrade", IntMensaje);
                        }

                        if (BQuemado)
                        {
                            IntMensaje = 18;
                            Logic.SendMessage("AumentoUpgrade", IntMensaje);
                        }
                    }
                }
                // The first hit of a life shows the bar before the offset is sent.
                if (!FirstDamage)
                {
                    Energi.gameObject.active = true;
                    Energi.SendMessage("Call", true);
                    FirstDamage = true;
                }

                // The bar offset is half the remaining fraction: Vida 30 of 120 gives 0.125.
                Offset.x = (Vida*0.5f)/VidaInicial;
                Energi.SendMessage("SetOffset", Offset, SendMessageOptions.DontRequireReceiver);
                // The death state is entered once, only after Restart (OP 1). A frozen Boss or
                // SubBoss is thawed first, because PFrezze refuses to act once muerte is set.
                if (Vida <= 0 && !muerte && OP == 1)
                {
                    if (Boss || SubBoss)
                    {
                        if (Frezze)
                        {
                            PFrezze(false);
                        }
                    }
                    // Golem is skipped here so that FunGolem can run the fake death.
                    // LateUpdateManage 0 makes the next ManagerUpdate call start the death branch
                    // at once.
                    if (!Golem)
                    {
                        Offset.x = 0.5f;
                        muerte = true;
                        LateUpdateManage = 0;
                        Motor = Vector3.zero;
                        if (!rigidbody.isKinematic)
                        {
                            rigidbody.velocity = Motor;
                        }
                        if (!Boss && !SubBoss)
                        {
                            Capsula1.isTrigger = true;
                            rigidbody.isKinematic = true;
                        }
                        Energi.SendMessage("SetOffset", Offset, SendMessageOptions.DontRequireReceiver);
                        Energi.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                        if (BossV2)
                        {
                            RayoTrail[0].enabled = false;
                            RayoTrail[1].enabled = false;
                        }
                    }
                    // The ice objects are told "Call" false and hidden for any kind at zero life,
                    // golems included.
                    if (Hielos.Length > 0)
                    {
                        for (int i = 0; i < Hielos.Length; i++)
                        {
                            Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                            Hielos[i].active = false;
                        }
                    }
                    else
                    {
                        Hielo.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                        Hielo.active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Once set, Damage and DamagePoder both ignore every hit.
    /// </summary>
    public void SetInmune()
    {
        inmune = true;
    }

    /// <summary>
    /// Like Damage, but it ignores DamageBoss2 and, when it brings life to 0, always sends 13 plus
    /// exactly one of 15 (poisoned), 18 (burning) or 17 (neither), with or without MuerteXpoder.
    /// The bar and death-state steps are the same.
    /// </summary>
    public void DamagePoder(float dano)
    {
        if (!inmune)
        {
            Vida -= dano;
            if (Vida <= 0)
            {
                Vida = 0;
                IntMensaje = 13;
                Logic.SendMessage("AumentoUpgrade", IntMensaje);
                if (BEnvenenado)
                {
                    IntMensaje = 15;
                    Logic.SendMessage("AumentoUpgrade", IntMensaje);
                }
                else if (BQuemado)
                {
                    IntMensaje = 18;
                    Logic.SendMessage("AumentoUpgrade", IntMensaje);
                }
                else
                {
                    IntMensaje = 17;
                    Logic.SendMessage("AumentoUpgrade", IntMensaje);
                }
            }
            if (!FirstDamage)
            {
                Energi.gameObject.active = true;
                Energi.SendMessage("Call", true);
                FirstDamage = true;
            }

            Offset.x = (Vida*0.5f)/VidaInicial;
            Energi.SendMessage("SetOffset", Offset, SendMessageOptions.DontRequireReceiver);
            if (Vida <= 0 && !muerte && OP == 1)
            {
                if (Boss || SubBoss)
                {
                    if (Frezze)
                    {
                        PFrezze(false);
                    }
                }
                if (!Golem)
                {
                    Offset.x = 0.5f;
                    muerte = true;
                    LateUpdateManage = 0;
                    Motor = Vector3.zero;
                    if (!rigidbody.isKinematic)
                    {
                        rigidbody.velocity = Motor;
                    }
                    if (!Boss && !SubBoss)
                    {
                        rigidbody.isKinematic = true;
                        Capsula1.isTrigger = true;
                    }
                    Energi.SendMessage("SetOffset", Offset, SendMessageOptions.DontRequireReceiver);
                    Energi.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    if (BossV2)
                    {
                        RayoTrail[0].enabled = false;
                        RayoTrail[1].enabled = false;
                    }
                }
                if (Hielos.Length > 0)
                {
                    for (int i = 0; i < Hielos.Length; i++)
                    {
                        Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                        Hielos[i].active = false;
                    }
                }
                else
                {
                    Hielo.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    Hielo.active = false;
                }
            }
        }
    }

    /// <summary>
    /// Lets Damage report kill upgrades at zero life. Expiring burn or poison clears it, as does
    /// Dead.
    /// </summary>
    public void MuertePoder()
    {
        MuerteXpoder = true;
    }

    /// <summary>
    /// Bosses only stop and notify Logic. Every other kind is fully reset and returned to
    /// PoolEnemies, so a reused instance starts from OP 0 and runs Restart again.
    /// </summary>
    public void Dead()
    {
        // Slots 0 to 11 are cleared for every kind, so nothing per-frame keeps running on a pooled
        // or stopped body.
        for (int i = 0; i < 12; i++)
        {
            NormalTime[i] = false;
        }
        if (!Boss)
        {
            AfterBurn.SendMessage("DesSprite", SendMessageOptions.DontRequireReceiver);
            Veneno.SendMessage("DesSprite", SendMessageOptions.DontRequireReceiver);
            gameObject.tag = OriginalTag;
            // Moved 100 units down and onto layer 12 before being despawned.
            ThisTransform.position += Vector3.down*100;
            gameObject.layer = 12;
            SkinMaterial.color = Color.white;
            // SumaKills gets VidaInicial truncated to int, so 90.9 gives 90. In TipoJuego 0 every
            // removal counts; otherwise only one with muerte set, which excludes the TipoJuego 1
            // arrival.
            if (TipoJuego == 0)
            {
                Logic.SendMessage("SumaKills", (int)VidaInicial);
            }
            else if (muerte)
            {
                Logic.SendMessage("SumaKills", (int)VidaInicial);
            }
            TiempoMuerte = 0;
            Contador = 0;
            Tiempo = 0;
            DistanciaPuntos = 0;
            DistanciaPlayer = 0;
            intervaloEntreQ = 0;
            intervaloEntreV = 0;
            Vida = 0;
            // ANegro and Frezze are read here for the kill upgrades before the reset below clears
            // them.
            if (ANegro || Frezze)
            {
                IntMensaje = 13;
                Logic.SendMessage("AumentoUpgrade", IntMensaje);
                if (ANegro)
                {
                    IntMensaje = 19;
                    Logic.SendMessage("AumentoUpgrade", IntMensaje);
                }
                else if (Frezze)
                {
                    IntMensaje = 16;
                    Logic.SendMessage("AumentoUpgrade", IntMensaje);
                }
            }

            if (!SubBoss && !Boss)
            {
                Capsula1.center = Center;
            }
            MuerteXpoder = false;
            UbicacionBH = false;
            Frezze = false;
            Mover = false;
            ANegro = false;
            Giro = true;
            LLegada = false;
            BoolAtaque = false;
            dead = false;
            muerte = false;
            FirstDamage = false;
            // OP back to 0 makes the next activation run Restart and recapture VidaInicial.
            OP = 0;
            BCongelado = false;
            FTiempoC = 0;
            BEnvenenado = false;
            BQuemado = false;
            FTiempoE = 0;
            FTiempoQ = 0;
            danoE = 0;
            danoQ = 0;
            if (Hielos.Length > 0)
            {
                for (int i = 0; i < Hielos.Length; i++)
                {
                    Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    Hielos[i].active = false;
                }
            }
            else
            {
                Hielo.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                Hielo.active = false;
            }
            Metros = 0;
            // A reused SubBoss starts clean: every special-routine flag goes back to its initial
            // value and Activacion is set.
            if (SubBoss)
            {
                IntMensaje = 12;
                Logic.SendMessage("AumentoUpgrade", IntMensaje);
                EspecialYeti = false;
                DetenerYeti = false;
                BolasYeti = 0;
                TiempoEspecialBoss = 0;
                FakeGolemDead = false;
                FirstGolemDead = false;
                LLegadaSubBoss = false;
                EspecialGoblin = false;
                DetenerGoblin = false;
                SalidaGoblin = false;
                Especial = false;
                CiclopeEspecial = false;
                CambioCaminata = false;
                OPHielo = false;
                EspecialTriton = false;
                EntradaBoss = false;
                AtaqueBoss = false;
                AnimacionAtaqueBoss = false;
                EspecialMinotauro = false;
                EnojoMinotauro = false;
                EspecialDragon = false;
                EspecialGrifo = true;
                AnimacionVueloGrifo = false;
                Activacion = true;
                RecargaVida = true;
            }
            // Upgrades 4 and 5 are sent on every removal of a non-boss.
            IntMensaje = 4;
            Logic.SendMessage("AumentoUpgrade", IntMensaje);
            IntMensaje = 5;
            Logic.SendMessage("AumentoUpgrade", IntMensaje);
            // Speeds are reset because freezing sets every clip to 0; the walk clips then take the
            // current VelocidadAnimacion.
            for (int i = 0; i < animations.Count; i++)
            {
                ThisAnimation[animations[i]].speed = 1;
            }
            if (Ciclope)
            {
                ThisAnimation["Caminata"].speed = VelocidadAnimacion;
                ThisAnimation["Caminata2"].speed = VelocidadAnimacion/2;
            }
            else
            {
                ThisAnimation["Caminata"].speed = VelocidadAnimacion;
            }
            Absorcion = false;
            RecalculacionActiva = false;
            // Despawned last, after all state has been reset.
            PoolEnemies.Despawn(ThisTransform);
        }
        else
        {
            // Boss bodies other than BossV2 hide their effects and shadow, send "CallDespawn" and
            // set Activacion false; they are not returned to the pool here. BossV2 sends only
            // "FinalFinal".
            if (!BossV2)
            {
                AfterBurn.SendMessage("DesSprite", SendMessageOptions.DontRequireReceiver);
                Veneno.SendMessage("DesSprite", SendMessageOptions.DontRequireReceiver);
                if (Hielos.Length > 0)
                {
                    for (int i = 0; i < Hielos.Length; i++)
                    {
                        Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                        Hielos[i].active = false;
                    }
                }
                else
                {
                    Hielo.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    Hielo.active = false;
                }
                Sombra.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                Logic.SendMessage("CallDespawn", true);
                Activacion = false;
            }
            else
            {
                Logic.SendMessage("FinalFinal");
                Activacion = false;
            }
        }
    }


    /// <summary>
    /// Sets dead, which absorption reads.
    /// </summary>
    public void Muerte(bool Estado)
    {
        dead = Estado;
    }

    /// <summary>
    /// Freezes or thaws the enemy, but only before death has begun (muerte unset and TiempoMuerte
    /// 0). Every call that gets through sets OPHielo, so the next ManagerUpdate pass zeroes
    /// velocity once.
    /// </summary>
    public void PFrezze(bool Estado)
    {
        if (!muerte && TiempoMuerte == 0)
        {
            Frezze = Estado;
            if (!Estado)
            {
                // Thawing: the ice is hidden, every clip speed is restored, and an attack clip is
                // stopped so ManagerUpdate restarts the swing with a fresh timer, because freezing
                // cleared slot 7.
                tiempoBossAttack = 0;
                if (Hielos.Length > 0)
                {
                    for (int i = 0; i < Hielos.Length; i++)
                    {
                        Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                        Hielos[i].active = false;
                    }
                }
                else
                {
                    Hielo.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    Hielo.active = false;
                }

                for (int i = 0; i < animations.Count; i++)
                {
                    ThisAnimation[animations[i]].speed = 1;
                }
                if (Ciclope)
                {
                    ThisAnimation["Caminata"].speed = VelocidadAnimacion;
                    ThisAnimation["Caminata2"].speed = VelocidadAnimacion/2;
                }
                else
                {
                    ThisAnimation["Caminata"].speed = VelocidadAnimacion;
                }
                if (BoolAtaque)
                {
                    ThisAnimation.Stop();
                }
            }
            else
            {
                // Freezing a regular enemy rewinds its animation.
                if (!Boss && !SubBoss)
                {
                    if (ThisAnimation != null)
                    {
                        ThisAnimation.Rewind();
                    }
                }
                // A cyclops frozen while its tree is active loses the grab; EsperaCiclope at 0
                // lets CiclopeEsp start it again.
                if (Ciclope)
                {
                    if (Arbol.active)
                    {
                        ThisAnimation.Stop();
                        EsperaCiclope = 0;
                        CiclopeEspecial = false;
                    }
                }
                // A yeti frozen mid-throw cancels the throw and despawns the ball it still holds.
                if (EspecialYeti)
                {
                    EspecialYeti = false;
                    TimeEspecialYeti = 0;
                    ThisAnimation.Stop();
                    if (BolaYeti != null)
                    {
                        BolaYeti.SendMessage("Despawn", SendMessageOptions.DontRequireReceiver);
                    }
                }
                if (Dragon && BoolAtaque)
                {
                    FlamaDragon.SetActiveRecursively(false);
                    ThisAnimation.Stop();
                }
                // Pending hits, the dragon flame and Troya's approach are cancelled, so nothing
                // lands while frozen.
                NormalTime[7] = false;
                NormalTime[8] = false;
                NormalTime[3] = false;
                audio.Stop();
                if (BossV2)
                {
                    if (ThisAnimation.IsPlaying("Especial"))
                    {
                        AtaqueBoss = false;
                        AnimacionAtaqueBoss = false;
                        StaticContadorBoos = 0;
                        tiempoBossAttack = 0;
                        ThisAnimation.Stop("Especial");
                        GOEspecialBoss2.SetActiveRecursively(false);
                        MiniAgujeroBoss.emit = false;
                        Rayo.SetActiveRecursively(false);
                    }
                }
                // BossV1 cancels its portal attack; BossV2 cancels only when Especial is playing.
                if (BossV1)
                {
                    AtaqueBoss = false;
                    AnimacionAtaqueBoss = false;
                    StaticContadorBoos = 0;
                    tiempoBossAttack = 0;
                    ThisAnimation.Stop();
                    MiniAgujeroBoss.emit = false;
                }

                if (Hielos.Length > 0)
                {
                    for (int i = 0; i < Hielos.Length; i++)
                    {
                        Hielos[i].active = true;
                        Hielos[i].SendMessage("Call", true);
                    }
                }
                else
                {
                    Hielo.active = true;
                    Hielo.SendMessage("Call", true);
                }

                // VelocidadAnimacion is refreshed before every clip speed is set to 0, so thawing
                // restores the walk clip at the current gear.
                VelocidadAnimacion = Marchas[Velocidad]/relacion;
                for (int i = 0; i < animations.Count; i++)
                {
                    ThisAnimation[animations[i]].speed = 0;
                }
                if (AfterBurn.active)
                    AfterBurn.SendMessage("DesSprite");
            }
            OPHielo = true;
        }
    }

    /// <summary>
    /// Turning ANegro off while the enemy is alive ends absorption and calls Recalcular so it
    /// rejoins the nearest path. Boss and SubBoss are also released from Mover.
    /// </summary>
    public void PAnegro(bool Estado)
    {
        ANegro = Estado;
        if (!Estado)
        {
            if (!dead)
            {
                UbicacionBH = false;
                Absorcion = false;
                Recalcular();
            }
        }
        if (!Estado)
        {
            if (Boss || SubBoss)
            {
                Mover = false;
                Absorcion = false;
            }
        }
    }

    /// <summary>
    /// For regular enemies, picks the waypoint nearest to the current position over every lane in
    /// Vertices, makes that lane Aux with that index as Contador, then sets PuntoRecalculacion and
    /// RecalculacionActiva so ManagerUpdate walks back to the path. For Boss and SubBoss it only
    /// clears Mover.
    /// </summary>
    public void Recalcular()
    {
        if (!Boss && !SubBoss)
        {
            Mover = false;
            bool i = false;
            int EsNULL = 0;
            float[] array = new float[0];
            // The array size comes from the first null slot: a null slot 2 gives one lane pair
            // (Vertices[0].Length * 2), a null slot 4 two pairs, and no null in slots 0 to 4 three
            // pairs, with slot 5 read as the sixth lane.
            while (!i)
            {
                if (EsNULL < 5)
                {
                    if (Vertices[EsNULL] == null)
                    {
                        if (EsNULL - 1 == 1)
                        {
                            array = new float[Vertices[0].Length*2];
                        }
                        else if (EsNULL - 1 == 3)
                        {
                            array = new float[(Vertices[0].Length + Vertices[2].Length) * 2];
                        }
                        i = true;
                    }
                }
                else
                {
                    array = new float[(Vertices[0].Length + Vertices[2].Length + Vertices[4].Length)*2];
                    i = true;
                }
                EsNULL++;
            }
            // Distances are laid out lane by lane. With Vertices[0].Length 4 and
            // Vertices[2].Length 3, j 0–3 is lane 0, 4–7 lane 1, 8–10 lane 2 and 11–13 lane 3, so
            // j = 9 is lane 2, index 1.
            for (int j = 0; j < array.Length; j++)
            {
                if (j < Vertices[0].Length)
                {
                    array[j] = Vector3.Distance(ThisTransform.position, Vertices[0][j]);
                }
                else if (j < Vertices[0].Length*2)
                {
                    array[j] = Vector3.Distance(ThisTransform.position, Vertices[1][j - Vertices[0].Length]);
                }
                else if (j < Vertices[0].Length*2 + Vertices[2].Length)
                {
                    array[j] = Vector3.Distance(ThisTransform.position, Vertices[2][j - Vertices[0].Length*2]);
                }
                else if (j < Vertices[0].Length*2 + Vertices[2].Length*2)
                {
                    array[j] = Vector3.Distance(ThisTransform.position,
                        Vertices[3][j - (Vertices[0].Length*2 + Vertices[2].Length)]);
                }
                else if (j < Vertices[0].Length*2 + Vertices[2].Length*2 + Vertices[4].Length)
                {
                    array[j] = Vector3.Distance(ThisTransform.position,
                        Vertices[4][j - (Vertices[0].Length*2 + Vertices[2].Length*2)]);
                }
                else
                {
                    array[j] = Vector3.Distance(ThisTransform.position,
                        Vertices[5][
                            j - (Vertices[0].Length*2 + Vertices[2].Length*2 + Vertices[4].Length)]);
                }
            }
            float DistanciaCerca = Mathf.Min(array);
            // Every index equal to the minimum is applied in turn, so on a tie the last lane and
            // index win.
            for (int j = 0; j < array.Length; j++)
            {
                if (DistanciaCerca == array[j])
                {
                    if (j < Vertices[0].Length)
                    {
                        CaminoInicio = 0;
                        Aux = Vertices[0];
                        Contador = j;
                    }
                    else if (j < Vertices[0].Length*2)
                    {
                        CaminoInicio = 1;
                        Aux = Vertices[1];
                        Contador = j - Vertices[0].Length;
                    }
                    else if (j < Vertices[0].Length*2 + Vertices[2].Length)
                    {
                        CaminoInicio = 2;
                        Aux = Vertices[2];
                        Contador = j - Vertices[0].Length*2;
                    }
                    else if (j < Vertices[0].Length*2 + Vertices[2].Length*2)
                    {
                        CaminoInicio = 3;
                        Aux = Vertices[3];
                        Contador = j - (Vertices[0].Length*2 + Vertices[2].Length);
                    }
                    else if (j < Vertices[0].Length*2 + Vertices[2].Length*2 + Vertices[4].Length)
                    {
                        CaminoInicio = 4;
                        Aux = Vertices[4];
                        Contador = j - (Vertices[0].Length*2 + Vertices[2].Length*2);
                    }
                    else
                    {
                        CaminoInicio = 5;
                        Aux = Vertices[5];
                        Contador = j - (Vertices[0].Length*2 + Vertices[2].Length*2 + Vertices[4].Length);
                    }

                    Giro = true;
                    LLegada = false;
                    BoolAtaque = false;
                    dead = false;
                }
            }
            // The collider is made solid again after absorption.
            collider.isTrigger = false;
        }
        else
        {
            Mover = false;
        }
        if (!Boss && !SubBoss)
        {
            LLegada = false;
            // At the last waypoint the angle is measured against the segment behind it, because no
            // segment follows.
            if (Contador == Aux.Length - 1)
            {
                Vector3 AReboladeAlpaca2 = ThisTransform.position - Aux[Contador];
                VectorApunto2 = Aux[Contador - 1] - Aux[Contador];
                // Arccos of the normalized dot product in degrees: offsets (1,0,0) and (0,0,1)
                // give 90.
                AnguloEntreVec = Mathf.Acos((AReboladeAlpaca2.x*VectorApunto2.x + AReboladeAlpaca2.y*VectorApunto2.y +
                                             AReboladeAlpaca2.z*VectorApunto2.z)/
                                            (AReboladeAlpaca2.magnitude*VectorApunto2.magnitude))*Mathf.Rad2Deg;

                if (AnguloEntreVec < 90)
                {
                    PuntoRecalculacion = ThisTransform.position;
                    // Below 90 degrees the enemy is beside the segment. If the segment has no x
                    // component it runs along z, so the point takes the waypoint's x and keeps the
                    // enemy's z; otherwise it takes the waypoint's z. This matches a perpendicular
                    // drop only for segments parallel to the x or z axis.
                    if (VectorApunto2.x == 0)
                    {
                        PuntoRecalculacion.x = Aux[Contador].x;
                    }
                    else
                    {
                        PuntoRecalculacion.z = Aux[Contador].z;
                    }
                }
                else
                {
                    PuntoRecalculacion = Aux[Contador];
                }
            }
            else
            {
                // Mid-path, the following segment is tested first and the segment behind second.
                // For a segment from (0,0,0) to (0,0,100) and an enemy at (12,0,40), the angle is
                // acute and the point becomes (0,0,40).
                Vector3 AReboladeAlpaca2 = ThisTransform.position - Aux[Contador];
                VectorApunto2 = Aux[Contador + 1] - Aux[Contador];
                if (Contador > 0)
                {
                    Vector3 AReboladeAlpaca = Aux[Contador - 1] - Aux[Contador];
                    AnguloEntreVec2 = Mathf.Acos((AReboladeAlpaca2.x*AReboladeAlpaca.x + AReboladeAlpaca2.y*AReboladeAlpaca.y +
                                                  AReboladeAlpaca2.z*AReboladeAlpaca.z)/(AReboladeAlpaca2.magnitude*AReboladeAlpaca.magnitude))*
                                      Mathf.Rad2Deg;

                    AnguloEntreVec = Mathf.Acos((AReboladeAlpaca2.x*VectorApunto2.x + AReboladeAlpaca2.y*VectorApunto2.y +
                                                 AReboladeAlpaca2.z*VectorApunto2.z)/
                                                (AReboladeAlpaca2.magnitude*VectorApunto2.magnitude))*Mathf.Rad2Deg;

                    if (AnguloEntreVec < 90)
                    {
                        PuntoRecalculacion = ThisTransform.position;
                        if (VectorApunto2.x == 0)
                        {
                            PuntoRecalculacion.x = Aux[Contador].x;
                        }
                        else
                        {
                            PuntoRecalculacion.z = Aux[Contador].z;
                        }
                    }
                    else if (AnguloEntreVec2 < 90)
                    {
                        // Beside the segment behind, the point snaps the same way, and
                        // VectorApunto2 now holds that segment's direction.
                        PuntoRecalculacion = ThisTransform.position;
                        if (AReboladeAlpaca.x == 0)
                        {
                            PuntoRecalculacion.x = Aux[Contador].x;
                        }
                        else
                        {
                            PuntoRecalculacion.z = Aux[Contador].z;
                        }
                        VectorApunto2 = AReboladeAlpaca;
                    }
                    else
                    {
                        // Beside neither segment, the enemy walks to the waypoint itself.
                        PuntoRecalculacion = Aux[Contador];
                    }
                }
                else
                {
                    // At Contador 0 there is no segment behind, so the point always snaps onto the
                    // first segment without an angle test.
                    PuntoRecalculacion = ThisTransform.position;
                    if (VectorApunto2.x == 0)
                    {
                        PuntoRecalculacion.x = Aux[Contador].x;
                    }
                    else
                    {
                        PuntoRecalculacion.z = Aux[Contador].z;
                    }
                }
            }
            // From here ManagerUpdate walks the enemy to the point and Update's normal walk stays
            // off.
            RecalculacionActiva = true;
        }
    }

    /// <summary>
    /// Per-spawn setup, called from the first ManagerUpdate pass after activation: places the
    /// enemy, starts the kind-specific entrance, hides or resets effects, sets walk speeds,
    /// captures VidaInicial and builds Aux. It expects CaminoInicio and Vertices to be set
    /// beforehand.
    /// </summary>
    private void Restart()
    {
        // Non-boss enemies and BossV1 start at PosicionIni; other bosses keep their placed
        // position.
        if (!Boss || BossV1)
        {
            ThisTransform.position = PosicionIni;
        }
        Energi.gameObject.SendMessage("Call", false);
        Sombra.active = true;
        Sombra.SendMessage("Call", true);
        // The Minotauro starts slow, gear 1 with relacion 15 (walk clip speed 10 / 15 ≈ 0.67),
        // until MinotauroFun speeds it up.
        if (Minotauro)
        {
            EnojoMinotauro = true;
            Velocidad = 1;
            OriginalVelocidad = 1;
            CongeladoVelocidad = 0;
            relacion = 15;
        }
        if (!Boss && !SubBoss)
        {
            collider.isTrigger = false;
        }
        if (Triton)
        {
            // Triton's entrance lerp in TritonFun counts from TiempoEntradaBoss set here; BossV1
            // and BossV2 time their entrances from the same field.
            EspecialTriton = true;
            TiempoEntradaBoss = Time.time;
            ThisAnimation.Play("Especial");
            audio.pitch = 1;
            audio.clip = SonidosEnemy[3];
            audio.Play();
        }
        if (Goblin)
        {
            Rocas.SendMessage("Des");
            Rocas.active = false;
        }
        if (BossV1)
        {
            EntradaBoss = true;
            TiempoEntradaBoss = Time.time;
            ThisAnimation.Play("Entrada");
            audio.pitch = 1;
            audio.clip = SonidosEnemy[3];
            audio.Play();
            // The trail renderers of both hand rays are cached for later timing changes, and the
            // rays start hidden until the entrance shows them.
            for (int c = 0; c < 2; c++)
            {
                RayoTrail[c] = RayoManos[c].GetComponent<TrailRenderer>();
            }
            RayoManos[0].gameObject.active = false;
            RayoManos[1].gameObject.active = false;
        }
        if (BossV2)
        {
            EntradaBoss = true;
            Posicion = ThisTransform.position;
            Posicion.y = 1;
            ThisTransform.position = Posicion;
            TiempoEntradaBoss = Time.time;
            for (int c = 0; c < 2; c++)
            {
                RayoTrail[c] = RayoManos[c].GetComponent<TrailRenderer>();
            }
            RayoManos[0].gameObject.active = false;
            RayoManos[1].gameObject.active = false;
        }
        if (Troya)
        {
            for (int i = 0; i < Explosiones.Length; i++)
            {
                Explosiones[i].active = false;
            }
        }
        // In TipoJuego 0 the sea monster starts 15 units under its position and rises in Update.
        if (MonstruoMarino && TipoJuego == 0)
        {
        	ThisTransform.position += Vector3.down * 15;
        }
        // The ice objects are activated but told "Call" false, so they start hidden for this
        // spawn.
        if (Hielos.Length > 0)
        {
            for (int i = 0; i < Hielos.Length; i++)
            {
                Hielos[i].active = true;
                Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            Hielo.active = true;
            Hielo.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
        }

        if (TipoJuego == 0)
        {
            Velocidad = OriginalVelocidad;
        }
        VelocidadAnimacion = Marchas[Velocidad]/relacion;
        if (Ciclope)
        {
            ThisAnimation["Caminata"].speed = VelocidadAnimacion;
            ThisAnimation["Caminata2"].speed = VelocidadAnimacion/2;
        }
        else
        {
            ThisAnimation["Caminata"].speed = VelocidadAnimacion;
        }
        // VidaInicial is captured only while OP is still 0. OP is set to 1 just below, so the
        // value comes from the spawner-set Vida.
        if (OP == 0)
        {
            VidaInicial = Vida;
            Tiempo = 0;
        }
        OP = 1;


	// Boss and SubBoss walk a new array down the middle of the lane pair; every other kind uses
	// the lane array itself.
	Aux = new Vector3[Vertices[CaminoInicio].Length];
        if (Boss || SubBoss)
        {
            for (int i = 0; i < Vertices[CaminoInicio].Length; i++)
            {
                // Midline example: waypoints (0,0,0) and (20,0,0) on the two lanes give (10,0,0).
                // The lane CaminoInicio + 1 must exist and be at least as long as CaminoInicio.
                Aux[i] = (Vertices[CaminoInicio][i] + Vertices[CaminoInicio + 1][i])/2;
            }
        }
        else
        {
            Aux = Vertices[CaminoInicio];
        }
        if (Dragon)
        {
            // The dragon's last waypoint moves 30 units along x back toward the previous one: last
            // x 200 with previous x 100 gives 170. The factor (a - b) / |a - b| is only the sign,
            // so the two x values must differ. The cyclops moves by 15.
            Aux[Aux.Length - 1].x -= (Aux[Aux.Length-1].x - Aux[Aux.Length - 2].x) / Mathf.Abs(Aux[Aux.Length - 1].x - Aux[Aux.Length - 2].x) * 30;
            FlamaDragon.SetActiveRecursively(false);
        }
        if (Ciclope)
        {
            Aux[Aux.Length - 1].x -= (Aux[Aux.Length-1].x - Aux[Aux.Length - 2].x) / Mathf.Abs(Aux[Aux.Length - 1].x - Aux[Aux.Length - 2].x) * 15;
        }
    }

    /// <summary>
    /// Chill drops Velocidad to CongeladoVelocidad, which is one gear lower but not below 0, and
    /// halves attack speed. It is ignored while hard-frozen.
    /// </summary>
    private void Congelar(int intervalo)
    {
        // Chill restarts its own timer on every call, and its expiry is handled in ManagerUpdate.
        if (!Frezze)
        {
            BCongelado = true;
            IIntervaloC = intervalo;
            FTiempoC = Time.time;
            Velocidad = CongeladoVelocidad;
            VelocidadAnimacion = Marchas[Velocidad]/relacion;
            if (!CambioCaminata)
            {
                ThisAnimation["Caminata"].speed = VelocidadAnimacion;
            }
            else
            {
                ThisAnimation["Caminata2"].speed = VelocidadAnimacion;
            }
            // Troya and Dragon keep their attack clip speed, pitch and RateHit, while DragonX is
            // doubled for every kind and only changes the dragon's flame interval.
            if (!Troya && !Dragon)
            {
                ThisAnimation["Ataque"].speed = 0.5f;
                audio.pitch = 0.5f;
                RateHit = RateOriginal*2;
            }
            DragonX = 2;
            SkinMaterial.color = CongeladoColor;
        }
    }

    /// <summary>
    /// Starts or restarts the 3-second poison with damage DanoE per tick. A new call replaces the
    /// damage and restarts the tick schedule from offset 0 instead of stacking.
    /// </summary>
    private void Envenenar(float DanoE)
    {
        if (!Veneno.active)
        {
            Veneno.active = true;
        }
        BEnvenenado = true;
        FTiempoE = Time.time;
        intervaloEntreV = 0;
        danoE = DanoE;
    }

    /// <summary>
    /// Spawns an Ammo from PoolMuniciones aimed 10 units above the enemy, carrying DanoCon as its
    /// damage and the pool it came from.
    /// </summary>
    private void Condena(float DanoCon)
    {
        Ammo Balas = PoolMuniciones.Spawn(ObjetosUso[4]).GetComponent<Ammo>();
        Balas.PoolMuniciones = PoolMuniciones;
        Balas.TargetVector3 = ThisTransform.position + Vector3.up*10;
        Balas.Damage = DanoCon;
    }

    /// <summary>
    /// Starts or restarts the 3-second burn with damage DanoQ per tick. The sprite and tint appear
    /// only when not frozen and the sprite is not already showing.
    /// </summary>
    private void Quemar(float DanoQ)
    {
        if (!Frezze && !AfterBurn.active)
        {
            AfterBurn.active = true;
            SkinMaterial.color = QuemadoColor;
        }
        BQuemado = true;
        FTiempoQ = Time.time;
        intervaloEntreQ = 0;
        danoQ = DanoQ;
    }

    /// <summary>
    /// Swaps to the other lane of the pair (0↔1, 2↔3, 4↔5) without touching Contador or Tiempo, so
    /// the same index continues on the new lane.
    /// </summary>
    public void Cambio()
    {
        if (CaminoInicio == 0)
        {
            Aux = Vertices[1];
            CaminoInicio = 1;
        }
        else if (CaminoInicio == 1)
        {
            Aux = Vertices[0];
            CaminoInicio = 0;
        }
        else if (CaminoInicio == 2)
        {
            Aux = Vertices[3];
            CaminoInicio = 3;
        }
        else if (CaminoInicio == 3)
        {
            Aux = Vertices[2];
            CaminoInicio = 2;
        }
        else if (CaminoInicio == 4)
        {
            Aux = Vertices[5];
            CaminoInicio = 5;
        }
        else if (CaminoInicio == 5)
        {
            Aux = Vertices[4];
            CaminoInicio = 4;
        }
    }

    /// <summary>
    /// Switches to the chilled gear without updating the walk clip speed or starting a chill timer.
    /// </summary>
    public void CambioVelocidadDown()
    {
     	Velocidad = CongeladoVelocidad;
    }
    /// <summary>
    /// Restores the starting gear and walk clip speed, unless chilled or frozen; an
    /// OriginalVelocidad of 0 leaves the gear unchanged.
    /// </summary>
    public void CambioVelocidad()              
    {
        if (!BCongelado && !Frezze)
        {
            if (OriginalVelocidad > 0)
            {
                Velocidad = OriginalVelocidad;
                VelocidadAnimacion = Marchas[Velocidad]/relacion;
                if (ThisAnimation == null)
                {
                    ThisAnimation = animation;
                }
                if (!CambioCaminata)
                {
                    ThisAnimation["Caminata"].speed = VelocidadAnimacion;
                }
                else
                {
                    ThisAnimation["Caminata2"].speed = VelocidadAnimacion;
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame while the yeti walks. From waypoint 2 on, mid-segment, it throws at most
    /// two balls: each stops the walk, spawns an EspecialBoss aimed at the last waypoint and plays
    /// Especial.
    /// </summary>
    private void FunYeti()
    {
        if (BolasYeti <= 1)
        {
            if (Contador >= 2 && !Giro && !EspecialYeti)
            {
                // The first call only arms the throw; the next call finds Time.time past
                // TimeEspecialYeti and throws.
                TimeEspecialYeti = Time.time;
                EspecialYeti = true;
            }
            else
            {
                if (EspecialYeti)
                {
                    if (Time.time > TimeEspecialYeti)
                    {
                        DetenerYeti = true;
                        EspecialBoss Infinity = PoolUtilities.Spawn(ObjetosUso[5]).GetComponent<EspecialBoss>();
                        Infinity.CastilloPos = Aux[Aux.Length - 1];
                        Infinity.Posicion = ThisTransform.position;
                        Infinity.OP = 0;
                        BolaYeti = Infinity.gameObject;
                        Infinity.Logic = Logic;
                        ThisAnimation.Stop("Caminata");
                        ThisAnimation.Play("Especial");
                        // TimeEspecialYeti moves 20 s ahead, which spaces the throws: a throw at
                        // 10 allows the next only after 30. The held reference to the ball is
                        // dropped 4.18 s after the throw, at 14.18.
                        TimeEspecialYeti = Time.time + 20;
                        DetenerYeti = true;
                    }
                    if (Time.time > TimeEspecialYeti - 20 + 4.18f)
                    {
                        if (BolaYeti != null)
                        {
                            BolaYeti = null;
                            BolasYeti++;
                        }
                    }
                }
            }
        }
        else
        {
            // With both balls thrown, walking resumes once no clip is playing.
            if (!ThisAnimation.isPlaying)
            {
                DetenerYeti = false;
            }
        }
        if (EspecialYeti)
        {
            // Walking resumes as soon as Especial stops.
            if (!ThisAnimation.IsPlaying("Especial"))
            {
                DetenerYeti = false;
            }
        }
    }

    /// <summary>
    /// The goblin digs in once, when it reaches waypoint 2 or falls to 75% of its starting life,
    /// then surfaces two waypoints ahead, clamped to the last one. From Contador 2 on a five-point
    /// path it reappears at Aux[4].
    /// </summary>
    private void FunGoblin()
    {
        if (Contador >= 2 || Vida <= VidaInicial*0.75f)
        {
            if (!DetenerGoblin)
            {
                EspecialGoblin = true;
                ThisAnimation.Play("Enterrado");
                TiempoEntradaGoblin = Time.time;
                DetenerGoblin = true;
            }
        }
        if (EspecialGoblin)
        {
            if (!SalidaGoblin)
            {
                if (!ThisAnimation.IsPlaying("Enterrado"))
                {
                    Contador += 2;
                    if (Contador > Aux.Length - 1)
                    {
                        Contador = Aux.Length - 1;
                    }
                    ThisTransform.position = Aux[Contador];
                    ThisAnimation.Play("Desenterrado");
                    SalidaGoblin = true;
                }
                else
                {
                    // While Enterrado plays, the rocks appear during the 3.03–3.1 s window,
                    // checked each frame, and the shadow hides from 4 s on.
                    if (Time.time - TiempoEntradaGoblin >= 3.03f && Time.time - TiempoEntradaGoblin <= 3.1f)
                    {
                        Rocas.active = true;
                        Rocas.transform.right = -Vector3.right;
                        Rocas.transform.eulerAngles = HieloDire;
                    }
                    if (Time.time - TiempoEntradaGoblin >= 4)
                    {
                        Sombra.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else
            {
                if (!ThisAnimation.IsPlaying("Desenterrado"))
                {
                    EspecialGoblin = false;
                    Especial = true;
                }

                else
                {
                // The shadow is shown again for the whole Desenterrado clip; when the clip ends,
                // the special is over.
                Sombra.active = true;
                Sombra.SendMessage("Call",true);    				
                }
            }
        }
    }

    /// <summary>
    /// Called by ManagerUpdate while a golem's life is 0. First zero life: fake death, with Mover
    /// stopping the walk; after Muerte ends, Reconstruccion starts and ManagerUpdate then enables
    /// healing. After FirstGolemDead, the next zero life sets muerte for the real death.
    /// </summary>
    private void FunGolem()
    {
        if (!FirstGolemDead)
        {
            if (!FakeGolemDead && !Mover)
            {
                rigidbody.isKinematic = false;
                rigidbody.velocity = Vector3.zero;
                ThisAnimation.Stop("Caminata");
                ThisAnimation.Play("Muerte");
                // The ice is briefly activated so it can receive "Call" false, then hidden again.
                for (int i = 0; i < Hielos.Length; i++)
                {
                    Hielos[i].active = true;
                    Hielos[i].SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                    Hielos[i].active = false;
                }
                audio.pitch = 1;
                audio.clip = SonidosEnemy[0];
                audio.Play();
                Mover = true;
                FakeGolemDead = true;
            }
            else
            {
                if (TiempoEspecialBoss == 0 && !ThisAnimation.IsPlaying("Muerte"))
                {
                    ThisAnimation.Play("Reconstruccion");
                    audio.clip = SonidosEnemy[3];
                    audio.Play();
                    TiempoEspecialBoss = Time.time;
                    // Healing rate per 0.05-second step is VidaInicial / (clip length * 18). At up
                    // to 20 steps per second it refills slightly faster than the clip plays and is
                    // capped at VidaInicial.
                    IncrementoVida = VidaInicial/(ThisAnimation["Reconstruccion"].length*18);
                }
            }
        }
        else
        {
            muerte = true;
        }
    }

    /// <summary>
    /// Troya's death, run every frame through slot 10. After Muerte ends it spawns ten minions in
    /// pairs, each pair only once the last minion is over 40 units away. It then sinks with a
    /// side-to-side shake and explosions until below y -50, and resets and calls Dead.
    /// </summary>
    private void FunTroya()
    {
        if (TiempoMuerte == 0)
        {
            ThisAnimation.Play("Muerte");
            TiempoMuerte = Time.time;
            // Minions start at the parent's Tiempo plus 0.3 along the same segment.
            SubTiempo = Tiempo + 0.3f;
            Derecha = true;
        }
        if (numeroSubSpwans >= 10)
        {
            if (TiempoExplociones == 0)
            {
                TiempoExplociones = Time.time;
                PosShake = ThisTransform.position;
                Humo.active = false;
                audio.pitch = 1;
                audio.clip = SonidosEnemy[0];
                audio.Play();
            }
            else
            {
                // From 0.1 s after the sinking begins, one explosion is activated per frame, up to
                // index Explosiones.Length - 2.
                if (Time.time - TiempoExplociones > 0.1f && interadorExplocion < Explosiones.Length -1)
                {
                    Explosiones[interadorExplocion].active = true;
                    interadorExplocion++;
                }
            }

            ThisTransform.position += Vector3.down*5*Time.deltaTime;
            // The body moves 30 units per second forward or back and reverses each time it has
            // moved 2 units from PosShake, while sinking 5 units per second: about 10 s from y 0
            // to -50.
            if (Derecha)
            {
                ThisTransform.position += ThisTransform.forward*30*Time.deltaTime;
            }
            else
            {
                ThisTransform.position += -ThisTransform.forward*30*Time.deltaTime;
            }
            if (Vector3.Distance(ThisTransform.position, PosShake) > 2)
            {
                if (Derecha)
                {
                    Derecha = false;
                }
                else
                {
                    Derecha = true;
                }
                PosShake = ThisTransform.position;
            }
            if (ThisTransform.position.y < -50)
            {
                TiempoMuerte = 0;
                TiempoExplociones = 0;
                interadorExplocion = 0;
                numeroSubSpwans = 0;
                for (int i = 1; i < 12; i++)
                {
                    NormalTime[i] = false;
                }
                Dead();
            }
        }
        else
        {
            if (!ThisAnimation.IsPlaying("Muerte"))
            {
                // A new pair is allowed when there is no previous minion or it has moved more than
                // 40 units away.
                if (Enemigo == null || Vector3.Distance(ThisTransform.position, Enemigo.transform.position) > 40)
                {
                    SubSpawn = true;
                }
                else
                {
                    SubSpawn = false;
                }

                if (SubSpawn && numeroSubSpwans < 10)
                {
                    if (numeroSubSpwans == 0)
                    {
                        Logic.SendMessage("NewEnemy", BossV2);
                    }
                    for (int j = 0; j < 2; j++)
                    {
                        numeroSubSpwans++;
                        Enemigo = PoolEnemies.Spawn(ObjetosUso[6]).GetComponent<Enemy>();
                        for (int i = 0; i < Vertices.Length; i++)
                        {
                            Enemigo.Vertices[i] = Vertices[i];
                        }
                        // The first minion of a pair keeps the parent's lane and spawns 20 ahead
                        // and 5 to the left; the second takes the odd lane of the pair and spawns
                        // 5 to the right.
                        if (IntervaloTroya == 1)
                        {
                            Enemigo.CaminoInicio = CaminoInicio;
                            Enemigo.PosicionIni = ThisTransform.position +
                                                  (-ThisTransform.right*5*IntervaloTroya + ThisTransform.forward*20);
                            IntervaloTroya = -1;
                        }
                        else
                        {
                            if (CaminoInicio == 0)
                            {
                                Enemigo.CaminoInicio = 1;
                            }
                            else if (CaminoInicio == 2)
                            {
                                Enemigo.CaminoInicio = 3;
                            }
                            else if (CaminoInicio == 4)
                            {
                                Enemigo.CaminoInicio = 5;
                            }
                            Enemigo.PosicionIni = ThisTransform.position +
                                                  (-ThisTransform.right*5*IntervaloTroya + ThisTransform.forward*20);
                            IntervaloTroya = 1;
                        }
                        if (Enemigo.PoolEnemies == null)
                        {
                            Enemigo.PoolEnemies = PoolEnemies;
                            Enemigo.PoolMuniciones = PoolMuniciones;
                            Enemigo.PoolUtilities = PoolUtilities;
                        }
                        Enemigo.rangoFruta = rangoFruta;
                        if (Hielos.Length > 0)
                        {
                            for (int i = 0; i < Enemigo.Hielos.Length; i++)
                            {
                                Enemigo.Hielos[i].active = false;
                            }
                        }
                        else
                        {
                            Enemigo.Hielo.active = false;
                        }
                        Enemigo.Veneno.active = false;
                        Enemigo.AfterBurn.active = false;
                        Enemigo.Poderes = Poderes;
                        Enemigo.Tiempo = SubTiempo;
                        Enemigo.Tipo = GameLogic.tipo + 23;
                        // Minion life scales with MatrizMapas.Difucultad at this wave: 90 times
                        // that factor.
                        Enemigo.Vida = 90f * MatrizMapas.Difucultad[oleada];
                        Enemigo.Ataque = 3;
                        Enemigo.Velocidad = 3;
                        Enemigo.Logic = Logic;
                        Enemigo.CasttleLook = CasttleLook;
                        Enemigo.Invertida = Invertida;
                        Enemigo.Contador = Contador;
                        Logic.SendMessage("AddEnememi", Enemigo);
                    }
                }
            }
        }
    }

    /// <summary>
    /// While the cyclops is on its first walk, Aux[1] is pinned to the tree. Within 32 units it
    /// stops, snaps 26 units to the tree's side on a fixed z, and plays Sacar; when Sacar ends it
    /// switches to Caminata2 at the chilled gear on the next segment.
    /// </summary>
    private void CiclopeEsp()
    {
        if (!CambioCaminata)
        {
            Aux[1] = Arbol.transform.position;
            float distancia = Vector3.Distance(ThisTransform.position, Arbol.transform.position);
            if (distancia <= 32 && EsperaCiclope == 0)
            {
                rigidbody.velocity = Vector3.zero;
                CiclopeEspecial = true;
                Vector3 AcomodaEye = Arbol.transform.position;
                AcomodaEye.y = 0;
                ThisTransform.LookAt(AcomodaEye);
                // The side is picked from the tree's x: above 100 the cyclops stands on its +x
                // side, otherwise on its -x side.
                if (Arbol.transform.position.x > 100)
                {
                    ThisTransform.position = new Vector3(Arbol.transform.position.x + 26, 1, -213.94f);
                }
                else
                {
                    ThisTransform.position = new Vector3(Arbol.transform.position.x - 26, 1, -213.94f);
                }
                ThisAnimation.Play("Sacar");
                audio.pitch = 1;
                audio.clip = SonidosEnemy[3];
                audio.Play();
                EsperaCiclope = Time.time;
            }
            if (CiclopeEspecial)
            {
                if (!ThisAnimation.IsPlaying("Sacar"))
                {
                    CiclopeEspecial = false;
                    CambioCaminata = true;
                    Tiempo = 0;
                    Contador++;
                    Velocidad = CongeladoVelocidad;
                }
                // Checked only while CiclopeEspecial is still set: 7.1 s after the grab, the
                // carried tree renderer is shown and the tree object is deactivated.
                if (Time.time - EsperaCiclope > 7.1f)
                {
                    RenderArbol.renderer.enabled = true;
                    Arbol.SetActiveRecursively(false);
                }
            }
        }
        else
        {
            CiclopeEspecial = false;
        }
    }

    /// <summary>
    /// Triton's entrance: for one second after Restart it lerps from Aux[0] to Aux[1]; the special
    /// ends when the Especial clip stops.
    /// </summary>
    private void TritonFun()
    {
        if (!ThisAnimation.IsPlaying("Especial"))
        {
            EspecialTriton = false;
        }
        if (Time.time - TiempoEntradaBoss <= 1)
        {
            ThisTransform.position = Vector3.Lerp(Aux[0], Aux[1], (Time.time - TiempoEntradaBoss));
        }
    }

    /// <summary>
    /// BossV1 entrance, run every frame through slot 10. The box sinks 100 units per second to 13,
    /// the hand rays appear after 4 s, and their zip, largo and trail times change at 6.6, 8.13 and
    /// 8.4 s. Each step runs once, because it runs only while the value it changes still holds its
    /// earlier setting.
    /// </summary>
    private void FinalBossFun()
    {
        if (!ThisAnimation.IsPlaying("Entrada"))
        {
            // When Entrada ends the walk restarts from waypoint 0 and ManagerUpdate switches to
            // PortalBigBoss.
            EntradaBoss = false;
            Contador = 0;
        }
        if (Box.center.y > 13)
        {
            Box.center += Vector3.down*100*Time.deltaTime;
            if (Box.center.y < 13)
            {
                Box.center = new Vector3(Box.center.x, 13, Box.center.z);
                RayoManos[0].gameObject.active = true;
                RayoManos[1].gameObject.active = true;
            }
        }
        if (Time.time - TiempoEntradaBoss > 8.4f)
        {
            if(RayoTrail[0].time == 0.5f)
            {
            	RayoTrail[0].time = 1;
                RayoTrail[1].time = 1;
            }
        }
        else if (Time.time - TiempoEntradaBoss > 8.13f)
        {
            if (RayoManos[0].zip == 50)
            {
                RayoManos[0].zip = 5;
                RayoManos[0].largo = 1;
                RayoManos[1].zip = 5;
                RayoManos[1].largo = 1;
            }
        }
        else if (Time.time - TiempoEntradaBoss > 6.6f)
        {
            if (RayoManos[0].zip == 10)
            {
                Camera.mainCamera.SendMessage("Shake");
                RayoTrail[0].time = 0.5f;
                RayoTrail[1].time = 0.5f;
                RayoManos[0].zip = 50;
                RayoManos[0].largo = 5;
            }
        }
        else if (Time.time - TiempoEntradaBoss > 4f)
        {
            if (!RayoManos[0].gameObject.active)
            {
                RayoManos[0].gameObject.active = true;
                RayoManos[1].gameObject.active = true;
            }
        }
    }

    /// <summary>
    /// BossV2 entrance: after 17 s it plays Entrada and becomes damageable, and the timer restarts.
    /// The box then sinks 30 units per second to 28, and the hand rays change at 4, 8.16 and 10 s
    /// on the restarted timer.
    /// </summary>
    private void FinalBossFun2()
    {
        if (!EsperaBoss2)
        {
            if (Time.time - TiempoEntradaBoss > 17)
            {
                ThisAnimation.Play("Entrada");
                audio.pitch = 1;
                audio.clip = SonidosEnemy[3];
                audio.Play();
                EsperaBoss2 = true;
                DamageBoss2 = false;
                TiempoEntradaBoss = Time.time;
            }
        }
        else
        {
            // When Entrada ends, walking resumes from Tiempo 0 and Logic gets "ActivarBoss2".
            if (!ThisAnimation.IsPlaying("Entrada"))
            {
                EntradaBoss = false;
                Tiempo = 0;
                Logic.SendMessage("ActivarBoss2");
            }
            if (Box.center.y > 28)
            {
                Box.center += Vector3.down*30*Time.deltaTime;
                if (Box.center.y < 28)
                {
                    Box.center = new Vector3(Box.center.x, 28, Box.center.z);
                    RayoManos[0].gameObject.active = true;
                    RayoManos[1].gameObject.active = true;
                }
            }
            if (Time.time - TiempoEntradaBoss > 10)
            {
                if (RayoManos[0].zip == 20)
                {
                    RayoManos[0].zip = 10;
                    RayoManos[0].largo = 1;
                    RayoManos[1].zip = 10;
                    RayoManos[1].largo = 1;
                }
            }
            else if (Time.time - TiempoEntradaBoss > 8.16f)
            {
                if (RayoManos[0].zip == 10)
                {
                    Camera.mainCamera.SendMessage("Shake");
                    RayoManos[0].zip = 20;
                    RayoManos[0].largo = 1;
                    RayoManos[1].zip = 20;
                    RayoManos[1].largo = 1;
                }
            }
            else if (Time.time - TiempoEntradaBoss > 4f)
            {
                if (!RayoManos[0].gameObject.active)
                {
                    RayoManos[0].gameObject.active = true;
                    RayoManos[1].gameObject.active = true;
                }
            }
        }
    }

    /// <summary>
    /// Receives the tower to strike: faces it on the ground plane, plays Especial and starts the
    /// timer that EspecialBoss2 reads.
    /// </summary>
    public void SetTorre(Transform PosT)
    {
        PosTorre = PosT;
        PosVecTorre = PosTorre.position;
        PosVecTorre.y = 0;
        ThisTransform.forward = PosVecTorre - ThisTransform.position;
        ThisAnimation.Play("Especial");
        audio.pitch = 1;
        audio.clip = SonidosEnemy[4];
        audio.Play();
        tiempoBossAttack = Time.time;
    }

    /// <summary>
    /// Clears the boss attack flags so a new special can start.
    /// </summary>
    public void EndAtack()
    {
        AnimacionAtaqueBoss = false;
        AtaqueBoss = false;
        TiempoAtaque = 0;
    }

    /// <summary>
    /// BossV2 special, run every frame through slot 11. At waypoints 4 and 5, once each, it asks
    /// Logic for a tower through "getTorre"; SetTorre then starts the clip. The hands charge at
    /// 2.666 and 3.8333 s, and at 6.4333 s the beam fires at the tower.
    /// </summary>
    private void EspecialBoss2()
    {
        if (!AtaqueBoss)
        {
            if ((Contador == 4 && StaticContadorBoos != Contador) ||
                (Contador == 5 && StaticContadorBoos != Contador))
            {
                if (!AnimacionAtaqueBoss)
                {
                    AnimacionAtaqueBoss = true;
                    StaticContadorBoos = Contador;
                    Logic.SendMessage("getTorre", this);
                }
            }
            else
            {
                if (tiempoBossAttack != 0)
                {
                    if (ThisAnimation.IsPlaying("Especial"))
                    {
                        if (Time.time - tiempoBossAttack >= 6.4333f)
                        {
                            // The strike moves the portal to the tower, aims the beam effect at
                            // it, sends "DestruirTorre", enables the laser and starts the attack
                            // phase.
                            Logic.SendMessage("CallGestoGUI");
                            MiniAgujeroBoss.transform.parent.position = PosVecTorre;
                            GOEspecialBoss2.SetActiveRecursively(true);
                            GOEspecialBoss2.transform.up = PosVecTorre - GOEspecialBoss2.transform.position;
                            PosTorre.SendMessage("DestruirTorre");
                            Laser.enabled = true;
                            MiniAgujeroBoss.emit = true;
                            Rayo.SetActiveRecursively(true);
                            TiempoAtaque = 0;
                            SubTiempo = 0;
                            AtaqueBoss = true;
                        }
                        else if (Time.time - tiempoBossAttack >= 3.8333f)
                        {
                            if (RayoManos[1].zip != 20)
                            {
                                Camera.mainCamera.SendMessage("Shake");
                                RayoManos[1].zip = 20;
                                RayoManos[1].largo = 1;
                            }
                        }
                        else if (Time.time - tiempoBossAttack >= 2.666f)
                        {
                            if (RayoManos[0].zip != 20)
                            {
                                Camera.mainCamera.SendMessage("Shake");
                                RayoManos[0].zip = 20;
                                RayoManos[0].largo = 1;
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Attack phase timed from its first frame: the laser turns off after 2 s; after 3.06 s
            // the effects are hidden, "NoDestruirTorre" is sent and the rays are reset. When
            // Especial stops, the special can start again.
            if (SubTiempo == 0)
            {
                SubTiempo = Time.time;
            }
            else if (Time.time - SubTiempo > 3.06f)
            {
                GOEspecialBoss2.SetActiveRecursively(false);
                MiniAgujeroBoss.emit = false;
                Rayo.SetActiveRecursively(false);
                PosTorre.SendMessage("NoDestruirTorre", SendMessageOptions.DontRequireReceiver);
                RayoManos[0].zip = 10;
                RayoManos[0].largo = 1;
                RayoManos[1].zip = 10;
                RayoManos[1].largo = 1;
            }
            else if (Time.time - SubTiempo > 2)
            {
                Laser.enabled = false;
            }
            if (!ThisAnimation.IsPlaying("Especial"))
            {
                AnimacionAtaqueBoss = false;
                AtaqueBoss = false;
                TiempoAtaque = 0;
            }
            else
            {
                Camera.mainCamera.SendMessage("LowShake");
                GOEspecialBoss2.transform.up = PosVecTorre - GOEspecialBoss2.transform.position;
            }
        }
    }

    /// <summary>
    /// BossV1 portal attack, run every frame through slot 11. At each waypoint index between 2 and
    /// Aux.Length - 3, once, it opens a portal at the next waypoint; after RateHit + 0.2 s the
    /// attack phase spawns minions from the portal until at least six have appeared.
    /// </summary>
    private void PortalBigBoss()
    {
        if (!AtaqueBoss)
        {
            if (Contador > 1 && StaticContadorBoos != Contador && Contador < Aux.Length - 2)
            {
                if (tiempoBossAttack == 0)
                {
                    AnimacionAtaqueBoss = true;
                    ThisAnimation.Play("Ataque");
                    audio.pitch = 1;
                    audio.clip = SonidosEnemy[1];
                    audio.Play();
                    MiniAgujeroBoss.emit = true;
                    Rayo.SetActiveRecursively(true);
                    MiniAgujeroBoss.transform.parent.position = Aux[Contador + 1];
                    tiempoBossAttack = Time.time;
                    StaticContadorBoos = Contador;
                    RayoManos[0].zip = 5;
                    RayoManos[0].largo = 1;
                    RayoManos[1].zip = 5;
                    RayoManos[1].largo = 1;
                    // Path progress is saved here because Update keeps advancing Tiempo while the
                    // boss is held still; it is restored when the attack clip ends.
                    SubTiempo = Tiempo;
                    if (Contador + 2 <= Aux.Length - 1)
                    {
                        FordwareEnemies = Aux[Contador + 2] - Aux[Contador + 1];
                    }
                    else
                    {
                        FordwareEnemies = Vector3.right;
                    }
                }
            }
            else
            {
                if (tiempoBossAttack != 0)
                {
                    if ((Time.time - tiempoBossAttack) >= RateHit + 0.2f)
                    {
                        AtaqueBoss = true;
                        Camera.mainCamera.SendMessage("Shake");
                        RayoManos[0].zip = 50;
                        RayoManos[0].largo = 2;
                        RayoManos[1].zip = 50;
                        RayoManos[1].largo = 2;
                        RayoTrail[0].time = 0.1f;
                        RayoTrail[1].time = 0.1f;
                    }
                    else if ((Time.time - tiempoBossAttack) >= RateHit - 0.5f)
                    {
                        RayoManos[0].zip = 20;
                        RayoManos[1].zip = 20;
                    }
                }
                else
                {
                    // From waypoint 3 on, a waypoint already used can start another portal while
                    // idle is not playing, without the sound or ray changes of the first start.
                    if (Contador >= 3)
                    {
                        if (!ThisAnimation.IsPlaying("idle"))
                        {
                            if (tiempoBossAttack == 0)
                            {
                                AnimacionAtaqueBoss = true;
                                ThisAnimation.Play("Ataque");
                                MiniAgujeroBoss.emit = true;
                                Rayo.SetActiveRecursively(true);
                                MiniAgujeroBoss.transform.parent.position = Aux[Contador + 1];
                                tiempoBossAttack = Time.time;
                                StaticContadorBoos = Contador;
                                SubTiempo = Tiempo;
                                if (Contador + 2 <= Aux.Length - 1)
                                {
                                    FordwareEnemies = Aux[Contador + 2] - Aux[Contador + 1];
                                }
                                else
                                {
                                    FordwareEnemies = Vector3.right;
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            if (!ThisAnimation.IsPlaying("Ataque") && AnimacionAtaqueBoss && !ThisAnimation.IsPlaying("idle"))
            {
                // When the clip ends the walk resumes at the saved Tiempo: below waypoint 3 by
                // clearing AnimacionAtaqueBoss, from 3 on by switching to idle.
                if (Contador < 3)
                {
                    AnimacionAtaqueBoss = false;
                }
                else
                {
                    ThisAnimation.Play("idle");
                }
                RayoManos[0].zip = 5;
                RayoManos[1].zip = 5;
                Tiempo = SubTiempo;
            }
            else if (!AnimacionAtaqueBoss || ThisAnimation.IsPlaying("idle"))
            {
                // The attack ends once more than five minions have spawned; the counter and timer
                // reset for the next portal.
                if (numeroSubSpwans > 5)
                {
                    if (MiniAgujeroBoss.emit)
                    {
                        MiniAgujeroBoss.emit = false;
                        Rayo.SetActiveRecursively(false);
                    }
                    tiempoBossAttack = 0;
                    numeroSubSpwans = 0;
                    AtaqueBoss = false;
                }
            }
            // 4.25 s after the portal opened, the trails reset and the timer clears; the rays
            // return to their resting values from 3.9 s.
            if (Time.time - tiempoBossAttack >= 4.25f)
            {
                RayoTrail[0].time = 1;
                RayoTrail[1].time = 1;
                tiempoBossAttack = 0;
            }
            if (Time.time - tiempoBossAttack >= 3.9f)
            {
                RayoManos[0].zip = 10;
                RayoManos[0].largo = 1;
                RayoManos[1].zip = 10;
                RayoManos[1].largo = 1;
            }

            if (Enemigo == null || Vector3.Distance(MiniAgujeroBoss.transform.position, Enemigo.transform.position) > 60)
            {
                SubSpawn = true;
            }
            else
            {
                SubSpawn = false;
            }

            // The <= 6 test lets a pair start at a count of 6, so one attack can spawn up to eight
            // minions. Each new pair waits until the last minion is more than 60 units from the
            // portal.
            if (SubSpawn && numeroSubSpwans <= 6)
            {
                for (int i = 0; i < 2; i++)
                {
                    numeroSubSpwans++;
                    Enemigo = PoolEnemies.Spawn(ObjetosUso[6]).GetComponent<Enemy>();
                    for (int j = 0; j < Vertices.Length; j++)
                    {
                        Enemigo.Vertices[j] = Vertices[j];
                    }
                    Enemigo.transform.forward = FordwareEnemies;
                    if (IntervaloTroya == 1)
                    {
                        Enemigo.CaminoInicio = CaminoInicio;
                        Enemigo.PosicionIni = MiniAgujeroBoss.transform.position +
                                              (-Enemigo.transform.right*5*IntervaloTroya);
                        IntervaloTroya = -1;
                    }
                    else
                    {
                        if (CaminoInicio == 0)
                        {
                            Enemigo.CaminoInicio = 1;
                        }
                        else if (CaminoInicio == 2)
                        {
                            Enemigo.CaminoInicio = 3;
                        }
                        else if (CaminoInicio == 4)
                        {
                            Enemigo.CaminoInicio = 5;
                        }
                        Enemigo.PosicionIni = MiniAgujeroBoss.transform.position +
                                              (-Enemigo.transform.right*5*IntervaloTroya);
                        IntervaloTroya = 1;
                    }
                    if (Enemigo.PoolEnemies == null)
                    {
                        Enemigo.PoolEnemies = PoolEnemies;
                        Enemigo.PoolMuniciones = PoolMuniciones;
                        Enemigo.PoolUtilities = PoolUtilities;
                    }
                    Enemigo.rangoFruta = rangoFruta;
                    if (Hielos.Length > 0)
                    {
                        for (int c = 0; c < Enemigo.Hielos.Length; c++)
                        {
                            Enemigo.Hielos[c].active = false;
                        }
                    }
                    else
                    {
                        Enemigo.Hielo.active = false;
                    }
                    Enemigo.Veneno.active = false;
                    Enemigo.AfterBurn.active = false;
                    // Minions start at Tiempo 1 on the portal's segment, so they head first for
                    // the waypoint after the portal index.
                    Enemigo.Tiempo = 1;
                    Enemigo.Tipo = GameLogic.tipo + 23;
                    Enemigo.Vida = 100f * MatrizMapas.Difucultad[oleada];
                    Enemigo.Ataque = 3;
                    Enemigo.Velocidad = 3;
                    Enemigo.Poderes = Poderes;
                    Enemigo.Logic = Logic;
                    Enemigo.CasttleLook = CasttleLook;
                    Enemigo.Invertida = Invertida;
                    Enemigo.Contador = StaticContadorBoos + 1;
                    Logic.SendMessage("AddEnememi", Enemigo);
                }
            }
        }
    }

    /// <summary>
    /// When the Minotauro falls below 75% of its starting life it plays Enojo and stops. When Enojo
    /// ends it switches to gear 3 (30 units per second) with relacion 60, so the walk clip plays at
    /// 30 / 60 = 0.5, and this check stops.
    /// </summary>
    private void MinotauroFun()
    {
        if (!EspecialMinotauro)
        {
            if (Vida < VidaInicial*0.75f)
            {
                ThisAnimation.Play("Enojo");
                audio.pitch = 1;
                audio.clip = SonidosEnemy[3];
                audio.Play();
                CambioCaminata = true;
                EspecialMinotauro = true;
            }
        }
        else
        {
            if (!ThisAnimation.IsPlaying("Enojo"))
            {
                EspecialMinotauro = false;
                EnojoMinotauro = false;
                Velocidad = 3;
                OriginalVelocidad = 3;
                CongeladoVelocidad = 2;
                relacion = 60;
                VelocidadAnimacion = Marchas[Velocidad]/relacion;
                ThisAnimation["Caminata2"].speed = VelocidadAnimacion;
            }
        }
    }

    /// <summary>
    /// The dragon's one heal starts at half life. After 4.53 s of the Especial clip, life rises
    /// linearly from half to full over 3.6 s: with VidaInicial 1000, 1.8 s in gives 500 + 1.8 * 500
    /// / 3.6 = 750. When the clip ends the bar hides and RecargaVida is cleared for good.
    /// </summary>
    private void DragonFun()
    {
        if (RecargaVida)
        {
            if (Vida <= VidaInicial/2 && TiempoEspecialBoss == 0)
            {
                ThisAnimation.Stop();
                ThisAnimation.Play("Especial");
                audio.pitch = 1;
                audio.clip = SonidosEnemy[3];
                audio.Play();
                FlamaDragon.SetActiveRecursively(false);
                TiempoEspecialBoss = Time.time;
                EspecialDragon = true;
                ParticulasDragon.Play();
            }
            else
            {
                if (EspecialDragon)
                {
                    if (Time.time - TiempoEspecialBoss > 4.53f)
                    {
                        if (Vida < VidaInicial)
                        {
                            Vida = VidaInicial/2 + (Time.time - (TiempoEspecialBoss + 4.53f))*VidaInicial/2/3.6f;
                            Damage(0);
                        }
                        else
                        {
                            Vida = VidaInicial;
                            Damage(0);
                        }
                    }
                    if (!ThisAnimation.IsPlaying("Especial"))
                    {
                        ParticulasDragon.Stop();
                        Energi.SendMessage("Call", false, SendMessageOptions.DontRequireReceiver);
                        FirstDamage = false;
                        RecargaVida = false;
                        EspecialDragon = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// From waypoint 1 the Grifo plays Especial once, with walking held; when it ends, Contador
    /// jumps to the start of the last segment and the routine stops for this spawn.
    /// </summary>
    private void GrifoFun()
    {
        if (Contador >= 1 && !AnimacionVueloGrifo)
        {
            ThisAnimation.Play("Especial");
            AnimacionVueloGrifo = true;
        }
        else
        {
            if (AnimacionVueloGrifo)
            {
                if (!ThisAnimation.IsPlaying("Especial"))
                {
                    AnimacionVueloGrifo = false;
                    Contador = Aux.Length - 2;
                    EspecialGrifo = false;
                }
            }
        }
    }
}
