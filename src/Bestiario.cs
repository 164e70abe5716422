/*
 * Drives one creature model: it swaps its renderers' materials by index, plays a timed "Wild"
 * animation for heroes, and deactivates or unloads the model. WildActivate sets the Wild flag and
 * a start time. Update then switches the first renderer to Materials[1] once Rate seconds pass,
 * and returns to "idle" when the clip stops. Desactivate puts back Materials[0] and clears that
 * state before hiding the object.
 */
using UnityEngine;

public class Bestiario : MonoBehaviour
{


	public bool Hero;
		
	public Material[] Materials;
	
	public Renderer[] Targets;
	
	public Animation Animacion;
	
	public float Rate;
	
	public Luz Estela;
	
	bool Wild;
	
	float Tiempo;
	
	public int[] Mundos;
	
	public bool Unico;
	
	public bool LastBoss;
	
	
	
	public string Nombre = string.Empty;
	
	public int[] CurrentUnlock = new int[5];
	
	public int[] Agregado = new int[5];
	
	
	void Update()
	{
		if(Hero && Wild)
		{
			// The swap is reapplied on every frame past the deadline. For example, Rate 3 with a
			// start at 10 s switches the material from just after 13 s onward.
			if (Time.time - Tiempo > Rate)
			{
				Targets[0].material = Materials[1];
			}
			
	
			if(!Animacion.IsPlaying("Wild"))
			{
				Wild = false;
				Animacion.Play("idle");
			}
		}
	}
	
	
	
	public void Change(int index)
	{
		// Models flagged Unico ignore Change entirely, so their materials never follow the index.
		if(!Unico)
		{
			for (int i = 0; i < Targets.Length; i++)
			{	
				// Renderers with two or more materials keep their material objects. Only slots 0
				// and 1 get the texture, offset and scale copied in. Any further slots are left
				// untouched.
				if(Targets[i].materials.Length > 1)
				{
					Targets[i].materials[0].mainTexture = Materials[index].mainTexture;
					Targets[i].materials[0].mainTextureOffset = Materials[index].mainTextureOffset;
					Targets[i].materials[0].mainTextureScale = Materials[index].mainTextureScale;
					
					Targets[i].materials[1].mainTexture = Materials[index].mainTexture;
					Targets[i].materials[1].mainTextureOffset = Materials[index].mainTextureOffset;
					Targets[i].materials[1].mainTextureScale = Materials[index].mainTextureScale;
				}
				else
				{
					Targets[i].material = Materials[index];
				}
			}
		}
	}
	
	
	
	
	public void Desactivate()
	{
		if(Hero)
		{
			Targets[0].material = Materials[0];	
			Wild = false;
			Tiempo = 0;
			gameObject.SetActiveRecursively(false);
			if(Estela != null)
			{
				Estela.Desactivar();
			}
		}
		else
		{
			gameObject.SetActiveRecursively(false);
		}
	}
	
	public void Descargar()
	{
		for(int i = 0; i < Materials.Length; i++)
		{
			if(Materials[i] != null)
			Resources.UnloadAsset(Materials[i]);
		}
	}
	
	public void WildActivate(int size)
	{
		Wild = true;
		Tiempo = Time.time;
		Animacion.Play("Wild");
		// A size of zero leaves the trail's size as it is and only restarts it with Rate.
		if(size != 0)
		{
			Estela.Tamano(size);
		}
		Estela.Estela(Rate); 
	}
}
