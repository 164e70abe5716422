/*
 * Drives a light effect in one of two modes chosen by Boss. Without Boss, the vertical texture
 * tiling of one or two cylinders ping-pongs between Minimo and Maximo once per second. Estela
 * schedules a one-off trail that pushes the first cylinder's tiling toward DistanciaEstela; after
 * it, the effect eases back and Desactivar resets it and either deactivates the object or despawns
 * it to the pool. With Boss, Update plays a timed sequence keyed by LineaTiempo while spinning the
 * first cylinder and pulsing two lights. Tamano sets the cylinders' horizontal size.
 */
using UnityEngine;

public class Luz : MonoBehaviour {
	
	// Public --
	public float DistanciaEstela;
	public GameObject[] Cilindros;
	// Privados
	private bool SegundoC;
	private bool Max;
	private bool BEstela;
	private float TiempoCurrentEstela;
	/// <summary>
	/// True while the trail runs; Update then drives the first cylinder from iteradorUp instead of
	/// the ping-pong.
	/// </summary>
	private bool Activar;
	/// <summary>
	/// Set when a trail ends, so the next one-second cycle boundary calls Desactivar.
	/// </summary>
	private bool Terminar;

	//Eliminables
	public bool Pool;
	private SpawnPool PoolUtilities; 
	public GameObject Rayo;


	
	private float iteradorUp;
	
	private float Pequeno = 0.8f,
	Mediano = 1f,
	Grande = 1.3f;
	
	/// <summary>
	/// Progress from 0 to 1 through the current cycle; starting at 1 makes the first Update pick a
	/// target at once.
	/// </summary>
	private float CurrentTime = 1;
	
	private Vector2 Tiling = Vector2.zero;

	public float[] Minimo = new float[2];
	public float[] Maximo = new float[2];
	/// <summary>
	/// Target tiling per cylinder for the current cycle.
	/// </summary>
	private float[] CurrentTiling = new float[2];

	/// <summary>
	/// Tiling each cylinder had when the cycle started, the start point of the interpolation.
	/// </summary>
	private float[] T = new float[2];
	
	private Vector3 Escala = Vector3.zero;
	
	// Boss
	public bool Boss;
	private Transform ThisTransform;
	public float VelocidadMax;

	public LineRenderer[] Lineas;
	public Light[] Luces;
	public electro[] Rayos;
	/// <summary>
	/// Seconds after the boss sequence starts at which each stage begins; Update reads indices 0 to
	/// 5, and BoolTiempo gets the same length to mark each stage done.
	/// </summary>
	public float[] LineaTiempo;
	
	private Vector3 Posicion = Vector3.zero;
	private Color32 ColorSet, ColorSetLineas = new Color32(255,255,255,255);
	
	private Vector3 VectorEscala = new Vector3(1,1,1);
	
	private Vector2 Offset = Vector2.zero;
	private bool[] BoolTiempo;
	
	/// <summary>
	/// Time.time of the first Boss Update; zero means the sequence has not started.
	/// </summary>
	private float Tiempo;
	/// <summary>
	/// Start time within stages 2 and 4, reset to 0 when a stage ends so the next can reuse it.
	/// </summary>
	private float SubTiempo;
	
	public ParticleSystem Particulas;
	public Renderer Esfera;
	private Renderer Plano;
	private Quaternion targetRotation;
	
	/// <summary>
	/// Shared progress value or flag for stages 3 to 5; each stage resets it to 0 when done.
	/// </summary>
	private float str;
	
	private float T2;
	
	
	// Sonido
	private bool SonidoOnce;
	public bool BBestiario;
	
	void Start () {
		
		// Eliminables
		if (Pool) {
			// Desactivar needs this pool when Pool is set.
			PoolUtilities = PoolManager.Pools ["PoolUtilities"];
		}
		
		if(Boss) {
			ThisTransform = Cilindros[0].transform;
			BoolTiempo = new bool[LineaTiempo.Length];
			Plano = GameObject.FindGameObjectWithTag("Cortina").renderer;
			
			// Scales the boss sound by the global effects volume once at start.
			audio.volume = audio.volume * GameLogic.VolumeEfectos;
		}
		else {
			Tiling.x = 1;
			
			Tiling.y = Minimo[0];
			CurrentTiling[0] = Minimo[0];
			T[0] = 2.3F;
			
			Cilindros[0].renderer.material.mainTextureScale = Tiling;
			
			if(Cilindros.Length > 1) {
				SegundoC = true;
				Tiling.y = Minimo[1];
				CurrentTiling[1] = Minimo[1];
				T[1] = 2.3F;
				Cilindros[1].renderer.material.mainTextureScale = Tiling;
			}
		}
		
		
		
	}
	

	void Update () {
		if(!Boss) {
			if(!Activar) {
				// At each cycle end the target swaps between Maximo and Minimo and restarts from
				// the current tiling. Example: Minimo 2, Maximo 4 goes 2 to 4 over one second,
				// then back.
				if(CurrentTime >= 1F) {
					
					if(!Max) {
						CurrentTiling[0] = Maximo[0];
						CurrentTiling[1] = Maximo[1];
						Max = true;
					}
					else{
						CurrentTiling[0] = Minimo[0];
						CurrentTiling[1] = Minimo[1];
						Max = false;
					}
					
					T[0] = Cilindros[0].renderer.material.mainTextureScale.y;
					if(SegundoC)
						T[1] = Cilindros[1].renderer.material.mainTextureScale.y;
					
					CurrentTime = 0;
					
					if(Terminar)
						Desactivar();
				}
				
				//Primer cilindro
				Tiling.y = T[0] + (CurrentTiling[0] - T[0]) * CurrentTime;
				Cilindros[0].renderer.material.mainTextureScale = Tiling;
				
				//Segundo cilindro
				if(SegundoC) {
					Tiling.y = T[1] + (CurrentTiling[1] - T[1]) * CurrentTime;	
					Cilindros[1].renderer.material.mainTextureScale = Tiling;
				}
				
				CurrentTime += Time.deltaTime;
				
				// When the scheduled trail time arrives, switch to the trail branch aiming the
				// first cylinder at DistanciaEstela.
				if(BEstela && Time.time >= TiempoCurrentEstela) {
					Activar = true;
					if(BBestiario)
						audio.Play();
					CurrentTime = Time.time;
					iteradorUp = 0;
					CurrentTiling[0] = DistanciaEstela;
					T[0] = Cilindros[0].renderer.material.mainTextureScale.y;
				}
			}
			else {
				// iteradorUp grows 30 per second and is not clamped, so the tiling reaches the
				// target after about 1/30 s and keeps going. Example: start 3, target 1: at
				// iteradorUp 1 tiling is 1, the next frame below 1.
				Tiling.y = T[0] + (CurrentTiling[0] - T[0]) * iteradorUp;
				Cilindros[0].renderer.material.mainTextureScale = Tiling;
				
				iteradorUp += Time.deltaTime * 30F;
				
				
				// Once the tiling passes below DistanciaEstela, ease both cylinders toward 2.5 for
				// one cycle and hide Rayo; Terminar makes that cycle's end call Desactivar.
				if(Tiling.y < DistanciaEstela) {
					Activar = false;
					BEstela = false;
					TiempoCurrentEstela = 0;
					
					CurrentTime = 0;
					CurrentTiling[0] = 2.5F;
					T[0] = Cilindros[0].renderer.material.mainTextureScale.y;
					if(SegundoC) {
						CurrentTiling[1] = 2.5F;
						T[1] = Cilindros[1].renderer.material.mainTextureScale.y;
					}
					
					Terminar = true;
					Rayo.active = false;
					
				}
					
				
			}
		}
		else {
			// Skipped on the first Boss frame, which only records Tiempo. Spins the first cylinder
			// around Y at VelocidadMax degrees per second, raising it 100 per second up to 700
			// until stage 3 finishes, and sweeps light range between Minimo[0] and Maximo[0] every
			// 0.2 s, the second light 70 shorter.
			if(Tiempo != 0) {
				ThisTransform.eulerAngles += Vector3.up * VelocidadMax * Time.deltaTime;
				
				Luces[0].range = Mathf.Lerp(CurrentTiling[0], CurrentTiling[1], CurrentTime);
				Luces[1].range = Luces[0].range - 70;
				
				CurrentTime += Time.deltaTime * 5;
				
				if(VelocidadMax < 700 && !BoolTiempo[3])
					VelocidadMax += 100 * Time.deltaTime;
				
				if(CurrentTime >= 1) {
					CurrentTime = 0;
					
					if(!Max) {
						CurrentTiling[0] = Minimo[0];
						CurrentTiling[1] = Maximo[0];
						Max = true;
					}
					else {
						CurrentTiling[1] = Minimo[0];
						CurrentTiling[0] = Maximo[0];
						Max = false;
					}
						
				}
				
			}
			
			// Stages are tested from the latest threshold down, so each frame runs only the latest
			// stage whose LineaTiempo has passed; thresholds must ascend, and a stage unfinished
			// when the next threshold passes is no longer updated.
			if(Tiempo == 0) {
				Tiempo = Time.time;
				Plano.enabled = true;
			}
			else if(Time.time - Tiempo > LineaTiempo[5]) { // Se apagan las luces
				// First frame turns the electro components off, then both lights fade from
				// intensity 3.8 to 0 over one second.
				if(!BoolTiempo[5]) {
					if(str == 0){
						Rayos[0].enabled = false;
						Rayos[1].enabled = false;
					}
					Luces[0].intensity = Mathf.Lerp(3.8F, 0, str);
					Luces[1].intensity = Luces[0].intensity;
					
					str += Time.deltaTime;
					
					if(str >=1F) {
						BoolTiempo[5] = true;
						str = 0;
					}
				}
			}
			else if(Time.time - Tiempo > LineaTiempo[4]) { // Aparecen esferas
				// Plays particles, scrolls the sphere texture, then fades the sphere and the four
				// lines out.
				if(!BoolTiempo[4]) {
					if(SubTiempo == 0)
					{
						SubTiempo = Time.time;
						Particulas.Play();
						Offset = Esfera.material.mainTextureOffset;
						ColorSet = Esfera.material.color;
						str = 0;
					}
					else if(Time.time - SubTiempo > 0.5F) {
						
						// Scrolls 0.02 per second up to 0.397; from an offset of 0 that takes
						// about 19.9 s.
						if(Esfera.material.mainTextureOffset.y < 0.397F) {
							Offset.y += Time.deltaTime * 0.020F;
							Esfera.material.mainTextureOffset = Offset;
						}
						else {
							// Here str is only a once flag: snap the offset, stop particles and
							// start the fade clock.
							if(str == 0) {
								Offset.y = 0.397F;
								Esfera.material.mainTextureOffset = Offset;
								Particulas.Stop();
								T2 = Time.time;
								
								str = 1;
							}
							
							// Alpha falls from 200 to 0 in 1/3 s, applied to the sphere and to the
							// white colour of every line.
							ColorSet.a = (byte)Mathf.FloorToInt(Mathf.Lerp(200, 0, (Time.time - T2) * 3));
							ColorSetLineas.a = ColorSet.a;
							
							Lineas[0].SetColors(ColorSetLineas, ColorSetLineas);
							Lineas[1].SetColors(ColorSetLineas, ColorSetLineas);
							Lineas[2].SetColors(ColorSetLineas, ColorSetLineas);
							Lineas[3].SetColors(ColorSetLineas, ColorSetLineas);
							
							Esfera.material.color = ColorSet;
							
							if(ColorSet.a <= 0) {
								Esfera.enabled = false;
								BoolTiempo[4] = true;
								str = 0;
								SubTiempo = 0;
							}
						}
					}
				}
			}
			else if(Time.time - Tiempo > LineaTiempo[3]) {  // Se giran lineas
				if(!BoolTiempo[3]) {
					
					// The look direction reduces to world up, so the lines turn upward, closing 5%
					// of the remaining angle each frame for about one second.
					if(str == 0)
						targetRotation = Quaternion.LookRotation(ThisTransform.position + Vector3.up * 30 - ThisTransform.position);
					
					if(str <= 1) {
						str += Time.deltaTime;
						Lineas[0].transform.rotation = Quaternion.Lerp(Lineas[0].transform.rotation, targetRotation, 0.05f);	
						Lineas[1].transform.rotation = Quaternion.Lerp(Lineas[1].transform.rotation, targetRotation, 0.05f);
						Lineas[2].transform.rotation = Quaternion.Lerp(Lineas[2].transform.rotation, targetRotation, 0.05f);
						Lineas[3].transform.rotation = Quaternion.Lerp(Lineas[3].transform.rotation, targetRotation, 0.05f);
					}
					else if(T2 == 0) {
						Lineas[0].SetWidth(50,50);
						Lineas[1].SetWidth(50,50);
						Lineas[2].SetWidth(50,50);
						Lineas[3].SetWidth(50,50);
						
						Posicion.z = -200;
						
						Lineas[0].SetPosition(0, Posicion);
						Lineas[1].SetPosition(0, Posicion);
						Lineas[2].SetPosition(0, Posicion);
						Lineas[3].SetPosition(0, Posicion);
						
						
						Posicion.z = 570;
						
						Lineas[0].SetPosition(1, Posicion);
						Lineas[1].SetPosition(1, Posicion);
						Lineas[2].SetPosition(1, Posicion);
						Lineas[3].SetPosition(1, Posicion);
						
						Camera.mainCamera.SendMessage("Shake");
						
						ColorSet = Plano.material.color;
						
						T2 = Time.time;
					}
					else {
						Camera.mainCamera.SendMessage("Shake");
						
						// Alpha rises from 0 to 250 in 0.25 s; Lerp clamps, so it lands on exactly
						// 250 and ends the stage.
						ColorSet.a = (byte)Mathf.FloorToInt(Mathf.Lerp(0, 250, (Time.time - T2) * 4));
						Plano.material.color = ColorSet;
						
						if(ColorSet.a >= 250) {
							BoolTiempo[3] = true;
							Plano.enabled = false;
							str= 0;
							T2 = 0;
						}
					}
				}
			}
			else if(Time.time - Tiempo > LineaTiempo[2]) {  // Aparecen lineas
				if(!BoolTiempo[2]) {
					// Enables one line per second, 1 to 4 s into the stage, shaking the camera
					// each time; the longest delay is tested first so one branch fires per frame.
					if(SubTiempo == 0)
						SubTiempo = Time.time;
					else if(Time.time - SubTiempo > 4){
						Lineas[3].enabled = true;
						Camera.mainCamera.SendMessage("Shake");
						BoolTiempo[2] = true;
						SubTiempo = 0;
					}
					else if(Time.time - SubTiempo > 3) {
						if(!Lineas[2].enabled) {
							Lineas[2].enabled = true;
							Camera.mainCamera.SendMessage("Shake");
						}
					}
					else if(Time.time - SubTiempo > 2) {
						if(!Lineas[1].enabled) {
							Lineas[1].enabled = true;
							Camera.mainCamera.SendMessage("Shake");
						}
					}
					else if(Time.time - SubTiempo > 1)
						if(!Lineas[0].enabled) {
							Lineas[0].enabled = true;
							Camera.mainCamera.SendMessage("Shake");
						}
				}
			}
			else if(Time.time - Tiempo > LineaTiempo[1]) { // La Esfera se expande
				if(!BoolTiempo[1]) {
					if(transform.localScale.x < 1.5f)
						transform.localScale += VectorEscala * Time.deltaTime;
					else {
						transform.localScale = VectorEscala * 1.5f;
						Camera.mainCamera.SendMessage("Shake");
						BoolTiempo[1] = true;
					}
				}
			}
			else if(Time.time - Tiempo > LineaTiempo[0]) { // La Esfera se expande I
				if(!BoolTiempo[0]) {
					// Exact float compare: lights and electro components switch on only on a frame
					// whose x scale is exactly 0.1, before growth starts.
					if(transform.localScale.x == 0.1f) {
						Rayos[0].enabled = true;
						Rayos[1].enabled = true;
						Luces[0].enabled = true;
						Luces[1].enabled = true;
					}
						
					// Grows uniformly by 1 per second and snaps to (1,1,1); from 0.1 that takes
					// about 0.9 s.
					if(transform.localScale.x < 1)
						transform.localScale += VectorEscala * Time.deltaTime;
					else {
						transform.localScale = VectorEscala;
						Camera.mainCamera.SendMessage("Shake");
						BoolTiempo[0] = true;
					}
				}
			}
			else if(Time.time - Tiempo > 2.5F) {
				if(!SonidoOnce) {
					audio.Play();
					SonidoOnce = true;
				}
			}
			
		}
	}
	
	/// <summary>
	/// Size 1, 2 or 3 picks x and z scale 0.8, 1 or 1.3, each cylinder keeping its own y scale; any
	/// other Size reuses the x and z last set, zero before the first call.
	/// </summary>
	public void Tamano(int Size) {
		if(Size == 1) {
			Escala.x = Pequeno;
			Escala.z = Pequeno;
		}
		else if(Size == 2) {
			Escala.x = Mediano;
			Escala.z = Mediano;
		}
		else if(Size == 3) {
			Escala.x = Grande;
			Escala.z = Grande;
		}
		
		Escala.y = Cilindros[0].transform.localScale.y;
		
		Cilindros[0].transform.localScale = Escala;
		
		if(Cilindros.Length > 1) {
			Escala.y = Cilindros[1].transform.localScale.y;
			
			Cilindros[1].transform.localScale = Escala;
		}
	}
	
	/// <summary>
	/// Restores the state Start set up so the object can be reused; progress 1 forces a fresh
	/// target on the next Update. Without Pool the hierarchy is deactivated; with Pool Rayo is
	/// shown again and the transform is despawned.
	/// </summary>
	public void Desactivar() {
		Terminar = false;
		Max = false;
		
		BEstela = false;
		TiempoCurrentEstela = 0;
		
		Activar = false;
		
		CurrentTime = 1;
		
		Tiling.x = 1;
		
		Tiling.y = Minimo[0];
		CurrentTiling[0] = Minimo[0];
		T[0] = Minimo[0];
		
		Cilindros[0].renderer.material.mainTextureScale = Tiling;
		
		if(Cilindros.Length > 1) {
			SegundoC = true;
			Tiling.y = Minimo[1];
			
			CurrentTiling[1] = Minimo[1];
			T[1] = Minimo[1];
			Cilindros[1].renderer.material.mainTextureScale = Tiling;
		}
		
		if(!Pool) {
			gameObject.SetActiveRecursively(false);
		}
		else {
			Rayo.active = true;
			PoolUtilities.Despawn (transform);
		}
	}
	
	/// <summary>
	/// Schedules the trail to start TiempoEstela seconds from now; Update checks the time each
	/// frame.
	/// </summary>
	public void Estela(float TiempoEstela) {
		BEstela = true;
		TiempoCurrentEstela = Time.time + TiempoEstela;
		
	}
}
