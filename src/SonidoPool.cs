/*
 * Despawns a pooled effect when it ends. Sound instances play once and go back to PoolUtilities
 * when playback stops; particle instances go back to PoolMunicionesChallenge after
 * particleEmitter.maxEnergy minus 0.01 s. OP returns to 0 at despawn, so the next spawn starts
 * over.
 */
using UnityEngine;

public class SonidoPool : MonoBehaviour {
	int OP=0;
	public bool Particula=false;
	float Tiempo=0;
	SpawnPool PoolUtilities;
	// Use this for initialization
	void Start () {
		if(!Particula){
		PoolUtilities=PoolManager.Pools["PoolUtilities"];
		audio.volume=audio.volume*GameLogic.VolumeEfectos;
		}
		else
		PoolUtilities=PoolManager.Pools["PoolMunicionesChallenge"];
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!Particula)
			{
			if(OP==0){
				audio.Play();
				OP=1;
			}
			if(!audio.isPlaying&&OP==1)
			{
				OP=0;
				PoolUtilities.Despawn(this.transform);
			}
		}
		else{
			
			if(OP==0){
				Tiempo=Time.time;
				OP=1;
			}
			
			if(Time.time-Tiempo>=particleEmitter.maxEnergy-0.01){
				OP=0;
				PoolUtilities.Despawn(this.transform);
			}
		}
	}
}
