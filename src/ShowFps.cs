using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 显示刷新率
/// </summary>

public class ShowFps : MonoBehaviour
{
	private float m_FPS;
	private int m_FrameCount;
	public Text FpsText;
	private float timePassed;
	public float fpsMeasuringDelta = 2.0f;                       // how often should we compute framerate

	void Start()
	{
		timePassed = 0;
	}

	void Update()
	{
		m_FrameCount++;                      // one more frame is passed
		timePassed += Time.deltaTime;        // time passed after last frame
		// Updates once per window, roughly every fpsMeasuringDelta seconds, not every frame.
		if (timePassed > fpsMeasuringDelta)   // measuring interval passed - time to update fps value
		{
			// Average over the whole window, e.g. 130 frames in 2.01 s gives 64.7, shown as 65.
			m_FPS = m_FrameCount / timePassed;
			timePassed = 0;
			m_FrameCount = 0;
			FpsText.text = "Fps:  " + System.Convert.ToInt32(m_FPS);
		}
	}
}
