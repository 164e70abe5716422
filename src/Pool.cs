/*
 * Preinstantiates deactivated copies of enemy prefabs and of the inspector's Types at Awake. Enemy
 * prefabs are loaded from Resources under the map name saved in PlayerPrefs. Static Create hands
 * out the next object by advancing id[type] and instantiates another once the preallocated count
 * is used up. Recycle steps the counter back and stores the returned object in that slot, so
 * objects are reused last in, first out. Awake must run before either static call.
 */
using UnityEngine;

public class Pool : MonoBehaviour {
	
	public GameObject[] Types;
	static GameObject[] UnionT;
	public int[] Count;
	public static int[] UnionC;
	
	int Contador = 0;
	static GameObject[][] objects;
	public static int[] id;
	GameLogic Logic;
	string NombreMapa = string.Empty;
	public int[] ArrayUpgrades;
	
	void Awake () 
	{
		ArrayUpgrades = PlayerPrefsX.GetIntArray ("Upgrades", 0, 13);
		
		NombreMapa = PlayerPrefs.GetString("Mapa", "Bosque");
		UnionT = new GameObject[Types.Length + MatrizMapas.MatrizEnemigos.Length];
		UnionC = new int[UnionT.Length];
		for (int a = 0; a < UnionT.Length; a++)
		{
			
			// Indices below Enemigos.Length hold enemies; the rest take Types in order through
			// Contador.
			if (a < MatrizMapas.Enemigos.Length)
			{
				UnionT[a] = (GameObject)Resources.Load("Enemigos/" + NombreMapa + "/" + MatrizMapas.Enemigos[a] + "_" + NombreMapa);
				// The listed names get one preinstanced copy each; the others get 10.
				if (MatrizMapas.Enemigos[a] == "GoblinII" || MatrizMapas.Enemigos[a] == "Yeti" || MatrizMapas.Enemigos[a] == "Golem" || MatrizMapas.Enemigos[a] == "Troya" || MatrizMapas.Enemigos[a] == "Minotauro" || MatrizMapas.Enemigos[a] == "Ciclope" || MatrizMapas.Enemigos[a] == "Grifo" || MatrizMapas.Enemigos[a] == "Dragon" || MatrizMapas.Enemigos[a] == "Boss" || MatrizMapas.Enemigos[a] == "BossII" || MatrizMapas.Enemigos[a] == "Triton")
				{
					UnionC[a] = 1;
				} 
				else 
				{
					UnionC[a] = 10;
				}
			}
			else
			{
				UnionT[a] = Types[Contador];
				if (Contador == 3)
				{
					// The count for Types entry 3 comes from column 2 of MatrizPoderes[0], at the
					// row of saved upgrade 0.
					UnionC[a] = MatrizMapas.MatrizPoderes[0][ArrayUpgrades[0],2];
				}
				else
				{
					UnionC[a] = Count[Contador];
				}
				Contador++;
			}
		}
		
		objects = new GameObject[UnionT.Length][];
		id = new int[UnionT.Length];
		
		for (int n = 0; n < UnionT.Length; n++) 
		{		
			id[n] = 0;
			// Each type has 100 slots, of which only the first UnionC[n] are filled here.
			objects[n] = new GameObject[100];
			GameObject originalObject = UnionT[n];
			for(int i = 0; i < UnionC[n]; i++) 
			{
				objects[n][i] = (GameObject)Instantiate(originalObject);
				objects[n][i].SetActiveRecursively(false);
			}
		}
	}
	
	
	public static GameObject Create(int type) 
	{
		if (id[type] < UnionC[type])
		{
			GameObject go = objects[type][id[type]];
			id[type]++;
			go.SetActiveRecursively(true);

			return go;
		}
		else 
		{
			GameObject originalObject = UnionT[type];
			objects[type][UnionC[type]] = 
				(GameObject)Instantiate(originalObject);
			UnionC[type]++;
			GameObject go = objects[type][id[type]];
			id[type]++;
			go.SetActiveRecursively(true);
			return go;
		}
	}
	
	public static void Recycle(GameObject go, int type) 
	{
		id[type]--;
		objects[type][id[type]] = go;
		go.SetActiveRecursively(false);
	}
}
