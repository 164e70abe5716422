/*
 * One pooled component that acts in up to six ways, chosen by the Drop, Fuego, Rayo, Flechas,
 * Agujero and Info flags; Update runs the routine of each flag that is set. Every routine treats
 * Tiempo == 0 as "not started": the first frame sets up position, sprite or trigger and stamps
 * Time.time, and later frames advance by elapsed time until the routine resets Tiempo and despawns
 * or deactivates the object, so it can be reused. Start caches the pools, a sprite from the
 * LinkedSpriteManager and the CollisionTrigger. Tocado turns a dropped item into one flying to
 * RefComida and spawns an Info instance for it. Nivel and SetNivel scale visuals by level.
 */
using UnityEngine;

public class Poderes : MonoBehaviour {

	float Tiempo = 0;
	public int Comida = 0;
	Vector3 CurrentPos;
	public Vector3 Target;
	public GameObject Logic;
	Vector3 Up;
	public bool Flechas = false, Rayo = false, Fuego = false, Drop = false, Agujero = false, Info = false;
	float Distancia;
	Vector3 Velocity = new Vector3 (1, 1, 1);
	Vector3 Scala, Vecrayo, Posicion, PosicionIni;
	public int dano = 0;
	public GameObject Targets;
	public int lugar = 0;
	public Transform RefComida;
	public bool Activo = false;
	bool Tocada = false;
	/// <summary>
	/// Alpha starts at 0 so an Info sprite fades in from invisible; ShowInfo sets it back to 0 on
	/// exit.
	/// </summary>
	Color32 Transparencia = new Color32 (255, 255, 255, 0);
	CollisionTrigger ColisionEntrigger;
	bool activar = false;
	float TiempoDestruccion;
	Quaternion VistaCamara = new Quaternion (0.002538401f, 0.8849745f, -0.4656077f, 0.00482471f);
	public float Speed;
	bool Destruccion = false, once;
	public int TipoComida = 0;
	float T1, T2;
	public Transform ComidaInf;
	SpawnPool PoolUtilities, PoolPoderes;
	int IntMensaje;
	float SubtiempoFruta;
	Color32 ColorFruta = new Color32 (255, 255, 255, 255);
	bool Bajada;
	Transform ThisTransform;
	public int nivel = 0;
	public GameObject[] ObjetosxNiveles;
	public string SpriteName = string.Empty;
	public LineRenderer LineaFlecha;
	public LinkedSpriteManager Manager;
	Sprite ThisSp;
	public Vector2[] Dimencion, Posicionsprite;
	public int Ancho = 0;
	public int Alto = 0;
	public int Filas = 0, Columnas, TotalCeldas;
	public int Fps = 0, Loop = 0;
	public int TipoManager = 0;
	
	public Gif Child;
	public Transform PadreSprite;
	Gif Gif1;
	TorreColliderStay ToreeStay1;

	float Scale;
	public bool SoundFruit;
	public ManagerSelect SubSpawn;
	Poderes poderActivo;
	
	// Use this for initialization
	void Start () 
	{
		ThisTransform = transform;
		if (Drop)
		{
			// Drop keeps its starting rotation, and DropComida writes it back every frame while
			// the item moves.
			Up = ThisTransform.eulerAngles;
		}
		if (Rayo)
		{
			// Rayo caches its parent's scale and position; Atacar edits them and writes them back
			// to the parent.
			Scala = ThisTransform.parent.localScale;
			Posicion = ThisTransform.parent.position;			
		}
		PoolUtilities = PoolManager.Pools["PoolUtilities"];
		PoolPoderes = PoolManager.Pools["PoolPoderes"];
		if (Dimencion.Length > 0)
		{
			if (Manager == null)
			{
				// With no Manager assigned, takes entry TipoManager of the Managers on
				// PadreSprite's parent ManagerSelect.
				Manager = PadreSprite.parent.GetComponent<ManagerSelect> ().Managers [TipoManager];
			}
			if (Rayo)
			{
				// The Rayo sprite widens with level: Ancho 10 at nivel 2 gives 10 * 3 = 30.
				ThisSp = Manager.AddSprite (gameObject, Ancho * (1 + nivel), Alto, Posicionsprite [0], Dimencion [0]);
			} 
			else
			{
				ThisSp = Manager.AddSprite (gameObject, Ancho, Alto, Posicionsprite [0], Dimencion [0]);
			}
		}
		if (Fuego)
		{
			ColisionEntrigger = GetComponent<CollisionTrigger> ();
		}

		if (Rayo)
		{
			Gif1 = ThisTransform.parent.GetComponentInChildren<Gif> ();
			ColisionEntrigger = GetComponent<CollisionTrigger> ();
		}
		if (Agujero)
		{
			ColisionEntrigger = GetComponent<CollisionTrigger> ();
		}
		if (Drop)
		{
			RefComida = Logic.GetComponent<GameLogic> ().RefComida;
		}

		if (audio != null)
		{
			audio.volume *= GameLogic.VolumeEfectos;
		}
	}
	// Update is called once per frame
	void Update () {
		if (Drop)
		{
			if (!Tocada)
			{
				DropComida ();
			} 
			else 
			{
				// Once touched, the item glides toward RefComida; within 2 units it sends Alimento
				// with Comida, drops to y -10 and returns to PoolUtilities.
				if (Vector3.Distance (CurrentPos, RefComida.position) >= 2)
				{
					CurrentPos = Vector3.SmoothDamp (CurrentPos, RefComida.position, ref Velocity, 0.2f);
					ThisTransform.position = CurrentPos;
				} 
				else {
					Logic.SendMessage ("Alimento", Comida);

					CurrentPos.y = -10;
					ThisTransform.position = CurrentPos;
					Tocada = false;
					Manager.HideSprite (ThisSp);
					PoolUtilities.Despawn (transform);
				}
			}
		}
		if (Fuego)
		{
			// The activar gate enables the trigger on the first Update only, not every frame.
			if (!activar)
			{
				ColisionEntrigger.enabled = true;
				activar = true;
			}
			ThisTransform.position = Target;
			Explotar ();
		}
		if (Rayo)
		{
			if (!activar)
			{
				Gif1.enabled = true;
				Gif1.Activacion = true;
				ColisionEntrigger.enabled = true;
				ColisionEntrigger.Dano = dano;
				activar = true;
			}
			Atacar ();
		}
		if (Flechas)
		{
			Seguir ();
		}
		if (Agujero)
		{
			if (!activar)
			{
				ColisionEntrigger.enabled = true;
				activar = true;
			}
			Absorber ();
		}
		if (Info)
		{
			ShowInfo ();
		}
	}

	void Absorber ()
	{
		// Phases: first call stamps the time and adds a TorreColliderStay flagged Poder; after 0.1
		// s that component is destroyed once (Destruccion); once Desactivate clears Activo, every
		// collected object gets PAnegro, the list is cleared and the object deactivates.
		if (Tiempo == 0)
		{
			Tiempo = Time.time;
			if (activar)
				ColisionEntrigger.enabled = true;	
			ToreeStay1 = gameObject.AddComponent<TorreColliderStay>();
			ToreeStay1.Poder = true;
		}
		else if (Time.time - Tiempo > 0.1f &&  Destruccion == false)
		{
			Destroy(ToreeStay1);
			Destruccion = true;
		}
		else if (!Activo)
		{
			Tiempo = 0;
			for (int a = 0; a < ColisionEntrigger.Lista.Count; a++)
			{
				ColisionEntrigger.Lista[a].SendMessage("PAnegro", Activo, SendMessageOptions.DontRequireReceiver);
			}
			ColisionEntrigger.Lista.Clear ();
			ColisionEntrigger.enabled = false;
			Destruccion = false;
			gameObject.SetActiveRecursively (false);
		}
	}

	void DropComida()
	{
		if (Tiempo == 0)
		{
			audio.Play();
			Manager.ShowSprite(ThisSp);
			
			Vector3 Final = new Vector3 (150, 30, -262.23f);
			// Int Random.Range gives 10 to 19, so the landing point is that many units from Target
			// toward the fixed point Final, lifted to height 30.
			CurrentPos = Target + (Vector3.Normalize (Final - Target)*Random.Range(10,20));
			CurrentPos.y = 30;
			Tiempo = Time.time;
		}
		if (Vector3.Distance (CurrentPos, Target) >= 2)
		{
			// Target itself is moved, so from here on it holds the item's current position rather
			// than the spawn point.
			Target = Vector3.SmoothDamp (Target, CurrentPos, ref Velocity, 0.5f);
			ThisTransform.position = Target;
			ThisTransform.eulerAngles = Up;
		}
		// After 2 s the sprite blinks. Each half lasts 0.2 s because the Lerp factor is 5; at 0.1
		// s the alpha is Lerp(255, 0, 0.5) = 127.
		if (Time.time > Tiempo + 2)
		{
			if (SubtiempoFruta == 0)
			{
				SubtiempoFruta = Time.time;
			}
			else
			{
				if (!Bajada)
				{
					ColorFruta.a = (byte)Mathf.Lerp (255, 0, (Time.time - SubtiempoFruta) * 5);
					// Lerp clamps t to 1, so the alpha reaches exactly 0 and the <= 1 test is sure
					// to trip.
					if (ColorFruta.a <= 1)
					{
						Bajada = true;
						SubtiempoFruta = Time.time;
					}
				} 
				else 
				{
					ColorFruta.a = (byte)Mathf.Lerp (0, 255, (Time.time - SubtiempoFruta) * 5);
					if (ColorFruta.a >= 254)
					{
						Bajada = false;
						SubtiempoFruta = Time.time;
					}
				}
				ThisSp.SetColor(ColorFruta);
			}
		}
		// An item left untouched for 4.5 s has its blink state reset, is hidden and returns to the
		// pool.
		if (Time.time >= Tiempo + 4.5f)
		{
			CurrentPos.y = -20;
			ThisTransform.position = CurrentPos;
			Tiempo = 0;
			Bajada = false;
			ColorFruta.a = 255;
			ThisSp.SetColor(ColorFruta);
			SubtiempoFruta = 0;
			Manager.HideSprite(ThisSp);
			PoolUtilities.Despawn (transform);
		}
	}

	/// <summary>
	/// Only the first touch counts, because Tocada guards it. It sends AumentoUpgrade 10 and
	/// sumaPuntaje 50, stops the blink at full alpha, and spawns ComidaInf with TipoComida 1 and
	/// sound on. That spawn's Tiempo is set to 0 so its ShowInfo starts from the beginning.
	/// </summary>
	public void Tocado()
	{
		if (!Tocada)
		{
			IntMensaje = 10;
			Logic.SendMessage ("AumentoUpgrade", IntMensaje);
			IntMensaje = 50;
			Logic.SendMessage ("sumaPuntaje", IntMensaje);
			Tiempo = 0;
			Bajada = false;
			ColorFruta.a = 255;
			ThisSp.SetColor(ColorFruta);
			SubtiempoFruta = 0;
			// Update's touched branch starts its glide from this position.
			CurrentPos = ThisTransform.position;
			Tocada = true;
			poderActivo = SubSpawn.SpawnPoderes(ComidaInf);
			poderActivo.Target = ThisTransform.position;
			poderActivo.Tiempo = 0;
			poderActivo.SoundFruit = true;
			poderActivo.TipoComida = 1;
		} 
	}

	void Explotar()
	{
		if (Tiempo == 0)
		{
			if (activar)
				ColisionEntrigger.enabled = true;
			Tiempo = Time.time;
		}
		// While Activo, damage is applied every frame. After Desactivate(false), the trigger list
		// is cleared and the object is parked at the origin.
		if (!Activo)
		{
			Tiempo = 0;
			ColisionEntrigger.Lista.Clear ();
			ColisionEntrigger.enabled = false;	
			ThisTransform.position = Vector3.zero;
		} 
		else 
		{
			RangoDamage ();
		}
	}

	void Atacar ()
	{
		if (Tiempo == 0)
		{
			if (activar)
				ColisionEntrigger.enabled = true;
			// The beam starts 225 up and 130 along z from Target. For Target (0,0,0) the distance
			// is about 259.9, so the z scale is about 11.8. The midpoint (0,112.5,65) is then
			// pulled back 10 to (0,112.5,55).
			PosicionIni = Target;
			PosicionIni.y = 225;
			PosicionIni.z += 130;
			Distancia = Vector3.Distance (PosicionIni, Target);
			Scala.z = Distancia / 22;
			ThisTransform.parent.localScale = Scala;
			Vecrayo = Target - PosicionIni;
			Vecrayo /= 2;
			Posicion = PosicionIni + Vecrayo;
			ThisTransform.parent.rotation = VistaCamara;
			// Scale is 75 at level 0 and grows 20% per level, so nivel 2 gives 105. It is sent to
			// ComidaInf.
			Scale = 75 * (1 + nivel*0.2f);
			ComidaInf.SendMessage("SetScaleR", Scale);
			ThisTransform.parent.position = Posicion + Vector3.back * 10;
			Tiempo = Time.time;
		}
		// After 0.75 s the ray resets and its parent despawns. Clearing activar makes the next
		// spawn re-enable Gif1 and the trigger.
		if (Time.time > Tiempo + 0.75f)
		{
			ThisTransform.parent.localPosition = Vector3.zero;
			Tiempo = 0;
			activar = false;
			ColisionEntrigger.Lista.Clear ();
			ColisionEntrigger.enabled = false;
			Child.DesSprite();
			PoolPoderes.Despawn (ThisTransform.parent);
		}
	}

	void Seguir ()
	{
		if (Tiempo == 0)
		{
			CurrentPos.x = Random.Range(-50,416);
			CurrentPos.y = 200;
			CurrentPos.z = Random.Range (50,-330);
			ThisTransform.position = CurrentPos;
			// Flight time plus a stagger per lugar: distance 300, Speed 100 and lugar 2 give 3.2
			// s.
			TiempoDestruccion = Vector3.Distance (CurrentPos, Targets.transform.position) / Speed + (lugar * 0.1f);
			Tiempo = Time.time;
		} 
		else if (Time.time > Tiempo + (lugar*0.1f))
		{
			if (!once && Time.time > (Tiempo + (lugar*0.12f)))
			{
				audio.Play();
				once = true;
			}
			if (Time.time - Tiempo < TiempoDestruccion - 0.01f)
			{
				ThisTransform.position += ThisTransform.forward * Speed * Time.deltaTime;
				// Re-aiming at Targets every frame makes the arrow home in.
				ThisTransform.forward = Targets.transform.position - ThisTransform.position;
			}
			else 
			{
				once = false;
				CurrentPos.y = -20;
				transform.position = CurrentPos;
				Tiempo = 0;
				// Integer division: dano 800 at nivel 2 sends 800 / 200 = 4.
				Targets.SendMessage("Envenenar", dano/(100*(4-nivel)), SendMessageOptions.DontRequireReceiver);
				Targets.SendMessage("DamagePoder", dano, SendMessageOptions.DontRequireReceiver);
				PoolPoderes.Despawn (transform);
			}
			
		}
	}

	/// <summary>
	/// Explotar and Absorber read Activo to know when to end.
	/// </summary>
	public void Desactivate(bool Estado)
	{
		Activo = Estado;
	}

	void RangoDamage ()
	{
		for (int a = 0; a < ColisionEntrigger.Lista.Count; a++)
		{
			if (Fuego)
			{
				// Integer division: dano 100 sends Quemar 4.
				ColisionEntrigger.Lista[a].SendMessage("Quemar", dano / 25, SendMessageOptions.DontRequireReceiver);
				ColisionEntrigger.Lista[a].SendMessage("DamagePoder", dano, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	void ShowInfo ()
	{
		if (Tiempo == 0)
		{
			if (audio != null && SoundFruit)
			{
				audio.Play ();
			}
			// TipoComida picks the UV rectangle from Posicionsprite and Dimencion, and 3 keeps the
			// current UVs. Type 2 is drawn twice as large and placed 40 up and 20 back instead of
			// 20 up.
			if (TipoComida != 3)
			{
				ThisSp.lowerLeftUV = Posicionsprite [TipoComida];
				ThisSp.uvDimensions = Dimencion [TipoComida];
			}
			if (TipoComida == 2)
			{
				ThisSp.SetSizeXY(Ancho*2, Alto*2);
				Posicion = Target + Vector3.up * 40 + Vector3.back * 20;
			} 
			else 
			{
				ThisSp.SetSizeXY(Ancho, Alto);
				Posicion = Target + Vector3.up * 20;
			}
			if (ThisSp.hidden)
			{
				Manager.ShowSprite(ThisSp);
			}
			
			ThisTransform.position = Posicion;
			Tiempo = Time.time;
			T1 = Time.time;
			
		}
		// Timeline: in the first second the sprite fades in (full by 0.5 s) while rising 5
		// units/s; from 1 s to 1.5 s it fades out; at 1.5 s it is hidden and despawned.
		if (Time.time - Tiempo >= 1.5f)
		{
			Posicion.y = -20;
			ThisTransform.position = Posicion;
			Tiempo = 0;
			Transparencia.a = 0;
			T1 = 0;
			T2 = 0;
			Manager.HideSprite(ThisSp);
			SoundFruit = false;
			PoolManager.Pools["PoolUtilities"].Despawn(transform);
		} 
		else if (Time.time - Tiempo >= 1f)
		{
			// T2 holds the time of the last fade-in frame, so the fade-out starts near 255 and
			// reaches 0 about 0.5 s later.
			Transparencia.a = (byte)Mathf.FloorToInt(Mathf.Lerp(255,0,(Time.time - T2)*2));
			ThisSp.SetColor(Transparencia);
			ThisTransform.position += Vector3.up * 5 * Time.deltaTime ;
		}
		else if(Time.time - Tiempo >= 0)
		{
			Transparencia.a = (byte)Mathf.FloorToInt(Mathf.Lerp(0,255,(Time.time - T1)*2));
			ThisSp.SetColor(Transparencia);
			ThisTransform.position += Vector3.up * 5 * Time.deltaTime;
			T2 = Time.time;
		}
	}

	/// <summary>
	/// Applies level visuals for the active mode. Agujero hides the level objects, then turns them
	/// on cumulatively, and level 3 also tints ObjetosxNiveles[4] grey. For Fuego, emission is 5 +
	/// 5n and 15 + 5n, so level 2 gives 15 and 25.
	/// </summary>
	public void Nivel(int nivelpoder)
	{
		if (Rayo)
		{
			Child.ThisSp.SetSizeXY(75 + nivelpoder*50, 250);
		}
		else if (Agujero)
		{
			ObjetosxNiveles[0].active = false;
			ObjetosxNiveles[1].active = false;
			ObjetosxNiveles[2].SetActiveRecursively(false);
			if (nivelpoder == 0)
			{
				ObjetosxNiveles[0].active = true;
			}
			else if (nivelpoder == 1)
			{
				ObjetosxNiveles[0].active = true;
				ObjetosxNiveles[1].active = true;
			}
			else if (nivelpoder == 2)
			{
				ObjetosxNiveles[0].active = true;
				ObjetosxNiveles[1].active = true;
				ObjetosxNiveles[2].SetActiveRecursively(true);
			}
			else if (nivelpoder == 3)
			{
				ObjetosxNiveles[0].active = true;
				ObjetosxNiveles[1].active = true;
				ObjetosxNiveles[2].SetActiveRecursively(true);
				ObjetosxNiveles[4].renderer.material.color = new Color32(128, 128, 128, 255);
			}
		}
		else if (Fuego)
		{
			ObjetosxNiveles[0].particleEmitter.minEmission = 5 + (nivelpoder*5);
			ObjetosxNiveles[0].particleEmitter.maxEmission = 5 + (nivelpoder*5);
			
			ObjetosxNiveles[1].particleEmitter.minEmission = 15 + (nivelpoder*5);
			ObjetosxNiveles[1].particleEmitter.maxEmission = 15 + (nivelpoder*5);
		}
		else if (Flechas)
		{
			if (nivelpoder == 0)
			{
				LineaFlecha.SetColors(Color.black, Color.black);
			}
			else if (nivelpoder == 1)
			{
				LineaFlecha.SetColors(Color.gray, Color.black);
			}
			else if (nivelpoder == 2)
			{
				LineaFlecha.SetColors(Color.white, Color.black);
			}
			else if (nivelpoder == 3)
			{
				LineaFlecha.SetColors(Color.green, Color.black);
			}
		}
	}

	/// <summary>
	/// Takes effect only while nivel is -1. After that nivel holds tipoNivel, so further calls do
	/// nothing unless tipoNivel was -1.
	/// </summary>
	public void SetNivel (int tipoNivel)
	{
		if (nivel == -1)
		{
			nivel = tipoNivel;
			Nivel(nivel);
		}
	}
}
