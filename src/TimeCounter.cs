/*
 * Each frame, shows LevelMain.timer as minutes and seconds and counts frames per half second into
 * m_CurrentFps.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeCounter : MonoBehaviour {
	
	const float fpsMeasurePeriod = 0.5f;
	const string display = "{0}";
	private Text gText;

	private int m_FpsAccumulator = 0;
	private float m_FpsNextPeriod = 0;
	private int m_CurrentFps;

	// use this for initialization
	void Start () {
		gText = GetComponent<Text> ();

		m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
	}

	// Update is called once per frame
	void Update () {
		float totalSecs = (float)LevelMain.timer;
		// For example, 125.7 seconds floors to 2 minutes and 5 seconds and shows as 02:05.
		string minsText = Mathf.Floor(totalSecs/60).ToString("00");
		string secsText = Mathf.Floor(totalSecs%60).ToString("00");
		gText.text = minsText + ":" + secsText;		

		m_FpsAccumulator++;
		if (Time.realtimeSinceStartup > m_FpsNextPeriod)
		{
			// Frames counted over 0.5 s are doubled, so 28 frames gives 56; the next deadline
			// moves by a fixed step rather than from the current time.
			m_CurrentFps = (int) (m_FpsAccumulator/fpsMeasurePeriod);
			m_FpsAccumulator = 0;
			m_FpsNextPeriod += fpsMeasurePeriod;
		}

	}
}
