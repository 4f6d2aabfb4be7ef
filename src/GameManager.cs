/*
 * Builds and resets a level scene each time it loads. Awake instantiates the level prefab chosen
 * by the saved CurrentLevel, and Awake runs before any Start, so the prefab's objects exist when
 * Start searches for them by tag. Start clears the game-state flags and driving inputs held in
 * static Constants, places the Player for the level and hands it to the camera. It then applies
 * the saved mute setting, may open the rate-us menu and prefetches ads.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	GameObject hudMenu;
	void Awake(){
		InitializeLevel ();
	}
	// Use this for initialization
	void Start () {
		// Constants is static and outlives the scene, so flags and inputs from the previous run,
		// such as game over, pause or held steering, are cleared here; otherwise the new level
		// would start in that state.
		Constants.isParkingComplete = false;
		Constants.isGameOver = false;
		Constants.isGamePause = false;
		Constants.steeringInput = 0.0f;
		Constants.reverseInput = 0.0f;
		Constants.brakeInput = 0.0f;
		Constants.gearInput = 1.0f;
		Constants.accelInput = 0.0f;
		Constants.GameStartTime=0;
		Constants.isCameraAnimation=true;

		hudMenu = GameObject.FindGameObjectWithTag ("HudMenu");
		SetTractorPosition ();
		SetCamera ();
		AudioListener.volume = 1;
		// Volume is reset to 1 first because AudioListener.volume is global and would otherwise
		// keep an earlier mute. A stored MusicStatus of 1 mutes, while the default 0 leaves sound
		// on.
		if(PlayerPrefs.GetInt("MusicStatus",0) == 1)
		{
			AudioListener.volume=0;
		}
		CheckForRateUs ();
		LoadAds ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void SetCamera(){
		// Skipped when the scene has no RCC_Camera; otherwise the object tagged Player becomes the
		// camera's target.
		if (FindObjectOfType<RCC_Camera> ()) {
			FindObjectOfType<RCC_Camera>().SetPlayerCar(GameObject.FindGameObjectWithTag("Player"));
		}
	}

	void InitializeLevel(){
		// The level number is appended after a literal 0: level 3 loads Levels/Level03, and level
		// 12 loads Levels/Level012.
		Instantiate (Resources.Load ("Levels/Level0" + PlayerPrefs.GetInt ("CurrentLevel", 0)));
	}

	void SetTractorPosition(){
		// Levels 1 to 15 place the Player at a fixed spot and yaw, all at height -7.3. Any other
		// level, including the default 0, keeps the position set in the prefab. A yaw of 450 faces
		// the same way as 90, and 360 the same way as 0.
		switch (PlayerPrefs.GetInt ("CurrentLevel", 0)) {
		case 1:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (12.1f, -7.3f, 36.3f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 180, 0);
			break;
		case 2:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (12.1f, -7.3f, 36.3f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 180, 0);
			break;
		case 3:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (0.99f, -7.3f, -16.71f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 270, 0);
			break;
		case 4:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (-1.79f, -7.3f, -41.78f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 5:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (-1.65f, -7.3f, -40.44f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 6:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (-12.21f, -7.3f, -52.1f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 7:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (-60.63f, -7.3f, 7.92f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 450, 0);
			break;
		case 8:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (-63.6f, -7.3f, -38.63f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 450, 0);
			break;
		case 9:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (54.60302f, -7.3f,-56.6385f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 90, 0);
			break;
		case 10:
			GameObject.FindGameObjectWithTag ("Player").transform.position = new Vector3 (-66.73f, -7.3f,5.73f);
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 450, 0);
			break;
		case 11:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (57.24f, -7.3f,-62.6f);	
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 12:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (60.4f, -7.3f,12.23f);	
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 13:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (23.4f, -7.3f,26.3f);	
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 14:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3 (40.3f, -7.3f,19.29f);	
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 360, 0);
			break;
		case 15:
			GameObject.FindGameObjectWithTag ("Player").transform.position =new Vector3(-1.59f, -7.3f,-34.62f);	
			GameObject.FindGameObjectWithTag ("Player").transform.eulerAngles = new Vector3 (0, 180, 0);
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// Opens the rate-us menu only while RateUsStatus is still 0, and only on even levels: level 4
	/// gives 4 % 2 == 0 and shows it, level 5 does not, and level 0 counts as even.
	/// </summary>
	void CheckForRateUs(){

		if (PlayerPrefs.GetInt ("RateUsStatus", 0) == 0 && PlayerPrefs.GetInt ("CurrentLevel", 0) % 2 == 0)
		{
			Instantiate (Resources.Load ("Menu/RateUsMenu"));
		}
	}

	/// <summary>
	/// hudMenu is assigned in Start, so this method and ShowEveryThing need Start to have run
	/// first.
	/// </summary>
	void HideEveryThing(){
		hudMenu.SetActive (false);
	}

	void ShowEveryThing(){
		hudMenu.SetActive (true);
	}
	void InstanstiateDescriptionPopup(){
		Instantiate (Resources.Load ("Description"));	
	}

	void LoadAds(){
		// Ads are fetched only on Android, because LoadAllAds checks the platform.
		AdsManager.LoadAllAds ();
	}
}
