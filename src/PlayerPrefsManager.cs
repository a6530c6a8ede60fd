/*
 * Seeds default PlayerPrefs values on start, writing each key only when it is missing, so saved
 * scores, progress and settings carry over between launches.
 */
using UnityEngine;
using EasyMobile;

public class PlayerPrefsManager : MonoBehaviour
{

    void Start()
    {
        if (!PlayerPrefs.HasKey("TotalScore"))
        {
            PlayerPrefs.SetFloat("TotalScore", 0);
        }
        // Creates bestScoreLevel1 to bestScoreLevel10, one key per level.
        for (int i = 1; i < 11; i++)
        {
            if (!PlayerPrefs.HasKey("bestScoreLevel" + i))
            {
                PlayerPrefs.SetFloat("bestScoreLevel" + i, 0);
            }
        }

        if (!PlayerPrefs.HasKey("sound"))
        {
            PlayerPrefs.SetInt("sound", 1);
        }

        if (!PlayerPrefs.HasKey("LevelNo"))
        {
            PlayerPrefs.SetInt("LevelNo", 1);
        }
        // A value of 1 means only level 1 is owned, because levelsSelectedScript marks levels 2 up
        // to this value as bought.
        if (!PlayerPrefs.HasKey("Level_Buyed"))
        {
            PlayerPrefs.SetInt("Level_Buyed", 1);
        }

        if (!PlayerPrefs.HasKey("CarControls"))
        {
            // 3 is the value settingManager.LeftRightBtn writes, so the left/right control button
            // starts selected.
            PlayerPrefs.SetInt("CarControls", 3);
        }

        if (!PlayerPrefs.HasKey("Car_Buyed"))
        {
            PlayerPrefs.SetInt("Car_Buyed", 1);
        }

        if (!PlayerPrefs.HasKey("cameraNo"))
        {
            PlayerPrefs.SetInt("cameraNo", 3);
        }

        if (!PlayerPrefs.HasKey("CarModelNo"))
        {
            PlayerPrefs.SetInt("CarModelNo", 1);
        }
    }


    void Update()
    {

    }
}
