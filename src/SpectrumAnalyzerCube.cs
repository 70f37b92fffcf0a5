using UnityEngine;

public class SpectrumAnalyzerCube : MonoBehaviour {
	private AudioPlayer aplayer;
	// Use this for initialization
	void Start () {
		aplayer = AudioPlayer.instance;
	}
	
	// Update is called once per frame
	void Update () {
		// Cosine plus one is clamped to 1 to 1.5, so the cube never shrinks below unit scale.
		float scale = 1.0f + Mathf.Cos(Time.time * aplayer.beatPumb);

		scale = Mathf.Clamp(scale, 1.0f, 1.5f);
		transform.localScale = new Vector3(scale,scale,scale);
	}
}
