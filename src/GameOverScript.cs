/*
 * Handles the game-over panel's buttons, and each of them first shows an interstitial ad. Retry
 * reloads the active scene and Home hands menuSceneNo to the loading panel. Both also reset the
 * shared Constant race state, restore the time scale, replay the background music and stop the car
 * sounds. Close only hides the panel and resumes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using EasyMobile;

public class GameOverScript : MonoBehaviour
{
    public GameObject gameover_panel;
    public GameObject loadingPanel;

    /// <summary>
    /// Scene index passed to the loadingScreen component when Home is pressed.
    /// </summary>
    public int menuSceneNo;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void retryBtn()
    {
        AdManager.ShowInterstitialAd();
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // LoadScene takes effect after this frame, so the lines below still run and reset static
        // state that would otherwise carry into the reloaded level.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        gameover_panel.SetActive(false);
        Constant.drift_points = 0;
        Constant.TimerValue = false;
        // Time.timeScale is global and survives scene loads, and level completion sets it to 0, so
        // it must be restored here.
        Time.timeScale = 1;
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
    }

    public void homeBtn()
    {
        AdManager.ShowInterstitialAd();
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        gameover_panel.SetActive(false);
        Constant.drift_points = 0;
        Constant.TimerValue = false;
        Time.timeScale = 1;
        loadingPanel.SetActive(true);
        loadingPanel.GetComponent<loadingScreen>().scene_no = menuSceneNo;
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
    }

    public void closeBtn()
    {
        AdManager.ShowInterstitialAd();
        gameover_panel.SetActive(false);
        // Unlike Retry and Home, this leaves drift points and the timer flag as they are.
        Time.timeScale = 1;
    }
}
