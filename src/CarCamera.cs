/*
 * Drives a chase camera and HUD for the car on target. Update either orbits a smoothed position
 * behind the target, pulled in by a raycast when geometry blocks the view, or moves to a fixed
 * cameraSwitchView point. The C key and the camera button share one Switch index. OnGUI draws
 * scaled buttons and CarController readouts.
 */
using UnityEngine;

public class CarCamera : MonoBehaviour
{

	/// <summary>
	/// OnGUI scales the layout by screen size over these, so a 2048x1536 screen gives scale 2.
	/// </summary>
	public float originalWidth = 1024f; // Original Width
	public float originalHeight = 768f;
	private Vector3 scale;
    public float smooth = 0.3f;         // a public variable to adjust smoothing of camera motion
    public float distance = 5.0f;
    public float haight = 5.0f;
    public float Angle = 20.0f;
    public Transform target;	
    public Transform player;
	public Transform[] cameraSwitchView;	
	public GUISkin skin;

	/// <summary>
	/// Must persist between frames because SmoothDampAngle reads and updates it by ref.
	/// </summary>
	private float yVelocity = 0.0F;     // a private variable for the smoothing
    public LayerMask lineOfSightMask = 0;
	
	/// <summary>
	/// 0 selects the chase view; k from 1 to cameraSwitchView.Length selects cameraSwitchView[k-1],
	/// then wraps back to 0.
	/// </summary>
	private int Switch=0;
	private float backAngle = 0;
	
	public Texture2D CameraTx;
	public Texture2D restart;
	public Texture2D pauseTextureOn;
	public Texture2D pauseTextureOff;
	private Texture2D pauseTexture;
	public Texture2D audioOn;
	public Texture2D audioOff;
	private Texture2D audioTexture;
	
	private bool help = false;
	
    private CarController carScript;
 
     void Awake() {
	    if (!PlayerPrefs.HasKey("GameSound")) {
			PlayerPrefs.SetInt("GameSound" , 1);
		}
		AudioListener.volume = PlayerPrefs.GetInt("GameSound");
		
		if(AudioListener.volume == 1) {
			audioTexture = audioOn;
		} else {
			audioTexture = audioOff;
		
		}
	}
    void Start ()
    {
        // target must carry a CarController, since Update, FixedUpdate and OnGUI read carScript
        // without checks.
        carScript = target.GetComponent<CarController> ();
        pauseTexture = pauseTextureOn;
        // Clears a pause set by OnGUI, since timeScale persists across level loads.
        Time.timeScale = 1;
    }


	int Score = 0;

	void FixedUpdate(){
		// Counts physics steps with throttle above 80 percent.
		if (carScript.AccelInput > 0.8f){
			Score++;
		}
	}
 
	void Update(){
	// CurrentSpeed 200 gives 200/20+60 = 70 degrees; 300 or more clamps to 75.
	camera.fieldOfView = Mathf.Clamp((carScript.CurrentSpeed / 20f) + 60f, 60f, 75f);
			
		if (Input.GetKeyDown(KeyCode.C)) {
			Switch++;
			if(Switch > cameraSwitchView.Length){
			Switch = 0;
			}
		
		}
		
		if(Switch == 0){
		// Reversing in GearNum 0 faster than 2 turns the target yaw by 180 degrees, swinging the
		// camera to the opposite side.
		if (carScript.GearNum == 0 && carScript.CurrentSpeed < -2){
		backAngle = 180;}
		else{
		backAngle = 0;
		}
		 float angle = Mathf.SmoothDampAngle (transform.eulerAngles.y, (target.eulerAngles.y + backAngle), ref yVelocity, smooth);
   
        transform.eulerAngles = new Vector3 (Angle, angle, 0);

        Vector3 desiredCameraDirection = transform.rotation * -Vector3.forward;

        // The pivot is haight above the target; the camera sits along the backward direction at
        // the raycast distance.
        float distanceMultiplier = AdjustLineOfSight (target.position + new Vector3 (0, haight, 0), desiredCameraDirection);

        transform.position = target.position + new Vector3 (0, haight, 0) + desiredCameraDirection * distanceMultiplier;
		
		      }
		else{		
		// Position snaps while rotation eases in by Time.deltaTime * 10 each frame.
		transform.position = cameraSwitchView[Switch-1].position;      
        transform.rotation = Quaternion.Lerp(transform.rotation, cameraSwitchView[Switch-1].rotation, Time.deltaTime * 10);
		}
    }
   	float AdjustLineOfSight(Vector3 origin, Vector3 direction) {
   
       RaycastHit hit;
   
       // A collider on lineOfSightMask within distance pulls the camera in to the hit point.
       if (Physics.Raycast (origin, direction, out hit, distance, lineOfSightMask.value)) {
           return hit.distance;
       } else {
           return distance;
       }
   }
		
	public void OnGUI() {
			scale.x = Screen.width / originalWidth;
			scale.y = Screen.height / originalHeight;
			scale.z = 1;
			var svMat = GUI.matrix; // save current matrix
	// substitute matrix - only scale is altered from standard
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
	
		// Restart
		if(GUI.Button(new Rect(500,180,340,80), restart, "")) {Application.LoadLevel("GamePlay");}
		
		//Pause
		
		if (GUI.Button(new Rect(380,10,200,170), pauseTexture , "")){
			// help doubles as the pause flag, stopping time and showing control hints.
			if(help){
				help = false;
				Time.timeScale=1;
				pauseTexture = pauseTextureOn;
			}
			else{
				help = true;
				Time.timeScale=0;
				pauseTexture = pauseTextureOff;
			}
		}
		//Help
		if(help){
			GUI.Label(new Rect(540,400,200,50), "Tilt to Steer\nRight paddle to accelerate.\nLeft paddle to brake & reverse.", skin.customStyles[10]);
		}
		//Sound Option
		
		if (GUI.Button(new Rect(860,10,200,170), audioTexture , "")){
			// The choice is stored so Awake restores it on the next load.
			if(AudioListener.volume != 0){
				AudioListener.volume = 0;
				PlayerPrefs.SetInt("GameSound" , 0);
				audioTexture = audioOff;
			}
			else {
				AudioListener.volume=1;
				PlayerPrefs.SetInt("GameSound" , 1);
				audioTexture = audioOn;
			}
		
		}
		
		//Camera Change
		
		if (GUI.Button(new Rect(860 ,190,200,198), CameraTx , "")){
		Switch++;
			if(Switch > cameraSwitchView.Length){
			Switch = 0;
			
			}
		
		}
		
			GUI.Box(new Rect(5,5, 340, 260), "");
			GUI.Label(new Rect(10, 10, 150, 30), "Score: "+Score, skin.label);
			// Absolute value, so reversing reads positive.
			GUI.Label(new Rect(10, 60, 150, 30), "Speed: " + Mathf.Abs(Mathf.RoundToInt(carScript.CurrentSpeed *2.237f)) + " mph", skin.label);
			GUI.Label(new Rect(10, 110, 150, 30), "Gear: " + (carScript.GearNum + 1) + "/" + carScript.NumGears , skin.label);
			GUI.Label(new Rect(10, 160, 150, 30), "Revs: " + Mathf.Abs(Mathf.RoundToInt(carScript.RevsFactor *100)) + "%" , skin.label);
			GUI.Label(new Rect(10, 210, 150, 30), "Throttle: " + Mathf.RoundToInt(carScript.AccelInput * 100) + "%" , skin.label);
		if (Input.GetKeyDown(KeyCode.R))
			Application.LoadLevel(Application.loadedLevel);
	GUI.matrix = svMat; // restore matrix		
	}
}
