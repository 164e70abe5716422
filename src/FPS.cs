/*
 * Shows an average frame rate in the attached GUIText, accumulating timeScale/deltaTime over each
 * updateInterval. It colours the text red below 10, yellow below 30 and green otherwise, and
 * disables itself in Start if no GUIText exists.
 */
using UnityEngine;
 
public class FPS : MonoBehaviour
{
  public float updateInterval = 0.5f;
	
  private float accum;
  private int frames;
  private float timeleft;
 
  void Start()
  {
    if( !guiText ) {
      enabled = false;
      return;
    }
 
    timeleft = updateInterval;  
  }
 
  void Update()
  {
    timeleft -= Time.deltaTime;
    accum += Time.timeScale/Time.deltaTime;
    ++frames;
 
    if( timeleft <= 0.0 )
    {
      float fps = accum/frames;
      string format = System.String.Format("{0:F2} FPS",fps);
      guiText.text = format;
 
      if(fps < 10)
        guiText.material.color = Color.red;
      else 
        if(fps < 30)
          guiText.material.color = Color.yellow;
      else
        guiText.material.color = Color.green;
      timeleft = updateInterval;
      accum = 0.0F;
      frames = 0;
    }
  }
}
