/*
 * Plays a flipbook animation on its GameObject. Frames come either from stepping the material's
 * texture offset across a grid, or from a sprite manager when Dimencion has entries. Start sizes
 * one grid cell from CuadrosSprite, registers the sprite, and applies any Upgrade or SetScale call
 * that arrived before the sprite existed. Each Update first handles the Activacion restart, then
 * advances by mode: grid rows for Loop and Once, a fixed frame for Stop, a timed emitter shutoff
 * for TiempoReciclaje objects, and a follow-and-spin effect for TargetFlechas. Finished pooled
 * objects go back to the "PoolUtilities" pool.
 */
using System;
using UnityEngine;


		public class Gif : MonoBehaviour
		{			
			/// <summary>
			/// Whole frames elapsed since TiempoInicio at FramesPerSecond. resta holds the frames
			/// used up by finished rows, so index minus resta is the column within the current row.
			/// </summary>
			private int index;
			public int x;
			private int Ax;
			private int Ay;
			private int resta;
			private int repeticiones;
			
			private float TiempoInicio;
			
			public bool TiempoReciclaje;
			public float TiempoEliminacion;
			public float TiempoDesPArticula;
			
			public float FramesPerSecond = 30.0f;
			
			public GameObject Child;
			
			private bool EstadoParticula;
			private bool Terminar;
			
			
			
			public enum Mode{
				Loop,
				Once,
				Stop,
			}
			
			public Mode TipoReproduccion;
			
			public int CuadrosAOmitir;
			
			public bool BoolUP;
			
			public int ID;
			
			public int[] CuadrosSprite = new int[2];
			public bool Sonido;
			
			
			private bool Rotar;
			
			public bool TargetFlechas;
			
			public Transform Target;
			
			
			public enum Type{
				Static,
				Recycle,
				Particula,
			}
			
			public Type TipoObjeto;
			
			private SpawnPool PoolUtilities;
			
			
			/// <summary>
			/// Size of one grid cell in UV units, also used as the material's texture scale. With
			/// CuadrosSprite {4,2} on a non-particle object it becomes (0.25, 0.5).
			/// </summary>
			private Vector2 FloatTilt = new Vector2 (0.0f, 0.0f);
			
			public int y=1;
			
			private Vector2 offset=new Vector2(0.0f,0.0f);
			
			public bool Activacion=true;
			
			public Transform VistaCamara2;
			private Transform ThisTransform;
			
			
			private float Lerp;
			private float TiempoLerp;
			
			
			private Vector3 Escala =  Vector3.zero;
			private Vector3 Rotacion =  Vector3.zero;
			
			/// <summary>
			/// Rotation applied when BoolUP is set: at Start, on each restart, and whenever the
			/// right axis drifts from world right.
			/// </summary>
			private Quaternion VistaCamara = new Quaternion(0.002538401f,0.8849745f,-0.4656077f,0.00482471f);
			
			public LinkedSpriteManager Manager;
			public Sprite ThisSp;
			
			public Vector2[] Dimencion;
			public Vector2[] Posicionsprite;
			
			
			public int Ancho;
			public int Alto;
			
			public int Filas;
			public int Columnas;
			public int TotalCeldas;
			public int Fps;
			public int Loop;
			
			public string SpriteName = string.Empty;
			UVAnimation Animacion = new UVAnimation();
			
			public int TipoManager;
			
			void Start () {
				
				ThisTransform = transform;
				
				PoolUtilities = PoolManager.Pools["PoolUtilities"];
				
				ID += GameLogic.tipo;
				
				if(TipoObjeto == Type.Particula){
					
					// Particle sheets swap axes, so CuadrosSprite[1] counts columns and
					// CuadrosSprite[0] counts rows.
					FloatTilt.x = (1.0f / CuadrosSprite[1]);
					FloatTilt.y = (1.0f / CuadrosSprite[0]);
					
				}
				
				else{
					
					FloatTilt.x = (1.0f / CuadrosSprite[0]);
					FloatTilt.y = (1.0f / CuadrosSprite[1]);
					
					
				}
				Ax=this.CuadrosSprite[0];
				Ay=this.CuadrosSprite[1];
				
				if(BoolUP){
					
					ThisTransform.rotation = VistaCamara;
					
				}
				
				// A non-empty Dimencion selects sprite-manager playback. Otherwise the renderer's
				// own material is scaled to one cell.
				if(Dimencion.Length > 0){
					
					if(SpriteName.Length > 0){
						
						Animacion.loopCycles = Loop;
						Animacion.name = SpriteName;
						
						Animacion.SetAnim(Animacion.BuildUVAnim(Posicionsprite[0],Dimencion[0],Columnas,Filas,TotalCeldas,Fps));
						
						// Once mode uses this duration to end sprite playback; 12 cells at 24 fps
						// gives 0.5 seconds.
						TimeDestruc = ((float)TotalCeldas/(float)Fps);
					}
					
					if(Manager == null){
						
						// Without an assigned Manager, it is taken from the ManagerSelect on
						// Padre's parent at index TipoManager, so Padre must be set.
						Manager = Padre.parent.GetComponent<ManagerSelect>().Managers[TipoManager];
					}
					
					ThisSp = Manager.AddSprite(this.gameObject,Ancho,Alto,Posicionsprite[0],Dimencion[0],true);
					ThisSp.AddAnimation(Animacion);
					
					// Upgrade and SetScale calls made before the sprite existed only stored their
					// values; they take effect here.
					if(lateupdate){
						
						lateupdate = false;
						Upgrade(latenivel);
						
					}
					
					if(BoolLateScale){
						
						SetScale(LateScale.x,LateScale.y);
						BoolLateScale = false;
						
					}
				}
				else{
					
					if(!TiempoReciclaje && !TargetFlechas){
						
						this.renderer.material.mainTextureScale = FloatTilt;
					}
				}
				
				// The child emitter is switched off and on by the TiempoReciclaje timing path in
				// Update.
				emit1 = gameObject.GetComponentInChildren<ParticleEmitter>();
				
				if(Sonido){
					
					audio.volume = audio.volume*GameLogic.VolumeEfectos;
				}
			}
			
			public Transform Padre;
			private int latenivel;
			private bool lateupdate;
			
			void Update(){
				
				
				if(BoolUP && ThisTransform.right != Vector3.right){
					
					ThisTransform.rotation = VistaCamara;
				}
				
				
				
				// Activacion works as a restart trigger. For one frame it resets counters, start
				// time, sound and sprite playback, then clears itself. Des, Reciclar, DesSprite
				// and the finished paths of pooled objects set it again.
				if(TipoReproduccion != Mode.Stop && Activacion){
					
					Ax=this.CuadrosSprite[0];
					Ay=this.CuadrosSprite[1];
					
					if(!TiempoReciclaje && !TargetFlechas && Dimencion.Length == 0){
						
						this.renderer.enabled = true;
					}
					
					resta=0;
					y=1;
					x=0;
					
					offset.x=0;
					offset.y=0;
					
					Activacion=false;
					
					if(Sonido){
						
						audio.Play();
					}
					
					Escala =  Vector3.zero;
					Rotacion =  Vector3.zero;
					
					Lerp = 0.0f;
					TiempoLerp = 0.0f;
					
					Rotar = false;
					
					
					TiempoInicio = Time.time;
					
					if(Dimencion.Length > 0){
						
						ThisSp.PlayAnim(Animacion);
						Manager.ShowSprite(ThisSp);
					}
					
					if(BoolUP){
						
						ThisTransform.rotation = VistaCamara;
						
						
					}
					
				}
				
				if(!TargetFlechas){	
					
					if(!TiempoReciclaje){
						
						/////LOOP
						
						if(TipoReproduccion == Mode.Loop){
							
							//////////PARTICULA//////////
							
							if(TipoObjeto == Type.Particula){
								
								// Particle example: Ax 2 rows, Ay 4 columns, 30 fps. After 0.2 s
								// index is 6. Since 6 - 0 >= 4, resta becomes 4 and y becomes 2,
								// so x is 2 and offset.x is 0.5.
								index = Mathf.FloorToInt ((Time.time - TiempoInicio) * FramesPerSecond);
								
								// Row y maps to (Ax - y) / Ax. Texture v starts at the bottom, so
								// row 1 is the top row of the sheet.
								offset.y=FloatTilt.y*Ax-FloatTilt.y*(y);
								
								renderer.material.mainTextureOffset = offset;
								
								if(index-resta>=Ay){
									
									
									resta += Ay;
									
									
									y++;
									
									if(y>Ax){
										
										y=1;
										
										repeticiones++;
										
									}
								}
								
								x = index-resta;
								
								
								offset.x = FloatTilt.x * x;
								
							}
							
							
							
							else {
								
								// Grid stepping only runs without a sprite manager; sprite-manager
								// loops are left to the manager's animation.
								if(Dimencion.Length == 0){
									
									index = Mathf.FloorToInt ((Time.time - TiempoInicio) * FramesPerSecond);
									
									// With Ay 4, row 1 gives offset.y 0.75 (top row) and row 4
									// gives 0.
									offset.y=FloatTilt.y*Ay-FloatTilt.y*(y);
									
									renderer.material.mainTextureOffset = offset;
									
									if(index-resta>=Ax){
										
										
										resta += Ax;
										
										
										y++;
										
										// CuadrosAOmitir rows at the bottom are skipped. With Ay 4
										// and none skipped, rows 1 to 4 play before wrapping.
										if(y>Ay-CuadrosAOmitir){
											
											y=1;
											
											repeticiones++;
											
										}
									}
									
									x = index-resta;
									
									
									offset.x = FloatTilt.x * x;
								}
							}
						}
						
						
						
						////////Once
						
						else if(TipoReproduccion == Mode.Once){
							
							
							if(Dimencion.Length == 0){
								
								// Rows play once until y passes Ay - CuadrosAOmitir. Recycle
								// objects are then reset and despawned. Other objects park the
								// offset and set Terminar, so this branch runs only once until Des
								// clears it.
								if(y<=Ay-CuadrosAOmitir && !Terminar){
									
									index = Mathf.FloorToInt ((Time.time - TiempoInicio) * FramesPerSecond);
									
									offset.y=FloatTilt.y*Ay-FloatTilt.y*(y);
									
									
									renderer.material.mainTextureOffset = offset;
									
									if(index-resta>=Ax){
										
										
										resta += Ax;
										
										
										y++;
										
										
									}
									
									x = index-resta;
									
									
									offset.x = FloatTilt.x * x;
									
									
								}
								
								else if(TipoObjeto == Type.Recycle){
									
									Des();
									
									PoolUtilities.Despawn(ThisTransform);
									
								}
								
								else if(!Terminar){
									
									y = 1;
									
									
									// The offset is held at y 1, and Terminar stops any further
									// frame steps.
									offset.y = y;
									
									
									renderer.material.mainTextureOffset = offset;
									
									
									
									Terminar = true;
								}
							}
							
							else{
								
								// Sprite-manager playback ends after TimeDestruc. Static objects
								// are only hidden, and stay so until Des or DesSprite re-arms
								// them. Others are despawned.
								if(Time.time - TiempoInicio > TimeDestruc){
									
									Activacion=TipoObjeto!=Type.Static;
									
									Manager.HideSprite(ThisSp);
									
									if(TipoObjeto!=Type.Static){
										
										PoolUtilities.Despawn(ThisTransform);
									}
								}
							}
						}
						
						else{
							
							
							if(Dimencion.Length == 0){
								
								
								// Stop mode shows the fixed cell at column x and row y. x is set
								// from outside through Actualizar, and Child gets the same offset.
								offset.y=FloatTilt.y*Ay-FloatTilt.y*(y);
								
								offset.x = FloatTilt.x * x;
								
								
								
								renderer.material.mainTextureOffset = offset;
								
								
								
								if(Child != null){
									
									Child.renderer.material.mainTextureOffset = offset;
								}
							}
						}
						
					}
					
					else{
						
						
						// The emitter stops after TiempoDesPArticula. At TiempoEliminacion it is
						// switched back on and Activacion is set, so the next spawn starts fresh,
						// before the object is despawned.
						if(Time.time - TiempoInicio >= TiempoDesPArticula && !EstadoParticula){
							
							
							emit1.emit = false;
							EstadoParticula = true;
						}
						
						if(Time.time - TiempoInicio >= TiempoEliminacion){
							
							EstadoParticula = false;
							emit1.emit = true;
							Activacion = true;
							PoolUtilities.Despawn(ThisTransform);
						}
					}
				}
				else{
					
					// The arrow keeps a fixed offset of 25 up and 20 back from Target.
					ThisTransform.position = Target.position + Vector3.up*25 + Vector3.back*20;
					
					if(!Terminar){
						
						// For the first 0.5 s, Child's x and z scale grows toward 0.7 as
						// TiempoLerp rises 2 per second. After that, TiempoLerp is reset once and
						// Child spins from 0 to 360 degrees about y over another 0.5 s, then
						// Terminar ends the effect.
						if(Time.time - TiempoInicio > 0.5f){
							
							if(!Rotar){
								
								TiempoLerp = 0.0f;
								Rotar = true;
							}
							
							TiempoLerp += Time.deltaTime*2;
							
							Lerp = Mathf.Lerp(0.0f,360.0f,TiempoLerp);
							
							Rotacion.y = Lerp;
							
							Child.transform.localEulerAngles = Rotacion;
							
							if(TiempoLerp >= 1.0f){
								
								Terminar = true;
							}
							
						}
						
						else if(Time.time - TiempoInicio >= 0.0f){
							
							
							Lerp = Mathf.Lerp(0.0f,0.7f,TiempoLerp);
							
							Escala.x = Lerp;
							Escala.z = Lerp;
							Escala.y = 1.0f;
							
							TiempoLerp += Time.deltaTime*2;
							
							Child.transform.localScale = Escala;
						}
					}
					
					
					// When the target is deactivated, the arrow hides its partner and returns to
					// the pool.
					if (!Target.gameObject.active){
						
						Reciclar();
						
					}
					
				}
			}
			
			
			private ParticleEmitter emit1;
			
			#region Metodos publicos
			
			
			/// <summary>
			/// Resets grid state and writes offset 0 at once. It also re-enables the component and
			/// clears Terminar, so the next Update restarts playback from the first frame.
			/// </summary>
			public void Des(){
				
				
				this.resta=0;
				this.y=1;
				this.x=0;
				
				this.offset.x=0;
				this.offset.y=0;
				
				this.renderer.material.mainTextureOffset  = offset;
				
				Activacion=true;
				this.enabled = true;
				
				
				Terminar = false;
			}
			
			/// <summary>
			/// Sets the column shown in Stop mode; state 3 maps to column 0.
			/// </summary>
			public void Actualizar(int Estado){
				
				if(Estado == 3){
					
					x = 0;
					
				}else{
					
					x = Estado;
					
				}
			}
			
			private float TimeDestruc;
			
			
			/// <summary>
			/// Moves the sprite's UV corner to Posicionsprite[nivel]. Before Start has made the
			/// sprite, the level is stored and applied there.
			/// </summary>
			public void Upgrade(int nivel){
				
				if(ThisSp != null){
					
					ThisSp.lowerLeftUV = Posicionsprite[nivel];
				}
				else{
					
					lateupdate = true;
					latenivel = nivel;
					
				}
				
			}
			public Transform OtherChild;
			
			/// <summary>
			/// Arms a restart for the next spawn. For arrows it also clears Child's scale and asks
			/// OtherChild to run DesSprite; DontRequireReceiver means no error if nothing answers.
			/// The object then moves to the origin and is despawned.
			/// </summary>
			public void Reciclar(){
				
				Activacion = true;
				Terminar = false;
				
				if(TargetFlechas){
					
					Escala = Vector3.zero;
					
					OtherChild.SendMessage("DesSprite",false,SendMessageOptions.DontRequireReceiver);
					
					Child.transform.localScale = Escala;
				}
				
				ThisTransform.position = Vector3.zero;
				
				PoolUtilities.Despawn(ThisTransform);
				
				
				
			}
			
			/// <summary>
			/// Hides the managed sprite and arms Activacion before deactivating the object. Without
			/// a sprite, it only deactivates the object.
			/// </summary>
			public void DesSprite(){
				
				if(ThisSp != null){
					
					Activacion = true;
					Manager.HideSprite(ThisSp);
					this.gameObject.active = false;
				}else{
					
					this.gameObject.active = false;
				}
				
				
			}
			
			private bool BoolLateScale;
			
			/// <summary>
			/// Resizes the sprite. Before the sprite exists, the size is kept in LateScale and
			/// applied in Start.
			/// </summary>
			public void SetScale(float AnchoI,float AltoI){
				
				if(ThisSp != null){
					
					ThisSp.SetSizeXY(AnchoI,AltoI);
				}else{
					
					BoolLateScale = true;
					
					LateScale.x = AnchoI;
					LateScale.y = AltoI;
					
				}
				
			}
			
			private Vector2 LateScale = Vector2.zero;
			
			public void Show(){
				
				if(ThisSp != null){
					
					Manager.ShowSprite(ThisSp);
				}
			}
			
			/// <summary>
			/// Changes only the width and keeps Alto. It has no effect until the sprite exists.
			/// </summary>
			public void SetScaleR(float anchoI){
				
				if(ThisSp != null){
					
					ThisSp.SetSizeXY(anchoI,Alto);
				}
			}
			#endregion
			
		}
