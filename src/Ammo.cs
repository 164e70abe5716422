/*
 * Runs one pooled attack effect whose behaviour is set by the public flags and the integer tipo.
 * Every Update resolves an aim point and a start point, from Target and Spawn or from the fallback
 * vectors. It then runs each enabled mode. Disparar flies a shot to the target, Cortar places an
 * effect on it for a while, Rayo strikes it with a jagged line a set number of times, and Laser
 * sweeps six line renderers. Damage goes by SendMessage to the target, or to the objects gathered
 * by CollisionTrigger through RangoDamage, or to Logic when EvilAmmo is set. Each mode ends by
 * resetting its own state, clearing Padre.Municion where Padre is set, and despawning to
 * PoolMuniciones, or deactivating itself in Challenge.
 */
using UnityEngine;

public class Ammo : MonoBehaviour {
	public Transform Target;
	/// <summary>
	/// ObjeticoRt is the working aim point shared by every mode. VectorDireccion is the start of
	/// the tipo 45 descent, and in Escalar it is the frozen drift direction of the lasers.
	/// </summary>
	private Vector3 ObjeticoRt, VectorDireccion = Vector3.zero;
	public Vector3 TargetVector3 = Vector3.zero;
	private Vector3 TargerReference = Vector3.zero;
	/// <summary>
	/// Time.time when the current mode began; in Cortado, RayoFun and Escalar a value of 0 means
	/// the first frame has not run yet.
	/// </summary>
	private float Tiempo;
	public Transform Spawn;	
	public float Speed;
	private Vector3 Resta;
	public float Damage;
	public int tipo;
	public bool Disparar, Cortar, Laser, Rayo, Destruir, Challenge;
	public Transform Hijo;
	public Vector3 SpawnVector3 = Vector3.zero;
	private Vector3 SpawnReference = Vector3.zero;
	private Vector3 Vecrayo;
	private Vector3 PosicionIni;
	public int CantRayos;
	private int Contador = 0;
	public int[] GrosorLaser = new int[6];
	private float DanoXSeg = 0;
	public LineRenderer[] Lasers = new LineRenderer[6];
	/// <summary>
	/// Extra seconds a shot waits parked below the field before it is recycled; it is restored to 2
	/// on recycle and overwritten at each launch.
	/// </summary>
	private int TiempoReciclado = 2;
	private Vector3 CamaraLook;
	public TorreDefensiva Padre;
	/// <summary>
	/// 0 until a shot or bolt has done its one-time setup, then 1; it is reset to 0 before despawn
	/// so a reused instance sets up again.
	/// </summary>
	private int OP;
	public Transform Child, Child2;
	public float TiempoDestruccion = 0;
	private Vector3 NewVectorInverso = Vector3.zero;
	private float randomico;
	public bool EspecialBool, Crit;
	/// <summary>
	/// Persegir lets tipo 45 read the target once; Subir marks the climbing half of its arc;
	/// DetenerEmit makes end-of-life actions run once.
	/// </summary>
	bool Persegir = true, DetenerEmit = false, Subir = true;
	public float TiempoAtaque;
	private ParticleEmitter[] Particulaslaser;
	private float Distancia;
	private Quaternion VistaCamara = new Quaternion(0.002538401f, 0.8849745f, -0.4656077f, 0.00482471f);
	private CollisionTrigger ColisionEntrigger;
	private bool Activacion = false;
	public Color32 RefColor;
	public Renderer RefRender;
	private bool Once = false;	
	public bool ColorMaterial; //activa el material y lo liga a Ã©l
	private Vector3 PosColliderDoom;
	private BoxCollider ColliderDoom;
	public Transform ObjetoTouch;
	private GameObject SubObjetosDestruir;
	public int tipoLaser = 0;
	private float TiempoLerp = 0;
	private LineRenderer Linea;
	public SpawnPool PoolMuniciones;
	public SpawnPool PoolUtilities;
	public Transform[] TransformsMuniciones;
	private Transform ThisTransform;
	public LinkedSpriteManager Manager;
	private Sprite ThisSp;
	public string SpriteName = string.Empty;
	public Vector2[] Dimencion;
	public Vector2[] Posicionsprite;
	public int Ancho;
	public int Alto;
	public int Filas;
	public int Columnas;
	public int TotalCeldas;
	public int Fps;
	public int Loop;
	private UVAnimation Animacion = new UVAnimation();
	public int TipoManager;
	private Vector3 impact = Vector3.zero;
	public Transform PadreSprite;
	private LineRenderer LineLaser;
	private ParticleEmitter Emiter1, Emiter2;
	private LineRenderer EstelaFlecha;
	private ParticleRenderer Render1;
	private FuncionesTouch touch;
	public GameObject Logic;
	public bool EvilAmmo;

	// Use this for initialization
	void Start () {
		// Pools are looked up by name, so both pools must exist before this Start runs.
		PoolMuniciones = PoolManager.Pools["PoolMuniciones"];	
		PoolUtilities = PoolManager.Pools["PoolUtilities"];	
		ThisTransform = transform;	
		
		// Sprite setup happens only when Dimencion has entries, and it uses entry 0 of
		// Posicionsprite and Dimencion; with no Manager assigned, PadreSprite.parent must carry a
		// ManagerSelect.
		if(Dimencion.Length > 0) {
			if(SpriteName.Length > 0) {
				Animacion.loopCycles = Loop;
				Animacion.name = SpriteName;
				Animacion.SetAnim(Animacion.BuildUVAnim(Posicionsprite[0],Dimencion[0],Columnas,Filas,TotalCeldas,Fps));
			}
			if(Manager==null) {
				Manager = PadreSprite.parent.GetComponent<ManagerSelect>().Managers[TipoManager];
			}				
			ThisSp = Manager.AddSprite(gameObject,Ancho,Alto,Posicionsprite[0],Dimencion[0],true);
			ThisSp.AddAnimation(Animacion);		
		}
		
		if(Laser) {
			Particulaslaser = gameObject.GetComponentsInChildren<ParticleEmitter>();	
			LineLaser = gameObject.GetComponent<LineRenderer>();
		}
		
		if(Rayo) {
			Linea = gameObject.GetComponentInChildren<LineRenderer>();	
		}
		
		// These tipos deal area effects and need the CollisionTrigger whose Lista RangoDamage and
		// Escalar read.
		if(tipo == 5 || tipo == 9 || tipo == 11 || tipo == 37 ||
		   tipo == 38 || tipo == 40 || tipo == 41 || tipo == 43 || 
		   tipo == 45)
			ColisionEntrigger = GetComponent<CollisionTrigger>();
		
		// The Doom collider's center is cached; Cortado raises it toward y 0 and the end of the
		// effect drops it to -50.
		if(tipo == 40){ //para la muninicion doom
			ColliderDoom = GetComponent<BoxCollider>();
			PosColliderDoom = ColliderDoom.center;			
		}
		
		// The else binds to the inner if: tipos 45, 44 and 12 use Child's emitter as Emiter2,
		// tipos 6 and 36 get neither, and all others take the first child emitter.
		if(tipo!=36 && tipo!=6)
		if(tipo!=45 && tipo!=44 && tipo!=12)
			Emiter1 = gameObject.GetComponentInChildren<ParticleEmitter>();
		else
			Emiter2 = Child.GetComponent<ParticleEmitter>();
		
		if(tipo == 6 || tipo == 36)
			EstelaFlecha = GetComponentInChildren<LineRenderer>();
		
		if(tipo!=40 && tipo!=10 && tipo!=39)
			Render1 = gameObject.GetComponentInChildren<ParticleRenderer>();
		
		if(tipo == 11 || tipo == 41) //efecto de sonido
			audio.volume = GameLogic.VolumeEfectos * audio.volume;
	}
	
	// Update is called once per frame
	void Update () {		
		// With no Target transform, TargetVector3 is the aim point, which is how the sub-shots
		// spawned in RangoDamage are aimed.
		if(Target == null)
			TargerReference = TargetVector3;
		else if(tipo!=45)
			TargerReference = Target.position;
		else if(Persegir) {
			TargerReference = Target.position;
			Persegir = false; //cuando dispare no volverÃ¡ a perseguir
		}
		
		if(Spawn == null)
			SpawnReference = SpawnVector3;
		else
			SpawnReference = Spawn.position;
		
		if(!Once && ColorMaterial) {
			ThisSp.SetColor(RefColor);
			Once = true;
		}
		
		// On the first Update the Doom collider center is read again before any mode uses it.
		if(!Activacion) { //para eliminar bberrror en coliccion
			if(tipo == 40)
				PosColliderDoom = ColliderDoom.center;
			Activacion = true;
		}
		
		// The mode flags are checked independently, so every flag that is true runs this frame.
		if(Disparar)
			Disparo();
		
		if(Cortar)
			Cortado();
		
		if(Rayo)
			RayoFun();
		
		if(Laser)
			Escalar();
	}
	
	void Disparo() {		
		// First frame: place the shot at the spawn point, face the target on the flat plane,
		// record the start time and show the sprite.
		if(OP == 0) {//referencias para saber cuando disparÃ³
			ThisTransform.position = SpawnReference;
			OP = 1;
			Resta = TargerReference - ThisTransform.position;
			Resta.y = 0;
			ThisTransform.forward = Resta;
			ObjeticoRt = TargerReference;
			Tiempo = Time.time;
			if(ThisSp != null)
				Manager.ShowSprite(ThisSp);
			if(tipo!=12 && tipo != 6 && tipo != 36 && tipo!=44 && tipo!=45)
				Vecrayo = TargerReference - SpawnReference;
			if(tipo!=36 && tipo != 6)
				if(tipo!=45 && tipo!=44 && tipo!=12)
					Emiter1.emit = true;
				else
					Emiter2.emit = true;
			
			// The tipo 45 impact is the target point lifted 80 units, because Spawn plus (target
			// minus Spawn) is the target itself.
			if(tipo == 45) {
				TiempoDestruccion = 5;
				impact = Spawn.position + (TargerReference - Spawn.position) + Vector3.up*80;
			} else 
				TiempoDestruccion = Vector3.Distance(SpawnReference,TargerReference) / Speed;	
			
			if(tipo == 41 && EspecialBool == true)
				TiempoReciclado = 6;
			else
				TiempoReciclado = 1;
		}
		
		// After 0.05 s the arrow trail is stretched behind the arrow, 30 units for tipo 36 and
		// 24.5 for tipo 6.
		if(Time.time - Tiempo > 0.05f)
			if(tipo == 6 || tipo == 36)
				if(tipo == 36)
					EstelaFlecha.SetPosition(1,new Vector3(0,0,-30));
				else
					EstelaFlecha.SetPosition(1,new Vector3(0,0,-24.5f));
		
		// The flight phase lasts until 0.05 s before the computed arrival, or until Destruir is
		// set.
		if(Time.time - Tiempo < TiempoDestruccion - 0.05f && !Destruir) {
			if(tipo!=45) {			
				ThisTransform.position += transform.forward * Speed * Time.deltaTime;
				ObjeticoRt = TargerReference;
				ObjeticoRt.y = ThisTransform.position.y;
				// These four tipos keep their launch heading, while the others turn toward the
				// current aim point every frame.
				if(tipo!=6 && tipo != 36 && tipo != 5 && tipo != 37)
					ThisTransform.forward = ObjeticoRt - ThisTransform.position;
			} else {
				// In the climb, speed fades as TiempoLerp goes from 0 to 1 while the aim slides
				// from spawn to impact. The descent starts when the speed falls below a fifth of
				// the spawn-to-target distance. For example, Speed 100 and distance 200 give a
				// limit of 40, reached once TiempoLerp passes 0.6.
				if(Subir) {
					if(TiempoLerp < 1) {						
						TiempoLerp+=Time.deltaTime;
						if(TiempoLerp > 1)
							TiempoLerp = 1;
					}
					ThisTransform.position += ThisTransform.forward * (Speed * (1-TiempoLerp)) * Time.deltaTime;
					ObjeticoRt = Vector3.Lerp(Spawn.position,impact,TiempoLerp);
					ThisTransform.forward = ObjeticoRt - ThisTransform.position;
					if(Speed * (1-TiempoLerp) < Vector3.Distance(Spawn.position,TargerReference)/5) {
						Subir = false;
						TiempoLerp = 0.2f;
						VectorDireccion = TargerReference;
						VectorDireccion.y = ThisTransform.position.y;
					}
				} else {	
					// In the descent, speed grows with TiempoLerp from 0.2. Within 5 units of the
					// target, TiempoDestruccion becomes the elapsed time, so the next frame takes
					// the impact branch.
					ThisTransform.position += ThisTransform.forward * Mathf.Abs((Speed * TiempoLerp)) * Time.deltaTime;
					ObjeticoRt = Vector3.Lerp(VectorDireccion,TargerReference,TiempoLerp);
					ThisTransform.forward = ObjeticoRt - ThisTransform.position;
					TiempoLerp +=Time.deltaTime;
					if(Vector3.Distance(ThisTransform.position,TargerReference) < 5) {
						Subir = true;
						TiempoLerp = 0;
						TiempoDestruccion = Time.time - Tiempo;
					}
				}
			}
			
		} else {
			// For the area tipos the impact runs once, guarded by DetenerEmit. Tipos 12 and 44 hit
			// only the target, with Damage plus Quemar at Damage/16.
			if(tipo == 5 || tipo == 11 
			   || tipo == 12 || tipo == 37 || tipo == 38 || tipo == 41  || tipo == 44 || tipo == 45) {
				if(!DetenerEmit) {
					DetenerEmit = true;
					if(tipo!=45 && tipo!=44 && tipo!=12)
						Emiter1.emit = false;
					else
						Emiter2.emit = false;
					if(tipo!=12 && tipo!=44)
						RangoDamage();
					else if(!EvilAmmo) {
						Target.SendMessage("Damage",Damage,SendMessageOptions.DontRequireReceiver);
						Target.SendMessage("Quemar",Damage/16,SendMessageOptions.DontRequireReceiver);
					} else {
						Logic.SendMessage("Damage",(int)Damage);
					}
				}
			} else
				if(Target.gameObject.active)
				if(!EvilAmmo)
					Target.SendMessage("Damage",Damage,SendMessageOptions.DontRequireReceiver);
				else
					Logic.SendMessage("Damage",(int)Damage);
			
			// The shot is parked 50 units below ground at its last aim point until it is recycled.
			ObjeticoRt.y = -50;
			ThisTransform.position = ObjeticoRt;
			if(tipo == 6 || tipo == 36)
				EstelaFlecha.SetPosition(1,new Vector3(0,0,-4.78f));
			
			// A special tipo 41 waits its 6 s only while its frozen enemy is still active. If that
			// enemy has gone inactive, or none was recorded, the wait drops to 0.
			if(tipo == 41 && EspecialBool == true)
				if(SubObjetosDestruir != null)
				if(!SubObjetosDestruir.active) //terminar si el enemigo se murio antes
					TiempoReciclado = 0;
				else {
				} else
					TiempoReciclado = 0;
			
			// Arrows recycle at once; other shots wait flight time plus TiempoReciclado after
			// launch, for example 2 + 1 = 3 s.
			if(tipo!=6 && tipo != 36) {
				if(Time.time-Tiempo > TiempoDestruccion + TiempoReciclado) {
					// Before recycling, a special tipo 41 unfreezes the enemy if it is still
					// active and asks ObjetoTouch to remove the pin.
					if(tipo == 41 && EspecialBool == true) {
						if(SubObjetosDestruir != null)
						if(SubObjetosDestruir.active) //terminar si el enemigo se murio antes						
							SubObjetosDestruir.SendMessage("PFrezze",false,SendMessageOptions.DontRequireReceiver);						
						ObjetoTouch.SendMessage("RemoveEspecialPin",Target);
					}
					
					DetenerEmit = false;
					OP = 0;
					Destruir = false;
					Target = null;
					Persegir = true;
					if(Padre != null) {
						Padre.Municion = null;
						Padre = null;
					}
					EspecialBool = false;
					TiempoReciclado = 2;
					if(ThisSp != null) {
						Animacion.Reset();
						Manager.HideSprite(ThisSp);
					}
					PoolMuniciones.Despawn(transform);
				}
			}
			else {
				// Arrows clear Padre without a null check, so an arrow must be launched with Padre
				// set.
				OP = 0;
				Destruir = false;
				Target = null;
				Padre.Municion = null;
				Padre = null;
				if(ThisSp != null) {
					Animacion.Reset();
					Manager.HideSprite(ThisSp);
				}
				PoolMuniciones.Despawn(transform);
			}
		}		
	}
	
	void Cortado() {
		// On the first frame the hit lands at once; tipo 40 skips it and deals its poison at the
		// end instead.
		if(Tiempo == 0) {
			Tiempo = Time.time;
			ObjeticoRt = TargerReference;
			if(!Challenge) {
				if(tipo!=40) {
					if(Target.gameObject.active) {
						// Tipos 10 and 39 split the hit. For example, Damage 60 gives 30 damage
						// and 10 poison, plus 10 Condena when EspecialBool is set.
						if(tipo == 10 || tipo == 39) {
							if(!EvilAmmo) {
								Target.SendMessage("Damage",Damage/2,SendMessageOptions.DontRequireReceiver);
								Target.SendMessage("Envenenar",Damage/6,SendMessageOptions.DontRequireReceiver);
							} else
								Logic.SendMessage("Damage",(int)Damage);
							if(EspecialBool) Target.SendMessage("Condena",Damage/6,SendMessageOptions.DontRequireReceiver);
						} else {
							Render1.enabled = true;
							if(!EvilAmmo)
							Target.SendMessage("Damage",Damage,SendMessageOptions.DontRequireReceiver);
							else 
								Logic.SendMessage("Damage",(int)Damage);
						}
					}
					ObjeticoRt.y += 15;
					ThisTransform.rotation = VistaCamara;
				}
				
			} else {
				ThisTransform.rotation = VistaCamara;
			}
			
			// With a target the effect sits 20 up, 30 toward negative z and 5 along the target's
			// facing; without one it sits 15 above the aim point.
			if(Target != null)
				ThisTransform.position = ObjeticoRt + Vector3.up * 20 + Vector3.back * 30 + Target.forward * 5;
			else 
				ThisTransform.position = ObjeticoRt + Vector3.up * 15;
			
			//sprite
			if(ThisSp != null) {
				ThisSp.PlayAnim(Animacion);
				Manager.ShowSprite(ThisSp);
			}
				
		} else if(tipo == 40)
			if(PosColliderDoom.y < 0) {
				PosColliderDoom.y += 100*Time.deltaTime;
				ColliderDoom.center = PosColliderDoom;
			}		
		
		// The effect ends after TiempoAtaque seconds or once Destruir is set; tipo 40 applies its
		// area poison at that point and sinks its collider.
		if(Time.time > Tiempo + TiempoAtaque || Destruir) {
			ObjeticoRt.y = -10;
			ThisTransform.position = ObjeticoRt;
			Tiempo = 0;
			Destruir = false;			
			Target = null;
			if(Padre != null) {
				Padre.Municion = null;
				Padre = null;
			}
			if(tipo == 40) {
				RangoDamage();
				PosColliderDoom.y = -50;
				ColliderDoom.center = PosColliderDoom;
			}
			EspecialBool = false;
			if(ThisSp != null) {
				Animacion.Reset();
				Manager.HideSprite(ThisSp);
			}
			// Challenge instances are deactivated instead of being returned to the pool.
			if(!Challenge)
				PoolMuniciones.Despawn(transform);
			else
				gameObject.SetActiveRecursively(false);
		} else if(Time.time > Tiempo + 0.5f && tipo == 7) {
				Render1.enabled = false;
		}
	}
		
	void RayoFun() {
		// Tiempo returns to 0 after every strike, so this block runs per strike, while OP limits
		// the setup to once. Damage becomes 20% per strike, so Damage 50 with CantRayos 5 deals 10
		// five times.
		if(Tiempo == 0) {
			Tiempo = Time.time;
			if(OP == 0) {
				Distancia = Vector3.Distance(SpawnReference,Target.position)/4;
				Damage = Damage * 0.2f;
				randomico = Random.Range(-Distancia,Distancia);
				OP = 1;
			}
		}
		
		// The bolt bends at one and three Distancia along the spawn-to-target line, pushed
		// sideways by randomico in opposite directions.
		Resta = Target.position - SpawnReference;
		Vecrayo = SpawnReference + (Resta.normalized * Distancia) + Spawn.right * randomico;
		NewVectorInverso = SpawnReference + (Resta.normalized * Distancia*3) + Spawn.right * -randomico;
		Child.position = TargerReference + Vector3.up*15 + Vector3.back*10;
		
		// The special form arcs over the target, rising 20 and 35 units before coming down onto
		// it.
		if(!EspecialBool) {
			Linea.SetPosition(0,SpawnReference);
			Linea.SetPosition(1,Vecrayo);
			Linea.SetPosition(2,NewVectorInverso);
			Linea.SetPosition(3,TargerReference);
			Linea.SetPosition(4,TargerReference + Vector3.up * 5);
		} else {
			Linea.SetPosition(0,SpawnReference);
			Linea.SetPosition(1,SpawnReference + Vector3.up*20);
			Linea.SetPosition(2,Vecrayo + Vector3.up*35);
			Linea.SetPosition(3,TargerReference + Vector3.up*20);
			Linea.SetPosition(4,TargerReference);
		}
			
		// Every 0.1 s the bolt picks a new sideways offset and deals one strike.
		if(Time.time > Tiempo + 0.1f) {
			Tiempo = 0;
			Contador++;
			Distancia = Vector3.Distance(SpawnReference,Target.position)/4;
			randomico = Random.Range(-Distancia,Distancia);
			if(!EvilAmmo)
				Target.SendMessage("Damage",Damage,SendMessageOptions.DontRequireReceiver);
			else
				Logic.SendMessage("Damage",(int)Damage);
			
			// The bolt ends only when Contador equals CantRayos exactly, or on Destruir; it then
			// clears all five line points, signals its children and despawns.
			if(Contador == CantRayos || Destruir) {				
				Contador = 0;
				Destruir = false;
				Spawn = null;
				Target = null;
				Child2.SendMessage("Des");
				Child.SendMessage("DesSprite");
				EspecialBool = false;
				for(int i=0;i<5;i++)
					Linea.SetPosition(i, Vector3.zero);
				OP = 0;
				Padre.Municion = null;
				Padre = null;
				ThisTransform.position += Vector3.down * 100;
				PoolMuniciones.Despawn(transform);				
			}	
		}
	}
	
	void Escalar() {
		// First frame: damage becomes 2.5% per tick, and side lasers are angled 50 units per
		// tipoLaser step to the right of Spawn's facing.
		if(Tiempo == 0) {
			if(tipoLaser == 0)
				Particulaslaser[0].emit = true;
		
			Damage = Damage * 0.025f;
			LineLaser.enabled = true;
			PosicionIni = SpawnReference;
			Vector3 Obje = PosicionIni + Spawn.transform.forward*5 + Spawn.transform.right.normalized*50*tipoLaser;
			Obje.y = PosicionIni.y;
			ThisTransform.position = PosicionIni;
			ThisTransform.forward = Obje - PosicionIni;
			Tiempo = Time.time;
		} else if(Time.time > Tiempo + DanoXSeg && !DetenerEmit) {
			DanoXSeg += 0.025f;
			for(int i = 0; i<6; i++) {
				// Widths pulse by 1 per tick: normal lasers grow to 15 and restart at 7, and
				// special or tipo 43 lasers grow to 25 and restart at 10.
				if(!EspecialBool && tipo!=43) {
					if(GrosorLaser[i] < 15) {
						GrosorLaser[i] += 1;
						Lasers[i].SetWidth(GrosorLaser[i],GrosorLaser[i]);
					} else {
						GrosorLaser[i] = 7;
						Lasers[i].SetWidth(GrosorLaser[i],GrosorLaser[i]);
					}
				} else {
					if(GrosorLaser[i] < 25) {
						GrosorLaser[i] += 1;
						Lasers[i].SetWidth(GrosorLaser[i],GrosorLaser[i]);
					} else {
						GrosorLaser[i] = 10;
						Lasers[i].SetWidth(GrosorLaser[i],GrosorLaser[i]);
					}
				}
			}
			RangoDamage();
		}
		
		// After 1 s emission stops once, the six lines drift along the captured facing at 700
		// units per second, and the trigger list is emptied every frame so no more damage lands.
		if(Time.time > Tiempo + 1) {
			DanoXSeg = 0;
			if(!DetenerEmit) {
				DetenerEmit = true;
				VectorDireccion = ThisTransform.forward;
				if(tipoLaser == 0)
					Particulaslaser[0].emit = false;
				LineLaser.enabled = false;
			}
			
			for(int i = 0; i<6; i++)
				Lasers[i].transform.position += VectorDireccion * 700 * Time.deltaTime;
			
			ColisionEntrigger.Lista.Clear();
			
			// After 3 s the laser resets fully, putting the lines back at local z 0, 20 and so on
			// up to 100, then despawns.
			if(Time.time-Tiempo > 3) {
				EspecialBool = false;
				DetenerEmit = false;
				OP = 0;
				Destruir = false;
				Spawn = null;
				Target = null;
				Padre.Municion = null;
				Padre = null;
				DetenerEmit = false;
				Tiempo = 0;
				tipoLaser = 0;
				ThisTransform.position += Vector3.up*-50;
				PosicionIni = Vector3.zero;
				for(int i = 0; i < 6; i++) { //reinicar la posicion de los hijos
					PosicionIni.z = 20*i;
					Lasers[i].transform.localPosition = PosicionIni;
				}

				ColisionEntrigger.enabled = false;
				
				PoolMuniciones.Despawn(transform);
			}	
		} else {
			// During the first second the laser follows the spawn point each frame, with only a
			// 1-unit sideways step per tipoLaser.
			PosicionIni = SpawnReference;
			Vector3 Obje = PosicionIni + Spawn.transform.forward*5 + Spawn.transform.right.normalized*1*tipoLaser;
			Obje.y = PosicionIni.y;
			ThisTransform.position = PosicionIni;
			ThisTransform.forward = Obje - PosicionIni;
		}
	}
	
	void RangoDamage() {
		// A special tipo 41 freezes and pins the main target and records it, so Disparo can
		// release it before recycling.
		if(tipo == 41 && EspecialBool == true) {
			ObjetoTouch.SendMessage("AddEspecialPin",Target);
			Target.gameObject.SendMessage("PFrezze",true,SendMessageOptions.DontRequireReceiver);
			SubObjetosDestruir = Target.gameObject;
		}
		
		// Each gathered object gets poison for tipo 40, a sound and Congelar for tipos 11 and 41,
		// or damage otherwise, with tipo 45 adding Quemar at Damage/16.
		if(!EvilAmmo) {
			for(int i = 0; i<ColisionEntrigger.Lista.Count; i++) {
				if(tipo!=40) {
					if(tipo!=11 && tipo != 41) {
						ColisionEntrigger.Lista[i].SendMessage("Damage",Damage,SendMessageOptions.DontRequireReceiver);
						if(tipo == 45)
							ColisionEntrigger.Lista[i].SendMessage("Quemar",Damage/16,SendMessageOptions.DontRequireReceiver);
					} else {
						audio.Play();
						if(!EspecialBool)
							ColisionEntrigger.Lista[i].SendMessage("Congelar",(int)Damage,SendMessageOptions.DontRequireReceiver);
						else if(ColisionEntrigger.Lista[i] != Target.gameObject) //si el evento de congelamiento es especial no puede afectar al objetivo principal
							ColisionEntrigger.Lista[i].SendMessage("Congelar",(int)Damage,SendMessageOptions.DontRequireReceiver);
					}
						
				} else 
					ColisionEntrigger.Lista[i].SendMessage("Envenenar",Damage,SendMessageOptions.DontRequireReceiver);
			}
		}
		else {
			// EvilAmmo sends a single Damage to Logic instead of hitting each gathered object.
			Logic.SendMessage("Damage",(int)Damage);
		}
		
		if(tipo == 5 || tipo == 38) {
			PoolUtilities.Spawn(TransformsMuniciones[0],
				                ThisTransform.position+Vector3.up*6+Vector3.back*10,
				                VistaCamara);			
		} else if(tipo == 37) {//polvosemilla
			PoolUtilities.Spawn(TransformsMuniciones[1],
				                ThisTransform.position+Vector3.up*6+Vector3.back*10,
				                VistaCamara);	
			// A special tipo 37 throws four sub-shots at Speed 75 toward points 30 forward or back
			// and 20 left or right; each is given only vectors, so it aims at TargetVector3.
			if(EspecialBool == true) {
				Ammo ms;
				for(int i=0; i<4;i++) {
					ms = PoolMuniciones.Spawn(TransformsMuniciones[2]).GetComponent<Ammo>();
					ms.Damage = Damage;
					ms.PoolMuniciones = PoolMuniciones;
					ms.PoolUtilities = PoolUtilities;
					ms.Speed = 75;
					ms.SpawnVector3 = ThisTransform.position;
					if(i == 0) //adelante izquierda
						ms.TargetVector3 = ThisTransform.position + Vector3.forward*30 + Vector3.left*20;
					else if(i==1) //adelante derecha
						ms.TargetVector3 = ThisTransform.position + Vector3.forward*30 + Vector3.right*20;
					else if(i==2) //atras derecha
						ms.TargetVector3 = ThisTransform.position + Vector3.back*30 + Vector3.right*20;
					else if(i==3) //atras izquierda
						ms.TargetVector3 = ThisTransform.position + Vector3.back*30 + Vector3.left*20;						
				}					
			}
		} else if(tipo == 45) {
			PoolUtilities.Spawn(TransformsMuniciones[0]).position = ThisTransform.position + Vector3.up*1;
		}
			
		// Tipos 9 and 43 keep gathering targets between calls, while the others clear the list and
		// disable the trigger so each hit applies once.
		if(tipo!=9 && tipo != 43) {
			ColisionEntrigger.Lista.Clear();
			ColisionEntrigger.enabled = false;
		}		
	}
	
	/// <summary>
	/// Only tipos 8 and 9 respond, setting Destruir so the running mode ends early on its next
	/// update.
	/// </summary>
	void Destruccion() {
		if(tipo == 8 || tipo == 9)
			Destruir = true;
	}
}
