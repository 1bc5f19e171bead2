/*
 * Rotates the object from axis or touch-drag input and keeps its pitch and yaw within
 * MaximumRotation and MaximumRotation2 of the starting angles, while roll is held at its starting
 * value. Start computes limits wrapped into 0..360, and Navigate applies the input and then clamps
 * every frame. Each clamp also sets PointTheTarget.enableTouch to true.
 */
using UnityEngine;

public class PlayerNavigation : MonoBehaviour {
	
	public float speed = 10.0f;
	public float tiltSpeed = 0.2f;
	public float distanceFromCamera = 40.0f;
	public float MaximumRotation;
	public float MaximumRotation2;
	public GameObject cameraGO;
	private float MaximumRotationX, MaximumRotationY, MinimumRotationX, MinimumRotationY;
	private Vector3 startingRotation;
	
	void Start () {
		startingRotation = transform.eulerAngles;
		
		// Limits are set only when both starting angles lie in 0..360. Otherwise all four limits
		// stay 0.
		if (startingRotation.x>=0&&startingRotation.x<360&&startingRotation.y>=0&&startingRotation.y<360){
			MaximumRotationX = MaximumRotation + startingRotation.x;
			MaximumRotationY = MaximumRotation2 + startingRotation.y;
			MinimumRotationX = startingRotation.x - MaximumRotation;
			MinimumRotationY = startingRotation.y - MaximumRotation2;
			
			// Wraps limits back into 0..360; for example, a start yaw of 350 with MaximumRotation2
			// of 30 gives a maximum of 380, which becomes 20, and a minimum of 320.
			if (MaximumRotationX>360f){
				MaximumRotationX = MaximumRotationX-360;
			}
			if (MaximumRotationY>360f){
				MaximumRotationY = MaximumRotationY-360;
			}
			if (MinimumRotationX<0){
				MinimumRotationX = 360+MinimumRotationX;
			}
			if (MinimumRotationY<0){
				MinimumRotationY = 360+MinimumRotationY;
			}
			
			
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		Navigate ();
		
	}
	void Navigate(){
		//Mobile touch input
		float horizontal = Input.GetAxis("Horizontal");
		float vertical = Input.GetAxis("Vertical");
		Touch touch = Input.touchCount > 0 ? Input.GetTouch(0) : new Touch();
		Rect rect = new Rect(0,0, Screen.width,Screen.height);
		
		if (Input.touchCount > 0 && touch.phase == TouchPhase.Moved && rect.Contains(touch.position)){
			Vector2 delta = Input.GetTouch(0).deltaPosition;
			// A touch drag, measured in pixels and scaled by 5, replaces the axis input.
			horizontal = delta.x*5f;
			vertical = delta.y*5f;
			

		}
		
		// Vertical input drives pitch on x, and horizontal input drives yaw on y.
		transform.Rotate(new Vector3(vertical*speed*Time.deltaTime,horizontal*speed*Time.deltaTime,  0));

		Vector3 currentRotation = transform.eulerAngles;
		
		
		// DeltaAngle returns the signed shortest difference in -180..180, so the checks work
		// across the 0/360 wrap; with a maximum of 20 and a current angle of 25 it gives 5, and
		// the angle is clamped to 20.
		if (Mathf.DeltaAngle(MaximumRotationX, currentRotation.x)>0) 
		{
			PointTheTarget.enableTouch = true;
			currentRotation = new Vector3(MaximumRotationX, currentRotation.y,  currentRotation.z);
		}
		if (Mathf.DeltaAngle(MinimumRotationX, currentRotation.x)<0){
			PointTheTarget.enableTouch = true;
			currentRotation = new Vector3(MinimumRotationX, currentRotation.y,  currentRotation.z);
		}
		if (Mathf.DeltaAngle(MaximumRotationY, currentRotation.y)>0) 
		{
			PointTheTarget.enableTouch = true;
			currentRotation = new Vector3(currentRotation.x, MaximumRotationY,  currentRotation.z);
		}
		if (Mathf.DeltaAngle(MinimumRotationY, currentRotation.y)<0){
			PointTheTarget.enableTouch = true;
			currentRotation = new Vector3(currentRotation.x, MinimumRotationY,  currentRotation.z);
		}
		// Combined x and y rotations can change z, so roll is forced back to its starting value.
		if (currentRotation.z != startingRotation.z){
			
			currentRotation = new Vector3(currentRotation.x, currentRotation.y, startingRotation.z);
		}
		transform.eulerAngles = currentRotation;
		
	}

}
