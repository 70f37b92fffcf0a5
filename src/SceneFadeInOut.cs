using UnityEngine;
using System.Collections;

public class SceneFadeInOut : MonoBehaviour {
	public int fadeScene;
	public float fadeSpeed = 1.5f;          // Speed that the screen fades from black.
	/// <summary>
	/// This flag lets the fade coroutine start only once.
	/// </summary>
	private bool sceneStarting = true;      // Whether or not the scene is still fading in.
	
	public float delay = 20.0f;
	
	void Awake ()
	{
		// Set the texture so that it is the size of the screen and covers it.
		guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
	}
	
	
	void Update ()
	{
		// If the scene is starting...
		if(sceneStarting)
			// ... call the StartScene function.
			StartScene();
		
		// After 20 seconds by default, the level at fadeScene is loaded.
		delay -= Time.deltaTime;
		if(delay < 0.0f)
			EndScene();
	}
	
	
	void StartScene()
	{
		// Make sure the texture is enabled.
		guiTexture.enabled = true;
		
		// Start fading from black to clear.
		StartCoroutine(AniColor());
		
		// The scene is no longer starting.
		sceneStarting = false;
	}
	
	
	IEnumerator AniColor()
	{
		float t = 0.0f;
		
		// At fadeSpeed 1.5 the fade takes about 0.67 seconds, and the texture is hidden
		// afterwards.
		while(t < 1.0f)
		{
			guiTexture.color = Color.Lerp(Color.black, Color.clear, t);
			t += Time.deltaTime * fadeSpeed;
			yield return null;
		}
		
		guiTexture.enabled = false;
	}
	
	
	public void EndScene()
	{
		// Load the next scene.
		Application.LoadLevel(fadeScene);
	}
}
