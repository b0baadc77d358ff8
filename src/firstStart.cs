/*
 * Runs the menu's ads and rewarded cash. Start registers the rewarded-video callback, preloads an
 * interstitial, and shows one ad after two seconds. Each frame, the cash button appears only when
 * some rewarded video is ready, and it is hidden on menu index 3. A finished rewarded video from
 * either network adds 5000 to "Cash".
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class firstStart : MonoBehaviour 
{
	private int random;
	public GameObject menuManager;
	public GameObject readyCash;
	void Start () 
	{
		Initialize();
		AdmobAd.Instance().LoadInterstitialAd(true);
		Invoke("ShowAd",2f);
	}
	
	void Update () 
	{
		if(menuManager.GetComponent<innerFollow>().menuIndex !=3)
		{

			// Unity Ads' rewarded zone is tried first, and AdColony's rewarded zone decides visibility
			// only when it is not ready.
			if(!Advertisement.isInitialized || !Advertisement.IsReady("rewardedVideoZone"))
			{
				if(!AdColony.IsV4VCAvailable("YOUR_ADCOLONY_REWARDED_ZONE_ID"))
				{
					if(readyCash.activeInHierarchy)
						readyCash.SetActive(false);
				}else
				{
					if(!readyCash.activeInHierarchy)
						readyCash.SetActive(true);
				}
			}else if(!readyCash.activeInHierarchy)
			{
				readyCash.SetActive(true);
			}

		}else
			readyCash.SetActive(false);
	}	
	
	public void Initialize()
	{

		// The callback is set before Configure, so a result that arrives is routed to
		// OnV4VCResult.
		AdColony.OnV4VCResult = OnV4VCResult;
		AdColony.Configure("version:2.1,store:google", "YOUR_ADCOLONY_APP_ID", "YOUR_ADCOLONY_VIDEO_ZONE_ID","YOUR_ADCOLONY_REWARDED_ZONE_ID");

		
	}
	
	
	
	
	public void PlayV4VCAd(string zoneID)
	{
		if (AdColony.IsV4VCAvailable(zoneID))
		{
			Debug.Log("Play AdColony V4VC Ad");
			AdColony.ShowV4VC(false, zoneID);
		}
		else
		{
			Debug.Log("V4VC Ad Not Available");
		}
	}
	
	void OnVideoFinished(bool ad_was_shown)
	{
		Debug.Log("On Video Finished");
	}
	
	
	void OnV4VCResult(bool success, string name, int amount)
	{
		
		if (success)
		{
			// The reward is a fixed 5000; the amount reported by the network is only logged.
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")+5000);
			Debug.LogWarning("V4VC SUCCESS: " + amount + " " + name);
		}
		else
		{
			Debug.LogWarning("V4VC FAILED!");
		}
	}
	
	public void ShowRewardedAd()
	{
		// Unity Ads is offered first, and AdColony is used only when that zone is not ready.
		if (Advertisement.IsReady("rewardedVideoZone"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show("rewardedVideoZone", options);	
		}else{
			PlayV4VCAd("YOUR_ADCOLONY_REWARDED_ZONE_ID");
		}
		
	}

	public void ShowAd()
	{
		// Random.Range excludes its integer maximum, so this gives 1 or 2, picking which network
		// is tried first.
		random = Random.Range(1,3);

		if(random ==1)
		{
			if(Advertisement.IsReady())
			{
				Advertisement.Show();
			}else if(AdColony.IsVideoAvailable("YOUR_ADCOLONY_VIDEO_ZONE_ID"))
			{
				AdColony.ShowVideoAd("YOUR_ADCOLONY_VIDEO_ZONE_ID");
			}else{
				AdmobAd.Instance().ShowInterstitialAd();
				// Loading again after showing keeps an interstitial ready for the next fallback.
				AdmobAd.Instance().LoadInterstitialAd(true);
			}
		}else if(random ==2)
		{
			if(AdColony.IsVideoAvailable("YOUR_ADCOLONY_VIDEO_ZONE_ID"))
			{
				AdColony.ShowVideoAd("YOUR_ADCOLONY_VIDEO_ZONE_ID");
			}else if(Advertisement.IsReady())
			{
				Advertisement.Show();
			}else
			{
				AdmobAd.Instance().ShowInterstitialAd();
				AdmobAd.Instance().LoadInterstitialAd(true);
			}
		}
	}

	private void HandleShowResult (ShowResult result)
	{
		switch (result)
		{
		// Only a finished video pays; a skipped or failed one leaves cash unchanged.
		case ShowResult.Finished:
			Debug.Log ("The ad was successfully shown.");
			PlayerPrefs.SetInt("Cash", PlayerPrefs.GetInt("Cash")+5000);
			break;
		case ShowResult.Skipped:
			Debug.Log ("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError ("The ad failed to be shown.");
			break;
		}
	}
}
