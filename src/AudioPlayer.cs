/*
 * Starts its AudioSource, then each frame reads a 64-bin spectrum and stores the beatIndex bin
 * times beatScale in beatPumb.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
	public static AudioPlayer instance;
	public float[] samples = new float[64];
	public int beatIndex = 1;
	public float beatScale = 10.0f;
	public float beatPumb;
	
	void Awake () {
		instance = this;
	}
	
	void Start () {
		audio.Play();
	}
	
	void Update () {
		audio.GetSpectrumData(samples, 0, FFTWindow.Hanning);
		beatPumb = samples[beatIndex] * beatScale;
	}
}
