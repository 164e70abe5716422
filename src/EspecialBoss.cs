/*
 * Pooled projectile. When OP is 0, it resets to Posicion, aims at CastilloPos and hides the ball.
 * The ball becomes visible after about 3.23 seconds, and the second sound plays after about 3.57
 * seconds. Once "idle" stops, it travels toward the castle until within 30 units. It then plays
 * the impact sound, sends Damage and starts Tiempo; one second later it despawns.
 */
using UnityEngine;

public class EspecialBoss : MonoBehaviour {
	public GameObject Bola;
	public int OP;
	public float Speed;
	public Vector3 CastilloPos;
	public Vector3 Posicion;
	public GameObject Logic;
	public float Dano;
	private float TimeRender;
	private float Tiempo;
	private Vector3 EulerBola=new Vector3(0,0,0);
	public AudioClip[] Sonidos;
	private bool Once;
	
	void Start (){ 
	}
	
	void Update () {
		
		// A nonzero Tiempo marks that impact has happened.
		if(Tiempo!=0){
			
			if(Time.time-Tiempo>1){
				// State is reset before returning to the pool so the next spawn starts at OP 0.
				OP=0;
				Tiempo=0;
				Once=false;
				PoolManager.Pools["PoolUtilities"].Despawn(transform);
			}
			
		}
		else{
			
			if(OP==0){
				Bola.animation.Play("idle");
				TimeRender=Time.time;
				EulerBola.x=Speed;
				transform.position=Posicion;
				transform.LookAt(CastilloPos);
				Bola.renderer.enabled=false;
				OP=1;
			}
			
			if(Time.time-TimeRender>3.2333f){
				Bola.renderer.enabled=true;								
			}
			
			if(Time.time-TimeRender>3.5666f && Once==false){
				audio.clip=Sonidos[1];
				audio.Play();
				Once=true;
			}
	
			if(Bola.animation.IsPlaying("idle")==false){
				if(Vector3.Distance(transform.position,CastilloPos)>30){					
					// Spins the ball Speed degrees per second and moves it Speed*10 units per
					// second; for example, Speed 3 gives 30 units per second.
					Bola.transform.eulerAngles+=EulerBola*Time.deltaTime;
					transform.position+=transform.forward*Speed*10*Time.deltaTime;				
				}
				else{
					audio.clip=Sonidos[0];
					audio.Play();
					Tiempo=Time.time;
					// Dano is truncated to int.
					Logic.SendMessage("Damage",(int)Dano);
					Bola.renderer.enabled=false;
				}
			}
		}
	}
	
	public void Despawn(){
		OP=0;
		Tiempo=0;
		Once=false;
		PoolManager.Pools["PoolUtilities"].Despawn(transform);				
	}
}
