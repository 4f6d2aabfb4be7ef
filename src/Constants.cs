using UnityEngine;

/// <summary>
/// Game state and settings shared by every scene.
/// </summary>
public class Constants {
	public static string PakageName = "com.example.gtracing.bike";
	// Where LoadMyCrossPromotionAds asks for the game to promote.
	public static string CrossPromotionServerUrl = "https://promo.example/ads.php";
	public static string CrossPromotionGameUrl;
	public static Sprite MenuAdsSprite, SubmenuSprite, QuitAdsSprite;
	public static bool isParkingComplete, isGameOver, isGamePause, isCameraAnimation;
	public static float steeringInput, reverseInput, brakeInput, gearInput, accelInput, GameStartTime;
}
