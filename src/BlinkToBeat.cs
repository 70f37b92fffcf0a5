using UnityEngine;

public class BlinkToBeat : MonoBehaviour {
	public bool toBeat;
	private AudioPlayer aplayer;
	public float speed = 22.0f;
	
	void Start () {
	aplayer = AudioPlayer.instance;
	}
	
	void Update () {
		float beat = 1.0f + Mathf.Cos(Time.time * aplayer.beatPumb);
		beat = Mathf.Clamp(beat, 0.0f, 2.0f);		
		// Intensity pulses between 0 and 2 at the beat rate, once per frame.
		light.intensity =  beat;
	}
}
