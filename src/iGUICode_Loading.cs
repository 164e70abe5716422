using UnityEngine;
using System.Collections;
using iGUI;
using System.Collections.Generic;

public class iGUICode_Loading : MonoBehaviour
{
	
	
	
	[HideInInspector]
	public iGUILabel Tip, labelLoading;
	[HideInInspector]
	public iGUITextureUV textureUVWH;
	[HideInInspector]
	public iGUIContainer containerLoading;
	public GameObject Monstruo;
	public int Nivel;
	public iGUIRoot GameRootLoading;
	public string[] PrefabsEnemies;

	/// <summary>
	/// Candidate enemy prefab names for the showcase monster, filled once in Start from the first
	/// six PrefabsEnemies entries.
	/// </summary>
	List<string> ListaRandom = new List<string>();
	public int IndexRandom;
	public int Mapa;
	public Transform Spawn;
	public bool Restart;
	
	
	
	/// <summary>
	/// Start shows the entry at index Mapa for Mapa values up to 3, so the first four tips are tied
	/// to those levels; higher levels get a random tip from the whole array.
	/// </summary>
	string[] Tips = new string [] {
		"Tip: Upgrade a hero instead of placing a lot of the same kind!",
		"Tip: Learn how to use the powers in the 'Upgrade Zone'", 
		"Remember: Blue spots increase range, red spots increase attack power!", 
		"You can Download 'Wild Heroes' or 'Wild Heroes HD' on the App Store", 
		"Tip: Need more power? Spend your hard-earned stars in the 'Upgrade Zone!'",
		"Tip: Heroes in wild mode can execute special attacks",
		"Tip: Don't waste your mana! Use it wisely",
		"Tip: Need more stars? Play on Challenge mode and unlock achievements",
		"Tip: Be careful when using 'Speed x2' while fighting sub-bosses and final bosses",
		"Tip: Left-handed? enable left-handed mode in the options menu for a more comfortable experience",
	"Tip: Find new skills, powers and heroes by playing Quest mode!",
	"Tip: Don't underestimate the power of a penguin!"};
	
	float Tiempo;
	int Puntos;
	AsyncOperation LoadL;

	Texture2D TexturaCargar;
	AudioClip SonidoMapa;
		
	static iGUICode_Loading instance = null;
	
	/// <summary>
	/// Start needs PrefabsEnemies to hold at least six names; the list gets all six, or five when
	/// IndexRandom is 0 or 1, since index 4 is then skipped. DontDestroyOnLoad keeps this object
	/// alive through the level change, so Update can still see the finished load and hand over the
	/// downloaded assets.
	/// </summary>
	void Start()
	{
		instance = this;
		
		Resources.UnloadUnusedAssets();

		DontDestroyOnLoad(this.gameObject);
		
		for (int i = 0; i < 6; i++)
		{
			if (IndexRandom == 0 || IndexRandom == 1)
			{
				if (i != 4)
					ListaRandom.Add(PrefabsEnemies[i]);
			}
			else
			{
				ListaRandom.Add(PrefabsEnemies[i]);
			}
		}


        Mapa = PlayerPrefs.GetInt("CLevel", 0);
			
		// One candidate is picked at random, loaded from the enemies folder under Resources, and
		// placed at Spawn with zero local offset and rotation.
		Monstruo = (GameObject)Instantiate(Resources.Load("BestiarioPref/Enemies/" + ListaRandom[Random.Range(0, ListaRandom.Count)]));
		Monstruo.GetComponent<Bestiario>().Change(IndexRandom);
		Monstruo.transform.parent = Spawn;
		Monstruo.transform.localPosition = Vector3.zero;
		Monstruo.transform.localEulerAngles = Vector3.zero;
			
		if (Mapa <= 3)
		{
			Tip.label.text = Tips[Mapa];
		}
		else
		{
			Tip.label.text = Tips[Random.Range(0, Tips.Length)];
		}
		Tiempo = Time.time;
		StartCoroutine("Cambiar");
	}

	/// <summary>
	/// Returns the instance whose Start ran last; it is null until then.
	/// </summary>
	public static iGUICode_Loading getInstance() 
	{ 
		return instance; 
	}
	
	
	/// <summary>
	/// The label cycles through four states, one step every 0.3 seconds, so a full cycle takes
	/// about 1.2 seconds.
	/// </summary>
	void Update()
	{
		if (Time.time > Tiempo + 0.3f)
		{
			if (Puntos == 0)
			{
				labelLoading.label.text = "Loading";
				Puntos = 1;
			}
			else if (Puntos == 1)
			{
				labelLoading.label.text = "Loading .";
				Puntos = 2;
			}
			else if (Puntos == 2)
			{
				labelLoading.label.text = "Loading ..";
				Puntos = 3;
			}
			else if (Puntos == 3)
			{
				labelLoading.label.text = "Loading ...";
				Puntos = 0;
			}
			Tiempo = Time.time;
		}
		
		// Once the async load reports done, the new scene's objects exist, so the tagged lookups
		// below can find them; the object then destroys itself.
		if (LoadL != null && LoadL.isDone)
		{
			Resources.UnloadAsset(textureUVWH.texture);

			if (Nivel == 2)
			{
				GameObject.FindGameObjectWithTag("MapaAcargar").renderer.material.mainTexture = TexturaCargar;
				GameLogic script = GameObject.FindGameObjectWithTag("GL").GetComponent<GameLogic>();
				script.SonidoMapa = SonidoMapa;
				script.audio.clip = script.SonidoMapa;
				script.audio.Play();
			}
			Destroy(this.gameObject);
		}
	}
	
	
	/// <summary>
	/// For level 2 it downloads a map texture and a map sound before loading; other levels only
	/// wait one second.
	/// </summary>
	public IEnumerator Cambiar()
	{
		if (Nivel == 2)
		{
			// The file name joins the saved map name (default "Bosque"), "Normal" and the saved
			// level number, so map "Bosque" at level 3 gives R_BosqueNormal3.jpg.
			string url = "http://assets.example/WH_Texturas/R_" +  PlayerPrefs.GetString("Mapa", "Bosque") + "Normal" +  PlayerPrefs.GetInt("Nivel", 0) + ".jpg";
			WWW Descarga = new WWW(url);
			yield return Descarga; 
			
			// A failed request is tried again three times, a second apart; the level then loads
			// without it.
			for (int intento = 0; Descarga.error != null && intento < 3; intento++)
			{
				yield return new WaitForSeconds(1);
				Descarga = new WWW(url);
				yield return Descarga;
			}
		
			// The texture comes from the last attempt, whatever its outcome.
			TexturaCargar = Descarga.texture;
			
			
			url = "http://assets.example/WH_Texturas/R_" + PlayerPrefs.GetString("Mapa", "Bosque") + ".ogg";
			
			WWW Descarga2 = new WWW(url);
			yield return Descarga2; 
			
			for (int intento = 0; Descarga2.error != null && intento < 3; intento++)
			{
				yield return new WaitForSeconds(1);
				Descarga2 = new WWW(url);
				yield return Descarga2;
			}
			
			SonidoMapa = Descarga2.audioClip;
		}
		else
		{
			yield return new WaitForSeconds(1);
		}
		// Low priority lets the loading screen keep animating while the level loads in the
		// background.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		// The level load starts only after both downloads end, so TexturaCargar and SonidoMapa
		// are set by the time Update sees isDone.
		LoadL = Application.LoadLevelAsync(Nivel);
	}
}
