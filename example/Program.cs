// The engine's part for the level scene: stored preferences from the arguments (CurrentLevel=3 MusicStatus=1),
// the scene's objects, each script's Awake then Start, the cross-promotion as the menu asks for it,
// then the scene printed.
using System;
using System.Threading;
using UnityEngine;

foreach (string preference in args) {
	string[] pair = preference.Split('=');
	PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
}
new GameObject("HudMenu") { tag = "HudMenu" };
new GameObject("Player") { tag = "Player" };
RCC_Camera camera = new GameObject("RCC_Camera").AddComponent<RCC_Camera>();
AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
GameManager game = new GameObject("GameManager").AddComponent<GameManager>();
game.Invoke("Awake", 0);
ads.Invoke("Start", 0);
game.Invoke("Start", 0);

PromoServer server = new PromoServer();
Constants.CrossPromotionServerUrl = server.address + "ads.php";
ads.LoadMyCrossPromotionAds();
for (int i = 0; i < 100 && !(Constants.MenuAdsSprite && Constants.SubmenuSprite && Constants.QuitAdsSprite); i++)
	Thread.Sleep(100);

foreach (GameObject sceneObject in GameObject.scene)
	Console.WriteLine(sceneObject.name + ": tag " + sceneObject.tag + ", active " + sceneObject.activeSelf + ", position " + sceneObject.transform.position + ", rotation " + sceneObject.transform.eulerAngles);
Console.WriteLine("Camera follows: " + camera.playerCar?.name);
Console.WriteLine("Volume: " + AudioListener.volume);
Console.WriteLine("Promotion: " + Constants.CrossPromotionGameUrl);
Console.WriteLine("Banners: main menu " + Size(Constants.MenuAdsSprite) + ", sub-menu " + Size(Constants.SubmenuSprite) + ", quit " + Size(Constants.QuitAdsSprite));

static string Size(Sprite banner) => banner ? banner.texture.width + "x" + banner.texture.height : "none";
