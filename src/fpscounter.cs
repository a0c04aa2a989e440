using UnityEngine;
using UnityEngine.UI;


public class fpscounter : MonoBehaviour {
    public Text fpsdisplay;
    private int m_frameCounter = 0;
    private float m_timeCounter = 0.0f;
    private float m_lastFramerate = 0.0f;

    public float m_refreshTime = 0.5f;  // how often to calculate the FPS

    void Update()
    {
        // Frames accumulate until the refresh time passes. The frame that crosses it computes the
        // rate and is not counted, so 30 frames over 0.5 s shows 60.
        if (m_timeCounter < m_refreshTime)
        {
            m_timeCounter += Time.deltaTime;
            m_frameCounter++;
        }
        else
        {
            //This code will break if you set your m_refreshTime to 0, which makes no sense.
            m_lastFramerate = m_frameCounter / m_timeCounter;
            m_frameCounter = 0;
            m_timeCounter = 0.0f;
        }
        // Shows 0 until the first window completes.
        fpsdisplay.text = ""+ m_lastFramerate;
    }
}
