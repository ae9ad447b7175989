// Plays the engine: builds the scenes from src/, runs frames, touches the screen.
using System;
using UnityEngine;
using static UnityEngine.PlayerPrefs;
using static UnityEngine.TouchPhase;

public class Program {
	/// <summary>
	/// Set by Race and read by Show, so Show and Press throw until Race has run.
	/// </summary>
	static touchrace hud;

	/// <summary>
	/// Engine.Reset clears the scene list, PlayerPrefs, time scale, audio pause and asked level,
	/// but not Time.time.
	/// </summary>
	public static void Loading() { Engine.Reset(); new GameObject("loading").AddComponent<loadgame>(); }
	/// <summary>
	/// Objects join Engine.scene in creation order, so Main finds the car at index 0 and the stage
	/// at 1.
	/// </summary>
	public static void Showroom() { Engine.Reset(); new GameObject("car").AddComponent<rotateCar>(); new GameObject("stage").AddComponent<rotateObject>(); }
	/// <summary>
	/// The Collider lets the stub's Raycast hit the button, which only reaches 0.5 on x and y, and
	/// the buttons sit a unit apart, so a tap hits only one.
	/// </summary>
	static GameObject Button(string name, float x, float y = 0, Transform parent = null) {
		var button = new GameObject(name);
		button.AddComponent<Collider>();
		button.AddComponent<SpriteRenderer>();
		button.transform.localPosition = new Vector3(x, y, 0);
		button.transform.SetParent(parent);
		return button;
	}
	public static touchrace Race() {
		Engine.Reset();
		hud = new GameObject("HUD").AddComponent<touchrace>();
		hud.gameObject.AddComponent<AudioSource>();
		// At the origin, the camera turns a tap into a ray starting at the tap point itself.
		hud.Camra = new GameObject("Camera").AddComponent<Camera>();
		hud._CountDown = new GameObject("countdown").AddComponent<TextMesh>();
		hud._CountDown.text = "3";
		hud.adio = hud.adioCountDown = new AudioClip();
		hud.pausebutton = Button("pause", 0).transform;
		hud.pauseBackGround = new GameObject("pause background").transform;
		hud.pauseDialog = new GameObject("pause dialog").AddComponent<Animation>().transform;
		Button("resume", 0, 1, hud.pauseDialog);
		Button("restart", 1, 1, hud.pauseDialog);
		Button("back", 2, 1, hud.pauseDialog);
		hud.head = new GameObject("head").AddComponent<Animation>().transform;
		Button("header", 0, 2, hud.head);
		Button("cami", 1);
		Button("accelerate", 2).tag = "race";
		Button("reverse", 3);
		Button("Gear", 4);
		Button("hs", 5).tag = "hs";
		new GameObject("car").tag = "car";
		new GameObject("MYindi").AddComponent<followTarget>();
		new GameObject("Cylinder");
		new GameObject("indicator").AddComponent<followTarget>();
		// Hidden so that Find and Raycast skip resume, restart and back until the dialog is shown.
		hud.pauseDialog.gameObject.SetActive(false);
		hud.pauseBackGround.gameObject.SetActive(false);
		return hud;
	}
	/// <summary>
	/// The touch lasts one 0.25 s frame, scaled by Time.timeScale.
	/// </summary>
	public static void Tap(Vector3 at, TouchPhase phase) {
		Input.touches.Add(new Touch { position = at, phase = phase });
		Engine.Frame();
		Input.touches.Clear();
	}
	/// <summary>
	/// Each phase is a separate frame; Find gives null for an inactive button, so pressing one
	/// makes this throw.
	/// </summary>
	public static SpriteRenderer Press(string button, params TouchPhase[] phases) {
		var sprite = GameObject.Find(button).GetComponent<SpriteRenderer>();
		foreach (var phase in phases) {
			Tap(sprite.transform.localPosition, phase);
			Show($"{button} {phase}, alpha {sprite.color.a}");
		}
		return sprite;
	}
	static void Show(string step) {
		Console.WriteLine($"{step}: race {GetFloat("race")}, wheeling {GetFloat("wheeling")}, camChange {GetFloat("camChange")}, Gear {GetFloat("Gear")}, countdown {hud._CountDown.text}, head {hud.head.animation.played}, "
			+ $"dialog shown {hud.pauseDialog.gameObject.activeSelf}, timeScale {Time.timeScale}, audio paused {AudioListener.pause}, level {Application.levelAsked}");
	}

	public static void Main() {
		Loading();
		while (Application.levelAsked == null) Engine.Frame();
		Showroom();
		for (int i = 0; i < 3; i++) Engine.Frame();
		Console.WriteLine($"showroom: car {Engine.scene[0].transform.rotation.y}, stage {Engine.scene[1].transform.rotation.y}");
		Race();
		for (int i = 1; i <= 6; i++) {
			Engine.Frame(1);
			Show("race second " + i);
		}
		Press("accelerate", Began, Stationary, Ended);
		Press("reverse", Began, Ended);
		Press("Gear", Began, Ended);
		Press("cami", Began, Ended);
		Press("header", Ended);
		Press("hs", Ended);
		// No button lies within 0.5 of (9, 9).
		Tap(new Vector3(9, 9, 0), Ended);
		Show("empty screen");
		// The stub's LoadLevel only records the name, so the same HUD survives restart and back
		// for the next round.
		foreach (var button in new[] { "resume", "restart", "back" }) {
			Press("pause", Ended);
			Press(button, Began, Ended);
			Engine.Frame(1);
			Show("1 s later");
		}
	}
}
