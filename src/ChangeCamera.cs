/*
 * Cuts between the scene's cameras: at start, and again every delay seconds, all of them are
 * disabled and one picked at random is enabled.
 */
using UnityEngine;

public class ChangeCamera : MonoBehaviour {
	public Camera[] cams;
	public float reset = 10.0f;
	public float delay = 10.0f;
	
	
	void Start () {
		cams =  FindObjectsOfType(typeof(Camera)) as Camera[];
		// Keeps the starting period so delay can be refilled after each cut.
		reset = delay;
		foreach(Camera cam in cams)
		{
			cam.enabled = false;
		}
		// The integer Random.Range excludes its upper bound, so rand is always a valid index.
		int rand = Random.Range(0,cams.Length);
		cams[rand].enabled = true;
	}
	
	void Update () {
		delay -= Time.deltaTime;
		if(delay < 0.0f)
		{
			delay = reset;
			foreach(Camera cam in cams)
			{
				cam.enabled = false;
			}
			int rand = Random.Range(0,cams.Length);
			cams[rand].enabled = true;
		}
	}
}
