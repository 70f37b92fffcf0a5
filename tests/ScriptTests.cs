/*
 * Checks each script against the stub engine by building a small scene, stepping Engine.RunFrame
 * with chosen frame lengths and asserting on the fields the scripts change. Every test starts from
 * Play or Application.LoadLevel(0), which drops the objects and coroutines earlier tests left
 * behind. Time.time is not reset between tests, so expectations that depend on it read Time.time
 * back instead of assuming a value.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The scene is static, so each test loads a fresh level.
public class ScriptTests {
	/// <summary>
	/// The spectrum window is 2 × 64 = 128 samples, so sin(pi·bin·i/64) equals sin(2pi·bin·i/128)
	/// and completes exactly bin cycles per window: bin 5 gives 5 cycles and peaks in bin 5.
	/// </summary>
	static AudioPlayer Play(int bin, int length = 80000) {
		Application.LoadLevel(0);
		var clip = AudioClip.Create("tone", length, 1, 8000, false);
		clip.SetData(Enumerable.Range(0, length).Select(i => (float)Math.Sin(Math.PI * bin * i / 64)).ToArray(), 0);
		var music = new GameObject();
		music.AddComponent<AudioSource>().clip = clip;
		return music.AddComponent<AudioPlayer>();
	}
	static T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();

	[Fact] public void ToneFillsItsBinAndDrivesBeatAndLight() {
		var player = Play(5);
		player.beatIndex = 5;
		var light = Add<Light>();
		light.gameObject.AddComponent<BlinkToBeat>();
		Engine.RunFrame(0.02f);
		Assert.Equal(5, Array.IndexOf(player.samples, player.samples.Max()));
		Assert.Equal(player.samples[5] * player.beatScale, player.beatPumb);
		Assert.Equal(1 + Mathf.Cos(Time.time * player.beatPumb), light.intensity);
	}

	[Fact] public void CamerasTurnAndOneStaysOn() {
		Application.LoadLevel(0);
		var rig = Add<CamRotate>();
		rig.gameObject.AddComponent<ChangeCamera>();
		var cameras = new[] { Add<Camera>(), Add<Camera>(), Add<Camera>() };
		for (int second = 0; second < 12; second++) {
			Engine.RunFrame(1);
			Assert.Single(cameras, camera => camera.enabled);
		}
		Assert.Equal(new Vector3(0, 120, 0), rig.transform.eulerAngles);
	}

	[Fact] public void DropDownPushesForwardAfterDelay() {
		Application.LoadLevel(0);
		var body = Add<Rigidbody>();
		body.isKinematic = true;
		body.gameObject.AddComponent<DropDown>();
		Engine.RunFrame(10);
		Assert.True(body.isKinematic);
		Engine.RunFrame(1);
		Engine.RunFrame(1);
		Assert.False(body.isKinematic);
		Assert.Equal(new Vector3(0, 0, 60), body.transform.position);
	}

	[Fact] public void SpinnersAndScalersFollowTheBeat() {
		var player = Play(1);
		var tumble = Add<RotateToBeat>();
		var turn = Add<RotateToBeatVec>();
		var beatTurn = Add<RotateToBeatVec>();
		turn.rotation = beatTurn.rotation = Vector3.up;
		tumble.toBeat = beatTurn.toBeat = true;
		var scalers = new Component[] { Add<ScaleToBeat>(), Add<SpectrumAnalyzerCube>() };
		var spec = Add<ScaleToSpec>();
		spec.scaleVal = 5;
		float pumped = 0;
		// Each frame is 0.5 s; pumped sums 11 × beat per frame, the yaw expected from the
		// beat-driven turner, while the plain turner is expected to gain 11 per frame, 5 × 11 =
		// 55.
		for (int frame = 0; frame < 5; frame++) {
			Engine.RunFrame(0.5f);
			float beat = 1 + Mathf.Cos(Time.time * player.beatPumb), scale = Mathf.Clamp(beat, 1, 1.5f);
			pumped += 11 * beat;
			Assert.All(scalers, scaler => Assert.Equal(new Vector3(scale, scale, scale), scaler.transform.localScale));
		}
		var tumbled = tumble.transform.eulerAngles;
		Assert.All(new[] { tumbled.x, tumbled.y, tumbled.z }, angle => Assert.InRange(angle, 0, pumped));
		Assert.Equal(new Vector3(0, 55, 0), turn.transform.eulerAngles);
		Assert.Equal(pumped, beatTurn.transform.eulerAngles.y, 0.01f);
		Assert.Equal(1.25f, spec.transform.localScale.z, 0.02f);
	}

	[Fact] public void SceneFadeInOutFadesInThenLoadsTheLevel() {
		Application.LoadLevel(0);
		var texture = Add<GUITexture>();
		texture.gameObject.AddComponent<SceneFadeInOut>().fadeScene = 3;
		// Attach runs Awake inside AddComponent, so the inset is already set before any frame
		// runs.
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), texture.pixelInset);
		Engine.RunFrame(0.1f);
		Assert.Equal(Color.black, texture.color);
		for (int frame = 0; frame < 10; frame++) Engine.RunFrame(0.1f);
		Assert.False(texture.enabled);
		// Frame lengths so far add up to 0.1 + 1.0 + 18 = 19.1 s with level 0 still loaded; one
		// more second, 20.1 s, brings level 3.
		Engine.RunFrame(18);
		Assert.Equal(0, Application.loadedLevel);
		Engine.RunFrame(1);
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact] public void SpectrumAnalyzerRaisesColoursAndDropsBars() {
		Play(5, 800);
		var analyzer = Add<SpectrumAnalyzer>();
		analyzer.cube = Add<Renderer>().gameObject;
		analyzer.transform.position = new Vector3(3, 0, 0);
		Engine.RunFrame(0.02f);
		var cubes = UnityEngine.Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == analyzer.transform).ToArray();
		Assert.Equal(64, cubes.Length);
		Assert.Equal(8, cubes[5].position.x);
		float top = cubes[5].localScale.y;
		Assert.True(top > 1);
		Assert.Equal(Color.red, cubes[5].renderer.material.color);
		Assert.Equal(Color.white, cubes[0].renderer.material.color);
		Engine.RunFrame(0.2f);
		// Play started in the first frame, so 0.2 s later the play position is 0.2 × 8000 = 1600
		// samples, past the 800-sample clip; the spectrum is then all zeros and the bar only
		// falls.
		Assert.Equal(top - 0.5f, cubes[5].localScale.y, 0.001f);
	}
}
