/*
 * Drives the level's end and pause dialogs and their saved state. Start resets the "dialogcalled"
 * preference to 0, the time scale to 1 and isGameOver, so each scene load begins live. Success,
 * failure and time-up are all guarded by diaCalled, so within one scene only the first of them
 * runs. Each one sets "dialogcalled" to 1, which Trafic reads to stop traffic, flags
 * TimeController as paused, plays a clip, shows its panel and hides the pause button through
 * ShowAdd. The buttons then reload or switch scenes.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour {

    public GameObject success, failed, timesup, gameover, paused, allBG;

    public static bool isGameOver;
    public GameObject btn_Paused;

    private AudioClip levelcomplete, levelfail;
    /// <summary>
    /// Shared guard across Dia_Success, Dia_Failed and Dia_TimesUp; it is reset only in Start.
    /// </summary>
    bool diaCalled;

    void Start()
    {
        diaCalled = false;


        
        PlayerPrefs.SetInt("dialogcalled", 0);
        Time.timeScale = 1f;
        isGameOver = false;

        diaCalled = false;
        AdMob.StartAdMob();
        

        btn_Paused = GameObject.Find("UIcontrollers/pause");
        levelcomplete = Resources.Load<AudioClip>("complete");
        levelfail = Resources.Load<AudioClip>("fail");
    }

	// Update is called once per frame
	void Update () {
        
	}


    public void ShowAdd()
    {
        btn_Paused.SetActive(false);
    }
	
    public void Dia_Success()
    {
        if (!diaCalled)
        {
			PlayerPrefs.SetInt("dialogcalled", 1);
			diaCalled = true;
			isGameOver = true;
			TimeController.isGamePaused = true;
			
			if(Application.platform == RuntimePlatform.Android)
			{
				ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
				Debug.Log("*** Chartboost Interstitial() Called  ");
			}
			
			audio.PlayOneShot(levelcomplete);
			success.SetActive(true);
			DisableVehControls(false);
			ShowAdd();
			
			// Raises LevelOpen to the current scene index when the saved value is behind it.
			if(PlayerPrefs.GetInt("LevelOpen") < Application.loadedLevel)
			{
			    PlayerPrefs.SetInt("LevelOpen", Application.loadedLevel);
			}
			
			int cash = PlayerPrefs.GetInt("Cash");
			// The cash reward is a floor, not an addition: at scene index 5 the target is
			// (5-2)*1000 = 3000, so a balance of 1200 becomes 3000 while a balance of 5000 is
			// kept.
			int cashEarned = (Application.loadedLevel - 2) * 1000;
			
			if (cash < cashEarned)
			{
			    PlayerPrefs.SetInt("Cash", cashEarned);
			
			}
		}
        
    }


    public void Dia_Failed()
    {
        if (!diaCalled)
        {
			PlayerPrefs.SetInt("dialogcalled", 1);
			diaCalled = true;
			isGameOver = true;
			if(Application.platform == RuntimePlatform.Android)
			{
				ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
				Debug.Log("*** Chartboost Interstitial() Called  ");
			}
			TimeController.isGamePaused = true;
			audio.PlayOneShot(levelfail);
			failed.SetActive(true);
			DisableVehControls(false);
			ShowAdd();
        
        }
        
    }


    public void Dia_Paused(bool a)
    {
        if (a)
        {

            
        }
        PlayerPrefs.SetInt("dialogcalled", 1);
        paused.SetActive(a);
        DisableVehControls(!a);
        
    }

    public void Dia_GameOver()
    {
        TimeController.isGamePaused = true;
        gameover.SetActive(true);
		if(Application.platform == RuntimePlatform.Android)
		{
			ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
			Debug.Log("*** Chartboost Interstitial() Called  ");
		}
        
        DisableVehControls(false);
        ShowAdd();
    }
    public void Dia_TimesUp()
    {
        if (!diaCalled)
        {
			if(Application.platform == RuntimePlatform.Android)
			{
				ChartboostSDK.CBExternal.showInterstitial(ChartboostSDK.CBLocation.Default);
				Debug.Log("*** Chartboost Interstitial() Called  ");
			}
			diaCalled = true;
			isGameOver = true;
			
			PlayerPrefs.SetInt("dialogcalled", 1);
			audio.PlayOneShot(levelfail);
			TimeController.isGamePaused = true;
			// Unlike the other end dialogs, time-up also freezes Time.timeScale; Btn_Resume or the
			// next scene's Start sets it back to 1.
			Time.timeScale = 0f;
			timesup.SetActive(true);
			DisableVehControls(false);
			ShowAdd();
        }

    }


    public void DisableVehControls(bool a)
    {

    }

    public void Btn_Main()
    {
        allBG.SetActive(true);
        Application.LoadLevel(0);
    }

    public void Btn_Restart()
    {
		allBG.SetActive(true);
		// GamePlayAd flips on every restart, so the interstitial shows on every second restart,
		// starting with the first one when the key is 0 or unset.
		if(PlayerPrefs.GetInt("GamePlayAd") == 0)
		{
		HeyzapAds.start(AdNetworkID_Android.HEYZAP_PUBLISHER_ID, HeyzapAds.FLAG_NO_OPTIONS); 
		HZInterstitialAd.fetch("default");
		HZInterstitialAd.show("default");
		Debug.Log("Showing admob int gameplay");
		PlayerPrefs.SetInt("GamePlayAd",1);
		}
		else
		{
		PlayerPrefs.SetInt("GamePlayAd",0);
		}
		
        Application.LoadLevel(Application.loadedLevel);
    }

    public void Btn_Next()
    {
        allBG.SetActive(true);
        Application.LoadLevel(Application.loadedLevel + 1);
    }

    public void Btn_Resume()
    {
        // Dia_Paused writes "dialogcalled" = 1, so the reset to 0 must come after it for traffic
        // to move again.
        Dia_Paused(false);
        PlayerPrefs.SetInt("dialogcalled", 0);
        TimeController.isGamePaused = false;
        Time.timeScale = 1f;
    }
}
