using UnityEngine;

// Whole seconds of play, counted only while the game is Playing.
public class TimeController : Singleton<TimeController>
{
    public int timebonus;
    float sec;

    void Update()
    {
        if (GameManager.state != GameManager.State.Playing)
            return;
        sec += Time.deltaTime;
        if (sec >= 1)
        {
            sec -= 1;
            timebonus++;
        }
    }
}
