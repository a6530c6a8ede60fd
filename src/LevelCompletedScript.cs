/*
 * Handles the buttons on the level-complete panel. Each button shows an interstitial ad and sets
 * time scale back to 1. Menu, retry and next also zero Constant.drift_points, clear the TimerValue
 * and level_complete flags, restart the background music and stop the engine, skid and crash
 * sounds. Menu and next pass a build index to the loading panel, whose loadingScreen loads it
 * asynchronously, while retry reloads the active scene by name right away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using EasyMobile;

public class LevelCompletedScript : MonoBehaviour
{
	/// <summary>
	/// Both are set in the inspector, and loadingPanel must carry a loadingScreen component for
	/// menu and next to work.
	/// </summary>
	public GameObject LevelCompletedPanel, loadingPanel;
	public int menuSceneNo;
	public int nextSceneNo;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void menuBtn()
	{
		AdManager.ShowInterstitialAd();
		GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
		Time.timeScale = 1f;
		Constant.drift_points = 0;
		Constant.TimerValue = false;
		Constant.level_complete = false;

		// Setting scene_no after activation is enough, because loadingScreen reads it in Start,
		// which Unity runs later and not inside SetActive.
		loadingPanel.SetActive(true);
		loadingPanel.GetComponent<loadingScreen>().scene_no = menuSceneNo;
		GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
		GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
		GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
		GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
	}

	public void retryBtn()
	{
		AdManager.ShowInterstitialAd();
		GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
		Time.timeScale = 1f;
		// SceneManager.LoadScene completes on the next frame, so the panel, Constant and sound
		// resets below still run in this one.
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
		LevelCompletedPanel.SetActive(false);
		Constant.drift_points = 0;
		Constant.level_complete = false;
		Constant.TimerValue = false;
		GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
		GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
		GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
		GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
	}

	public void nextBtn()
	{
		AdManager.ShowInterstitialAd();
		GameObject.Find("soundManager").GetComponent<soundManager>().btnClickedFun();
		Time.timeScale = 1f;
		Constant.drift_points = 0;
		Constant.TimerValue = false;
		Constant.level_complete = false;


		LevelCompletedPanel.SetActive(false);

		loadingPanel.SetActive(true);
		loadingPanel.GetComponent<loadingScreen>().scene_no = nextSceneNo;

		GameObject.Find("soundManager").GetComponent<soundManager>().bg.Play();
		GameObject.Find("soundManager").GetComponent<soundManager>().engin.Stop();
		GameObject.Find("soundManager").GetComponent<soundManager>().skid.Stop();
		GameObject.Find("soundManager").GetComponent<soundManager>().crash.Stop();
	}

	/// <summary>
	/// Only resumes time and hides the panel; the Constant values and sounds are left untouched.
	/// </summary>
	public void closeBtn()
	{
		AdManager.ShowInterstitialAd();
		Time.timeScale = 1f;
		LevelCompletedPanel.SetActive(false);
	}
}
