/*
 * Sets global physics values on Start (gravity of -13 on the y axis, the bounce threshold, one
 * solver iteration) and tunes this object's rigidbody. It also turns off the ragdoll and makes the
 * body kinematic one frame later.
 */
using UnityEngine;
using System.Collections;

public class physicsController : MonoBehaviour {
	
	ragdollController ragdollController;

	void Start ()
	{
		ragdollController = transform.GetComponent<ragdollController>();
		
		ragdollController.DisableRagdoll();
		
		Physics.gravity = new Vector3(0, -13f, 0);
		Physics.bounceThreshold = 10;
		Physics.solverIterationCount = 1;
		
		rigidbody.centerOfMass = Vector3.zero;		
		
		// The body becomes kinematic only after one frame, not during Start itself.
		StartCoroutine("SetKinematicAfterOneFrame");
		
		rigidbody.inertiaTensorRotation = Quaternion.identity;
		rigidbody.inertiaTensor = new Vector3(1, 1, 1);
	}
	
	IEnumerator SetKinematicAfterOneFrame()
	{
		yield return null;
		rigidbody.isKinematic = true;
	}
	
	
	public void DisableColliders()
	{
	}
	
	
	public void EnableColliders()
	{
	}
}
