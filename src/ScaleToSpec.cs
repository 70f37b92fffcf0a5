/*
 * Sets this object's uniform scale from the AudioPlayer sample at beatIndex.
 */
using UnityEngine;

public class ScaleToSpec : MonoBehaviour {
	private AudioPlayer aplayer;
	public float scaleVal = 100.0f;
	void Start () {
		aplayer = AudioPlayer.instance;
	}
	
	void Update () {
		// For example, a sample of 0.012 times 100 gives 1.2, and quiet samples stay at 1.
		float beat = Mathf.Clamp(aplayer.samples[aplayer.beatIndex] * scaleVal, 1.0f, 1.5f) ;
		
		transform.localScale = new Vector3(beat,beat,beat);
	}
}
