/*
 * Watches overlaps with other layer-12 colliders. While at least one overlaps, it casts a ray
 * forward from Centro at most every 3 seconds. If that ray hits a solid "enemyH" object, it checks
 * one side ray for 60 clear units. If the side is clear, it asks Padre to change course; if not,
 * it slows Padre. OP remembers a blocking hit so that speed is restored once the ray stops finding
 * one.
 */
using UnityEngine;

public class EnemyColliders : MonoBehaviour {

	public Transform Centro;
	public Transform Derecha;
	public Transform Izquierda;
	private RaycastHit hit;
	public Enemy Padre;
	private Vector3 VectorO;
	private int OP=1;
	private int Orientacion;
	private float TiempoCambio;
	private float Tiempo;
	private int Entro;
	private Transform PadreTransform;
	private LayerMask layer=5120;
	
	void Start (){
		PadreTransform=Padre.transform;	
		// Keeps the side rays' starting y and z, so PosicionRayos only rewrites x.
		RefPosicionRayos=Derecha.localPosition;
		if(Padre.Invertida){
			Orientacion=1;
		}
		else{
			Orientacion=0;
		}
	}
	
	void Update (){
		
		// The lane check runs only while another layer-12 collider overlaps, and at most once
		// every 3 seconds. Entro counts the overlapping colliders.
		if(Entro>0 && Time.time>Tiempo+3){
			
			Padre.CambioVelocidad();
			Tiempo=Time.time;
			PosicionRayos();
			
			if(Physics.Raycast(Centro.position,Centro.forward,out hit,10,layer)){
				OP=0;
				if(hit.transform.tag=="enemyH" && !hit.transform.collider.isTrigger){
					// Picks which side to check. With Orientacion 0, CaminoInicio values 0, 2 and
					// 4 use the right ray; with Orientacion 1, they are 1, 3 and 5.
					if(Padre.CaminoInicio==Orientacion || Padre.CaminoInicio==(Orientacion+2) || Padre.CaminoInicio==(Orientacion+4)){				
						
						if(!Physics.Raycast(Derecha.position,Derecha.forward,60,layer)){
							// A course change needs at least 2 seconds since the last one, even if
							// the side is clear.
							if(Time.time-TiempoCambio>2){
								Padre.Cambio();
								Padre.CambioVelocidad();
								TiempoCambio=Time.time;
							}
						}
						else{
							Padre.CambioVelocidadDown();
						}
					}
					else{

						if(!Physics.Raycast(Izquierda.position,Izquierda.forward,60,layer)){
							if(Time.time-TiempoCambio>2){
								Padre.Cambio();
								Padre.CambioVelocidad();
								TiempoCambio=Time.time;
							}
						}
						else{
							Padre.CambioVelocidadDown();
						}
					}
				}
				else if(OP==0){
					OP=1;
					Padre.CambioVelocidad();
				}
			}
			else if(OP==0){
				OP=1;
				Padre.CambioVelocidad();
			}
			else{
			}
		}
	}
	
	private Vector3 RefPosicionRayos=Vector3.zero;
	
	private void PosicionRayos(){
		// Spreads the side rays 33 units out when Motor is mostly along x, and 18 otherwise. For
		// example, Motor (5,0,2) gives 33 and -33.
		if(Mathf.Abs(Padre.Motor.x) > Mathf.Abs(Padre.Motor.z)){
			RefPosicionRayos.x=33;
			Derecha.localPosition=RefPosicionRayos;
			RefPosicionRayos.x=-33;
			Izquierda.localPosition=RefPosicionRayos;
		}
		else{
			RefPosicionRayos.x=18;						
			Derecha.localPosition=RefPosicionRayos;
			RefPosicionRayos.x=-18;
			Izquierda.localPosition=RefPosicionRayos;
		}
	}
	
	void OnTriggerEnter (Collider Target){
		
		// Padre's own collider is excluded so it never counts itself.
		if(Target.gameObject.layer==12 && Target.transform!=PadreTransform){
			Entro++;
		}
		
	}
	
	void OnTriggerExit (Collider Target){
		
		// The Entro>0 check keeps the count from going negative; when the last overlap leaves,
		// speed is restored.
		if(Entro>0 && Target.gameObject.layer==12 && Target.transform!=PadreTransform){
			Entro--;
			if(Entro==0){
				Padre.CambioVelocidad();
			}
		}
	}
}
