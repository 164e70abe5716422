/*
 * Wires pooled sprite objects to their sprite managers and serves spawns from a pool. Without
 * Municion, Start gathers the Ammo, Gif, Poderes and SimpleImage children and gives each one the
 * manager picked by its TipoManager. It also renames Poderes and Ammo objects to their index. With
 * Municion, Start gives each TorreDefensiva child this selector instead. Spawn and SpawnPoderes
 * parse the spawned transform's name back into that index, so Start must run first.
 */
using UnityEngine;

public class ManagerSelect : MonoBehaviour
{
	public LinkedSpriteManager[] Managers;
	
	public bool Municion;
	
	public bool Poderes;
	
	public bool Utilities;
	
	public ManagerSelect SelectMuniciones;
	
	Poderes[] ObjetosPoderes;
	Gif[] ObjetosGif;
	Ammo[] ObjetosAmmo;
	SimpleImage[] ObjetosImage;
	
	TorreDefensiva[] Torres;
	
	SpawnPool Pool;
	
	void Start () 
	{
		if(!Municion)
		{
			// Tag lookup happens only when slot 0 is empty. Slot 0 takes Manager2 and slot 1 takes
			// Manager1.
			if(Managers[0] == null)
			{
				Managers[0] = GameObject.FindGameObjectWithTag("Manager2").GetComponent<LinkedSpriteManager>();
				Managers[1] = GameObject.FindGameObjectWithTag("Manager1").GetComponent<LinkedSpriteManager>();
				Managers[2] = GameObject.FindGameObjectWithTag("Manager3").GetComponent<LinkedSpriteManager>();
				Managers[3] = GameObject.FindGameObjectWithTag("Manager4").GetComponent<LinkedSpriteManager>();
			}
			
			// Children are briefly activated so GetComponentsInChildren finds them, then
			// deactivated while the root itself stays active.
			gameObject.SetActiveRecursively(true);
			ObjetosAmmo = gameObject.GetComponentsInChildren<Ammo>();
			ObjetosGif = gameObject.GetComponentsInChildren<Gif>();
			ObjetosPoderes = gameObject.GetComponentsInChildren<Poderes>();
			ObjetosImage = gameObject.GetComponentsInChildren<SimpleImage>();
			gameObject.SetActiveRecursively(false);
			gameObject.active = true;
			
			
			for(int i = 0; i < ObjetosPoderes.Length; i++)
			{
				ObjetosPoderes[i].Manager = Managers[ObjetosPoderes[i].TipoManager];
				
				// The first 31 Poderes rename their own object. From index 31 on, the PadreSprite
				// is renamed instead and SubSpawn is set, so index 31 names its PadreSprite "31".
				if(i < 31)
				{
					ObjetosPoderes[i].name = "" + i;
				}
				else
				{
					ObjetosPoderes[i].PadreSprite.name = "" + i;
					ObjetosPoderes[i].SubSpawn = this;
				}	
			}
			
			for(int i = 0; i < ObjetosGif.Length; i++)
			{
				ObjetosGif[i].Manager = Managers[ObjetosGif[i].TipoManager];
			}
			
			for(int i = 0; i < ObjetosAmmo.Length; i++)
			{
				ObjetosAmmo[i].Manager = Managers[ObjetosAmmo[i].TipoManager];
				ObjetosAmmo[i].name = "" + i;
			}
			
			for(int i = 0; i < ObjetosImage.Length; i++)
			{
				ObjetosImage[i].Manager = Managers[ObjetosImage[i].TipoManager];
			}
			
			for(int i = 0; i < Managers.Length; i++)
			{
				Managers[i].renderer.castShadows = false;
				Managers[i].renderer.receiveShadows = false;
			}
		
		}
		else
		{
			Pool = PoolManager.Pools["PoolMuniciones"];
			
			gameObject.SetActiveRecursively(true);
			Torres = gameObject.GetComponentsInChildren<TorreDefensiva>();
			gameObject.SetActiveRecursively(false);
			gameObject.active = true;
			
			for(int i = 0; i < Torres.Length; i++)
			{
				Torres[i].SubSpawn = this;
			}
		}
		
		// These checks run after either branch and replace any pool picked above; Utilities wins
		// if both flags are set.
		if(Poderes)
			Pool = PoolManager.Pools["PoolPoderes"];
		
		if(Utilities)
			Pool = PoolManager.Pools["PoolUtilities"];
	}
	
	
	
	public Ammo Spawn(Transform xform)
	{
		// The index is read in SelectMuniciones' array, so names from this pool must be valid
		// indices there.
		return SelectMuniciones.ObjetosAmmo[int.Parse(Pool.Spawn(xform).name)];
	}
	
	public Poderes SpawnPoderes(Transform xform)
	{
		return ObjetosPoderes[int.Parse(Pool.Spawn(xform).name)];
	}
	
	
	
	
}
