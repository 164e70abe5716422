/*
 * When triggered, starts a coroutine that waits Tiempo seconds, then disables the calling iGUI
 * element and deactivates its game object.
 */
using UnityEngine;
using System.Collections;
using iGUI;

public class MensajeAction : iGUIAction {
	
	public float Tiempo;
	
	public override void act (iGUIElement caller)
	{
		StartCoroutine("Reciclar",caller);
	}
	
	public IEnumerator Reciclar(iGUIElement Llamado)
	{
		yield return new WaitForSeconds(Tiempo);
		Llamado.enabled = false;
		Llamado.gameObject.active = false;
	}
	
}
