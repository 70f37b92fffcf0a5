/*
 * Pulses this object's uniform scale with the AudioPlayer beat.
 */
using UnityEngine;

public class ScaleToBeat : MonoBehaviour {
	private AudioPlayer aplayer;
	
	void Start () {
		aplayer = AudioPlayer.instance;
	}
	
	void Update () {
		float beat = 1.0f + Mathf.Cos(Time.time * aplayer.beatPumb);

		// The clamp holds the scale at 1 for half of each cycle and caps it at 1.5.
		beat = Mathf.Clamp(beat, 1.0f, 1.5f);
		transform.localScale = new Vector3(beat,beat,beat);
	}
}
