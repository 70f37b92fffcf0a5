/*
 * Tumbles this object each frame about a new random direction. With toBeat set, the spin speed
 * rises and falls with the shared AudioPlayer's beat.
 */
using UnityEngine;

public class RotateToBeat : MonoBehaviour {
	public bool toBeat;
	private AudioPlayer aplayer;	
	public float speed = 22.0f;
	
	void Start () {
		aplayer = AudioPlayer.instance;
	}
	
	void Update () {
		// beat runs from 0 to 2, so a beat-driven speed swings between zero and double.
		float beat = 1.0f + Mathf.Cos(Time.time * aplayer.beatPumb);

		float curSpeed;
		if(toBeat){
			curSpeed = Time.deltaTime * (speed * beat);	
		}else{
			curSpeed = Time.deltaTime * speed;	
		}
		
		Vector3 spin = new Vector3(Random.Range(0.0f,1.0f),Random.Range(0.0f,1.0f),Random.Range(0.0f,1.0f));
		
		spin *= curSpeed;
		transform.Rotate(spin);
	}
}
