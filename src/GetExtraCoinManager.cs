using UnityEngine;
using UnityEngine.UI;
using EasyMobile;

public class GetExtraCoinManager : MonoBehaviour
{
    public GameObject canvas2;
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
        // Removing the handler before adding it keeps one subscription however often the button is
        // tapped, so one completed ad grants the bonus once.
        AdManager.RewardedAdCompleted -= rewardHandler;
        AdManager.RewardedAdCompleted += rewardHandler;
        AdManager.ShowRewardedAd();
        
    }

     /// <summary>
     /// Adds 5000 to the same float "TotalScore" that race results add to, then unpauses.
     /// </summary>
     void rewardHandler(RewardedAdNetwork arg1, AdLocation arg2)
    {
        float total_coin = PlayerPrefs.GetFloat("TotalScore");
        total_coin = total_coin + 5000;
        PlayerPrefs.SetFloat("TotalScore", total_coin);
        totalScoreTxt.text = total_coin.ToString();
        getextraCoinPanel.SetActive(false);
        canvas2.SetActive(false);
        Time.timeScale = 1;
    }

    public void CancelOrCloseBtn()
    {
        getextraCoinPanel.SetActive(false);
        canvas2.SetActive(false);
        Time.timeScale = 1;
    }

    void OnDestroy()
    {
        // The ad event is static and outlives the scene, so the handler is removed with this object.
        AdManager.RewardedAdCompleted -= rewardHandler;
    }
}
