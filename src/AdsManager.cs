/*
 * Keeps one persistent object that starts an analytics session and the ad network, prefetches an
 * interstitial and polls for a bootup ad. The cross-promotion path posts this game's package and
 * platform to a server and parses the JSON reply. Unless the reply promotes this game itself, it
 * writes a store link and downloaded banner sprites into static fields on Constants. The static
 * helpers let other scripts fetch and show video and interstitial ads without holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP;
using System;
using Heyzap;
using Analytics;
public class AdsManager : MonoBehaviour {

	IAnalytics service;
	string _androidApiKey = "YOUR_FLURRY_API_KEY";
	int bootupCounter = 1;
	/// <summary>
	/// Field names must match the keys in the server's JSON, because JsonUtility fills fields by
	/// name; a missing key leaves its field null.
	/// </summary>
	class CrossPromotionDownloadedData{
		public string packageName;
		public string mainMenuAdLink;
		public string subMenuHorozontalAdLink;
		public string subMenuVerticalAdLink;
		public string popUpMenuAdLink;
		public string quitMenuAdLink;
	}
	void Start(){

		// Kept across scene loads, so pending Invoke retries are not lost when the scene changes.
		DontDestroyOnLoad (gameObject);
		service = Analytics.MonoSingleton<Flurry>.Instance;
		service.SetLogLevel(LogLevel.All);
		service.StartSession(string.Empty, _androidApiKey);
		HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
		// The fetch has to start before ShowBootupAds polls for availability, or there would be
		// nothing to wait for.
		LoadInstertitialsAds ();
		ShowBootupAds ();

	}


	public void OnRequestFinished(HTTPRequest request,HTTPResponse response)
	{
		// A failed request has no response, and a reply that isn't JSON sets up no promotion.
		if(response==null)
			return;
		CrossPromotionDownloadedData downloadedCPData;
		try{
			downloadedCPData=JsonUtility.FromJson<CrossPromotionDownloadedData>(response.DataAsText);
		}catch(ArgumentException){
			return;
		}
		// A reply that promotes this same game is ignored, leaving the shared link and sprites
		// unset.
		if(Constants.PakageName==downloadedCPData.packageName)
			return;
		
		Constants.CrossPromotionGameUrl="market://details?id="+downloadedCPData.packageName;
		
		
		// The image downloads run independently, so each sprite is set only when its own reply
		// arrives, in any order. A pivot of (0,0) anchors each sprite at its bottom-left corner.
		new HTTPRequest(new Uri(downloadedCPData.mainMenuAdLink) ,(request1, response1) => {
			
			if(response1!=null)
				Constants.MenuAdsSprite=Sprite.Create(response1.DataAsTexture2D,new Rect(0,0,response1.DataAsTexture2D.width,response1.DataAsTexture2D.height),new Vector2(0,0));}).Send();
		
		new HTTPRequest(new Uri(downloadedCPData.subMenuHorozontalAdLink) ,(request1, response1) => {
			if(response1!=null)
				Constants.SubmenuSprite=Sprite.Create(response1.DataAsTexture2D,new Rect(0,0,response1.DataAsTexture2D.width,response1.DataAsTexture2D.height),new Vector2(0,0));}).Send();
		
		new HTTPRequest(new Uri(downloadedCPData.quitMenuAdLink) ,(request1, response1) => {
			if(response1!=null)
				Constants.QuitAdsSprite=Sprite.Create(response1.DataAsTexture2D,new Rect(0,0,response1.DataAsTexture2D.width,response1.DataAsTexture2D.height),new Vector2(0,0));}).Send();
	}

	public void LoadMyCrossPromotionAds(){
		HTTPRequest request = new HTTPRequest(new Uri(Constants.CrossPromotionServerUrl), HTTPMethods.Post, OnRequestFinished);
		request.AddField("package", "com.example.gtracing.bike"); // <- Or you can use by passing a Dictionary
		request.AddField("platform", "android");
		request.Send();
	}

	void HideBanner(){
	}

	/// Load Intersitial ads
	public static void LoadInstertitialsAds(){
		HZInterstitialAd.Fetch ();
	}
	
	/// To show fetch Intersitial Ads
	public static void ShowInstertitialsAds(){
		HZInterstitialAd.Show ();
	}


	public static void LoadVideoAds(){
			HZVideoAd.Fetch ();
	}

	public static void ShowVideoAds(){
		if (Application.platform == RuntimePlatform.Android) {
			//show video ads if available else show intersitial ad.
			if (HZVideoAd.IsAvailable ()) {
				HZVideoAd.Show ();
			} else {
				HZInterstitialAd.Show ();
			}
		}

	}

	public static void LoadAllAds(){
		if (Application.platform == RuntimePlatform.Android) {
			HZVideoAd.Fetch();
			HZInterstitialAd.Fetch ();
		}
	}

	/// <summary>
	/// Polls once a second. bootupCounter starts at 1 and each retry adds one, so checks run at
	/// counter values 1 to 8, which gives at most seven retries (about seven seconds) before it
	/// stops. Invoke finds this method by its name, so renaming it breaks the retry.
	/// </summary>
	void ShowBootupAds(){
		if (Application.platform == RuntimePlatform.Android) {
			if (HZInterstitialAd.IsAvailable ()) {
				HZInterstitialAd.Show ();
			} else if(bootupCounter <8){
				Invoke("ShowBootupAds",1.0f);
				bootupCounter++;
			}
		}
	}
}
