/*
 * Runs one placed tower. TorreColliders and the short-lived TorreColliderStay fill the parallel
 * lists lista and ListaEnemies with tagged enemies in range. TorreDefensiva.Update aims at
 * lista[0], starts the Ataque clip once cont has passed, and releases ammo from SubSpawn TiempoHit
 * seconds later. LateManager runs every 0.5 s: it drops inactive enemies, checks the head target
 * during an attack and hides or shows speech labels. Its public methods cover the life cycle:
 * setters, Activacion to arm it, Upgrade, CallWild, ColorRango for range previews, and Venta or
 * Reciclar to sell it or return it to PoolTorres.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Added to Hijo for the first 0.1 s after activation, so enemies already inside the trigger, which
/// TorreColliders skipped while activar was false, get listed too; with Poder set it instead sends
/// PAnegro, Muerte and Selected to each tagged enemy staying inside.
/// </summary>
public class TorreColliderStay : MonoBehaviour {

	public TorreDefensiva Padre;
	public bool Poder=false;
	
	void OnTriggerStay(Collider Target)
	{
		if(Target.tag=="enemyH"||Target.tag=="EnemyCon")
		{
			if(!Poder){
			// The Contains check keeps each transform listed once, which the index-based removals
			// in TorreDefensiva rely on.
			if(Padre!=null && !Padre.lista.Contains(Target.transform)){
				Padre.lista.Add(Target.transform);
				Padre.ListaEnemies.Add (Target.GetComponent<Enemy>());
				Padre.ConteoEnemigos++;
			}
			}else{
				Target.SendMessage("PAnegro",true);
				Target.SendMessage("Muerte",true,SendMessageOptions.DontRequireReceiver);
				Target.SendMessage("Selected",transform.position,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

/// <summary>
/// Adds tagged enemies on enter and removes them on exit, only while the tower's activar is set;
/// exit removes from both lists by value so their indices stay aligned.
/// </summary>
public class TorreColliders : MonoBehaviour {
	
	public TorreDefensiva Padre;
	float distancia;
	public int limite;
	
	void OnTriggerEnter(Collider Target)
	{
		
			if(Padre.activar)
		if(Target.tag=="enemyH"||Target.tag=="EnemyCon")
		{
			if(!Padre.lista.Contains(Target.transform)){
				Padre.lista.Add(Target.transform);
				Padre.ListaEnemies.Add (Target.GetComponent<Enemy>());
				// ConteoEnemigos only counts entries; exits never lower it, and LateManager and
				// EstadoOleadas reset it.
				Padre.ConteoEnemigos++;
			}
		}
	}
	
void OnTriggerExit(Collider Targets)
{
		if(Padre.activar)
	if(Targets.tag=="enemyH"||Targets.tag=="EnemyCon"){
		Padre.lista.Remove(Targets.transform);
		Padre.ListaEnemies.Remove(Targets.GetComponent<Enemy>());
	}
}
}

public class TorreDefensiva : MonoBehaviour {
	
	
	/// <summary>
	/// Target order applied by OpcionesTarget: Primero picks the smallest Metros, Ultimo the
	/// largest, Fuerte the largest Vida, Debil the smallest Vida.
	/// </summary>
	public enum OpTarget{Primero,Ultimo,Fuerte,Debil};
	private Vector3	resta;
	private Quaternion rotacion;
	private float cont;
	public Transform spawn;	
	public float dano;
	private int op;
	public int tipo; 	
	public int tipoNormal;
	public int tipoWild;
	public int tipoEspecial;
	public int TipoTorre;
	/// <summary>
	/// lista and ListaEnemies are parallel: index i of each holds the same enemy, so the adds and
	/// removals made by the colliders and during attacks touch both at the same index.
	/// </summary>
	public List<Transform> lista = new List<Transform>();
	public List<Enemy> ListaEnemies = new List<Enemy>();
	public Ammo Municion;
	public bool activar;//Activa o no la torre...
	public Transform Rango;
	public Vector3 Escala;
	public Vector3 OriginalEscale;
	public float RateAmmo;
	private float BoostDamage;
	public int NivelUpgrade;
	/// <summary>
	/// 100 matches no mode handled by ColorRango, so the first ColorRango call is not skipped as a
	/// repeat; Activacion also reads this value to choose a bonus effect.
	/// </summary>
	private int TipoString = 100;
	public float[] Damage = new float[4];
	public float[] Cost = new float[3];
	public int[] Sell = new int[4];
	private bool WildActivate;
	public bool TouchMe;
	public Rect RectGameGui;
	private string Profile = string.Empty;
	private Vector3 TemporalPos = Vector3.zero;
	private Vector3 PosicionTorre = Vector3.zero;
	private Vector2 PosicionPantalla = Vector2.zero;
	private Vector3 OriginalPosCamara = Vector3.zero;
	private Vector3 OriginalPos = Vector3.zero;
	private Vector3 Pos2D;
	public Vector4 AnchoxAlto = Vector4.zero;
	private Vector2 Resolucion;
	private Transform FTouch;
	private GameObject Logic;
	private Color32 Negro = new Color32(27, 27, 27, 255);
	private GameObject MainCamera;
	private GameObject Save;
	public Board Tabla;
	public float RangoTorre;//rango de la torre
	public float distancia;
	public bool Prueba;
	private float TiempoAtaque;
	public float TiempoHit;
	public Vector3 SpawnMapa;
	public CapsuleCollider Colider;
	private Vector3 ForwardTorre;
	public bool AnimacionWild;
	public GameObject GeometriaAnimal;
	private Vector2 PosicionBase;
	public int limite;
	public bool Perro;
	public GameObject Hijo;
	private float TiempoStay;
	private bool BoolStay;
	public GUISkin GUITorre;
	public AudioSource[] ManagerSonidos;
	public AudioClip[] Sonidos;
	public Vector2 MargenLetras;
	private Vector2 Margen;
	public float WildChange;
	private float TiempoChangeWild;
	private bool BoolWild;
	public GameObject ObjetoUpgrade;
	private bool resume;
	public float VelocidadAnimacion;
	public float AltoYAncho;
	//Perrin
	private LineRenderer Estela;
	private float TiempoEstela;
	private bool ActivarEstela;
	//Dagon
	public bool Dagon;
	//Pez
	public bool Pez;
	//No blocking
	public GameObject No;
	//Frases
	public string[] Ataque;
	public string[] Idle;
	public string Especial;
	private bool ActivarSpecial;
	private Rect TextoInfo;
	private int RandomSeleccionI;
	private int RandomSeleccionA;
	public Color32 ColorEspecial;
	public int ConteoEnemigos;
	//Otros
	public GameObject Sombra;
	public bool TemporalAtaque;
	public SpawnPool PoolMuniciones;
	public SpawnPool PoolUtilities;
	public Transform[] TransformsMuniciones;
	public Transform[] TransformsUtilities;
	private int IntMensaje;
	public iGUI.iGUILabel Label;
	public Transform ExtraRango;
	public Transform ExtraPower;
	private float OriginalColider;
	private float OriginalColiderRadius;
	public Renderer RendersTorre;
	public Material[] TexturasTorre;
	public Material[] Rangos;
	private Transform ThisTransform;
	private float ZoomCamara;
	private float AumentoRango;
	public bool toruga;
	public bool AtaqueEspecial;
	public ManagerSelect SubSpawn;
	public Vector3 Subtipobala;
	//evil force
	private bool EvilTorre;
	private float Evildamage;
	private bool Destruir;
	public GameObject Box;
	private float OriginalVolumen;
	/// <summary>
	/// False from the start of an Ataque clip until the first frame after it ends; on that frame
	/// Update re-sorts the targets and drops a dead head, once.
	/// </summary>
	private bool AtaqueOnce;
	private float LateUpdateManager;
	public int RangoRandom;
	private int[] ListaComparaciones;
	private int Comparacion;
	public OpTarget TargetS;
	
	
	// Use this for initialization
	void Start () {
		
		PoolMuniciones = PoolManager.Pools["PoolMuniciones"];
		PoolUtilities = PoolManager.Pools["PoolUtilities"];
		
		// The original capsule size is kept so ColorRango can scale the collider by AumentoRango
		// and later restore it.
		OriginalColider = Colider.height;
		OriginalColiderRadius = Colider.radius;
		
		if (TipoTorre == 7) { //Torre Bananno
			GeometriaAnimal.animation["Ataque"].speed = 0.5f;
		}
		ThisTransform = transform;
		
		ForwardTorre = ThisTransform.forward;
		
		Resolucion.x = Screen.width;
		Resolucion.y = Screen.height;
		
		TextoInfo.width = 0;
		TextoInfo.height = 0;
		
			// If Actualizar has set resume, Start skips TamanoRango and the damage reset, so the
			// restored values stay.
			if (!resume) {
		TamanoRango();
		dano = Damage[NivelUpgrade];
			}
		
		// A screen height of 720 gives a square side of about 103.7 pixels; the letter margins
		// below scale with it, giving 33 and 52 when the side is 87.69.
		RectGameGui.height = Resolucion.y/6.944856f;
		RectGameGui.width = RectGameGui.height;
		
		MargenLetras.x = RectGameGui.height * 33f / 87.69f;
		MargenLetras.y = RectGameGui.height * 52f / 87.69f;
 
		ManagerSonidos[0].clip = Sonidos[0]; 
		
		//Setup Animation
		GeometriaAnimal.animation["Ataque"].speed = VelocidadAnimacion;
		// Dividing by the clip speed keeps the release at the same point of the clip: TiempoHit
		// 0.6 with speed 2 becomes 0.3 s. Start runs once per instance, so a reused pooled tower
		// does not divide again.
		TiempoHit /= VelocidadAnimacion;
		
		//Volumen General
		for (int i = 0; i < ManagerSonidos.Length ; i++) {
			ManagerSonidos[i].volume = ManagerSonidos[i].volume * GameLogic.VolumeEfectos;
		}
		// Stored after the effects-volume scaling; Reciclar restores it to undo the 20% rise made
		// by Wild.
		OriginalVolumen = ManagerSonidos[0].volume;
	}

	
	// Update is called once per frame
	void Update () {

		// Checked only while AnimacionWild is set. When the Wild clip ends, the tower turns back
		// toward SpawnMapa. Once WildChange seconds have passed since Wild started, the wild
		// material, sound, camera shake and BoolWild switch happen once.
		if (AnimacionWild) {
			if (!GeometriaAnimal.animation.IsPlaying("Wild")) {
				GeometriaAnimal.transform.LookAt(SpawnMapa);
				AnimacionWild = false;
			}
			if (!BoolWild && Time.time >= TiempoChangeWild + WildChange) {
					ManagerSonidos[1].clip = Sonidos[2];
					ManagerSonidos[1].Play();
				PoolUtilities.Spawn(TransformsUtilities[0]).position = ThisTransform.position + (Vector3.up * 20 + Vector3.back * 5);
				MainCamera.SendMessage("Shake");	
				RendersTorre.sharedMaterial = TexturasTorre[1];
				if (Perro) {
					Estela.SetColors(Color.yellow, Color.yellow);
				}
				// BoolWild selects the wild ammo prefab, and RandomAtack requires it before any
				// special attack.
				BoolWild = true;	
			}
		}
		
		if (activar)//si activar es true todo lo de abajo existe, activar por defecto es false...Yo lo activo
		{
			///Activacion
			if (op == 0) {
				
				if (Perro) {
					Estela = GetComponentInChildren<LineRenderer>();
				}
				
				// First frame after activation (op is 0 again after Venta): setting cont to now
				// lets the first attack start next frame, and the stay component picks up enemies
				// already in range.
				GeometriaAnimal.animation.enabled = true;
				GeometriaAnimal.transform.LookAt(SpawnMapa);//miradas
				cont = Time.time;//inicia el conteo de tiempo
				TiempoStay = cont;
				Hijo.AddComponent<TorreColliderStay>(); //para lo del stay.
				Hijo.GetComponent<TorreColliderStay>().Padre = this; 
				op = 1;
				
			}
			if (!BoolStay) {//Falso significa que siga evaluando lo del stay.
				// After 0.1 s the stay component is removed, so later enemies are added only by
				// TorreColliders; Reciclar clears BoolStay so a reused tower repeats this.
				if ((Time.time - TiempoStay) > 0.1f) { //Si no se presiona la torre te afuera toca destruirlo.
					Destroy(Hijo.GetComponent<TorreColliderStay>());
					BoolStay = true;
				}
			}
			
			
			
			//Si se reinicia lo del atacar en medio de una animacion como en Bananno
			if (!AnimacionWild) {
				
				
				// Runs once after each Ataque clip ends: it re-sorts targets by TargetS, clears
				// the Dagon look-at override and, unless the tower is evil, removes a dead head.
				if (!GeometriaAnimal.animation.IsPlaying("Ataque")&&!AtaqueOnce) {//Si se reinicia lo del atacar en medio de una animacion como en Bananno
					if (lista.Count > 1) {
						
						OpcionesTarget();
					}
					if (lista.Count >= 0) {
						TemporalAtaque = false;
					}
					if (!EvilTorre) {
					MuerteTarget(1);//Asegurarse de que el target en la lista tiene collider activo
					}
					AtaqueOnce = true;
				}
					
				
				
				
				// Only the horizontal direction is kept (y zeroed), so the model turns without
				// tilting; a Dagon tower keeps facing TemporalPos, where its target died
				// mid-attack, until the clip ends.
				if (lista.Count > 0) { /**si la lista es mayor a 0 apuntalo y ejecuta tu animacion mirando al mapa, ataca como normal**/
					if (!Dagon) { //si no es Dagon siempre busca el primero de la lista, si es el nomal si lo es el de la variable global
						resta = lista [0].position - ThisTransform.position; //Torre mira enemigo...
						resta.y = 0;
						GeometriaAnimal.transform.forward = resta;
					} else {
						
						if (TemporalAtaque) {
							resta = TemporalPos - ThisTransform.position;
							resta.y = 0;
							GeometriaAnimal.transform.forward = resta;
							
						} else {
							resta = lista [0].position - ThisTransform.position; //Torre mira enemigo...
							resta.y = 0;
							GeometriaAnimal.transform.forward = resta;
							
						}
						
						
					}
				}
			
			}
				
			//Todo lo de municion play 
			if (lista.Count > 0) {
				// This test is false once the head's GameObject is destroyed, and the tower then
				// plays idle.
				if (lista [0].gameObject) {//Si no hay enemigos y ammo no esta en juego, pon a la torre en idle
					
					
					// Attack cycle: once cont has passed, the Ataque clip starts and TiempoAtaque
					// is stamped; TiempoHit seconds later, while the clip still plays, one normal
					// shot or one special is released.
					if (Time.time > cont)/*ATAQUE*/ {
						
						if (!AnimacionWild && !GeometriaAnimal.animation.IsPlaying("Ataque")) {
						GeometriaAnimal.animation.Play("Ataque");
							AtaqueOnce = false;
						TiempoAtaque = Time.time;//Asigna el tiempo en que ataca a partir de ahora.
							
														
							if (!EvilTorre)
							{
							// Whether this attack is a special is rolled once, at the start of the
							// clip, and used at release time.
							AtaqueEspecial = RandomAtack();	
							}
						
						}
						
						
						
						if (lista.Count > 0 && Time.time > (TiempoAtaque + TiempoHit) && GeometriaAnimal.animation.IsPlaying("Ataque")) {
							
							//Perrin
							if(Perro && !ActivarEstela){
								ActivarEstela = true;
								
								TiempoEstela = Time.time;
								// All 8 trail points start at the emitter; the trail block near
								// the end of Update then freezes them one by one.
								for (int i = 0; i < 8; i++) {
									Estela.SetPosition(i,Estela.transform.position);
								}
								
								Estela.SetWidth(3.0f,3.0f);
							}
							
							ManagerSonidos[0].Play();

							if(!AtaqueEspecial){
								ActivarSpecial = false;
								if(!BoolWild){
									// TransformsMuniciones[0] is the normal ammo and [1] the wild
									// one; EspecialPersonaje uses [2].
									Municion = SubSpawn.Spawn(TransformsMuniciones[0]);
								}else{
									Municion = SubSpawn.Spawn(TransformsMuniciones[1]);
								}

							if (EvilTorre)
							{
								Municion.EvilAmmo = true;
								Municion.Logic = Logic;
								Municion.Damage = Evildamage;
							}else{
								Municion.Damage = dano;
							}
									
							Municion.Padre = this;
							Municion.Target = lista[0];	
							Municion.Spawn = spawn;
							 // Pushing TiempoAtaque 100 s ahead makes the release test fail for
							 // the rest of this clip, so each clip fires once; cont sets the
							 // cooldown, so a shot at 10.3 s with RateAmmo 1.5 allows the next
							 // attack after 11.8 s.
							 TiempoAtaque=TiempoAtaque+100f;
							 cont = Time.time + RateAmmo;

							}else{
								EspecialPersonaje();
								AtaqueEspecial = false;
							}
							
						
						}
					} 
					else { /*ANIMACION ENEMIGO*/
						if (!AnimacionWild && !GeometriaAnimal.animation.IsPlaying("Ataque")) {//Si el ammo no esta en juego y un animal es la torre y si no esta atacando
					
							GeometriaAnimal.animation.Play("idle");
						}
					}
					
					
					
					} else {
						if (!AnimacionWild && !GeometriaAnimal.animation.IsPlaying("Ataque")) {
						GeometriaAnimal.animation.Play("idle");
						
						}
						
				}
				
			}else {
				if (!AnimacionWild) {
					// With no targets, idle plays only while Municion holds no projectile.
					if (Municion == null) {
						GeometriaAnimal.animation.Play("idle");
					}
				}
				
				
			}
		}
		
		// Trail collapse: every 0.03 s one more point stops following the emitter, counting up
		// from index 0, so the frozen points trace its path. At 0.1 s, points 0 to 2 are frozen
		// and 3 to 7 still follow; at 0.27 s the width drops to 0 and the trail is hidden.
		if (ActivarEstela) {
			if (Time.time-TiempoEstela > 0.27f) {
				ActivarEstela = false;
				Estela.SetWidth(0f,0f);
			}else if(Time.time-TiempoEstela > 0.21f ) {
					Estela.SetPosition(7,Estela.transform.position);
			}else if(Time.time-TiempoEstela > 0.18f ) {
					
					for (int i = 6; i < 8; i++) {
						Estela.SetPosition(i,Estela.transform.position);
					}
				}else if(Time.time-TiempoEstela > 0.15f ) {
					for (int i = 5; i < 8; i++) {
						Estela.SetPosition(i,Estela.transform.position);
					}
				}else if(Time.time-TiempoEstela > 0.12f ) {
					for (int i = 4; i < 8; i++) {
						Estela.SetPosition(i,Estela.transform.position);
					}
				}else if(Time.time-TiempoEstela > 0.09f ) {
					for (int i = 3; i < 8; i++) {
						Estela.SetPosition(i,Estela.transform.position);
					}
				}else if(Time.time-TiempoEstela > 0.06f ) {
					for (int i = 2; i < 8; i++) {
						Estela.SetPosition(i,Estela.transform.position);
					}
				}else if(Time.time-TiempoEstela > 0.03f ) {
					for (int i = 1; i < 8; i++) {
						Estela.SetPosition(i,Estela.transform.position);
					}
				
			}
		}
		// Sinks the tower at 4 units per second while it is above y -10, and a click lifts it by
		// one frame at 40 units per second; once below -10 the tower is sold through Venta.
		if (Destruir) {
			if(ThisTransform.position.y > -10)
			{
				ThisTransform.position += Vector3.down*4*Time.deltaTime;
				
				if (Input.GetMouseButtonDown(0))
				{
					ThisTransform.position += Vector3.up*40*Time.deltaTime;
				}
				
			}else{
				
				Box.active = true;
				Venta();	
			}
		}
		
		LateManager();
	}
	
	private void LateManager()
	{
			// Limited to one pass per 0.5 s of game time.
			if(Time.time - LateUpdateManager > 0.5f)
			{
				LateUpdateManager = Time.time;
				
				if(Label != null && Label.enabled) //Cuando se mueve la Mensaje se apaga.
				{
			
					// The speech label is hidden once the camera has moved or zoomed away from
					// what ShowMensaje recorded, and always for an evil tower.
					if(OriginalPosCamara != MainCamera.transform.position)
					{
						Label.enabled = false;
					}else if(ZoomCamara != MainCamera.camera.fieldOfView)
					{
						Label.enabled = false;
					}
					
					if(EvilTorre)
					{
						Label.enabled = false;
					}
				}
				
				//Frases
				 
				if(ConteoEnemigos >= 3 && !ActivarSpecial)
				{
					//Ataque
					if(Randomico.RandomRange.GetNormal(0,100) < 6){
					// Reached with 3 or more counted entries when the roll is below 6; any other
					// roll resets the count, so 3 more entries are needed before the next try.
					RandomSeleccionA = Randomico.RandomRange.GetNormal(0,Ataque.Length-1);
						
						ShowMensaje( Ataque[RandomSeleccionA],Negro,0);
					}else{
						ConteoEnemigos = 0;
					}
				}	
			
			
			
			if (activar) {//si activar es true todo lo de abajo existe, activar por defecto es false...Yo lo activo
				
				if (!AnimacionWild && GeometriaAnimal.animation.IsPlaying("Ataque")) {
					if (!EvilTorre)
					{
						// Called with tipoDis 0 while the clip plays; for a Dagon tower this only
						// records where a dead head was and does not remove it.
						MuerteTarget(0);//Asegurarse de que el target en la lista tiene collider activo
					}
					
				}
				
				if (lista.Count > 0) {
					
					// Removes enemies whose GameObject has been deactivated. The same index is
					// removed from ListaEnemies so both lists stay aligned, and the index steps
					// back so the next entry is checked too. If cont is already in
					// the past, it is set to now so the tower can attack as soon as a target is
					// present.
					for (int i = 0; i < lista.Count; i++) {
						if (!lista [i].gameObject.active) {
							// Removing by value hits index i because each transform is listed only
							// once.
							lista.Remove(lista[i]);
							ListaEnemies.Remove(ListaEnemies[i]);
							i--;
							
							if (cont < Time.time) {
								cont = Time.time;
									
							}
						}
					}
					
				
				}

			}
		}
	}
	
	//Destruir torre
	public void DestruirTorre()
	{
		// The position is saved so NoDestruirTorre can put the tower back if the sinking started
		// here is cancelled.
		OriginalPos = ThisTransform.position;
		
		Box.active = false;
		Destruir = true;
	}
	
	public void NoDestruirTorre()
	{
		ThisTransform.position = OriginalPos;
		
		Box.active = true;
		Destruir = false;
	}
	
	//Random Ataque
	
	public bool RandomAtack()
	{
		// A special needs the wild phase and a roll below RangoRandom; type 42 also needs at least
		// 2 targets and type 36 at least 3, otherwise the attack stays normal.
		if (Randomico.RandomRange.GetNormal(0,99) < RangoRandom && BoolWild) 
		{
			
			if (tipoEspecial != 42 && tipoEspecial != 36) {
				ManagerSonidos[1].clip = Sonidos[4];
				PoolUtilities.Spawn(TransformsUtilities[4],ThisTransform.position,ThisTransform.rotation);
				// tipoText 1 replaces a label that is already showing.
				ShowMensaje(Especial,ColorEspecial,1);
				return true;
			}else {
				if (tipoEspecial == 42) {
					if (lista.Count > 1) {
						ManagerSonidos[1].clip = Sonidos[4];
						PoolUtilities.Spawn(TransformsUtilities[4],ThisTransform.position,ThisTransform.rotation);
						ShowMensaje(Especial,ColorEspecial,1);
						return true;
					}
				}else if (tipoEspecial == 36) {
					if (lista.Count > 2) {
						ManagerSonidos[1].clip = Sonidos[4];
						PoolUtilities.Spawn(TransformsUtilities[4],ThisTransform.position,ThisTransform.rotation);
						ShowMensaje(Especial,ColorEspecial,1);
						return true;
					}
				}
			
			}
		}
		
		return false;
		
	}
	
	public void SeteEvil()
	{
		EvilTorre = true;
	}
	
	public void SetCastillo(Transform TranCas)
	{
		lista.Clear();
		lista.Add(TranCas);
	}
	
	public void SetEvilDamage(float EDamage)
	{
		Evildamage = -1.0f; ///Aqui la damage que uno quiera
	}
	
	private void EspecialPersonaje()
	{
		// Each special spawns from TransformsMuniciones[2] and, like a normal shot, pushes
		// TiempoAtaque 100 s ahead and sets the RateAmmo cooldown. Pools are handed over only when
		// the projectile has none yet, and Municion ends up holding only the last projectile
		// spawned.
		if (tipoEspecial == 35) { //Ana Lagpatos
			Municion = SubSpawn.Spawn(TransformsMuniciones[2]);

			// Six times the current damage: dano 10 gives 60.
			Municion.Damage = dano * 6;
			
			Municion.Padre = this;
			
			if (Municion.PoolMuniciones == null) {
				Municion.PoolMuniciones = PoolMuniciones;
				Municion.PoolUtilities = PoolUtilities;
			}
			Municion.Target = lista[0];	
			Municion.Spawn = spawn;
			 TiempoAtaque=TiempoAtaque+100f;
			 cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 36) { //Dalgu Acido
			int Minimun;
			
			// Hits the first min(count, 5) targets with one projectile each: 3 listed enemies give
			// 3 shots.
			if (lista.Count < 5) {
				 Minimun = lista.Count;
			}else {
				
				 Minimun = 5;
			}
			
			for (int i = 0; i < Minimun; i++) {
				Municion = SubSpawn.Spawn(TransformsMuniciones[2]);

				Municion.Damage = dano;
				if (Municion.PoolMuniciones == null) {
					Municion.PoolMuniciones = PoolMuniciones;
					Municion.PoolUtilities = PoolUtilities;
				}
				Municion.Padre = this;
				Municion.Target = lista[i];	
				Municion.Spawn = spawn;
			}
			
			TiempoAtaque=TiempoAtaque+100f;
			cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 37) { //Blu Dangerboom
			Municion = SubSpawn.Spawn(TransformsMuniciones[2]);

			Municion.Damage = dano;
			if (Municion.PoolMuniciones == null) {
				Municion.PoolMuniciones = PoolMuniciones;
				Municion.PoolUtilities = PoolUtilities;
			}
			Municion.Padre = this;
			
			if (lista.Count > 0) {
				Municion.Target = lista[0];	
			}
			
			Municion.Spawn = spawn;
			Municion.EspecialBool = true;
			
			TiempoAtaque=TiempoAtaque+100f;
			cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 39) { //Volty Mira
			Municion = SubSpawn.Spawn(TransformsMuniciones[2]);
			Municion.Damage = dano * 2;
			if (Municion.PoolMuniciones == null) {
				Municion.PoolMuniciones = PoolMuniciones;
				Municion.PoolUtilities = PoolUtilities;
			}
			Municion.Padre = this;
			Municion.Target = lista[0];	
			Municion.Spawn = spawn;
			Municion.EspecialBool = true;
			
			TiempoAtaque = TiempoAtaque + 100.0f;
			cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 41) { //Unno Tendency Sacrifice
			Municion = SubSpawn.Spawn(TransformsMuniciones[2]);
			Municion.Damage = dano;
			if (Municion.PoolMuniciones == null) {
				Municion.PoolMuniciones = PoolMuniciones;
				Municion.PoolUtilities = PoolUtilities;
			}
			Municion.Padre = this;
			Municion.Target = lista[0];
			// FTouch is the first transform passed to ObjetoTorre.
			Municion.ObjetoTouch = FTouch;
			Municion.Spawn = spawn;
			Municion.EspecialBool = true;
			
			TiempoAtaque = TiempoAtaque + 100.0f;
			cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 42) { //Dagon Dairy
			
			int Minimun;
			
			if (lista.Count < 4) {
				 Minimun = lista.Count;
			}else {
				
				 Minimun = 4;
			}
			for (int i = 0; i < Minimun; i++) {
				Municion = SubSpawn.Spawn(TransformsMuniciones[2]);

				Municion.Damage = dano;
				if (Municion.PoolMuniciones == null) {
					Municion.PoolMuniciones = PoolMuniciones;
					Municion.PoolUtilities = PoolUtilities;
				}
				Municion.Padre = this;
				Municion.Target = lista[i];	
				
				// Chains up to 4 shots: the first starts at spawn and each later one starts at the
				// previous target, giving spawn to A, A to B and B to C for three targets.
				if (i == 0) {
					Municion.Spawn = spawn;
				}else {
					Municion.EspecialBool = true;
					Municion.Spawn = lista[i -1 ];
				}
				
				
			}
			
			TiempoAtaque=TiempoAtaque+100f;
			cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 43) { //Pupi Aires
	
			
			for (int i = 0; i < 3; i++) {
				Municion = SubSpawn.Spawn(TransformsMuniciones[2]);
				
				Municion.Damage = dano;
				if (Municion.PoolMuniciones == null) {
					Municion.PoolMuniciones = PoolMuniciones;
					Municion.PoolUtilities = PoolUtilities;
				}
				Municion.Padre = this;
				Municion.Spawn = spawn;
				Municion.EspecialBool = true;
				
				// There are always three projectiles, but only the first gets a target; tipoLaser
				// 0, 1 and -1 tell them apart.
				if (i == 0) {
					Municion.Target = lista[0];
					Municion.tipoLaser = 0;
				}else if (i == 1) {
					Municion.tipoLaser = 1;
				}else if (i == 2) {
					Municion.tipoLaser = -1;
				}
				
				
			}
			
			TiempoAtaque=TiempoAtaque+100f;
			cont = Time.time + RateAmmo;
			
		}else if (tipoEspecial == 45) { //Pez belicoso
			
			Municion = SubSpawn.Spawn(TransformsMuniciones[2]);
			Municion.Damage = dano;
			if (Municion.PoolMuniciones == null) {
				Municion.PoolMuniciones = PoolMuniciones;
				Municion.PoolUtilities = PoolUtilities;
			}
			Municion.Padre = this;
			Municion.Spawn = spawn;
			Municion.Target = lista[0];
			
			TiempoAtaque=TiempoAtaque+100f;
			cont = Time.time + RateAmmo;
			
		}
		
	}
	public void Activacion(GameObject Logica)
	{
		
		
		// Arms the tower: activar lets Update run the op 0 setup on its next frame, IntMensaje 6
		// goes to Logic as AumentoUpgrade, and a TipoString of 2 or 4 left by the last ColorRango
		// adds the matching bonus effect.
		ObjetoUpgrade.active = true;
		Rango.gameObject.renderer.enabled = false;
		activar = true;
		No.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
		ManagerSonidos[1].clip = Sonidos[1];
		ManagerSonidos[1].Play();
		
		Logic = Logica;
		
		IntMensaje = 6;
		if(TipoString == 2)
		{
		
		PoolUtilities.Spawn(ExtraPower).GetComponent<Poderes>().Target = ThisTransform.position;
		
		}else if(TipoString == 4)
		{
		
		PoolUtilities.Spawn(ExtraRango).GetComponent<Poderes>().Target = ThisTransform.position;
		
		}
		
		Logic.SendMessage("AumentoUpgrade",IntMensaje);
	
		PoolUtilities.Spawn(TransformsUtilities[3],
						ThisTransform.position + Vector3.up * 1f,
						ThisTransform.rotation);
		
	}
	
	public void SetLogic(GameObject Logica)
	{
		Logic = Logica;
	}
	
	public void TamanoRango()
	{
		// Records the current range scale and capsule size as the originals that ColorRango scales
		// from and restores.
		Escala = Rango.transform.localScale;
	

		 OriginalColider = Colider.height;
		 OriginalColiderRadius = Colider.radius;
		
		OriginalEscale = Escala;
	}
	
	public void ColorRango(int tipoR)
	{
		// Skips a repeat of the current mode, and does nothing until OriginalEscale has a non-zero
		// x.
		if(TipoString != tipoR && OriginalEscale.x != 0)
		{
			
			// Modes: 0 shows the normal range with its shadow; 1, 5 and 6 hide the range and show
			// No; 2 enlarges range and collider by AumentoRango; 4 uses the third material at the
			// original size. Any other value only reapplies Escala.
			if(tipoR == 0)
			{
				Sombra.active = true;
				Sombra.SendMessage("Call",true);
				No.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
		    	Rango.renderer.enabled = true;
				Rango.renderer.sharedMaterial = Rangos[0];
				
				TipoString = tipoR;
				Escala = OriginalEscale;
				Colider.height = OriginalColider;
				Colider.radius = OriginalColiderRadius;
		
			
			}else if(tipoR == 1 || tipoR == 5 || tipoR == 6)
			{
				Rango.renderer.enabled = false;
				No.active = true;
				No.SendMessage("Call",true);
				TipoString = tipoR;
				
				Colider.height = OriginalColider;
				Colider.radius = OriginalColiderRadius;
				
			}else if(tipoR == 2)
			{
				Sombra.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
				No.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
		    	Rango.renderer.enabled = true;
				Rango.renderer.sharedMaterial = Rangos[1];
				
				// AumentoRango comes from NivelRango: 1.25 turns a radius of 8 into 10, and the x
				// and z of the shown scale grow the same way.
				Colider.height = OriginalColider * AumentoRango;
				Colider.radius = OriginalColiderRadius * AumentoRango;
				
				TipoString = tipoR;
				Escala.x = OriginalEscale.x * AumentoRango;
				Escala.z = OriginalEscale.z * AumentoRango;
				
			}else if(tipoR == 4)
			{
				Sombra.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
				No.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
				Rango.renderer.enabled = true;
				Rango.renderer.sharedMaterial = Rangos[2];
				
				TipoString = tipoR;
				Escala = OriginalEscale;
				Colider.radius = OriginalColiderRadius;
				Colider.height = OriginalColider;
			}
			Rango.localScale = Escala;
			
	
			
				
		}
	}
	
	/***
	 * 
	 * Esta funcion revisa la vida de los enemigos entrantes, cuando muere algun enemigo,lo desaperece y
	 * revisa cual les sigue, el program pregunta por el tipo de la torre y del target de esta,
	 * es decir cuando ataquen dos torres a un target particular si algun proyectil remata antes el target
	 * automaticamente el reyecto restante busca otro target que siga.
	 */
	
	
	
	private bool MuerteTarget(int tipoDis)//determina la muerte de los enemigos y ejecuta alguna operacion con el primero de la lista
	{
		
		// Only the head of the list is checked. Non-Dagon towers remove a dead head at once. Dagon
		// towers remove it only with tipoDis 1 (after the clip); with tipoDis 0 they just store
		// its position in TemporalPos so the tower keeps aiming there. An empty list with tipoDis
		// 1 stops the attack sound and plays idle.
		if(lista.Count > 1)
		{
			if (!Dagon) {
				if (ListaEnemies[0].muerte)
				{
					lista.RemoveAt(0);
					ListaEnemies.RemoveAt(0);
					return true;
				}	
				
			}else {
				if (tipoDis == 0) {
					if (ListaEnemies[0].muerte) {
						TemporalPos = lista[0].position;
						TemporalAtaque = true;
						
					}
					
				}else {
					if (ListaEnemies[0].muerte) {
						lista.RemoveAt(0);
						ListaEnemies.RemoveAt(0);
						
					}
					
				}
				
			}
			
		}else if(lista.Count == 0)
		{
			if (!Dagon) {
				if (tipoDis == 1)
				{
					ManagerSonidos[0].Stop();
					GeometriaAnimal.animation.Play("idle");
					return false;
				}	
				
			}else {
				if (tipoDis == 1)
				{
					ManagerSonidos[0].Stop();
					GeometriaAnimal.animation.Play("idle");
					return false;
				}	
				
			}
			
			
			
		}else if(lista.Count > 0)
		{
			if (!Dagon) {
				if (ListaEnemies[0].muerte)
				{
					lista.RemoveAt(0);
					ListaEnemies.RemoveAt(0);

					return false;
				}
				
			}else {
				if (tipoDis == 0) {
					if (ListaEnemies[0].muerte) {
						TemporalPos = lista[0].position;
						TemporalAtaque = true;
						
					}
					
				}else {
					if (ListaEnemies[0].muerte) {
						lista.RemoveAt(0);
						ListaEnemies.RemoveAt(0);
						
					}
					
				}
				
			}
			
			
		}
		
		return true;
	}
	
	public void OpcionesTarget()
	{
		if (lista.Count > 1) {
			
			if (TargetS == OpTarget.Primero) {
				// Values are truncated to int, so Metros of 3.9 and 3.2 both become 3 and tie.
				ListaComparaciones = new int[lista.Count];
				
				for (int i = 0; i < lista.Count; i++) {
					ListaComparaciones[i] = (int)ListaEnemies[i].Metros;
				}
				
				 Comparacion = Mathf.Min(ListaComparaciones);
				
			}else if(TargetS == OpTarget.Ultimo)
			{
				ListaComparaciones = new int[lista.Count];

				
				for (int i = 0; i < lista.Count; i++) {
					ListaComparaciones[i] = (int)ListaEnemies[i].Metros;
				}
				
				 Comparacion = Mathf.Max(ListaComparaciones);
				
			}else if(TargetS == OpTarget.Fuerte){
				
				ListaComparaciones = new int[lista.Count];

				for (int i = 0; i < lista.Count; i++) {
					ListaComparaciones[i] = (int)ListaEnemies[i].Vida;
				}
				
				 Comparacion = Mathf.Max(ListaComparaciones);
				
			}else {
				
				
				ListaComparaciones = new int[lista.Count];
				
				for (int i = 0; i < lista.Count; i++) {
					ListaComparaciones[i] = (int)ListaEnemies[i].Vida;
				}
				
				 Comparacion = Mathf.Min(ListaComparaciones);
				
			}
			
			// Each matching index is moved to the front in turn, so with ties the last match ends
			// up first: values [5,2,2] under a minimum give C, B, A, while [5,2,7] gives B, A, C.
			// ListaComparaciones itself is not reordered.
			if (Comparacion != ListaComparaciones[0]) {
				for (int i = 0; i < ListaComparaciones.Length; i++) {
					if (Comparacion == ListaComparaciones[i]) {
						
						lista.Insert(0,lista[i]);
						lista.RemoveAt(i+1);
						ListaEnemies.Insert(0,ListaEnemies[i]);
						ListaEnemies.RemoveAt(i+1);
					}
				}
			}
		}
	}
	
	public void CallWild()
	{
		if (!BoolWild) {
			StartCoroutine("Wild");
		}
	}
	public IEnumerator Wild()
	{
		// After a 1 s delay, the Wild clip plays, the attack sound rises 20% (0.5 becomes 0.6),
		// any projectile in flight is destroyed and tipo switches to tipoWild; BoolWild itself
		// flips in Update WildChange seconds after TiempoChangeWild.
		yield return new WaitForSeconds(1f);
		AnimacionWild = true;
		
		PoolUtilities.Spawn(TransformsUtilities[2],ThisTransform.position,Quaternion.identity).
			SendMessage("Estela",WildChange);
		
		GeometriaAnimal.animation.Play("Wild");
		ManagerSonidos[0].volume += (ManagerSonidos[0].volume * 0.2f);
		
		if (Municion != null) {
			Municion.Destruir = true;
		}
		
		GeometriaAnimal.transform.forward = ForwardTorre; 
		
		WildActivate = true;
		TiempoChangeWild = Time.time;
		tipo = tipoWild;
		
		Logic.SendMessage("ClasesTorres",TipoTorre);
		// IntMensaje is 0 when the last range mode was 4, and 1 otherwise.
		if(TipoString == 4)
		{
			IntMensaje = 0;
			Logic.SendMessage("AumentoUpgrade",IntMensaje);
		}else
		
		{
			IntMensaje = 1;
			Logic.SendMessage("AumentoUpgrade",IntMensaje);
		}
		
	}
	
	//Venta de la torre
	public void Venta()
	{
			
		resume = false;
		//poner el humo feo ese	
		PoolUtilities.Spawn(TransformsUtilities[1]);		
		
		
		Rango.gameObject.renderer.enabled = true;
		dano = Damage[0];
		WildActivate = false;
		
		TouchMe = false;
		activar = false;
		op = 0;
		
		// The refund uses Sell at the current level, so it has to be sent before NivelUpgrade is
		// reset below; op 0 makes the next Activacion rerun the first-frame setup.
		Logic.SendMessage("Alimento",Sell[NivelUpgrade]);
		
	
		
		
		
		NivelUpgrade = 0;
		ObjetoUpgrade.SendMessage("Upgrade",NivelUpgrade);
		
		
		gameObject.tag = "Torre";
		BoostDamage = 0;
		tipo = tipoNormal;
		//Limpiar Listas
		lista.Clear();
		ListaEnemies.Clear();
		
		Tabla.SendMessage("QuitardeMatriz",transform);
		Logic.SendMessage("QuitarTorre",transform);
	}
	
	//Funcion de Mejora
	public void Upgrade()
	{
		ManagerSonidos[1].clip = Sonidos[3];
		ManagerSonidos[1].Play();
		
		
		// Damage uses the new level with the boost applied: Damage[2] of 20 and BoostDamage 0.25
		// give 25. The cost is charged at Cost[NivelUpgrade] after the increment.
		NivelUpgrade++;
		if (NivelUpgrade < 4) {
		PoolUtilities.Spawn(TransformsUtilities[0]).position = ThisTransform.position + (Vector3.up * 20 + Vector3.back * 5);
			if (WildActivate) {
				dano = Damage[NivelUpgrade];
			dano = dano + dano * BoostDamage;
			}else {
				dano = Damage[NivelUpgrade];
			dano = dano + dano * BoostDamage;
			}
			
			ObjetoUpgrade.SendMessage("Upgrade",NivelUpgrade);
		}
		
		Logic.SendMessage("AlimentoResta",(int)Cost[NivelUpgrade]);
	} 
	
	public void ObjetoTorre(Transform FuncTouch)
	{
		// Only the first transform passed in is kept.
		if (FTouch == null) {
			FTouch = FuncTouch;
		}
		
	}
	
	public void ObjetoTablero(Board Tablero)
	{
		Tabla = Tablero;	
	}
	
	public void Reciclar()
	{
		// Before returning to PoolTorres, this undoes the wild phase (material, Perro trail
		// colour, AumentoUpgrade 2) and the volume, and clears BoolStay so the next activation
		// adds and removes the stay component again.
		if (Municion != null) {
			Municion.SendMessage("Destruccion",SendMessageOptions.DontRequireReceiver);
			ManagerSonidos[0].Stop();
		}
		if (BoolWild) {
			
			if(Perro){
				Estela.SetColors(Color.white, Color.white);
			}
			
			IntMensaje = 2;
			Logic.SendMessage("AumentoUpgrade",IntMensaje);
			
			RendersTorre.sharedMaterial = TexturasTorre[0];
			BoolWild = false;
		}
		
		BoolStay = false;
		GeometriaAnimal.animation.Stop();
		Save.SendMessage("RestaTorres",this.gameObject);
		GeometriaAnimal.animation.enabled = false;
		ObjetoUpgrade.SendMessage("DesSprite");
		ManagerSonidos[0].volume = OriginalVolumen;
		Sombra.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
		
		PoolManager.Pools["PoolTorres"].Despawn(transform);
	}
	public void OnSpawned()
	{
		ObjetoUpgrade.active = true;
		ObjetoUpgrade.SendMessage("Show");
		Sombra.SendMessage("Call",true,SendMessageOptions.DontRequireReceiver);
	}
	 
	public void Limpiar()
	{
		// -1 matches no mode, so the next ColorRango call is not skipped as a repeat.
		TipoString = -1;
		lista.Clear();
		ListaEnemies.Clear();
		No.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
		Sombra.SendMessage("Call",false,SendMessageOptions.DontRequireReceiver);
		ObjetoUpgrade.SendMessage("DesSprite",SendMessageOptions.DontRequireReceiver);
	}
	
	public void SpawnMap(Vector3 PuntoInicio)//Posicion de inicio para la torre Mojon
	{
		SpawnMapa = PuntoInicio;
	}
	
	public void PorcentajeBoost(float Porcentaje)
	{
		BoostDamage = Porcentaje;
		dano = Damage[NivelUpgrade];
		// Damage for the current level with the percentage added: Damage 20 and 0.5 give 30.
		dano = dano + dano * BoostDamage;
	}
	public void Desactivacion()
	{
		activar = false;
	}
	
	public void SaveObject(GameObject SAveGAme)
	{
		Save= SAveGAme;
	}
	
	public void NivelRango(float Aumento)
	{
		AumentoRango = Aumento;
	}
	
	
	/********************************************************************
	 * Frases y compania
	 *******************************************************************/
	
	public void SetProfile(string Name)
	{
		Profile = Name;
		
		//toruga
		if (toruga) {
			// Each character flag puts the profile name into one fixed Idle slot.
			Idle[0] = "Good job \n" + Profile;
		}
		
		//Perrin
		if (Perro) {
			Idle[3] = Profile+",\nget ready";
			
		}
		
		if (Dagon) {
			Idle[2] = Profile + " friend!";
		}
	}
	
	public void EstadoOleadas(int NivelOleada)
	{
		// Perro rolls below 20 on every wave; other towers need NivelOleada above 0 and a roll
		// below 7. The entry count is reset either way.
		if (Perro) {
			if(Randomico.RandomRange.GetNormal(0,100) < 20)
			{
				RandomSeleccionI = Randomico.RandomRange.GetNormal(0,Idle.Length - 1);
				ShowMensaje( Idle[RandomSeleccionI],Negro,0);
			}
		}else{
		
			int Random = Randomico.RandomRange.GetNormal(0,100); 
			if (NivelOleada > 0 && Random < 7)
			{
					RandomSeleccionI = Randomico.RandomRange.GetNormal(0,Idle.Length - 1);
					ShowMensaje( Idle[RandomSeleccionI],Negro,0);
			}
		}
		ConteoEnemigos = 0;
	}
	
	public void SetCamara(GameObject CAMARA)
	{
		MainCamera = CAMARA;	
	}
	
	public void ShowMensaje(string Texto,Color ColorText,int tipoText)
	{
		
		if(!EvilTorre && Label != null)
		{
		
			// A new label is placed only when none is showing, unless tipoText is 1; the camera
			// position and field of view are saved for LateManager.
			if(!Label.enabled)
			{
				
				OriginalPosCamara = MainCamera.transform.position;
				ZoomCamara = MainCamera.camera.fieldOfView;
				
				PosicionTorre = MainCamera.camera.WorldToViewportPoint(ThisTransform.position + Vector3.back * 10);
				
				// Viewport x is mapped as (x - w/2)/(1 - w): with width 0.2, 0.5 stays 0.5 and 0.1
				// becomes 0. Unity viewport y grows upward, so y is flipped as 1 - (y + h)/(1 -
				// h); height 0.1 and y 0.4 give about 0.44.
				PosicionPantalla.x = PosicionTorre.x /(1 - Label.positionAndSize.width) - Label.positionAndSize.width/2/(1-Label.positionAndSize.width);
				PosicionPantalla.y = 1- (PosicionTorre.y /(1 - Label.positionAndSize.height) + Label.positionAndSize.height/(1 - Label.positionAndSize.height));
				
				Label.setPosition(PosicionPantalla);
				Label.label.text = Texto;
				Label.labelColor = ColorText;
				Label.gameObject.active = true;
				Label.enabled = true;
				Label.enableAnimation[0].act(Label);
				Label.onEnable[0].act(Label);
				
				
				
				
				
			}else if(tipoText == 1)
			{
				

				OriginalPosCamara = MainCamera.transform.position;
				ZoomCamara = MainCamera.camera.fieldOfView;
				
				// Same placement as above, with a 5 unit offset instead of 10.
				PosicionTorre = MainCamera.camera.WorldToViewportPoint(ThisTransform.position + Vector3.back * 5);
				
				PosicionPantalla.x = PosicionTorre.x /(1 - Label.positionAndSize.width) - Label.positionAndSize.width/2/(1-Label.positionAndSize.width);
				PosicionPantalla.y = 1- (PosicionTorre.y /(1 - Label.positionAndSize.height) + Label.positionAndSize.height/(1 - Label.positionAndSize.height));
				
				Label.setPosition(PosicionPantalla);
				Label.label.text = Texto;
				Label.labelColor = ColorText;
				Label.gameObject.active = true;
				Label.enabled = true;
				Label.enableAnimation[0].act(Label);
				Label.onEnable[0].act(Label);
				
				
			}
		}
	}
	
	public void SetMensaje(iGUI.iGUILabel label)
	{
		Label = label;
	}
	
	public void Actualizar(GameObject Logica)
	{
		// Restores a saved tower: resume makes Start skip the range capture and the damage reset,
		// level 3 restores the wild state at once, and the GUI sizes are recomputed as in Start.
		ThisTransform = transform;
		Logic = Logica;
		
		resume = true;
		
		if (NivelUpgrade  == 3) {
			BoolWild = true;
		
			
			if (Perro) {
				Estela = GetComponentInChildren<LineRenderer>();
				Estela.SetColors(Color.yellow, Color.yellow);
			}
		tipo = tipoWild;
		RendersTorre.sharedMaterial = TexturasTorre[1];
		}else {
			tipo = tipoNormal;
		}
		
		
		ObjetoUpgrade.SendMessage("Upgrade",NivelUpgrade);
		
		
		Rango.gameObject.renderer.enabled = false;
		
		
		
		ForwardTorre = ThisTransform.forward;
		
		Resolucion.x = Screen.width;
		Resolucion.y = Screen.height;
		
	
		
		RectGameGui.height = Resolucion.y/6.944856f;
		RectGameGui.width = RectGameGui.height;
		
		MargenLetras.x = RectGameGui.height * 33f / 87.69f;
		MargenLetras.y = RectGameGui.height * 52f / 87.69f;
 
		ManagerSonidos[0].clip = Sonidos[0]; 
	}
	
		
}
