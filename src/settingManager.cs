/*
 * Runs the settings panel. Whenever the panel is enabled, it shows the saved control scheme
 * (CarControls 1 to 3) and sound pref on the button sprites, and its buttons rewrite those prefs.
 * Start takes the five audio sources from the soundManager, and soundBtn switches their volumes
 * between zero and fixed levels. Closing sets time scale back to 1, undoing the freeze applied by
 * openers such as levelsSelectedScript.settingBtn.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class settingManager : MonoBehaviour
{

    public GameObject settingPanel, sensor_Btn, steering_wheelBtn, left_rightBtn,
        sound_Btn, soundOnImg, soundOffImg;

    public Sprite sensorBtn_selected, sensorBtn_unselected,
        steeringwheel_selected, steeringwheel_unselected, leftright_selected, leftright_unselected, on_Img, off_Img,
        soundOn_selected, soundOn_unselected, soundOff_selected, soundOff_unselected;

    public GameObject canvas2;

    /// <summary>
    /// Cached once in Start from the soundManager; soundBtn uses them, while OnEnable does not.
    /// </summary>
    AudioSource bg, engin, skid, crash, btnClicked;
    // Use this for initialization
    void Start()
    {
        bg = GameObject.Find("soundManager").GetComponent<soundManager>().bg;
        engin = GameObject.Find("soundManager").GetComponent<soundManager>().engin;
        skid = GameObject.Find("soundManager").GetComponent<soundManager>().skid;
        crash = GameObject.Find("soundManager").GetComponent<soundManager>().crash;
        btnClicked = GameObject.Find("soundManager").GetComponent<soundManager>().btnClicked;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        // Reuses the button handlers to redraw the selection, so each enable also plays the click
        // sound and writes the same value back. A value outside 1 to 3 leaves the sprites as they
        // were.
        switch (PlayerPrefs.GetInt("CarControls"))
        {
            case 1:
                sensorBtn();
                break;
            case 2:
                SteeringWheelBtn();
                break;
            case 3:
                LeftRightBtn();
                break;
        }
        // Only sprites are set here; source volumes change only in soundBtn.
        switch (PlayerPrefs.GetInt("sound"))
        {

            case 0:
                sound_Btn.GetComponent<Image>().sprite = off_Img;
                soundOnImg.GetComponent<Image>().sprite = soundOn_unselected;
                soundOffImg.GetComponent<Image>().sprite = soundOff_selected;
                break;

            case 1:
                sound_Btn.GetComponent<Image>().sprite = on_Img;
                soundOnImg.GetComponent<Image>().sprite = soundOn_selected;
                soundOffImg.GetComponent<Image>().sprite = soundOff_unselected;
                break;
        }
    }

    /// <summary>
    /// Each control button saves its scheme number, marks its own sprite selected and marks the
    /// other two unselected.
    /// </summary>
    public void sensorBtn()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        PlayerPrefs.SetInt("CarControls", 1);
        sensor_Btn.GetComponent<Image>().sprite = sensorBtn_selected;
        steering_wheelBtn.GetComponent<Image>().sprite = steeringwheel_unselected;
        left_rightBtn.GetComponent<Image>().sprite = leftright_unselected;
    }

    public void SteeringWheelBtn()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        PlayerPrefs.SetInt("CarControls", 2);
        sensor_Btn.GetComponent<Image>().sprite = sensorBtn_unselected;
        steering_wheelBtn.GetComponent<Image>().sprite = steeringwheel_selected;
        left_rightBtn.GetComponent<Image>().sprite = leftright_unselected;
    }

    public void LeftRightBtn()
    {

        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        PlayerPrefs.SetInt("CarControls", 3);
        sensor_Btn.GetComponent<Image>().sprite = sensorBtn_unselected;
        steering_wheelBtn.GetComponent<Image>().sprite = steeringwheel_unselected;
        left_rightBtn.GetComponent<Image>().sprite = leftright_selected;
    }


    public void soundBtn()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // Any value other than 1 counts as off, so pressing the button turns sound on.
        int soundStatus = PlayerPrefs.GetInt("sound");
        if (soundStatus == 1)
        {
            soundStatus = 0;
            sound_Btn.GetComponent<Image>().sprite = off_Img;
            soundOnImg.GetComponent<Image>().sprite = soundOn_unselected;
            soundOffImg.GetComponent<Image>().sprite = soundOff_selected;


            bg.volume = 0f;
            engin.volume = 0f;
            crash.volume = 0f;
            skid.volume = 0f;
            btnClicked.volume = 0f;

        }
        else
        {
            soundStatus = 1;
            sound_Btn.GetComponent<Image>().sprite = on_Img;
            soundOnImg.GetComponent<Image>().sprite = soundOn_selected;
            soundOffImg.GetComponent<Image>().sprite = soundOff_unselected;


            // Fixed on-levels: background 0.7, engine 1, crash 0.5, skid 0.4, click 0.5.
            bg.volume = 0.7f;
            engin.volume = 1f;
            crash.volume = 0.5f;
            skid.volume = 0.4f;
            btnClicked.volume = 0.5f;

        }
        // Saved after the sprites and volumes change, so the next OnEnable draws the new state.
        PlayerPrefs.SetInt("sound", soundStatus);
    }


    public void closeBtn()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        Time.timeScale = 1;
        settingPanel.SetActive(false);
        // In the scene named carSelected, canvas2 is hidden as well.
        if (SceneManager.GetActiveScene().name == "carSelected")
        {
            canvas2.SetActive(false);
        }
    }
}
