/*
 * Handles the exit panel's buttons. Exit shows an interstitial ad, resets the shared timer flag
 * and drift points, restores time and hands goToScene to the loading panel. Cancel only hides the
 * panel and resumes time.
 */
using UnityEngine;
using EasyMobile;

public class exitManager : MonoBehaviour
{
    public GameObject exitPanel;
    public GameObject loadingPanel;

    public int goToScene;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void exitBtn()
    {
        AdManager.ShowInterstitialAd();
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // Time.timeScale is global and may be 0 from a paused or finished level, so it is reset
        // before leaving.
        Time.timeScale = 1;
        Constant.TimerValue = false;
        Constant.drift_points = 0;
        loadingPanel.SetActive(true);
        // The loadingScreen component on the now active panel receives the target scene index.
        loadingPanel.GetComponent<loadingScreen>().scene_no = goToScene;
    }


    public void cancelBtn()
    {
        GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
        // Resumes time without touching the shared race state.
        Time.timeScale = 1;
        exitPanel.SetActive(false);
    }
}
