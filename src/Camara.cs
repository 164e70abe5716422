/*
 * Drives an orthographic camera. Each frame it either jitters around a saved pose while a shake
 * decays, or eases the zoom toward its target and keeps the view inside fixed bounds. Shake,
 * MediumShake and LowShake set the shake state that Update reads, and Stop ends it.
 */
using UnityEngine;

public class Camara : MonoBehaviour {
	
	public float Diferencia;
	
	private float currentZoom = 80;
	public float zoomMin = -5;
	public float zoomMax = 5f;
	public float zoomVelocity = 1f;
	public float zoom = 80;
	
	public Vector3 Posicion;
	
	public float seekTime = 1;
	public Vector3 CurrentPos;
	public float seekTimeSlide = 1;
	public bool Smoot=true;
	
	public Vector3 PosVelocity;
	
	private Vector3 PosicionCentro;
	
	public float limite;
	public float mitad;
	
	private float Posy;
 
	
	public static float Angulo;
	
	// Use this for initialization
	void Start () {
		zoom=110;
		zoomMax = 110;
		Euler.x=34;
		Posy =99.2236f;
		Angulo =160;
		transform.eulerAngles = Euler;
		currentZoom = zoom;
		Diferencia = transform.position.z + 140.44f;
		Posicion = transform.position;
		CurrentPos = Posicion;
		Limites[2] = limite;
		mitad = limite/2;
		// At start PosicionCentro.z is -mitad, halfway through the 0..limite range checked in
		// Update.
		Diferencia = transform.position.z + mitad;
	}
	
	Vector3 Euler = new Vector3(0,0,0);
	float[] Limites = new float[]{0,0, 280.88f, 300};
	float[] BXA  = new float[2];
	
	void Update () {
		if (shake_intensity > 0){
			transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
			
			transform.rotation = new Quaternion(
				originRotation.x + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.y + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.z + Random.Range(-shake_intensity,shake_intensity)*.2f,
				originRotation.w + Random.Range(-shake_intensity,shake_intensity)*.2f);
			shake_intensity -= shake_decay * Time.deltaTime;
			// Only rotation is restored when the shake ends; the next non-shake frame sets the
			// position again.
			if(shake_intensity <=0){
					transform.eulerAngles = Euler;
			}
		}
		else{
		//Speed
		if(Mathf.Abs(zoom-currentZoom) > 2f){
			currentZoom	=Mathf.SmoothDamp(currentZoom, zoom, ref zoomVelocity, seekTime );
			// While the zoom is still easing, Smoot false makes the position snap instead of also
			// smoothing.
			Smoot = false;
		}
		else{
			currentZoom = zoom;
			Smoot = true;
		}
		
		camera.orthographicSize = currentZoom;
		
		Posicion.x = Mathf.Clamp(Posicion.x, 0, Limites[3]);
		
		PosicionCentro.z = Posicion.z -Diferencia;
		PosicionCentro.x = Posicion.x;
		PosicionCentro.y = 0;
		
		// Half extents of the visible area scale with zoom: at orthographicSize equal to zoomMax
		// of 110, BXA[0] is 150, and at 55 it is 75. The checks below push Posicion back so that
		// extent stays within Limites.
		BXA[1] =  (camera.orthographicSize * limite/zoomMax)/2;
		BXA[0] =  (camera.orthographicSize * 300 /zoomMax)/2;

		
		if( Limites[0]>Mathf.Abs(PosicionCentro.z) - BXA[1]){
			Posicion.z= -BXA[1] + Diferencia;
		}
		if( Limites[1]>Mathf.Abs(PosicionCentro.x)-BXA[0]){
			Posicion.x= BXA[0];
		}
		if(Limites[2]<Mathf.Abs(PosicionCentro.z)+BXA[1]){
			Posicion.z= -Limites[2] + BXA[1] + Diferencia;
		}
		if(Limites[3]<Mathf.Abs(PosicionCentro.x) + BXA[0]){
			Posicion.x= Limites[3]-BXA[0];
		}
		Posicion.y=Posy;
		if(Posicion!=CurrentPos && Smoot){
			CurrentPos = Vector3.SmoothDamp(CurrentPos ,Posicion , ref PosVelocity, seekTimeSlide);
			transform.position = CurrentPos;
		}
		else if( Posicion != transform.position ){
			transform.position = Posicion;
			CurrentPos = Posicion;
		}
		
		}
	}
	
	/// Shaker
	
	public float ShakeDecay;
	public float ShakeInensiy;
	
	public void Shake(){
	 	originPosition = transform.position;
		originRotation = transform.rotation;
		// Duration is about intensity over decay, so scaling both by 0.5 or 0.1 in the variants
		// keeps the same length and only weakens the shake. Intensity 1 with decay 2 lasts 0.5
		// seconds in all three.
		shake_intensity = ShakeInensiy;
		shake_decay     = ShakeDecay;
	}
	
	
	public void MediumShake(){
	 	originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = ShakeInensiy * .5f;
		shake_decay     = ShakeDecay * .5f;
	}
	
	
	public void LowShake(){
	 	originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = ShakeInensiy * .1f;
		shake_decay     = ShakeDecay * .1f;
	}
	
	public void Stop(){
		shake_intensity = 0; 
		transform.eulerAngles = Euler;
	}
	
	
	private Vector3  originPosition= Vector3.zero;
	private Quaternion originRotation;
	private float shake_decay;
	public float shake_intensity;
}
