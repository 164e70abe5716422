/*
 * Places one beam object 10 units above each target and chains LineRenderers between consecutive
 * targets. Sound volumes are scaled once at start by GameLogic.VolumeEfectos.
 */
using UnityEngine;
using System.Collections.Generic;

public class EspecialAmmo : MonoBehaviour {
	public AudioSource[] Sonidos;
	public GameObject SonidosRayo;
	public List<Transform> Targets=new List<Transform>();
	public LineRenderer[] Linea=new LineRenderer[10];
	public GameObject[] Rayos=new GameObject[10];

	
	void Start (){
		
		SonidosRayo.SetActiveRecursively(true);
		
		for(int a=0; a<Sonidos.Length; a++){
			Sonidos[a].volume*=GameLogic.VolumeEfectos;
		}
		
	}
	
	void Update (){
		
		// Beams update only for 1 to 20 targets.
		if(Targets.Count>0 && Targets.Count<=20){
			
			for(int a=0; a<Targets.Count; a++){
				Rayos[a].transform.position=Targets[a].transform.position+(Vector3.up*10);
				if(Rayos[a].active==false){
					Rayos[a].SetActiveRecursively(true);
				}
				// The last target has no successor, so n targets use n-1 lines.
				if(a<Targets.Count-1){
					Linea[a].SetPosition(0,Targets[a].position+Vector3.up*10);
					Linea[a].SetPosition(1,Targets[a+1].position+Vector3.up*10);
				}				
			}
		}
	}
	
	public void ResetA(){
		for(int a=0; a<20; a++){
			Rayos[a].SetActiveRecursively(false);
			Linea[a].SetPosition(0,Vector3.zero);
			Linea[a].SetPosition(1,Vector3.zero);
		}
	}
	
	public void Play(int numero){
		// Indexes at or past the end of Sonidos are ignored.
		if(numero<Sonidos.Length){
			Sonidos[numero].Play();
		}
	}
}
