/*
 * Measures frame rate by counting frames in one-second windows of unscaled real time, keeping the
 * last finished count in lastFPS.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
	private float 	timeA;
	public int 		fps = 0;
	public int 		lastFPS = 0;

	public GUIStyle textStyle;
	
	public Vector2 position = new Vector2(10, 30);


	public bool showVersionInfo = true;
	
	void Start()
	{
		timeA = Time.realtimeSinceStartup;

		DontDestroyOnLoad(this);
		
		textStyle.fontSize = 15;
		
		// 라이브는 버젼전 표시 기능 끔
		showVersionInfo = false;
		
		// 2배 크게 표시
		textStyle.fontSize *= 2;
	}

	void Update()
	{
		if(Time.realtimeSinceStartup - timeA <= 1)
		{
			fps++;
		}
		else
		{
			// Adds one for the frame that closes the window.
			lastFPS = fps+1;
			timeA = Time.realtimeSinceStartup;
			fps = 0;
		}
	}
}
