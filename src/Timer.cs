/*
 * Counts down from startTimer one second at a time, shows the time as mm:ss every frame, and loads
 * scene 1 when it reaches zero. StartTimer begins the count with the light-switch sound on
 * MusicBox's Watches source, and each second that leaves time remaining plays a tick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class Timer : MonoBehaviour
{
    [SerializeField]
    TMP_Text label;
    [SerializeField]
    int startTimer;
    int currentTimer;
    void Update()
    {
        // For example, 125 seconds shows as 02:05.
        label.text = (string.Format("{0:d2}", currentTimer / 60) + ":" + string.Format("{0:d2}", currentTimer % 60));
    }
    public void StartTimer()
    {
        Global.MusicBox.PlayAudio(Global.MusicBox.Watches, AudioType.LightSwitch);
        label.enabled = true;
        currentTimer = startTimer;
        StartCoroutine(TimerAdvance());
    }
    IEnumerator TimerAdvance()
    {
        yield return new WaitForSeconds(1);
        if (ChangeTime(-1))
        {
            Global.MusicBox.PlayAudio(Global.MusicBox.Watches, AudioType.Tick);
            StartCoroutine(TimerAdvance());
        }
        else
        {
            SceneManager.LoadScene(1);
        }
    }
    bool ChangeTime(int amount)
    {
        currentTimer += amount;
        // When the count reaches 15 below the start, for example 45 from 60, it drops straight to
        // 5.
        if (currentTimer == startTimer - 15)
        {
            currentTimer = 5;
        }
        return currentTimer > 0;
    }
}
