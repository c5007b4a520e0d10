/*
 * Counts frames and shows the measured frame rate in red text on screen through OnGUI. Update
 * recalculates the rate at least every 0.01 seconds of real time.
 */
using UnityEngine;

public class TestFPS : MonoBehaviour
{
  



    float m_LastUpdateShowTime;    //上一次更新帧率的时间;  
    float m_UpdateShowDeltaTime = 0.01f;//更新帧率的时间间隔;  
    int m_FrameUpdate;//帧数;  
    float m_FPS;//帧率;  

    void Awake()
    {

        // Caps the frame rate at 100 for the whole application, not just this object.
        Application.targetFrameRate = 100;

    }
    void Start()
    {

        m_LastUpdateShowTime = Time.realtimeSinceStartup;
    }

    void Update()
    {

        m_FrameUpdate++;

        //这里计算出每秒帧率;  
        if (Time.realtimeSinceStartup - m_LastUpdateShowTime >= m_UpdateShowDeltaTime)
        {
            // The rate is frames over elapsed real time, so 2 frames in 0.02 seconds gives 100.
            m_FPS = m_FrameUpdate / (Time.realtimeSinceStartup - m_LastUpdateShowTime);
            m_FrameUpdate = 0;
            m_LastUpdateShowTime = Time.realtimeSinceStartup;

        }

    }

    void OnGUI()
    {

        GUIStyle fontStyle = new GUIStyle();
        fontStyle.fontSize = 40;
        fontStyle.normal.textColor = Color.red;

        // The label starts at the horizontal middle of the screen, 200 pixels from the top.
        GUI.Label(new Rect(Screen.width / 2, 200, 200, 200), "FPS: " + m_FPS, fontStyle);
    }

}
