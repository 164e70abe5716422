/*
 * Jitters its object's local position each frame to draw an electric arc. The offset is pulled
 * back toward the origin by 1/largo and nudged by random steps of width zip on the axes Vertical
 * selects. With Reciclar set, it returns its parent to PoolUtilities after Timedestruction
 * seconds.
 */
using UnityEngine;

public class electro : MonoBehaviour {

	Vector3 check3;
	Vector3 check= Vector3.zero; 
	public float largo, zip;
	public int Vertical;
	public bool Reciclar;
	public float Timedestruction;
	
	Transform ThisTransform;
	
	SpawnPool PoolUtilities;
	private int OP;
	private float Tiempo;
	
	// Use this for initialization
	void Start () {
		if(Reciclar)
		{
			PoolUtilities = PoolManager.Pools["PoolUtilities"];
		}
		ThisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// OP goes back to 0 on despawn, so the timer restarts the next time the pooled object
		// updates.
		if(OP == 0)
		{
			OP = 1;
			Tiempo = Time.time;
		}
		// Pull-back toward the origin: check (2,0,0) with largo 4 gives (-0.5,0,0) before any
		// noise.
		check3 = -check;
		check3/=largo;
		if (Vertical == 0)
		{
			check3.x+= Randomico.RandomRange.GetNormal(0,zip)-zip/2;
			check3.y = 0;
			check3.z+= Randomico.RandomRange.GetNormal(0,zip)-zip/2;
			check+= check3;
		}
		else
		if (Vertical == 1)
		{
			check3.y+=Randomico.RandomRange.GetNormal(0,zip)-zip/2;
			check3.x = 0;
			check3.z = 0;
			check+=  check3;
			// In vertical mode the arc never drops below its parent's origin.
			if (check.y < 0)
			{
				check.y = 0;
			}
		}
		else
		
		{
			check3.x+=Randomico.RandomRange.GetNormal(0,zip)-zip/2;
			check3.y+=Randomico.RandomRange.GetNormal(0,zip)-zip/2;
			check3.z+=Randomico.RandomRange.GetNormal(0,zip)-zip/2;
			check+=  check3;
		}
		ThisTransform.localPosition = check;
		if(Reciclar && Time.time - Tiempo > Timedestruction)
		{
			OP = 0;
			PoolUtilities.Despawn(ThisTransform.parent);
		}
	}
}
