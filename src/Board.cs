/*
 * Keeps a 12 by 18 grid of cell codes and maps it to world space, one column per 16.66 units along
 * +x and one row per 33.35 units along -z from this object. Start loads or mirrors the map, spawns
 * pickups and places the castle sprites. It also turns each path string into world points on the
 * GameLogic it finds. CuboSuperior picks a tower's cell, TorreAmatriz or CambioMatriz mark it, and
 * QuitardeMatriz clears it, keeping Tablero and TransformsTorres in step.
 */
using UnityEngine;

public class Board : MonoBehaviour {
	
	bool Arbol;
	private GameLogic Logic;
	
	bool Colocado;
	int F,C;
	int FC,CC;
	Vector3 PosBarra;
	
	int CantFilas = 12;
	int CantColumnas = 18;
	
	public int i, j;
	
	Transform[,] TransformsTorres = new Transform[12,18];
	
	int [,]Tablero = new int[12 ,  18];
	
	Vector3 ArbolPosN = new Vector3(76.25358f, 20, -211.5759f);
	Vector3 ArbolPosI = new Vector3(224.9076f, 20, -211.5759f);
	
	
	Vector3 PosCordenadas;
	Vector3 Rango;
	Vector3 Boost;
	public Transform[] PowerYrango;
	
	int tipoJuego;
	
	void Start () {
		tipoJuego = PlayerPrefs.GetInt("TipoJuego",0);
		Logic = FindObjectOfType(typeof(GameLogic)) as GameLogic;
		if(Logic.Orientacion == 0){ 
			Tablero = MatrizMapas.Mapas;
		}
		else{
			Tablero = InvertirMatriz();
		}
		for(int i =0; i < CantFilas; i++){
			for(int j =0; j < CantColumnas; j++){
				// Row-major scan: F,C keep the first cell holding 3, while FC,CC are overwritten
				// up to the last one. The bar uses the first such cell and the look target uses
				// the last.
				if(Tablero[i,j]==3 && Colocado == false){
					F=i;
					C=j;
					Colocado = true;
				}
				
				if(Tablero[i,j]==3 ){
					FC=i;
					CC=j;
				}
				
				if (Tablero[i,j]==7){
					Arbol = true;	
				}
				
				// Cells 2 and 4 get a pooled pickup only outside game type 1; their codes stay in
				// Tablero either way.
				if(tipoJuego != 1){
					if(Tablero[i,j]==2){
						Rango.z = transform.position.z - i * 33.35f;
						Rango.x = transform.position.x + j * 16.66f;
						PoolManager.Pools["PoolUtilities"].Spawn(PowerYrango[1]).position = Rango;
					}
					
					
					if(Tablero[i,j]==4){
						Boost.z = transform.position.z - i * 33.35f;
						Boost.x = transform.position.x + j * 16.66f;
						PoolManager.Pools["PoolUtilities"].Spawn(PowerYrango[0]).position = Boost;
					}
				}
				
			}
		}
		Vector3 PosCastillo = new Vector3();
		PosCastillo.x = transform.position.x + C*16.66f;
		PosCastillo.z = transform.position.z - F*33.35f;
		PosBarra = PosCastillo + Vector3.up * 50 + Vector3.back *5;
		
		PosCastillo.x = transform.position.x + CC*16.66f;
		PosCastillo.z = transform.position.z + FC *-33.35f;		
		Logic.CasttleLook = PosCastillo;
		
		if(tipoJuego == 1){
			Logic.PosicionTorreCha = PosCastillo;
		}
		
		// Type 0 shifts the sprites 2.5 and flips their x scale when the map is mirrored; other
		// types keep the same positions but at y -100.
		if(tipoJuego == 0){
		if(Logic.Orientacion == 0){
			PosCastillo += Vector3.right * 2.5f ;
			Logic.CastilloSprite.transform.localScale = new Vector3(3.3f,1,5.82f);
			Logic.CastilloSprite2.transform.localScale = new Vector3(3.3f,1,4);
			PosBarra+= Vector3.left * 3;
		}
		else{
			PosCastillo += Vector3.left * 2.5f;
			Logic.CastilloSprite.transform.localScale = new Vector3(-3.3f,1,5.82f);
			Logic.CastilloSprite2.transform.localScale = new Vector3(-3.3f,1,4);
			
			PosBarra+= Vector3.right * 3;
		}
		
		Logic.CastilloSprite.transform.position = PosCastillo + Vector3.forward *19.629f;
		Logic.PosIniCatillo = PosCastillo + Vector3.forward *19.629f;
		Logic.CastilloSprite2.transform.position = PosCastillo +  Vector3.up *13.538f;
		Logic.PosIniCatillo2 = PosCastillo+  Vector3.up *13.538f;
		}
		else{
			PosCastillo.y = -100;
			Logic.CastilloSprite.transform.position = PosCastillo + Vector3.forward *19.629f;
			Logic.PosIniCatillo = PosCastillo + Vector3.forward *19.629f;
			Logic.CastilloSprite2.transform.position = PosCastillo +  Vector3.up *13.538f;
			Logic.PosIniCatillo2 = PosCastillo+  Vector3.up *13.538f;
			
		}
		
		if(Arbol){
			Logic.Arbol.SetActiveRecursively(true);
			if(Logic.Orientacion == 0){
				Logic.Arbol.transform.position = ArbolPosN;
			}else{
				Logic.Arbol.transform.position = ArbolPosI;
			}
			
		}
		
		if(tipoJuego == 0){
			Logic.Caminos = new Vector3[MatrizMapas.Caminos.Length][];
		}
		else{
			Logic.Caminos = new Vector3[MatrizMapasC.Caminos.Length][];
		}
		
		if(Logic.Orientacion == 0){
			for(int i = 0; i < Logic.Caminos.Length; i++){
				Logic.Caminos[i] = MatrizVertices(i,Logic.Caminos[i],false);
			}
		}else{
			for(int i = 0; i < Logic.Caminos.Length; i++){
				Logic.Caminos[i] = MatrizVertices(i,Logic.Caminos[i],true);
			}
		}
		
		if(Logic.Resume){
			Logic.Save.Load();
		}
	}
	
	/// <summary>
	/// Reads two digits as the point count, then a two-digit row and column per point. For
	/// "01"+"0305" the point is 100.05 below and 83.3 right of the origin, or 199.92 right when
	/// invertir uses column 17-5=12. A string shorter than its count needs makes Substring throw;
	/// callers use the returned array.
	/// </summary>
	public Vector3[] MatrizVertices(int nivel, Vector3[] MatrizBase,bool invertir){
		
		string CDecadenaCaminos = string.Empty;
		string DecadenaCaminos;
		if(tipoJuego == 0){
			DecadenaCaminos = MatrizMapas.Caminos[nivel];
		}else{
			DecadenaCaminos = MatrizMapasC.Caminos[nivel];
		}
		int[] ii = new int [2];
		int cadenaInc = 2;
		Vector3[] Caminos = new Vector3[int.Parse(DecadenaCaminos.Substring(0,2))];
		MatrizBase = new Vector3[Caminos.Length];
		

		for(int z = 0; z < Caminos.Length; z ++){
			for(int w = 0; w < 2; w++){
				CDecadenaCaminos = DecadenaCaminos.Substring(cadenaInc,2);
				if(w==0){
					ii[0] = int.Parse(CDecadenaCaminos);
				}else{
					ii[1] = int.Parse(CDecadenaCaminos);
				}
				cadenaInc += 2;
			}
			if(invertir){
				PosCordenadas.z = transform.position.z - ii[0] * 33.35f;
				PosCordenadas.x = transform.position.x + (17 - ii[1]) * 16.66f;
				Caminos[z] = PosCordenadas;
			}
			else{
				PosCordenadas.z = transform.position.z - ii[0] * 33.35f;
				PosCordenadas.x = transform.position.x + ii[1] * 16.66f;
				Caminos[z] = PosCordenadas;
			}
		}
		return Caminos;
	}
	
	/// <summary>
	/// Rounds a position to the nearest row and column, shifts the row up by Zoom-1 and keeps it in
	/// 0..10. For z 100 below the origin, |-83.325/33.35| floors to row 2; Zoom 2 gives row 1.
	/// Returns the cell centre with y set to its code and leaves i and j for TorreAmatriz.
	/// </summary>
	public Vector3 CuboSuperior(Vector3 Torre, int Zoom){
		Vector3 Centro;
		Centro = new Vector3();
		i = Mathf.FloorToInt(Mathf.Abs((Torre.z  - transform.position.z + 16.675f) / 33.35f));
		j = Mathf.FloorToInt(Mathf.Abs((Torre.x - transform.position.x + 8.33f) / 16.66f));
		if(i > 0 + Zoom- 1){
			i = i - Zoom + 1;
		}
		if(i < 0){
			i = 0;
		}else if(i > 10){
			i = 10;
		}
		Centro.x = transform.position.x + j * 16.66f;
		
		Centro.z = transform.position.z - (i) * (33.35f) + 2.084375f;
		
		Centro.y = Tablero[i , j];
		
		return Centro;
	}
	
	/// <summary>
	/// Works on the i,j from the last CuboSuperior call. Codes 0, 2 and 4 become 1, 5 and 6; the
	/// transform is stored whatever the code.
	/// </summary>
	public void TorreAmatriz(Transform TranformTorre){	
		
		if(Tablero[i,j]== 0){
			Tablero[i,j]= 1;
		}
		else if( Tablero[i,j]== 2){
			Tablero[i,j]=5;
		}
		else if(Tablero[i,j]== 4){
			Tablero[i,j]= 6;
		}
		TransformsTorres[i,j] = TranformTorre;
		
	}
	
	/// <summary>
	/// Turns 1, 6 and 5 back into 0, 4 and 2 for the cell under the tower, one row lower than plain
	/// rounding gives, then clears its transform and sends Reciclar.
	/// </summary>
	public void QuitardeMatriz(Transform Torre){
		int i = Mathf.FloorToInt(Mathf.Abs((Torre.position.z  - transform.position.z + 16.675f) / 33.35f)) + 1;
		int j = Mathf.FloorToInt(Mathf.Abs((Torre.position.x - transform.position.x + 8.33f) / 16.66f));
		
		if(Tablero[i,j]== 1){
			Tablero[i,j]= 0;
		}else if(Tablero[i,j]== 6){
			Tablero[i,j] = 4;
		}
		else if(Tablero[i,j]==5 ){
			Tablero[i,j] = 2; 
		}
		TransformsTorres[i,j] = null;
		
		Torre.SendMessage("Reciclar", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Mirrors MatrizMapas.Mapas left to right: column j takes column 17-j.
	/// </summary>
	private int [,] InvertirMatriz(){
		
		
		int[,] TableroI = new int[12,18];
		int[,] TableroBase = MatrizMapas.Mapas;
		
		for(int i = 0; i < TableroI.GetLength(0) ; i ++){
			for(int j = 0; j < TableroI.GetLength(1) ;j ++){
				TableroI[i,j] = TableroBase[i,17 - j];
			}
		}
		return TableroI;
	}
	
	/// <summary>
	/// Same code changes as TorreAmatriz for row y, column x. Returns the old code 0, 2 or 4, or 10
	/// when the cell holds anything else and nothing is stored.
	/// </summary>
	public int CambioMatriz(int y, int x, Transform Torre){
		if(Tablero[y,x]== 0){
			Tablero[y,x]=1;
			TransformsTorres[y,x] = Torre;
			return 0;
		}else if(Tablero[y,x]== 2){
			Tablero[y,x] = 5;
			TransformsTorres[y,x] = Torre;
			return 2;
		}else if(Tablero[y,x]== 4){
			Tablero[y,x] = 6;
			TransformsTorres[y,x] = Torre;
			return 4;
		}
		return 10;
	}
}
