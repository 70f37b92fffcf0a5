// The engine's part: imports a WAV file, builds a scene of every script and runs its frames.
using System.Linq;
using UnityEngine;
using static System.BitConverter;

var bytes = System.IO.File.ReadAllBytes(args[0]);
// Mono at 44100 Hz is kept unless a fmt chunk says otherwise; offset 12 skips the RIFF tag, its
// size and the WAVE tag.
int channels = 1, rate = 44100, at = 12;
// Walks the chunks until the data chunk, skipping each 8-byte header, the chunk body and a pad
// byte after an odd size; a fmt chunk gives channels at +10 and the sample rate at +12.
for (; bytes[at] != 'd' || bytes[at + 1] != 'a'; at += 8 + ToInt32(bytes, at + 4) + ToInt32(bytes, at + 4) % 2)
	if (bytes[at] == 'f' && bytes[at + 1] == 'm') (channels, rate) = (ToInt16(bytes, at + 10), ToInt32(bytes, at + 12));
// Counts 16-bit frames: a 4000-byte stereo data chunk gives 4000 / 2 / 2 = 1000.
int length = ToInt32(bytes, at + 4) / 2 / channels;
var clip = AudioClip.Create(args[0], length, 1, rate, false);
// Keeps the first channel of each frame, scaled by 1/32768 into [-1, 1).
clip.SetData(Enumerable.Range(0, length).Select(i => ToInt16(bytes, at + 8 + 2 * channels * i) / 32768f).ToArray(), 0);

T Add<T>() where T : Component, new() => new GameObject().AddComponent<T>();
var source = Add<AudioSource>();
source.clip = clip;
var player = source.gameObject.AddComponent<AudioPlayer>();
var light = Add<Light>();
light.gameObject.AddComponent<BlinkToBeat>();
var rig = Add<CamRotate>();
rig.gameObject.AddComponent<ChangeCamera>();
var cameras = new[] { Add<Camera>(), Add<Camera>(), Add<Camera>() };
var body = Add<Rigidbody>();
body.isKinematic = true;
body.gameObject.AddComponent<DropDown>();
var spinner = Add<RotateToBeat>();
var turner = Add<RotateToBeatVec>();
spinner.toBeat = turner.toBeat = true;
turner.rotation = Vector3.up;
var scalers = new Component[] { Add<ScaleToBeat>(), Add<ScaleToSpec>(), Add<SpectrumAnalyzerCube>() };
var fade = Add<GUITexture>();
fade.gameObject.AddComponent<SceneFadeInOut>().fadeScene = 1;
var analyzer = Add<SpectrumAnalyzer>();
analyzer.cube = Add<Renderer>().gameObject;

// Frames last 0.02 s, so 441000 samples at 44100 Hz run 500 frames; the long product avoids int
// overflow, and a loaded level ends the loop.
for (int frame = 1; frame <= length * 50L / rate && Application.loadedLevel == 0; frame++) {
	Engine.RunFrame(0.02f);
	// Reports once per 50 frames, or on the frame that loads a level.
	if (frame % 50 > 0 && Application.loadedLevel == 0) continue;
	var bars = Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().Where(t => t.parent == analyzer.transform).Take(16);
	System.Console.WriteLine($"{Time.time:F0}s beat {player.beatPumb:F2} light {light.intensity:F2} camera {System.Array.FindIndex(cameras, c => c.enabled)} rig {rig.transform.eulerAngles.y:F0}"
		+ $" spin {spinner.transform.eulerAngles.x:F0} turn {turner.transform.eulerAngles.y:F0} body {body.transform.position.z:F1} kinematic {body.isKinematic}"
		+ $" scales {string.Join(" ", scalers.Select(s => s.transform.localScale.x.ToString("F2")))} fade {fade.color.a:F2} shown {fade.enabled} level {Application.loadedLevel}"
		+ $" bars {string.Join(" ", bars.Select(t => t.localScale.y.ToString("F1")))}");
}
