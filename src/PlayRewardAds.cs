using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class PlayRewardAds : MonoBehaviour, IUnityAdsListener {

    string gameId = "YOUR_GAME_ID";
    public string myPlacementId = ""; // your placement ID will need to be a reward ad. Go to the Unity Ads console to double check underneath the placement section.
    public bool isButtery;
	private bool testMode = false;
	public Button myButton; // this is the button for showing ads! it needs to be connected via the editor

    public GameObject playPanel;
    public GameObject thankPanel;
    float showTime;

    void Start()
    {
        // Runs before the null check below, so a button must be assigned here.
        myButton.interactable = Advertisement.IsReady (myPlacementId);
		// if this script is attached to a button, set the listeners automatically
		if (myButton) {
            //when the button is clicked, it will call the ShowRewardedVideo function
            myButton.onClick.AddListener (ShowRewardedVideo);
        }
		// Registered before Initialize, so readiness and finish callbacks during setup reach this
		// listener.
		Advertisement.AddListener  (this);
		Advertisement.Initialize(gameId, testMode);
        

    }

    /// <summary>
    /// Clicking shows the ad and opens the thank-you panel; the reward comes in OnUnityAdsDidFinish.
    /// </summary>
    void ShowRewardedVideo()
    {
        Advertisement.Show(myPlacementId);
        ShowThanks();

    }
    public void OnUnityAdsDidError(string message)
    {
        
    }

    // implement the behavior of the ad viewing
    public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
    {

        // Only a fully watched ad gives a reward. Skipped or failed views only log.
        if (showResult == ShowResult.Finished)
        {
            // isButtery picks the reward for this instance: a battery in the inventory, or only
            // the thank-you panel.
            if (isButtery)
            {
                DataManager.dm.batteryNum++;

                ItemManager.AddItem(ItemManager.im.batteryNum);

                UIManager.ShowDialog("额外的电池已经放入了你的物品栏。", true);
            }
            else
            {
                ShowThanks();
            }
            // Reward the user for watching the ad to completion.
        }
        else if (showResult == ShowResult.Skipped)
        {
            Debug.Log("跳过了广告");
            // Do not reward the user for skipping the ad.
        }
        else if (showResult == ShowResult.Failed)
        {
            Debug.LogWarning("The ad did not finish due to an error.");
        }
    }

    public void OnUnityAdsDidStart(string placementId)
    {
        
    }

    public void OnUnityAdsReady(string placementId)
    {

        // Readiness of other placements is ignored, so only this placement enables the button.
        if (placementId == myPlacementId)
        {
            myButton.interactable = true;
        }

    }

    void ShowThanks()
    {
        thankPanel.SetActive(true);
        // The panel is hidden by Update once three seconds have passed.
        showTime = Time.time + 3;
    }

    void Update()
    {
        // Lets the script run without a thank-you panel assigned.
        if(thankPanel == null)
        {
            return;
        }

        if (thankPanel.activeSelf && showTime < Time.time)
        {
            thankPanel.SetActive(false);
        }
    }

    void OnDestroy()
    {
        Advertisement.RemoveListener(this);
    }
}
