/*
 * Keeps a list of placed tower objects and saves them to PlayerPrefs under "SaveTorres" as eight
 * strings, one per tower kind chosen by name prefix. Each tower is packed as six digits: "0" plus
 * the upgrade level, a two-digit row and a two-digit column. Load reverses this. It spawns each
 * tower from the "PoolTorres" pool using the TransformsTorres entry for its kind, places it on the
 * board and links it to the board, game logic and touch objects. It then starts the logic's
 * SetMensaje coroutine.
 */
using UnityEngine;
using System.Collections.Generic;

public class SaveAndLoad : MonoBehaviour {

	public List<GameObject> Torres;
	int NivelTorre;
	int CordenadaX;
	int CordenadaY;
	string SCordenadaX = string.Empty;
	string SCordenadaY = string.Empty;
	int Index;
	bool Pass;
	
	public string[] SaveTorres = new string[8]; 
	public string[] LoadTorres = new string[8];
	
	int TorresxTipo;
	
	TorreDefensiva Torre;
	Board Tabla;
	GameLogic Logic;
	FuncionesTouch TouchF;
	public Transform[] TransformsTorres;
	Quaternion VistaFrente = new Quaternion(0f,1f,0f,-1.629207e-07f);
	SpawnPool PoolTorres;
	int OrientacionOriginal;
	int OrientacionSave;
	string Profile = string.Empty;
	
	public void SumaTorres(GameObject Objeto)
	{
		Torres.Add(Objeto);
	}
	
	public void RestaTorres(GameObject ObjetoTorre)
	{
		Torres.Remove(ObjetoTorre);
	}
	
	public void Save()
	{
		// Slots are cleared first because the loop below only appends to them.
		for(int i = 0; i < SaveTorres.Length; i++){ SaveTorres[i] = string.Empty;}
		
		for(int i = 0; i < Torres.Count; i++)
		{
			// The name prefix selects slot 0–7; a tower matching no prefix sets Pass and is not
			// saved.
			if(Torres[i].name.Substring(0,5) == "Perro"){Index = 0; Pass = false;}
			else if(Torres[i].name.Substring(0,4) == "Gato"){Index = 1; Pass = false;}
			else if(Torres[i].name.Substring(0,7) == "Tortuga"){Index= 2; Pass = false;}
			else if(Torres[i].name.Substring(0,9) == "Serpiente"){Index= 3; Pass = false;}
			else if(Torres[i].name.Substring(0,8) == "Pinguino"){Index= 4; Pass = false;}
			else if(Torres[i].name.Substring(0,6) == "Abisal"){Index= 5; Pass = false;}
			else if(Torres[i].name.Substring(0,10) == "Salamandra"){Index= 6; Pass = false;}
			else if(Torres[i].name.Substring(0,6) == "Dragon"){Index= 7; Pass = false;}
			else{Pass = true;}
			
			if(!Pass){
				NivelTorre = Torres[i].GetComponent<TorreDefensiva>().NivelUpgrade;
				// Converts world x to a column. For example, x = 41.6758 gives (41.6758 - 8.3558 +
				// 8.33) / 16.66 = 2.5, which floors to column 2.
				CordenadaX = Mathf.FloorToInt(Mathf.Abs(((Torres[i].transform.position.x - 8.3558f) + 8.33f)/16.66f));
				// Converts world z to a row. For example, z = -147.2 gives |(-147.2 + 77.08927 -
				// 16.675) / 33.35| ≈ 2.6, which floors to row 2.
				CordenadaY = Mathf.FloorToInt(Mathf.Abs(((Torres[i].transform.position.z + 77.08927f) - 16.675f)/33.35F));
				
				// Zero-padding keeps each coordinate at two characters, so every record has a
				// fixed width.
				if(CordenadaX < 10){SCordenadaX = "0" + CordenadaX;}
				else{SCordenadaX = string.Empty+CordenadaX;}
				
				if(CordenadaY < 10){SCordenadaY = "0"+CordenadaY;}
				else{SCordenadaY = string.Empty+CordenadaY;}
				
				// For example, level 3, row 2 and column 5 append "030205"; the six-character
				// layout holds only while the level is a single digit.
				SaveTorres[Index] += "0" + NivelTorre + SCordenadaY + SCordenadaX;
			}
		}
		
		PlayerPrefsX.SetStringArray("SaveTorres",SaveTorres);
	}
	public void Load()
	{
		OrientacionOriginal = PlayerPrefs.GetInt("Orientacion",0);
		OrientacionSave = PlayerPrefs.GetInt("OrientacionSave",0);
		PoolTorres = PoolManager.Pools["PoolTorres"];
		Profile = PlayerPrefs.GetString("Profile",string.Empty);
		Tabla = FindObjectOfType(typeof(Board)) as Board;
		Logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		TouchF = FindObjectOfType(typeof(FuncionesTouch)) as FuncionesTouch;
		
		// With no saved key, all eight slots are empty strings and no towers are spawned.
		LoadTorres = PlayerPrefsX.GetStringArray("SaveTorres",string.Empty, 8);
		
		for(int a = 0; a < 8; a++)
		{
			// Each tower occupies six characters, so a slot of 18 characters holds three towers.
			TorresxTipo = LoadTorres[a].Length/6;
			for(int i = 0; i < TorresxTipo; i++)
			{
				Torre = PoolTorres.Spawn(TransformsTorres[a]).GetComponent<TorreDefensiva>();
				Torre.transform.rotation = VistaFrente;
				int coordenada_x = 0;
				int coordenada_y = 0;
				// Characters 0–1 of a record are the level, 2–3 the row and 4–5 the column.
				string cadena_aux = LoadTorres[a].Substring(i*6, 2);
				Torre.NivelUpgrade = int.Parse(cadena_aux);
				
				cadena_aux = LoadTorres[a].Substring(i*6+2, 2);
				coordenada_y = int.Parse(cadena_aux);
				Vector3 posicion;
				// Row 2 maps to z = -(2 × 33.35) - 80.5 = -147.2, which Save turns back into row
				// 2.
				posicion.z = -((float)coordenada_y*33.35f) - 80.5f;
				
				cadena_aux = LoadTorres[a].Substring(i*6+4, 2);
				coordenada_x = int.Parse(cadena_aux);
				if(OrientacionOriginal != OrientacionSave)
				{
					// Mirrors the column when the saved orientation differs from the current one,
					// so column 5 becomes 12.
					coordenada_x = 17-coordenada_x;
				}
					
				posicion.x = ((float)coordenada_x*16.66f +8.3558f);
				posicion.y = -1;
				Torre.transform.position = posicion;
				// The value returned by CambioMatriz picks the bonuses below: 4 applies boost
				// ArrayHabilidades[2], 2 applies range level ArrayHabilidades[3], and it is also
				// passed to ColorRango.
				int i_a = Tabla.CambioMatriz(coordenada_y, coordenada_x, Torre.transform);
				Torre.activar = true;
				Torres.Add(Torre.gameObject);
        		Torre.SaveObject(this.gameObject);
        		Torre.SetCamara(Logic.Camara.gameObject);
        		Torre.SpawnMap(Logic.Caminos[0][0]);
        		Torre.SetProfile(Profile);
        		Torre.ObjetoTorre(TouchF.transform);
        		Torre.ObjetoTablero(Tabla);
        		Torre.TamanoRango();
        		if(i_a == 4){Torre.PorcentajeBoost(Logic.ArrayHabilidades[2]);}
        		else{Torre.PorcentajeBoost(0f);}
        		if(i_a == 2){Torre.NivelRango(Logic.ArrayHabilidades[3]);}
        		Torre.Actualizar(Logic.gameObject);
        		Torre.ColorRango(i_a);
        		// The range indicator is hidden after setup.
        		Torre.Rango.renderer.enabled = false;
        		Logic.Torres.Add(Torre.transform);
				Torre = null;
			}
		}
		Logic.StartCoroutine("SetMensaje");
	}
	
}
