using UnityEngine;

/// <summary>
/// Level tables of challenge mode. The grid and the health factors come from MatrizMapas, so the
/// lanes are the quest lanes of the same level; each spawn takes a random common enemy of the map.
/// Only wave 0 ever spawns in a challenge, over and over.
/// </summary>
public static class MatrizMapasC
{
	public static string[] Caminos
	{
		get { return MatrizMapas.Caminos; }
	}
	
	public static string[] Enemigos
	{
		get { return MatrizMapas.EnemigosComunes; }
	}
	
	/// <summary>One wave-0 table per path pair, its count growing with the level.</summary>
	public static int[][,] MatrizEnemigos
	{
		get
		{
			int[][,] tablas = new int[MatrizMapas.Pares][,];
			for(int i = 0; i < tablas.Length; i++)
				tablas[i] = new int[,]{{0},{2 + MatrizMapas.Nivel},{2 * i}};
			return tablas;
		}
	}
	
	/// <summary>Per table: base health (a third of it counts, see GameLogic) and attack.</summary>
	public static int[][,] NivelEnemigos
	{
		get
		{
			int[][,] tablas = new int[MatrizMapas.Pares][,];
			for(int i = 0; i < tablas.Length; i++)
				tablas[i] = new int[,]{{1800 + 600 * MatrizMapas.Nivel},{6}};
			return tablas;
		}
	}
	
	public static int[][,] MatrizPoderes
	{
		get { return MatrizMapas.MatrizPoderes; }
	}
	
	public static float[,] Habilidades
	{
		get { return MatrizMapas.Habilidades; }
	}
}
