/*
 * Once delay seconds pass, makes the rigidbody non-kinematic and pushes it forward on every
 * physics step after that.
 */
using UnityEngine;

public class DropDown : MonoBehaviour {
	public float delay = 10.0f;
	public float force = 20.0f;
	
	void FixedUpdate () {
		delay -= Time.deltaTime;
		if(delay < 0.0f)
		{
			rigidbody.isKinematic = false;
			rigidbody.AddForce(Vector3.forward * force);
		}
	}
}
