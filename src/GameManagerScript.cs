using UnityEngine;

/// <summary>
/// Race state on the object named "GameManager". setCountDown sets countDownDone when the
/// countdown ends; carMovementNew counts lap_count down at the finish line and ends the race at 0.
/// While Constant.TimerValue is true the race clock runs and Constant.lastTime holds it as "mm:ss".
/// </summary>
public class GameManagerScript : MonoBehaviour
{
    public bool countDownDone = false;

    // Laps in this level's race.
    public int lapNumber;

    public static int lap_count;

    private float raceTime;

    // Use this for initialization
    void Start()
    {
        lap_count = lapNumber;
    }

    // Update is called once per frame
    void Update()
    {
        // deltaTime is 0 while paused, so the clock stops with the game.
        if (Constant.TimerValue)
        {
            raceTime = raceTime + Time.deltaTime;
            Constant.lastTime = ((int)raceTime / 60).ToString("00") + ":" + ((int)raceTime % 60).ToString("00");
        }
    }
}
