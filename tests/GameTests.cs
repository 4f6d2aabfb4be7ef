using System.Text;
using System.Threading;
using Analytics;
using BestHTTP;
using Heyzap;
using UnityEngine;
using Xunit;

// The scripts share the engine's static state, so these tests run one at a time in one class.
public class GameTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this reset runs before every test and clears
	/// the scene, the stored preferences, the platform and both ad types' ready flags and show
	/// counts.
	/// </summary>
	public GameTests() {
		GameObject.scene.Clear();
		PlayerPrefs.DeleteAll();
		Application.platform = RuntimePlatform.Android;
		HZInterstitialAd.available = HZVideoAd.available = false;
		HZInterstitialAd.shown = HZVideoAd.shown = 0;
	}

	/// <summary>
	/// The tagged HudMenu and Player objects and the camera exist before Awake runs, and the later
	/// asserts find them by tag and by type.
	/// </summary>
	static GameManager StartLevel(int level) {
		PlayerPrefs.SetInt("CurrentLevel", level);
		new GameObject("HudMenu") { tag = "HudMenu" };
		new GameObject("Player") { tag = "Player" };
		new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
		GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
		game.Invoke("Awake", 0);
		game.Invoke("Start", 0);
		return game;
	}

	static bool InScene(string name) => GameObject.scene.Exists(g => g.name == name);

	static AdsManager NewAdsManager() => new GameObject("AdsManager").AddComponent<AdsManager>();

	[Fact]
	public void BootKeepsItsObjectStartsServicesAndShowsTheInterstitial() {
		AdsManager ads = NewAdsManager();
		ads.Invoke("Start", 0);
		Assert.Contains(ads.gameObject, Object.dontDestroyOnLoad);
		Assert.Equal("YOUR_FLURRY_API_KEY", Flurry.Instance.apiKey);
		Assert.Equal(LogLevel.All, Flurry.Instance.logLevel);
		Assert.Equal("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.publisherId);
		Assert.Equal(1, HZInterstitialAd.shown);
	}

	[Fact]
	public void BootRetriesEverySecondUntilAnAdIsReadyAtMostSevenTimes() {
		// The first fetch comes 1.5 s in, between one-second retries, so the next retry shows it.
		// The second boot's fetch comes only after 7.5 s, past seven retries, so the count must
		// stay at 1.
		NewAdsManager().Invoke("ShowBootupAds", 0);
		Thread.Sleep(1500);
		AdsManager.LoadInstertitialsAds();
		Thread.Sleep(1000);
		Assert.Equal(1, HZInterstitialAd.shown);

		NewAdsManager().Invoke("ShowBootupAds", 0);
		Thread.Sleep(7500);
		AdsManager.LoadInstertitialsAds();
		Thread.Sleep(1000);
		Assert.Equal(1, HZInterstitialAd.shown);
	}

	[Fact]
	public void InterstitialIsShownOnceFetched() {
		AdsManager.LoadInstertitialsAds();
		AdsManager.ShowInstertitialsAds();
		Assert.Equal(1, HZInterstitialAd.shown);
	}

	[Fact]
	public void VideoIsShownElseAnInterstitialAndNothingOffAndroid() {
		AdsManager.LoadVideoAds();
		AdsManager.LoadInstertitialsAds();
		AdsManager.ShowVideoAds();
		// The first call uses up the video, since Show clears its ready flag. The second call
		// finds no video and falls back to the fetched interstitial, so each counter ends at 1.
		AdsManager.ShowVideoAds();
		Assert.Equal(1, HZVideoAd.shown);
		Assert.Equal(1, HZInterstitialAd.shown);

		// A video fetched while the platform is iPhone is not shown, so the video count stays at
		// 1.
		Application.platform = RuntimePlatform.IPhonePlayer;
		AdsManager.LoadVideoAds();
		AdsManager.ShowVideoAds();
		Assert.Equal(1, HZVideoAd.shown);
	}

	[Fact]
	public void AllAdsArePreloadedOnAndroidOnly() {
		Application.platform = RuntimePlatform.IPhonePlayer;
		AdsManager.LoadAllAds();
		Assert.False(HZVideoAd.available || HZInterstitialAd.available);

		Application.platform = RuntimePlatform.Android;
		AdsManager.LoadAllAds();
		Assert.True(HZVideoAd.available && HZInterstitialAd.available);
	}

	[Fact]
	public void LevelStartLoadsTheLevelPlacesThePlayerAndMutes() {
		Constants.isGameOver = true;
		PlayerPrefs.SetInt("MusicStatus", 1);
		StartLevel(3);
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Assert.True(InScene("Levels/Level03(Clone)"));
		Assert.False(InScene("Menu/RateUsMenu(Clone)"));
		Assert.Equal(new Vector3(0.99f, -7.3f, -16.71f), player.transform.position);
		Assert.Equal(new Vector3(0, 270, 0), player.transform.eulerAngles);
		Assert.Same(player, Object.FindObjectOfType<RCC_Camera>().playerCar);
		Assert.Equal(0, AudioListener.volume);
		Assert.False(Constants.isGameOver);
		Assert.True(HZVideoAd.available && HZInterstitialAd.available);
	}

	[Fact]
	public void DefaultLevelKeepsThePlayerAndAsksForRatingUntilRated() {
		AudioListener.volume = 0;
		StartLevel(0);
		Assert.True(InScene("Menu/RateUsMenu(Clone)"));
		Assert.Equal(new Vector3(0, 0, 0), GameObject.FindGameObjectWithTag("Player").transform.position);
		Assert.Equal(1, AudioListener.volume);

		// The scene is cleared so the first start's rate-us clone can't satisfy or spoil the
		// second check; CurrentLevel and other preferences stay.
		GameObject.scene.Clear();
		PlayerPrefs.SetInt("RateUsStatus", 1);
		StartLevel(2);
		Assert.False(InScene("Menu/RateUsMenu(Clone)"));
	}

	[Fact]
	public void HandlersHideAndShowTheHudAndOpenTheDescription() {
		GameManager game = StartLevel(1);
		GameObject hud = GameObject.FindGameObjectWithTag("HudMenu");
		game.Invoke("HideEveryThing", 0);
		Assert.False(hud.activeSelf);
		game.Invoke("ShowEveryThing", 0);
		Assert.True(hud.activeSelf);
		game.Invoke("InstanstiateDescriptionPopup", 0);
		Assert.True(InScene("Description(Clone)"));
	}

	[Fact]
	public void CrossPromotionSetsTheOtherGamesLinkAndBanners() {
		// On the loopback server, the first game in its list other than the bike package is the
		// truck one, which is where the expected market link comes from.
		Constants.CrossPromotionServerUrl = new PromoServer().address + "ads.php";
		NewAdsManager().LoadMyCrossPromotionAds();
		// Send calls back on a background task, so this waits up to 100 × 100 ms = 10 s for all
		// three banners before asserting.
		for (int i = 0; i < 100 && !(Constants.MenuAdsSprite && Constants.SubmenuSprite && Constants.QuitAdsSprite); i++)
			Thread.Sleep(100);
		Assert.Equal("market://details?id=com.example.gtracing.truck", Constants.CrossPromotionGameUrl);
		Assert.Equal(new Rect(0, 0, 512, 256), Constants.MenuAdsSprite.rect);
		Assert.Equal(new Rect(0, 0, 512, 128), Constants.SubmenuSprite.rect);
		Assert.Equal(new Rect(0, 0, 256, 256), Constants.QuitAdsSprite.rect);
		Assert.Equal(new Vector2(0, 0), Constants.QuitAdsSprite.pivot);
	}

	[Fact]
	public void CrossPromotionOfThisGameItselfOrAFailedRequestSetsNothing() {
		Constants.CrossPromotionGameUrl = null;
		AdsManager ads = NewAdsManager();
		// The three responses are this game's own package, a failed request (null) and text that
		// isn't JSON; none of them may set the promotion link.
		ads.OnRequestFinished(null, new HTTPResponse(Encoding.UTF8.GetBytes("{\"packageName\":\"" + Constants.PakageName + "\"}")));
		ads.OnRequestFinished(null, null);
		ads.OnRequestFinished(null, new HTTPResponse(Encoding.UTF8.GetBytes("<html>Service Unavailable</html>")));
		Assert.Null(Constants.CrossPromotionGameUrl);
	}
}
