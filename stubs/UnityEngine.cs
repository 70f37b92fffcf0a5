// A plain stand-in for the Unity engine: the members that src/, the example and the tests call, and a frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// The rotation argument is ignored in this stub, while Unity gives the copy that rotation.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copy = new GameObject();
			copy.components.Clear();
			foreach (var component in ((GameObject)original).components) copy.Attach((Component)component.MemberwiseClone());
			foreach (var renderer in copy.components.OfType<Renderer>()) renderer.material = new Material { color = renderer.material.color };
			copy.transform.position = position;
			return copy;
		}
		public static Object[] FindObjectsOfType(Type type) {
			var found = Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
			var array = (Object[])Array.CreateInstance(type, found.Length);
			found.CopyTo(array, 0);
			return array;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new();
		public GameObject() { Engine.objects.Add(this); AddComponent<Transform>(); }
		public Transform transform => (Transform)components[0];
		public T AddComponent<T>() where T : Component, new() { var component = new T(); Attach(component); return component; }
		internal void Attach(Component component) { component.gameObject = this; components.Add(component); Engine.Call(component, "Awake"); }
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Light light => Get<Light>();
		public Rigidbody rigidbody => Get<Rigidbody>();
		public GUITexture guiTexture => Get<GUITexture>();
		public Renderer renderer => Get<Renderer>();
		public AudioSource audio => Get<AudioSource>();
		T Get<T>() => gameObject.components.OfType<T>().FirstOrDefault();
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour {
		/// <summary>
		/// Whatever the routine yields is ignored here, so each yield lasts one frame, unlike
		/// Unity, which honours yield instructions such as WaitForSeconds.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { if (routine.MoveNext()) Engine.coroutines.Add(routine); }
	}

	public class Transform : Component {
		public Vector3 position, localScale = new(1, 1, 1), eulerAngles;
		public Transform parent;
		/// <summary>
		/// Angles are simply added and never wrapped, unlike Unity, which composes rotations and
		/// reports eulerAngles between 0 and 360.
		/// </summary>
		public void Rotate(Vector3 eulers) => eulerAngles += eulers;
		public void Rotate(Vector3 axis, float angle) => Rotate(axis * angle);
	}

	public class Camera : Behaviour { }
	public class Light : Behaviour { public float intensity = 1; }
	public class Renderer : Component { public Material material = new(); }
	public class Material { public Color color = Color.white; }
	public class GUITexture : Behaviour { public Rect pixelInset; public Color color; }

	/// <summary>
	/// No gravity acts on bodies in this stub, whereas Unity's rigidbodies use gravity by default.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic;
		internal Vector3 velocity;
		public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
	}

	public enum FFTWindow { Hanning }

	public class AudioClip : Object {
		int channels;
		internal int frequency;
		float[] data;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new() { channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };
		public void SetData(float[] data, int offsetSamples) => data.CopyTo(this.data, offsetSamples * channels);
		internal float Sample(int index, int channel) => index >= 0 && index * channels < data.Length ? data[index * channels + channel] : 0;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float? playedFrom;
		public void Play() => playedFrom = Time.time;
		// Hann-windowed DFT magnitudes over the window's length at the play position; zeros before Play.
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) {
			int length = 2 * samples.Length, from = (int?)((Time.time - playedFrom) * clip.frequency) ?? -length;
			for (int k = 0; k < samples.Length; k++) {
				double real = 0, imaginary = 0;
				for (int j = 0; j < length; j++) {
					double value = clip.Sample(from + j, channel) * (0.5 - 0.5 * Math.Cos(2 * Math.PI * j / (length - 1))), angle = 2 * Math.PI * k * j / length;
					real += value * Math.Cos(angle);
					imaginary -= value * Math.Sin(angle);
				}
				samples[k] = (float)(Math.Sqrt(real * real + imaginary * imaginary) / length);
			}
		}
	}

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 up => new(0, 1, 0);
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
	}
	public struct Quaternion { public static Quaternion identity; }
	public record struct Rect(float x, float y, float width, float height);

	public record struct Color(float r, float g, float b, float a) {
		public static Color white => new(1, 1, 1, 1);
		public static Color red => new(1, 0, 0, 1);
		public static Color black => new(0, 0, 0, 1);
		public static Color clear => new(0, 0, 0, 0);
		public static Color Lerp(Color a, Color b, float t) => new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
	}

	public static class Mathf {
		public static float Cos(float f) => MathF.Cos(f);
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
	}
	public static class Random {
		public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
		public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
	}
	public static class Time { public static float time, deltaTime; }
	public static class Screen { public const int width = 1024, height = 768; }
	public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }
	public static class Application {
		public static int loadedLevel;
		public static void LoadLevel(int index) { loadedLevel = index; Engine.objects.Clear(); Engine.coroutines.Clear(); }
	}

	// The engine's part: runs one frame of the scene.
	public static class Engine {
		internal static List<GameObject> objects = new();
		internal static List<IEnumerator> coroutines = new();
		static HashSet<MonoBehaviour> started = new();
		public static void RunFrame(float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var components = objects.SelectMany(o => o.components).ToList();
			var scripts = components.OfType<MonoBehaviour>().ToList();
			var resumed = coroutines.ToList();
			foreach (var script in scripts) if (started.Add(script)) Call(script, "Start");
			// FixedUpdate runs once per frame with the frame's delta, unlike Unity's fixed
			// timestep, which may run it zero or several times in a frame.
			foreach (var script in scripts) Call(script, "FixedUpdate");
			foreach (var body in components.OfType<Rigidbody>()) if (!body.isKinematic) body.transform.position += body.velocity * deltaTime;
			// Disabled behaviours still get Update here; Unity skips them.
			foreach (var script in scripts) Call(script, "Update");
			foreach (var routine in resumed) if (!routine.MoveNext()) coroutines.Remove(routine);
		}
		internal static void Call(object target, string name) =>
			target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
	}
}
