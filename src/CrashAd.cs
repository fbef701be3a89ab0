/*
 * Shows the crash screen over a scaled 1024x768 layout, with a background, a crash image and
 * buttons that replay the GamePlay scene, go to MainMenu or queue an ad. On load Unity Ads is
 * always initialized, but Heyzap and AppLovin are started and an ad queued only on about half of
 * the loads. A queued ad waits one second, then tries Heyzap with Unity Ads as fallback, or
 * AppLovin, with even odds.
 */
using UnityEngine;

public class CrashAd : MonoBehaviour {
	Vector3 scale;
	public GUISkin skin;
	public Texture2D score;
	public Texture2D bestScore;
	public Texture2D bg;
	public Texture2D free;
	public Texture2D playagain;
	public Texture2D home;

	public float originalWidth = 1024;
	public float originalHeight = 768;
	public Texture2D crashtx;

	void Awake()
	{
	}
	void Start () {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");


		// Integer Random.Range returns 0 to 99, so values 0 to 49 take this branch, a 50 in 100
		// chance.
		if (Random.Range(0,100)<50) {
			UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
			HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
			HZInterstitialAd.fetch ("default");
			AppLovin.InitializeSdk ();
			AppLovin.PreloadInterstitial ();
			ShowAd();
		}else{

		}
	}
	
	public void Update () {
		if (Application.platform == RuntimePlatform.Android) {
			// On Android the back button reports as Escape, so pressing back exits the game.
			if (Input.GetKeyUp (KeyCode.Escape)) {
				Application.Quit ();
		
			}
		}
	}
	
	void OnGUI ()	
	{
		scale.x = Screen.width/ originalWidth;
		scale.y = Screen.height/ originalHeight;
		scale.z = 1;
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
		GUI.skin = skin;
		
		GUI.DrawTexture (new Rect (20, -100, 660, 600), bg);
		GUI.Label (new Rect (80, 65, 540, 140),crashtx, string.Empty);
		if (GUI.Button (new Rect (200, 125, 275, 90),playagain, string.Empty)) {
            Application.LoadLevel("GamePlay");
        } 
        else if (GUI.Button(new Rect(200, 215, 275, 90), home, string.Empty)) {
            Application.LoadLevel("MainMenu");
        }
        else if (GUI.Button(new Rect(170, 305, 350, 90), free, string.Empty)) {
            ShowAd();
        }
        GUI.matrix = svMat;

	}

    void ShowAd(){
		StartCoroutine ("ShowAdWait");
	}
	System.Collections.IEnumerator ShowAdWait(){
		yield return new WaitForSeconds(1f);
		if (Random.Range(0,100)<50) {
			if (HZInterstitialAd.isAvailable ("default")) {
				HZInterstitialAd.show ("default");
			} else {
				if (UnityEngine.Advertisements.Advertisement.isReady ()) {
               			UnityEngine.Advertisements.Advertisement.Show ();
				}	
			}
		} else {
			AppLovin.ShowInterstitial ();
		}
	}
}
