/*
 * Forces a full garbage collection on each frame whose count is a multiple of frameFreq.
 */
using UnityEngine;
 
internal class GarbageCollectManager : MonoBehaviour
{
    public int frameFreq = 30;
   
    void Update()
    {
        if(Time.frameCount % frameFreq == 0)
        {
            System.GC.Collect();
        }
    }
}
