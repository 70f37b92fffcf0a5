/*
 * Turns this object by the fixed rotation vector each frame, optionally pulsing the speed with the
 * AudioPlayer beat.
 */
using UnityEngine;

public class RotateToBeatVec : MonoBehaviour {
	public bool toBeat;
	public Vector3 rotation;
	private AudioPlayer aplayer;	
	public float speed = 22.0f;
	
	void Start () {
		aplayer = AudioPlayer.instance;
	}
	
	void Update () {
		float beat = 1.0f + Mathf.Cos(Time.time * aplayer.beatPumb);

		
		Debug.Log("beat: "+aplayer.beatPumb);
		float curSpeed;
		if(toBeat){
			curSpeed = Time.deltaTime * (speed * beat);	
		}else{
			curSpeed = Time.deltaTime * speed;	
		}
		
		// For example, a rotation of (0,1,0) at speed 22 without toBeat turns 22 degrees a second
		// about y.
		transform.Rotate(rotation * curSpeed);
	}
}
