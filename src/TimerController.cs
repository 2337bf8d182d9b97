/*
 * Adds frame time to mRawSeconds only while canRunTimer is set, and shows the total as minutes and
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerController : MonoBehaviour
{

    public static TimerController mInstance;

    public Text mTimerText;
    public bool canRunTimer = false;

    public float mRawSeconds;

    void Awake()
    {
        mInstance = this;
    }

    void Update()
    {
        if (!canRunTimer)
            return;

        mRawSeconds += Time.deltaTime;
        SetTimer(mRawSeconds);
    }

    public void SetTimer(float mRawSec)
    {
        // Example: 125.7 s gives floor(2.095) = 02 and floor(5.7) = 05, shown as 02:05. Minutes
        // are never wrapped at 60.
        string minutes = Mathf.Floor(mRawSec / 60).ToString("00");
        string seconds = Mathf.Floor(mRawSec % 60).ToString("00");
        mTimerText.text = minutes + ":" + seconds;
    } //End setTimer

} //End TimerController
