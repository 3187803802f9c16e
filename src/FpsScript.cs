using UnityEngine;

public class FpsScript : MonoBehaviour 
{
    private float updateInterval = 0.5f;
    
    private float accum; // FPS accumulated over the interval
    private int frames;  // Frames drawn over the interval
    private float timeleft; // Left time for current interval
    
    private void Start()
    {
        timeleft = updateInterval;  
    }
    
    private void Update()
    {
        timeleft -= Time.deltaTime;
        // This sums per-frame rates, not frames over elapsed time. Frames of 10 ms and 30 ms
        // average 66.7, not 50.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;
        
        // Interval ended - update GUI text and start new interval
        if (timeleft <= 0.0)
        {
            DebugWindow.GetInstance().Print("FPS", string.Empty + (accum / frames).ToString("f2"));
            // Resets rather than carrying the overshoot, so each interval runs up to one frame
            // long.
            timeleft = updateInterval;
            accum = 0.0f;
            frames = 0;
        }
    }
}
