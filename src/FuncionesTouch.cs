/*
 * Turns mouse-button and touch input into game actions and camera movement, handled each frame by
 * Update. While the button is up, Update calls ResetControlState, which ends the current gesture
 * and applies whatever the press collected: spell targets, the held enemy, or the minigame chain.
 * While the button is held, Update handles the first press (enemies, frozen objects, food, pins or
 * towers), then per-frame drag work, then passes touches to CameraControl for panning, edge
 * scrolling or pinch zoom. Public methods such as Damage, PAnegro, PFrezze, TorreA and QuitarTorre
 * set the shared mode flags that Update and CameraControl read.
 */
using UnityEngine;
using System.Collections.Generic;
public class FuncionesTouch : MonoBehaviour {

	/// <summary>
	/// Stages of the two-finger gesture: a press moves to WaitingForSecondTouch, a second distinct
	/// finger moves to WaitingForMovement, and a spread change over zoomEpsilon moves to
	/// ZoomingCamera. Losing the first finger drops to WaitingForNoFingers, and only
	/// ResetControlState returns to WaitingForFirstTouch.
	/// </summary>
	private enum ControlState
	{
		WaitingForFirstTouch,
		WaitingForSecondTouch,	// waiting for another finger to turn down
		WaitingForMovement,		// waiting for a finger on either finger to move
		SlideCamera,
		ZoomingCamera,
		WaitingForNoFingers
	};
	
	private int 	touchCount;
		
	/// <summary>
	/// Loop index shared by the touch loops in Update; loops in other methods declare their own
	/// local i.
	/// </summary>
	private int i;

		
	// temporary storage for filtering touches that have move phase
	private Touch touch;
	/// <summary>
	/// Snapshot of Input.touches taken once per held frame, so every stage below indexes the same
	/// array.
	/// </summary>
	private Touch[] theseTouches;


	/// <summary>
	/// When set, a press looks for an entry of Game.Congelados within 30 units of the mapped press
	/// point.
	/// </summary>
	public bool seleccion=false;
	/// <summary>
	/// When set, a press grabs the nearest enemy, and Update sends it Selected with the world point
	/// on every held frame.
	/// </summary>
	private bool mover=false;

	/// <summary>
	/// Blocks pinch zoom and drag panning in CameraControl; edge scrolling can still run there when
	/// interfaceMarco and FueraMarco are set.
	/// </summary>
	public bool ZoomLock=false;
	public bool DobleDedo=false;


	private Touch touch0;
	private Touch touch1;
	private bool gotTouch0;
	private bool gotTouch1;
	
	
	public float zoomEpsilon;	// how much Delta Magnitude has to occur during the movement to trigger a change
	public float zoomRate;		// how fast the camera zoom vs. distance
	/// <summary>
	/// Zoom value owned by this class: pinching changes it, it is clamped to 70..CameraZoomMax, and
	/// the result is copied into Cam.zoom.
	/// </summary>
	private float zoom = 110f;

	private int[] fingerDown = new int[2]{-1,-1};	// fingerIds of the finger down, -1 means no finger is down
	private Vector2[] fingerDownPosition = new Vector2[2];
	private int[] fingerDownFrame = new int[2];	// which frame were the fingers put down on
	public Camara Cam;
	
	public bool damage=false;
	public bool Rate=false;
	public int CantDano=0;

	
	public int tipo=0;
	// 0 - Torre    1 - Comida	 2-Hielo      -1 - Amarillo

	public GameObject Logica;
	private GameLogic Game;
	private ControlState state;

	/// <summary>
	/// Enemies collected by a tipo 2 drag, each one at most once; ResetControlState hands them to
	/// Game.Crear as an array when the button is up, then empties the list.
	/// </summary>
	public List<GameObject> lista= new List<GameObject>();

	//------Flechas Torres----------

	public bool Seleccionado=false;

	public Transform Objeto;
	public Transform ObjetoTorre;
	private Vector3 Posicion;
	private int j;
	public float delta;
	private Gif TargetFlecha;
	public GameObject[] ListaAarray;
	/// <summary>
	/// Fixed rotation given to every spawned target arrow sprite.
	/// </summary>
	private Quaternion VistaCamara=new Quaternion(0.002538401f, 0.8849745f, -0.4656077f, 0.00482471f);

	//-----Torre---
	public bool Torre=false;
	public Vector3 TorreTrans=new Vector3();
	private LayerMask Interlayer;
	/// <summary>
	/// Raycast bit masks. Start inverts layerRango and layerTorre, so those two then hit every
	/// layer except the listed bits, while layerCubo is used as written.
	/// </summary>
	private LayerMask layerRango=256;
	private LayerMask layerCubo=512;
	private LayerMask layerTorre=4352;
	/// <summary>
	/// Limits tipo 0 damage to one Game.Crear per press; ResetControlState clears it.
	/// </summary>
	private bool OneTouch=false;

	//-----Marco-----
	private Vector2 Resolucion;
	/// <summary>
	/// Divisor for the edge-scroll band size; both band widths come out as screen height divided by
	/// this value.
	/// </summary>
	public float AnchoMarco;
	private Vector2 Marco;
	/// <summary>
	/// Set once a locked-zoom touch leaves the bottom band; until then, locked edge scrolling is
	/// skipped.
	/// </summary>
	public bool FueraMarco=false;

	//-----TorreSelected------
	public bool TorreTocada=false;
	private Vector2 PosicionTouch=new Vector2();
	private bool interfaceMarco=false;

	//-----CameraSpeed-----
	float CameraZoomMax;
	/// <summary>
	/// Makes ResetControlState copy Cam.zoomMax into CameraZoomMax only on its first call.
	/// </summary>
	int OP=0;




	//------Pool_ControlFlechas-----
	private SpawnPool PoolUtilities;
	public Transform SpriteFlechas;
	/// <summary>
	/// Arrow sprites spawned for tipo 2 targets; Damage with Estado false sends each of them
	/// Reciclar and clears the list.
	/// </summary>
	public List<GameObject> ObjetosTarget= new List<GameObject>();
	/// <summary>
	/// True while TransformEnemy holds pins from AddEspecialPin; RemoveEspecialPin clears it when
	/// the list empties.
	/// </summary>
	public bool BoolEspecialPin=false;
	//-----Secundary_Card*------

	public iGUICode_GenericGame Interfaz;
	public int tipoJuego=0; //0=Towers 1=Minigame
	public PadreEnemigos PadreE;
	private float Distancia=0;
	private int iterador=0;
	private int iteradoE=0;
	private float CurrentDistancia=0;	
	private float DistanciaAnt;
	private Vector3 PosicionDedo;
	/// <summary>
	/// Serves two uses. In tower mode it holds pins added by AddEspecialPin; in the minigame it
	/// holds the chain of enemy box transforms, kept index-aligned with Rayo.Targets.
	/// </summary>
	public List<Transform> TransformEnemy= new List<Transform>();

	//--------Gift--------
	public GigantTower[] Gigantes;
	public GigantTower GiganteT;

	//--------EspecialAmmo-------
	public EspecialAmmo Rayo;

	private bool Fruta;
	private bool Hielo;
	private Ray ray;
	private RaycastHit hit;

	void Start()
	{
		// PlayerPrefs.GetInt returns 0 for a missing key, so the tower mode is the default. The
		// minigame starts with selection, moving and zoom lock on, and the ray object active.
		tipoJuego=PlayerPrefs.GetInt("TipoJuego");

		if(tipoJuego==1)
		{
			seleccion=true;
			mover=true;
			damage=false;
			ZoomLock=true;
			Rayo.gameObject.SetActiveRecursively(true);
		}


		PoolUtilities=PoolManager.Pools["PoolUtilities"];
		Game= Logica.GetComponent<GameLogic>();


		// Called here so CameraZoomMax is captured from Cam before any zoom clamp uses it.
		ResetControlState();
		
		// flip around the layermask so it hits everything besides rango
		layerRango = ~layerRango;
		layerTorre=	~layerTorre;
		//--Dependencia de resolucion----
		Resolucion.x=Screen.width;
		Resolucion.y=Screen.height;
	}


	/// <summary>
	/// Activates the giant at indexGT above Game.PosicionTorreCha, swaps the challenge interface
	/// for the game interface, and stores the giant in Game.GTorre. The minigame chain release in
	/// ResetControlState calls GiganteT, so this must run before a chain of three or more is
	/// released.
	/// </summary>
	public void SetGigante(int indexGT)
	{
		GiganteT=Gigantes[indexGT];
		GiganteT.transform.parent.position=Game.PosicionTorreCha+Vector3.up*20f;
		GiganteT.transform.parent.gameObject.SetActiveRecursively(true);
		GiganteT.Set();
		
		Interfaz.containerChallenge.enabled=false;
		
		Interfaz.Pano.enabled=false;
		
		Interfaz.containerGame.enabled=true;
		
		Interfaz.TextosD[0].renderer.enabled=true;
		Game.GTorre=GiganteT;

		Interfaz.BotonesStatic[0].Show();
		Interfaz.BotonesStatic[2].Show();
		Game.AutoStart=false;
		
	}

	public void ResetControlState()
	{
		// Runs on every Update frame in which the button is up, not just once per release.
		// Branches that consume lists clear them, so their work happens once.
		if(OP==0)
		{
			CameraZoomMax=Cam.zoomMax;
			OP=1;
		}
		state = ControlState.WaitingForFirstTouch;
		fingerDown[0] = fingerDown[1] = -1;
		gotTouch0 = false;
		gotTouch1 = false;
		
		if(tipoJuego==0)
		{
			// Ends a tipo -1 drag: the held enemy is sent PAnegro false and released.
			if(Seleccionado && !damage && mover && tipo==-1)
			{
				Seleccionado=false;
				Objeto.transform.SendMessage("PAnegro",false,SendMessageOptions.DontRequireReceiver);
				Objeto=null;
			}
			
			// Release of a tipo 2 drag: the collected enemies are copied into ListaAarray and sent
			// to Game.Crear together. The list is then emptied, so later frames send nothing.
			if(tipo==2 && damage)
			{
				if(lista.Count>0)
				{
					ListaAarray= new GameObject[lista.Count];
					for(int i=0;i<lista.Count;i++)
					{
						ListaAarray[i]=lista[i];
					}
					Game.Crear(Vector3.zero, ListaAarray,false);
					lista.Clear();
					lista.Capacity=0;
				}
			}
			
			if(!TorreTocada)
			{
				ObjetoTorre=null;
			}
			
			if(damage && tipo==1)
			{
				Game.Crear(Vector3.zero, null,false);
			}
			OneTouch=false;
			FueraMarco=false;
		}
		else
		{
			// Minigame release with three or more chained enemies: each chained enemy's parent
			// gets Matar and the giant attacks. Example: 5 links selects AlagoMedio, and because
			// the count is at least 4, it adds 7500 to BonusScore and 1500 to XBonus. A chain of 3
			// selects AlagoSimple and adds no bonus.
			if(TransformEnemy.Count>2)
			{
			
				GiganteT.Atack=true;
				for(int i=0;i<TransformEnemy.Count;i++)
				{
					TransformEnemy[i].parent.SendMessage("Matar",SendMessageOptions.DontRequireReceiver);
				}
				Cam.Shake();
				
				if(TransformEnemy.Count==3 || TransformEnemy.Count==4)
				{
					Interfaz.AlagoSimple();
				}
				else if(TransformEnemy.Count==5 || TransformEnemy.Count==6)
				{
					Interfaz.AlagoMedio();
				}
				else  if(TransformEnemy.Count>=7)
				{
					Interfaz.AlagoCompleto();
				}
				
				
				if(TransformEnemy.Count>=4)
				{
					Game.BonusScore+=TransformEnemy.Count*1500;
					Game.XBonus+=TransformEnemy.Count*300;
				}
				GiganteT.AtackT();
			}
			
			// Targets and chain are cleared on every release, whether or not an attack happened.
			Rayo.Targets.Clear();
			if(Seleccionado)
			{
				Seleccionado=false;
				
					Interfaz.labelCombo.setScale(0);
				Interfaz.labelCombo.enabled=false;
			}
			
			TransformEnemy.Clear();
			Rayo.ResetA();
		}
		

	}

	
	void Update()
	{

		
		// The press itself is detected with mouse button 0 and Input.mousePosition; Input.touches
		// is used only for finger ids and the camera.
		touchCount = Input.touchCount;
		
		if(!Input.GetMouseButton(0))
		{
			
			ResetControlState();
			// While a tower is being placed and the button is up, the tower follows layerCubo hits
			// under the cursor. TorreTrans keeps the last point so the next press can drop the
			// tower there.
			if(Torre)
			{
				ray=Cam.camera.ScreenPointToRay(Input.mousePosition);

				if(Physics.Raycast(ray,out hit,400f,layerCubo))
				{

					Game.MoveTorre(hit.point,Cam.camera.orthographicSize);
					TorreTrans=hit.point;
				}
			}
		}
		else
		{
			theseTouches = Input.touches;

			// look for at least one finger to exit this state
			if(state == ControlState.WaitingForFirstTouch)
			{
				// Tower-mode first press. Selection or moving modes pick enemies or frozen
				// objects; otherwise, while playing or in the tutorial, the press picks food, pins
				// or towers, or drops a tower being placed.
				if(tipoJuego==0)
				{
					
					if(Input.GetMouseButtonDown(0))
					{
						
						if(seleccion||mover)
						{
							if(seleccion || mover)
							{
								
								if(!Seleccionado && mover)
								{
									if(PadreE.Enemigos.Count>0 && mover)
									{
										Seleccionado=true;
										
										// Cercano returns 0 when no living enemy is found, so the
										// first enemy is taken; the count check above keeps that
										// index in range.
										iteradoE=Cercano(PadreE.Enemigos,Input.mousePosition);
										
										Objeto=PadreE.Enemigos[iteradoE].transform;
										PadreE.Enemigos[iteradoE].PAnegro(true);									
									}
								}
								if(seleccion)
								{
									// RemoveAt is followed by break, so only one frozen object is
									// taken per press and no index is skipped.
									for(int i=0;i<Game.Congelados.Count;i++)
									{
										if(Vector3.Distance(Game.Congelados[i].transform.position,posicionMundo(Input.mousePosition))<=30f)
										{
											Game.Congelados[i].Selected(Vector3.zero);
											Game.Congelados.RemoveAt(i);
											break;
										}
										
									}
								}
							}
						}
						else if(Game.Playing || Interfaz.Tutorial)
						{
							if(!Torre)
							{
								// Only at the exact zoom value 111.5 does the press use the
								// screen-to-world mapping and the nearest-tower search instead of
								// raycast hits.
								if(!(Cam.zoom==111.5f))
								{
									ray=Cam.camera.ScreenPointToRay(Input.mousePosition);
									if(Physics.Raycast(ray,out hit,400f,layerTorre))
									{
										if(BoolEspecialPin)
										{
											for(int i=0;i<TransformEnemy.Count;i++)
											{
												if(Vector3.Distance(TransformEnemy[i].position,hit.point)<=40f)
												{
													
													TransformEnemy[i].SendMessage("Selected",Vector3.zero);
													RemoveEspecialPin(TransformEnemy[i]);
													
																																
													break;
													
												}
												
											}
										}
										
										// Because layerTorre was inverted in Start, the ray hits
										// anything outside those bits. The hit tag then decides
										// between food, opening a tower panel, or moving an open
										// panel's box.
										if(hit.transform.tag=="Comida")
										{
											hit.transform.SendMessage("Tocado");
										}
										else if((hit.transform.tag=="Torre" && !TorreTocada && state==ControlState.WaitingForFirstTouch)||(hit.transform.tag=="TorreW" && !TorreTocada && state==ControlState.WaitingForFirstTouch))
										{
											TorreTocada=true;
											ObjetoTorre=hit.transform.parent.transform;
											
											Interfaz.ActivarPanel(ObjetoTorre.GetComponent<TorreDefensiva>());
										}
										else if(TorreTocada)
										{
											
											// Press position as a fraction of the screen: for
											// example, (960,540) on 1920x1080 gives (0.5,0.5).
											PosicionTouch.x=Input.mousePosition.x/Resolucion.x;
											PosicionTouch.y=Input.mousePosition.y/Resolucion.y;
											Interfaz.Recuadro(PosicionTouch);
										}
										
									}
								}
								else
								{
									// Fruta and Hielo record whether food or a pin consumed this
									// press; a tower is sought only when neither did.
									Fruta=false;
									Hielo=false;
									ray=Cam.camera.ScreenPointToRay(Input.mousePosition);
									if(Physics.Raycast(ray,out hit,400f,layerTorre))
									{
									if(hit.transform.tag=="Comida")
										{
											hit.transform.SendMessage("Tocado");
											Fruta=true;
										}
									}
									
									if(BoolEspecialPin)
									{
										for(int i=0;i<TransformEnemy.Count;i++)
										{
											if(Vector3.Distance(TransformEnemy[i].position,posicionMundo(Input.mousePosition))<=40f)
											{
												
												TransformEnemy[i].SendMessage("Selected",Vector3.zero);
												RemoveEspecialPin(TransformEnemy[i]);
												Hielo=true;
												break;
												
											}
											
										}
									}
									
									if(!Fruta && !Hielo)
									{
										
										
										// CercanoT returns -1 when no tower is inside its window;
										// if a panel is open, the box is then moved to the press.
										iteradoE=CercanoT(Game.Torres,Input.mousePosition);
										if(iteradoE!=-1)
										{
											if(!TorreTocada)
											{
												TorreTocada=true;
												ObjetoTorre=Game.Torres[iteradoE].transform;
												
												Interfaz.ActivarPanel(ObjetoTorre.GetComponent<TorreDefensiva>());
											}
											else if(TorreTocada)
											{

												PosicionTouch.x=Input.mousePosition.x/Resolucion.x;
												PosicionTouch.y=Input.mousePosition.y/Resolucion.y;
												Interfaz.Recuadro(PosicionTouch);
											}
										}
										else if(TorreTocada)
										{
											PosicionTouch.x=Input.mousePosition.x/Resolucion.x;
											PosicionTouch.y=Input.mousePosition.y/Resolucion.y;
											Interfaz.Recuadro(PosicionTouch);
										}
										
									}
								}
							}
							else if(Torre)
							{
								// A press while placing drops the tower at TorreTrans, the last
								// hovered point, and unlocks zoom and edge scrolling.
								Torre=false;
								Game.TorreSeleccionada=false;
								Game.MoveTorre(TorreTrans,0);
								TorreTrans=Vector3.zero;
								interfaceMarco=false;
								ZoomLock=false;
							}
						
						}
						else if(ObjetoTorre!=null)
						{
							// Press while not playing and not in the tutorial: the stored tower
							// receives Selected.
							ObjetoTorre.transform.SendMessage("Selected",Vector3.zero,SendMessageOptions.DontRequireReceiver);
						}
						// The first finger is the touch now down; with no touches (a mouse) the
						// last Touch seen stands in. Its position is taken from the mouse.
						state = ControlState.WaitingForSecondTouch;
						fingerDown[0] = touchCount > 0 ? theseTouches[0].fingerId : touch.fingerId;
						
						fingerDownPosition[0] = Input.mousePosition;
						fingerDownFrame[0] = Time.frameCount;
					}
				}
				else
				{
					// A minigame press starts a chain only when the chain is empty, using the
					// enemy nearest the press as the first link. The state change makes this run
					// once per press.
					if(TransformEnemy.Count==0)
					{
						if(PadreE.Enemigos.Count>0)
						{
							if(Input.GetMouseButton(0))
							{
								iteradoE=Cercano(PadreE.Enemigos,Input.mousePosition);
								Rayo.Play(TransformEnemy.Count);
								// The box child goes into TransformEnemy and the enemy itself into
								// Rayo.Targets, at the same index.
								TransformEnemy.Add(PadreE.Enemigos[iteradoE].ChildrenBoxGO.transform);
								Rayo.Targets.Add(PadreE.Enemigos[iteradoE].transform);
								Seleccionado=true;
								Cam.MediumShake();
								state = ControlState.WaitingForSecondTouch;
							}
						}
					}
				}
			}
			
			
			// Held-button work runs on every held frame, including the press frame.
			if(Input.GetMouseButton(0))
			{
				
				
				ray=Cam.camera.ScreenPointToRay(Input.mousePosition);
				
				
				
				if(!Torre)
				{
					// tipo 2 uses the mask that skips the range bits, so it can hit enemies for
					// collection; other types use the inverted tower mask.
					if(tipo==2)
					{
						Interlayer=layerRango;
					}
					else
					{
						Interlayer=layerTorre;
					}
					
					if(Physics.Raycast(ray,out hit,400f,Interlayer))
					{
						
						if(Seleccionado)
						{
							
							
							
							
							if(damage)
							{
								
								// With damage armed, an enemyH hit in tipo 2 is collected once and
								// gets one spawned arrow. Other hits place damage at hit.point:
								// tipo 1 on every held frame, tipo 0 once per press through
								// OneTouch.
								if(hit.transform.tag=="enemyH")
								{
									
									if(tipo==2)
									{
										
										if(!lista.Contains(hit.transform.gameObject))
										{
										
											lista.Add(hit.transform.gameObject);
											
											
											
											TargetFlecha=((Transform)PoolUtilities.Spawn(SpriteFlechas)).GetComponent<Gif>();
											
											TargetFlecha.Target=hit.transform;
											TargetFlecha.transform.rotation=VistaCamara;
											ObjetosTarget.Add(TargetFlecha.gameObject);
											TargetFlecha=null;
										}
									}
									
								}
								else
								{
									if(tipo==1)
									{
										Game.Crear(hit.point, null,true);
									}
									else if(tipo==0 && !OneTouch)
									{
										Game.Crear(hit.point, null,false);
										OneTouch=true;
									}
									
								}
							}
							// Without mover, the selection lasts only this frame.
							if(!mover)
							{
								Seleccionado=false;
							}
						}
						
						if(tipoJuego==1)
						{
							if(hit.transform.tag=="Comida")
							{
								hit.transform.SendMessage("Tocado");
							}
							
						}
						
					}
				}
				
				// Without mover, a previously held enemy is released and sent Recalcular, unless a
				// tower panel is open.
				if(!mover)
				{
					if(Objeto!=null)
					{
						if(!TorreTocada)
						{
							Seleccionado=false;
							Objeto.transform.SendMessage("PAnegro",false,SendMessageOptions.DontRequireReceiver);
							Objeto.transform.SendMessage("Recalcular",SendMessageOptions.DontRequireReceiver);
							Objeto=null;
						}
					}
				}
				
				if(tipoJuego==0)
				{
					if(Objeto!=null)
					{
						
						// The held enemy is sent the mapped world point on every held frame.
						Objeto.transform.SendMessage("Selected",posicionMundo(Input.mousePosition),SendMessageOptions.DontRequireReceiver);
						
					}
				}
				else if(tipoJuego==1)
				{
					if(Seleccionado)
					{
						if(TransformEnemy.Count>0)
						{
							// Inactive enemies are dropped from both lists at the same index to
							// keep them aligned. After RemoveAt the index steps back, so the
							// element that shifted into slot i is checked too.
							for(int i=0;i<TransformEnemy.Count;i++)
							{
								if(!TransformEnemy[i].gameObject.active)
								{
									TransformEnemy.RemoveAt(i);
									Rayo.Targets.RemoveAt(i);
									i--;
									Rayo.ResetA();
								}
							}
							// A new link is added only if the nearest enemy's box has the same
							// name as the first link's box and is not already chained. From the
							// fifth link on, the label shows count+1: with four links, adding one
							// shows Combo + 5.
							iteradoE=Cercano(PadreE.Enemigos,Input.mousePosition);
							
							// Guards an empty enemy list, for which Cercano still returns 0.
							if(iteradoE<PadreE.Enemigos.Count)
							{
								if(TransformEnemy.Count>0 && TransformEnemy[0].name==PadreE.Enemigos[iteradoE].ChildrenBoxGO.transform.name)
								{
									if(!TransformEnemy.Contains(PadreE.Enemigos[iteradoE].ChildrenBoxGO.transform))
									{
										
										if(TransformEnemy.Count>=4)
										{
											if(!Interfaz.labelCombo.enabled)
											{
												Interfaz.labelCombo.enabled=true;
												Interfaz.labelCombo.enableAnimation[0].act(Interfaz.labelCombo);
												Interfaz.labelCombo.label.text="Enemy\nCombo + "+(TransformEnemy.Count+1);
											}
											else
											{
												Interfaz.labelCombo.label.text="Enemy\nCombo + "+(TransformEnemy.Count+1);
											}
										}
										
										Cam.MediumShake();
										Rayo.Play(TransformEnemy.Count);
										
										TransformEnemy.Add(PadreE.Enemigos[iteradoE].ChildrenBoxGO.transform);
										Rayo.Targets.Add(PadreE.Enemigos[iteradoE].transform);
									}
								}
							}
							
						}
					}
				}
			}

			

			
			// if we get one finger then just control the camera with these touches
			if(touchCount >= 1)
			{
				// With one touch, the same touch is passed as both fingers; with two or more, the
				// first two are used. This runs before the state updates below, so it sees last
				// frame's state.
				if(touchCount == 1)
				{
					CameraControl(theseTouches[0],theseTouches[0]);
				}
				else if(touchCount > 1)
				{
					CameraControl(theseTouches[0],theseTouches[1]);
				}

			}
			
			if(state == ControlState.WaitingForSecondTouch)
			{
				for (i = 0; i < touchCount; i++)
				{
					touch = theseTouches[i];
					
					if (touch.phase != TouchPhase.Canceled)
					{
						if(touchCount >= 2)
						{
							if (touch.fingerId != fingerDown[0])
							{
								state = ControlState.WaitingForMovement;
								fingerDown[1] = touch.fingerId;
								fingerDownPosition[1] = touch.position;
								fingerDownFrame[1] = Time.frameCount;
								
								break;
							}
						}
					}
				}
			}
			
			if(state == ControlState.WaitingForMovement)
			{
				for (i = 0; i < touchCount; i++)
				{
					touch = theseTouches[i];
					
					if (touch.phase == TouchPhase.Began)
					{
						if (touch.fingerId == fingerDown[0] && fingerDownFrame[0] == Time.frameCount)
						{
							touch0 = touch;
							gotTouch0 = true;
						}
						else if (touch.fingerId != fingerDown[0] && touch.fingerId != fingerDown[1])
						{
							fingerDown[1] = touch.fingerId;
							touch1 = touch;
							gotTouch1 = true;
						}
					}
					
					// Fingers are matched by fingerId rather than array position, so the pair
					// stays the same if the array order changes.
					if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Ended)
					{
						if (touch.fingerId == fingerDown[0])
						{
							touch0 = touch;
							gotTouch0 = true;
						}
						else if (touch.fingerId == fingerDown[1])
						{
							touch1 = touch;
							gotTouch1 = true;
						}
					}
				}
				// Zoom starts once the spread differs from the starting spread by more than
				// zoomEpsilon. Example: fingers that started 200 pixels apart and are now 230
				// apart give 30, which exceeds a zoomEpsilon of 20. If the first finger is not
				// found, the gesture stops until release.
				if (gotTouch0)
				{
					if (gotTouch1)
					{
						Vector2 initialvector = fingerDownPosition[1] - fingerDownPosition[0];
						Vector2 currentvector = touch1.position - touch0.position;
						if (state == ControlState.WaitingForMovement)
						{
							float deltaMagDiff = initialvector.magnitude - currentvector.magnitude;
							if (Mathf.Abs(deltaMagDiff) > zoomEpsilon)
							{
								state = ControlState.ZoomingCamera;
							}
							
						}
					}
				}
				else
				{
					state = ControlState.WaitingForNoFingers;
				}
			}
			
			if(state == ControlState.ZoomingCamera)
			{
				for (i = 0; i < touchCount; i++)
				{
					touch = theseTouches[i];
					
					
					if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Ended)
					{
						if (touch.fingerId == fingerDown[0])
						{
							touch0 = touch;
							gotTouch0 = true;
						}
						else if (touch.fingerId == fingerDown[1])
						{
							touch1 = touch;
							gotTouch1 = true;
						}
					}
				}
				// Losing the first finger ends zooming; the next release resets the state.
				if (gotTouch0)
				{
					if (gotTouch1)
					{
						CameraControl(touch0,touch1);
					}
				}
				else
				{
					state = ControlState.WaitingForNoFingers;
				}
			}
			
		}
		
		
	}
	
	// add/remove second touch control for zooming
	public void AddEspecialPin(Transform enemigo)
	{
		// Pins share TransformEnemy with the minigame chain; tower-mode presses look for pins
		// within 40 units and remove any that are touched.
		TransformEnemy.Add(enemigo);
		BoolEspecialPin=true;
	 
	}
	
	public void RemoveEspecialPin(Transform enemigo)
	{
		// Removing the last pin clears BoolEspecialPin, which stops the pin search on later
		// presses.
		TransformEnemy.Remove(enemigo);
		if(TransformEnemy.Count==0)
		{
			BoolEspecialPin=false;
		}
	}
	
	public void PFrezze(bool Estado)
	{
		
		// Zoom returns to CameraZoomMax, zoom lock and frozen-object selection follow Estado, and
		// moving is turned off in either case.
		if(Estado)
		{
			Cam.zoom=CameraZoomMax;
			
		}
		else
		{
			Cam.zoom=CameraZoomMax;
		}
		ZoomLock=Estado;
		seleccion=Estado;
		Seleccionado=false;
		mover=false;
	}
	
	public void entradaBoss()
	{
		ZoomLock=true;
		Cam.zoom=CameraZoomMax;
	}
	public void PAnegro(bool Estado)
	{
		// Sets tipo to -1 with moving and zoom lock following Estado; on release,
		// ResetControlState drops the held enemy if one is selected.
		if(Estado)
		{
			Cam.zoom=CameraZoomMax;
			
		}
		else
		{
			Cam.zoom=CameraZoomMax;
		}
		
		ZoomLock=Estado;
		mover=Estado;
		tipo=-1;
	}
	public void Damage(int dano, bool Estado,int Ocacion)
	{
		// Arms or disarms a damage action of kind Ocacion, which becomes tipo. Kinds 0 and 1 also
		// set edge scrolling and Seleccionado; kind 2 locks zoom, and disarming it recycles the
		// arrow sprites. Disarming any kind unlocks zoom.
		CantDano=dano;
		damage=Estado;
		tipo=Ocacion;
		Rate=Estado;
		if(tipo==0)
		{
			Seleccionado=Estado;
			seleccion=Estado;
			interfaceMarco=Estado;
			mover=Estado;
		}
		if(tipo==1)
		{
			Seleccionado=Estado;
			interfaceMarco=Estado;
			mover=Estado;
		}
		if(tipo==2)
		{
			Seleccionado=Estado;
			mover=Estado;
			ZoomLock=Estado;
			if(Estado)
			{
				Cam.zoom=CameraZoomMax;
			}
			else
			{
				for(int i=0;i<ObjetosTarget.Count;i++)
				{
					ObjetosTarget[i].SendMessage("Reciclar",SendMessageOptions.DontRequireReceiver);
				}
				ObjetosTarget.Clear();
				Cam.zoom=CameraZoomMax;
			}

		}
		
		if(!Estado)
		{
			ZoomLock=false;
			DobleDedo=false;
		}
	}

	void CameraControl(Touch Touch0, Touch Touch1)
	{
		// Unlocked: in ZoomingCamera the frame's spread change zooms; otherwise edge bands scroll
		// when interfaceMarco is set, and a moving touch pans unless something is selected.
		// Locked: only edge scrolling, and only after FueraMarco.
		if(!ZoomLock)
		{
			if(state==ControlState.ZoomingCamera)
			{
				// The first value is this frame's spread and the second is last frame's, found by
				// subtracting deltaPosition. Example: 300 now versus 280 before gives -20, so with
				// zoomRate 5 and deltaTime 0.02 the zoom value rises by 2.
				float oldDistance = (Touch1.position - Touch0.position).magnitude;
				float currentDistance = (Touch1.position - Touch1.deltaPosition 
					- (Touch0.position - Touch0.deltaPosition)).magnitude;
				float deltaDistance = oldDistance - currentDistance;
				
				zoom -= deltaDistance * zoomRate * Time.deltaTime;
				
				
				zoom = Mathf.Clamp(zoom, 70f, CameraZoomMax);
				Cam.zoom=zoom;
				
				if(TorreTocada)
				{
					PosicionTouch.x=-Touch0.position.x/Screen.width;
					PosicionTouch.y=Touch0.position.y/Screen.height;
					Interfaz.Recuadro(PosicionTouch);
				}		
			}
			else
			{
				if(interfaceMarco)
				{
					// Example: on 1920x1080 with AnchoMarco 10, Marco.y is 108 and Marco.x is
					// 1920/(1.777*10), also about 108.
					Marco.y=Resolucion.y/AnchoMarco;
					Marco.x=Resolucion.x/(Resolucion.x/Resolucion.y*AnchoMarco);
					
					// Bottom band scrolls -z, top band +z, left band -x and right band +x, each at
					// CameraZoomMax units per second. A corner touch hits two bands and scrolls
					// diagonally.
					if((Touch0.position.x>=0 && Touch0.position.x<=Resolucion.x) && (Touch0.position.y>=0 && Touch0.position.y<=Marco.y))
					{
						Posicion.z=CameraZoomMax*Time.deltaTime;
						Posicion.x=0;
						Cam.Posicion-=Posicion;
						
					}
					
					if((Touch0.position.x>=0 && Touch0.position.x<=Resolucion.x) && (Touch0.position.y>=Resolucion.y-Marco.y &&Touch0.position.y<=Resolucion.y))
					{
						Posicion.z=CameraZoomMax*Time.deltaTime;
						Posicion.x=0;
						Cam.Posicion+=Posicion;
						
					}
					
					
					if((Touch0.position.x>=0 && Touch0.position.x<=Marco.x) && (Touch0.position.y>=0 && Touch0.position.y<=Resolucion.y))
					{
						Posicion.z=0;
						Posicion.x=CameraZoomMax*Time.deltaTime;
						Cam.Posicion-=Posicion;
						
					}
					
					if((Touch0.position.x>=Resolucion.x-Marco.x && Touch0.position.x<=Resolucion.x) && (Touch0.position.y>=0 && Touch0.position.y<=Resolucion.y))
					{
						Posicion.z=0;
						Posicion.x=CameraZoomMax*Time.deltaTime;
						Cam.Posicion+=Posicion;
						
					}
				}
				
				if(!Seleccionado)
				{
					if(Touch0.phase==TouchPhase.Moved)
					{
						Posicion.z=0;
						// The camera pans opposite to finger motion, scaled by orthographicSize
						// over screen size: 100 pixels on a 1000-pixel width with size 50 moves it
						// 5 units.
						Posicion.x=Touch0.deltaPosition.x*Cam.camera.orthographicSize/Resolucion.x;
						Cam.Posicion-=Posicion;
						Posicion.x=0;
						Posicion.z=Touch0.deltaPosition.y*Cam.camera.orthographicSize/Resolucion.y;
						Cam.Posicion-=Posicion;
						if(TorreTocada && Cam.zoom<111.5)
						{
							PosicionTouch.x=-Touch0.position.x/Resolucion.x;
							PosicionTouch.y=-Touch0.position.y/Resolucion.y;
							Interfaz.Recuadro(PosicionTouch);
						}
					}	
				}
			}
		}
		else
		{
			
			if(interfaceMarco)
			{
				Marco.y=Resolucion.y/AnchoMarco;
				Marco.x=Resolucion.x/(Resolucion.x/Resolucion.y*AnchoMarco);
				
				if(FueraMarco)
				{
					
					if((Touch0.position.x>=0 && Touch0.position.x<=Resolucion.x) && (Touch0.position.y>=0 && Touch0.position.y<=Marco.y))
					{
						Posicion.z=CameraZoomMax*Time.deltaTime;
						Posicion.x=0;
						Cam.Posicion-=Posicion;
						
					}
					
					if((Touch0.position.x>=0 && Touch0.position.x<=Resolucion.x) && (Touch0.position.y>=Resolucion.y-Marco.y &&Touch0.position.y<=Resolucion.y))
					{
						Posicion.z=CameraZoomMax*Time.deltaTime;
						Posicion.x=0;
						Cam.Posicion+=Posicion;
						
					}
					
					
					if((Touch0.position.x>=0 && Touch0.position.x<=Marco.x) && (Touch0.position.y>=0 && Touch0.position.y<=Resolucion.y))
					{
						Posicion.z=0;
						Posicion.x=CameraZoomMax*Time.deltaTime;
						Cam.Posicion-=Posicion;
						
					}
					
					if((Touch0.position.x>=Resolucion.x-Marco.x && Touch0.position.x<=Resolucion.x) && (Touch0.position.y>=0 && Touch0.position.y<=Resolucion.y))
					{
						Posicion.z=0;
						Posicion.x=CameraZoomMax*Time.deltaTime;
						Cam.Posicion+=Posicion;
						
					}
				}
				else
				{
					// Locked edge scrolling begins only after the touch has once been above the
					// bottom band height.
					if(Touch0.position.y>Marco.y)
					{
						FueraMarco=true;
					}
					
				}
			}
		}
	}
	public void TorreA()
	{
		// Starts tower placement: while the button is up, Update moves the tower to the cursor;
		// edge scrolling turns on and zoom locks.
		Torre=true;
		interfaceMarco=true;
		ZoomLock=true;
	}

	public void EndTowerTouch()
	{
		TorreTocada=false;
	}
	
	public int Cercano(List<Enemy> EnemigosAcalcular,Vector2 DedoT)
	{
		// Maps the screen point linearly onto world x/z, with x from 0 to 299.88 and z from -470.7
		// to about -70.5; a press at the screen center maps to (149.94, -270.6). Returns the index
		// of the nearest enemy whose muerte is false, starting from 1000, so it returns 0 if none
		// is closer.
		PosicionDedo.x=DedoT.x/Resolucion.x*299.88f;
		PosicionDedo.z=-470.7f+DedoT.y/Resolucion.y*400.19998f;
		
		
		
		Distancia=1000;
		iterador=0;
		for(int i=0;i<EnemigosAcalcular.Count;i++)
		{
			CurrentDistancia=Vector3.Distance(PosicionDedo,EnemigosAcalcular[i].transform.position);
			if(CurrentDistancia<Distancia)
			{
				if(!EnemigosAcalcular[i].muerte)
				{
					Distancia=CurrentDistancia;
					iterador=i;
				}
				
			}
			
		}
		
		return iterador;
		
		
	}
	
	public int CercanoT(List<Transform> TorresAcalcular,Vector2 DedoT)
	{
		// Same mapping, one unit lower in z. A tower qualifies only within 30 in z and 15 in x,
		// and then the nearest by full distance below 100 wins; returns -1 when none qualifies.
		PosicionDedo.x=DedoT.x/Resolucion.x*299.88f;
		PosicionDedo.z=-471.7f+DedoT.y/Resolucion.y*400.19998f;
		
		Distancia=30;
		iterador=-1;
		DistanciaAnt=100f;
		for(int i=0;i<TorresAcalcular.Count;i++)
		{
			CurrentDistancia=Mathf.Abs(PosicionDedo.z-TorresAcalcular[i].transform.position.z);
			if(CurrentDistancia<Distancia)
			{
				CurrentDistancia=Mathf.Abs(PosicionDedo.x-TorresAcalcular[i].transform.position.x);
				if(CurrentDistancia<Distancia*0.5f)
				{
					CurrentDistancia=Vector3.Distance(PosicionDedo,TorresAcalcular[i].transform.position);
					if(CurrentDistancia<DistanciaAnt)
					{
						DistanciaAnt=CurrentDistancia;
						iterador=i;
					}
				}
				
			}
			
		}
		
		return iterador;
		
		
	}
	
	public Vector3 posicionMundo(Vector2 DedoT)
	{
		// Same mapping with z offset -461.7 and y fixed at 1. It writes the shared PosicionDedo
		// field, whose x and z Cercano and CercanoT also overwrite.
		PosicionDedo.x=DedoT.x/Resolucion.x*299.88f;
		PosicionDedo.z=-461.7f+DedoT.y/Resolucion.y*400.19998f;
		PosicionDedo.y=1;
		return PosicionDedo;
	}
	
	public void QuitarTorre()
	{
		
		// Cancels placement like the drop path in Update, but without calling Game.MoveTorre.
		Torre=false;
		Game.TorreSeleccionada=false;

		TorreTrans=Vector3.zero;
	
		interfaceMarco=false;
		ZoomLock=false;
	}
}
