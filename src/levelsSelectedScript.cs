/*
 * Drives the level-select screen. The level shown is the LevelNo pref, which the arrow buttons
 * step up or down before updatedValuesByLevel redraws the name, price, images, road texts and
 * arrows for that level. Buying spends TotalScore and raises Level_Buyed. Next sends a build index
 * derived from the level to the loading panel. The setting and extra-coin buttons open their
 * panels and freeze time.
 */
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine;
using EasyMobile;

public class levelsSelectedScript : MonoBehaviour
{
    public int previousSceneIndexNo;


    public GameObject LeftBtn, RightBtn, NextBtn, BuyBtn, lockImg, levelPricePanel, settingPanel, loadingPanel;
    /// <summary>
    /// level_price, road2D_imgs, track2D_imgs, road_name_arr and distance_arr are all read at index
    /// level minus 1, so each needs entries for levels 1 to 10.
    /// </summary>
    public int[] level_price;
    public Text levelPriceTxt, totalScoreTxt, LevelName;
    public AudioClip bg_sound_main;
    public Image RoadImg, TrackImg;
    public Sprite[] road2D_imgs, track2D_imgs;
    public Text roadName, DistanceTxt;

    public string[] road_name_arr, distance_arr;
    public GameObject getExtraCoinPanel;

    // Use this for initialization
    void Start()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.clip = bg_sound_main;
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        totalScoreTxt.text = PlayerPrefs.GetFloat("TotalScore").ToString();
        updatedValuesByLevel();

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void levelChangeBtnRight()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // There is no clamp here; LevelNo stays within 1 to 10 only because updatedValuesByLevel
        // hides the left arrow at level 1 and the right arrow at level 10.
        int changeRacing = PlayerPrefs.GetInt("LevelNo");
        changeRacing++;
        PlayerPrefs.SetInt("LevelNo", changeRacing);
        updatedValuesByLevel();
    }
    public void levelChangeBtnLeft()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        int changeRacing = PlayerPrefs.GetInt("LevelNo");
        changeRacing--;
        PlayerPrefs.SetInt("LevelNo", changeRacing);
        updatedValuesByLevel();

    }

    void updatedValuesByLevel()
    {
        int currentLevel = PlayerPrefs.GetInt("LevelNo");
        int buyedLevel = PlayerPrefs.GetInt("Level_Buyed");

        // The loop starts at 2, so a Level_Buyed of 1 marks nothing. With a value of 4, indices 1
        // to 3 of Constant.level_buyed become true.
        for (int i = 2; i <= buyedLevel; i++)
        {
            Constant.level_buyed[i - 1] = true;
        }


        // Only the iteration equal to currentLevel changes the UI, so a LevelNo outside 1 to 10
        // leaves everything as it was.
        for (int i = 1; i < 11; i++)
        {
            if (currentLevel == i)
            {
                // Level 1 hides the left arrow and moves the price panel to x 100; other levels
                // place it at x 0.
                if (i == 1)
                {
                    levelPriceTxt.text = level_price[i - 1].ToString();
                    levelPricePanel.GetComponent<RectTransform>().localPosition = new Vector3(100f, -430f, 0f);

                    LevelName.text = "Level" + i;


                    LeftBtn.SetActive(false);
                    RightBtn.SetActive(true);

                    lockImg.SetActive(false);
                    NextBtn.SetActive(true);
                    BuyBtn.SetActive(false);

                    RoadImg.sprite = road2D_imgs[0];
                    TrackImg.sprite = track2D_imgs[0];

                    roadName.text = road_name_arr[0];
                    DistanceTxt.text = distance_arr[0];
                }
                else
                {

                    levelPriceTxt.text = level_price[i - 1].ToString();
                    levelPricePanel.GetComponent<RectTransform>().localPosition = new Vector3(0f, -430f, 0f);

                    if (currentLevel == 10)
                    {
                        RightBtn.SetActive(false);
                    }
                    else
                    {
                        RightBtn.SetActive(true);
                    }
                    LeftBtn.SetActive(true);

                    lockImg.SetActive(false);
                    // Both branches show the next button and hide the lock and the buy button,
                    // whatever Level_Buyed holds.
                    NextBtn.SetActive(true);
                    BuyBtn.SetActive(false);


                    RoadImg.sprite = road2D_imgs[i - 1];
                    TrackImg.sprite = track2D_imgs[i - 1];

                    roadName.text = road_name_arr[i - 1];
                    DistanceTxt.text = distance_arr[i - 1];

                    LevelName.text = "Level" + i;
                }

            }
        }

    }

    public void buy_level()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        int currentLevel = PlayerPrefs.GetInt("LevelNo");

        float currentScore = PlayerPrefs.GetFloat("TotalScore");
        // The check is strictly greater than: with 500 points and a price of 500, nothing is
        // bought.
        if (currentScore > level_price[currentLevel - 1])
        {
            currentScore = currentScore - level_price[currentLevel - 1];
            PlayerPrefs.SetFloat("TotalScore", currentScore);
            // Level_Buyed becomes the level just bought, but only for levels 2 to 10.
            for (int i = 2; i < 11; i++)
            {
                if (currentLevel == i)
                {
                    Constant.level_buyed[i - 1] = true;
                    PlayerPrefs.SetInt("Level_Buyed", currentLevel);
                }
            }

            totalScoreTxt.text = PlayerPrefs.GetFloat("TotalScore").ToString();
            updatedValuesByLevel();
        }
    }

    public void nextBtn()
    {
        AdManager.ShowInterstitialAd();
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        int currentLevel = PlayerPrefs.GetInt("LevelNo");
        loadingPanel.SetActive(true);
        // The build index is the level plus 2, so level 1 loads index 3 and level 10 loads index
        // 12.
        loadingPanel.GetComponent<loadingScreen>().scene_no = currentLevel + 2;
    }

    public void getExtraCoinBtn()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        getExtraCoinPanel.SetActive(true);
        Time.timeScale = 0;
    }
    public void BackBtn()
    {

        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();


        loadingPanel.SetActive(true);
        loadingPanel.GetComponent<loadingScreen>().scene_no = previousSceneIndexNo;

    }

    public void settingBtn()
    {

        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // Time stays frozen until settingManager.closeBtn sets it back to 1.
        Time.timeScale = 0;
        settingPanel.SetActive(true);

    }


}
