/*
 * Runs the main menu: it resets game state on start, shows an interstitial ad on mobile, and
 * handles clicks on sprite buttons found by raycasting through the UI camera. Escape and the exit
 * button both open the quit dialog and hide the name and bar objects, and the dialog's no button
 * reverses that.
 */
using UnityEngine;
using System.Collections;

public class mainmenu : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
	public GameObject dialogexit,fb,exit,play,moreapps,yes,no,name,bar;
	public Camera UIcam;
	/// <summary>
	/// Flips on each Escape press, so an ad is requested only on every other press.
	/// </summary>
	private bool Exitadd;
	
	// Use this for initialization
	void Start () {
		// Restores normal time speed in case the menu is entered while time is paused.
		Time.timeScale=1;
		PlayerPrefs.SetInt("dialogcalled",0);
		PlayerPrefs.SetInt("ADD",0);
		Exitadd=false;
		AdNetworkID_Android.LoadAdNetworks();
		if(Application.platform == RuntimePlatform.Android ||Application.platform==RuntimePlatform.IPhonePlayer)
		{
			HeyzapAds.start(AdNetworkID_Android.HEYZAP_PUBLISHER_ID,0);// Initialize Heyzap
			HZInterstitialAd.fetch("default");// Fetch an interstitial Ad
			HZInterstitialAd.show("default");// Show an interstitial Ad
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if(!Exitadd)
			{
				Exitadd=true;
				HeyzapAds.start(AdNetworkID_Android.HEYZAP_PUBLISHER_ID,0);// Initialize Heyzap
				HZInterstitialAd.fetch("default");// Fetch an interstitial Ad
				HZInterstitialAd.show("default");// Show an interstitial Ad
			}
			else 
			{
				Exitadd=false;
			}
			dialogexit.SetActive(true);
			bar.SetActive(false);
			name.SetActive(false);
		}
		ray = UIcam.ScreenPointToRay (Input.mousePosition);
		// Fires only on the frame the left button goes down. The checks below are separate ifs, so
		// a hit that matches several buttons runs each matching branch.
		if (Physics.Raycast (ray, out hit)&&Input.GetMouseButtonDown (0)) 
		{		
			
			Debug.Log(hit.collider.name);
			if(hit.collider.gameObject==play)
			{
				hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));
				Application.LoadLevel(1);	
			}
			if(hit.collider.name=="moreapps" ||hit.collider.gameObject==moreapps)
			{
				hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));
				
				Application.OpenURL("market://search?q=Allaro+-+3D+Games+Master");
			}
			
			if(hit.collider.name=="feedback")
			{
				hit.collider.gameObject.GetComponent<SpriteRenderer>().color=Color.gray;
				StartCoroutine(changecolor(hit.collider.gameObject));
				AdNetwork.SendFeedbackMail();
			}
			
			if(hit.collider.name=="exit")
			{
				ExitDia();
			}
			if(hit.collider.gameObject==yes)
			{
				
				Application.Quit();
			}
			if(hit.collider.gameObject==no)
			{
				Debug.Log("quit");
				dialogexit.SetActive(false);
				name.SetActive(true);
				bar.SetActive(true);
			}
		}
		
	}
	
	/// <summary>
	/// Restores white 0.2 seconds later, giving the pressed button a brief gray flash.
	/// </summary>
	IEnumerator changecolor(GameObject gob)
	{
		yield return new WaitForSeconds(0.2f);
		gob.GetComponent<SpriteRenderer>().color=Color.white;
	}
	void ExitDia()
	{
		
		dialogexit.SetActive(true);
		bar.SetActive(false);
		name.SetActive(false);
	}
}
