/*
 * Moves the camera after the bike in LateUpdate. While riding, the camera leads the bike and pulls
 * back in proportion to a running average of speed, and it shifts its height to keep the bike in a
 * band of the viewport. After a crash it drifts back toward the HipControl object, and after
 * finishing it glides up and away. Start settles and records the resting pose that
 * ResetCameraLocation restores.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	private GameObject bike;
	private GameObject player;
	private bikeState bikeState;
	private float cameraOffsety;
	private float cameraOffsetx;
	private float cameraOffsetz;
	/// <summary>
	/// One-based index of the slot the next speed sample goes into; it wraps to 1 after slot 200.
	/// </summary>
	private int avgCounter = 1;
	private int avgSize = 200;
	
	private float[] avgBikeSpeed = new float[200];
	
	private Vector3 initialPosition;
	private Vector3 initialRotation;
	
	//variables for shutting off camera movement when player crashes.
	private Vector3 endRotation;
	private bool cameraStopped;
	private Vector3 cameraEndTargetPosition;
	private float newPosZ;
	
	//variables for camera delay
	private float bikeInitialPos;
	
	void Start () {

		Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
		Camera.main.fieldOfView = 27;
	
		bike = GameObject.Find("2. Player");
		
		player = GameObject.Find("HipControl");
		
		bikeState = GameObject.Find ("2. Player").GetComponent<bikeState>();
		transform.position = new Vector3(bike.transform.position.x - 2, bike.transform.position.y + 2, bike.transform.position.z - 18);
		transform.eulerAngles = new Vector3(8, 14.3f, .5f);

		cameraOffsetx = transform.position.x - bike.transform.position.x; 
		cameraOffsety = transform.position.y - bike.transform.position.y;
		cameraOffsetz = transform.position.z - bike.transform.position.z;
				
		// Fifty passes let the height correction converge before the resting pose and height
		// offset are recorded.
		for(int i = 0; i < 50; i++){
			float offset = .65f - camera.WorldToViewportPoint(bike.transform.position).y;
			
			Vector3 pos = new Vector3(bike.transform.position.x -(AvgBikeSpeed()*.2f) + cameraOffsetx, 
									transform.position.y - (offset),  
									(cameraOffsetz - (AvgBikeSpeed()/1.2f)));
			
			transform.position = pos;
		}
		
		endRotation = new Vector3(0, 0, 0);
		initialPosition = transform.position;
		cameraOffsety = transform.position.y - bike.transform.position.y;
		initialRotation = transform.eulerAngles;
	}
	
	//grabs the average bike speed so we can "ease in" the camera movement
	float AvgBikeSpeed(){
		
		float tmpBikeSpeed = bike.rigidbody.velocity.magnitude;
		// Speeds over 17 are stretched so the camera pulls back harder: 22 counts as 17 + 5 × 2.4
		// = 29.
		if(tmpBikeSpeed>17){
			tmpBikeSpeed = 17 + ((tmpBikeSpeed - 17) * 2.4f);
		}
		
		avgBikeSpeed[avgCounter-1] = tmpBikeSpeed;
		if(avgCounter%avgSize == 0){
			avgCounter = 1;
		}else{
			avgCounter += 1;
		}
		
		float sum = 0;
		foreach (float avg in avgBikeSpeed){
			// Samples are cut to whole numbers and the sum is always divided by 200, so the
			// average ramps up from zero: ten samples of 20 give 1.
			sum += (int)avg;
		}
		
		return sum/avgSize;
	}
	
	/// <summary>
	/// Clearing cameraStopped lets the next crash or finish compute a fresh target.
	/// </summary>
	public void ResetCameraLocation() {
		avgBikeSpeed = new float[avgSize];
		transform.position = initialPosition; 
		transform.eulerAngles = initialRotation;
		cameraStopped = false;
	}
		
	void LateUpdate () {
		
		
		if(!GameManager.Instance.isPaused){
			if(!bikeState.hasFinishedLevel && !bikeState.hasCrashed){
				
				float offsetMultiplier = 0;
				
				float bikePosView = camera.WorldToViewportPoint(bike.transform.position).y;
				// Keeps the bike between .6 and .72 of viewport height: at .8 the multiplier is
				// -.08 × 3.5 = -.28, raising the camera by .28; at .5 it is .1 × .5 = .05,
				// lowering it by .05.
				if(bikePosView > .72f) {
					offsetMultiplier = (0.72f - bikePosView) * ((-(.5f)) + bikePosView*5);
				} else if(bikePosView < .6f) {
					offsetMultiplier = (0.6f - bikePosView) * (-(.5f) + (2- bikePosView*2));
				}
				
						// AvgBikeSpeed is called twice here, so each frame stores two samples and
						// the buffer spans 100 frames.
						Vector3 pos = new Vector3(bike.transform.position.x -(AvgBikeSpeed()*.12f) + cameraOffsetx, 
									transform.position.y - (offsetMultiplier),  
									(cameraOffsetz - (AvgBikeSpeed()/1.2f)));
				
				transform.position = pos;
			} else if(bikeState.hasCrashed && !bikeState.hasFinishedLevel) {
				
				// The z target is fixed on the first crash frame, while x and y follow HipControl
				// with five times the settled height offset.
				if(!cameraStopped) {
					newPosZ = transform.position.z - 10;		
					cameraStopped = true;
				}
				
				Vector3 pos = new Vector3(player.transform.position.x + cameraOffsetx, player.transform.position.y + cameraOffsety*5, newPosZ);
				
				Vector3 newCamPos = Vector3.Lerp(transform.position, pos, Time.deltaTime * .4f);
				transform.position = newCamPos;
				
			} else {
				if(!cameraStopped) {
					cameraStopped = true;
					cameraEndTargetPosition = new Vector3(transform.position.x + 50, transform.position.y + 20, transform.position.z + 10);
				}
				
				transform.position = Vector3.Lerp(transform.position, cameraEndTargetPosition, Time.deltaTime * .2f);
				transform.localEulerAngles = Vector3.Slerp(transform.localEulerAngles, endRotation, Time.deltaTime * .2f); 
			}
		} 
	}
}
