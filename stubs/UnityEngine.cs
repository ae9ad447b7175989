// Stand-in for the Unity engine, which can't run here: only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
}
public struct Color { public float a; public Color(float r, float g, float b, float a) => this.a = a; }
public struct Ray { public Vector3 origin; }
public struct RaycastHit { public Collider collider; }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch { public Vector3 position; public TouchPhase phase; }
public static class SleepTimeout { public const int NeverSleep = -1; }
public class WaitForSeconds { public float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
public class AudioClip {}
public static class Screen { public static int sleepTimeout; }
public static class Time { public static float time, timeScale = 1; }
public static class AudioListener { public static bool pause; }
public static class Input {
	public static List<Touch> touches = new();
	public static int touchCount => touches.Count;
	public static Touch GetTouch(int index) => touches[index];
}
public static class PlayerPrefs {
	internal static Dictionary<string, float> prefs = new();
	public static void SetInt(string key, int value) => prefs[key] = value;
	public static void SetFloat(string key, float value) => prefs[key] = value;
	public static float GetFloat(string key) => prefs.GetValueOrDefault(key);
}
public static class Application {
	public static int loadedLevel;
	public static string levelAsked;
	/// <summary>
	/// In this stub the name is only recorded and printed, and the current objects keep ticking,
	/// unlike Unity, where LoadLevel replaces the running scene.
	/// </summary>
	public static void LoadLevel(string name) { levelAsked = name; Console.WriteLine("LoadLevel " + name); }
	public static void LoadLevel(int index) => LoadLevel("" + index);
}

public class GameObject {
	public string name, tag;
	public bool activeSelf = true;
	public Transform transform;
	internal List<Component> components = new();
	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.scene.Add(this); }
	public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;
	public void SetActive(bool value) => activeSelf = value;
	public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public static GameObject Find(string name) => Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
	public static GameObject FindGameObjectWithTag(string tag) => Engine.scene.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
}
public class Component {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public string name => gameObject.name;
	public string tag => gameObject.tag;
	public AudioSource audio => GetComponent<AudioSource>();
	public Animation animation => GetComponent<Animation>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
}
public class Transform : Component {
	public Vector3 localPosition, rotation;
	public Transform parent;
	List<Transform> children = new();
	public void Rotate(float x, float y, float z) => rotation += new Vector3(x, y, z);
	public Transform GetChild(int index) => children[index];
	public void SetParent(Transform p) { parent = p; p?.children.Add(this); }
}
public class Collider : Component {}
public class SpriteRenderer : Component { public Color color = new Color(1, 1, 1, 1); }
public class TextMesh : Component { public string text; }
public class AudioSource : Component { public AudioClip played; public void PlayOneShot(AudioClip clip) => played = clip; }
public class Animation : Component { public string played; public void Play(string animation = "default") => played = animation; }
/// <summary>
/// The screen point is added to the camera's local position, unlike Unity, which projects the point
/// through the camera.
/// </summary>
public class Camera : Component { public Ray ScreenPointToRay(Vector3 position) => new Ray { origin = transform.localPosition + position }; }
public static class Physics {
	/// <summary>
	/// This hits the lowest-z active object with a Collider within 0.5 of the ray origin on x and
	/// y, ignoring direction and collider shape, unlike Unity, which casts along the ray.
	/// </summary>
	public static bool Raycast(Ray ray, out RaycastHit hit) {
		hit.collider = (from g in Engine.scene
			let p = g.transform.localPosition
			where g.activeInHierarchy && Math.Abs(p.x - ray.origin.x) <= 0.5f && Math.Abs(p.y - ray.origin.y) <= 0.5f
			orderby p.z
			select g.GetComponent<Collider>()).FirstOrDefault(c => c != null);
		return hit.collider != null;
	}
}

public class MonoBehaviour : Component {
	List<(string name, IEnumerator e)> routines = new();
	bool started;
	/// <summary>
	/// Only non-public instance methods are found, so a public Start or Update is never called
	/// here, unlike Unity, which calls them either way.
	/// </summary>
	object Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
	public void StartCoroutine(string method) => routines.Add((method, Run((IEnumerator)Call(method))));
	public void StopCoroutine(string method) => routines.RemoveAll(r => r.name == method);
	public void InvokeRepeating(string method, float time, float repeatRate) => routines.Add(("invoke", Run(Repeat(method, time, repeatRate))));
	public void CancelInvoke() => StopCoroutine("invoke");
	IEnumerator Run(IEnumerator e) {
		while (e.MoveNext()) {
			var until = Time.time + ((e.Current as WaitForSeconds)?.seconds ?? 0);
			do yield return null; while (Time.time < until);
		}
	}
	IEnumerator Repeat(string method, float time, float repeatRate) {
		for (var wait = time; ; wait = repeatRate) {
			yield return new WaitForSeconds(wait);
			Call(method);
		}
	}
	internal void Tick() {
		if (!started) { started = true; Call("Start"); }
		Call("Update");
		foreach (var r in routines.ToArray()) if (!r.e.MoveNext()) routines.Remove(r);
	}
}

public static class Engine {
	public static List<GameObject> scene = new();
	public static void Frame(float step = 0.25f) {
		Time.time += step * Time.timeScale;
		foreach (var g in scene.ToArray()) if (g.activeInHierarchy) foreach (var b in g.components.OfType<MonoBehaviour>()) b.Tick();
	}
	public static void Reset() {
		scene.Clear();
		PlayerPrefs.prefs.Clear();
		(Time.timeScale, AudioListener.pause, Application.levelAsked) = (1, false, null);
	}
}
