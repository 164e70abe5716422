/*
 * Plays a boss banner on level 3. Start reads the saved map and level from PlayerPrefs, puts a
 * name in element 0 and a portrait texture in element 1 of SombraBossLetras, sizes the portrait
 * and places it to the left, then deactivates the object. Each time the object is enabled again,
 * Update runs one timed sequence chosen by OP. The first sequence fades in element 2, slides the
 * portrait across, shows the name and fades out. The second sequence repeats the intro, waits for
 * SetOcultar, fades out, loads a second portrait and sends EsperaEvil to Logica.
 */
using UnityEngine;

public class SalidaBoss : MonoBehaviour {
	public GameObject[] SombraBossLetras;
	
	public string Mapa = "";
	int Nivel=0;
	/// <summary>
	/// OP chooses what the next activation does: 0 starts the first sequence, 2 starts the second,
	/// and 1 means a sequence is running.
	/// </summary>
	int OP=0;
	public int[] Resoluciones= new int[5];
	int Index;
	
	float TiempoInicio=0;
	public GameObject Logica;
	float TiempoLerp=0;
	float PosIni=0;
	bool Activacion;
	bool ImagenBoss=false;
	bool Texto3d=false;
	bool Ocultar=false;
	
	bool TextoBoss=false;
	bool OcultarTodo=false;
	
	Vector3 Escala =  Vector3.zero;
	Vector3 Posicion = Vector3.zero;
	Color32 ColorMaterial = new Color32(128,128,128,0);
	// Use this for initialization
	void Start () {
		Mapa=PlayerPrefs.GetString("Mapa","Bosque");
		Nivel=PlayerPrefs.GetInt("Nivel",0);
	
		if(Nivel==3){
			if(Mapa=="Bosque"){
				SombraBossLetras[0].GetComponent<TextMesh>().text="Cyclops";
				SombraBossLetras[1].renderer.material.mainTexture=(Texture2D)Resources.Load("GUI/HD/Boss/R_Ciclope");
				// Index picks the Resoluciones entry used for the portrait width; a map name not
				// listed here keeps Index 0 and leaves the name and texture as set in the scene.
				Index=0;
			}
			else if(Mapa=="Hielo"){
				SombraBossLetras[0].GetComponent<TextMesh>().text="Yeti";
				SombraBossLetras[1].renderer.material.mainTexture=(Texture2D)Resources.Load("GUI/HD/Boss/R_Yeti");
				Index=1;
			}
			else if(Mapa=="Isla"){
				SombraBossLetras[0].GetComponent<TextMesh>().text="Gryphon";
				SombraBossLetras[1].renderer.material.mainTexture=(Texture2D)Resources.Load("GUI/HD/Boss/R_Grifo");
				Index=2;
			}
			else if(Mapa=="Fuego"){
				SombraBossLetras[0].GetComponent<TextMesh>().text="Dragon";
				SombraBossLetras[1].renderer.material.mainTexture=(Texture2D)Resources.Load("GUI/HD/Boss/R_Dragon");
				Index=3;
			}
			else if(Mapa=="Ancestral"){
				SombraBossLetras[0].GetComponent<TextMesh>().text="Dark King";
				SombraBossLetras[1].renderer.material.mainTexture=(Texture2D)Resources.Load("GUI/HD/Boss/R_Boss");
				Index=4;
			}
			Escala.y=1.0f;
			// Width grows linearly with the chosen Resoluciones entry: an entry of 552 gives x =
			// 6.10199, so the start position below is -(6.10199*74.5)/6.10199 = -74.5 and the
			// slide runs from -74.5 to 74.5.
			Escala.x=Resoluciones[Index]*6.10199f/552;
			Escala.z=8.520597f;
			SombraBossLetras[1].transform.localScale=Escala;
			Posicion=SombraBossLetras[1].transform.position;
			
			Posicion.x=-(Escala.x*74.5f)/6.10199f;
			SombraBossLetras[1].transform.position=Posicion;
			PosIni=Posicion.x;
			// Both branches deactivate the object, so nothing runs until another object enables it
			// again; Update then starts from OP.
			gameObject.SetActiveRecursively(false);
		}
		else{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	void Update() {
		if(OP==0){
			TiempoInicio=Time.time;
			Activacion=true;
			OP=1;
		}
		else if(OP==2){
			TiempoInicio=Time.time;
			TextoBoss=true;
			OP=1;
		}
		if(Activacion){	
			
			// Thresholds are tested from the latest down, so one phase runs per frame: fade-in of
			// element 2 up to 0.5 s, slide from 0.5 to 1 s, name shown from 1 to 3 s, fade-out
			// after 3 s.
			if(Time.time-TiempoInicio>3.0f){
				if(!Ocultar){
					SombraBossLetras[0].renderer.enabled=false;
					TiempoLerp=0;
					Ocultar=true;
				}
				// Mathf.Lerp clamps its factor to 0..1, so the byte cast stays within 0..255 even
				// after TiempoLerp passes 1.
				ColorMaterial.a=(byte)Mathf.Lerp(255.0f,0.0f,TiempoLerp);
				TiempoLerp+=Time.deltaTime;
				SombraBossLetras[1].renderer.material.color = ColorMaterial;
				SombraBossLetras[2].renderer.material.color = ColorMaterial;
				if(TiempoLerp>=1.0f){
					ImagenBoss=false;
					Texto3d=false;
					Ocultar=false;
					Activacion=false;
					OP=2;
					TiempoLerp=0;
									
					Posicion.x=PosIni;
					SombraBossLetras[1].transform.position=Posicion;
					ColorMaterial.a=255;
					SombraBossLetras[1].renderer.material.color = ColorMaterial;
					
					gameObject.SetActiveRecursively(false);
				}
				
			}
			else if(Time.time-TiempoInicio>1.0f){
				if(!Texto3d){
					SombraBossLetras[0].renderer.enabled=true;
					Texto3d=true;
				}
			}
			else if(Time.time-TiempoInicio>0.5f){
				
				if(!ImagenBoss){
					TiempoLerp=0;
					ImagenBoss=true;
				}
				Posicion.x=Mathf.Lerp(PosIni,-PosIni,TiempoLerp);
				// Factor 5 finishes the slide in 0.2 s; TiempoLerp is reset on the first frame of
				// this phase because the fade-in left it near 1.
				TiempoLerp+=Time.deltaTime*5;
				
				SombraBossLetras[1].transform.position=Posicion;
			}
			else if(Time.time-TiempoInicio>=0){
				ColorMaterial.a=(byte)Mathf.Lerp(0.0f,255.0f,TiempoLerp);
				TiempoLerp+=Time.deltaTime*2;
				SombraBossLetras[2].renderer.material.color = ColorMaterial;
			}
			
		}
		else if(TextoBoss){
			// The second sequence keeps the portrait on screen after the slide until SetOcultar
			// sets OcultarTodo; it never turns the name renderer back on.
			if(OcultarTodo){				
				if(!Ocultar){					
					TiempoLerp=0;
					Ocultar=true;
				}
				ColorMaterial.a=(byte)Mathf.Lerp(255.0f,0.0f,TiempoLerp);
				TiempoLerp+=Time.deltaTime;
				SombraBossLetras[1].renderer.material.color = ColorMaterial;
				SombraBossLetras[2].renderer.material.color = ColorMaterial;
				if(TiempoLerp>=1.0f){
					ImagenBoss=false;
					Texto3d=false;
					Ocultar=false;
					OcultarTodo=false;
					OP=0;
					TiempoLerp=0;
					
					// Loads the second portrait and the Resoluciones entry at Index 5, then
					// recomputes size and start position as Start does; OP becomes 0, and because
					// Activacion is tested before TextoBoss, the next activation runs the first
					// sequence with this portrait.
					SombraBossLetras[0].GetComponent<TextMesh>().text=" Dark King";
					SombraBossLetras[1].renderer.material.mainTexture=(Texture2D)Resources.Load("GUI/HD/Boss/R_Boss2");
					Index=5;
					Escala.y=1.0f;
					Escala.x=Resoluciones[Index]*6.10199f/552;
					Escala.z=8.520597f;
					SombraBossLetras[1].transform.localScale=Escala;
					Posicion=SombraBossLetras[1].transform.position;
			
					Posicion.x=-(Escala.x*74.5f)/6.10199f;
					SombraBossLetras[1].transform.position=Posicion;
					PosIni=Posicion.x;
					
					Logica.SendMessage("EsperaEvil");									
					
					ColorMaterial.a=255;
					SombraBossLetras[1].renderer.material.color = ColorMaterial;
					gameObject.SetActiveRecursively(false);				
					
				}
			}
			else if(Time.time-TiempoInicio>0.5f){
				
				if(!ImagenBoss){
					TiempoLerp=0;
					ImagenBoss=true;
				}
				Posicion.x=Mathf.Lerp(PosIni,-PosIni,TiempoLerp);
				TiempoLerp+=Time.deltaTime*5;
				
				SombraBossLetras[1].transform.position=Posicion;
			}
			else if(Time.time-TiempoInicio>=0){
				ColorMaterial.a=(byte)Mathf.Lerp(0.0f,255.0f,TiempoLerp);
				TiempoLerp+=Time.deltaTime*2;
				SombraBossLetras[2].renderer.material.color = ColorMaterial;
			}
		}
	}
	
	public void SetOcultar(){
		OcultarTodo=true;
	}
}
