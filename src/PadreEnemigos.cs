/*
 * Each frame, calls ManagerUpdate on active Enemy entries and removes inactive ones; once the list
 * is empty with FinOleada set, sends CallDespawn to Logic once.
 */
using UnityEngine;
using System.Collections.Generic;

public class PadreEnemigos : MonoBehaviour
{
	
	public List<Enemy> Enemigos;
	public GameObject Logic;
	public bool FinOleada;
	int i;

	// Update is called once per frame
	void Update ()
	{
		if(Enemigos.Count > 0)
		{
			for (i = 0; i < Enemigos.Count; i++)
			{
				if(Enemigos[i].gameObject.active)
				{
					Enemigos[i].ManagerUpdate();
				}
				else
				{
					Enemigos.RemoveAt(i);
					// Revisits slot i, which now holds the next entry.
					i--;
				}
			}
		}
		else if(FinOleada)
		{
			Logic.SendMessage("CallDespawn", true);
			FinOleada = false;
		}

	}
}
