/*
 * Handles the in-race pause panel. Pausing sets time scale to 0 and pauses all four sound sources.
 * The other buttons set time scale back to 1 and then restart the scene, go to the menu through
 * the loading panel, or resume. Restart and home also zero Constant.drift_points and clear
 * TimerValue, and restart, home and resume each show an interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using EasyMobile;

public class pauseScript : MonoBehaviour
{

    public GameObject pausePanel, loadingPanel;
    public int menuSceneNo;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {




    }

    public void pauseBtn()
    {

        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // A time scale of 0 stops physics and deltaTime-driven motion but not AudioSources, hence
        // the explicit Pause calls below.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Pause();
        GameObject.Find("soundManager").GetComponent<soundManager>().engin.Pause();
        GameObject.Find("soundManager").GetComponent<soundManager>().skid.Pause();
        GameObject.Find("soundManager").GetComponent<soundManager>().crash.Pause();
    }

    public void restartBtn()
    {
        AdManager.ShowInterstitialAd();
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        pausePanel.SetActive(false);
        // The reload completes on the next frame, so the time, Constant and sound resets below
        // still run.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1f;
        Constant.drift_points = 0;
        Constant.TimerValue = false;
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
    }


    public void homeBtn()
    {
        AdManager.ShowInterstitialAd();


        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
        Constant.drift_points = 0;
        Constant.TimerValue = false;

        loadingPanel.SetActive(true);
        // loadingScreen reads scene_no in its Start, which runs after this handler, so assigning
        // it after activation is enough.
        loadingPanel.GetComponent<loadingScreen>().scene_no = menuSceneNo;

        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
        GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
    }

    public void resumeBtn_AND_closeBtn()
    {
        AdManager.ShowInterstitialAd();
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        Time.timeScale = 1f;
        pausePanel.SetActive(false);
        // Only bg and engine resume; skid and crash stay paused until something plays them again.
        GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
        GameObject.Find("soundManager").GetComponent<soundManager>().engin.Play();
    }


}
