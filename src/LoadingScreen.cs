/*
 * As soon as the object wakes, frees two textures and any unreferenced assets, then loads the
 * scene at build index LevelToLoad.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	public int LevelToLoad;
	
	public Texture TexDes1;
	public Texture TexDes2;
	// Use this for initialization
	void Awake () 
	{
		Resources.UnloadAsset(TexDes1);
		Resources.UnloadAsset(TexDes2);
		Resources.UnloadUnusedAssets();
		Application.LoadLevel(LevelToLoad);
	}
	
	
}
