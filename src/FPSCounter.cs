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
			// Reset with the frame count, so each reading covers only its own frames.
			dt = 0;
			fpsText.text = fps.ToString();
		}
	}
}
