using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level tables of quest mode for the map and level chosen in PlayerPrefs ("Mapa"/"Nivel", or
/// "MapaSave"/"NivelSave" while a saved game is resumed). Every member is worked out again on each
/// access, so a new level always reads its own tables, and Mapas is a fresh copy each time because
/// Board writes towers into it.
/// </summary>
public static class MatrizMapas
{
	static readonly string[] NombresMapas = {"Bosque","Hielo","Isla","Fuego","Ancestral"};
	
	// Enemies of each map and level, in table order. Sub-bosses come before the boss, and a boss
	// always comes last: it walks alone in the last wave.
	static readonly string[][][] EnemigosNiveles = {
		new string[][]{
			new string[]{"Brownie","Fairy"},
			new string[]{"Brownie","Fairy","Orco","GoblinI"},
			new string[]{"Orco","GoblinI","Treant","GoblinII"},
			new string[]{"Brownie","Orco","Treant","GoblinII","Ciclope"}},
		new string[][]{
			new string[]{"Brownie","Fairy","Orco"},
			new string[]{"GoblinI","Treant","Orco"},
			new string[]{"Treant","GoblinI","GoblinII","Golem"},
			new string[]{"Brownie","GoblinI","Golem","Yeti"}},
		new string[][]{
			new string[]{"Brownie","Fairy","MonstruoMarino"},
			new string[]{"Orco","GoblinI","MonstruoMarino","Treant"},
			new string[]{"Treant","GoblinII","Golem","Triton"},
			new string[]{"Treant","Orco","Triton","Grifo"}},
		new string[][]{
			new string[]{"Brownie","Fairy","Orco","MonstruoMarino"},
			new string[]{"GoblinI","Treant","GoblinII"},
			new string[]{"Orco","Golem","Triton","Minotauro"},
			new string[]{"Orco","GoblinII","Minotauro","Dragon"}},
		new string[][]{
			new string[]{"Brownie","Fairy","Orco","GoblinI"},
			new string[]{"Treant","MonstruoMarino","Golem"},
			new string[]{"Triton","Minotauro","Troya"},
			new string[]{"Orco","Treant","Minotauro","Boss"}}};
	
	static readonly string[] SubBosses = {"GoblinII","Golem","Triton","Minotauro","Troya"};
	static readonly string[] Bosses = {"Ciclope","Yeti","Grifo","Dragon","Boss"};
	
	// Base health and attack of each enemy. Health is on the scale of the powers' damages below.
	static readonly Dictionary<string,int[]> Stats = new Dictionary<string,int[]>{
		{"Brownie",new int[]{600,2}},{"Fairy",new int[]{500,2}},{"Orco",new int[]{1200,4}},{"GoblinI",new int[]{800,3}},
		{"Treant",new int[]{1800,5}},{"MonstruoMarino",new int[]{1400,5}},{"GoblinII",new int[]{5000,8}},
		{"Golem",new int[]{8000,10}},{"Triton",new int[]{7000,10}},{"Minotauro",new int[]{9000,12}},{"Troya",new int[]{12000,12}},
		{"Ciclope",new int[]{18000,15}},{"Yeti",new int[]{20000,15}},{"Grifo",new int[]{22000,15}},{"Dragon",new int[]{20000,20}},
		{"Boss",new int[]{40000,25}}};
	
	// The six lanes as row and column points, in pairs (0,1), (2,3), (4,5). The two lanes of a pair
	// have as many points as each other; every lane ends in column 15 before the castle. The long
	// lanes carry points midway along their straights, where bosses open portals and throw.
	static readonly int[][] Carriles = {
		new int[]{1,0, 1,4, 1,7, 5,7, 5,11, 5,15},
		new int[]{2,0, 2,3, 2,6, 6,6, 6,11, 6,15},
		new int[]{10,0, 10,5, 10,10, 8,10, 8,12, 8,15},
		new int[]{9,0, 9,5, 9,9, 7,9, 7,12, 7,15},
		new int[]{0,13, 3,13, 3,15},
		new int[]{0,12, 4,12, 4,15}};
	
	internal static string NombreMapa
	{
		get
		{
			if(PlayerPrefs.GetInt("ResumeGame",0) == 1)
				return PlayerPrefs.GetString("MapaSave","Bosque");
			return PlayerPrefs.GetString("Mapa","Bosque");
		}
	}
	
	internal static int IndiceMapa
	{
		get
		{
			int index = System.Array.IndexOf(NombresMapas, NombreMapa);
			return index < 0 ? 0 : index;
		}
	}
	
	internal static int Nivel
	{
		get
		{
			int nivel = PlayerPrefs.GetInt("ResumeGame",0) == 1 ? PlayerPrefs.GetInt("NivelSave",0) : PlayerPrefs.GetInt("Nivel",0);
			return Mathf.Clamp(nivel,0,3);
		}
	}
	
	/// <summary>Path pairs in use: one on the first level of a map, two on the second, three after.</summary>
	internal static int Pares
	{
		get { return Mathf.Min(Nivel + 1, 3); }
	}
	
	static string[] EnemigosBase
	{
		get { return EnemigosNiveles[IndiceMapa][Nivel]; }
	}
	
	/// <summary>Waves of the level: 4 on the first level of a map, up to 7 on the last.</summary>
	internal static int Oleadas
	{
		get { return 4 + Nivel; }
	}
	
	/// <summary>
	/// The grid [12,18]: 0 free, 2 range spot, 4 boost spot, 3 castle, 7 tree, 8 path.
	/// </summary>
	public static int[,] Mapas
	{
		get
		{
			int[,] mapa = new int[12,18];
			for(int i = 4; i <= 7; i++)
			{
				mapa[i,16] = 3;
				mapa[i,17] = 3;
			}
			for(int c = 0; c < Pares * 2; c++)
			{
				int[] p = Carriles[c];
				for(int k = 0; k + 3 < p.Length; k += 2)
				{
					for(int i = Mathf.Min(p[k],p[k+2]); i <= Mathf.Max(p[k],p[k+2]); i++)
						for(int j = Mathf.Min(p[k+1],p[k+3]); j <= Mathf.Max(p[k+1],p[k+3]); j++)
							mapa[i,j] = 8;
				}
			}
			// The blue spots beside the castle (3,16) and (8,16) reach the enemies that stand before it.
			int[][] puntos = {new int[]{3,3,2}, new int[]{7,3,4}, new int[]{4,10,2}, new int[]{0,9,4}, new int[]{11,13,2}, new int[]{6,12,4}, new int[]{3,16,2}, new int[]{8,16,2}};
			foreach(int[] p in puntos)
			{
				if(mapa[p[0],p[1]] == 0)
					mapa[p[0],p[1]] = p[2];
			}
			if(IndiceMapa == 0 && Nivel == 3)
				mapa[4,4] = 7;
			return mapa;
		}
	}
	
	/// <summary>Each lane as "NN" points followed by NN "RRCC" row and column pairs.</summary>
	public static string[] Caminos
	{
		get
		{
			string[] caminos = new string[Pares * 2];
			for(int c = 0; c < caminos.Length; c++)
			{
				int[] p = Carriles[c];
				string texto = (p.Length / 2).ToString("00");
				for(int k = 0; k < p.Length; k++)
					texto += p[k].ToString("00");
				caminos[c] = texto;
			}
			return caminos;
		}
	}
	
	/// <summary>Pool prefab names "Enemy_Map", index-aligned with MatrizEnemigos and NivelEnemigos.</summary>
	public static string[] Enemigos
	{
		get
		{
			string[] nombres = new string[EnemigosBase.Length];
			for(int i = 0; i < nombres.Length; i++)
				nombres[i] = EnemigosBase[i] + "_" + NombreMapa;
			return nombres;
		}
	}
	
	/// <summary>
	/// One [3,n] table per enemy: row 0 the wave, row 1 the count, row 2 the path code 0, 2 or 4.
	/// Regular enemies come in from their own wave on, spread over the path pairs; a sub-boss walks in
	/// the wave before the last, and a boss alone in the last.
	/// </summary>
	public static int[][,] MatrizEnemigos
	{
		get
		{
			string[] nombres = EnemigosBase;
			int oleadas = Oleadas;
			bool jefe = System.Array.IndexOf(Bosses, nombres[nombres.Length - 1]) >= 0;
			int[][,] tablas = new int[nombres.Length][,];
			for(int i = 0; i < nombres.Length; i++)
			{
				List<int[]> entradas = new List<int[]>();
				if(System.Array.IndexOf(Bosses, nombres[i]) >= 0)
				{
					entradas.Add(new int[]{oleadas - 1, 1, 0});
				}
				else if(System.Array.IndexOf(SubBosses, nombres[i]) >= 0)
				{
					entradas.Add(new int[]{oleadas - 2, 1, 2 * ((oleadas - 2) % Pares)});
				}
				else
				{
					int ultima = jefe ? oleadas - 2 : oleadas - 1;
					for(int w = Mathf.Min(i, ultima); w <= ultima; w++)
						entradas.Add(new int[]{w, Mathf.Min(3, 2 + w / 2), 2 * ((w + i) % Pares)});
				}
				tablas[i] = new int[3,entradas.Count];
				for(int j = 0; j < entradas.Count; j++)
					for(int k = 0; k < 3; k++)
						tablas[i][k,j] = entradas[j][k];
			}
			return tablas;
		}
	}
	
	/// <summary>Per enemy [2,1]: base health, then attack.</summary>
	public static int[][,] NivelEnemigos
	{
		get
		{
			string[] nombres = EnemigosBase;
			int[][,] tablas = new int[nombres.Length][,];
			for(int i = 0; i < nombres.Length; i++)
				tablas[i] = new int[,]{{Stats[nombres[i]][0]},{Stats[nombres[i]][1]}};
			return tablas;
		}
	}
	
	/// <summary>
	/// The five powers by upgrade level 0..3: arrows {seconds, damage per arrow, arrows}, freeze
	/// {seconds, enemies}, lightning {seconds, damage}, fire {seconds, damage each frame it is held},
	/// black hole {seconds}. An arrow poisons for damage/(100*(4-level)) and the fire burns for
	/// damage/25, so both are above 0 at every level.
	/// </summary>
	public static int[][,] MatrizPoderes
	{
		get
		{
			return new int[][,]{
				new int[,]{{4,400,10},{5,500,14},{6,600,18},{7,700,24}},
				new int[,]{{4,3},{5,4},{6,5},{7,6}},
				new int[,]{{5,800},{6,1100},{7,1400},{8,1800}},
				new int[,]{{5,200},{6,280},{7,360},{8,480}},
				new int[,]{{4},{5},{6},{7}}};
		}
	}
	
	/// <summary>
	/// [5, upgrade level]: heal share of the castle, seconds per point of mana, boost of a red spot,
	/// range factor of a blue spot, fruit drop chance in percent.
	/// </summary>
	public static float[,] Habilidades
	{
		get
		{
			return new float[,]{
				{0.2f,0.3f,0.4f,0.5f},
				{1f,0.8f,0.6f,0.4f},
				{0.2f,0.3f,0.4f,0.5f},
				{1.2f,1.3f,1.4f,1.5f},
				{5f,8f,11f,15f}};
		}
	}
	
	/// <summary>[3, upgrade level]: castle health, starting fruit, starting mana.</summary>
	public static int[,] HabilidadesBase
	{
		get
		{
			return new int[,]{
				{100,125,150,200},
				{300,350,400,500},
				{50,60,70,80}};
		}
	}
	
	/// <summary>Health factor of the enemies of each wave.</summary>
	public static float[] Difucultad
	{
		get
		{
			float[] factores = new float[10];
			for(int w = 0; w < factores.Length; w++)
				factores[w] = 1f + 0.25f * w;
			return factores;
		}
	}
	
	/// <summary>The map's enemies that are neither sub-bosses nor bosses, for the challenge.</summary>
	internal static string[] EnemigosComunes
	{
		get
		{
			List<string> nombres = new List<string>();
			foreach(string nombre in Enemigos)
			{
				string baseName = nombre.Substring(0, nombre.IndexOf('_'));
				if(System.Array.IndexOf(SubBosses, baseName) < 0 && System.Array.IndexOf(Bosses, baseName) < 0)
					nombres.Add(nombre);
			}
			return nombres.ToArray();
		}
	}
}
