/*
 * Starts Unity Ads, Heyzap and AppLovin on load and queues one interstitial. It also draws a
 * single scaled button that queues another. Each queued ad waits one second, then goes to Heyzap
 * (falling back to Unity Ads) or to AppLovin, about half the time each. On Android the back key
 * quits the app.
 */
using UnityEngine;

public class AD : MonoBehaviour{
	Vector3 scale;
	public Texture2D moregames;
	public GUISkin skin;
	public float originalWidth = 1024;
	public float originalHeight = 768;
	void Awake()
	{
	}
	void Start() {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
		HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.FLAG_DISABLE_AUTOMATIC_FETCHING);
		HZInterstitialAd.fetch ("default");
		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();
		ShowAd();

	}
	public void Update() {
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp(KeyCode.Escape)){
				Application.Quit();
			}
		}
	}
	
	void OnGUI () {
		GUI.skin = skin;
		// Layout is in 1024x768 units scaled to the real screen; on 2048x1536 the scale is 2 by 2,
		// so this button lands at 80,1140 with size 860 by 260.
		scale.x = Screen.width/ originalWidth;
		scale.y = Screen.height/ originalHeight;
		scale.z = 1;
		var svMat = GUI.matrix;
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);

		if (GUI.Button(new Rect(40, 570, 430, 130), moregames,string.Empty)) {
			ShowAd();
		}

		GUI.matrix = svMat;
	}
	
	void ShowAd(){
		StartCoroutine ("ShowAdWait");
	}
	System.Collections.IEnumerator ShowAdWait(){
		yield return new WaitForSeconds(1f);
		// Integer Random.Range never returns 100, so 0 to 49 out of 0 to 99 gives an even split.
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
