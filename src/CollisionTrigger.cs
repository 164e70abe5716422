/*
 * Tracks enemies tagged enemyH or EnemyCon that enter this trigger in Lista. With poder set and
 * neither BH nor F, an entering enemy is sent DamagePoder with Dano once and is not tracked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollisionTrigger : MonoBehaviour {
	
	public List<GameObject> Lista = new List<GameObject>();
	public bool BH;
	public bool poder;
	public bool F;
	
	public int Dano;
	
	void OnTriggerEnter(Collider Target)
    {

		if(poder){
			if(Target.gameObject.tag =="enemyH"|| Target.gameObject.tag == "EnemyCon"){
				if(!F){
					if(BH==false){
						Target.SendMessage("DamagePoder", Dano,SendMessageOptions.DontRequireReceiver);
					}else{
						// With BH set, the enemy is sent PAnegro, Muerte and Selected with this
						// position, then tracked until it leaves.
						Target.gameObject.SendMessage("PAnegro", true);
						Target.gameObject.SendMessage("Muerte", true);
						Target.SendMessage("Selected",transform.position);
						Lista.Add(Target.gameObject);
					
					}
				}
				else{
					Lista.Add(Target.gameObject);
				}
			}
		}
		else{
			if(Target.gameObject.tag =="enemyH"|| Target.gameObject.tag == "EnemyCon"){
				Lista.Add(Target.gameObject);
			}
		}
	}
	
	void OnTriggerExit(Collider Target){
		if(poder){
			if((BH || F)){
				if(Target.gameObject.tag =="enemyH"|| Target.gameObject.tag == "EnemyCon"){
					Lista.Remove(Target.gameObject);
				}
			}
		}
		else{
			if(Target.gameObject.tag =="enemyH" || Target.gameObject.tag == "EnemyCon"){
				Lista.Remove(Target.gameObject);
			}
		}
	}
}
