/*
 * Ends the countdown: it finds the GameManager object, sets its countDownDone flag, hides the
 * countdown image and sets Constant.TimerValue to true.
 */
using UnityEngine;

public class setCountDown : MonoBehaviour
{

    GameManagerScript GMS;

    public GameObject countDownImg;

    public void setCountDownNow()
    {
        GMS = GameObject.Find("GameManager").GetComponent<GameManagerScript>();
        GMS.countDownDone = true;
        countDownImg.SetActive(false);
        Constant.TimerValue = true;
    }

}
