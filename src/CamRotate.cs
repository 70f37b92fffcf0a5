/*
 * Spins this object about its local up axis, rotateSpeed degrees per second.
 */
using UnityEngine;

public class CamRotate : MonoBehaviour {
	public float rotateSpeed = 10.0f;

	void Update () {
		transform.Rotate(Vector3.up, Time.deltaTime * rotateSpeed);
	}
}
