/*
 * Records a sign's rigidbody pose at Start and restores it, with both velocities zeroed, when
 * ResetSign is called or the U key is released.
 */
using UnityEngine;

public class signController : MonoBehaviour {
	
	private Vector3 initPos;
	private Vector3 initRot;
	
	// Use this for initialization
	void Start () {
		
		initPos = rigidbody.position;
		initRot = rigidbody.rotation.eulerAngles;
	}
	
	public void ResetSign()
	{
		// Velocities are cleared before the pose is restored so the sign sits still at its start
		// position.
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		rigidbody.position = initPos;
		rigidbody.MoveRotation(Quaternion.Euler(initRot));

	}
	
	void Update()
	{
		if (Input.GetKeyUp("u"))
		{
			ResetSign();
		}
	}
}
