using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour 
{
	public Text fpsText;
	
	private int frameCount;
	private float dt;
	private float fps;
	private float updateRate = 4f;  // 4 updates per sec

	void Update () 
	{
		frameCount++;
		dt += Time.deltaTime;
		if(dt > 1/updateRate)
		{
			fps = frameCount / dt ;
			frameCount = 0;
			// Subtracts the interval instead of resetting, so leftover time carries over. For
			// example, dt 0.27 becomes 0.02.
			dt -= 1/updateRate;
			fpsText.text = fps.ToString();
		}
	}
}
