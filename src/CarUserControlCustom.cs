/*
 * Feeds the CarController each physics step. Device tilt on x steers, and a stationary touch on
 * the gas or brake GUITexture gives full throttle or full reverse.
 */
using UnityEngine;

[RequireComponent(typeof (CarController))]
public class CarUserControlCustom : MonoBehaviour
{
    private CarController car; // the car controller we want to use
	public GUITexture gasButton;
	public GUITexture brakeButton;
	private float accelerator;
	private float sideSteer;
	
    void Awake()
    {
        car = GetComponent<CarController>();
    }

    private void FixedUpdate()
    {
        // pass the input to the car!
		sideSteer = Input.acceleration.x;
		
		// Within each touch, gas is tested before brake; with no touches the throttle is released.
		if (Input.touchCount > 0) {
			foreach (Touch touch in Input.touches) {
				if (touch.phase == TouchPhase.Stationary && gasButton.HitTest(touch.position)) {
				accelerator = 1;
				break;
				}
			
			if (touch.phase == TouchPhase.Stationary && brakeButton.HitTest(touch.position)) {
				accelerator = -1;
				break;
				}
			}	
		} else {
			accelerator = 0;
		}
		
		car.Move(sideSteer, accelerator);
		
    }
	void OnCollisionEnter(Collision other){
		// Hitting a collider named Walls loads the GameOver scene.
		if(other.collider.name == "Walls"){
			Application.LoadLevel ("GameOver");
		}
	
	}
}
