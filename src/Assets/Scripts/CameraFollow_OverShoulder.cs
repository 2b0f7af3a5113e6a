/*
 * Keeps the camera level with the assigned bike at the x and z offsets measured in Start. It
 * adjusts the camera's height only when the bike leaves the .4 to .7 band of viewport height.
 */
using UnityEngine;

public class CameraFollow_OverShoulder : MonoBehaviour {
	public GameObject bike;
	private float cameraOffsety;
	private float cameraOffsetx;
	private float cameraOffsetz;
	
	private int avgCounter = 1;
	private int avgSize = 200;
	
	private float[] avgBikeSpeed = new float[200];
	
	private Vector3 initialPosition;
	
	//variables for camera delay
	private float bikeInitialPos;
	
	void Start () {

		cameraOffsetx = transform.position.x - bike.transform.position.x; 
		cameraOffsetz = transform.position.z - bike.transform.position.z;
		initialPosition = transform.position;
		
	}
	
	//grabs the average bike speed so we can "ease in" the camera movement
	float AvgBikeSpeed(){
		
		// The same running average as CameraFollow's, without the stretch of high speeds.
		float tmpBikeSpeed = bike.rigidbody.velocity.magnitude;
		avgBikeSpeed[avgCounter-1] = tmpBikeSpeed;
		if(avgCounter%avgSize == 0){
			avgCounter = 1;
		}else{
			avgCounter += 1;
		}
		
		float sum = 0;
		foreach (float avg in avgBikeSpeed){
			sum += (int)avg;
		}
		
		return sum/avgSize;
	}
	
	public void ResetCameraLocation() {
		avgBikeSpeed = new float[300];
		transform.position = initialPosition;
	}
	
	void Update() {
			
		float offsetMultiplier;
		// The height moves by the full overshoot each frame, so a bike at .3 lowers the camera by
		// .1.
		if(camera.WorldToViewportPoint(bike.transform.position).y < .4) {
				offsetMultiplier = .4f - camera.WorldToViewportPoint(bike.transform.position).y;
		} else if(camera.WorldToViewportPoint(bike.transform.position).y > .7) {
			offsetMultiplier = .7f - camera.WorldToViewportPoint(bike.transform.position).y;
		} else {
			offsetMultiplier = 0;
		}
		
		Vector3 pos = new Vector3(bike.transform.position.x + cameraOffsetx, 
								  transform.position.y - (offsetMultiplier ),  
								  cameraOffsetz);
		transform.position = pos;
	}
}
