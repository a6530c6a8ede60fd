using UnityEngine;
using EasyMobile;
using UnityEngine.UI;

public class GetExtraCoinManager1 : MonoBehaviour
{
    public GameObject getextraCoinPanel;
    public Text totalScoreTxt;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void watchBtn()
    {
        // Removing before adding keeps a single subscription, so repeated taps never grant the
        // reward twice per completed ad.
        AdManager.RewardedAdCompleted -= rewardHandler;
        AdManager.RewardedAdCompleted += rewardHandler;
        AdManager.ShowRewardedAd();

    }

    private void rewardHandler(RewardedAdNetwork arg1, AdLocation arg2)
    {
        // Missing key reads as 0, so a first reward stores 5000.
        float total_coin = PlayerPrefs.GetFloat("TotalScore");
        total_coin = total_coin + 5000;
        PlayerPrefs.SetFloat("TotalScore", total_coin);

        totalScoreTxt.text = total_coin.ToString();
        getextraCoinPanel.SetActive(false);
        // Unpauses the game, which the pop-up is expected to have paused.
        Time.timeScale = 1f;
    }

    public void CancelOrCloseBtn()
    {
        getextraCoinPanel.SetActive(false);
        Time.timeScale = 1f;
    }

    void OnDestroy()
    {
        // The ad event is static and outlives the scene, so the handler is removed with this object.
        AdManager.RewardedAdCompleted -= rewardHandler;
    }



}
