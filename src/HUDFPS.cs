using UnityEngine;

/// <summary>
/// Displays the average frame rate over each UpdateInterval, as text in the top-left corner.
/// </summary>
public class HUDFPS : MonoBehaviour {

	public float UpdateInterval = 0.5F; 
	
	private float _accum; // FPS accumulated over the interval
	private int _frames; // Frames drawn over the interval
	private float _timeleft;  // Left time for current interval
	private string _fps;

	private void Start ()
	{
		_timeleft = UpdateInterval;  
	}
	
	private void Update ()
	{
		_timeleft -= Time.deltaTime;
		// Dividing by timeScale adjusts each frame's rate for slowed or sped-up time. For example,
		// timeScale 1 and a 0.02 s frame add 50.
		_accum += Time.timeScale/Time.deltaTime;
		++_frames;
		
		// Interval ended - update GUI text and start new interval
		if( _timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = _accum/_frames;
			
			_fps = string.Format("{0:F2} FPS",fps);
			
			_timeleft = UpdateInterval;
			_accum = 0;
			_frames = 0;
		}
	}

	private void OnGUI()
	{
		GUI.Label( new Rect(30,30,100,50),_fps);
	}
}
