/*
 * Aims a tower at the ground point under the held pointer and runs its attack and Wild sequences.
 * Start sets the attack speed, caches the screen size and scales volumes by
 * GameLogic.VolumeEfectos. Update plays the attack when Atack is set and idle otherwise. After
 * WildT, the end of the Wild animation fires AtackL and MatarEnemigos, and once WildRate passes
 * the skin changes and the camera shakes. Set lowers the parent until it lands, then shows smoke
 * for 0.5 s.
 */
using UnityEngine;

			
public class GigantTower : MonoBehaviour{
	
				
	public Transform Municion;
	public EspecialAmmo Linea;
	private Transform ThisTransForm;
	private float TiempoWild;
	public bool Atack;
	public Luz LuzWild;
	public float WildRate;
	private bool WildActive;
	public Renderer Skin;
	public Material WildSkin;
	public GameLogic Logic;
	public float VelocidadAnimacion;
				
	private SpawnPool Pool;
	
	private bool Bajar;
	
	public GameObject Humo;
	
	public AudioClip[] Sonidos;
				
	void Start(){
		animation["AtaqueChallenge"].speed = VelocidadAnimacion;
		Resolucion.x = Screen.width;
		Resolucion.y = Screen.height;
		
		Pool = PoolManager.Pools["PoolMunicionesChallenge"];
		ThisTransForm = transform;
		ThisTransForm.parent.eulerAngles = Vector3.zero;
		
		Linea.gameObject.active = true;
		
		LuzWild.gameObject.SetActiveRecursively(false);
		
		// Only the x difference is kept, so the tower faces along the world x axis toward the
		// camera.
		Posicion = Camera.mainCamera.transform.position - ThisTransForm.position;
		Posicion.y = 0;
		Posicion.z = 0;
		ThisTransForm.forward = Posicion;
		
		Humo.audio.volume *= GameLogic.VolumeEfectos;
		
		audio.volume *= GameLogic.VolumeEfectos;
		
	}
	
	public float DesdeT;
	
	private Vector3 Posicion = Vector3.zero;
	private Vector3 PosicionDedo = Vector3.zero;
	private Vector3 Target = Vector3.zero;
	private Vector2 Resolucion = Vector2.zero;
	
	private float TiempoHumo;
	
	void Update(){
		
		
		if(Input.GetMouseButton(0)){
			
			PosicionDedo = Input.mousePosition;
			
			// Pointer position maps linearly to x 0 to 299.88 and z -461.7 to -61.5. A centred
			// pointer gives (149.94, 1, -261.6).
			Target.x = (PosicionDedo.x/Resolucion.x * 299.88f)  ;
			Target.z = (-461.7f + PosicionDedo.y/Resolucion.y * 400.19998f) ;
			Target.y = 1 ;
			
			Posicion = Target - ThisTransForm.position;
			Posicion.y = 0;
			
			ThisTransForm.forward = Posicion;
			
		}
		
		if(Atack){
			
			animation.Play("AtaqueChallenge");
			audio.time = DesdeT;
			audio.clip = Sonidos[0];
			audio.Play();
			Atack = false;
		}
		
		else{
			
			// Once neither clip is playing, a pending Wild turns into one attack on every enemy.
			if(!animation.IsPlaying("AtaqueChallenge") && !animation.IsPlaying("Wild")){
				
				if(!WildActive){
					
					animation.Play("idle");
				}else{
					
					Atack = true;
					WildActive = false;
					AtackL();
					Logic.MatarEnemigos();
				}
			}
			
			// A TiempoWild of zero means no Wild timer is pending; WildT starts the timer and this
			// branch clears it.
			if(TiempoWild != 0 && (Time.time - TiempoWild) > WildRate){
				
				audio.time = 0;
				audio.clip = Sonidos[1];
				audio.Play();
				
				Skin.material = WildSkin;
				Camera.mainCamera.SendMessage("Shake");
				TiempoWild = 0;
			}
		}
		
		if(Bajar){
			
			// TiempoHumo stays zero while the parent descends at 30 units per second. Landing at y
			// <= 1 starts the smoke timer.
			if(TiempoHumo == 0){
				
				ThisTransForm.parent.position += Vector3.down * 30 * Time.deltaTime;
				
				if(ThisTransForm.parent.position.y <= 1){
					TiempoHumo = Time.time;
					Humo.active = true;
					Humo.audio.Play();
					Humo.transform.position = ThisTransForm.position + Vector3.up*1.0f;
				}
			}
			
			else if((Time.time - TiempoHumo) >= 0.5f){
				
				Bajar = false;
				Humo.active = false;
			}
		}
	}
	
	public void WildT(){
		
		TiempoWild = Time.time;
		Atack = false;
		WildActive = true;
		
		animation.Play("Wild");
		LuzWild.gameObject.SetActiveRecursively(true);
		LuzWild.Estela(WildRate);
		
	}
	
	public void AtackT(){
		
		for(int i=0; i < Linea.Targets.Count ; i++){
			
			// Each shot spawns 20 units above and 10 back from its target.
			Pool.Spawn(Municion, Linea.Targets[i].transform.position + Vector3.up*20 + Vector3.back*10,Quaternion.identity);
			
		}
	}
	
	public void AtackL(){
		
		for(int i=0; i < Logic.PadreEne.Enemigos.Count ; i++){
			
			Pool.Spawn(Municion, Logic.PadreEne.Enemigos[i].transform.position + Vector3.up*20 + Vector3.back*10,Quaternion.identity);
			
		}
	}
	
	
	public void Set(){
		
		Bajar=true;
	}
	
	
	
	
}
