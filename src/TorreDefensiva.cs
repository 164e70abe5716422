using UnityEngine;

public class TorreColliderStay : MonoBehaviour {

	public TorreDefensiva Padre;
	public bool Poder=false;
	
	void OnTriggerStay(Collider Target)
	{
		// Power zone: instead of tracking, tells every enemy in range that it is hit and dying.
		if(Target.tag=="enemyH"||Target.tag=="EnemyCon")
		{
			if(!Poder){
			// Contains check keeps each enemy in the list once despite firing every frame.
			if(Padre!=null && !Padre.lista.Contains(Target.transform)){
				Padre.lista.Add(Target.transform);
				Padre.ListaEnemies.Add (Target.GetComponent<Enemy>());
				Padre.ConteoEnemigos++;
			}
			}else{
				Target.SendMessage("PAnegro",true);
				Target.SendMessage("Muerte",true,SendMessageOptions.DontRequireReceiver);
				Target.SendMessage("Selected",transform.position,SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

public class TorreColliders : MonoBehaviour {
	
	public TorreDefensiva Padre;
	float distancia;
	public int limite;
	
	void OnTriggerEnter(Collider Target)
	{
		
			if(Padre.activar)
		if(Target.tag=="enemyH"||Target.tag=="EnemyCon")
		{
			if(!Padre.lista.Contains(Target.transform)){
				Padre.lista.Add(Target.transform);
				Padre.ListaEnemies.Add (Target.GetComponent<Enemy>());
				Padre.ConteoEnemigos++;
			}
		}
	}
	
void OnTriggerExit(Collider Targets)
{
		// Exit removes from the lists but leaves ConteoEnemigos unchanged, so the count keeps
		// growing.
		if(Padre.activar)
	if(Targets.tag=="enemyH"||Targets.tag=="EnemyCon"){
		Padre.lista.Remove(Targets.transform);
		Padre.ListaEnemies.Remove(Targets.GetComponent<Enemy>());
	}
}
}
