/*
 * Shows the frame rate, averaged over about 0.4 seconds of game time, in the Label_FPS text.
 */
using UnityEngine;

public class FPS : MonoBehaviour
{
	private float updateInterval = 0.4f;

	private float accum;

	private float frames;

	private float timeleft;

	private SpriteText fpsInst;

	private void Awake()
	{
		fpsInst = GameObject.Find("Label_FPS").GetComponent("SpriteText") as SpriteText;
		timeleft = updateInterval;
	}

	private void Update()
	{
		timeleft -= Time.deltaTime;
		// Dividing timeScale by deltaTime gives the real frame rate even in slow motion: 0.5 ÷
		// (1/120) = 60.
		accum += Time.timeScale / Time.deltaTime;
		frames++;
		if (timeleft <= 0f)
		{
			fpsInst.Text = "FPS: " + (accum / frames).ToString("f0");
			timeleft = updateInterval;
			accum = 0f;
			frames = 0f;
		}
	}
}
