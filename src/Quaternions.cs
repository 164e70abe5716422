using UnityEngine;

/// <summary>
/// Copies the current rotation into public fields each frame so it can be read in the Inspector.
/// </summary>
public class Quaternions : MonoBehaviour {

	public float x = 0, y = 0, z = 0, w = 0;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		x = transform.rotation.x;
		y = transform.rotation.y;
		z = transform.rotation.z;
		w = transform.rotation.w;
	}
}
